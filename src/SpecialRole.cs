/*
 * Every 3.33 s, starting 3.33 s after Start, deactivates and reactivates its object so its
 * components' OnDisable and OnEnable run again.
 */
using UnityEngine;

public class SpecialRole : MonoBehaviour {

    void Start() {
        if(!IsInvoking("HideAndShow")) {
            InvokeRepeating("HideAndShow", 3.33f, 3.33f);
        }
    }

    void Update() {

    }

    public void HideAndShow() {
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }
}
