// Stand-in for Thinksquirrel Camera Shake (ThinksquirrelSoftware.Utilities; the library is not here).
using UnityEngine;

namespace ThinksquirrelSoftware.Utilities
{
    public class CameraShake : MonoBehaviour
    {
        /// <summary>
        /// Shakes the scene's cameras with their own settings; nothing is drawn here.
        /// </summary>
        public static void Shake()
        {
        }
    }
}
