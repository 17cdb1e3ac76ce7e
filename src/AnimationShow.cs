/*
 * When B is set at start, every child except the last is given HeroManager's Win state.
 */
using UnityEngine;

public class AnimationShow : MonoBehaviour {
    public bool B;
    // Use this for initialization
    void Start () {
        if (B)
        {
            Go();
        }
    }
    void Go()
    {
        for (int i = 0; i < transform.childCount - 1; i++)
        {

            transform.GetChild(i).GetComponent<HeroManager>().State = HeroManager.MyState.Win;
        }
    }
}
