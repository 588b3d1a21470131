/*
 * Boss health display: the static self is set at Awake, and UpdateHP writes the count and hides
 * the boss panel at zero.
 */
using UnityEngine;

public class BossPanel : MonoBehaviour {

    public static BossPanel self;
    public GameObject[] hearts;
    public UILabel hpLabel;

    void Awake() {
        self = this;
    }

    public void UpdateHP(int hp) {
        hpLabel.text = "x" + hp;
        // Zero or negative health hides boss_UI, so overkill damage also closes it.
        if(hp <= 0) {
            UIManager.instance.HidePanel("boss_UI", true);
        }
    }

}
