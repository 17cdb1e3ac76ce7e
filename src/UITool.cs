/*
 * Static UI helper over an NGUI hierarchy. Init must run first: it caches the UI root, the camera,
 * and a nine-slot array of anchor objects indexed by PanelType, then the font, loading screens,
 * item atlas and mask that most other members dereference. FindUIGameObject and FindUIEffect reuse
 * a child with the given name if one exists, and otherwise instantiate a prefab from Resources
 * under "UI/" or "UIEffect/" and parent it under an anchor or the Main object, so later lookups
 * find that instance. Lazy properties cache components fetched this way. The remaining methods set
 * mediator fields before sending a PureMVC notification, or toggle widgets.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;


/*
UI工具类
*/
public class UITool
{
	//面板枚举
	public enum PanelType : int
	{
		Center = 0,
		Left = 1,
		Right = 2,
		Top = 3,
		TopLeft = 4,
		TopRight = 5,
		Bottom = 6,
		BottomLeft = 7,
		BottomRight = 8,
		Max = 9
	}
	
	public static GUIDebug panel;
	
	public static UIRoot uiRoot;
	
	public static UIFont font;
	
	private static GameObject _camera3D = null;		//显示3dUI的相机
	
	private static GameObject _startTexture = null;		//开始界面的背景

	private static Chouka _chouka = null;
	private static LianChou _lianchou = null;
	private static EvolveManager _jinHua = null;
	private static NewSelectCharacter _selectCharacter = null;
	private static ShengJI _shengJi = null;
	
	/// <summary>
	/// The first access finds or instantiates the Chouka effect under Main. Because Unity compares
	/// destroyed objects equal to null, the lookup repeats if the cached object is destroyed.
	/// </summary>
	public static Chouka chouka {
		get{ 
			if(_chouka == null){
				_chouka = FindUIEffect("Chouka").GetComponent<Chouka>();
			}
			
			return _chouka;
		}
	}
	
	public static LianChou lianchou {
		get{ 
			if(_lianchou == null){
				_lianchou = FindUIEffect("LianChou").GetComponent<LianChou>();
			}
			
			return _lianchou;		
		}
	}
	
	public static EvolveManager jinHua {
		get{ 
			if(_jinHua == null){
				_jinHua = FindUIEffect("JinHua").GetComponent<EvolveManager>();
			}
			
			return _jinHua;		
		}
	}
	
	public static NewSelectCharacter selectCharacter {
		get{ 
			if(_selectCharacter == null){
				// The component lives on a child named "GameObject" inside the effect, not on the
				// effect root.
				_selectCharacter = FindUIEffect("SelectCharcter").transform.Find("GameObject").GetComponent<NewSelectCharacter>();
			}
			
			return _selectCharacter;		
		}
	}
	
	public static ShengJI shengJi {
		get{ 
			if(_shengJi == null){
				// The first access also activates the LevelUp object; later accesses leave its
				// active state alone.
				GameObject go = UITool.FindUIGameObject("LevelUp", PanelType.Center);
				go.SetActive(true);
				_shengJi = go.transform.Find("ShengJi").GetComponent<ShengJI>();
			}
			
			return _shengJi;		
		}
	}
	
	private static GameObject _main = null;				//主节点
	private static GameObject _root = null;				//自身的节点
	private static UICamera _camera = null;					//所有显示节点的根
	private static GameObject[] panelContainer = null;		//存储panel信息的数组
	private static GameObject loading = null;				//loading界面
	private static GameObject loadingMask = null;			//loading界面的mask
	private static GameObject coinLoading = null;
	
	private static UIPanel maskPanel = null;			//黑色遮罩
	private static FloatText floatText = null;

	private static UIAtlas itemAtlas;				//物品图集

	private static UIPlayTween tipsTween;			//飘字动画
	private static UILabel tipsMsg;					//飘字标签
	
	/// <summary>
	/// 获取camera3d
	/// </summary>
	public static GameObject camera3D {
		get{ return _camera3D;}
	}
	
	/// <summary>
	/// 获取_camera
	/// </summary>
	public static UICamera UIcamere
	{
		get{return _camera;}
	}

	/// <summary>
	/// 开始界面的背景
	/// </summary>
	public static GameObject startTexture {
		// Found or instantiated under the Center anchor on first access, then cached.
		get {
			if (_startTexture == null) {
				_startTexture = FindUIGameObject("StartTexture", UITool.PanelType.Center);
			}
			return _startTexture;
		}	
	}
	
	
		
	/// <summary>
	/// 初始化操作
	/// </summary>
	/// <param name="root">创建的UI节点</param>
	public static void Init(GameObject root)
	{
		//查找根节点
		_main = GameObject.Find("Main");
		
		_root = root;
		uiRoot = root.GetComponent<UIRoot>();
		_camera = _root.transform.Find ("Camera").GetComponent<UICamera>();
		_camera3D = _root.transform.Find("Camera3DUi").gameObject;
		
		//初始化各个panel
		panelContainer = new GameObject[(int)PanelType.Max];
		panelContainer[(int)PanelType.Center] = _camera.transform.Find("CenterAnchor").gameObject;
		panelContainer[(int)PanelType.Left] = _camera.transform.Find("LeftAnchor").gameObject;
		panelContainer[(int)PanelType.Right] = _camera.transform.Find("RightAnchor").gameObject;
		panelContainer[(int)PanelType.Top] = _camera.transform.Find("TopAnchor").gameObject;
		panelContainer[(int)PanelType.TopLeft] = _camera.transform.Find("TopLeftAnchor").gameObject;
		panelContainer[(int)PanelType.TopRight] = _camera.transform.Find("TopRightAnchor").gameObject;
		panelContainer[(int)PanelType.Bottom] = _camera.transform.Find("BottomAnchor").gameObject;
		panelContainer[(int)PanelType.BottomLeft] = _camera.transform.Find("BottomLeftAnchor").gameObject;
		panelContainer[(int)PanelType.BottomRight] = _camera.transform.Find("BottomRightAnchor").gameObject;

		font = panelContainer[(int)PanelType.Center].transform.Find("Font").GetComponent<UIFont>();
		
		// These lookups come after panelContainer is filled because FindUIGameObject reads it.
		loading = FindUIGameObject("Loading", UITool.PanelType.Center);
		loadingMask = loading.transform.Find("Mask").gameObject;
		coinLoading = FindUIGameObject("CoinLoading", UITool.PanelType.Center);

		floatText = new FloatText();

		itemAtlas = UITool.FindUIGameObject ("Item", PanelType.Center).GetComponent<UIAtlas>();

		maskPanel = UITool.FindUIGameObject ("Mask", PanelType.Center).GetComponent<UIPanel>();
	}

	/// <summary>
	/// Depth is only applied when showing; hiding leaves the last depth in place.
	/// </summary>
	public static void ShowMask(bool isShow, int depth = 0)
	{
		NGUITools.SetActive(maskPanel.cachedGameObject, isShow);
		if(isShow)
			maskPanel.depth = depth;
	}


	/// <summary>
	/// 获取技能技能升级说明
	/// </summary>
	/// <returns>The skill kill up desc.</returns>
	/// <param name="heroName">Hero name.</param>
	public static string GetSkillKillUpDesc(string heroName)
	{
		// The lookup key is the hero name plus a fixed suffix. The method returns an empty string
		// when the dictionary is null or lacks the key.
		string key = heroName + "的必杀技";
		
		if(UIDataManager.Instance.SkillUpDesDic != null)
		{
			if(UIDataManager.Instance.SkillUpDesDic.ContainsKey(key))
			{
				return UIDataManager.Instance.SkillUpDesDic[key];
			}
			else
			{
				return string.Empty;
			}
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// 获取主必杀技描述
	/// </summary>
	/// <returns>The skill kill desc.</returns>
	/// <param name="heroName">Hero name.</param>
	public static string GetSkillKillDesc(string heroName)
	{
		// Returns string.Empty for any input.
		string key = heroName + "的必杀技";
		
		return string.Empty;
	}
	
	/// <summary>
	/// 获取主动技能说明
	/// </summary>
	/// <returns>The skill captain desc.</returns>
	/// <param name="heroName">Hero name.</param>
	public static string GetSkillCaptainDesc(string heroName)
	{
		// Returns an empty string when no config matches the name.
		HeroConfig heroConfig = UIDataManager.Instance.GetHeroBaseConfigByName(heroName);
		
		if(heroConfig != null){
			return heroConfig.SkillCaptain.Desc;
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// 获取副被动技能说明
	/// </summary>
	/// <returns>The skill vice desc.</returns>
	/// <param name="heroName">Hero name.</param>
	public static string GetSkillViceDesc(string heroName)
	{
		HeroConfig heroConfig = UIDataManager.Instance.GetHeroBaseConfigByName(heroName);

		if(heroConfig != null){
			return heroConfig.SkillVice.Desc;
		}

		return string.Empty;
	}
	
	/// <summary>
	/// 打开卡牌详细界面
	/// </summary>
	/// <param name="vo">Vo.</param>
	/// <param name="tab">Tab.</param>
	public static void ShowCardDetail(object vo, CardDetailView.Tab tab = CardDetailView.Tab.Card)
	{		
		// The tab is stored on the mediator before the notification so it is already set when the
		// detail opens. Both debris tabs route to the debris detail.
		CardDetailMediator.Instance.currTab = tab;
		if(tab == CardDetailView.Tab.BagDebris || tab == CardDetailView.Tab.Debris){
			Facade.Instance.SendNotification("OPEN_DEBRIS_DETAIL", vo);
		}else{
			Facade.Instance.SendNotification("OPEN_CARD_DETAIL", vo);
		}
	}
	
	/// <summary>
	/// 显示loading
	/// </summary>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	public static void ShowLoading(bool isShow = true, bool showMask = true)
	{
		// The object is only touched when its state differs. The mask is only changed while
		// showing, so showMask has no effect when hiding.
		if (isShow != loading.activeSelf) {
			loading.SetActive(isShow);
		}
		if (isShow && showMask != loadingMask.activeSelf) {
			loadingMask.SetActive(showMask);
		}
	}
	
	/// <summary>
	/// 显示金币购买loading
	/// </summary>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	public static void ShowCoinLoading(bool isShow)
	{
		NGUITools.SetActive(coinLoading, isShow);
	}

	/// <summary>
	/// 设置卡牌图标
	/// </summary>
	/// <param name="iconName">Icon name.</param>
	/// <param name="iconSprite">Icon sprite.</param>
	public static void SetCardIcon(string iconName, UISprite iconSprite)
	{
		iconSprite.atlas = itemAtlas;
		// Falls back to a fixed sprite name when the item atlas has no sprite called iconName.
		iconSprite.spriteName = itemAtlas.GetSprite(iconName) == null? "C103202":iconName;
	}

	/// <summary>
	/// 打开背包选择
	/// </summary>
	/// <param name="filterIndex">Filter index.</param>
	/// <param name="filterCardId">Filter card identifier.</param>
	/// <param name="item">Item.</param>
	/// <param name="type">Type.</param>
	public static void OpenBagSelect(List<int> filterIndex, List<string> filterCardId, BaseItem item, BagSelectMediator.Type type, VoidDelegate callback = null)
	{
		// All mediator fields are set before the notification. The single-select path passes false
		// to SetFilter, and a null callback replaces any earlier one.
		BagSelectMediator.Instance.sourceType = type;
		BagSelectMediator.Instance.SetFilter(filterIndex, filterCardId, false);
		BagSelectMediator.Instance.targetItem = item;
		BagSelectMediator.Instance.selectCallback = callback;
		Facade.Instance.SendNotification("OPEN_BAG_SELECT");		 
	}
	
	/// <summary>
	/// Same as OpenBagSelect, but it stores a target list and passes true to SetFilter.
	/// </summary>
	public static void OpenBagMultiSelect(List<int> filterIndex, List<string> filterCardId, List<BaseItem> itemList, BagSelectMediator.Type type, VoidDelegate callback = null)
	{
		BagSelectMediator.Instance.sourceType = type;
		BagSelectMediator.Instance.SetFilter(filterIndex, filterCardId,true);
		BagSelectMediator.Instance.targetItemList = itemList;
		BagSelectMediator.Instance.selectCallback = callback;
		Facade.Instance.SendNotification("OPEN_BAG_SELECT");
	}	
	/// <summary>
	/// 打开碎片选择
	/// </summary>
	/// <param name="filterGuid">Filter guid.</param>
	/// <param name="source">Source.</param>
	/// <param name="type">Type.</param>
	public static void OpenDebrisSelect(List<string> filterGuid, BaseItem source, DebrisSelectMediator.Type type = DebrisSelectMediator.Type.Compose)
	{
		// Only type and filter are stored on the mediator; the source item travels with the
		// notification.
		DebrisSelectMediator.Instance.sourceType = type;
		DebrisSelectMediator.Instance.SetFilter(filterGuid);
		Facade.Instance.SendNotification("OPEN_DEBRIS_SELECT", source);
	}
	
	/// <summary>
	/// 消息窗口
	/// </summary>
	/// <param name="text">Text.</param>
	public static void ShowMsgBox(string text)
	{
		Log.Wsy ("MsgBox:" + text);

		// Shows a box titled "提示" with one "确定" button, then plays the message sound.
		MsgBox.Instance.Show (null, "提示", text, "确定");
		AudioTool.PlaySound ("MsgBox.mp3");
	}
	
	/// <summary>
	/// 飘字
	/// </summary>
	/// <param name="text">Text.</param>
	public static void ShowFloatMsg(string text)
	{		
		Log.Wsy ("FloatMsg:" + text);
		
		// The first call looks up and caches the tween and label. resetOnPlay makes each new
		// message restart the animation, and the new text replaces the old.
		if(tipsMsg == null){
			Transform tran = UITool.FindUIGameObject("TipsMsg", PanelType.Center).transform;
			tipsTween = tran.GetComponent<UIPlayTween>();
			tipsTween.resetOnPlay = true;
			tipsMsg = tran.Find("Label_tips").GetComponent<UILabel>();
		}
		
		tipsMsg.text = text;
		tipsTween.Play (true);
	}
			
	/// <summary>
	/// 将UI添加到指定位置
	/// </summary>
	/// <param name="child">Child.</param>
	/// <param name="type">Type.</param>
	public static void AddChild(GameObject child, PanelType type)
	{
		// Max is not an anchor slot, so it is ignored.
		if (type == PanelType.Max)
		{
			return;
		}
		AddChild(child, panelContainer[(int)type]);
	}
	
	/// <summary>
	/// 将child添加到parent下
	/// </summary>
	/// <param name="child">Child.</param>
	/// <param name="parent">Parent.</param>
	public static void AddChild(GameObject child, GameObject parent)
	{
		// Does nothing if either object is null or the child is already under this parent, so an
		// already-parented child keeps its transform. Otherwise it resets the local transform,
		// copies the layer, and matches the parent's activeSelf.
		if (parent != null && child != null)
		{
			Transform childTransform = child.transform;
			if (childTransform.parent != parent.transform)
			{
				childTransform.parent = parent.transform;
				childTransform.localPosition = Vector3.zero;
				childTransform.localRotation = Quaternion.identity;
				childTransform.localScale = Vector3.one;
				child.layer = parent.layer;
				NGUITools.SetActive(child, parent.activeSelf);
			}
		}
	}
	
	/// <summary>
	/// 根据名称查找ui特效
	/// </summary>
	/// <param name="name">Name.</param>
	public static GameObject FindUIEffect(string name)
	{
		// Only Main's direct children are searched by name. A new instance is renamed so it
		// matches the next lookup instead of carrying a "(Clone)" suffix.
		Transform trans = _main.transform.Find(name);
		GameObject go = null;
		if (trans == null) {
			go = GameObject.Instantiate(Resources.Load("UIEffect/" + name)) as GameObject;
			if (go != null) {
				go.transform.parent = _main.transform;
				go.name = name;
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one;
			}
		} else {
			go = trans.gameObject;
		}
		return go;
	}
	
	/// <summary>
	/// 根据名称查找指定panel下的物体
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="type">Type.</param>
	public static GameObject FindUIGameObject(string name, PanelType type)
	{
		// Returns null for Max or when no prefab exists at "UI/"+name.
		if (type == PanelType.Max) {
			return null;
		}
		Transform trans = panelContainer[(int)type].transform.Find(name);
		GameObject go = null;
		if (trans == null) {
			Object obj = Resources.Load("UI/" + name);
			if (obj == null) {
				return null;
			}
			go = GameObject.Instantiate(obj) as GameObject;
			// The prefab's local position is captured before reparenting, because setting parent
			// keeps the world position, and is then restored as the local position.
			Vector3 pos = go.transform.localPosition;
			if (go != null) {
				go.transform.parent = panelContainer[(int)type].transform;
				go.name = name;
				go.transform.localPosition = pos;
				go.transform.localScale = Vector3.one;
			}
		} else {
			go = trans.gameObject;
		}
		return go;
	}	
}
