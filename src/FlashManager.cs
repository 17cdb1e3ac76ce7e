/*
 * Collects the HeroManager and RoleData on the same object in Awake and, when Setup is called,
 * stores the transform of the scene object named "TeamAll"; the highlight-line methods have empty
 * bodies.
 */
using UnityEngine;

public class FlashManager : MonoBehaviour {
    [HideInInspector]
    public RoleData RoleData;
	public HeroManager HeroManager;

	private Transform _panel;
	private int[] _x;
	private float _y;

    void Awake()
    {
		HeroManager = GetComponent<HeroManager>();
		RoleData = GetComponent<RoleData>();
    }

    public void Setup()
    {                   
		_panel = GameObject.Find("TeamAll").transform;  
    }

	#region MyRegion
	public void StartYellowLine()
	{
	}

	public void StartRedLine()
	{
	}

	public void StartGreenLine()
	{
	}

	public void EndHightLine()
	{
	}
	#endregion
}
