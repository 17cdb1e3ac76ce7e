/*
 * Resets the linked ChooseTeamManager whenever this frame's OnClick runs.
 */
using UnityEngine;

public class TeamFrame : MonoBehaviour
{
    public ChooseTeamManager ChooseTeamManager;

    public void OnClick()
    {
        ChooseTeamManager.Rest();
    }

    
}
