/*
 * Ends a weightless bounce early for whatever is inside this trigger. TriggerCondition sorts the
 * collider into the player, a round ball or nothing. OnTriggerStay then calls the matching close
 * handler and records which kind touched it. Any exit clears both records.
 */
using UnityEngine;

public class CloseWeightlessnessBounceTrigger : MonoBehaviour {
    private bool isPlayerTriggered;
    private bool isBallTriggered;

    void Awake() {
        isPlayerTriggered = false;
        isBallTriggered = false;
    }

    /// <summary>
    /// Runs every physics step while a collider stays inside, so the close handler is called
    /// repeatedly, not once.
    /// </summary>
    void OnTriggerStay(Collider other) {
        switch(TriggerCondition(other)) {
            case CloseBounceType.None:
                break;
            case CloseBounceType.Player:
                PlayerControl.self.OnCloseWeightlessnessBounce();
                isPlayerTriggered = true;
                break;
            case CloseBounceType.RoundBall:
                other.GetComponent<Ball>().OnCloseWeightlessnessBounce();
                isBallTriggered = true;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Any collider leaving clears both flags, whichever kind actually left.
    /// </summary>
    public void OnTriggerExit(Collider other) {
        isPlayerTriggered = false;
        isBallTriggered = false;
    }

    /// <summary>
    /// The player is checked first; other objects must carry a Ball whose type is roundBall,
    /// otherwise the result is None.
    /// </summary>
    public CloseBounceType TriggerCondition(Collider other) {
        if(other.gameObject == PlayerControl.self.gameObject) {
            return CloseBounceType.Player;
        } else if(other.gameObject.GetComponent<Ball>()!=null&&other.gameObject.GetComponent<Ball>().type == BallType.roundBall) {
            return CloseBounceType.RoundBall;
        } 
        return CloseBounceType.None;
    }
}
