using UnityEngine;

public class NewBehaviourScript1 : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// NGUI calls OnClick when this object's collider is clicked; here it only logs.
    /// </summary>
    void OnClick()
    {
        Debug.Log("sdfsadfasfsadfsafdafasdfffffff");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
