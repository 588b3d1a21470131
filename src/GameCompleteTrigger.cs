/*
 * Finishes the level when the player enters. OnComplete sets the mission-complete state and moves
 * and enables the win camera. It hides the running UI, plays the win sound over muted music and
 * calls the completion UI four seconds later. The box and coin methods animate the reward chest on
 * request.
 */
using UnityEngine;

public class GameCompleteTrigger : MonoBehaviour {
    private static GameCompleteTrigger instance;

    public static GameCompleteTrigger Instance {
        get { return instance; }
        set { instance = value; }
    }


    int doHugHash = Animator.StringToHash("doHug");
    int openBoxHash = Animator.StringToHash("openBox");

    [Header("宝箱")]
    public GameObject box;

    private Animator boxAnimator;

    [Header("抛洒的金币")]
    public GameObject jinbi;

    public GameObject hugPrefab;

    public AudioClip winSound;

    public float delay = 1f;

    void Awake() {
        instance = this;
        if(box != null) {
            boxAnimator = box.GetComponent<Animator>();
        }
    }
    void OnTriggerEnter(Collider other) {
        // Only the player can complete the level, and only while it is not already complete.
        if(other.gameObject != PlayerControl.self.gameObject || GameState.state == eGameState.mission_complete) {
            return;
        }
        OnComplete();
    }
    public GameObject winCamera;
    public void OnComplete() {
        //镜头移动
        winCamera.transform.localPosition = new Vector3(7, winCamera.transform.localPosition.y, -20);

        UIManager.instance.HidePanel("game_running", false);
        GameState.state = eGameState.mission_complete;
        PlayerControl.self.GameComplete();
        // PlayPanel's completion screen appears 4 seconds later through WinOver.
        Invoke("WinOver", 4f);
        GameTools.PlayEff(GetComponent<AudioSource>(), winSound);
        MusicManager.self.GetComponent<AudioSource>().enabled = false;
        winCamera.SetActive(true);
        // Disabling the collider stops any further trigger entries.
        GetComponent<Collider>().enabled = false;
    }


    void HugOver() {
        PlayerControl.self.GameComplete();
        PlayPanel.self.GameComplete();
    }

    void WinOver() {
        PlayPanel.self.GameComplete();
    }

    public void CompleteBoxOpen() {
        // Requires box to be assigned, because boxAnimator is fetched only when it is.
        boxAnimator.SetBool(openBoxHash, true);
    }

    public void SetBoxLoop() {
        jinbi.SetActive(true);
    }
}
