/*
 * Shows the revive offer after the player dies. A circular countdown moves on to DieOver3Panel
 * when time runs out or Escape is pressed. OnEnable sets the price: while IsFreeRelive is not 1
 * the revive is free, and later ones cost coins from deadCostNum by the run's ReliveCount, or 10
 * diamonds when coins fall short. OnContinue spends in that order and resurrects the player, or
 * plays a rewarded video that grants 10 diamonds when both currencies are short. The upgrade
 * button leaves for RoleupPanel and records this panel as its previous window.
 */
using UnityEngine;

public class DieOverPanel : MonoBehaviour
{
    public GameObject CirclePointer;

    public UISprite Circlebg;

    public float CountDown = 60;

    private float showTime;

    public GameObject Shadow;
    public GameObject Free;
    public GameObject Diam;
    public UILabel DiamCount;
    public UISprite DiamPic;
    public UILabel updatelab;

    public int FreeCount = 3;
    int deadCostCoin;
    private bool IsPaySuccess;
    private static UnityEngine.Events.UnityAction m_paySuccFun;
    private static UnityEngine.Events.UnityAction m_updateStrong;

    /// <summary>
    /// Coin cost by ReliveCount: 0 gives 500, 1 gives 1000, and 2 or more give 2000. Counts past
    /// the end clamp to the last entry, so 7 uses index 5.
    /// </summary>
    int[] deadCostNum = new int[] { 500,1000, 2000, 2000, 2000,2000 };
    void Start()
    {
        
    }

    void OnEnable()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            CountDown = 10;
        }
        if (GuideControl.self != null)
        {
            if (GuideControl.self.isInDemo)
            {
                GuideControl.Leave();
            }
        }
        if (GameRecordUtil.GetRoleLevel(GameRecordUtil.GetInt("RoleID")) >= ConfigManager.Instance.RoleMaxLevel)
        {//满级
            updatelab.text = "Full level";
        }
        else
        {
            updatelab.text = "Upgrade";
        }
        // Time.timeSinceLevelLoad is scaled time, so the countdown pauses while Time.timeScale is
        // 0.
        showTime = Time.timeSinceLevelLoad;
        CirclePointer.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

        Circlebg.fillAmount = 1;

        Shadow.SetActive(true);
        Diam.SetActive(true);
        if (PlayerPrefs.GetInt("IsFreeRelive") != 1)
        {
            WDebug.WLog("免费复活");
            DiamCount.text = "Free";
            DiamPic.gameObject.SetActive(false);
        }
        else
        {
            WDebug.WLog("非免费复活");
            DiamPic.gameObject.SetActive(true);
            int index = ZPStudio.TSingleton<TmpRecordMgr>.Instance.ReliveCount;
            if ((index+1) > deadCostNum.Length)
            {
                index = deadCostNum.Length - 1;
            }
            deadCostCoin = deadCostNum[index];
            DiamCount.text = ""+deadCostCoin;
            // Only the label switches to 10 diamonds here. OnContinue tries coins first again, so
            // if the coin balance rises before the tap, coins are still spent.
            if (GameRecordUtil.GetCurrency(UICurrencyType.Coin) < deadCostCoin)
            {
                DiamCount.text = "" + 10;
                DiamPic.spriteName = "zuanshi";
            }
            else
            {
                DiamPic.spriteName = "jinbi";
            }
            Free.SetActive(false);
        }
    }

    void Update()
    {
        // With CountDown 60, after 15 seconds the ratio is 0.25, the pointer sits at -90 degrees
        // and the ring is three quarters full.
        float spendTime = Time.timeSinceLevelLoad - showTime;
        if (spendTime > CountDown)
        {
            spendTime = CountDown;
            // Timing out counts as declining the revive.
            OnClose();
        }
        else
        {
            CirclePointer.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, -(360 * (spendTime / CountDown))));

            Circlebg.fillAmount = 1 - (spendTime / CountDown);
        }
        // Checked every frame; a raised IsPaySuccess resurrects the player once and then clears
        // the flag.
        UpdateUIByPaySucc();

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (HongBaoDialog.Instance != null && HongBaoDialog.Instance.gameObject.activeSelf)
            {
                return;
            }
            OnClose();
        }
    }
    public void OnContinue()
    {
        musicManager.self.onClickBtn();
        // The free-revive flag is stored in PlayerPrefs, so it lasts across runs and app restarts.
        if (PlayerPrefs.GetInt("IsFreeRelive") != 1)//免费复活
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
            //先金币后钻石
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
                // The game is frozen while the video plays, and both callbacks restore timeScale.
                // The reward only adds diamonds, so the player must tap Continue again to revive.
                Time.timeScale = 0;
                VideoPlayManager.PlayVideo(VideoPosition.死亡复活界面,
                () =>
                {
                    Time.timeScale = 1;
                    GameRecordUtil.AddCurrency(UICurrencyType.Diamond, 10, UICurrencyType.None);
                    UITipsShow.self.showAlertTip("Receive " + 10 + " diamonds from watching ads");
                },
                () =>
                {
                    Time.timeScale = 1;
                    UITipsShow.self.showAlertTip("Can't watch the video, please try later.");
                });
            }
        }
    }

    private void UpdateUIByPaySucc()
    {
        if (!IsPaySuccess)
        {
            return;
        }
        IsPaySuccess = false;
        gameObject.SetActive(false);
        PlayerControl.self.Resurrect();
        PlayPanel.self.UpdateUI();
    }

    public void OnUpdate()
    {
        UpdateOrStrong();
    }

    public void UpdateOrStrong()
    {
        // The branch is chosen by the label text OnEnable wrote, so that text must stay "Upgrade"
        // for roles below the maximum level.
        if (updatelab.text.Contains("Upgrade"))
        {
            GameObject go = UIManager.instance.ShowPanel("RoleupPanel", 600, true);
            go.GetComponent<DieUpdatePanel>().preWindow = this.gameObject;
            this.gameObject.SetActive(false);
        }
        else
        {
            UITipsShow.self.showAlertTip("Max level reached.");
        }
    }

    public void OnClose()
    {
        musicManager.self.onClickBtn();
        UIManager.instance.HidePanel("DieOverPanel", false);
        UIManager.instance.ShowPanel("DieOver3Panel", 0, true);
        // Resets timeScale, which OnContinue sets to 0 while a video plays.
        Time.timeScale = 1;
    }
}
