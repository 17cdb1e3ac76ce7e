// Stand-in for Xffect's XffectComponent (Xft; the library is not here): an effect that is shown or hidden, never drawn.
using UnityEngine;

namespace Xft
{
    public class XffectComponent : MonoBehaviour
    {
        public void Active()
        {
            gameObject.SetActive(true);
        }

        public void DeActive()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Lets the effect fade out over fadeTime seconds, then hides it.
        /// </summary>
        public void StopSmoothly(float fadeTime)
        {
            Invoke("DeActive", fadeTime);
        }

        /// <summary>
        /// Scales the named layer's sprites; nothing is drawn here.
        /// </summary>
        public void SetScale(Vector2 scale, string layerName)
        {
        }

        /// <summary>
        /// Pulls the named layer's particles toward goal; nothing is drawn here.
        /// </summary>
        public void SetGravityGoal(Transform goal, string layerName)
        {
        }
    }
}
