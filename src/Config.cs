using UnityEngine;
using System.Collections.Generic;

//全局信息配置
public class Config  {

    public const string UIBtnSound = "Ui_button.mp3";//UI按钮音效
    public const string SelectCardSound = "SelectCard.mp3";//英雄选择时的音效
    public const string GetItemSound = "GetItemSound.mp3";//获得符石的音效
    public const string MainSceneMusic = "MainScene.mp3";//主场景的音乐
    public const string FightSceneMusic = "Fight.mp3";//战斗场景的音乐
    public const string FirstFightSceneMusic = "FirstFight.mp3";//第一关的音乐
    public const string Chouka2 = "Chouka2.mp3";//抽卡的音乐
    public const string MsgBox = "MsgBox.mp3";//弹出消息框的音效
    public const string Upgrade = "Upgrade.mp3";//角色升级的音效
    public const string ServerListXml = "Res/Xml/ServerList.xml";//serverlist.xml的资源路径
    public const string ChatFilterTxt = "Res/Xml/ChatFilter.txt";//chatfilter.txt的资源路径

    /// <summary>
    /// 获得Res/Data/(服务器名称)资源下的文件路径
    /// </summary>
    public static string GetDataPath(string fileName)
    {
        if (string.IsNullOrEmpty(dataPath))
        {
            //去掉"http://"+去掉":"
            dataPath = "Data/" + Global.ServerSource.Replace("http://", string.Empty).Replace(":", string.Empty) + "/";
        }
        return dataPath + fileName;
    }

    /// <summary>
    /// Builds the same folder as GetDataPath but with no trailing slash, and it is recomputed on
    /// every call instead of using the cached dataPath.
    /// </summary>
    public static string GetDataFloderPath()
    {
        return "Data/" + Global.ServerSource.Replace("http://", string.Empty).Replace(":", string.Empty);
    }
    private static string dataPath;
    public static List<Color> colors;//各个颜色灰度的集合
    public static List<string> firstCardName;

    //根据传入的值获取对应灰度的颜色   获取品质的颜色方法
    public static Color GetColor(int index)
    {
        // The table holds 16 entries, so valid indexes are 0 to 15; any other index throws
        // ArgumentOutOfRangeException from the List indexer.
        if (colors == null)
        {
            colors = new List<Color>();

            
            // Entries are added in four groups of four, and the position in this order is the
            // index that callers pass.
            colors.Add(new Color(1, 0f, 0.1f));
            colors.Add(new Color(0.8f, 0.04f, 0.3f));
            colors.Add(new Color(0.9f, 0.03f, 0.5f));
            colors.Add(new Color(0.7f, 0.04f, 0.9f));

            colors.Add(new Color(0.36f, 0.3f, 0.99f));
            colors.Add(new Color(0.1f, 0.1f, 0.9f));
            colors.Add(new Color(0.1f, 0.46f, 0.91f));
            colors.Add(new Color(0.12f, 0.8f, 0.9f));

            colors.Add(new Color(0.12f, 0.94f, 0.62f));
            colors.Add(new Color(0.05f, 0.94f, 0.23f));
            colors.Add(new Color(0.41f, 0.81f, 0.05f));
            colors.Add(new Color(0.82f, 0.74f, 0.08f));

            colors.Add(new Color(0.82f,0.49f, 0f));
            colors.Add(new Color(0.9f, 0.42f, 0.11f));
            colors.Add(new Color(0.87f, 0.32f, 0.14f));
            colors.Add(new Color(0.86f, 0.12f, 0.12f));
        }

        return colors[index];
    }

    //用来判断是否是要在卡牌界面显示
    public static bool GetIsFirstCardName(string value)
    {
        // Membership is an exact, case-sensitive match against the four names below, and null
        // returns false.
        if (firstCardName == null)
        {
            firstCardName = new List<string>();

            firstCardName.Add("貂蝉");
            firstCardName.Add("小乔");
            firstCardName.Add("甄姬");
            firstCardName.Add("黄月英");
            
        }
        return firstCardName.Contains(value);
    }

    /// <summary>
    /// 根据传入的武将编号返回武将预设路径
    /// </summary>
    /// <param name="id">武将编号</param>
    public static string GetHeroPath(string id)
    {
        // Example: id "1001" gives "Res/Heros/1001.u32".
        return "Res/Heros/" + id + ".u32";
    }

    /// <summary>
    /// 获取Res/Heros文件夹下对应的资源路径
    /// </summary>
    public static string GetHeroResourcePath(string id)
    {
        // The id names both the folder and the asset, so "1001" gives "Heros/1001/1001".
        return "Heros/" + id + "/" + id;
    }

    /// <summary>
    /// 根据传入的章节id返回预加载场景的路径
    /// </summary>
    /// <param name="section">章节编号</param>
    public static string GetScenePrefab(int section)
    {
        // Example: section 3 gives "Stage3.prefab", a bare file name with no folder prefix.
        return "Stage" + section + ".prefab";
    }

    /// <summary>
    /// 根据传入的章节编号返回场景路径
    /// </summary>
    /// <param name="chapter">章节编号</param>
    public static string GetScenePath(int chapter)
    {
        // Example: chapter 3 gives "Res/Scenes/Chapter3.u32".
        return "Res/Scenes/Chapter" + chapter.ToString() + ".u32";
    }

    /// <summary>
    /// 获取卡牌图标
    /// </summary>
    public static string GetCardPath()
    {
        // This and the next two methods return folder prefixes only, ending in "/", so callers
        // append the file name themselves.
        return "Card/";
    }
    public static string GetHDCardPath()
    {
        return "Res/Card/";
    }
    public static string GetCardBgPath()
    {
        return "UITexture/";
    }

    /// <summary>
    ///获取场景的xml
    /// </summary>
    public static string GetSceneXmlPath(string name)
    {
        return "Res/Scene/" + name + ".xml";
    }

    /// <summary>
    /// name must include its extension; for example, UIBtnSound gives
    /// "Res/Audio/Sound/Ui_button.mp3".
    /// </summary>
    public static string GetSoundPath(string name)
    {
        return "Res/Audio/Sound/" + name;
    }
    public static string GetMusicPath(string name)
    {
        return "Res/Audio/Music/" + name;
    }
}
