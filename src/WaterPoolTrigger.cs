/*
 * The first entry into the trigger plays the linked position tween forward. ResetState, hooked to
 * a respawn point, stops the tween and snaps its object back to from so it can fire again.
 */
using UnityEngine;

public class WaterPoolTrigger : MonoBehaviour
{
    public TweenPosition tweenPosition;
    bool isActive;
    
    void OnTriggerEnter()
    {
        if (!isActive)
        {
            isActive = true;
            tweenPosition.enabled = true;
            tweenPosition.PlayForward();
        }
    }

    void InitReset(ResurrectPoint rp)
    {
    	rp.resetAction += ResetState;
    }

    void ResetState()
    {
        isActive = false;
        tweenPosition.enabled = false;
        tweenPosition.transform.localPosition = tweenPosition.from;
    }
}
