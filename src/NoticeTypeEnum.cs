/// <summary>
/// Kinds of news flag; the value is the position of the flag in the reply header's noticeTypeList.
/// </summary>
public enum NoticeTypeEnum
{
    Mail,
    Active,
    CheckOut,
    Enemy,
    Friend,
    Revenge,
    Task,
    HasEnemy,
}
