/*
 * Serializable data holders for a player: flight tuning, a bullet prefab with its offset, the
 * GameObject parts of a look, and per-run statistics. Only PlayerStat has behaviour. Most of its
 * counters raise statEvent when set through their properties, so one listener can refresh on any
 * change. NutCount is not kept in a field: it reads and writes the saved Nut currency through
 * GameRecordUtil, capped by a level-based limit.
 */
using UnityEngine;

[System.Serializable]
public class Flight
{
    [Header("是否处于飞行状态")]
    public bool flightEnable;
    [Header("飞行受到的向下的作用力(越大下落越快)")]
    public float flightGravity;
    [Header("飞行时跳跃键对玩家施加的力(越大移动越快)")]
    public float flightForce;
    [Header("是否按住了飞行键")]
    public bool isFlightPressed = false;
    [Header("螺旋桨")]
    public GameObject fligtObject;
}

[System.Serializable]
public class ZBullet
{
    public Vector3 offset;
    public GameObject prefab;
}

[System.Serializable]
public class AvatarSuit
{
    public GameObject roleSkin;
    public GameObject head;
    public GameObject hat;
    public GameObject body;
    public GameObject gun;
    public GameObject flash;
    public GameObject other;
}

[System.Serializable]
public class PlayerStat
{
    /// <summary>
    /// Raised with no arguments by the Score, Coin, Soul, fruit, Chest and NutCount setters; Enemy,
    /// SecretRoom and GameTime change silently, as do direct writes to the public fields.
    /// </summary>
    public event System.Action statEvent;
    public int score;
    public int coin;
    int soul;

    public int apple;
    public int orange;
    public int banana;
    public int waterMelon;
    public int chest;
    public int enemy;

    public int secretRoom = 0;

    public float gameTime;

    //倍率
    public float coinIncrease = 1.0f;
    public float pointIncrease = 1.0f;
    public int Score
    {
        get
        {
            return score;
        }
        set
        {
            score = value;
            if (statEvent != null) statEvent();
        }
    }

    public int Coin
    {
        get
        {
            return coin;
        }
        set
        {
            coin = value;
            if (statEvent != null) statEvent();
        }
    }

    public int Soul
    {
        get
        {
            return soul;
        }
        set
        {
            soul = value;
            if (statEvent != null) statEvent();
        }
    }

    public int Enemy
    {
        get { return enemy; }
        set { enemy = value; }
    }
    public int SecretRoom
    {
        get { return secretRoom; }
        set { secretRoom = value; }
    }
    public float GameTime
    {
        get { return gameTime; }
        set { gameTime = value; }
    }

    public int Apple
    {
        get
        {
            return apple;
        }
        set
        {
            apple = value;
            if (statEvent != null) statEvent();
        }
    }

    public int Orange
    {
        get
        {
            return orange;
        }
        set
        {
            orange = value;
            if (statEvent != null) statEvent();
        }
    }

    public int Banana
    {
        get
        {
            return banana;
        }
        set
        {
            banana = value;
            if (statEvent != null) statEvent();
        }
    }

    public int WaterMelon
    {
        get
        {
            return waterMelon;
        }
        set
        {
            waterMelon = value;
            if (statEvent != null) statEvent();
        }
    }

    public int Chest
    {
        get
        {
            return chest;
        }
        set
        {
            chest = value;
            if (statEvent != null) statEvent();
        }
    }


    //子弹次数
    int nutCount;
    /// <summary>
    /// While the DataUtil flag "Endlessbullet" is set, the getter returns -999 and the setter does
    /// nothing. Otherwise writes are clamped from above by NutLimit: with a limit of 30, a write of
    /// 45 stores 30. Values below the limit, negatives included, are stored as given.
    /// </summary>
    public int NutCount
    {
        get
        {
            if (DataUtil.GetBool("Endlessbullet"))
                return -999;

            int val = GameRecordUtil.GetCurrency(UICurrencyType.Nut);
            return val;
        }

        set
        {
            if (DataUtil.GetBool("Endlessbullet"))
                return;

            int max = NutLimit();
            GameRecordUtil.SetCurrency(UICurrencyType.Nut, value <= max ? value : max);

            if (statEvent != null)
                statEvent();
        }
    }

    /// <summary>
    /// Resetting through the properties fires statEvent once per counter that has one; Soul is left
    /// unchanged. GameTime receives Time.time, so it holds the start moment rather than a duration.
    /// </summary>
    public void Init()
    {
        Score = 0;
        Coin = 0;
        Enemy = 0;
        SecretRoom = 0;
        Apple = 0;
        Orange = 0;
        Banana = 0;
        WaterMelon = 0;
        Chest = 0;
        GameTime = Time.time;

        //小额付费
        if (GameRecordUtil.GetInt("FirstPayGift") == 100)
        {
            // Reached when the saved "FirstPayGift" value is 100. Only the private field gets 5
            // and the saved Nut currency keeps its value; the else branch clears that currency
            // through the property unless Endlessbullet is on.
            nutCount = 5;
        }
        else
        {
            NutCount = 0;
        }

    }

    public int NutLimit()
    {
        int curentRole = GameRecordUtil.GetInt("RoleID");
        // A locked role reads level 0, so the floor of 1 still maps it to the level-1 config row,
        // whose bulletSize becomes the cap.
        int level = Mathf.Max(GameRecordUtil.GetRoleLevel(curentRole),1);
        var cfg = ConfigManager.Instance.GetHeroLevelConfig(level);
        return cfg.bulletSize;
    }
}
