/*
 * Holds a single static integer, GAME_STATE, initialised to 0.
 */
using UnityEngine;

public class UiGameInfo
{
	public static int GAME_STATE = 0;
	
}
