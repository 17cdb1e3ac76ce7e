using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The fight camera (on Camera.main): the wave anchors it travels to, the skill mask, and the
/// anchors and parent of skill effects.
/// </summary>
public class MainCameraManager : MonoBehaviour
{
    /// <summary>
    /// Camera x of waves 2 and 3; GameManager places those enemy teams around them.
    /// </summary>
    public float MiddlePos;
    public float EndPos;
    public GameObject EffectPool;
    public GameObject HalfLeft;
    public GameObject HalfRight;
    public GameObject FullScreen;
    /// <summary>
    /// A screen point per seat, 1 to 6 (index 0 unused).
    /// </summary>
    public List<Vector3> PosList = new List<Vector3>(new Vector3[7]);

    private const float MoveTime = 2f;
    private GameObject _mask;

    void Awake()
    {
        _mask = transform.Find("Mask").gameObject;
    }

    /// <summary>
    /// Dims the field behind a skill; the casting hero's model is lifted above it (layer 14).
    /// </summary>
    public void MaskScreenOn()
    {
        _mask.SetActive(true);
    }

    public void MaskScreenOff()
    {
        _mask.SetActive(false);
    }

    public void MoveToFight2()
    {
        MoveTo(MiddlePos);
    }

    public void MoveToFight3()
    {
        MoveTo(EndPos);
    }

    /// <summary>
    /// The cut-scene tip that GameManager.MoveCamera opened closes when the camera arrives.
    /// </summary>
    private void MoveTo(float x)
    {
        LeanTween.moveLocalX(gameObject, x, MoveTime).setOnComplete(() => GameManager.Instace.Close_CutscenesTip());
    }
}
