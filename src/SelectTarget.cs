using UnityEngine;

/// <summary>
/// Component with no behaviour yet.
/// </summary>
public class SelectTarget : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }
}
