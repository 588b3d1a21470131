/*
 * Death screen that offers to revive the hero, to open the upgrade panel or to leave for the main
 * menu. Each time it is enabled it refreshes the revive price and the upgrade label. It then
 * replays a slide-in tween from values captured once in Awake and shows the animation for the
 * current hero group. The first revive is free, tracked by the IsFreeRelive preference; later
 * revives cost coins from a per-revive price table, then 10 diamonds, then a rewarded video is
 * offered. UpdateOrStrong hands this object to DieUpdatePanel as preWindow, so closing the upgrade
 * panel leads back to a death screen.
 */
using System;
using UnityEngine;
using ZPStudio;

public class DieOverPanel2 : MonoBehaviour
{
    public float comeTime = 1;

    private GameObject all;
    private AnimationCurve curves;
    private Vector3 prePos;
    private Vector3 toPos;
    public UILabel reSurver;
    public UISprite relivePic;
    public GameObject guideObj;
    public GameObject updateTip;
    public GameObject RelifeTip;
    public UILabel updateLab;
    public GameObject SuperGift;
    public GameObject[] RolesAnim;
    bool IsPaySuccess;
    int deadCostCoin;
    /// <summary>
    /// Coin price per revive, indexed by TmpRecordMgr.Instance.ReliveCount; counts past the end
    /// reuse the last entry.
    /// </summary>
    private int[] deadCostNum = new int[]{500,1000,2000,2000,2000,2000};
    void Awake()
    {
        // TweenPosition.Begin in OnEnable sets the tween's endpoints from the current position, so
        // the original curve and endpoints are copied here and the start position is restored
        // before each slide.
        all = transform.FindChild("all").gameObject;
        TweenPosition tween = all.GetComponent<TweenPosition>();
        curves = tween.animationCurve;
        prePos = tween.from;
        toPos = tween.to;
    }

    void Start()
    {
    }

    void OnEnable()
    {
        // The label text chosen here also decides what UpdateOrStrong does, since it checks the
        // text for "Upgrade".
        if (GameRecordUtil.GetRoleLevel(GameRecordUtil.GetInt("RoleID")) >= ConfigManager.Instance.RoleMaxLevel)
        {
            updateLab.text = "Full level";
        }
        else
        {
            updateLab.text = "Upgrade";
            if (!updateTip.activeSelf)
            {
                updateTip.SetActive(true);
            }
        }
        // A stored value other than 1 means the free revive is still unused; OnRePlay sets it to 1
        // once it is spent.
        if (PlayerPrefs.GetInt("IsFreeRelive") != 1)
        {

            relivePic.gameObject.SetActive(false);
            reSurver.text = "Free";
        }
        else
        {
            relivePic.gameObject.SetActive(true);
            int index = TmpRecordMgr.Instance.ReliveCount;
            // Clamps to the last price: ReliveCount 0 gives 500, 1 gives 1000, and 6 or more gives
            // index 5, which is 2000.
            if (index + 1 > deadCostNum.Length) index = deadCostNum.Length - 1;
            deadCostCoin = deadCostNum[index];
            reSurver.text = "x" + deadCostCoin;
            // When coins fall short, the button shows the 10-diamond price instead, matching the
            // fallback order in OnRePlay.
            if (GameRecordUtil.GetCurrency(UICurrencyType.Coin) < deadCostCoin)
            {
                reSurver.text = "x10"; 
                relivePic.spriteName = "zuanshi";
            }else
                relivePic.spriteName = "jinbi";
            WDebug.WLog("costCOin2" + deadCostCoin);
        }
        // Resetting to the stored start before Begin makes every opening slide from the same
        // place.
        all.transform.localPosition = prePos;
        TweenPosition tp = TweenPosition.Begin(all, comeTime, toPos);
        tp.ResetToBeginning();
        tp.animationCurve = curves;
        tp.PlayForward();
        int roleID = GameRecordUtil.GetInt("RoleID");
        HeroKind roleKind = (HeroKind)roleID;
        // Maps hero kinds onto the three entries of RolesAnim; any other kind keeps its raw role
        // ID as the index.
        if (roleKind == HeroKind.XiongDa || roleKind == HeroKind.XD_FBI || roleKind == HeroKind.XD_SX)
        {
            roleID = 0;
        }
        else if (roleKind == HeroKind.GTQ_TZB || roleKind == HeroKind.GuangTou)
        {
            roleID = 1;
        }
        else if (roleKind == HeroKind.XiongEr || roleKind == HeroKind.XE_JC || roleKind == HeroKind.XE_JJ)
        {
            roleID = 2;
        }
        // Enables only the animation at the chosen index and hides the rest; an index outside the
        // array hides all of them.
        for (int i = 0; i < RolesAnim.Length; i++)
        {
            if (i == roleID)
            {
                if (!RolesAnim[i].activeSelf)
                {
                    RolesAnim[i].SetActive(true);
                }
            }
            else
            {
                if (RolesAnim[i].activeSelf) RolesAnim[i].SetActive(false);
            }
        }
        LevelData data = ConfigManager.Instance.GetLevelConfig(TmpRecordMgr.Instance.CurrentMission);

        // The guide hand shows only after mission 3, and only while
        // GameRecordUtil.IsHasRoleLevelMoreThan2 returns false.
        guideObj.SetActive(TmpRecordMgr.Instance.CurrentMission > 3 && !GameRecordUtil.IsHasRoleLevelMoreThan2());
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Back is ignored while IsHasRoleLevelMoreThan2 returns false, while the revive tip is
            // open, or while a HongBaoDialog is visible.
            if (!GameRecordUtil.IsHasRoleLevelMoreThan2() || RelifeTip.activeSelf)
            {
                return;
            }
            if (HongBaoDialog.Instance != null && HongBaoDialog.Instance.gameObject.activeSelf)
            {
                return;
            }
            OnClose();
        }
        // Polled every frame so that a flagged payment success revives the hero once; the flag is
        // cleared before acting.
        UpdateUIByPaySucc();
    }

    /**
     * 复活
     */
    public void OnRePlay()
    {
        musicManager.self.onClickBtn();
        // The panel hides before Resurrect and the UI refresh, so the play screen returns with the
        // revived hero.
        if (PlayerPrefs.GetInt("IsFreeRelive") != 1)
        {
            WDebug.WLog("免费复活不消耗");
            gameObject.SetActive(false);
            PlayerControl.self.Resurrect();
            PlayPanel.self.UpdateUI();
            PlayerPrefs.SetInt("IsFreeRelive", 1);            
        }
        else
        {
            WDebug.WLog("非免费复活消耗");
            // Tries coins at deadCostCoin first, then a flat 10 diamonds; if both fail, nothing is
            // revived here and a rewarded video for 10 diamonds is offered instead.
            if (GameRecordUtil.CostCurrency(UICurrencyType.Coin, deadCostCoin, UICurrencyType.DeadRelive))
            {
                gameObject.SetActive(false);
                PlayerControl.self.Resurrect();
                PlayPanel.self.UpdateUI();
            }
            else if (GameRecordUtil.CostCurrency(UICurrencyType.Diamond, 10, UICurrencyType.DeadRelive))
            {
                gameObject.SetActive(false);
                PlayerControl.self.Resurrect();
                PlayPanel.self.UpdateUI();
            }
            else
            {
                UIManager.instance.PlayVideoGetCurrecy(VideoPosition.死亡复活界面, UICurrencyType.Diamond, 10);
            }        
        }
        // Runs on every path, including the video fallback.
        RelifeTip.SetActive(false);
    }

    void UpdateUIByPaySucc()
    {
        if (!IsPaySuccess)
            return;
        IsPaySuccess = false;
        gameObject.SetActive(false);
        PlayerControl.self.Resurrect();
        PlayPanel.self.UpdateUI();
    }
    /**
     * 变强
     */
    public void GoStrong()
    {
        guideObj.SetActive(false);
        UpdateOrStrong();
    }

    public void UpdateOrStrong()
    {
        // Keys off the label set in OnEnable: "Upgrade" opens RoleupPanel and hides this panel,
        // while "Full level" only shows a tip.
        if (updateLab.text.Contains("Upgrade"))
        {
            GameObject roleUpWin = UIManager.instance.ShowPanel("RoleupPanel", 600, true);
            // Passing this object lets DieUpdatePanel.OnClose return to the death screen
            // afterwards.
            roleUpWin.GetComponent<DieUpdatePanel>().preWindow = gameObject;
            gameObject.SetActive(false);
        }
        else
        {
            UITipsShow.self.showAlertTip("Max level reached.");
        }
    }

    /**
     * 继续游戏
     */
    public void OnContinue()
    {
        musicManager.self.onClickBtn();
        // DeadContinue 0 routes to a real-money RoleRevive purchase; otherwise the revive costs
        // GameDefine.DeadCost diamonds.
        if (GameDefine.DeadContinue == 0)
        {
            // On a paid answer this panel closes and the play UI is refreshed; PaymentHandle raises
            // the hero.
            PaymentManager.Instance.StartPayment(ChargeID.RoleRevive, null, null, () => { gameObject.SetActive(false); PlayPanel.self.UpdateUI(); });
        }
        else if (GameRecordUtil.CostCurrency(UICurrencyType.Diamond, GameDefine.DeadCost, UICurrencyType.DeadRelive))
        {
            gameObject.SetActive(false);
            PlayerControl.self.Resurrect();
            PlayPanel.self.UpdateUI();
        }
        else
        {
            int currentDiamond = GameRecordUtil.GetCurrency(UICurrencyType.Diamond);
            // Picks the diamond pack by whether 120 more would cover the cost. With DeadCost 150,
            // holding 20 gives 140 and buys the 200 pack; holding 40 gives 160 and buys the 120
            // pack. No revive happens on this path.
            if (currentDiamond + 120 < GameDefine.DeadCost)
            {
                PaymentManager.Instance.StartPayment(ChargeID.Diamond_200, null, null, null);
            }
            else
            {
                PaymentManager.Instance.StartPayment(ChargeID.Diamond_120, null, null, null);
            }
        }
    }

    /**
     * 关闭
     */
    public void OnClose()
    {
        ExecuteClose();
    }
    /**
  * 统一关闭
  */
    public void ExecuteClose()
    { 
        musicManager.self.onClickBtn();
        // Returns to the main UI through two Back2MainUI calls with different panel names, then
        // sends a death log with argument 0.
        UIManager.instance.Back2MainUI("PublicMenuPanel", false);
        UIManager.instance.Back2MainUI("Role_Panel", false);
        LogSender.Instance.sendDieLog(0);
    }
}
