/*
 * Loads and serves the game's configuration data. On the first Awake it keeps its object alive
 * across scenes and becomes the shared instance. It then runs synchronous setup and reads twelve
 * XML tables from StreamingAssets, one after another, into id-keyed dictionaries. IsLoaded is
 * false until the last table has been tried, so callers that need table data must wait for it. On
 * a missing key or an empty table the getters return null, an empty string, -1 or a default count.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using ZPStudio;

/// <summary>
/// 配置管理器，提供配置文件的Get接口 
/// </summary>
public class ConfigManager : MonoBehaviour
{
    public List<GameObject> PlayerList_1;

    /// <summary>
    /// Characters read from Resources/UI/fonts/chineseWords; the method below loads them only while
    /// this is null, and it stays null if the asset is missing.
    /// </summary>
    private string chineseText;

    /// <summary>
    /// MonoBehaviour assets found under Resources/config, keyed by asset name; filled by
    /// LoadLevelMonoConfig and read through GetConfig.
    /// </summary>
    public Dictionary<string, MonoBehaviour> LevelMonoConfigs = new Dictionary<string, MonoBehaviour>();

    private Dictionary<int, HeroData> heroConfigDict = new Dictionary<int, HeroData>();
    /// <summary>
    /// Keyed by the level attribute of HeroLevels.xml, not by hero id.
    /// </summary>
    private Dictionary<int, HeroLevelConfig> heroLevelConfigDict = new Dictionary<int, HeroLevelConfig>();


    private Dictionary<int, GameLevelData> gameLevelConfigDict = new Dictionary<int, GameLevelData>();

    private Dictionary<int, ToolsData> goodsConfigDict = new Dictionary<int, ToolsData>();
    private Dictionary<int, SuggestsConfig> suggestsConfigDict = new Dictionary<int, SuggestsConfig>();
    /// <summary>
    /// Filled from chapters.xml; GetLevelConfig, GetTaskConfig and LevelSize read it by mission id.
    /// </summary>
    private Dictionary<int, LevelData> levelConfigDict = new Dictionary<int, LevelData>();
    private Dictionary<int, TaskConfig> taskConfigDict = new Dictionary<int, TaskConfig>();
    private Dictionary<int, PayCost> payConfigDict = new Dictionary<int, PayCost>();
    private Dictionary<int, GiftConfig> giftConfigDict = new Dictionary<int, GiftConfig>();
    /// <summary>
    /// Keyed by heroId from RoleChangeLists.xml.
    /// </summary>
    private Dictionary<int, RoleChangeList> roleChangeList = new Dictionary<int, RoleChangeList>();
    /// <summary>
    /// Keyed by missionId from BossTalk.xml.
    /// </summary>
    private Dictionary<int, BossTalk> bossTalkList = new Dictionary<int, BossTalk>();
    private Dictionary<int, PageConfig> pageConfigList = new Dictionary<int, PageConfig>();

    public Dictionary<string, GameObject> PlayerList = new Dictionary<string, GameObject>();

    public int RoleMaxLevel = 5;

    /// <summary>
    /// Fonts that are asked to render chineseText during Awake; null entries are skipped.
    /// </summary>
    [Header("基础字体")]
    public List<Font> baseFontList;

    private static ConfigManager mInstance = null;

    /// <summary>
    /// Null until the first ConfigManager runs Awake; later copies destroy themselves instead of
    /// replacing it.
    /// </summary>
    public static ConfigManager Instance
    {
        get
        {
            return mInstance;
        }
    }

    /// <summary>
    /// False while InitConfig reads tables, true once all twelve have been tried, including any
    /// whose file failed and so stayed empty.
    /// </summary>
    public bool IsLoaded
    {
        get;
        private set;
    }

	// Use this for initialization
    private void Awake()
    {
        // A second ConfigManager, such as one in a scene loaded later, destroys its own object so
        // the first instance and its data are kept.
        if (Instance != null)
        {
            GameObject.Destroy(this.gameObject);
        }
        else
        {
            GameObject.DontDestroyOnLoad(this.gameObject);

            mInstance = this;

            // InitGlobal finishes inside this Awake, while the XML tables only arrive over later
            // frames.
            mInstance.InitGlobal();

            mInstance.StartCoroutine(InitConfig());
        }

        // Runs in both branches, so even a copy about to be destroyed requests the characters into
        // its fonts.
        FixBrokenWord();
    }

    /// <summary>
    /// Sets the localization language and initializes saved data, game records, the item manager
    /// and the Resources/config table; every step is synchronous.
    /// </summary>
    private void InitGlobal()
    {
        Localization.language = "Chinese";

        DataUtil.Load();
        GameRecordUtil.Init();
        TSingleton<ItemManager>.Instance.Init();

        LoadLevelMonoConfig();
    }

    /// <summary>
    /// 针对一些已知缺失的字体，主动添加到对应的字体文件中
    /// </summary>
    private void FixBrokenWord()
    {
        WDebug.WLog("修改内部文字显示");
        // The character text is loaded once; later calls reuse the cached string.
        if (chineseText == null)
        {
            var chinese = Resources.Load("UI/fonts/chineseWords");
            if (chinese != null)
            {
                TextAsset textAsset = chinese as TextAsset;
                chineseText = textAsset.text;
                byte[] MyData = textAsset.bytes;// 文件数据 
                WDebug.WLog (string.Format ("chinese font size: {0}", chineseText.Length));
            }
            else
            {
                WDebug.WLogError ("chineseText == null");
            }
        }

        // RequestCharactersInTexture makes each font add the loaded characters to its glyph
        // texture up front instead of when they are first drawn.
        for (int i = 0; i < this.baseFontList.Count; ++i)
        { 
            if(this.baseFontList[i] != null)
            {
                var tex = this.baseFontList[i].material.mainTexture;
                this.baseFontList[i].RequestCharactersInTexture (chineseText);
                WDebug.WLog (string.Format ("Texture size: {0}, {1}", tex.width, tex.height));
            }
        }
    }

    /// <summary>
    /// Reads the tables in a fixed order, each waiting for the previous read to finish; every
    /// dictionary is cleared first so a rerun starts from an empty table.
    /// </summary>
    IEnumerator InitConfig()
    {
        WDebug.WLog("加载配置表文件");
        this.IsLoaded = false;
        heroConfigDict.Clear();
        // The second argument names the XML attribute used as the dictionary key, e.g. heroId here
        // and level for HeroLevels.
        yield return StartCoroutine(ReadXmlData<int, HeroData>("Heros", "heroId", heroConfigDict));

        heroLevelConfigDict.Clear();
        yield return StartCoroutine(ReadXmlData<int, HeroLevelConfig>("HeroLevels", "level", heroLevelConfigDict));

        goodsConfigDict.Clear();
        yield return StartCoroutine(ReadXmlData<int, ToolsData>("Goodss", "id", goodsConfigDict));

        suggestsConfigDict.Clear();
        yield return StartCoroutine(ReadXmlData<int, SuggestsConfig>("Suggests", "id", suggestsConfigDict));

        giftConfigDict.Clear();
        yield return StartCoroutine(ReadXmlData<int, GiftConfig>("gifts", "id", giftConfigDict));

        gameLevelConfigDict.Clear();
        yield return StartCoroutine(ReadXmlData<int, GameLevelData>("gameLevels", "id", gameLevelConfigDict));

        levelConfigDict.Clear();
        yield return StartCoroutine(ReadXmlData<int, LevelData>("chapters", "id", levelConfigDict));

        taskConfigDict.Clear();
        yield return StartCoroutine(ReadXmlData<int, TaskConfig>("tasks", "id", taskConfigDict));

        payConfigDict.Clear();
        yield return StartCoroutine(ReadXmlData<int, PayCost>("Paycosts", "id", payConfigDict));

        roleChangeList.Clear();
        yield return StartCoroutine(ReadXmlData<int, RoleChangeList>("RoleChangeLists", "heroId", roleChangeList));

        bossTalkList.Clear();
        yield return StartCoroutine(ReadXmlData<int, BossTalk>("BossTalk", "missionId", bossTalkList));
        pageConfigList.Clear();
        yield return StartCoroutine(ReadXmlData<int, PageConfig>("PageConfigs", "id", pageConfigList));
        this.IsLoaded = true;
    }

    private void LoadLevelMonoConfig()
    {
        // Every MonoBehaviour asset under Resources/config is keyed by its name; Dictionary.Add
        // throws if two assets share a name.
        var configs = Resources.LoadAll<MonoBehaviour>("config");
        for (int i = 0; i < configs.Length; i++)
        {
            LevelMonoConfigs.Add(configs[i].name, configs[i]);
        }
    }

    /// <summary>
    /// Returns null both when no asset has that name and when the asset is not a T, because the
    /// lookup uses an as cast.
    /// </summary>
    public T GetConfig<T>(string _key) where T : MonoBehaviour
    {
        if (!LevelMonoConfigs.ContainsKey(_key))
        {
            return null;
        }
        return LevelMonoConfigs[_key] as T;
    }

    /// <summary>
    /// Linear scan for the first entry whose prefabName equals the name; -1 means no match, any
    /// other value is a page id.
    /// </summary>
    public int GetPageIdByName(string name)
    {
        foreach (var kv in this.pageConfigList)
        {
            if(kv.Value.prefabName.Equals(name))
            {
                return kv.Key;
            }
        }
        return -1;
    }

    /// <summary>
    /// Reverse of GetPageIdByName; an unknown id gives null.
    /// </summary>
    public string GetPageNameById(int id)
    {
        PageConfig pageConfig;
        this.pageConfigList.TryGetValue(id, out pageConfig);
        if(null != pageConfig)
        {
            return pageConfig.prefabName;
        }
        return null;
    }

    /// <summary>
    /// 获取关卡配置
    /// </summary>
    /// <returns></returns>
    public Dictionary<int, GameLevelData> GetGameLevelsConfig()
    {
        // Hands out the stored dictionary itself, so a reload in InitConfig is visible to callers
        // and their changes alter the table.
        return gameLevelConfigDict;
    }

    /// <summary>
    /// 获取人物数据
    /// </summary>
    /// <returns></returns>
    public HeroData GetHeroConfig(int id)
    {
        HeroData data = heroConfigDict.ContainsKey(id) ? heroConfigDict[id] : null;
        return data;
    }

    /// <summary>
    /// 获取英雄配置列表
    /// </summary>
    /// <returns></returns>
    public Dictionary<int, HeroData> GetHeroConfig()
    {
        return heroConfigDict;
    }

    public string GetHeroHead(int id)
    {
        HeroData data = heroConfigDict.ContainsKey(id) ? heroConfigDict[id] : null;
        if (data != null)
            return data.headImage;
        else
            return string.Empty;
    }

    /// <summary>
    /// Falls back to 8 while the hero table is empty, e.g. before Heros.xml has been read or when
    /// it failed to load.
    /// </summary>
    public int RoleCount
    {
        get
        {
            int count = heroConfigDict.Count;
            return count > 0 ? count : 8;
        }
    }

    /// <summary>
    /// 人物进阶数据
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public HeroLevelConfig GetHeroLevelConfig(int level)
    {
        HeroLevelConfig data = heroLevelConfigDict.ContainsKey(level) ? heroLevelConfigDict[level] : null;
        return data;
    }

    /// <summary>
    /// 获取人物预制资源
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetHeroPrefab(int id)
    {
        // An unknown id yields an empty string rather than null.
        HeroData data = null;
        string prefab = string.Empty;
        if(heroConfigDict.TryGetValue(id, out data))
        {
            prefab = data.prefab;
        }
        return prefab;
    }

    /// <summary>
    /// 获取道具数据
    /// </summary>
    /// <returns></returns>
    public ToolsData GetGoodsConfig(int id)
    {
        ToolsData data = goodsConfigDict.ContainsKey(id) ? goodsConfigDict[id] : null;
        return data;
    }

    public List<ToolsData> GetGoodsList()
    {
        // Copies the values into a new list, so callers may change it; order follows dictionary
        // enumeration.
        List<ToolsData> lst = new List<ToolsData>(goodsConfigDict.Values);
        return lst;
    }

    public List<SuggestsConfig> GetSuggestGoodsList()
    {
        List<SuggestsConfig> lst = new List<SuggestsConfig>(suggestsConfigDict.Values);
        return lst;
    }

    /// <summary>
    /// Matches on each entry's payID field, not the dictionary key, and returns the first match or
    /// null.
    /// </summary>
    public SuggestsConfig GetSuggestsConfig(int payId)
    {
        foreach (KeyValuePair<int, SuggestsConfig> pair in suggestsConfigDict)
        {
            if (pair.Value.payID == payId)
            {
                return pair.Value;
            }
        }
        return null;
    }

    /// <summary>
    /// 获取关卡配置
    /// </summary>
    /// <returns></returns>
    public LevelData GetLevelConfig(int missionId)
    {
        LevelData data = levelConfigDict.ContainsKey(missionId) ? levelConfigDict[missionId] : null;
        return data;
    }

    /// <summary>
    /// 获取任务数据
    /// </summary>
    /// <param name="missionId"></param>
    /// <returns></returns>
    public TaskConfig GetTaskConfig(int missionId)
    {
        // Two-step lookup: mission id to LevelData, then its taskId to TaskConfig; null if either
        // step misses.
        if (!levelConfigDict.ContainsKey(missionId))
        {
            return null;
        }
        LevelData level = levelConfigDict[missionId];
        if (!taskConfigDict.ContainsKey(level.taskId))
        {
            return null;
        }
        return taskConfigDict[level.taskId];
    }

    public int LevelSize
    {
        get
        {
            // Before loading finishes this logs an error and returns a fixed 40; afterwards it is
            // the number of chapters rows, which is 0 if that file failed.
            if (!this.IsLoaded)
            {
                Log.Error("ConfigManager doesn't load sucess");
                return 40;
            }
            return this.levelConfigDict.Count;
        }
    }

    /// <summary>
    /// 获取充值配置
    /// </summary>
    /// <returns></returns>
    public PayCost GetPayConfig(ChargeID id)
    {
        // The ChargeID value is used as the numeric id of a Paycosts.xml row, e.g. a member equal
        // to 3 reads row 3.
        int cost = (int)id;
        return payConfigDict.ContainsKey(cost) ? payConfigDict[cost] : null;
    }

    //get role change list
    public List<int> GetRoleChangeList(int id)
    {
        RoleChangeList changeList = new RoleChangeList ();
        // TryGetValue overwrites the out variable with null on a miss, so an unknown id gets an
        // empty list: no role to change to.
        roleChangeList.TryGetValue (id, out changeList);
        // On a hit the stored idLists list itself is returned, not a copy.
        return changeList != null ? changeList.idLists : new List<int>();
    }

    //get boss talk data
    public BossTalk GetBossTalkData(int id)
    {
        BossTalk bossTalk = new BossTalk();
        // On a miss TryGetValue sets bossTalk to null, so callers get null; use IsHaveBossTalk
        // to check first.
        bossTalkList.TryGetValue(id, out bossTalk);
        return bossTalk;
    }

    public bool IsHaveBossTalk(int id)
    {
        return bossTalkList.ContainsKey(id);
    }

    /// <summary>
    /// Static coroutine: run it through StartCoroutine; the caller's dictionary is filled in place
    /// only after the file has been read.
    /// </summary>
    public static IEnumerator ReadXmlData<TKEY, TRECORD>(string filename, string keyName, Dictionary<TKEY, TRECORD> dictRecord) where TRECORD : new()
    {
        // Each table is <filename>.xml in StreamingAssets, e.g. Heros becomes Heros.xml.
        var path = Application.streamingAssetsPath + "/" + filename + ".xml";
        WWW www = null;
        if (Application.platform == RuntimePlatform.Android)
        {
            // Android这样读取  
            www = new WWW(path);
        }
        else
            www = new WWW("file://" + path);

        yield return www;

        // On a read error the error is only logged and the already cleared dictionary stays empty;
        // the calling coroutine carries on with the next table.
        if (!string.IsNullOrEmpty(www.error))
        {
            WDebug.WLog(string.Format("Error Message : {0}", www.error));
            www.Dispose();
            yield break;
        }

        // Parses the downloaded text, keying each record by the keyName attribute.
        ZPStudio.XmlReader.ReadXmlData(www.text, keyName, dictRecord);
        www.Dispose();
    }
}
