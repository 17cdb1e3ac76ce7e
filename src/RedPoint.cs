/// <summary>
/// MainSceneManager.HasNews keys: 11 + the main-menu item index.
/// </summary>
public enum RedPoint
{
    ClanFriend = 14
}
