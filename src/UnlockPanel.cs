/*
 * Offers level unlocking. Show fills in the star requirement for one mission and opens the panel.
 * Unlock opens that mission after a rewarded video, and UnlockAll spends diamonds to open every
 * level. Both paths finish by raising unlockEvent and hiding the panel. The static self is set in
 * Awake as the shared reference to the panel.
 */
using UnityEngine;
using ZPStudio;

public class UnlockPanel : MonoBehaviour
{
    public static UnlockPanel self;

    public event System.Action unlockEvent;

    public GameObject panel;
    public UILabel starRequestLabel;

    /// <summary>
    /// Set by Show, and read later by Unlock's video callback and by payCallBack(false).
    /// </summary>
    private int unlockMissionIndex;

    public GameObject Diam;
    public UILabel rmbCost;
    public UILabel rmbCostDes;

    public GameObject DiamAll;
    public UILabel rmbCostAll;

    public int singleUnlockCost = 10;
    public int AllUnlockCost = 280;

    void Awake()
    {
        self = this;
    }

    // Use this for initialization
    void Start()
    {
        rmbCostAll.gameObject.SetActive(false);
        DiamAll.SetActive(true);
        DiamAll.GetComponentInChildren<UILabel>().text = AllUnlockCost + "";
    }

    void OnEnable()
    {

    }

    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (HongBaoDialog.Instance != null && HongBaoDialog.Instance.gameObject.activeSelf)
            {
                return;
            }
            Dismiss();
            return;
        }
    }

    public void Show(int missionIndex)
    {
        LevelData data = ConfigManager.Instance.GetLevelConfig(missionIndex);
        int star = data.unlockStar;
        unlockMissionIndex = missionIndex;
        starRequestLabel.text = "" + star;
        panel.SetActive(true);
    }

    public void Dismiss()
    {
        musicManager.self.onClickBtn();
        panel.SetActive(false);
    }

    public void Unlock()
    {
        musicManager.self.onClickBtn();
        ZPStudio.TSingleton<LogSender>.Instance.sendPageLog(2, "关卡选择", "解锁关卡", "备注");
        // Unlocking happens only in the success callback, which also raises unlockEvent and closes
        // the panel.
        VideoPlayManager.PlayVideo(VideoPosition.解锁单关,
            () =>
            {
                GameRecordUtil.SetMissionOpen(unlockMissionIndex);
                if (unlockEvent != null) { unlockEvent(); }
                UITipsShow.self.showAlertTip("Unlock level successfully.");
                panel.SetActive(false);
            },
            null);
    }

    public void UnlockAll()
    {
        if (GameRecordUtil.CostCurrency(UICurrencyType.Diamond, AllUnlockCost, UICurrencyType.UnlockAll))
        {
            payCallBack(true);
            ZPStudio.TSingleton<LogSender>.Instance.sendPageLog(2, "关卡选择", "解锁全部关卡", "备注");
            UITipsShow.self.showAlertTip("All level unlocked !");
        }
        else
        {
            // When diamonds fall short, the player is offered a video for 10 diamonds instead.
            UIManager.instance.PlayVideoGetCurrecy(VideoPosition.解锁全关货币不足, UICurrencyType.Diamond, 10);
        }

    }

    void successCallBack()
    {
        payCallBack(true);
        ZPStudio.TSingleton<LogSender>.Instance.sendPageLog(2, "关卡选择", "解锁全部关卡", "备注");
        UITipsShow.self.showAlertTip("All level unlocked !");
    }

    public void payCallBack(bool isAll = false)
    {
        if (isAll)
        {
            int levelSize = ConfigManager.Instance.LevelSize;
            // Missions are numbered 1 to LevelSize while LevelList is zero-based, hence i - 1. The
            // length check skips entries the list does not have, and only missions not yet open
            // are changed or refreshed.
            for (int i = 1; i <= levelSize; i++)
            {
                if (!GameRecordUtil.IsMissionOpen(i))
                {
                    GameRecordUtil.SetMissionOpen(i);
                    if (MissionPanel.self.LevelList.Length >= i && MissionPanel.self.LevelList[i - 1] != null)
                    {
                        MissionPanel.self.LevelList[i - 1].UpdateUI();
                    }
                }
            }
        }
        else
        {
            GameRecordUtil.SetMissionOpen(unlockMissionIndex);
        }
        if (unlockEvent != null) { unlockEvent(); }
        panel.SetActive(false);
    }
}
