using UnityEngine;

/// <summary>
/// Only holds the Shop and Mi objects assigned in the Inspector.
/// </summary>
public class ShopandMiManager : MonoBehaviour {

	public GameObject Shop ;
	public GameObject Mi ;

	// Use this for initialization
	void Start () {



	}
	
	// Update is called once per frame
	void Update () {

	}

}
