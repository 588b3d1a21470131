/*
 * Upgrade panel for the selected hero, opened from the death screens and closed back to them. On
 * enable it slides in, and UpdateChangeData redraws stars, hearts, remaining levels and prices
 * from the hero level config. It works with a zero-based level (stored level minus one) and the
 * one-based RoleID preference. The step from level 1 to 2 is free; higher steps are charged
 * through UpgradeRole at a ChargeID derived from the level. After any upgrade, OnPaymentResult
 * redraws the panel and the role panel is told to refresh; the arrows cycle RoleID through 1 to
 * Roles.Length.
 */
using UnityEngine;
using ZPStudio;
public class DieUpdatePanel : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened instance.
    /// </summary>
    public static DieUpdatePanel self;
    public float comeTime = 1;

    public UILabel updateCost;
    public UILabel fillCost;
    public GameObject ComeinLight;
    public GameObject StayLight;

    /// <summary>
    /// Star and heart rows for the current and next level; lives is indexed by the zero-based level
    /// when the hit effect is placed.
    /// </summary>
    public RoleProperty curLevel;
    public RoleProperty nextLevel;

    public UILabel Morelevel;
    public UILabel updateBuyLabel;
    public GameObject guideObj;
    public GameObject closeObj;
    public GameObject updateEffect;
    [HideInInspector]
    public GameObject[] Roles;
    public GameObject hurtEffect;
    GameObject all;
    AnimationCurve curves;
    Vector3 prePos;
    Vector3 toPos;
    public GameObject btn1, DaShengGiftObj;
    public UILabel UpdateHintText;
    /// <summary>
    /// Level and role ID from the previous redraw, kept for UpdateChangeData's comparison.
    /// </summary>
    public int curUseLevel;
    int curUseRole;
    /// <summary>
    /// Panel that opened this one; OnClose uses its component type to choose where to go back, then
    /// clears it.
    /// </summary>
    [HideInInspector]
    public GameObject preWindow;
    bool isFirstUpdate;
    public UILabel roleNameLab;

    void Awake()
    {
        self = this;
        all = transform.FindChild("all").gameObject;

        TweenPosition tween = all.GetComponent<TweenPosition>();
        curves = tween.animationCurve;
        prePos = tween.from;
        toPos = tween.to;
        // Price text for the upgrade-to-max purchase, shown next to the one-step price.
        fillCost.text = ConfigManager.Instance.GetPayConfig(ChargeID.RoleAdd_Max).rmbcost + "";
    }

    void UpdateRolesShow()
    {
        int selfID = GameRecordUtil.GetInt("RoleID");
        // Roles[i] belongs to RoleID i + 1, so RoleID 2 shows Roles[1]; a RoleID of 0 or above
        // Roles.Length shows none.
        for (int i = 0; i < Roles.Length; i++)
        {
            if ((i + 1) == selfID)
            {
                if (!Roles[i].activeSelf)
                {
                    Roles[i].SetActive(true);
                }
            }
            else if ((i + 1) != selfID)
            {
                if (Roles[i].activeSelf)
                    Roles[i].SetActive(false);
            }
        }
        // Relies on RoleRelatePanel.self existing and on its name list following the same
        // one-based IDs.
        roleNameLab.text = RoleRelatePanel.self.RoleName[selfID - 1];
    }
    /// <summary>
    /// Shows the gift object only while the hero stored under level key 4 is below the maximum
    /// level.
    /// </summary>
    public void Finalize()
    {
        if (DaShengGiftObj != null)
            DaShengGiftObj.SetActive(GameRecordUtil.GetRoleLevel(4) < ConfigManager.Instance.RoleMaxLevel);
    }
    void OnEnable()
    {
        updateEffect.SetActive(false);
        // Restores the saved start position so Begin slides from the same point on every opening.
        all.transform.localPosition = prePos;
        TweenPosition tp = TweenPosition.Begin(all, comeTime, toPos);
        tp.ResetToBeginning();
        tp.animationCurve = curves;
        tp.PlayForward();
            // Both values are zero-based: a hero with RoleID 3 at stored level 2 is drawn as role
            // 2, level 1.
            int roleID = GameRecordUtil.GetInt("RoleID") - 1;
        int level = GameRecordUtil.GetRoleLevel(GameRecordUtil.GetInt("RoleID")) - 1;
        guideObj.SetActive(TmpRecordMgr.Instance.CurrentMission > 3 && !GameRecordUtil.IsHasRoleLevelMoreThan2());
        UpdateChangeData(roleID, level);
        UpdateRolesShow();
        OnLightClose();
        OnLightComin();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Back is blocked after mission 3 while IsHasRoleLevelMoreThan2 returns false, and
            // while a HongBaoDialog is shown.
            if (!GameRecordUtil.IsHasRoleLevelMoreThan2() && TmpRecordMgr.Instance.CurrentMission > 3)
            {
                return;
            }
            if (HongBaoDialog.Instance != null && HongBaoDialog.Instance.gameObject.activeSelf)
            {
                return;
            }
            OnClose();
        }
    }

    void OnLightStay()
    {
        ComeinLight.SetActive(false);
        StayLight.SetActive(true);

    }

    public void OnLightComin()
    {
        StayLight.SetActive(false);
        ComeinLight.SetActive(true);
        // After 0.5 s the entry light is switched off and the stay light comes on.
        Invoke("OnLightStay", 0.5f);
    }

    public void OnLightClose()
    {
        StayLight.SetActive(false);
        ComeinLight.SetActive(false);
    }

    /// <summary>
    /// level is zero-based and roleID is only written to the log; cfg is looked up with level + 1,
    /// the stored level, so stored level 2 reads config 2.
    /// </summary>
    public void UpdateChangeData(int roleID, int level)
    {
        btn1.SetActive(true);
        // The upgrade button is hidden once the stored level reaches the maximum.
        if (level + 1 >= ConfigManager.Instance.RoleMaxLevel)
        {

            btn1.SetActive(false);
        }
        // Plays the upgrade effect only when the same role's level went up since the last refresh;
        // toggling off then on restarts it.
        if (curUseLevel < level && curUseRole == GameRecordUtil.GetInt("RoleID"))
        {
            updateEffect.SetActive(false);
            updateEffect.SetActive(true);
        }
        curUseLevel = level;
        curUseRole = GameRecordUtil.GetInt("RoleID");
        HeroLevelConfig cfg = ConfigManager.Instance.GetHeroLevelConfig(level + 1);
        WDebug.WLog("roleID:::::::"+roleID+"level:::"+level);
        if (cfg != null)
        {
            // Plays a 1.5 s hit effect and a scale pulse on the heart at the current level; the
            // spawned copy is moved to layer 8.
            GameObject hurtEff = (GameObject)Instantiate(hurtEffect, curLevel.lives[level].transform.position, Quaternion.identity);
            DestroyObject(hurtEff, 1.5f);
            TweenScale tweens = curLevel.lives[level].GetComponent<TweenScale>();
            tweens.enabled = true;
            tweens.ResetToBeginning();
            tweens.PlayForward();
            hurtEff.layer = 8;
            // At the maximum, both rows show the same stars and hearts, the remaining-level group
            // is hidden and both price labels are emptied.
            if (level + 1 >= ConfigManager.Instance.RoleMaxLevel)
            {
                Morelevel.transform.parent.gameObject.SetActive(false);
                updateBuyLabel.text = "满级";
                level = ConfigManager.Instance.RoleMaxLevel - 1;
                ComFunction.self.ChangeImgName(curLevel.levels, cfg.level, "xing02", "xing01", true);
                ComFunction.self.ChangeImgName(nextLevel.levels, cfg.level, "xing02", "xing01", true);
                ComFunction.self.ChangeImgName(curLevel.lives, cfg.life, "aixin", "aixin01", false);
                ComFunction.self.ChangeImgName(nextLevel.lives, cfg.life, "aixin", "aixin01", false);
                updateCost.text = "";
                fillCost.text = "";

            }
            else
            {

                updateBuyLabel.text = "升级";
                // Nothing below is redrawn for a hero that is not open, so its rows keep their
                // previous values.
                if (GameRecordUtil.IsRoleOpen(GameRecordUtil.GetInt("RoleID")))
                {

                    if (!Morelevel.transform.parent.gameObject.activeSelf)
                    {
                        Morelevel.transform.parent.gameObject.SetActive(true);
                    }
                    // Remaining upgrades: with RoleMaxLevel 5 and cfg.level 2, the label reads 3.
                    Morelevel.text = "" + (ConfigManager.Instance.RoleMaxLevel - cfg.level);
                    ComFunction.self.ChangeImgName(curLevel.levels, cfg.level, "xing02", "xing01", true);
                    ComFunction.self.ChangeImgName(nextLevel.levels, cfg.level + 1, "xing02", "xing01", true);

                    // Level 1 upgrades cost nothing (see OnUpdate), so the price is hidden. Above
                    // that, the price comes from ChargeID 9 + level - 2, so level 2 uses ID 9 and
                    // level 3 uses ID 10, the same mapping UpgradeRole charges with.
                    if (cfg.level > 1)
                    {
                        updateCost.gameObject.SetActive(true);
                        updateCost.text = ConfigManager.Instance.GetPayConfig((ChargeID)(9 + cfg.level - 2)).rmbcost + "";
                        fillCost.text = ConfigManager.Instance.GetPayConfig(ChargeID.RoleAdd_Max).rmbcost + "";

                        UpdateHintText.text = "Upgrade";
                    }
                    else
                    {
                        updateCost.gameObject.SetActive(false);
                        UpdateHintText.text = "Free";
                        fillCost.text = ConfigManager.Instance.GetPayConfig(ChargeID.RoleAdd_Max).rmbcost + "";

                    }

                    // Hearts for the current level are saved before cfg is replaced by the next
                    // level's config, looked up with level + 2.
                    int life = cfg.life;
                    if (level + 1 < ConfigManager.Instance.RoleMaxLevel)
                    {
                        cfg = ConfigManager.Instance.GetHeroLevelConfig(level + 2);
                    }

                    int nextLife = cfg.life;
                    ComFunction.self.ChangeImgName(curLevel.lives, life, "aixin", "aixin01", false);
                    ComFunction.self.ChangeImgName(nextLevel.lives, nextLife, "aixin", "aixin01", false);
                }
            }


        }

    }


    public void OnClose()
    {
        musicManager.self.onClickBtn();
        // The panel is hidden before any return, so closing always dismisses it, even with no
        // previous window.
        UIManager.instance.HidePanel("RoleupPanel", false);
        if (preWindow == null)
        {
            return;
        }
        // A game-complete screen that is still visible needs nothing reopened.
        if (preWindow.GetComponent<GameCompletePanel>() != null)
        {
            if (preWindow.activeSelf)
            {
                return;
            }
        }
        // Both death panel types lead back to DieOver3Panel; clearing preWindow afterwards stops a
        // later close from reopening it.
        if (preWindow.GetComponent<DieOverPanel>() != null)
        {
            UIManager.instance.ShowPanel("DieOver3Panel",0,true);
        }
        else if (preWindow.GetComponent<DieOverPanel2>() != null)
        {
            if (isFirstUpdate)
            {
                isFirstUpdate = false;
            }
            UIManager.instance.ShowPanel("DieOver3Panel",0,true);
        }
        preWindow = null;
    }

    public void OnUpdate()
    {
        musicManager.self.onClickBtn();

        if (guideObj.activeSelf)
        {
            guideObj.SetActive(false);
            // Ends the guide step and makes the close button pulse between its current scale and
            // 1.2.
            TweenScale tween = TweenScale.Begin(closeObj, 0.3f, new Vector3(1.2f, 1.2f, 1));
            tween.style = UITweener.Style.PingPong;
        }

        int roleID = GameRecordUtil.GetInt("RoleID");
        int level = GameRecordUtil.GetRoleLevel(roleID);
        // Uses the stored one-based level, unlike the zero-based value UpdateChangeData takes.
        if (level >= ConfigManager.Instance.RoleMaxLevel)
        {
            UITipsShow.self.showAlertTip("Max level reached.");
            return;
        }

        // Only the step from level 1 to 2 is free; any higher step is priced by the current level
        // in UpgradeRole.
        if (level == 1)
        {
            WDebug.WLog("免费升级");
            GameRecordUtil.AddRoleLevel(roleID, 1);
            OnPaymentResult();

            isFirstUpdate = true;
            GameObject go = UIManager.instance.GetPanel("Role_Panel");
            if (go != null && go.activeSelf)
            {
                RoleRelatePanel rrp = go.GetComponent<RoleRelatePanel>();
                // Keeps the role panel's display in step when it is active.
                rrp.SendMessage("UpdateAll");
            }
            updateEffect.SetActive(false);
            updateEffect.SetActive(true);
        }
        else
        {
            WDebug.WLog("计费升级");
            UpgradeRole(roleID, level);

        }
    }

    public void OnRoleLeft()
    {
        int roleID = GameRecordUtil.GetInt("RoleID");
        // Wraps downward: with three Roles, RoleID 1 becomes 0 and is reset to 3.
        GameRecordUtil.SetInt("RoleID", roleID - 1);
        if (roleID - 1 <= 0)
        {
            GameRecordUtil.SetInt("RoleID", Roles.Length);
        }
        // Redraws with the zero-based role and level of the newly selected hero.
        UpdateChangeData(GameRecordUtil.GetInt("RoleID") - 1, GameRecordUtil.GetRoleLevel(GameRecordUtil.GetInt("RoleID")) - 1);

            guideObj.SetActive(!GameRecordUtil.IsHasRoleLevelMoreThan2() && TmpRecordMgr.Instance.CurrentMission > 3);


        UpdateRolesShow();
        OnLightComin();
    }
    public void OnRoleRight()
    {
        int roleID = GameRecordUtil.GetInt("RoleID");
        GameRecordUtil.SetInt("RoleID", roleID + 1);
        // Wraps upward: with three Roles, RoleID 3 becomes 4 and is reset to 1.
        if (roleID + 1 > Roles.Length)
        {
            GameRecordUtil.SetInt("RoleID", 1);
        }

        UpdateChangeData(GameRecordUtil.GetInt("RoleID") - 1, GameRecordUtil.GetRoleLevel(GameRecordUtil.GetInt("RoleID")) - 1);

            guideObj.SetActive(!GameRecordUtil.IsHasRoleLevelMoreThan2() && TmpRecordMgr.Instance.CurrentMission > 3);

        UpdateRolesShow();
        OnLightComin();
    }

    public void OnPaymentResult()
    {
        // Re-reads the stored level after a change and redraws with the zero-based value, so
        // stored 3 is drawn as level 2.
        int level = GameRecordUtil.GetRoleLevel(GameRecordUtil.GetInt("RoleID"));
        WDebug.WLog("level:" + level);
        UpdateChangeData(GameRecordUtil.GetInt("RoleID") - 1, level - 1);
    }

    /**
     * 一次性升级
     */
    public void OnUpdateAll()
    {
        musicManager.self.onClickBtn();
        int roleID = GameRecordUtil.GetInt("RoleID");
        int level = GameRecordUtil.GetRoleLevel(roleID);
        if (level >= ConfigManager.Instance.RoleMaxLevel)
        {
            UITipsShow.self.showAlertTip("Max level reached.");
            return;
        }
        // Passes RoleMaxLevel as the level, so the price is read from ChargeID 9 + RoleMaxLevel -
        // 2; with a maximum of 5 that is ID 12.
        UpgradeRole(roleID, ConfigManager.Instance.RoleMaxLevel, true);
    }

    /// <summary>
    /// Charges the PayCost for ChargeID 9 + rolelevel - 2, in the currency given by its payType,
    /// then raises the level by one, or sets it to 5 when isMax is set.
    /// </summary>
    void UpgradeRole(int curRoleID, int rolelevel, bool isMax = false)
    {
        PayCost payCost = ConfigManager.Instance.GetPayConfig((ChargeID)(9 + rolelevel - 2));
        // payType is cast directly to UICurrencyType, so the config has to hold values of that
        // enum.
        if (GameRecordUtil.CostCurrency((UICurrencyType)(payCost.payType), payCost.rmbcost, UICurrencyType.None))
        {
            if (!isMax)
            {
                GameRecordUtil.AddRoleLevel(curRoleID, 1);
            }
            else
            {
                GameRecordUtil.SetRoleLevel(curRoleID, 5);
            }
            OnPaymentResult();
            GameObject go = UIManager.instance.GetPanel("Role_Panel");
            if (go != null && go.activeSelf)
            {
                RoleRelatePanel rrp = go.GetComponent<RoleRelatePanel>();
                rrp.SendMessage("UpdateAll");
            }
            updateEffect.SetActive(false);
            updateEffect.SetActive(true);
            // Refreshes the currency counters after the spend; relies on PublicMenuPanel.self
            // existing.
            PublicMenuPanel.self.UpdateCurrencyCount();
        }
        else
        {
            // On a failed charge a rewarded video is offered: 10 diamonds when payType is 1,
            // otherwise 1000 coins.
            if (payCost.payType == 1)
            {
                UIManager.instance.PlayVideoGetCurrecy(VideoPosition.升级角色货币不足, UICurrencyType.Diamond, 10);
            }
            else
            {
                UIManager.instance.PlayVideoGetCurrecy(VideoPosition.升级角色货币不足, UICurrencyType.Coin, 1000);
            }
        }
    }
}
