/*
 * Logs a message when one of the four tabs in TabList is switched on. Each dosomethingN handler
 * reads only its own toggle. Update registers the handlers on each toggle's onChange, so TabList
 * needs at least four entries that each carry a UIToggle.
 */
using UnityEngine;
using System.Collections.Generic;

public class ToggleTest : MonoBehaviour {

    public List<GameObject> TabList;

	// Use this for initialization
	void Start () {
	
	}
    #region 一到四个类型按钮的event
    void dosomething1()
    {
        // onChange fires both when a toggle turns on and when it turns off, and this value check
        // limits logging to turning on.
        if (TabList[0].GetComponent<UIToggle>().value)
        {
            Debug.Log("改变第一个状态");
        }
    }
    void dosomething2()
    {
        if (TabList[1].GetComponent<UIToggle>().value)
        {
            Debug.Log("改变第二个状态");

        }
    }
    void dosomething3()
    {
        if (TabList[2].GetComponent<UIToggle>().value)
        {
            Debug.Log("改变第三个状态");

        }
    }
    void dosomething4()
    {
        if (TabList[3].GetComponent<UIToggle>().value)
        {
            Debug.Log("改变第四个状态");

        }
    }
    #endregion
	// Update is called once per frame
	void Update () {

        EventDelegate.Add(TabList[0].GetComponent<UIToggle>().onChange, dosomething1);

        EventDelegate.Add(TabList[1].GetComponent<UIToggle>().onChange, dosomething2);

        EventDelegate.Add(TabList[2].GetComponent<UIToggle>().onChange, dosomething3);

        EventDelegate.Add(TabList[3].GetComponent<UIToggle>().onChange, dosomething4);
	}
}
