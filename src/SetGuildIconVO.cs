/// <summary>
/// Payload giving the icon setting view its open mode and starting icon string.
/// </summary>
public class SetGuildIconVO
{
    public GuildIconSettingView.OpenType type;
    public string iconStr;
}
