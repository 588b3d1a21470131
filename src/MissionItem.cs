/*
 * Each instance drives one level button on the mission-select screen. Awake adds the button to a
 * shared static list, and MissionItemCreator uses that list's size to give each button its
 * missionIndex. Start and OnEnable fill in the reward, star and lock visuals from GameRecordUtil
 * progress, using the unlock rule in IsUnlock. A click either opens the unlock panel, which calls
 * UpdateUI once it succeeds, or resets the temporary mission record and loads the level's scene
 * asynchronously behind the loading panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionItem : MonoBehaviour
{
    #region 变量
    /// <summary>
    /// Shared by every button. When a prefab is created active, its Awake runs inside Instantiate,
    /// so the count already includes the new item. For example, with an empty list the first button
    /// created gets missionIndex 1.
    /// </summary>
    public static          List<GameObject>     missionItem    = new List<GameObject>();
    private                UILabel              missionLabel;
    public                 GameObject           star;
    public                 UISprite             levelBg;
    public                 GameObject[]         Roles;
    public                 GameObject           PlayEffect;
    /// <summary>
    /// Stays -1 until a creator assigns it, and it must be set before Start, which reads the level
    /// config with it.
    /// </summary>
    public                 int                  missionIndex   = -1;               // 副本的ID,是传入方法回调
    private static         GameObject           MaxLevel;
    private                Transform            lockItemTrans;
    private                UILabel              DiamCount;
    #endregion
    public UILabel littleLevelName;

    private MissionStar starObj;
    void Awake()
    {
        // The item registers itself here, so the list's Count doubles as the next id that
        // MissionItemCreator hands out.
        missionItem.Add(this.gameObject);
        missionLabel = GetComponentInChildren<UILabel>();
        lockItemTrans = transform.FindChild("lock");
        // Passing true also searches inactive children, so the reward label is found even when its
        // parent is hidden.
        DiamCount = transform.FindChild("diam").GetComponentsInChildren<UILabel>(true)[0];
        // The star is switched on once so that its components run their first activation, and then
        // hidden until UpdateUI decides whether it should show.
        star.SetActive(true);
        starObj = star.GetComponent<MissionStar>();
        star.SetActive(false);
       
    }
    void Start()
    {

        // Builds the reward text, for example a config reward of 20 shows "x20". The diamond
        // object stays hidden until the level is unlocked.
        DiamCount.text = "x" + ConfigManager.Instance.GetLevelConfig(missionIndex).reward.ToString();
        starObj.levelID = this.missionIndex;
        UpdateUI();
    }
    void OnEnable()
    {
        // The first time the star rule is met while the star is still hidden, the level is
        // recorded as open, so IsUnlock keeps returning true through IsMissionOpen.
        if (IsUnlock() && !star.activeSelf)
        {
            GameRecordUtil.SetMissionOpen(missionIndex); // 关卡解锁
            if (star != null)
            {
                star.SetActive(true);
            }
            lockItemTrans.gameObject.SetActive(false);
        }
        if (star != null && star.activeSelf && starObj != null)
        {
            starObj.SetStar(GameRecordUtil.GetMissionStar(missionIndex));
        }
        // A passed level no longer shows its diamond reward. An unlocked but unpassed level shows
        // it.
        if (GameRecordUtil.IsMissionPass(missionIndex))
        {
            DiamCount.transform.parent.gameObject.SetActive(false);
        }
        else if(IsUnlock() && DiamCount != null)
        {
            DiamCount.transform.parent.gameObject.SetActive(true);
        }
      
    }
    public void OnClick()
    {
        musicManager.self.onClickBtn();

        // Records the page that was current when the button was clicked.
        MissionPanel.self.eggStartIndex = MissionPanel.self.levelID;
        if (!IsUnlock())
        {
            UIManager.instance.ShowPanel("Panel_UNLOCK", 400, true);
            // UpdateUI is subscribed so that this button refreshes itself after the unlock panel
            // succeeds.
            UnlockPanel.self.unlockEvent += UpdateUI;
            UnlockPanel.self.Show(this.missionIndex);
            return;
        }
        // No second scene load starts while one is already in progress.
        if (Application.isLoadingLevel)
        {
            return;
        }
        startGame(true);
    }

 

    public void startGame(bool isForce)
    {
        GMGSDK.SendStartGameLog();
        HeroLevelConfig hc = ConfigManager.Instance.GetHeroLevelConfig(GameRecordUtil.GetRoleLevel(GameRecordUtil.GetInt("RoleID")));
        // Entry is allowed when it is forced, when the level's life requirement is no more than
        // the current role's hero-level life, or for the first missions (index below 4). OnClick
        // always forces it. For example, life 5 against a hero life of 3 only passes with isForce.
        if (isForce || ConfigManager.Instance.GetLevelConfig(missionIndex).life <= hc.life || missionIndex < 4)
        {
            MissionPanel missPanel = UIManager.instance.GetPanel("Panel_MISSION_New").GetComponent<MissionPanel>();
            // MissionPanel raises curlevelItem in OnEnable, so this button refreshes when the
            // panel comes back after the level.
            missPanel.curlevelItem += UpdateUI;
            ZPStudio.TSingleton<TmpRecordMgr>.Instance.Reset(missionIndex);
                      
            UIManager.instance.HidePanel("Panel_MISSION_New", false);
            // The scene name is read from CurrentMission, which the Reset call just above has set.
            string scenName = ConfigManager.Instance.GetLevelConfig(ZPStudio.TSingleton<TmpRecordMgr>.Instance.CurrentMission).scname;

            ZPStudio.Log.Info("enter level__{0}", scenName);

            // The load runs asynchronously and is handed to the loading panel, which goes on to
            // "game_START" once the load finishes.
            AsyncOperation asyncOP = Application.LoadLevelAsync(scenName);
            GameObject loadingPanel = UIManager.instance.ShowPanel("Panel_LOADING", 500, true);
            loadingPanel.GetComponent<LoadingPanel>().setNextPanel(asyncOP, "game_START", false, scenName);
        }

    }

    /// <summary>
    /// Despite its name, this returns true when the level is unlocked.
    /// </summary>
    public bool isLevellock()
    {
        return IsUnlock(); 
    }

    private bool IsUnlock()
    {
        // A level counts as unlocked if it is recorded as open or if the total stars reach its
        // unlockStar. For example, 28 stars against an unlockStar of 30 stays locked unless the
        // level was opened earlier.
        if (GameRecordUtil.IsMissionOpen(missionIndex) || GameRecordUtil.GetTotalMissionStar() >= ConfigManager.Instance.GetLevelConfig(missionIndex).unlockStar)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// A static form of the same rule for any level id, with no button needed.
    /// </summary>
    public static bool IsUnlock(int id)
    {
        if (GameRecordUtil.IsMissionOpen(id) || GameRecordUtil.GetTotalMissionStar() >= ConfigManager.Instance.GetLevelConfig(id).unlockStar)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Sets the lock icon, diamond reward and star row to match the current unlock and pass state.
    /// A null lock transform only skips the lock toggles. When unlocked, the star row also gets its
    /// stored star count.
    /// </summary>
    public void UpdateUI()
    {
        if (IsUnlock() && lockItemTrans != null)
        {
            lockItemTrans.gameObject.SetActive(false);
            if(!GameRecordUtil.IsMissionPass(missionIndex))
            {
                DiamCount.transform.parent.gameObject.SetActive(true);
            }            
        }
        else if (lockItemTrans != null && !IsUnlock())
        {
            lockItemTrans.gameObject.SetActive(true);
            DiamCount.transform.parent.gameObject.SetActive(false);
        }
        if (IsUnlock())
        {
            starObj.SetStar(GameRecordUtil.GetMissionStar(missionIndex));
            if (lockItemTrans != null)
            {
                lockItemTrans.gameObject.SetActive(false);
                if (!GameRecordUtil.IsMissionPass(missionIndex))
                {
                    DiamCount.transform.parent.gameObject.SetActive(true);
                }
            }
            star.SetActive(true);
        }
        else
        {
            if (lockItemTrans != null)
            {
                lockItemTrans.gameObject.SetActive(true);
            }
            DiamCount.transform.parent.gameObject.SetActive(false);
            star.SetActive(false);
        }

    }
}
