/*
 * Keeps a static string-to-string map shared by all instances; Awake does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameInfo : MonoBehaviour {

    #region Data
	private static Dictionary<string, string> CardInfo = new Dictionary<string, string>();

   
    #endregion
      
    void Awake()
    {
    }
}
