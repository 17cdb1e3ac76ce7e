// Stand-in for NGUI's widgets: UIRect, UIWidget, UISprite, UITexture, UIAtlas, UIFont (NGUI is not here).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Anything with an alpha that TweenAlpha can fade: a widget or a panel.
/// </summary>
public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }

    public GameObject cachedGameObject
    {
        get { return gameObject; }
    }

    public Transform cachedTransform
    {
        get { return transform; }
    }
}

/// <summary>
/// Nothing is drawn: a widget only keeps what was set on it, for the game to read back.
/// </summary>
public class UIWidget : UIRect
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    public Color color = Color.white;
    public Pivot pivot = Pivot.Center;
    public int depth;
    public int width = 100;
    public int height = 100;

    public override float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    public virtual Vector2 localSize
    {
        get { return new Vector2(width, height); }
    }

    /// <summary>
    /// The panel above the widget; a widget with none gets its own, as NGUI gives it one.
    /// </summary>
    public UIPanel panel
    {
        get
        {
            UIPanel p = NGUITools.FindInParents<UIPanel>(gameObject);
            if (p == null)
            {
                p = gameObject.AddComponent<UIPanel>();
            }
            return p;
        }
    }

    /// <summary>
    /// Would size the widget to its art; there is no art, so the size stays as set.
    /// </summary>
    public virtual void MakePixelPerfect()
    {
    }
}

public class UIBasicSprite : UIWidget
{
    private float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}

public class UISprite : UIBasicSprite
{
    public UIAtlas atlas;
    public string spriteName;
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture;
}

public class UISpriteData
{
    public string name;
}

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public UISpriteData GetSprite(string name)
    {
        return spriteList.Find(s => s.name == name);
    }
}

public class UIFont : MonoBehaviour
{
}

public class UIWidgetContainer : MonoBehaviour
{
}
