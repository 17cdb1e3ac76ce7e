// Stand-in for spine-csharp's Skeleton (Spine is not here; the skeleton data is blank art).
namespace Spine
{
    /// <summary>
    /// Alpha, slots and attachments only change how the skeleton is drawn, and nothing is drawn.
    /// </summary>
    public class Skeleton
    {
        public float A = 1f;

        public void SetSlotsToSetupPose()
        {
        }

        public void SetAttachment(string slotName, string attachmentName)
        {
        }
    }
}
