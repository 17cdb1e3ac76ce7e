/// <summary>
/// String constants that name notifications for opening, closing and refreshing UI screens and for
/// other game events. Being constants, their string values, not their identifiers, are what senders
/// and receivers compare.
/// </summary>
public class NotifyDef
{
    public const string OPEN_LOGIN = "OPEN_LOGIN";
    public const string CLOSE_LOGIN = "CLOSE_LOGIN";

    public const string SHOWSELECT = "SHOWSELECT";

    public const string OPEN_MAIN_UI = "OPEN_MAIN_UI";

    public const string OPEN_MAIN_MENU = "OPEN_MAIN_MENU";
    public const string CLOSE_MAIN_MENU = "CLOSE_MAIN_MENU";

    public const string OPEN_PLAYERINFO_VIEW = "OPEN_PLAYERINFO_VIEW";
    public const string CLOSE_PLAYERINFO_VIEW = "CLOSE_PLAYERINFO_VIEW";

    public const string OPEN_MAINUI_MENU = "OPEN_MAINUI_MENU";
    public const string CLOSE_MAINUI_MENU = "CLOSE_MAINUI_MENU";

    public const string OPEN_NOTICE = "OPEN_NOTICE";

    public const string OPEN_GUIDEBOX_DUIHUA = "OPEN_GUIDEBOX_DUIHUA";

    public const string OPEN_DUP = "OPEN_DUP";
    public const string CLOSE_DUP = "CLOSE_DUP";

    public const string UPDATA_STAGERECORD_INFO = "UPDATA_STAGERECORD_INFO";
   

    public const string OPEN_VALENT = "OPEN_VALENT";

    public const string UPDATE_BAG = "UPDATE_BAG";

    public const string OPEN_DEBRIS_BAG = "OPEN_DEBRIS_BAG";
    public const string UPDATE_DEBRIS_BAG = "UPDATE_DEBRIS_BAG";
    public const string UPDATE_KILLBOOK_BAG = "UPDATE_KILLBOOK_BAG";
    public const string UPDATE_ZHULING_BAG = "UPDATE_ZHULING_BAG";
    public const string OPEN_BAG_SELECT = "OPEN_BAG_SELECT";
    public const string CLOSE_BAG_SELECT = "CLOSE_BAG_SELECT";
    public const string OPEN_DEBRIS_SELECT = "OPEN_DEBRIS_SELECT";
    public const string CLOSE_DEBRIS_SELECT = "CLOSE_DEBRIS_SELECT";

    public const string OPEN_UPGRADE = "OPEN_UPGRADE";
    public const string OPEN_EVOLVE = "OPEN_EVOLVE";
    public const string CLOSE_FORGE = "CLOSE_FORGE";
    public const string OPEN_SKILL_UPGRADE = "OPEN_SKILL_UPGRADE";

    public const string OPEN_SYSTEM = "OPEN_SYSTEM";

    public const string OPEN_CHARACTAR = "OPEN_CHARACTAR";

    public const string CLOSE_CHARACTAR = "CLOSE_CHARACTAR";

    public const string OPEN_STORE = "OPEN_STORE";

    public const string OPEN_NEWSHOP = "OPEN_NEWSHOP";

    public const string Open_Boss = "Open_Boss";

    public const string OPEN_BossDetail = "OPEN_BossDetail";

    public const string Close_Boss = "Close_Boss";

    public const string Open_Arena = "Open_Arena";

    public const string UPDATE_LEVEL_STAR = "UPDATE_LEVEL_STAR";

    public const string OPEN_BATTLE = "OPEN_BATTLE";

    public const string OPEN_NATIONAL_VIEW = "OPEN_NATIONAL_VIEW";

    public const string CLOSE_NATIONAL_VIEW = "CLOSE_NATIONAL_VIEW";

    public const string UPDATE_ROLEFIELDCONFIG = "UPDATE_ROLEFIELDCONFIG";

    public const string UPDATE_COUNTRYFIELDCONFIG = "UPDATE_COUNTRYFIELDCONFIG";

    public const string OPEN_MAP_MESSAGE = "OPEN_MAP_MESSAGE";

    public const string OPEN_AID_SELECT = "OPEN_AID_SELECT";


    public const string OPEN_EMBATTLE = "OPEN_EMBATTLE";
    public const string CLOSE_EMBATTLE = "CLOSE_EMBATTLE";

    public const string OPEN_CARD_DETAIL = "OPEN_CARD_DETAIL";
    public const string OPEN_DEBRIS_DETAIL = "OPEN_DEBRIS_DETAIL";

    public const string OPEN_SOCIALITY = "OPEN_SOCIALITY";

    public const string OPEN_SHAREGAME = "OPEN_SHAREGAME";

    /// <summary>
    /// The value is "OPEN_GUID"; any code comparing against the literal must use that string.
    /// </summary>
    public const string OPEN_GUILD = "OPEN_GUID";
    public const string OPEN_GUILD_DETAIL = "OPEN_GUILD_DETAIL";
    public const string CLOSE_GUILD_DETAIL = "CLOSE_GUILD_DETAIL";
    public const string UPDATA_GUILD_INFO = "UPDATA_GUILD_INFO";
    public const string OPEN_GUILD_ICON_SETTING = "OPEN_GUILD_ICON_SETTING";
    public const string CLOSE_GUILD_ICON_SETTING = "CLOSE_GUILD_ICON_SETTING";

    public const string OPEN_FRIEND = "OPEN_FRIEND";

    /// <summary>
    /// The value is "FRIEND_ADD_AID", not the identifier's text.
    /// </summary>
    public const string FRIEND_ADD_REQUEST = "FRIEND_ADD_AID";

    public const string UPDATE_FRIEND = "UPDATE_FRIEND";

    public const string OPEN_MAIL = "OPEN_MAIL";
    public const string OPEN_MAIL_DETAIL = "OPEN_MAIL_DETAIL";

    public const string OPEN_TASK = "OPEN_TASK";

    public const string UPDATE_TASK = "UPDATE_TASK";

    public const string OPEN_LOGINAWARD = "OPEN_LOGINAWARD";

    /// <summary>
    /// The value is "OPEN_BAG_MENU", not the identifier's text.
    /// </summary>
    public const string OPEN_HERO_MENU = "OPEN_BAG_MENU";

    public const string OPEN_CARD_BUY = "OPEN_CARD_BUY";

    public const string OPEN_PROP_BUY = "OPEN_PROP_BUY";


    public const string OPEN_GUILD_SKILL_UPGRADE = "OPEN_GUILD_SKILL_UPGRADE";

    public const string OPEN_PUZZLE = "OPEN_PUZZLE";

    public const string OPEN_WRITEMAIL = "OPEN_WRITEMAIL";

    public const string OPEN_FRIENDLIST = "OPEN_FRIENDLIST";

    public const string OPEN_VIP = "OPEN_VIP";

    public const string OPEN_SELLCARD = "OPEN_SELLCARD";

    public const string OPEN_ACTIVITY = "OPEN_ACTIVITY";
    public const string CLOSE_ACTIVITY = "CLOSE_ACTIVITY";

    public const string OPEN_NEWACTIVITY = "OPEN_NEWACTIVITY";
    public const string CLOSE_NEWACTIVITY = "CLOSE_NEWACTIVITY";

    public const string OPEN_CHALLENGE = "OPEN_CHALLENGE";
    public const string CLOSE_CHALLENGE = "CLOSE_CHALLENGE";
    public const string REFRESH_CHALLENGE = "REFRESH_CHALLENGE";

    public const string UPDATE_ROLE_INFO = "UPDATE_ROLE_INFO";
    
    public const string OPEN_ATLAS_VIEW = "OPEN_ATLAS_VIEW";
    public const string CLOSE_ATLAS_VIEW = "CLOSE_ATLAS_VIEW";

    public const string OPEN_VIP_VIEW = "OPEN_VIP_VIEW";
    public const string CLOSE_VIP_VIEW = "CLOSE_VIP_VIEW";

    public const string OPEN_BUYGOLD_VIEW = "OPEN_BUYGOLD_VIEW";
    public const string CLOSE_BUYGOLD_VIEW = "CLOSE_BUYGOLD_VIEW";
    public const string UPDATE_BUYGOLD_VIEW = "UPDATE_BUYGOLD_VIEW";

    public const string OPEN_CHAT = "OPEN_CHAT";
    public const string CLOSE_CHAT = "CLOSE_CHAT";
    public const string UPDATE_CHAT = "UPDATE_CHAT";

    public const string OPEN_EXPERICENCE_VIEW = "OPEN_EXPERICENCE_VIEW";
    public const string CLOSE_EXPERICENCE_VIEW = "CLOSE_EXPERICENCE_VIEW";


    public const string OPEN_NOTELING_VIEW = "OPEN_NOTELING_VIEW";
    public const string CLOSE_NOTELING_VIEW = "CLOSE_NOTELING_VIEW";
    public const string UPDATE_NOTELING_VIEW = "UPDATE_NOTELING_VIEW";

    public const string OPEN_GODANIMAL_VIEW = "OPEN_GODANIMAL_VIEW";
    public const string CLOSE_GODANIMAL_VIEW = "CLOSE_GODANIMAL_VIEW";

    public const string ADD_STRENGTH_GUILD = "ADD_STRENGTH_GUILD";
    public const string ADD_ZHAOMU_GUILD= "ADD_ZHAOMU_GUILD";
    public const string ADD_BATTILE_GUILD = "ADD_BATTILE_GUILD";
    public const string ADD_GUILD_SKILl = "ADD_GUILD_SKILl";
    public const string ADD_EVOlE_GUILD = "ADD_EVOlE_GUILD";
    public const string ADD_MAINREWARD_GUILD = "ADD_MAINREWARD_GUILD";
    public const string ADD_FIGHT_GUILD = "ADD_FIGHT_GUILD";
    public const string ADD_START_GUILD = "ADD_START_GUILD";
   
}
