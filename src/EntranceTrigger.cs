/*
 * Drives a boss intro animation that starts only when PlayerControl raises its game-start event.
 * Camera following is switched off until the entrance ends. The boss wake-up hook fires bossEvent
 * once. The end hook restores the running and boss UI, returns the game to the running state,
 * notifies listeners and releases the animated children.
 */
using System;
using UnityEngine;

public class EntranceTrigger : MonoBehaviour {
    [HideInNormalInspector]
    public string entranceString = "Boss01Entrance";

    private Animator animator;
    public GameObject bossUI;
    private float speed;

    public static event Action entranceOverEvent;
    public static event Action bossEvent;

    void Awake() {
        animator = GetComponent<Animator>();
        // The animator is frozen until the game-start event fires, so the entrance clip cannot
        // advance early.
        animator.speed = 0;
        PlayerControl.gameStartOverEvent += StartEntrance;
    }

    void Start() {
        CameraControl.self.doFollow = false;
    }

    void OnDestroy() {
        PlayerControl.gameStartOverEvent -= StartEntrance;
    }

    void StartEntrance() {
        animator.speed = 1;
        GameState.state = eGameState.entrance;
        animator.Play(entranceString);
    }

    void OnBossWakeUp() {
        if(bossEvent != null) {
            bossEvent();
            // Cleared after firing, so boss listeners run at most once.
            bossEvent = null;
        }
    }

    void OnEntranceOver() {
        WDebug.WLog("on entrance over");
        UIManager.instance.ShowPanel("game_running", 0, true);
        UIManager.instance.ShowPanel("boss_UI", 0, true);
        CameraControl.self.OnEntranceFinished();
        GameState.state = eGameState.running;
        if(entranceOverEvent != null) {
            entranceOverEvent();
        }
        // Detaches every child before the animator is disabled; reparenting to null keeps their
        // world positions.
        while(transform.childCount > 0) {
            transform.GetChild(0).parent = null;
        }
        animator.enabled = false;
    }
}
