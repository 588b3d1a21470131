/*
 * Handles the pause screen's buttons and the Escape key, and each button path sets Time.timeScale
 * back to 1 before leaving the pause. The static Instance is set in OnEnable and cleared in
 * OnDisable, so it is non-null only while the panel is active. Escape resumes the game unless a
 * HongBaoDialog is currently showing.
 */
using UnityEngine;

/// <summary>
/// 暂停界面
/// </summary>
public class PausePanel : MonoBehaviour
{
    public static PausePanel Instance;

    #region 内部变量

    bool isExistBossUi = false;
    #endregion


    #region 初始化数据


    #endregion

    #region override
    void Update()
    {
        //如果按了回退键
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (HongBaoDialog.Instance != null && HongBaoDialog.Instance.gameObject.activeSelf)
                return;
            OnResume();
        }
    }
    #endregion

    #region 界面按钮

    //返回主界面
    public void OnBackToMain()
    {
        Time.timeScale = 1;
        gameObject.SetActive(false);
        UIManager.instance.Back2MainUI("Role_Panel",true);
    }

    //重新开始
    public void OnRestart()
    {
        // Restart reloads the current mission's scene asynchronously and hands that operation to
        // the loading panel. Only after this are time, the tutorial triggers, the pooled score
        // effects and the mission's temporary record reset.
        LevelData data = ConfigManager.Instance.GetLevelConfig(TmpRecordMgr.Instance.CurrentMission);
        AsyncOperation async = Application.LoadLevelAsync(data.scname);
        GameObject go = UIManager.instance.ShowPanel("Panel_LOADING", 500);
        go.GetComponent<LoadingPanel>().setNextPanel(async, "game_START",false,data.scname);

        Time.timeScale = 1;
        gameObject.SetActive(false);
        TutorialTrigger.RemoveAll();
        ScoreList.ResetAll();
        TmpRecordMgr.Instance.Reset(TmpRecordMgr.Instance.CurrentMission);
    }

    //继续游戏
    public void OnResume()
    {
        Time.timeScale = 1;
        UIManager.instance.HidePanel("game_PAUSE");
        UIManager.instance.ShowPanel("game_running");
    }

    //返回关卡界面
    public void OnStore()
    {
        gameObject.SetActive(false);
        Time.timeScale = 1;
        UIManager.instance.Back2MainUI("Panel_MISSION_New");
    }
    #endregion

    #region event



    void OnEnable()
    {
        Instance = this;
    }

    void OnDisable()
    {
        Instance = null;
    }

    #endregion
}
