/*
 * Holds Inspector references only; the class has no behaviour of its own.
 */
using UnityEngine;

public class PlotManagerInfinite : MonoBehaviour
{
    public int Wave;
    public GameManager GameManager;
    public GameObject Tip;
    public UISprite value;
}
