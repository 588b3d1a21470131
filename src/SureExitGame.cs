/*
 * Handles the exit confirmation panel: confirming quits the application, and cancelling hides the
 * SureExitTimePanel panel through UIManager.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 退出游戏确定按钮
/// </summary>
public class SureExitGame : MonoBehaviour {
    /// <summary>
    /// 确定按钮
    /// </summary>
    public void ClickSure()
    {
        WDebug.WLog("退出游戏");
        Application.Quit();
    }
    /// <summary>
    /// 取消按钮
    /// </summary>
    public void ClickCancel()
    {
        UIManager.instance.HidePanel("SureExitTimePanel", false);
    }
}
