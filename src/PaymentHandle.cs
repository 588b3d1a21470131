/*
 * Applies the outcome of a purchase, keyed by ChargeID, to saved game data and open UI panels. On
 * failure, a few purchases reset the role choice, return to the mission panel or cancel a pending
 * purchase, and the rest are ignored. OnPaymentSuccess works in three steps: a first switch writes
 * rewards through GameRecordUtil, DataUtil and the player stats, then the optional caller callback
 * runs, then a second switch refreshes panels. That order lets the callback and the panels read
 * the updated records. Most panel work looks the panel up through UIManager and is skipped unless
 * it exists and is active, so a purchase finished while its panel is closed only changes the
 * records.
 */
using UnityEngine;
using UnityEngine.Events;
using ZPStudio;
public class PaymentHandle
{
    //计费失败
    public static void OnPaymentFailed(ChargeID chargeId)
    {
        WDebug.WLog("chargeId:" + chargeId + " fail!");
        switch (chargeId)
        {
            // Role purchases, including the two role gifts, fall back to role 1 only while the
            // role panel is showing. With the panel closed, nothing is reset.
            case ChargeID.Role_XD_SX:
            case ChargeID.Role_XE_JJ:
            case ChargeID.Role_XD_FBI:
            case ChargeID.Role_GTQ_TZB:
            case ChargeID.Gift_XD_SX:
            case ChargeID.Gift_XE_JJ:
            case ChargeID.Role_GTQ:
		        {
                    GameObject panel = UIManager.instance.GetPanel("Role_Panel");
                    if (panel!=null && panel.activeSelf )
    		        {
                        GameRecordUtil.SetInt("RoleID",1);
                        panel.GetComponent<RoleRelatePanel>().setToXiongda();
    		        }
                    break;
		        }
            case ChargeID.RoleRevive:
                //复活
                {
                    // A failed revive calls Back2MainUI toward Panel_MISSION_New instead of
                    // resurrecting the player.
                    UIManager.instance.Back2MainUI("Panel_MISSION_New", false);
                    break;
                }
            // Failed currency packs change nothing.
            case ChargeID.Diamond_50:
            case ChargeID.Diamond_120:
            case ChargeID.Diamond_200:
            case ChargeID.Diamond_300:
            case ChargeID.Coins_20000:
            case ChargeID.Coins_10000:
                //商店
                {
                    break;
                }
            case ChargeID.AllRoleUnlock:
                {
                    GameObject panel = UIManager.instance.GetPanel("Panel_MISSION_New");
                    if (panel != null && panel.activeSelf)
                    {
                        MissionPanel mp = panel.GetComponent<MissionPanel>();
                        // Cancels the all-roles purchase on the mission panel, only while that
                        // panel is active.
                        mp.RolesBuyCancle();
                    }
                    break;
                }
            default:
                // Any other failed id is ignored.
                break;
        }
    }

    //计费成功
    public static void OnPaymentSuccess(ChargeID chargeId, UnityAction successCallBack = null)
    {
        WDebug.WLog("chargeId:" + chargeId + " Success!");
        WDebug.WLog("successCallBack",(successCallBack == null));
        // First pass: write the rewards to saved data. The only UI touched here is the nut pay
        // panel closed by the bullet purchases.
        switch (chargeId)
        {
            case ChargeID.SuperGift:
                //超级大礼包
                GameRecordUtil.AddCurrency(UICurrencyType.Coin, 1000, UICurrencyType.None);
                GameRecordUtil.AddCurrency(UICurrencyType.Diamond, 10, UICurrencyType.None);
                GameRecordUtil.AddCurrency(UICurrencyType.Nut, 5, UICurrencyType.None);
                GameRecordUtil.SetInt("FirstPayGift", 100);
                break;
            case ChargeID.Coins_20000:
                //20000金币
                GameRecordUtil.AddCurrency(UICurrencyType.Coin, 20000, UICurrencyType.None);
                break;
            case ChargeID.Coins_10000:
                //10000金币
                GameRecordUtil.AddCurrency(UICurrencyType.Coin, 10000, UICurrencyType.None);
                break;
            case ChargeID.Diamond_300:
                //300宝石
                GameRecordUtil.AddCurrency(UICurrencyType.Diamond, 300, UICurrencyType.None);
                break;
            case ChargeID.Diamond_200:
                //200宝石
                GameRecordUtil.AddCurrency(UICurrencyType.Diamond, 200, UICurrencyType.None);
                break;
            case ChargeID.Diamond_120:
                //120宝石
                GameRecordUtil.AddCurrency(UICurrencyType.Diamond, 120, UICurrencyType.None);
                break;
            case ChargeID.Diamond_50:
                //50宝石
                GameRecordUtil.AddCurrency(UICurrencyType.Diamond, 50, UICurrencyType.None);
                break;
            case ChargeID.LevelUnLock:
                //解锁
                //由unlockpanel统一存储
                break;
            // Revive grants nothing here. The resurrection happens in the second switch.
            case ChargeID.RoleRevive:
                {
                    //复活
                    break;
                }
            case ChargeID.Role_GTQ:
                {
                    // Each role purchase sets one fixed role id to level 2: id 2 here, then 4, 8,
                    // 6 and 5 for the cases below.
                    GameRecordUtil.SetRoleLevel(2, 2);
                    break;
                }
            case ChargeID.Role_XD_SX:
                {//解锁熊大
                    GameRecordUtil.SetRoleLevel(4, 2);
                    break;
                }
            case ChargeID.Role_XE_JJ:
                {//解锁熊二
                    GameRecordUtil.SetRoleLevel(8, 2);
                    break;
                }
            case ChargeID.Role_XD_FBI:
                {
                    GameRecordUtil.SetRoleLevel(6, 2);
                    break;
                }
            case ChargeID.Role_GTQ_TZB:
                {
                    GameRecordUtil.SetRoleLevel(5, 2);
                    break;
                }
            // Single-level upgrades write nothing here. For them, only the panel refresh in the
            // second switch runs.
            case ChargeID.RoleAdd2_3:
            case ChargeID.RoleAdd3_4:
            case ChargeID.RoleAdd4_5:
                {
                    //下一级
                    break;
                }
            case ChargeID.RoleAdd_Max:
                {//满级
                    // Raises the currently selected role straight to ConfigManager's maximum. The
                    // second switch writes the same value again before refreshing.
                    GameRecordUtil.SetRoleLevel(GameRecordUtil.GetInt("RoleID"), ConfigManager.Instance.RoleMaxLevel);
                    break;
                }
            case ChargeID.Gift_XD_SX:
                {//解锁熊大
                    // The role gifts set their role to the maximum level instead of 2, and they
                    // also mark DoubleRewardGot.
                    GameRecordUtil.SetRoleLevel(4, ConfigManager.Instance.RoleMaxLevel);
                    DataUtil.SetBool("DoubleRewardGot",true);
                    break;
                }
            case ChargeID.Gift_XE_JJ:
                {//解锁熊二
                    GameRecordUtil.SetRoleLevel(8, ConfigManager.Instance.RoleMaxLevel);
                    DataUtil.SetBool("DoubleRewardGot",true);
                    break;
                }
            case ChargeID.AllRoleUnlock:
                {//全部解锁
                    // Role ids start at 1, so with a RoleCount of 8 the loop sets roles 1 through
                    // 8 to level 2. RoleGift is then set to 1.
                    for (int i = 0; i < ConfigManager.Instance.RoleCount; i++)
                    {
                        GameRecordUtil.SetRoleLevel(i + 1, 2);
                    }
                    GameRecordUtil.SetInt("RoleGift", 1);
                    break;
                }
            // Pet purchases, including Gift_Pet, grant nothing in this method.
            case ChargeID.Pet_EMO:
                {
                    break;
                }
            case ChargeID.Pet_Mao:
                {
                    break;
                }
            case ChargeID.Pet_ShiZi:
                {
                    break;
                }
            case ChargeID.Pet_TuZi:
                {
                    break;
                }
            case ChargeID.Pet_XiongMao:
                {
                    break;
                }
            case ChargeID.Pet_Zhu:
                {
                    break;
                }
            case ChargeID.Gift_Pet:
                {
                    break;
                }
            // Both bullet purchases refill NutCount to NutLimit() rather than adding a fixed
            // amount, then close the nut pay panel.
            case ChargeID.FirstBulletGift:
            {
                //前1次
                TSingleton<TmpRecordMgr>.Instance.playerStat.NutCount = TSingleton<TmpRecordMgr>.Instance.playerStat.NutLimit();
                // Only the first bullet purchase sets this key. Readers must use the same spelling
                // as written here.
                DataUtil.SetBool("FristBuybullet",true);
                NutPayPanel.self.close();
                break;
            }
            case ChargeID.BulletGift:
            {
                //后若干次
                TSingleton<TmpRecordMgr>.Instance.playerStat.NutCount = TSingleton<TmpRecordMgr>.Instance.playerStat.NutLimit();
                NutPayPanel.self.close();
                break;
            }
            default:
                break;
        }


        // The caller's callback runs after the rewards are saved and before panels refresh, so it
        // sees the new balances while the UI may still show the old ones.
        if(successCallBack!=null)
        {
            WDebug.WLog("计费成功回调");
            successCallBack();
        }


        // Second pass: refresh whichever panels are open for this purchase, and complete any step
        // that depends on them.
        switch (chargeId)
        {
            case ChargeID.SuperGift:
                {
                    SuperGiftPanel.self.PaySuccess();
                    break;
                }
            case ChargeID.Coins_20000:
                {
                    GameObject panel = UIManager.instance.GetPanel("PublicMenuPanel");
                    if (panel != null&& panel.activeSelf)
                    {
                        PublicMenuPanel pmp = panel.GetComponent<PublicMenuPanel>();
                        pmp.UpdateCurrencyCount();
                    }
                    break;
                }
            case ChargeID.Coins_10000:
                {
                    GameObject publicpanel = UIManager.instance.GetPanel("PublicMenuPanel");
                    if (publicpanel != null && publicpanel.activeSelf)
                    {
                        PublicMenuPanel pmp = publicpanel.GetComponent<PublicMenuPanel>();
                        // When RoleRelatePanel.self.winNeedCost is set, this coin pack also pays
                        // for a role upgrade. The flag is cleared first so this runs once. Then
                        // buycost coins are deducted, the current role gains 2 levels, the panel
                        // is told and the spend is logged. This happens only while PublicMenuPanel
                        // is active.
                        if (RoleRelatePanel.self.winNeedCost)
                        {
                            int roleid = GameRecordUtil.GetInt("RoleID");
                            RoleRelatePanel.self.winNeedCost = false;
                            GameRecordUtil.CostCurrency(UICurrencyType.Coin, RoleRelatePanel.self.buycost, UICurrencyType.None);
                            GameRecordUtil.AddRoleLevel(roleid, 2);
                            RoleRelatePanel.self.OnPaymentResult();
                            TSingleton<LogSender>.Instance.sendCurrencyCostLog(UICurrencyType.Coin, RoleRelatePanel.self.buycost, TSingleton<ItemManager>.Instance.RoleId2ItemId(roleid));
                        }
                        pmp.UpdateCurrencyCount();
                    }
                    break;
                }
            case ChargeID.Diamond_300:
                {
                    GameObject panel = UIManager.instance.GetPanel("PublicMenuPanel");
                    if (panel != null&& panel.activeSelf)
                    {
                        PublicMenuPanel pmp = panel.GetComponent<PublicMenuPanel>();
                        pmp.UpdateCurrencyCount();
                    }
                    break;
                }
            case ChargeID.Diamond_200:
                {
                    GameObject publicpanel = UIManager.instance.GetPanel("PublicMenuPanel");
                    if (publicpanel != null && publicpanel.activeSelf)
                    {
                        PublicMenuPanel pmp = publicpanel.GetComponent<PublicMenuPanel>();
                        // Same upgrade path as the coin pack, but paid in diamonds and adding 1
                        // level. Diamond_120 repeats it, while Diamond_300 and Diamond_50 only
                        // refresh the counts.
                        if (RoleRelatePanel.self.winNeedCost)
                        {
                            int roleid = GameRecordUtil.GetInt("RoleID");
                            RoleRelatePanel.self.winNeedCost = false;
                            GameRecordUtil.CostCurrency(UICurrencyType.Diamond, RoleRelatePanel.self.buycost, UICurrencyType.None);
                            GameRecordUtil.AddRoleLevel(roleid, 1);
                            RoleRelatePanel.self.OnPaymentResult();
                            TSingleton<LogSender>.Instance.sendCurrencyCostLog(UICurrencyType.Diamond, RoleRelatePanel.self.buycost, TSingleton<ItemManager>.Instance.RoleId2ItemId(roleid));
                        }
                        pmp.UpdateCurrencyCount();
                    }
                    break;
                }
            case ChargeID.Diamond_120:
                {
                    GameObject publicpanel = UIManager.instance.GetPanel("PublicMenuPanel");
                    if (publicpanel != null && publicpanel.activeSelf)
                    {
                        PublicMenuPanel pmp = publicpanel.GetComponent<PublicMenuPanel>();
                        if (RoleRelatePanel.self.winNeedCost)
                        {
                            int roleid = GameRecordUtil.GetInt("RoleID");
                            RoleRelatePanel.self.winNeedCost = false;
                            GameRecordUtil.CostCurrency(UICurrencyType.Diamond, RoleRelatePanel.self.buycost, UICurrencyType.None);
                            GameRecordUtil.AddRoleLevel(roleid, 1);
                            RoleRelatePanel.self.OnPaymentResult();
                            TSingleton<LogSender>.Instance.sendCurrencyCostLog(UICurrencyType.Diamond, RoleRelatePanel.self.buycost, TSingleton<ItemManager>.Instance.RoleId2ItemId(roleid));
                        }
                        pmp.UpdateCurrencyCount();
                    }
                    break;
                }
            case ChargeID.Diamond_50:
                {
                    GameObject panel = UIManager.instance.GetPanel("PublicMenuPanel");
                    if (panel != null&& panel.activeSelf)
                    {
                        PublicMenuPanel pmp = panel.GetComponent<PublicMenuPanel>();
                        pmp.UpdateCurrencyCount();
                    }
                    break;
                }
            case ChargeID.LevelUnLock:
                {
                    //关卡解锁
                    UnlockPanel.self.payCallBack(false);
                    break;
                }
            case ChargeID.RoleRevive:
                {
                    //复活
                    UIManager.instance.HidePanel("DieOverPanel", false);
                    // The die panel is hidden before the player resurrects.
                    PlayerControl.self.Resurrect();
                    break;
                }
            case ChargeID.Role_XD_SX:
            case ChargeID.Role_XE_JJ:
            case ChargeID.Role_XD_FBI:
            case ChargeID.Role_GTQ_TZB:
            case ChargeID.Role_GTQ:
                {
                    GameObject panel = UIManager.instance.GetPanel("Role_Panel");
                    if (panel != null && panel.activeSelf)
                    {
                        RoleRelatePanel rrp = panel.GetComponent<RoleRelatePanel>();
                        rrp.OnPaymentResult();
                        // After OnPaymentResult, SendMessage invokes UpdateAll on any component of
                        // the role panel's GameObject that defines it.
                        rrp.SendMessage("UpdateAll");
                    }
                    break;
                }
            case ChargeID.RoleAdd2_3:
            case ChargeID.RoleAdd3_4:
            case ChargeID.RoleAdd4_5:
            case ChargeID.RoleAdd_Max:
            case ChargeID.Gift_XD_SX:
            case ChargeID.Gift_XE_JJ:
                {
                    // RoleAdd_Max writes the maximum level again here, so the panels below read
                    // it.
                    if (chargeId.Equals(ChargeID.RoleAdd_Max))
                    {
                        GameRecordUtil.SetRoleLevel(GameRecordUtil.GetInt("RoleID"), ConfigManager.Instance.RoleMaxLevel);
                    }
                    GameObject panel = UIManager.instance.GetPanel("Role_Panel");
                    if (panel != null && panel.activeSelf)
                    {
                        RoleRelatePanel rrp = panel.GetComponent<RoleRelatePanel>();
                        rrp.SendMessage("UpdateAll");
                    }
                    //发送消息
                    panel = UIManager.instance.GetPanel("RoleupPanel");
                    if (panel != null && panel.activeSelf)
                    {
                        DieUpdatePanel die = panel.GetComponent<DieUpdatePanel>();
                        // Passes the current role and its saved level minus one, for example 4
                        // when the saved level is 5.
                        die.UpdateChangeData(GameRecordUtil.GetInt("RoleID"),GameRecordUtil.GetRoleLevel(GameRecordUtil.GetInt("RoleID"))-1);
                    }
                    // The panel is looked up again and, if still active, finalized after the data
                    // update.
                    panel = UIManager.instance.GetPanel("RoleupPanel");
                    if (panel != null && panel.activeSelf)
                    {
                        DieUpdatePanel die = panel.GetComponent<DieUpdatePanel>();
                        die.Finalize();
                    }
                    break;
                }
            case ChargeID.AllRoleUnlock:
                {
                    GameObject panel = UIManager.instance.GetPanel("Role_Panel");
                    if (panel != null && panel.activeSelf)
                    {
                        RoleRelatePanel rrp = panel.GetComponent<RoleRelatePanel>();
                        // With the role panel open it calls RoleTo, and the mission panel is then
                        // told the all-roles purchase finished.
                        rrp.RoleTo();
                    }
                    //道具购买界面回调
                    panel = UIManager.instance.GetPanel("Panel_MISSION_New");
                    if (panel != null && panel.activeSelf)
                    {
                        MissionPanel mp = panel.GetComponent<MissionPanel>();
                        mp.AllRolesBuyCallback();
                    }
                        
                    break;
                }
            case ChargeID.Gift_Pet:
                {
                    break;
                }
            default:
                break;
        }
    }
}
