using UnityEngine;

/// <summary>
/// The fight scene's result holder, wired to GameManager in the Inspector.
/// </summary>
public class FightResultManager : MonoBehaviour
{
}
