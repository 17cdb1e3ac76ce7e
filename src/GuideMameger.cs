/*
 * Drives the tutorial guide. ExchangerTutorialStep reports steps 14 to 20 through
 * Cmds1.SetTutorialStep and copies the value handed to its callback into the role's TutorialStep.
 * setGuidePosition moves the guide object to a fixed local position for steps 14 to 22.
 * CheckTutorialStep reads the role's current step and logs it. Callers share the one object in
 * Instance, and guide must be assigned before setGuidePosition runs, because that method
 * dereferences guide.transform.
 */
using UnityEngine;

public class GuideMameger
{
    public bool NewGuide = false;
    /// <summary>
    /// Created when the class is first used; the field is not readonly, so any code can replace the
    /// shared object.
    /// </summary>
    public static GuideMameger Instance = new GuideMameger();

    public GameObject guide;
    public int step;

    public bool CheckTutorialStep(int step)
    {
        step = UIDataManager.Instance.role.RoleInfo.TutorialStep;
        Log.Cyd("新手引导的步骤就是" + step);
        switch (step)
        {
            case 14:
                {
                    return false;
                }
        }
        return false;
    }
    public void ExchangerTutorialStep(int step)
    {
        // Only steps 14 to 20 are sent; any other value sends nothing. The role's TutorialStep
        // changes only inside the callback, and it takes whatever value the callback receives, not
        // the argument passed here.
        switch (step)
        {
            case 14:
                {
                    Cmds1.SetTutorialStep(step, (param) =>
                    {
                        UIDataManager.Instance.role.RoleInfo.TutorialStep = param;
                    }, null);
                }
                break;
            case 15:
                {
                    Cmds1.SetTutorialStep(step, (param) =>
                    {
                        UIDataManager.Instance.role.RoleInfo.TutorialStep = param;
                    }, null);
                }
                break;
            case 16:
                {
                    Cmds1.SetTutorialStep(step, (param) =>
                    {
                        UIDataManager.Instance.role.RoleInfo.TutorialStep = param;
                    }, null);
                }
                break;
            case 17:
                {
                    Cmds1.SetTutorialStep(step, (param) =>
                    {
                        UIDataManager.Instance.role.RoleInfo.TutorialStep = param;
                    }, null);
                }
                break;
            case 18:
                {
                    Cmds1.SetTutorialStep(step, (param) =>
                    {
                        UIDataManager.Instance.role.RoleInfo.TutorialStep = param;
                    }, null);
                }
                break;
            case 19:
                {
                    Cmds1.SetTutorialStep(step, (param) =>
                    {
                        UIDataManager.Instance.role.RoleInfo.TutorialStep = param;
                    }, null);
                }
                break;
            case 20:
                {
                    Cmds1.SetTutorialStep(step, (param) =>
                    {
                        UIDataManager.Instance.role.RoleInfo.TutorialStep = param;
                    }, null);
                }
                break;
        }
    }

    public void setGuidePosition(int step)
    {
        // Positions are local to the guide's parent: for example, step 16 puts it at (413, -198,
        // 0). Steps outside 14 to 22 leave it where it is.
        switch (step)
        {
            case 14:
                guide.transform.localPosition = new Vector3(-268, -263, 0);
                break;

            case 15:
                guide.transform.localPosition = new Vector3(-377, 120, 0);
                break;

            case 16:
                guide.transform.localPosition = new Vector3(413, -198, 0);
                break;

            case 17:
                guide.transform.localPosition = new Vector3(-66, 146, 0);
                break;

            case 18:
                guide.transform.localPosition = new Vector3(380, 133, 0);
                break;

            case 19:
                guide.transform.localPosition = new Vector3(-4, -164, 0);
                break;

            case 20:
                guide.transform.localPosition = new Vector3(532, -227, 0);
                break;

            case 21:
                guide.transform.localPosition = new Vector3(-4, -274, 0);
                break;

            case 22:
                guide.transform.localPosition = new Vector3(-397, -277, 0);
                break;
        }
    }
}
