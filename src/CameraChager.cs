/*
 * Runs a one-time camera pan when the player first enters this trigger. It hides the game UI and
 * stops the camera from snapping back to the player. It then tweens the startPos transform to
 * endPos and points the camera at startPos. After the move and hold times, it hands the camera
 * back to the player and shows the running panel again.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

/// <summary>
/// 镜头移动
/// </summary>
public class CameraChager : MonoBehaviour {
    /// <summary>
    /// Set on the first player entry and never cleared, so the pan plays only once per level load.
    /// </summary>
    private bool isTriggered;
    /// <summary>
    /// 镜头移动时间
    /// </summary>
    [Header("镜头移动时间")]
    public float camerChangerTime;
    /// <summary>
    /// 镜头停滞时间
    /// </summary>
    [Header("镜头停滞时间")]
    public float camerStayTime;

    /// <summary>
    /// 开始位置
    /// </summary>
    [Header("开始位置")]
    public Transform startPos;

    /// <summary>
    /// 结束位置
    /// </summary>
    [Header("结束位置")]
    public Transform endPos;

    void OnTriggerEnter(Collider other) {
        if(other.gameObject.layer == Layer.playerIndex && !isTriggered) {
            StartCoroutine(ChangerCamera());
        }
    }

    IEnumerator ChangerCamera() {
        isTriggered = true;

        //	暂时禁用UI
        PlayPanel.self.DisableUI();

        //	禁用镜头跟踪
        CameraControl.self.backToPlayer = false;
        startPos.position = startPos.position;
        //	移动位置
        startPos.DOMove(new Vector3(endPos.position.x, endPos.position.y, 0), camerChangerTime, false);
        //	镜头目标转移
        CameraControl.self.ChangeTarget(startPos.gameObject);
        UIManager.instance.HidePanel("game_running", false);

        // Waits for the tween plus the hold time; for example, a 1.5 s move and a 2 s stay give
        // 3.5 s before control returns.
        yield return new WaitForSeconds(camerChangerTime + camerStayTime);

        //	镜头目标归位
        CameraControl.self.ChangeTarget(PlayerControl.self.gameObject);
        CameraControl.self.backToPlayer = true;
        UIManager.instance.ShowPanel("game_running", 0, true);
    }
}
