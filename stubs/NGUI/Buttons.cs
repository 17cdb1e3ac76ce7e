// Stand-in for NGUI's UIButton, UIToggle, UISlider, UIScrollBar and UIInput (NGUI is not here).
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
    public Color defaultColor = Color.white;
}

public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        if (enabled)
        {
            EventDelegate.Execute(onClick);
        }
    }
}

/// <summary>
/// A click flips the value; in a group (group != 0) a click on the checked toggle does nothing,
/// and checking one unchecks the others. onChange fires on every change, after the value is set.
/// </summary>
public class UIToggle : UIWidgetContainer
{
    private static List<UIToggle> list = new List<UIToggle>();

    public int group;
    public UIWidget activeSprite;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private bool mValue;

    public bool value
    {
        get { return mValue; }
        set
        {
            if (mValue == value)
            {
                return;
            }
            if (value && group != 0)
            {
                foreach (UIToggle other in list.ToArray())
                {
                    if (other != this && other != null && other.group == group)
                    {
                        other.value = false;
                    }
                }
            }
            mValue = value;
            if (activeSprite != null)
            {
                activeSprite.alpha = value ? 1f : 0f;
            }
            EventDelegate.Execute(onChange);
        }
    }

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }

    void OnClick()
    {
        if (enabled && (group == 0 || !mValue))
        {
            value = !mValue;
        }
    }
}

/// <summary>
/// value is kept in [0, 1]; setting a different value fires onChange at once.
/// </summary>
public class UIProgressBar : UIWidgetContainer
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public float alpha = 1f;

    private float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (mValue != v)
            {
                mValue = v;
                EventDelegate.Execute(onChange);
            }
        }
    }
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UIProgressBar
{
    public float barSize = 1f;
}

/// <summary>
/// The value is mirrored into the input's label; an empty value shows the label's first text
/// (the hint) again.
/// </summary>
public class UIInput : MonoBehaviour
{
    public delegate char OnValidate(string text, int charIndex, char addedChar);

    public UILabel label;
    public OnValidate onValidate;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private string mValue = "";
    private string mDefaultText;

    public string value
    {
        get { return mValue; }
        set
        {
            value = value ?? "";
            if (mValue == value)
            {
                return;
            }
            mValue = value;
            UpdateLabel();
            EventDelegate.Execute(onChange);
        }
    }

    public string text
    {
        get { return mValue; }
    }

    /// <summary>
    /// Typing: each character goes through onValidate, which may refuse it with '\0'.
    /// </summary>
    internal void Type(string typed)
    {
        string s = "";
        foreach (char c in typed)
        {
            char ch = onValidate != null ? onValidate(s, s.Length, c) : c;
            if (ch != '\0')
            {
                s += ch;
            }
        }
        value = s;
    }

    void UpdateLabel()
    {
        if (label == null)
        {
            UILabel[] labels = GetComponentsInChildren<UILabel>(true);
            label = labels.Length > 0 ? labels[0] : null;
            if (label == null)
            {
                return;
            }
        }
        if (mDefaultText == null)
        {
            mDefaultText = label.text;
        }
        label.text = mValue.Length > 0 ? mValue : mDefaultText;
    }
}
