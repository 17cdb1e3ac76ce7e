/*
 * A slider bar that, once Follow is called, copies its target's world position every frame and
 * then raises itself 108 local units with a fixed 1 × 1.3 scale.
 */
using UnityEngine;

public class BloodBarExp : MonoBehaviour
{

    public UISlider UiSlider;


    public Transform MyMyCardTra;
    public bool follow;

    public Transform MTransform;

    void Awake()
    {
        MTransform = transform;
    }
    public void Follow(GameObject target)
    {
        MyMyCardTra = target.transform;
        follow = true;
    }
    public void SetValue(float value)
    {
        UiSlider.value = value;
    }

    void OnEnable()
    {
        Invoke("Rresh", 0.3f);
    }
    /// <summary>
    /// FIX 子面板alpha
    /// </summary>
    void Rresh()
    {
        UiSlider.alpha = 0;
        UiSlider.alpha = 1;
    }
	void Update () {

        if (follow)
        {
            // Position is copied first so that the +108 offset starts from the target each frame;
            // MyMyCardTra is null until Follow runs.
            MTransform.position = MyMyCardTra.position;
            MTransform.localScale = new Vector3(1, 1.3f, 1);
            MTransform.localPosition += new Vector3(0, 108, 0);
        }
    }
}
