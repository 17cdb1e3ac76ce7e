/*
 * Sets the renderer's shared material render queue to 3000 plus Deth on Start, or whenever Set is
 * called again.
 */
using UnityEngine;
public class DethControl : MonoBehaviour {
public int Deth;
public void Set()
{
   // sharedMaterial is shared by every renderer using it, so all of them get this queue; with no
   // material nothing changes.
   if(renderer.sharedMaterial!=null) renderer.sharedMaterial.renderQueue = Deth+3000;
}
void Start()
{
  Set();
}
}
