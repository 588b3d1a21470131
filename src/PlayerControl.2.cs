using UnityEngine;

public static class AudioSouceExtension
{
	public static void PlayEffect (this AudioSource audio, AudioClip clip)
	{
		// Stops whatever is playing, even when clip is null; a null clip just leaves the source
		// silent.
		if (audio.isPlaying) {
			audio.Stop ();
		}
		audio.loop = false;
		if (clip != null) {
			audio.clip = clip;
			audio.Play ();
		}
	}
}

public class PlayerDebug : MonoBehaviour
{
	public bool triggerMaget = false;

	void Update ()
	{
		if (triggerMaget) {
			triggerMaget = false;
			PlayerControl.self.MangetStart (0, 0);
		}
	}
}

public class PlayerHug : MonoBehaviour
{
	public GameObject[] suits;
	public GameObject xionger;

	void Awake ()
	{

        var roleId = GameRecordUtil.GetInt("RoleID");
        // selectIndex is always 0, so only the first suit is shown.
        int selectIndex = 0;

		for (int i = 0; i < suits.Length; i++) {
			suits [i].SetActive (i == selectIndex);
		}
        xionger.SetActive(true);

        if (roleId == 3) {
            // For role 3, xionger is given the texture loaded from texture_xiongda, and the suit
            // is given the one loaded from texture_xionger.
            var newXiongda = Resources.Load("texture/chr/texture_xiongda", typeof(Texture2D)) as Texture2D;
            var newXionger = Resources.Load("texture/chr/texture_xionger", typeof(Texture2D)) as Texture2D;
            InitPlayer.changeTexture(xionger.transform, "texture_xionger", newXiongda);
            InitPlayer.changeTexture(suits[selectIndex].transform, "texture_xiongda", newXionger);
        }
    }
}

public class ShadowFollow : MonoBehaviour
{
	public Transform target;

	void Update ()
	{
		// Follows the target on x and z but keeps its own height.
		transform.position = new Vector3 (target.position.x, transform.position.y, target.position.z);
	}
}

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
/// <summary>
/// 绝稞复原的光蛋
/// </summary>
public class WeaponJGB : MonoBehaviour
{
    public float attRadius = 30f;
    public LayerMask destoryLayer;
    public AudioClip destorySound;
    public GameObject hitParitcle;

    void Awake()
    {
        transform.position += new Vector3(0f, 0f, -5f);
    }

    void Start()
    {
        NGUITools.PlaySound(destorySound, GameRecordUtil.EffectVolumn);
        Vector3 startPos = PlayerControl.self.transform.position;

        Vector3 endPos = startPos + Vector3.up * 10f;
        // A radius-5 capsule from the player up 10 units is swept along transform.right for
        // attRadius; hits are taken from the player, not from this object.
        var hits = Physics.CapsuleCastAll(startPos, endPos, 5, transform.right, attRadius, destoryLayer);

        if (hits.Length > 0)
        {
            for (int i = 0; i < hits.Length; i++)
            {
                GameObject tGo = hits[i].collider.gameObject;

                if (tGo != gameObject)
                {
                    hits[i].collider.SendMessage("OnExplode", hitParitcle, SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        Invoke("DestroySelf", 3f);
    }

    private void DestroySelf()
    {
        Destroy(gameObject);
    }
}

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
			// The attack prompt is shown only while the throw button is visible, and only once
			// while it is already active.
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
		// Leaving hides the prompt and resets the scale the tween may have changed.
		PlayPanel.self.attackEffect.SetActive (false);
		PlayPanel.self.tsAttack.enabled = false;
		PlayPanel.self.tsAttack.gameObject.transform.localScale = Vector3.one;
	}
}
