/*
 * Builds query strings for a statistics web service and sends them as HTTP GET requests. Each
 * report method first calls resetData, which refreshes role fields from UIDataManager and signs
 * with an MD5 of token_time plus key. It then appends its own parameters and hands the string to
 * SendStatisticsMsg. That method adds game_is_onlie and starts a ReturnInfo.GetInfo coroutine on
 * carrier, so carrier must be set before any report. Shared state lives in the single Instance,
 * including once-only flags for four entry events and running balances for coin and gold logging.
 */
using System;
using UnityEngine;
using System.Web;

public class StatisticsManager
{
	/// <summary>
	/// Single shared instance; every report field and flag below belongs to it for the lifetime of
	/// the app.
	/// </summary>
	public static readonly StatisticsManager Instance=new StatisticsManager();
	
	public const string URl = "http://stats.example/";

	public const  string key = "YOUR_STATISTICS_KEY";
	
    /// <summary>
    /// Any active MonoBehaviour; it only hosts the request coroutines, which stop if its GameObject
    /// is destroyed or deactivated.
    /// </summary>
    public static MonoBehaviour carrier;
	
	public int  game_is_onlie;//1正式上线数据 默认是0   由于选服2.0中测试服 和  测试服2的数据参数也是sy_server默认	限选中sy_prdserver 为1
	
	public string UserName = "test";
	public string RoleId;
	public string Plat_Id = "-2";		//ｉｄ
	public string UserId = "test";
	public string utma = "cema487";
	public string model = "HUWEI_G750";
	public  string serverId  = "1";
	public string sign = "45742145";		     //（md5（token_time.key））
	/// <summary>
	/// Set by resetData to DateTime.UtcNow.Ticks, in 100-nanosecond units, and sent with every
	/// signed report.
	/// </summary>
	public long token_time;
	public string IMEI = "Okjaf";
	public string net = "1";			//网络类型
	public string operators = "1";		//运营商
	public string location = "1098*981";		//地理位置
	public string Last_loin_Time= "0";		//(时间戳  转换时候换成毫秒再转)
	public string create_time = "0";		//(时间戳  转换时候换成毫秒再转)

	public string screen;
	public string OS;

	public string RoleName;
	public string role_type = "1";
	public int role_level;
	
	public string order_id = "0"; 
	
	public int Vip_Level;  
	public int Gold;
	public int Coin;

	public int amount; //充值金额

	public int Chargegold;//充值元宝
	public int exper;	//加参数	充值获得经验 

	//type //  1用铜钱和银币那种    2 用元宝那种
	public  int Costtype = 1;
	public  string Item_id = "11";
	public  int Item_num = 1;
	public   int Item_type = 1;
	public  int CostMoney = 1;
	public  int money_type = 1;
	
	public int day_num = 1;
	
	public string channel = "1"; //渠道
	public string Package_name = "Skyx";//游戏包名  测试服暂时这么写
	public int Package_size = 71680;//游戏包大小  测试服暂时这么写
	public long Startup_times;//启动时间
	public long Fill_register_msg_times;//填写注册信息时间

	public string task_id;

    //?ct=make_log&ac=log_user_coin&server_id=1&role_id=2&role_name=xxx
    //&type=1&coin=0&op_type=0
    //&remain_coin=1 &token_time=1423618192 &sign=955dfc8aebf9b077a7882bffbdd950d2

    public int op_type;
    public int CoinType;//  变化类型
    public int getCoin = 0;  //变化货币的数量; 
    public int remain_Coin = 0; //剩余数量; 

//    ?ct=make_log&ac=log_user_gold&server_id=1&role_id=2 
//    &role_name=xxx&type=1&gold=0&op_type=0
//    &remain_gold=1&token_time=1423618192

//    &sign=955dfc8aebf9b077a7882bffbdd950d2
    public int GoldType;//  变化类型
    public int getGold = 0;  //变化货币的数量; 
    public int remain_Gold = 0; //剩余数量; 
	
	/// <summary>
	/// Replaced on each send; earlier requests keep running in their own coroutines.
	/// </summary>
	ReturnInfo returnInfo;
	
	/// <summary>
	/// Makes Init run once; later calls return without refreshing screen, OS or login time.
	/// </summary>
	bool hasInit = false;
	
	/// <summary>
	/// These four flags make IntoFightLoading, IntoFight, IntoGameLoading and IntoGame report at
	/// most once for the shared instance.
	/// </summary>
	bool hasSendIntoFightLoading = false;
	
	bool hasSendIntoFight = false;
	
	bool hasSendIntoGameLoading = false;
	
	bool hasSendIntoGame = false;

    public void Init()
    {
		if (hasInit) return;
		hasInit = true;
		
        RoleName = UIDataManager.Instance.role.Nick;
        RoleId = UIDataManager.Instance.role._id;
        // For example, a 1280 by 720 screen gives "1280*720".
        screen = Screen.width.ToString() + "*" + Screen.height;
        Last_loin_Time = UIDataManager.Instance.localTicks.ToString();
        // OS codes: Android is "1", iPhone is "2", and every other platform, the editor included,
        // is "3".
        if (Application.platform == RuntimePlatform.Android)
        {
            OS = "1";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            OS = "2";
        }
        else
        {
            OS = "3";
        }
    }

    public void SendStatisticsMsg(string value)
    {
        // Appended to every report, so each query ends with the game_is_onlie value.
        value += "&game_is_onlie=" + game_is_onlie;
		returnInfo = new  ReturnInfo();
        // URl ends with a slash and each report string starts with "?", so the two join into one
        // request URL. This throws if carrier was never assigned.
        carrier.StartCoroutine(returnInfo.GetInfo(URl + value));
    }

    void resetData()
    {
        // Without a role, the name, level, VIP, gold and coin values keep their earlier contents,
        // but the timestamp and signature are still renewed.
        if (UIDataManager.Instance.role != null)
        {
            // The nickname is URL-encoded here so it can sit in the query string. Init stores it
            // unencoded, but every report overwrites it through this method first.
            RoleName = HttpUtility.UrlEncode(UIDataManager.Instance.role.Nick);
			 
			role_type = HttpUtility.UrlEncode(role_type);
			
            role_level = UIDataManager.Instance.role.RoleInfo.Level;
            Vip_Level = UIDataManager.Instance.role.RoleInfo.VIP;
            // The gold reported is the role's Diamond balance.
            Gold = UIDataManager.Instance.role.RoleInfo.Diamond;
            Coin = UIDataManager.Instance.role.RoleInfo.Coin;
        }
        token_time = DateTime.UtcNow.Ticks;
        // The hash covers the decimal tick count followed by key, so each report carries a new
        // signature paired with the token_time it was made from.
        sign = VersionControl.MD5Bulider.MDString(token_time + key);
    }

    public void AccountLogin()
    {
        resetData();
        // Sends IMEI, model, net, operators and location as stored on the instance. Among the
        // device fields, Init and resetData fill only screen, OS and Last_loin_Time, so the rest
        // keep their field defaults unless other code sets them.
        string value = "?ct=user&ac=login" +
              "&server_id=" + serverId +
              "&user_name=" + UserName +
              "&plat_id=" + Plat_Id +
              "&utma=" + utma;
        value = value +
               "&imei=" + IMEI +
              "&screen=" + screen +
              "&os=" + OS +
              "&model=" + model +
              "&net=" + net +
              "&operators=" + operators +
              "&location=" + location +
              "&last_login_time=" + Last_loin_Time;
        value = value +
              "&create_time=" + create_time +
              "&token_time=" + token_time +
              "&sign=" + sign;

        SendStatisticsMsg(value);
    }

    public void AddUser()
    {
        resetData();
        string value = "?ct=role&ac=add" +
              "&plat_id=" + Plat_Id +
              "&role_id=" + RoleId +
              "&role_name=" + RoleName +
              "&role_type=" + role_type +
              "&user_name=" + UserName;
        value = value +
              "&server_id=" + serverId +
              "&token_time=" + token_time +
              "&sign=" + sign;

        SendStatisticsMsg(value);
    }

    //角色登录
    public void PlayerLogin()
    {
        resetData();
        // Sends the level, VIP, gold and coin values that resetData just copied from the role,
        // along with model and utma.
        string value = "?ct=role&ac=login" +
              "&plat_id=" + Plat_Id +
              "&role_id=" + RoleId +
              "&role_name=" + RoleName +
              "&user_name=" + UserName;
        value = value +
            "&server_id=" + serverId +
              "&token_time=" + token_time +
              "&sign=" + sign +
              "&role_level=" + role_level +
              "&vip_level=" + Vip_Level +
          "&gold=" + Gold;
        value = value +
            "&coin=" + Coin +
            "&model=" + model +
            "&utma=" + utma;

        SendStatisticsMsg(value);
    }

    public void LevelUpdate()
    {
        resetData();
        // If resetData left role_level at zero, nothing is sent.
        if (role_level == 0)
        {
            return;
        }
        role_level = UIDataManager.Instance.role.RoleInfo.Level;
        string value = "?ct=role&ac=level" +
              "&role_id=" + RoleId +
          "&role_level=" + role_level;
        value = value +
           "&server_id=" + serverId +
              "&token_time=" + token_time +
              "&sign=" + sign;

        SendStatisticsMsg(value);
    }

    public void ChongZhi()
    {
        resetData();
		
		  
        // Reports a charge from order_id, amount, Chargegold and exper. Callers must set these on
        // Instance before this call, because resetData does not touch them.
        string value = "?ct=role&ac=charge" +
               "&plat_id=" + Plat_Id +
               "&role_id=" + RoleId +
               "&role_name=" + RoleName +
               "&user_name=" + UserName;
        value = value +
        "&server_id=" + serverId +
               "&token_time=" + token_time +
               "&sign=" + sign +
               "&order_id=" + order_id +
               "&amount=" + amount +
               "&gold=" + Chargegold +
          "&exper=" + exper ;
        value = value +
              "&model=" + model +
              "&utma=" + utma + 
			  "&imei="+ IMEI;
        SendStatisticsMsg(value);
    }

    public void Cost()
    {
        resetData();
        // Callers set Costtype, Item_id, Item_num, Item_type, CostMoney and money_type first;
        // otherwise the values from the previous purchase are sent again.
        string value = "?ct=role&ac=shop" +
              "&role_id=" + RoleId +
                "&role_name=" + RoleName;
        value = value +
            "&server_id=" + serverId +
             "&token_time=" + token_time +
              "&sign=" + sign +
              "&type=" + Costtype +
               "&item_id=" + Item_id +
                "&item_num=" + Item_num;
        value = value +
            "&item_type=" + Item_type + 
			"&money=" + CostMoney + 
			"&money_type=" + money_type;

        SendStatisticsMsg(value);
    }

    /// <summary>
    /// Sends day_num and exper as they stand, so callers set them beforehand.
    /// </summary>
    public void Signin()//   任务签到
    {
        resetData();
        string value = "?ct=role&ac=signin" +
                "&role_id=" + RoleId +
                "&day_num=" + day_num +
                "&exper=" + exper ;
        value = value +
    "&server_id=" + serverId +
                "&token_time=" + token_time +
                "&sign=" + sign;

        SendStatisticsMsg(value);
    }

    public void FinishRegister()// 完成角色基本信息的填写
    {
        resetData();
		
		// Taken from the same local tick source as Last_loin_Time in Init.
		Fill_register_msg_times = UIDataManager.Instance.localTicks;

			
        // Startup_times is sent as stored; this class never assigns it.
        string value = "?ct=register_statis&ac=finish_register"+
                "&plat_id=" + Plat_Id +
                "&user_name=" + UserName +
                "&channel=" + channel  +
				"&package_name=" +Package_name ;
        value = value +
                "&server_id=" + serverId +
                "&token_time=" + token_time +
                "&sign=" + sign +
				"&package_size=" + Package_size +
				"&os=" + OS +
				"&utma=" + utma +
				"&startup_times=" + Startup_times ;
				
				
        value = value + "&fill_register_msg_times=" + Fill_register_msg_times;

        SendStatisticsMsg(value);
    }

    public void EnterUserInterface()//进入用戸情况收集界面  现目前在用戸创建界面       
    {
		//主将创建输入账号密码界面
		
        resetData();
        // Each register_statis report from here through IntoGame sends only user_name, server_id,
        // token_time and sign. They differ in the ac value, and four of them are limited to one
        // send.
        string value = "?ct=register_statis&ac=enter_user_interface"+
                "&user_name=" + UserName ;
        value = value +
                "&server_id=" + serverId +
                "&token_time=" + token_time +
                "&sign=" + sign;

        SendStatisticsMsg(value);
    }

    public void FinishCreate()  //主将创建成功
    {
		// 主将创建输入账号密码 请求创建角色成功 并且 调用你飞角色列表协议后 
        resetData();
        string value = "?ct=register_statis&ac=finish_create"+ 
                
                "&user_name=" + UserName ;
        value = value +
                "&server_id=" + serverId +
                "&token_time=" + token_time +
                "&sign=" + sign;

        SendStatisticsMsg(value);
    }

    public void IntoFightLoading()//进入副本加戟画面
    {
        resetData();
        // resetData runs before this check, so a repeated call still renews token_time and sign
        // even though nothing is sent.
        if (hasSendIntoFightLoading)
        {
            return;
        }
        hasSendIntoFightLoading = true;
		
		//使用任务推荐完成主将创建  进入场景
        string value = "?ct=register_statis&ac=into_story_loading"+
                "&user_name=" + UserName ;
        value = value +
                "&server_id=" + serverId +
                "&token_time=" + token_time +
                "&sign=" + sign;

        SendStatisticsMsg(value);
    }

    public void IntoFight()//进入副本
    {
        resetData();
        if (hasSendIntoFight)
        {
            return;
        }
        hasSendIntoFight = true;
        //使用任务推荐完成主将创建  进入场景
        string value = "?ct=register_statis&ac=into_story" +
                "&user_name=" + UserName;
        value = value +
                "&server_id=" + serverId +
                "&token_time=" + token_time +
                "&sign=" + sign;

        SendStatisticsMsg(value);
    }

	// 国籍选择界面
		//Done 点击 创建角色后  请求角色基本信息成功后 请求创建角色基本信息失败后
    public void EnterRoleTypeInterface()
    {
		
		//主将创建角色列表界面
		
        resetData();
        string value = "?ct=register_statis&ac=enter_role_type_interface"+
                "&user_name=" + UserName ;
        value = value +
                "&server_id=" + serverId +
                "&token_time=" + token_time +
                "&sign=" + sign;

        SendStatisticsMsg(value);
    }

    public void FinishCreateRoleType() // 完成国籍选择
    {
		//主将创建 选择主将 点击进入游戏了
        resetData();
        string value = "?ct=register_statis&ac=finish_create_role_type"+
                "&user_name=" + UserName ;
        value = value +
                "&server_id=" + serverId +
                "&token_time=" + token_time +
                "&sign=" + sign;

        SendStatisticsMsg(value);
    }

    public void IntoGameLoading()//进入游戏加載完戎副本昣面后
    {
        resetData();
        if (hasSendIntoGameLoading)
        {
            return;
        }
        hasSendIntoGameLoading = true;
		
		//Update_Scene_Change   主将创建 选择主将后  数据加载完成  把 is_roleCreateScene 改为true 
        string value = "?ct=register_statis&ac=into_game_loading"+
                "&user_name=" + UserName;
        value = value +
                "&server_id=" + serverId +
                "&token_time=" + token_time +
                "&sign=" + sign;

        SendStatisticsMsg(value);
    }

    public void IntoGame()//完成副本加载戠
    {
        resetData();
        if (hasSendIntoGame)
        {
            return;
        }
        hasSendIntoGame = true;
        //主将创建 选择主将后  数据加载完成  把 is_roleCreateScene 改为true 
        string value = "?ct=register_statis&ac=into_game"+
                "&user_name=" + UserName;
        value = value +
                "&server_id=" + serverId +
                "&token_time=" + token_time +
                "&sign=" + sign;

        SendStatisticsMsg(value);
    }

    /// <summary>
    /// Unlike the role reports, this one carries no server_id or role data.
    /// </summary>
    public void LogActive()
    {
        resetData();
        string value = "?ct=make_log&ac=log_active" +
              "&utma=" + utma +
              "&imei=" + IMEI;
        value = value +
            "&token_time=" + token_time +
              "&sign=" + sign +
              "&plat_id=" + Plat_Id;

        SendStatisticsMsg(value);
    }

    public void LogTask()
    {
        resetData();
        // Callers set task_id before this call; a null value appends nothing after "task_id=".
        string value = "?ct=make_log&ac=log_task" +
                "&server_id=" + serverId;
        value = value +
                "&role_id=" + RoleId +
                "&token_time=" + token_time +
                "&sign=" + sign +
                "&role_name=" + RoleName +
                "&task_id=" + task_id ;

        SendStatisticsMsg(value);
    }

    //?ct=make_log&ac=log_user_coin&op_type=1&server_id=11111&role_id=11111&token_time=111&role_name=xxx
    //&type=1&coin=0&remain_coin=1&sign=xxx 
    // NOTE: add op_type, client always send initialCoin - remainCoin to us
    public void LogUserCoin()
    {
        // Coin logging works on differences, with remain_Coin holding the balance at the last
        // report. For example, remain_Coin 100 and a balance of 150 give getCoin 50 and op_type 1,
        // and remain_Coin becomes 150. A balance of 80 instead gives getCoin -20, sent as op_type
        // 0 with coin 20. Since remain_Coin starts at 0, the first report sends the whole balance
        // as a gain.
        getCoin = UIDataManager.Instance.role.RoleInfo.Coin - remain_Coin;
        // With no change since the last report, nothing is sent and the stored balance stays as it
        // is.
        if (getCoin == 0)
        {
            return;
        }
        resetData();
        op_type = getCoin < 0 ? 0 : 1;
        // The sign moves into op_type, so coin is always sent as a positive amount.
        getCoin = Math.Abs(getCoin);
        remain_Coin = UIDataManager.Instance.role.RoleInfo.Coin;
        string value = "?ct=make_log&ac=log_user_coin" +
               "&server_id=" + serverId;
        value = value +
            "&role_id=" + RoleId +
              "&token_time=" + token_time +
              "&sign=" + sign +
              "&role_name=" + RoleName;
        value = value +
               "&op_type=" + op_type +
              "&type=" + CoinType +
               "&coin=" + getCoin +
              "&remain_coin=" + remain_Coin;

        SendStatisticsMsg(value);
    }

    /// <summary>
    /// Same rules as LogUserCoin, but it uses Diamond and remain_Gold.
    /// </summary>
    public void LogUserGold()
    {
        // remain_Gold also starts at 0, so the first report sends the full Diamond balance with
        // op_type 1.
        getGold = UIDataManager.Instance.role.RoleInfo.Diamond - remain_Gold;
        if (getGold == 0)
        {
            return;
        }
        resetData();
        op_type = getGold < 0 ? 0 : 1;
        getGold = Math.Abs(getGold);
        remain_Gold = UIDataManager.Instance.role.RoleInfo.Diamond;
        string value = "?ct=make_log&ac=log_user_gold" +
              "&server_id=" + serverId;
        value = value +
            "&role_id=" + RoleId +
              "&token_time=" + token_time +
              "&sign=" + sign +
              "&role_name=" + RoleName;
        value = value +
               "&op_type=" + op_type +
              "&type=" + GoldType +
       "&gold=" + getGold +
       "&remain_gold=" + remain_Gold;

        SendStatisticsMsg(value);
    }
}
