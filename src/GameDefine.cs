/// <summary>
/// Holds shared pay settings as static fields, plus plain records for gift popups, prices, levels,
/// heroes, hero levels, tools, suggestions and tasks. PayCost alone has behaviour, converting its
/// integer rmbcost by dividing by 100.
/// </summary>
public static class GameDefine
{
    public static PayMethod lockPan = PayMethod.Diamond; // 当前锁自身货币永远是钻石
    public static PayMethod DeadContinue;
    public static int LockCost = 10;
    public static int DeadCost;
    /// <summary>
    /// Defaults to false, so gift display stays off until something sets it.
    /// </summary>
    public static bool isShowGift = false;
    public static ShowPayCountType isShowPayCount;
    public static int showBtnCount;
}
public class PopGiftConfig
{
    public int giftId;
    public int panelId;
    public int probability;
    public int num;
}
public class PayCost
{
    public int id;
    public int rmbcost;
    public int payType; //count或diamond
    public string desc;

    /// <summary>
    /// Integer division truncates: rmbcost 650 gives 6, and 99 gives 0.
    /// </summary>
    public int GetYuan()
    {
        return rmbcost / 100;
    }
    /// <summary>
    /// The cast before dividing keeps the fraction, so 650 gives 6.5.
    /// </summary>
    public float GetYuanFloat()
    {
        return (float)rmbcost / 100;
    }
}
public class GameLevelData
{
    public int id;
    public int level;
    public string levelname;
    public bool bosslevel;
    public int levelcounts;
    public string levelicon;

    public int starAllreward;
}
public class HeroData
{
    public int heroId;
    public string prefab;
    public string uiPrefab;
    public string desc;
    public int payType;
    public int payID;
    public string headImage;
}

public class HeroLevelConfig
{
    public int level;
    public int life;
    public int bulletSize;
}
public class ToolsData
{
    public int id;
    public string icon;
    public int num;
    public string desc;
    public float price;
    public int itemId;

    public bool isHave;
    public bool isOnce;

    public int payID;
    public string posKey;
}
public class SuggestsConfig
{
    public int id;
    public string icon;
    public int payID;
    public string name;
    public string desc;

}

public class LevelData
{
    public int id;
    public int unlockStar;
    public int star;
    public int life;
    public int reward;
    public int taskId;
    public string scname;
    
}
public class TaskConfig
{
    public int id;
    public int type;
    public int need;
    public int rewardType;
    public int rewardCount;
}
