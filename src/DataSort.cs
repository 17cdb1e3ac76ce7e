/*
 * Orders hero and hero-fragment lists for display and holds the plain data records for quizzes,
 * servers, guilds and battle seats. SortHeroCard and SortDebrisCard pick a comparison by sort type
 * and sort the caller's list in place with List.Sort. The fragment comparisons look up each
 * fragment's target hero, or the role's owned fragments, through UIDataManager.Instance, so that
 * singleton must be loaded before sorting. Each comparison returns 0 when either side is null, and
 * List.Sort is not stable, so tied entries can change order. QuestionVO and ServerVO carry their
 * own orderings.
 */
using System.Collections.Generic;
using System;

public class DataSort
{
    public DataSort()
    { }
    /// <summary>
    /// 英雄排序
    /// </summary>
    /// <param name="list">英雄列表</param>
    public static void SortHeroCard(List<HeroConfig> list, HeroCardSortType type)
    {
        // A null list is ignored, and no sortType is stamped.
        if (list == null)
        {
            return;
        }
        // Each case passes a method group that List.Sort turns into a Comparison<HeroConfig>, so
        // reordering happens in place on the caller's list.
        switch (type)
        {
            case HeroCardSortType.Attack:
                {
                    list.Sort(SortHeroByAttack);
                    break;
                }
            case HeroCardSortType.Attack2:
                {
                    list.Sort(SortHeroByAttack2);
                    break;
                }

            case HeroCardSortType.Career:
                {
                    list.Sort(SortHeroByCareer);
                    break;
                }
            case HeroCardSortType.CollectTime:
                {

                    // This case leaves the list in its incoming order, but the loop below still
                    // stamps CollectTime on every entry.
                    break;
                }
            case HeroCardSortType.Country:
                {
                    list.Sort(SortHeroByCountry);
                    break;
                }
            case HeroCardSortType.Quality:
                {
                    list.Sort(SortHeroByQuality);
                    break;
                }

            case HeroCardSortType.Hp:
                {
                    list.Sort(SortHeroByHp);
                    break;
                }

            case HeroCardSortType.Fight:
                {
                    list.Sort(SortHeroByFifht);
                    break;
                }

            case HeroCardSortType.Level:
                {
                    list.Sort(SortHeroByLevel);
                    break;
                }

            case HeroCardSortType.Leader:
                {
                    list.Sort(SortHeroByLeader);
                    break;
                }

        }
        // Runs after the switch for every type, including one with no matching case, so each hero
        // records the last sort applied to it.
        for (int i = 0, len = list.Count; i < len; i++)
        {
            list[i].sortType = type;
        }
    }

    /// <summary>
    /// 英雄碎片排序
    /// </summary>
    /// <param name="list">英雄列表</param>
    public static void SortDebrisCard(List<FragmentConfig> list, DebrisCardSortType type)
    {
        if (list == null)
        {
            return;
        }
        switch (type)
        {

            // The FragmentConfig overloads of SortHeroByCareer, SortHeroByQuality and
            // SortHeroByCountry are chosen here because the list's element type decides which
            // overload matches Comparison<FragmentConfig>.
            case DebrisCardSortType.Career:
                {
                    list.Sort(SortHeroByCareer);
                    break;
                }
            case DebrisCardSortType.Quality:
                {

                    list.Sort(SortHeroByQuality);
                    break;
                }
            case DebrisCardSortType.Country:
                {
                    list.Sort(SortHeroByCountry);
                    break;
                }
            case DebrisCardSortType.Count:
                {
                    list.Sort(SortHeroByCount);
                    break;
                }

            case DebrisCardSortType.Fight:
                {
                    list.Sort(SortHeroByFight);
                    break;
                }

        }
    }
    //攻击力排序
    public static int SortHeroByAttack(HeroConfig a, HeroConfig b)
    {


        // Orders by attack at the current level, highest first: ATK plus Level times ATKDelta from
        // the current quality row. For example, ATK 100 with delta 5 at level 10 gives 150, which
        // goes before 120, so this returns -1.
        if (a != null && b != null)
        {
            var aLv = a.lvData[a.CurrQualityIndex];
            var bLv = b.lvData[b.CurrQualityIndex];
            if (aLv.ATK + a.Level * aLv.ATKDelta < bLv.ATK + b.Level * bLv.ATKDelta)
            {
                return 1;
            }
            if (aLv.ATK + a.Level * aLv.ATKDelta > bLv.ATK + b.Level * bLv.ATKDelta)
            {
                return -1;
            }
        }
        return 0;
    }

    public static int SortHeroByAttack2(HeroConfig a, HeroConfig b)
    {
        if (a != null && b != null)
        {
            var aLv = a.lvData[a.CurrQualityIndex];
            var bLv = b.lvData[b.CurrQualityIndex];

            // Returns 1 when a has the larger fight number, so this ordering puts lower fight
            // numbers first, the reverse of SortHeroByFifht. The aLv and bLv lookups above still
            // index lvData and need CurrQualityIndex to be in range.
            if (a.HeroFightNum() > b.HeroFightNum())
            {
                return 1;
            }
            if (a.HeroFightNum() < b.HeroFightNum())
            {
                return -1;
            }
        }
        return 0;
    }


    /// <summary>
    /// 职业降序
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    static int SortHeroByCareer(HeroConfig a, HeroConfig b)
    {

        // Orders by the Character value in ascending order, so the smaller value comes first.
        if (a != null && b != null)
        {
            if (a.Character < b.Character)
            {
                return -1;
            }
            if (a.Character > b.Character)
            {
                return 1;
            }
        }
        return 0;
    }

    static int SortHeroByCareer(FragmentConfig a, FragmentConfig b)
    {

        if (a != null && b != null)
        {
            // The hero base configs are fetched before the name checks, but they are only read
            // when neither fragment is the all-purpose one.
            var ah = UIDataManager.Instance.GetHeroBaseConfigByID(a.TargetHeroId);
            var bh = UIDataManager.Instance.GetHeroBaseConfigByID(b.TargetHeroId);

            // The all-purpose fragment always sorts to the front. When both entries carry that
            // name, they compare as equal.
            if (a.Name == "万能碎片")
            {
                return b.Name == "万能碎片" ? 0 : -1;
            }
            if (b.Name == "万能碎片")
            {
                return 1;
            }
            // Among ordinary fragments, the target hero's Character decides the order, with the
            // smaller value first.
            if (ah.Character < bh.Character)
            {
                return -1;
            }
            if (ah.Character > bh.Character)
            {
                return 1;
            }
        }
        return 0;
    }
    /// <summary>
    /// 国家排序
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    static int SortHeroByCountry(HeroConfig a, HeroConfig b)
    {

        // Orders by the Country value, ascending.
        if (a != null && b != null)
        {
            if (a.Country < b.Country)
            {
                return -1;
            }
            if (a.Country > b.Country)
            {
                return 1;
            }
        }
        return 0;
    }

    static int SortHeroByCountry(FragmentConfig a, FragmentConfig b)
    {

        if (a != null && b != null)
        {
            var ah = UIDataManager.Instance.GetHeroBaseConfigByID(a.TargetHeroId);
            var bh = UIDataManager.Instance.GetHeroBaseConfigByID(b.TargetHeroId);

            if (a.Name == "万能碎片")
            {
                return b.Name == "万能碎片" ? 0 : -1;
            }
            if (b.Name == "万能碎片")
            {
                return 1;
            }
            // Same shape as the career ordering: the all-purpose fragment first, then the target
            // hero's Country in ascending order.
            if (ah.Country < bh.Country)
            {
                return -1;
            }
            if (ah.Country > bh.Country)
            {
                return 1;
            }
        }
        return 0;
    }
    static int SortHeroByCount(FragmentConfig a, FragmentConfig b)
    {

        if (a != null && b != null)
        {
            // Looks up the role's owned fragment entries by Name. The first match is used, and
            // null means the role holds none of that fragment.
            var af = UIDataManager.Instance.role.Fragments.Find(d => { return d.Name == a.Name; });
            var bf = UIDataManager.Instance.role.Fragments.Find(c => { return c.Name == b.Name; });
            //万能碎片处理
            if (a.Name == "万能碎片")
            {
                return b.Name == "万能碎片" ? 0 : -1;
            }
            if (b.Name == "万能碎片")
            {
                return 1;
            }
            // A fragment the role does not own goes after one it does. When neither is owned, the
            // two compare as equal.
            if (af == null)
            {
                return bf == null ? 0 : 1;
            }
            if (bf == null)
            {
                return -1;
            }
            // Owned fragments are ordered by held count, largest first. For example, counts 12 and
            // 3 make this return -1 for the 12, putting it ahead.
            if (af.Count < bf.Count)
            {
                return 1;
            }
            if (af.Count > bf.Count)
            {
                return -1;
            }
        }
        return 0;
    }
    static int SortHeroByFight(FragmentConfig a, FragmentConfig b)
    {

        if (a != null && b != null)
        {
            // After the all-purpose check, orders by the target hero's fight number in ascending
            // order, which is the opposite direction to the hero fight ordering.
            var ah = UIDataManager.Instance.GetHeroBaseConfigByID(a.TargetHeroId);
            var bh = UIDataManager.Instance.GetHeroBaseConfigByID(b.TargetHeroId);

            if (a.Name == "万能碎片")
            {
                return b.Name == "万能碎片" ? 0 : -1;
            }
            if (b.Name == "万能碎片")
            {
                return 1;
            }
            if (ah.HeroFightNum() < bh.HeroFightNum())
            {
                return -1;
            }
            if (ah.HeroFightNum() > bh.HeroFightNum())
            {
                return 1;
            }
        }
        return 0;
    }
    /// <summary>
    /// 生存能力
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    static int SortHeroByHp(HeroConfig a, HeroConfig b)
    {
        if (a != null && b != null)
        {
            // Orders by GetHpData, highest first. The value is computed twice per branch, so each
            // comparison calls it up to four times.
            if (a.GetHpData() < b.GetHpData())
            {
                return 1;
            }
            if (a.GetHpData() > b.GetHpData())
            {
                return -1;
            }
        }
        return 0;
    }
    static int SortHeroByFifht(HeroConfig a, HeroConfig b)
    {
        if (a != null && b != null)
        {
            // Orders by fight number, highest first: a larger HeroFightNum for a gives -1.
            if (a.HeroFightNum() < b.HeroFightNum())
            {
                return 1;
            }
            if (a.HeroFightNum() > b.HeroFightNum())
            {
                return -1;
            }
        }
        return 0;
    }

    /// <summary>
    /// 统率力
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    static int SortHeroByLeader(HeroConfig a, HeroConfig b)
    {

        if (a != null && b != null)
        {
            // Reads Leadership from the row at each hero's current quality index, and the higher
            // value comes first.
            if (a.lvData[a.CurrQualityIndex].Leadership < b.lvData[b.CurrQualityIndex].Leadership)
            {
                return 1;
            }
            if (a.lvData[a.CurrQualityIndex].Leadership > b.lvData[b.CurrQualityIndex].Leadership)
            {
                return -1;
            }
        }
        return 0;
    }


    /// <summary>
    /// 按品质降序
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    static int SortHeroByQuality(HeroConfig a, HeroConfig b)
    {
        if (a != null && b != null)
        {
            // Compares the Quality field of each hero's current quality row, highest first.
            var aLv = a.lvData[a.CurrQualityIndex];
            var bLv = b.lvData[b.CurrQualityIndex];

            if (aLv.Quality < bLv.Quality)
            {
                return 1;
            }
            if (aLv.Quality > bLv.Quality)
            {
                return -1;
            }
        }
        return 0;
    }
    static int SortHeroByQuality(FragmentConfig a, FragmentConfig b)
    {
        if (a != null && b != null)
        {
            var ah = UIDataManager.Instance.GetHeroBaseConfigByID(a.TargetHeroId);
            var bh = UIDataManager.Instance.GetHeroBaseConfigByID(b.TargetHeroId);

            if (a.Name == "万能碎片")
            {
                return b.Name == "万能碎片" ? 0 : -1;
            }
            if (b.Name == "万能碎片")
            {
                return 1;
            }

            // Fragments use their own TargetQualityIndex into the target hero's lvData, not the
            // hero's current index, so the quality shown is the one the fragment leads to.
            var ahLv = ah.lvData[a.TargetQualityIndex];
            var bhLv = bh.lvData[b.TargetQualityIndex];

            if (ahLv.Quality < bhLv.Quality)
            {
                return 1;
            }
            if (ahLv.Quality > bhLv.Quality)
            {
                return -1;
            }
        }
        return 0;
    }

    static int SortHeroByLevel(HeroConfig a, HeroConfig b)
    {
        if (a != null && b != null)
        {
            // Orders by level, higher level first.
            if (a.Level < b.Level)
            {
                return 1;
            }
            if (a.Level > b.Level)
            {
                return -1;
            }
        }
        return 0;
    }
}
/*
 * 存储在线答题的每一条问题的类 
 * 包含：问题id，问题时间，问题内容，问题答案
 * 粗暴的排序
 */
public class QuestionVO
{
    public int id;
    public string time;
    public string question;
    public string answer;
    public QuestionVO()
    {
    }
    /*
     * 按时间与tartget的比较，大为正，小为负
     */
    public int CompareTo(QuestionVO target)
    {
        // Compares the time strings as text, not as parsed dates, so the ordering is only
        // chronological when every time uses the same fixed-width format. A null time on this
        // instance throws.
        return time.CompareTo(target.time);
    }
    /*
     * 传入问题列表进来，转化为QuestionVO，调用CompareTo进行比较排序
     * 冒泡排序法
     */
    public static void Sort(List<object> list)
    {
        if (list == null)
        {
            return;
        }
        // Compares each slot i with every later slot j and swaps whenever list[i] compares lower.
        // After pass i, slot i holds the largest remaining time, so the list ends in descending
        // time order.
        for (int i = 0, count = list.Count; i < count - 1; i++)
        {
            for (int j = i + 1; j < count; j++)
            {
                // Every element must be a QuestionVO. Any other type becomes null through the cast
                // and throws when CompareTo is called on it.
                if ((list[i] as QuestionVO).CompareTo(list[j] as QuestionVO) >= 0)
                {
                    continue;
                }
                object tem = new object();
                tem = list[i];
                list[i] = list[j];
                list[j] = tem;
            }
        }
    }
}
/*
 * 登录游戏（GameLogin.cs）的区服列表用到
 * 保存每一个服务器的信息，id，名字，IP地址，状态
 * 静态方法Sort，对ID排序
 */
public class ServerVO
{
    public string id;
    public string name;
    public string IP;
    public string type;
    public string ResURL;
    /// <summary>
    /// All five keys must be present in dicBody, because the dictionary indexer throws
    /// KeyNotFoundException for a missing key. Every value is kept as a string, including id.
    /// </summary>
    public ServerVO(Dictionary<string, string> dicBody)
    {
        id = dicBody["Server_id"];
        name = dicBody["Server_Name"];
        IP = dicBody["IP_Address"];
        type = dicBody["New_Server"];
        ResURL = dicBody["Res_Address"];
    }
    public static int Sort(ServerVO a, ServerVO b)
    {
        if (a != null && b != null)
        {
            // Ids are parsed so that they order numerically: "9" goes before "10", although as
            // text "10" would come first. A non-numeric id makes int.Parse throw.
            int idA = int.Parse(a.id);
            int idB = int.Parse(b.id);
            if (idA < idB) { return -1; }
            if (idA > idB) { return 1; }
        }
        return 0;
    }
}
/*
 * 公会榜单中，每一个玩家的数据
 */
public class PlayerVO
{
    /*
    * 官衔id
    */
    public int id;
    public int rank;
    /*
    * 等级
    */
    public int level;
    /*
    * 姓名
    */
    public string name;
    /*
    * 性别
    */
    public int sex;
    /*
    * 公会名字
    */
    public string guild;
    /*
    * 公会贡献值
    */
    public int guildDevote;
    /*
    * 公会职务
    */
    public int guildJob;
}
/*
 * 公会搜索列表中 或者 公会排行榜列表中 或者 自己的公会，每一个公会的数据
 */
public class GuildVO
{
    /*
    * ID
    */
    public int id;
    /*
    * 人数
    */
    public int memberCount;
    /*
    * 会长等级
    */
    public int LeaderLevel;
    /*
    * 名字
    */
    public string name;
    /*
    * 会长的名字
    */
    public string Leader;
    /*
    * 创建时间
    */
    public string foundedTime;
    /*
    * ICON
    */
    public string icon;
    /*
    * 宣言
    */
    public string sign;
}

/*
 * 会员请求的列表中，每一个玩家发出的入会请求的数据
 */
public class EnrollCheckVO
{
    /*
        * 请求玩家的ID
        */
    public int id;
    /*
    * 请求的时间
    */
    public string time;
    /*
    * 请求玩家的宣言
    */
    public string detail;
    /*
    * 请求玩家的姓名
    */
    public string name;
    /*
    * 请求玩家的性别
    */
    public int sex;
    /*
    * 请求玩家的等级
    */
    public int level;
}

/*
 * 公会技能的数据
 */
public class GuildSkillVO
{
    /*
    * 技能ID
    */
    public int id;
    /*
    * 技能名称
    */
    public string name;
    /*
    * 技能描述
    */
    public string detail;
    /*
    * 技能技改
    */
    public int useState;
}
/*
 * DataCenter中用到
 * 包含问题的ID，和问题的List
 */
public class QuestionData
{
    /*
    * 问题ID
    */
    public int id;
    /*
    * 问题列表
    */
    public List<QuestionVO> questionList;
    /*
     * 构造方法，需要初始化问题列表
     */
    public QuestionData()
    {
        // Starts with an empty list, so callers can add questions without a null check.
        questionList = new List<QuestionVO>();
    }
}
/*
 * DataCenter中用到
 * 包含我的公会，和好几个列表
 */
public class GuildData
{
    /*
    * 公会ID
    */
    public int id;
    /*
    * 我的公会对象
    */
    public GuildVO myGuild;
    /*
    * 公会列表
    */
    public List<GuildVO> guildList;
    /*
    * 成员列表
    */
    public List<PlayerVO> memberList;
    /*
    * 入会请求列表
    */
    public List<EnrollCheckVO> enrollRequestList;
    /*
    * 公会技能列表
    */
    public List<GuildSkillVO> guildSkillList;
    /*
    * 构造方法，需要初始化所有列表
    */
    public GuildData()
    {
        // All four lists start empty, but myGuild stays null until it is assigned.
        guildList = new List<GuildVO>();
        memberList = new List<PlayerVO>();
        enrollRequestList = new List<EnrollCheckVO>();
        guildSkillList = new List<GuildSkillVO>();
    }
}
/*
 * 包含 战斗位置 英雄 副英雄
 */
public class BattleConfig
{
    /// <summary>
    /// Pairs a battle seat with a main hero and a sub hero. Either hero reference can be left null.
    /// </summary>
    public int seat;
    public HeroConfig hero;
    public HeroConfig subHero;
}
