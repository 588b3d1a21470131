/*
 * Brings the platform boss to this spot, facing dir, the first time anything enters its trigger;
 * ResetState, added to a resurrect point's reset action by InitReset, lets it fire again.
 */
using UnityEngine;

public class Boss07Spot : MonoBehaviour
{
    private Boss07Platform boss07Platform;
    private bool isTriggered;
    public int dir = 1;

    // Use this for initialization
    void Awake()
    {
        boss07Platform = GameObject.Find("Boss Platform").GetComponent<Boss07Platform>();
    }
    private void OnTriggerEnter()
    {
        if(!isTriggered)
        {
            isTriggered = true;
            boss07Platform.Appear(transform, dir);
        }
    }

    void InitReset(ResurrectPoint rp)
    {
        rp.resetAction += ResetState;
    }
    void ResetState()
    {
        isTriggered = false;
    }
}
