using UnityEngine;

/// <summary>
/// Target picker of the skill scene, wired to SkillBiSha in the Inspector.
/// </summary>
public class SelectTool : MonoBehaviour
{
}
