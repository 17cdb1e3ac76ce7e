/*
 * Sets the shared material's render queue to RenderQu plus 3000, 0.1 s after Start. Because the
 * material is shared, every renderer using it changes.
 */
using UnityEngine;

public class SetRenderQu : MonoBehaviour
{

    public int RenderQu;
    // Use this for initialization
    void Start()
    {
        Invoke("Set", 0.1f);
    }

    public void Set()
    {
        if (renderer != null && renderer.sharedMaterial != null)
        {
            renderer.sharedMaterial.renderQueue = RenderQu + 3000;
        }
    }

}
