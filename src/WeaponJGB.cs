/*
 * Sends OnExplode, with hitParitcle as its argument, to every collider in destoryLayer that a
 * capsule from the player's position sweeps along this object's right, skipping its own object;
 * the object removes itself three seconds after Start.
 */
using UnityEngine;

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
        // The capsule stands 10 units tall above the player, with radius 5, and travels attRadius
        // units.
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
