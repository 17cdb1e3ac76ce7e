/*
 * Loads the game's configuration tables at startup. It uses a server version string to choose
 * between cached files and fresh server requests. ReadDataByVersion compares the server's version
 * with the one stored in PlayerPrefs, sets the shared static refresh flag, then runs PreReadData,
 * which clears stale cache files and starts each private table reader in a fixed order. Every
 * reader follows one pattern: when refresh is set or the local file can't be read, it requests the
 * table through Cmds1, saves the serialized result to the same file and passes it on; otherwise it
 * deserializes the cached bytes. The public readers return their tables through a callback, and
 * they only honour a version change if ReadDataByVersion has already run.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public class DataReader
{
    public static bool hasRead = false;

    public DataReader()
    {
    }

    /// <summary>
    /// Shared by every reader in this class. True makes each reader skip its cached file and fetch
    /// the table from the server again. It stays false until ReadDataByVersion sets it, and it
    /// keeps its last value between calls, so the public readers called later follow whatever the
    /// last version check decided.
    /// </summary>
    public static bool refresh = false;
    /// <summary>
    /// A coroutine that yields on the web request, so it has to be started with StartCoroutine. In
    /// every branch PreReadData runs before callback. That means callback runs once every reader
    /// has been started, not necessarily after their server replies have arrived.
    /// </summary>
    public static IEnumerator ReadDataByVersion(Action callback)
    {
        var wwwver = new WWW(Global.ServerSource + "/api/user/Version");
        yield return wwwver;
        var serverVersion = wwwver.text;
        // The key includes the server address, so each server keeps its own stored version and
        // switching servers does not reuse another server's version.
        var versionKey = "DataVersion_" + Global.ServerSource;
        var versionStr = string.Empty;
        if (!string.IsNullOrEmpty(wwwver.error))
        {
            // Without a server version, the stored version is kept and cached tables are used.
            Log.Wsy("DataVersion request failed:" + wwwver.error);
            // On a failed request the stored version is left unchanged. Any reader whose cache
            // file is missing or unreadable still falls back to the server.
            refresh = false;
            PreReadData();
            callback();
        }
        else if (!PlayerPrefs.HasKey(versionKey))
        {
            Log.Wsy("NO DataVersion");
            // The version is stored before any table is fetched. The next launch therefore finds a
            // match and reads caches, even if some of this run's requests never finished.
            PlayerPrefs.SetString(versionKey, serverVersion);
            refresh = true;

            PreReadData();
            
            callback();
        }
        else
        {
            versionStr = PlayerPrefs.GetString(versionKey);
            // This is a plain string comparison. For example, stored "12" and server "13" differ,
            // so refresh becomes true and "13" is stored; a later launch with server "13" finds
            // them equal and reads cached files. "1.0" and "1.00" would also count as different.
            if (versionStr != serverVersion)
            {
                Log.Wsy("DataVersion Out:" + versionStr + ","+ serverVersion);
                PlayerPrefs.SetString(versionKey, serverVersion);
                refresh = true;
            }else
            {
                refresh = false;
            }
            PreReadData();
            callback();
        }

        // Defaults to 1, meaning enabled, when the key was never set, and any other stored integer
        // disables it. This runs after callback in all three branches and passes on the refresh
        // result.
        bool isEnbaleTip = PlayerPrefs.GetInt("isEnbaleTip", 1) == 1 ? true : false;
        GameStart.Instance.SetNoticeTip(isEnbaleTip,refresh);
    }

  
    /// <summary>
    /// Unlike the private readers, this one stores nothing in UIDataManager and hands the list to
    /// the caller instead.
    /// </summary>
    public static void ReadPataStageInfoList(Action<List<ZhenConfig>> callback)
    {
        
        string fileName = Config.GetDataPath("PataZhenConfigList.txt");
        byte[] targetBytes;
		// Because || short-circuits, the file is only read when refresh is false. The else branch
		// is reached only after ReadFromLocal has run and returned true, which is why targetBytes
		// is definitely assigned there.
		if (refresh || !ResManager.Instance.ReadFromLocal(out targetBytes,fileName))
		{
			// The 100 is passed as given. The fetched list is saved to the cache before callback
			// runs, so the next non-refresh call reads it from disk.
			Cmds1.GetStageList(100, (data) => {
				ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
				callback(data);
		   }, null);
		}
		else
		{
			var list = ConvertHelper1.DeserializeFromBytes<List<ZhenConfig>>(targetBytes);
			callback(list);
		}
    }
    /// <summary>
    /// Same cache pattern, using ActivityZhenConfigList.txt. Both the server path and the cached
    /// path pass the list through SortActivityDup before the caller receives it.
    /// </summary>
    public static void ReadActivityStageInfoList(Action<List<ZhenConfig>> callback)
    {
        string fileName = Config.GetDataPath("ActivityZhenConfigList.txt");
        byte[] targetBytes;
        if (refresh || !ResManager.Instance.ReadFromLocal(out targetBytes, fileName))
        {
            Cmds1.GetActivityChapterList ((data) =>
            {
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                callback(SortActivityDup(data));
            }, null);
        }
        else
        {
            var list = ConvertHelper1.DeserializeFromBytes<List<ZhenConfig>>(targetBytes);  
            
            callback(SortActivityDup(list));
        }
    }
    private static List<ZhenConfig> SortActivityDup(List<ZhenConfig> data)
	{	
		var l = data;

        return l;
	}
    /// <summary>
    /// Never contacts the server. On refresh, or when the file is missing or unreadable, callback
    /// receives a new empty dictionary. deleteDataFloder removes this file on refresh, so after a
    /// version change this reader starts from empty until SaveStageInfoDic writes it again.
    /// </summary>
    public static void ReadStageInfoDic(Action<Dictionary<string, ZhenConfig>> callback)
    {// 阵型表
        string fileName = Config.GetDataPath("StageInfoDic.txt");
        byte[] targetBytes;
		if (refresh || !ResManager.Instance.ReadFromLocal(out targetBytes,fileName))
		{
            callback(new Dictionary<string, ZhenConfig>());
		}
		else
		{
			var dic = ConvertHelper1.DeserializeFromBytes<Dictionary<string, ZhenConfig>>(targetBytes);
			callback(dic);
		}
    }
    /// <summary>
    /// The only writer of StageInfoDic.txt in this class. It serializes the whole dictionary into
    /// the path that ReadStageInfoDic reads back.
    /// </summary>
    public static void SaveStageInfoDic(Dictionary<string, ZhenConfig> data)
    {// 阵型表
        string fileName = Config.GetDataPath("StageInfoDic.txt");        
        ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
    }


    /// <summary>
    /// Not called from PreReadData. It gives the caller fresh data only if refresh was set by an
    /// earlier ReadDataByVersion; otherwise it uses whatever EvolvCostList.txt holds.
    /// </summary>
    public static void ReadEvolvCostList(Action<List<EvolveCardCostConfig>> callback)
    {
        string fileName = Config.GetDataPath("EvolvCostList.txt");
        byte[] targetBytes;
		if (refresh || !ResManager.Instance.ReadFromLocal(out targetBytes,fileName))
		{
			Cmds1.GetEvolvCostList((data) => {
					ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
					callback(data);
				},null);
		}
		else
		{
			var list = ConvertHelper1.DeserializeFromBytes<List<EvolveCardCostConfig>>(targetBytes);
			callback(list);
		}
    }
    /// <summary>
    /// Same pattern as ReadEvolvCostList, for LevelData.txt. Nothing is kept in a shared field, so
    /// each call either reads the file again or asks the server again.
    /// </summary>
    public static void ReadLevelData(Action<List<LevelDataConfig>> callback)
    {
        string fileName = Config.GetDataPath("LevelData.txt");
        byte[] targetBytes;
		if (refresh || !ResManager.Instance.ReadFromLocal(out targetBytes,fileName))
		{
			Cmds1.GetLevelData((data) => {
					ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
					callback(data);
				},null);
		}
		else
		{
			var list = ConvertHelper1.DeserializeFromBytes<List<LevelDataConfig>>(targetBytes);
			callback(list);
		}
    }

    /// <summary>
    /// Same callback-based pattern, backed by AllSkillLevel.txt, and also not part of PreReadData.
    /// </summary>
    public static void ReadAllSkillLevel(Action<List<SkillLevelConfig>> callback)
    {//allSkillLevel
        string fileName = Config.GetDataPath("AllSkillLevel.txt");
        byte[] targetBytes;
		if (refresh || !ResManager.Instance.ReadFromLocal(out targetBytes,fileName))
		{
			Cmds1.GetAllSkillLevel((data) => {
					ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
					callback(data);
				}, null);
		}
		else
		{
			var list = ConvertHelper1.DeserializeFromBytes<List<SkillLevelConfig>>(targetBytes);
			callback(list);
		}
    }

    /// <summary>
    /// deleteDataFloder runs before every reader, so any file saved by a reader's callback can't be
    /// removed afterwards by the cleanup. The bar is set to 0.17 up front, and later values are set
    /// only inside server callbacks. On the cached path this method leaves the bar at 0.17.
    /// </summary>
    private static void PreReadData()
    {        
        Log.Cly("start loaddata.......................................", "");
        deleteDataFloder();
        
        ProgressBar.Instance.Update(0.17f);		        
        
        ReadHeroBaseConfig();
        
        ReadTips();
        ReadSkillUpDesc();
        ReadCardPricesConfig();
        ReadShopConfigList();

        ReadLianXieSkillList();

        ReadAllVIPList();
        ReadAllKillBooksList();
        ReadPassRewardList();
        ReadAllVIPGiftList();
        ReadRoleLevelList();
        ReadRoleLimitConfigList();
        ReadFiefList();
        ReadAllSociatyLevelList();
        ReadAllSociatyDonationList();
        ReadAllSociatyDrawList();
        ReadAllSociatyScienceList();
        ReadAllGetNewbiGuideList();
        ReadFragmentConfig();
        ReadZhulingConfig();
        ReadZhulingUpgradeConfig();
        ReadTalentConfig();
        
    }

    /// <summary>
    /// Does nothing unless refresh is true. GetFiles with no search option lists only files
    /// directly in the folder, not subfolders. Each file is deleted unless its name contains
    /// "BattleConfig", using a case-sensitive match; for example HeroBaseConfig.txt is deleted
    /// while BattleConfig_1.txt is kept. This also removes caches that PreReadData never refetches,
    /// such as StageInfoDic.txt and the stage lists.
    /// </summary>
    private static void deleteDataFloder()
    {// refresh 
        if(!refresh)
        {
            return;
        }

        string configPath = ResManager.Instance.dataPath+Config.GetDataFloderPath();
        
        var folderInfo = new DirectoryInfo(configPath);
        // A missing folder means there is nothing to clear, so the method returns quietly.
        if(folderInfo.Exists)
        {
            var files = folderInfo.GetFiles();
            foreach(var file in files)
            {
                if(!file.Name.Contains("BattleConfig"))
                {
                    file.Delete();
                }
                                
            }
        }
    }
    
    /// <summary>
    /// Fills zhuLingConfigNameDic keyed by Name without clearing it first. A name that is already
    /// present, whether from an earlier load or repeated in this list, keeps its first config. For
    /// example, two entries named "X" leave only the first under "X".
    /// </summary>
    private static void ReadZhulingConfig()
    {// ZhulingConfigList
        string fileName = Config.GetDataPath("ZhulingConfig.txt");
        byte[] targetBytes;
		if (refresh || !ResManager.Instance.ReadFromLocal(out targetBytes, fileName))
		{
		    Cmds1.GetAllZhulingList((data) =>
		    {
                // The bar advances before the save and the dictionary fill, so it moves even if a
                // later step in this callback fails.
                ProgressBar.Instance.Update(0.85f);
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
		        foreach (var cfg in data)
		        {
                    if (!UIDataManager.Instance.zhuLingConfigNameDic.ContainsKey(cfg.Name))
		            {
		                UIDataManager.Instance.zhuLingConfigNameDic.Add(cfg.Name, cfg);
		            }
		        }
		    }, null);
		}
		else
		{
			var list = ConvertHelper1.DeserializeFromBytes<List<ZhuLingStoneConfig>>(targetBytes);
		    for (int i = 0, max = list.Count; i < max; i++)
		    {
		        var cfg = list[i];
                if (!UIDataManager.Instance.zhuLingConfigNameDic.ContainsKey(cfg.Name))
		        {
                    UIDataManager.Instance.zhuLingConfigNameDic.Add(cfg.Name, cfg);
		        }
		    }
		}
    }

    /// <summary>
    /// Replaces the whole field with the new list instead of merging, so a reload drops every entry
    /// from the previous table.
    /// </summary>
    private static void ReadZhulingUpgradeConfig()
    {// ZhulingUpgradeConfigList
        string fileName = Config.GetDataPath("ZhulingUpgradeConfig.txt");
        byte[] targetBytes;
		if (refresh || !ResManager.Instance.ReadFromLocal(out targetBytes, fileName))
		{
            Cmds1.GetAllZhulingUpgradeList((data) =>
            {
                ProgressBar.Instance.Update(0.87f);
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                UIDataManager.Instance.zhuLingUpgradeConfigNameDic = data;
            }, null);
		}
		else
		{
			var list = ConvertHelper1.DeserializeFromBytes<List<ZhuLingStoneUpgradeConfig>>(targetBytes);
            UIDataManager.Instance.zhuLingUpgradeConfigNameDic = list;
		}
    }

    /// <summary>
    /// Both paths hand the full list to InitTalentList. On the server path the bar is set only
    /// after initialization.
    /// </summary>
    private static void ReadTalentConfig()
    {// TalentConfigList
        string fileName = Config.GetDataPath("TalentConfigList.txt");
        byte[] targetBytes;
		if (refresh || !ResManager.Instance.ReadFromLocal(out targetBytes, fileName))
		{
			Cmds1.GetAllTalents((data) => {
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                UIDataManager.Instance.InitTalentList(data);
                ProgressBar.Instance.Update(0.9f);
			}, null);
		}
		else
		{
			var list = ConvertHelper1.DeserializeFromBytes<List<TalentConfig>>(targetBytes);
		    UIDataManager.Instance.InitTalentList(list);
		}
    }

    /// <summary>
    /// Keeps two views of the same data. FragmentConfigList is replaced by the full list,
    /// duplicates included, while fragmentConfigNameDic only gains names it doesn't already have.
    /// After a reload the list is new but older name entries stay.
    /// </summary>
    private static void ReadFragmentConfig()
    {// FragmentConfigList
        string fileName = Config.GetDataPath("FragmentConfig.txt");
        byte[] targetBytes;
		if (refresh || !ResManager.Instance.ReadFromLocal(out targetBytes, fileName))
		{//Cmds1.GetAllFragmentConfigs
			Cmds1.GetAllFragmentConfigs((data) => {
                // The list field is assigned before the save, so it is set even if SaveToLocal
                // throws.
                UIDataManager.Instance.FragmentConfigList = data;
                ProgressBar.Instance.Update(0.74f);
				ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
				foreach (var cfg in data)
				{
                    if (!UIDataManager.Instance.fragmentConfigNameDic.ContainsKey(cfg.Name))
				    {
                        UIDataManager.Instance.fragmentConfigNameDic.Add(cfg.Name, cfg);
				    }
				}
			}, null);
		}
		else
		{
			var list = ConvertHelper1.DeserializeFromBytes<List<FragmentConfig>>(targetBytes);
		    UIDataManager.Instance.FragmentConfigList = list;
			for (int i = 0, max = list.Count; i < max; i++)
			{
			    var cfg = list[i];
                if (!UIDataManager.Instance.fragmentConfigNameDic.ContainsKey(cfg.Name))
			    {
                    UIDataManager.Instance.fragmentConfigNameDic.Add(cfg.Name, cfg);
			    }
			}
		}
    }

    /// <summary>
    /// InitKillBookList receives the same list type on both paths. The bar advances only after the
    /// server path has initialized.
    /// </summary>
    private static void ReadAllKillBooksList()
    {//AllKillBooksList
        string fileName = Config.GetDataPath("AllKillBooksList.txt");
        byte[] targetBytes;
		if (refresh || !ResManager.Instance.ReadFromLocal(out targetBytes, fileName))
		{
			Cmds1.GetAllKillBooks((data) => {
					ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                    UIDataManager.Instance.InitKillBookList(data);
                    ProgressBar.Instance.Update(0.7f);
				}, null);
		}
		else
		{
			var list = ConvertHelper1.DeserializeFromBytes<List<KillBookConfig>>(targetBytes);
		    UIDataManager.Instance.InitKillBookList(list);
		}
    }
    
    /// <summary>
    /// InitVipDic receives the list on both paths. Only the server path moves the bar, to 0.67.
    /// </summary>
    private static void ReadAllVIPList()
    {//AllVIPList
        string fileName = Config.GetDataPath("AllVIPList.txt");
        byte[] targetBytes;
		if (refresh || !ResManager.Instance.ReadFromLocal(out targetBytes, fileName))
		{
			Cmds1.GetAllVIPList((data) => {
					ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                    UIDataManager.Instance.InitVipDic(data);
                    ProgressBar.Instance.Update(0.67f);
				}, null);
		}
		else
		{
			var list = ConvertHelper1.DeserializeFromBytes<List<VIPConfig>>(targetBytes);
		    UIDataManager.Instance.InitVipDic(list);
		}
            
    }
    /// <summary>
    /// Same pattern for VIP gifts, passed to InitVipGiftDic. It uses the same 0.9 bar value as
    /// ReadTalentConfig.
    /// </summary>
    private static void ReadAllVIPGiftList()
    {//AllVIPGiftList
        string fileName = Config.GetDataPath("AllVIPGiftList.txt");        
        byte[] targetBytes;
		if (refresh || !ResManager.Instance.ReadFromLocal(out targetBytes, fileName))
		{
            Cmds1.GetGiftList((data) => {
					ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                    UIDataManager.Instance.InitVipGiftDic(data);
                    ProgressBar.Instance.Update(0.9f);
				}, null);
		}
		else
		{
			var list = ConvertHelper1.DeserializeFromBytes<List<VIPGiftConfig>>(targetBytes);
            UIDataManager.Instance.InitVipGiftDic(list);
		}
    }
    /// <summary>
    /// The cache file name is what links saved bytes to this reader. Renaming it makes every device
    /// miss its cache once and fetch again.
    /// </summary>
    private static void ReadRoleLevelList()
    {//AllRoleLevelList
        string fileName = Config.GetDataPath("ROeLevelList.txt");
        byte[] targetBytes;
		if (refresh || !ResManager.Instance.ReadFromLocal(out targetBytes, fileName))
		{
            Cmds1.GetRoleLevelList((data) => {
					ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                    UIDataManager.Instance.InitRoleLevelDic(data);
				}, null);
		}
		else
		{
			var list = ConvertHelper1.DeserializeFromBytes<List<RoleLevelConfig>>(targetBytes);
            UIDataManager.Instance.InitRoleLevelDic(list);
		}

    }
    /// <summary>
    /// The limit configs go to InitRoleLimmitDic on both paths, with no progress update.
    /// </summary>
    private static void ReadRoleLimitConfigList()
    {//RoleLimitConfigList
        string fileName = Config.GetDataPath("RoleLimitConfigList.txt");
        byte[] targetBytes;
        if (refresh || !ResManager.Instance.ReadFromLocal(out targetBytes, fileName))
        {
            Cmds1.GetLimitConfigList((data) =>
            {
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                UIDataManager.Instance.InitRoleLimmitDic(data);
            }, null);
        }
        else
        {
            var list = ConvertHelper1.DeserializeFromBytes<List<LimitConfig>>(targetBytes);
            UIDataManager.Instance.InitRoleLimmitDic(list);
        }
    }
    
    /// <summary>
    /// Unlike the other readers, the cached table here is a single FiefConfig object rather than a
    /// list. Both paths log the count of its PrivateFief collection, so that collection is
    /// dereferenced on every load.
    /// </summary>
    private static void ReadFiefList()
    {// FiefList
        string fileName = Config.GetDataPath("FengFList.txt");
        byte[] targetBytes;
        if (refresh || !ResManager.Instance.ReadFromLocal(out targetBytes, fileName))
        {
            Cmds1.HandleFiefList((data) =>
            {
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                UIDataManager.Instance.fiefConfig = data;
                Log.Cly("HandleFiefList" + data.PrivateFief.Count, "");
            }, null);
        }
        else
        {
            UIDataManager.Instance.fiefConfig = ConvertHelper1.DeserializeFromBytes<FiefConfig>(targetBytes);
            Log.Cly("本地 HandleFiefList" + UIDataManager.Instance.fiefConfig.PrivateFief.Count, "");
        }
    }

    /// <summary>
    /// This reader and the next three sociaty readers each replace their UIDataManager field
    /// outright and never touch the progress bar.
    /// </summary>
    private static void ReadAllSociatyLevelList()
    {// AllSociatyLevelList
        string fileName = Config.GetDataPath("AllSociatyLevelList.txt");
        byte[] targetBytes;
		if (refresh || !ResManager.Instance.ReadFromLocal(out targetBytes, fileName))
		{
            Cmds1.GetAllSociatyLevelList((data) => {
				ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                UIDataManager.Instance.SociatyLevelConfigs = data;
			}, null);
		}
		else
		{
			var list = ConvertHelper1.DeserializeFromBytes<List<SociatyLevelConfig>>(targetBytes);
            UIDataManager.Instance.SociatyLevelConfigs = list;
		}
    }

    private static void ReadAllSociatyDonationList()
    {// AllSociatyDonationList
        string fileName = Config.GetDataPath("AllSociatyDonationList.txt");
        byte[] targetBytes;
		if (refresh || !ResManager.Instance.ReadFromLocal(out targetBytes, fileName))
		{
            Cmds1.GetAllSociatyDonationList((data) => {
					ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
					UIDataManager.Instance.SociatyDonationConfigs = data;
				}, null);
		}
		else
		{
			var list = ConvertHelper1.DeserializeFromBytes<List<SociatyDonationConfig>>(targetBytes);
			UIDataManager.Instance.SociatyDonationConfigs = list;
		}
    }

    private static void ReadAllSociatyDrawList()
    {// AllSociatyDrawList
        string fileName = Config.GetDataPath("AllSociatyDrawList.txt");
        byte[] targetBytes;
		if (refresh || !ResManager.Instance.ReadFromLocal(out targetBytes, fileName))
		{
            Cmds1.GetAllSociatyDrawList((data) => {
					ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
					UIDataManager.Instance.SociatyDrawConfigs = data;
				}, null);
		}
		else
		{
			var list = ConvertHelper1.DeserializeFromBytes<List<SociatyDrawConfig>>(targetBytes);
			UIDataManager.Instance.SociatyDrawConfigs = list;
		}
    }

    private static void ReadAllSociatyScienceList()
    {// AllSociatyScienceList
        string fileName = Config.GetDataPath("AllSociatyScienceList.txt");
        byte[] targetBytes;
		if (refresh || !ResManager.Instance.ReadFromLocal(out targetBytes, fileName))
		{
            Cmds1.GetAllSociatyScienceList((data) => {
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                UIDataManager.Instance.SociatyScienceConfigs = data;
			}, null);
		}
		else
		{
			var list = ConvertHelper1.DeserializeFromBytes<List<SociatyScienceConfig>>(targetBytes);
			UIDataManager.Instance.SociatyScienceConfigs = list;
		}
    }
    
    /// <summary>
    /// Also replaces its field outright. A reload drops the previous guide list rather than merging
    /// with it.
    /// </summary>
    private static void ReadAllGetNewbiGuideList()
    {// AllGetNewbiGuideList
        string fileName = Config.GetDataPath("AllGetNewbiGuideList.txt");
        byte[] targetBytes;
		if (refresh || !ResManager.Instance.ReadFromLocal(out targetBytes, fileName))
		{
            Cmds1.GetNewbiGuideList((data) => {
				ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
				UIDataManager.Instance.NewbiGuideConfigs = data;
				}, null);
		}
		else
		{
			var list = ConvertHelper1.DeserializeFromBytes<List<NewbiGuideConfig>>(targetBytes);
			UIDataManager.Instance.NewbiGuideConfigs = list;
		}
    }

    
    
    /// <summary>
    /// The fetched count is logged only on the server path; cached loads go straight to
    /// InitLianXieSkillDic.
    /// </summary>
    private static void ReadLianXieSkillList()
    {//LianXieSkillList
        string fileName = Config.GetDataPath("LianXieSkillList.txt");
        byte[] targetBytes;
		if (refresh || !ResManager.Instance.ReadFromLocal(out targetBytes, fileName))
		{
			Cmds1.GetLianXieSkillList((data) => {
                    Log.Cly(data.Count+ " 联系..........................................................................", "");
					ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
					UIDataManager.Instance.InitLianXieSkillDic(data);
                    ProgressBar.Instance.Update(0.61f);
				}, null);
		}
		else
		{
			var list = ConvertHelper1.DeserializeFromBytes<List<LianXieSkillConfig>>(targetBytes);
		    UIDataManager.Instance.InitLianXieSkillDic(list);
		}
    }
    /// <summary>
    /// InitPassRewardList receives the list on both paths. This reader doesn't update the bar.
    /// </summary>
    private static void ReadPassRewardList()
    {
        string fileName = Config.GetDataPath("PassRewardList.txt");
        byte[] targetBytes;
		if (refresh || !ResManager.Instance.ReadFromLocal(out targetBytes, fileName))
		{
			Cmds1.GetStarPassRewardList((list) => {
					ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(list), fileName);
					UIDataManager.Instance.InitPassRewardList(list);
				}, null);
		}
		else
		{
			var data = ConvertHelper1.DeserializeFromBytes<List<StarPasssConfig>>(targetBytes);
            UIDataManager.Instance.InitPassRewardList(data);
		}
    }
    /// <summary>
    /// Both paths rebuild shopConfigDic through InitShopConfigDic. Only the server path moves the
    /// bar, to 0.54.
    /// </summary>
    private static void ReadShopConfigList()
    {//ShopConfigList
        string fileName = Config.GetDataPath("ShopConfigList.txt");
        byte[] targetBytes;
		if (refresh || !ResManager.Instance.ReadFromLocal(out targetBytes,fileName))
		{
			Cmds1.GetShopList((data) => {
					ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
					InitShopConfigDic(data);
                    ProgressBar.Instance.Update(0.54f);
				},null);
		}
		else
		{
			var list = ConvertHelper1.DeserializeFromBytes<List<ShopConfig>>(targetBytes);
			InitShopConfigDic(list);
		}
    }
    

    /// <summary>
    /// Reuses the existing dictionary when there is one and clears it, so a reload leaves no
    /// entries from the previous table. Add throws ArgumentException on a repeated _id, whereas the
    /// hero and fragment loaders keep the first entry instead.
    /// </summary>
    private static void InitShopConfigDic(List<ShopConfig> data)
    {
        if (UIDataManager.Instance.shopConfigDic == null)
        {
            UIDataManager.Instance.shopConfigDic = new Dictionary<string, ShopConfig>();
        }
        UIDataManager.Instance.shopConfigDic.Clear();
        foreach (var config in data)
        {
            UIDataManager.Instance.shopConfigDic.Add(config._id, config);
        }
    }

    

    /// <summary>
    /// Cached as a dictionary keyed by GetNewCardType, and it replaces cardPricesConfig whole on
    /// both paths.
    /// </summary>
    private static void ReadCardPricesConfig()
    {//CardPricesConfig
        string fileName = Config.GetDataPath("CardPricesConfig.txt");
        byte[] targetBytes;
		if (refresh || !ResManager.Instance.ReadFromLocal(out targetBytes,fileName))
		{
			Cmds1.GetNewCardPrices((data) => {
					ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
					UIDataManager.Instance.cardPricesConfig = data;
                    ProgressBar.Instance.Update(0.5f);
				}, null);
		}
		else
		{
			var data = ConvertHelper1.DeserializeFromBytes<Dictionary<GetNewCardType,PriceConfig>>(targetBytes);
			UIDataManager.Instance.cardPricesConfig = data;
		}

    }

    /// <summary>
    /// The skill upgrade descriptions are a string-to-string dictionary that replaces SkillUpDesDic
    /// outright. Only the server path advances the bar.
    /// </summary>
    private static void ReadSkillUpDesc()
    {
        string fileName = Config.GetDataPath("SkillUpDesc.txt");        
        byte[] targetBytes;
		if (refresh || !ResManager.Instance.ReadFromLocal(out targetBytes, fileName))
		{
			Cmds1.GetSkillUpDesXyList((data) => {                    
					ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
					UIDataManager.Instance.SkillUpDesDic = data;                    
                    ProgressBar.Instance.Update(0.39f);
                },null);
		}
		else
		{
			var dic = ConvertHelper1.DeserializeFromBytes<Dictionary<string, string>>(targetBytes);            
			UIDataManager.Instance.SkillUpDesDic = dic;
		}
        
    }

    private static void ReadAllSkillDesc()
    {
        string fileName = Config.GetDataPath("AllSkillDesc.txt");        
        byte[] targetBytes;
		if (refresh || !ResManager.Instance.ReadFromLocal(out targetBytes, fileName))
		{
			Cmds1.GetAllSkillDesc((data) => {                    
					ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);					                    
                    ProgressBar.Instance.Update(0.34f);
					foreach(var key in data.Keys)
					{
						if(key.Contains("黄月英"))
						{
							Log.Cly(key + ":" +data[key],"");
						}
					}
                },null);
		}
		else
		{
		}
    }
    /// <summary>
    /// Both paths leave ProgressBar.tips and UIDataManager.ProgressTips pointing at the same list
    /// object, so a change made through one is seen through the other.
    /// </summary>
    private static void ReadTips()
    {
        string fileName = Config.GetDataPath("Tips.txt");
        byte[] targetBytes;
		if (refresh || !ResManager.Instance.ReadFromLocal(out targetBytes,fileName))
		{
			Cmds1.GetTips((data) => {
					ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
					ProgressBar.Instance.tips = data;
					UIDataManager.Instance.ProgressTips = data;
                    ProgressBar.Instance.Update(0.29f);
				}, null);
		}
		else
		{
			var list = ConvertHelper1.DeserializeFromBytes<List<string>>(targetBytes);
			UIDataManager.Instance.ProgressTips = list;
			ProgressBar.Instance.tips = UIDataManager.Instance.ProgressTips;
		}
    }

    

    /// <summary>
    /// Indexes each hero twice, by _id and by Name, with each check done separately, and neither
    /// dictionary is cleared first. For example, heroes {_id "a", Name "X"} and {_id "b", Name "X"}
    /// both go into heroBaseConfigIDDic, but only "a" is stored under "X" in heroBaseConfigNameDic.
    /// </summary>
    private static void ReadHeroBaseConfig()
    {
        string fileName = Config.GetDataPath("HeroBaseConfig.txt");
        byte[] targetBytes;

		if (refresh || !ResManager.Instance.ReadFromLocal(out targetBytes,fileName))
		{
			Cmds1.GetAllHeroes((data) =>
            {
                // Called first in the server callback, so the bar moves to 0.23 before the save
                // and the indexing.
                ProgressBar.Instance.Update(0.23f);
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                foreach (var ri in data)
                {
                    if (!UIDataManager.Instance.heroBaseConfigIDDic.ContainsKey(ri._id))
                    {
                        UIDataManager.Instance.heroBaseConfigIDDic.Add(ri._id, ri);
                    }
                    if (!UIDataManager.Instance.heroBaseConfigNameDic.ContainsKey(ri.Name))
                    {
                        UIDataManager.Instance.heroBaseConfigNameDic.Add(ri.Name, ri);
                    }
				}
			}, null);
		}
		else
		{
			var list = ConvertHelper1.DeserializeFromBytes<List<HeroConfig>>(targetBytes);
			for (int i = 0,max = list.Count;i < max;i++)
			{
			    var ri = list[i];
                if (!UIDataManager.Instance.heroBaseConfigIDDic.ContainsKey(ri._id))
                {
                    UIDataManager.Instance.heroBaseConfigIDDic.Add(ri._id, ri);
                }
                if (!UIDataManager.Instance.heroBaseConfigNameDic.ContainsKey(ri.Name))
                {
                    UIDataManager.Instance.heroBaseConfigNameDic.Add(ri.Name, ri);
                }
			}
		}
	}
}
