/*
 * A clickable cell that binds one data object to a GameObject and hands it to a virtual Update
 * hook that subclasses fill in. The base constructor caches the collider, transform and UIToggle
 * and attaches a click handler that forwards to onClick. The constructor then stores the data
 * through UpdateItemVO, and ResetItemVO swaps it later and raises onVOChange. Drag and drop
 * components are added only when isDrag or isDrop is first set. Any setting, true or false, adds
 * them.
 */
using UnityEngine;

public class BaseItem : BaseView
{
    public delegate void OnClick(BaseItem param);
    public delegate BaseItem Create(GameObject itemGO, object itemVO);
    public delegate bool IsChangeVO(BaseItem source, object itemVO);
     
    public OnClick onClick;
    public OnClick onVOChange;
    public IsChangeVO isChangeVO;
    public GridDropEvent dropE;
    public BoxCollider boxCollider;

    public Vector2 posIndex;
    public int voIndex;

    protected GridDragEvent dragE;

    protected object mVO;
    protected UIToggle toggle;

    public Vector3 Size { get { return boxCollider.size; } }

    private Vector3 _LocalPos;
    /// <summary>
    /// Returns the last value assigned, not the transform's live position; before any assignment it
    /// is Vector3.zero.
    /// </summary>
    public Vector3 LocalPos
    {
        get { return _LocalPos; }
        set
        {
            // Moves the transform only when the position differs; _LocalPos always keeps the value.
            if (value != mTrans.localPosition)
            {
                mTrans.localPosition = value;
            }
            _LocalPos = value;
        }
    }

    public BaseItem(GameObject go, object itemVO = null)
        : base(go)
    {
        UpdateItemVO(itemVO);
    }

    public object itemVO
    {
        get { return mVO; }
    }

    /// <summary>
    /// Write-only; the first assignment adds the drag component and links it back to this item,
    /// even when the value is false.
    /// </summary>
    public bool isDrag
    {
        set
        {
            if (dragE == null)
            {
                dragE = GridDragEvent.Get(mGO);
                dragE.item = this;
            }
            dragE.enabled = value;
        }
    }

    public bool isDrop
    {
        set
        {
            if (dropE == null)
            {
                dropE = GridDropEvent.Get(mGO);
                dropE.item = this;
            }
            dropE.enabled = value;
        }
    }

    public bool toggleValue
    {
        set
        {
            if (toggle != null && toggle.value != value)
            {
                toggle.value = value;
            }
        }
    }

     /// <summary>
     /// Either value first resets the toggle to off and hides its active sprite, then enables or
     /// disables the toggle itself.
     /// </summary>
     public bool toggleEnabled
    {
        set
        {
            if (toggle != null)
            {
                if (toggle.activeSprite != null)
                {
                    toggle.activeSprite.alpha = 0f;
                }
                toggle.value = false;

                if (toggle.enabled != value)
                {
                    toggle.enabled = value;
                }
            }                                    
        }
    }



    /// <summary>
    /// Runs from the BaseView constructor, before this class's constructor body; boxCollider is
    /// null when the object's collider is not a BoxCollider, and Size then throws.
    /// </summary>
    protected override void InitStatic()
    {
        boxCollider = mGO.collider as BoxCollider;
        mTrans = mGO.transform;
        toggle = mTrans.GetComponent<UIToggle>();
    }

    /// <summary>
    /// Assigns rather than adds the handler, so it replaces any click handler already set on the
    /// MouseClickEvent.
    /// </summary>
    protected override void AddEvent()
    {
        MouseClickEvent.Get(mGO).onClick = OnClickItem;
    }

    private void OnClickItem(GameObject source)
    {
        if (onClick != null)
            onClick(this);
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
            Update();
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// Also runs from the constructor, so an overriding Update executes before the derived
    /// constructor body and must cope with fields that body sets.
    /// </summary>
    protected virtual void UpdateItemVO(object itemVO)
    {
        mVO = itemVO;
        Update();
    }

    /// <summary>
    /// Calling with no argument clears the data to null and still notifies onVOChange.
    /// </summary>
    public void ResetItemVO(object itemVO = null)
    {
        UpdateItemVO(itemVO);
        if (onVOChange != null)
            onVOChange(this);
    }

    public void SetClickFunc(OnClick callback)
    {
        onClick = callback;
    }
}
