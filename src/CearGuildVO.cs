/// <summary>
/// 由快速建立公会 需要提交的内容
/// </summary>
public class CearGuildVO
{
    public string creatGuildName;
    public string creatGuilDes;
    public string creatGuilDIcon;

    public static CearGuildVO m_instance;

    /// <summary>
    /// Created on first read of Instance and then reused; CreatGuildView writes the typed name and
    /// description here before the icon step opens.
    /// </summary>
    public static CearGuildVO Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new CearGuildVO();
            }
            return m_instance;
        }
    }
}
