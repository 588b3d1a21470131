using UnityEngine;

public class ThrowItem : MonoBehaviour
{

	public LayerMask explodeLayer;
    [Header ("栗子爆炸半径")]
    public float explodeRadius = 7f;
    public AudioClip directSound;
	public GameObject explodeFx;
    public GameObject hitParitcle;
    /// <summary>
    /// Fuse in seconds; the item explodes when this runs out even if it hits nothing.
    /// </summary>
    public float destroyTime = 5;
    bool exploded;

	void Update ()
	{
		destroyTime -= Time.deltaTime;
		if (destroyTime < 0) {
			DestroySelf ();
		}
	}

	void DestroySelf ()
	{
		// Destroy takes effect at the end of the frame, so a second trigger or the fuse in the same
		// frame would blast again; the position is still valid for the blast below.
		if (exploded)
			return;
		exploded = true;
		Destroy (gameObject);
		NGUITools.PlaySound (directSound, GameRecordUtil.EffectVolumn);
		Instantiate (explodeFx, transform.position, Quaternion.identity);

		//爆炸

		Collider[] cC = Physics.OverlapSphere (transform.position, explodeRadius,
		                                       explodeLayer);
		if (cC.Length > 0) {
			for (int i = 0; i < cC.Length; i++) {		
				// Skips the item's own collider so it does not send itself OnExplode.
				if (cC [i].gameObject != gameObject) {
					cC [i].SendMessage ("OnExplode", hitParitcle, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

	void OnTriggerEnter (Collider other)
	{
		// Touching a monster trigger detonates the item before the fuse runs out.
		if (Layer.MonsterTriggerIndex == other.gameObject.layer) {
			DestroySelf ();
		}
	}
}
