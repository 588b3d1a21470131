/*
 * Breakable boxes and stones that react to messages: OnHead, OnGrounded, OnExplode, OnRoundBall
 * and OnSpinBall each filter by BoxType and funnel into OnTrigger, which latches isTriggered,
 * credits the score and starts ExeOnTrigger. That coroutine plays the behaviour for the type:
 * breaking with an effect, spawning props from one random Prop entry, or, for explodable boxes and
 * bomb stones, showing a range effect, counting down on a child AnimateTexture and then sending
 * OnExplode to colliders within explodeRadius so neighbouring boxes chain. Triggered boxes are
 * deactivated rather than destroyed, so ResetState, hooked to a resurrect point through InitReset,
 * can bring them back.
 */
using System.Collections;
using UnityEngine;

public class Box : MonoBehaviour
{
	public BoxType type;
	public GameObject explodeFx;//爆炸特效
	public GameObject delayFX;//爆炸范围
	/// <summary>
	/// 炸弹石头使用半径
	/// </summary>
	public float explodeRadius;//爆炸影响范围
	public LayerMask explodeLayer;//爆炸影响图层

	public ExplodeType explodeType;//爆炸类型
	public float explodeDelay =3.0f;//爆炸延时,瞬间爆炸为0
	public float explodeSpeed = 1;
	public AudioClip directSound;//立刻爆炸声音
	public AudioClip countdownSound;//缓慢爆炸的声音
	public GameObject hideObject;//当前被隐藏的物体

	[HideInNormalInspector]
	public GameObject[] props;//存储道具，为方便更改用的

	public Prop[] prop;//道具数组
	[Header("生成位置")]
	public Vector3 propMovement;//生成道具的偏移量

	bool isTriggered = false;

	private bool isFall = false;

    private TweenPosition tweenPosition;//道具生成动画
    [HideInInspector]
    public Rigidbody mRigidbody;//当前物体刚体
    public BoxGroundType groundType;
    [Header("是否当前箱子可以触发多次撞击")]
    public bool isMoveHit = false;
    public float tweenDistance = 1;//道具生成距离

    public int score = 10;
    public void Awake()
    {
        mRigidbody = GetComponent<Rigidbody>();
    }
    private void OnCollisionEnter(Collision col)
    {
        if (isTriggered || mRigidbody.isKinematic)
            return;
        if (mRigidbody.velocity.y < -20)
        {
            isFall = true;
        }
    }

    /// <summary>
    /// 当站在盒子上时
    /// </summary>
    void OnHead(Vector3 point)
    {
        if (isTriggered)
            return;
        // Only this path caches the TweenPosition, so props rise with a tween only when the box is
        // triggered through OnHead.
        tweenPosition = GetComponent<TweenPosition>();
        // explodeDelay is 3 by default, which is above 1 second, so explosive types triggered here
        // take the audible countdown path.
        OnTrigger(explodeDelay, TriggerType.head);
    }

    void OnGrounded()
    {
        // Stones of every kind ignore being stepped on; other types trigger and then call
        // PlayerControl.self.OnBounce(30).
        if(isTriggered || type==BoxType.headOnlyStone ||type==BoxType.stone || type==BoxType.bombStone)
            return;
        OnTrigger(explodeDelay, TriggerType.step);
        PlayerControl.self.OnBounce(30);
    }

    /// <summary>
    /// Both untyped overloads count as a stone explosion, the only type that also triggers the
    /// default-case boxes below.
    /// </summary>
    void OnExplode()
    {
        OnExplode(ExplodeType.stoneExplode);
    }
    void OnExplode(GameObject hitParitcle)
    {
        OnExplode(ExplodeType.stoneExplode);
    }
    public void OnExplode(ExplodeType et)
    {
        if (isTriggered)
            return;
        switch (type)
        {
            case BoxType.breakableBox:
            case BoxType.stone:
            case BoxType.randomBox:
                OnTrigger(0, TriggerType.explode);
                break;
            case BoxType.explodableBox:
            case BoxType.bombStone://箱子和炸弹石头在爆炸时倒数半秒钟，适合玩家自爆时规避。
                OnTrigger(0.5f, TriggerType.explode);
                break;
            default:
                // The remaining types, such as headOnlyStone and none, react only to stoneExplode,
                // so a chain from a box whose explodeType differs passes them by.
                if (et == ExplodeType.stoneExplode)
                    OnTrigger(0, TriggerType.explode);
                break;
        }
    }

    void OnRoundBall()
    {
        // Explodable boxes and none-type boxes ignore balls.
        if (isTriggered || type == BoxType.explodableBox || type == BoxType.none)
            return;
        OnTrigger(0, TriggerType.roundBall);
    }

    void OnSpinBall()
    {
        if (isTriggered || type == BoxType.explodableBox || type == BoxType.none)
            return;
        OnTrigger(0, TriggerType.spinBall);
    }

    /// <summary>
    /// 盒子被销毁条件
    /// </summary>
    void OnTrigger(float delay,TriggerType _triggerType)
    {
        // Latching first turns every later trigger message into a no-op. The score is credited at
        // once, before any countdown or props.
        isTriggered = true;
        TmpRecordMgr.Instance.playerStat.Score += score;
        StartCoroutine(ExeOnTrigger(delay,_triggerType));
    }

    IEnumerator ExeOnTrigger(float delay,TriggerType _triggerType)
    {
        switch (type)
        {
            case BoxType.breakableBox:
                HideBox();
                ShowEffect();
                yield return StartCoroutine(ShowProp());
                yield return 1;
                // Deactivating instead of destroying keeps the box available for ResetState.
                gameObject.SetActive(false);
                break;
            case BoxType.explodableBox:
                hideObject.SetActive(false);
                // The range effect is parented to the box and destroyed one frame after the blast.
                delayFX = (GameObject)Instantiate(Resources.Load("prefab/baozhafanwei", typeof(GameObject)), transform.position, Quaternion.identity);
                delayFX.transform.parent = transform;
                // A 3-second head or step delay runs the tile countdown, while a 0.5-second chain
                // delay just waits and then plays the direct sound.
                if (delay > 1f)
                {
                    NGUITools.PlaySound(countdownSound, GameRecordUtil.EffectVolumn);
                    yield return StartCoroutine(UpdateTiles(delay));
                }
                else
                {
                    yield return new WaitForSeconds(delay);
                    NGUITools.PlaySound(directSound, GameRecordUtil.EffectVolumn);
                }

                Instantiate(explodeFx, transform.position, Quaternion.identity);
                // The blast happens after the delay, so a chained box explodes half a second after
                // the one that hit it.
                CauseExplosion();
                yield return 1;
                Destroy(delayFX);
                gameObject.SetActive(false);
                break;
            case BoxType.stone:
                HideBox();
                ShowEffect();
                gameObject.SetActive(false);
                break;
            case BoxType.bombStone:
                delayFX = (GameObject)Instantiate(Resources.Load("prefab/baozhafanwei", typeof(GameObject)), transform.position, Quaternion.identity);
                // Bomb stones enlarge the range effect to size 10 and leave hideObject visible.
                delayFX.GetComponent<ParticleSystem>().startSize = 10;
                delayFX.transform.parent = transform;
                if (delay > 1f)
                {
                    NGUITools.PlaySound(countdownSound, GameRecordUtil.EffectVolumn);
                    yield return StartCoroutine(UpdateTiles(delay));
                }
                else
                {
                    yield return new WaitForSeconds(delay);
                    NGUITools.PlaySound(directSound, GameRecordUtil.EffectVolumn);
                }

                Instantiate(explodeFx, transform.position, Quaternion.identity);
                CauseExplosion();
                yield return 1;
                Destroy(delayFX);
                gameObject.SetActive(false);
                break;
            case BoxType.headOnlyStone:
                // Head-only stones stay active with their collider on; only the isTriggered latch
                // stops them from firing again.
                hideObject.SetActive(false);
                yield return StartCoroutine(ShowProp());
                NGUITools.PlaySound(directSound, GameRecordUtil.EffectVolumn);
                break;
            case BoxType.randomBox:
                // Random boxes keep their renderer until deactivation and spawn their props before
                // the effect.
                yield return StartCoroutine(ShowProp());
                ShowEffect();
                yield return 1;
                gameObject.SetActive(false);
                break;
            default:
                yield return 1;
                gameObject.SetActive(false);
                break;
        }
    }

    void HideBox()
    {
        GetComponent<Collider>().enabled = false;
        GetComponent<Renderer>().enabled = false;
    }

    void ShowEffect()
    {
        Instantiate(explodeFx, transform.position, Quaternion.identity);
        NGUITools.PlaySound(directSound, GameRecordUtil.EffectVolumn);
    }

    void CauseExplosion()
    {
        // explodeLayer is passed as the layer mask. The box itself is skipped, although its own
        // latch would ignore the message anyway.
        Collider[] cs = Physics.OverlapSphere(transform.position, explodeRadius, (int)explodeLayer);
        if (cs.Length > 0)
        {
            for (int i = 0; i < cs.Length; i++)
            {
                if (cs[i].gameObject != gameObject)
                    cs[i].SendMessage("OnExplode", explodeType, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    IEnumerator ShowProp()
    {
        if (prop == null || prop.Length == 0) yield break;

        if (tweenPosition != null)
        {
            tweenPosition.worldSpace = true;
            tweenPosition.from = transform.position;
            // Props rise tweenDistance units straight up from the box's world position.
            tweenPosition.to = transform.position + Vector3.up * tweenDistance;
            tweenPosition.enabled = true;
            tweenPosition.PlayForward();
        }

        int idx = Random.Range(0, prop.Length);
        // Spawns count copies of one randomly chosen entry, one per frame, all at position +
        // propMovement.
        for (int i = 0; i < prop[idx].count; i++)
        {
            yield return 1;
            Vector3 dif = Random.onUnitSphere;
            dif.z = 0;
            Instantiate(prop[idx].prop, transform.position + propMovement, Quaternion.identity);
        }
    }

    IEnumerator UpdateTiles(float length)
    {
        AnimateTexture at = transform.GetComponentInChildren<AnimateTexture>();
        // length drops before each display, so tiles from length-1 down to 0 each show for
        // explodeSpeed seconds. For example, 3 gives 2, 1, 0 over 3 seconds at speed 1, and 2.5
        // gives 1, 0, 0 because (int)-0.5 is 0. This needs an AnimateTexture on this object or a
        // child.
        while (length > 0)
        {
            length-=1;
            at.updateTiling((int)length);
            yield return new WaitForSeconds(explodeSpeed);
        }
    }

    void InitReset(ResurrectPoint rp)
    {
        rp.resetAction += ResetState;
    }
    public void ResetState()
    {
        // Restores everything the trigger paths turned off; this expects hideObject to be
        // assigned.
        GetComponent<Collider>().enabled = true;
        GetComponent<Renderer>().enabled = true;
        gameObject.SetActive(true);
        isTriggered = false;
        hideObject.SetActive(true);
    }
}
