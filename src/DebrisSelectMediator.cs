/*
 * A singleton mediator for the fragment picker, opened by OPEN_DEBRIS_SELECT with the grid item
 * that receives the choice as the body. SetFilter copies all fragment configs except those whose
 * Name is in the given list. When the view is built, Update shows that copy sorted by collect time
 * with a null entry first. A click writes the entry into the target item and closes the picker,
 * unless the entry is a FragmentSimpleConfig marked used.
 */
using PureMVC.Interfaces;
using System.Collections.Generic;

public class DebrisSelectMediator : BaseMediator
{
    public static readonly DebrisSelectMediator Instance = new DebrisSelectMediator();

    public const string MEDIATOR_NAME = "DebrisSelectMediator";
    public Type sourceType = Type.SkillUpgrade;
    private DebrisSelectView view;
    private List<FragmentConfig> data;
    private List<FragmentConfig> _data;
    private List<string> filterGuid;
    private BaseItem targetItem;
    private List<FragmentConfig> tData = new List<FragmentConfig>();

    public DebrisSelectMediator() : base(MEDIATOR_NAME)
    {
        mNotify = "OPEN_DEBRIS_SELECT";
        _uiLayer = UIManager.Layer.Fourth;
        data = new List<FragmentConfig>();
        _data = new List<FragmentConfig>();
    }

    /// <summary>
    /// data is filled only here; without a call the picker shows only the null first entry. A null
    /// filter keeps all fragments.
    /// </summary>
    public void SetFilter(List<string> filterGuid)
    {
        this.filterGuid = filterGuid;
        data.Clear();
        data.AddRange(UIDataManager.Instance.FragmentConfigList);
        data.RemoveAll(FilterFun);
    }

    /// <summary>
    /// Returns true, which removes the fragment, when its Name equals any string in filterGuid.
    /// </summary>
    private bool FilterFun(FragmentConfig o)
    {
        if (filterGuid != null)
        {
            for (int i = 0; i < filterGuid.Count; i++)
            {
                if (o.Name == filterGuid[i])
                {
                    return true;
                }
            }
        }
        return false;
    }

    public override IList<string> ListNotificationInterests()
    {
        return new List<string>
        {
            "OPEN_DEBRIS_SELECT",
            "CLOSE_DEBRIS_SELECT",
        };
    }

    /// <summary>
    /// targetItem is stored before OpenView so a later click can write into it.
    /// </summary>
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_DEBRIS_SELECT":
                lastNotify = notification.Type;
                targetItem = (notification.Body as BaseItem);
                OpenView();
                break;
            case "CLOSE_DEBRIS_SELECT":
                CloseView();
                break;
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("DebrisSelect", UITool.PanelType.Center);
        baseView = view = new DebrisSelectView(go);
        base.Init();
        Update();
    }

    /// <summary>
    /// Init calls this, so the list is sorted and shown as soon as the view is built.
    /// </summary>
    protected override void Update()
    {
        DebrisCardSort(DebrisCardSortType.CollectTime);
    }

    protected override void Close()
    {
        base.Close();
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnBtnClicked;
        view.clipView.onClickItem = OnClickItem;
    }

    /// <summary>
    /// The view reports buttons by name; Btn_Close and Mask both close the picker.
    /// </summary>
    private void OnBtnClicked(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
            case "Mask":
                Close();
                break;
            case "Btn_Filter":

                break;
            case "Btn_Confirm":
                break;
        }
    }

    private FragmentSimpleConfig tDebrisVO;
    /// <summary>
    /// Ignores a FragmentSimpleConfig with isUsed set. Any other entry, including the null first
    /// one, replaces the target item's VO and closes the picker.
    /// </summary>
    private void OnClickItem(BaseItem item)
    {
        tDebrisVO = item.itemVO as FragmentSimpleConfig;
        if (tDebrisVO != null && tDebrisVO.isUsed)
        {
            return;
        }
        targetItem.ResetItemVO(item.itemVO);
        Close();
    }

    /// <summary>
    /// Sorts a copy of data and puts null in front, so the first cell is empty and picking it
    /// passes null to the target item.
    /// </summary>
    private void DebrisCardSort(DebrisCardSortType type)
    {
        _data.Clear();
        _data.AddRange(data);
        DataSort.SortDebrisCard(_data, type);
        tData.Clear();
        tData.Add(null);
        tData.AddRange(_data);
        view.clipView.ResetAllItem<FragmentConfig>(tData);
    }

    public enum Type
    {
        SkillUpgrade,
        Compose,
    }
}
