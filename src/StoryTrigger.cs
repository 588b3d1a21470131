/*
 * Plays a Cinema Director cutscene the first time the player is inside the trigger. It freezes the
 * player, turns off the game camera and play panel, and shows moveBG if present. The finish
 * handler reverses each of these steps.
 */
using UnityEngine;

public class StoryTrigger : MonoBehaviour {

    public CinemaDirector.Cutscene mCutscene;
    private bool isTrigger;

    public void OnTriggerStay(Collider other) {
        if(other.gameObject != PlayerControl.self.gameObject) return;
        // isTrigger makes the cutscene play once; with no cutscene assigned, the player is left
        // untouched.
        if(isTrigger==false && mCutscene != null) {
            mCutscene.CutsceneFinished += OnFinishCutscene;
            mCutscene.Play();
            PlayerControl.self.stay();
            CameraControl.self.GetComponent<Camera>().enabled = false;
            PlayPanel.self.gameObject.SetActive(false);
            isTrigger = true;
            if(UIManager.instance.moveBG!=null)
            UIManager.instance.moveBG.SetActive(true);
        }
    }

    public void OnFinishCutscene(object sender, CinemaDirector.CutsceneEventArgs e) {
        if (UIManager.instance.moveBG != null)
            UIManager.instance.moveBG.SetActive(false);
        PlayerControl.self.unstay();
        CameraControl.self.GetComponent<Camera>().enabled = true;
        PlayPanel.self.gameObject.SetActive(true);
    }
}
