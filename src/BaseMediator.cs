/*
 * A PureMVC mediator base that drives one panel's open and close cycle and reports it to
 * UIManager. Setting isOpen calls OpenView or CloseView only on a real change. OpenView calls Init
 * while go is still null; Init needs the override to have set go first, then re-enters OpenView to
 * reach Open. Open shows the view, refreshes it, registers it with UIManager and raises it to the
 * top of its layer; Close hides and unregisters it.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public abstract class BaseMediator : Mediator
{

    protected UIManager.Layer _uiLayer;
    public BaseMediator lastMediator;

    protected BasePanel baseView;

    protected GameObject go;

    protected Vector3 viewPos;

    protected bool _isOpen;

    protected string mNotify;

    protected string lastNotify;

    protected bool recordLast = true;

    public BaseMediator(string mediatorName)
        : base(mediatorName, null)
    {
        _uiLayer = UIManager.Layer.First;
    }

    public bool isOpen
    {
        get { return _isOpen; }
        set
        {
            if (_isOpen != value)
            {
                if (value)
                    OpenView();
                else
                    CloseView();
            }
        }
    }

    public int startDepth
    {
        get
        {
            if (baseView != null)
                return baseView.startDepth;
            return -1;
        }
        set
        {
            if (baseView != null)
                baseView.startDepth = value;
        }
    }

    public int endDepth
    {
        get
        {
            if (baseView != null)
                return baseView.endDepth;
            return -1;
        }
    }

    /// <summary>
    /// Orders by startDepth; if either side is null it returns 0, and a mediator without a view has
    /// depth -1 and sorts first, e.g. -1 against 10 gives -1.
    /// </summary>
    public static int CompareFunc(BaseMediator a, BaseMediator b)
    {
        if (a != null && b != null)
        {
            if (a.startDepth < b.startDepth)
                return -1;
            else if (a.startDepth > b.startDepth)
                return 1;
        }
        return 0;//相等为0
    }

    public UIManager.Layer uiLayer
    {
        get { return _uiLayer; }
    }

    /// <summary>
    /// The open flag is cleared even when no view exists, so a later open goes through the normal
    /// path.
    /// </summary>
    protected void CloseView()
    {
        _isOpen = false;
        if (baseView != null)
            Close();
    }

    /// <summary>
    /// Recursion through Init stops only because Init runs after go has been assigned; with go
    /// still null this loops.
    /// </summary>
    protected void OpenView()
    {
        _isOpen = true;
        if (go != null)
            Open();
        else
            Init();
    }

    protected void UpdateView()
    {
        if (go != null && _isOpen)
            Update();
    }

    protected void SetToTop()
    {
        UIManager.Instance.SetToLayerTop(this);
    }

    protected virtual void Open()
    {
        _isOpen = true;
        baseView.Show(true);
        UpdateView();
        UIManager.Instance.RegisterDisplay(this,recordLast);
        SetToTop();
    }

    protected virtual void Close()
    {
        _isOpen = false;
        baseView.Show(false);
        UIManager.Instance.UnRegisterDisplay(this,recordLast);
    }

    protected virtual void Update()
    {
    }

    protected virtual void Init()
    {

        AddEvent();
        viewPos = go.transform.localPosition;
        if (_isOpen)
            OpenView();
    }

    protected virtual void AddEvent()
    {

    }

    /// <summary>
    /// Clearing go means the next OpenView rebuilds through Init.
    /// </summary>
    public virtual void Destory()
    {
        if (go != null)
        {
            CloseView();

            Object.Destroy(go);
            go = null;
        }

    }
}
