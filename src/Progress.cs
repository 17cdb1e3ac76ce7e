using UnityEngine;

/// <summary>
/// A loading bar: a UISlider child "Slider" for the fraction done and a UILabel child
/// "Label_tips" for the tips.
/// </summary>
public class Progress : BaseView
{
    protected bool isShow;
    protected UILabel tipsLabel;
    private UISlider slider;

    public Progress(GameObject go)
        : base(go)
    {
    }

    protected override void InitStatic()
    {
        slider = mTrans.Find("Slider").GetComponent<UISlider>();
        tipsLabel = mTrans.Find("Label_tips").GetComponent<UILabel>();
    }

    public virtual void Show()
    {
        isShow = true;
        slider.value = 0f;
        Show(true);
    }

    public void Close()
    {
        isShow = false;
        Show(false);
    }

    /// <summary>
    /// value is the fraction done, 0 to 1.
    /// </summary>
    public void Update(float value)
    {
        slider.value = value;
    }

    /// <summary>
    /// Empty tips leave the label as it was.
    /// </summary>
    public void ShowTips(string tips)
    {
        if (!string.IsNullOrEmpty(tips))
        {
            tipsLabel.text = tips;
        }
    }
}
