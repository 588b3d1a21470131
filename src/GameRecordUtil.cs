/*
 * Persists game progress. Plain integers go to PlayerPrefs with both key and value passed through
 * MD5Code.Encode, while mission stars, world flags and volumes go through DataUtil's encrypted
 * table. Role levels, currencies, missions and unlock checks are built on those primitives; some
 * checks combine role levels with DataUtil flags. Init seeds a first-run profile only when no
 * RoleID key exists. Currency writes fire the one-shot CurrencyChanged callback, and volume writes
 * fire MusicEvent or EffectEvent with the new value.
 */
using UnityEngine;
using ZPStudio;
using System;

//2013-08-01 完成游戏记录工具
public class GameRecordUtil
{

    /// <summary>
    /// Called after SetCurrency stores a value and then set to null, so a subscriber hears only the
    /// next change and must assign itself again for later ones. As a plain field, assigning it
    /// replaces any earlier listener.
    /// </summary>
    public static Action CurrencyChanged;

    /// <summary>
    /// An existing RoleID key marks an existing profile. On first run, role 1 gets level 1, mission
    /// 1 is opened, and the starting Coin and apple amounts are stored before saving.
    /// </summary>
    public static void Init()
    {
        if (PlayerPrefs.HasKey(MD5Code.Encode("RoleID")))
            return;

        SetInt("RoleID", 1);
        SetRoleLevel(1, 1);
        SetMissionOpen(1);
        SetCurrency(UICurrencyType.Coin,1500);
        SetCurrency(UICurrencyType.Tools1_Apple,6);

        PlayerPrefs.Save();
    }

    /// <summary>
    /// A missing key falls back to the encoded "0", so unset keys read as 0; int.Parse throws if
    /// the decoded text is not a number.
    /// </summary>
    public static int  GetInt (string strKey)
    {
        return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode(strKey), MD5Code.Encode("0"))));
    }

    public static int AddInt(string strKey, int add)
    {
        int val = GetInt(strKey);
        return SetInt(strKey, val + add);
    }

    /// <summary>
    /// Returns newVal so AddInt and the role and pet setters can pass it on. It does not call
    /// PlayerPrefs.Save itself.
    /// </summary>
    public static int SetInt(string strKey, int newVal)
    {
        PlayerPrefs.SetString(MD5Code.Encode(strKey), MD5Code.Encode("" + newVal));

        return newVal;
    }

    //读取英雄等级
    public static int GetRoleLevel(int roleId)
    {
        return GetInt("RoleLevel_" + roleId);
    }

    //添加英雄等级
    public static int AddRoleLevel(int roleId, int add)
    {
        int val = GetRoleLevel(roleId) + add;
        return SetRoleLevel(roleId, val);
    }

    //设置英雄等级
    public static int SetRoleLevel(int roleId, int newVal)
    {
        int oldVal = GetRoleLevel(roleId);

        // Clamped to RoleMaxLevel first, then never below the stored level, so levels only rise.
        // With a maximum of 10 and a stored 4, a request of 2 keeps 4 and a request of 15 stores
        // 10.
        newVal = Mathf.Min(newVal, ConfigManager.Instance.RoleMaxLevel);

        newVal = Mathf.Max(newVal, oldVal);

        return SetInt("RoleLevel_" + roleId, newVal);
    }

    //检查英雄是否解锁
    public static bool IsRoleOpen(int roleId)
    {
        // Unset roles read level 0, which counts as locked.
        return GetRoleLevel(roleId) > 0;
    }

    //检查已经解锁任意一个非小熊的英雄
    public static bool IsHasRoleLevelMoreThan2()
    {
        // Role ids run from 1 to RoleCount, hence i + 1.
        for (int i = 0; i < ConfigManager.Instance.RoleCount; i++)
        {
            if (GetRoleLevel(i + 1) > 1)
            {
                return true;
            }
        }
        return false;
    }

    //检查所有英雄是否解锁
    public static bool IsGetAllRole()
    {
        for (int i = 0; i < ConfigManager.Instance.RoleCount; i++)
        {
            if (GetRoleLevel(i + 1) <= 0)
            {
                return false;
            }
        }
        return true;
    }

    //检查终极机械熊是否解锁
    public static bool IsGetMecBear2()
    {
        // Needs role 8 at exactly the maximum level plus the DataUtil flag "DoubleRewardGot";
        // IsGetDXBear1 applies the same test to role 4.
        if (GetRoleLevel(8) == ConfigManager.Instance.RoleMaxLevel && DataUtil.GetBool("DoubleRewardGot"))
            return true;
        else
            return false;
    }

    //检查牙王是否解锁
    public static bool IsGetDXBear1()
    {
        if (GetRoleLevel(4) == ConfigManager.Instance.RoleMaxLevel && DataUtil.GetBool("DoubleRewardGot"))
            return true;
        else
            return false;
    }

    //读取货币
    public static int GetCurrency(UICurrencyType type)
    {
        // The key is "Currency" followed by the enum name, for example "CurrencyCoin" for
        // UICurrencyType.Coin.
        return GetInt("Currency" + type);
    }

    //设置货币
    public static void SetCurrency(UICurrencyType type, int count)
    {
        SetInt("Currency" + type, count);

        if (CurrencyChanged != null)
        {
            CurrencyChanged();
            CurrencyChanged = null;
        }
    }

    //增加货币数量
    public static int AddCurrency(UICurrencyType type, int num, UICurrencyType relatedType = UICurrencyType.None)
    {
        // A negative amount with a related type is logged as a cost before it is applied. The
        // result is floored at 0: taking 50 from 30 stores and returns 0.
        if (num < 0 && relatedType != UICurrencyType.None)
        {
            LogSender.Instance.sendCurrencyCostLog(type, -num, relatedType);
        }

        int ret = GetCurrency(type) + num;
        if (ret < 0)
            ret = 0;

        SetCurrency(type, ret);
        return ret;
    }

    //检查购买条件是否满足
    public static bool CostCurrency(UICurrencyType type, int num, UICurrencyType relatedType = UICurrencyType.None)
    {
        // Spends only when the balance covers num; otherwise it returns false and stores nothing.
        if (GetCurrency(type) < num)
            return false;

        AddCurrency(type, -num, relatedType);
        return true;
    }

    //购买货币
    public static void BuyCurrency(UICurrencyType itemType, int count, bool PopUpBox = true, UnityEngine.Events.UnityAction SureCallBack = null, bool isDirectBuy = false, int itemID = 0)
    {
        // Coin maps to Coin_10000 for exactly 10000 and to Coin_2000 for any other count. Diamond
        // counts other than 300, 200, 120 or 50 leave None. With PopUpBox set, time is frozen if
        // DieOverPanel is active; otherwise a payment starts for the mapped id when itemType is
        // not None.
        ChargeID chargeId = ChargeID.None;
        switch (itemType)
        {
            case UICurrencyType.Coin:
                chargeId = (count == 10000 ? ChargeID.Coin_10000 : ChargeID.Coin_2000);

                break;
            case UICurrencyType.Diamond:
                if (count == 300)
                    chargeId = ChargeID.Diamond_300;
                else if (count == 200)
                    chargeId = ChargeID.Diamond_200;
                else if (count == 120)
                    chargeId = ChargeID.Diamond_120;
                else if (count == 50)
                    chargeId = ChargeID.Diamond_50;

                break;
            default:

                break;
        }

        if (PopUpBox)
        {
            GameObject panelGo = UIManager.instance.GetPanel("DieOverPanel");

            if (panelGo != null && panelGo.activeSelf)
                Time.timeScale = 0;
        }
        else
        {
            if (itemType != UICurrencyType.None)
            {
                PaymentManager.Instance.StartPayment(chargeId);
            }
        }
    }

    public static event Action<float> MusicEvent;
    public static event Action<float> EffectEvent;

    /// <summary>
    /// Kept in DataUtil with 1 as the default when absent; setting it saves and passes the new
    /// value to MusicEvent, and EffectVolumn works the same way with EffectEvent.
    /// </summary>
    public static float MusicVolumn
    {
        get
        {
            return DataUtil.GetFloat("MusicVolumn", 1f);
        }
        set
        {
            DataUtil.SetFloat("MusicVolumn", value);

            if (MusicEvent != null)
            {
                MusicEvent(value);
            }
        }
    }

    public static float EffectVolumn
    {
        get
        {
            return DataUtil.GetFloat("EffectVolumn", 1f);

        }
        set
        {
            DataUtil.SetFloat("EffectVolumn", value);

            if (EffectEvent != null)
            {
                EffectEvent(value);
            }
        }
    }

    //添加玩家等级
    public static int AddPlayLevel()
    {
        int val = GameRecordUtil.GetInt("PlayerLevel");
        return GameRecordUtil.SetInt("PlayerLevel", val + 1);
    }
    //获取宠物是否出现
    public static bool GetPetShow(int petId)
    {
        return GetInt("PPet_" + petId) > 0;
    }

    //设置宠物是否出现
    public static int SetPetShow(int petId)
    {
        return SetInt("PPet_" + petId, 1);
    }

    //启动世界地图是否启动
    public static bool GetPassWorld(int worldId)
    {
        return DataUtil.GetBool("PassWorld_" + worldId);
    }

    //设置世界是否启动
    public static void SetPassWorld(int worldId, bool pass)
    {
        DataUtil.SetBool("PassWorld_" + worldId, pass);
    }

    //关卡开启
    public static bool IsMissionOpen(int missionId)
    {
        // Any nonzero stored value counts as open, whether or not the mission has been passed.
        var new_star = DataUtil.GetInt("MissionStar_" + missionId);

        return new_star != 0;
    }

    //设置关卡为开启状态
    public static void SetMissionOpen(int missionId)
    {
        if (!IsMissionOpen(missionId))
        {
            //0未开放 -1未开始 -2通关无星 >0为星级
            DataUtil.SetInt("MissionStar_" + missionId, -1);
        }
    }

    //关卡通关
    public static bool IsMissionPass(int missionId)
    {
        // Only -2 and star values 1 to 3 count as passed.
        var new_star = DataUtil.GetInt("MissionStar_" + missionId);

        return (new_star == -2 || new_star == 1 || new_star == 2 || new_star == 3);
    }

    //读取关卡星星
    public static int GetMissionStar(int missionId)
    {
        // Locked, open and starless states all give 0, so they add nothing to totals.
        var new_star = DataUtil.GetInt("MissionStar_" + missionId);

        return new_star >= 1 ? new_star : 0;
    }

    //设置通关
    public static void SetMissionPass(int missionId, int newStar)
    {
        // Keeps the best result. With 2 stored, a new 1 is ignored and a new 3 replaces it. Zero
        // stars store -2, so a starless pass stays distinct from a mission that is merely open.
        if (newStar < GetMissionStar(missionId))//新的小于旧的
        {
            return;
        }

        DataUtil.SetInt("MissionStar_" + missionId, newStar == 0 ? -2 : newStar);
    }

    //读取总共星星
    public static int GetTotalMissionStar()
    {
        int total = 0;
        // Sums missions 1 to 40.
        for (int i = 0; i < 40; i++)
        {
            total += GetMissionStar(i + 1);
        }

        return total;
    }

    //检查是否拥有了金冠小熊
    public static bool isHaveAllGift()
    {
        bool isFindRole = true;
        // Starting at 1 and stopping before Count checks role ids 1 to Count-1; any of them below
        // level 1 fails. Roles 4 and 8 must also be at the maximum level.
        for (int i = 1; i < ConfigManager.Instance.GetHeroConfig().Count; i++)
        {
            if (GetRoleLevel(i) < 1)
            {
                isFindRole = false;
            }
        }

        if (GetRoleLevel(4) < ConfigManager.Instance.RoleMaxLevel)
            return false;

        if (GetRoleLevel(8) < ConfigManager.Instance.RoleMaxLevel)
            return false;

        if (isFindRole)
            return true;

        return false;
    }

}
