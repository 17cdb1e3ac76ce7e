using UnityEngine;

/// <summary>
/// The card picture of the skill splash (EffectImageManager.ImageEfIcon).
/// </summary>
public class ImageEfIcon : MonoBehaviour
{
    public UITexture Icon;

    /// <summary>
    /// Sizes the picture to the card texture just put on it.
    /// </summary>
    public void Setup()
    {
        Icon.MakePixelPerfect();
    }
}
