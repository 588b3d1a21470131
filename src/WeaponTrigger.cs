/*
 * When a monster-layer collider enters this trigger while the throw button is active, PlayPanel's
 * attack effect and tsAttack are switched on; any monster-layer exit switches both off and resets
 * tsAttack's scale to one.
 */
using UnityEngine;

public class WeaponTrigger : MonoBehaviour
{
	void Start ()
	{
	}

	void Update ()
	{
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.layer == Layer.monsterIndex) {
			if(PlayPanel.self == null )return;
			if (PlayPanel.self.throwButton.activeSelf) {
				if (PlayPanel.self.attackEffect.activeSelf) {
					return;
				}
				PlayPanel.self.attackEffect.SetActive (true);
				PlayPanel.self.tsAttack.enabled = true;
			}
		}
	}

	void OnTriggerExit (Collider other)
	{
		if (other.gameObject.layer != Layer.monsterIndex) {
			return;
		}
		if(PlayPanel.self == null )return;
		PlayPanel.self.attackEffect.SetActive (false);
		PlayPanel.self.tsAttack.enabled = false;
		PlayPanel.self.tsAttack.gameObject.transform.localScale = Vector3.one;
	}
}
