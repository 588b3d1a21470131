/*
 * Drives a level ball. Awake records the spawn position, creates a direction particle effect sized
 * to the collider and can set a launch velocity. Each frame the ball plays its rolling sound while
 * moving and shows the effect once it slows horizontally; round balls never show it. On trigger
 * contact a round ball sends OnRoundBall to rigidbody objects, while a spin ball hurts a
 * non-invincible player or sends OnSpinBall. OnWeightlessnessBounce and
 * OnCloseWeightlessnessBounce bracket a gravity-free flight whose speed FixedUpdate shapes with a
 * curve, and ResetState, hooked up through InitReset, returns the ball to its start.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
    public BallType type;//小球类型
    public AudioClip sound;//小球滚动声音
    private Vector3 startPosition;//起始位置（脚本自己获取）
    public bool deactiveOnRessurect = false;//死亡后重生时隐藏小球
    public bool cleanOnPlayerDead = false;//玩家死亡后销毁
    [Header("是否需要初始速度")]
    public bool isNeedFirstV;//是否需要初始速度
    [Header("初始速度,正为向上和向右,负为向下和向左")]
    public Vector2 FirstV = new Vector2(0, 0);//初始速度
    public bool destroySelf = false;//自身销毁
    public float destroyTime = 0;
    private GameObject effect;//特效GameObject
    private ParticleSystem effectScripts;//粒子特效
    private bool effectIsPlay = false;//特效是否播放

    public bool isLeft = false;

    private Rigidbody mRigidbody;
    private float mForce;
    private AnimationCurve mCurve;
    private Vector3 mDesPoint;//目标点
    private float mDistance;
    private bool isOnWeightlessnessBounce;
    private Vector3 bounceSpeed;
    private Vector3 moveSpeed;

    private float ballHeight;//小球高度
    private bool isTriggerClose = false;
    void Awake()
    {
        startPosition = transform.position;//对起始位置赋值
        if (GetComponent<AudioSource>() == null)
            gameObject.AddComponent<AudioSource>();//小球没有 AudioSource组建，添加（方便在编辑器播放声音）
        //初始化特效
        if (isLeft)
            effect = (GameObject)GameObject.Instantiate(Resources.Load("prefab/zhuanquanjiantou 2", typeof(GameObject)), transform.position, Quaternion.identity);
        else
            effect = (GameObject)GameObject.Instantiate(Resources.Load("prefab/zhuanquanjiantou 1", typeof(GameObject)), transform.position, Quaternion.identity);
        effectScripts = effect.GetComponent<ParticleSystem>();//脚本获取特效
        // Returning here skips everything below, including the rigidbody lookup and the launch
        // velocity.
        if (effectScripts == null)
            return;
        SphereCollider col = GetComponent<SphereCollider>();//得到碰撞体半径
        if (col != null)
        {
            // Example: a radius of 0.5 at scale 1 gives (0.5 + 2.5) * 2 = 6.
            effectScripts.startSize = (col.radius + 2.5f) * 2 * transform.localScale.x;//特效大小
        }
        effect.SetActive(false);
        effectScripts.Stop();
        effectIsPlay = false;
        effect.transform.parent = transform;//是小球动画的父物体
        //如果是同步小球特殊处理一些东西
        if (type == BallType.roundBall)
        {
            effect.SetActive(false);
            effectScripts.Stop();
        }
        else
        {
            MeshRenderer render = GetComponent<MeshRenderer>();
            if (render != null)
            {
                // This is half the mesh height. It stays 0 for round balls, which are the only
                // type FixedUpdate moves along a bounce.
                ballHeight = render.bounds.size.y / 2;
            }
        }
        mRigidbody = GetComponent<Rigidbody>();
        if (isNeedFirstV)
        {
            mRigidbody.velocity = new Vector3(FirstV.x, FirstV.y, 0);
        }
    }

    void OnTriggerEnter(Collider col)
    {
        switch (type)
        {
            case BallType.roundBall:
                if (col.GetComponent<Rigidbody>() != null)
                {
                    col.gameObject.SendMessage("OnRoundBall", SendMessageOptions.DontRequireReceiver);
                }
                break;
            case BallType.spinBall:
                // An invincible player falls through to the next branch and, if it has a
                // rigidbody, gets OnSpinBall instead of damage.
                if (col.gameObject == PlayerControl.self.gameObject && PlayerControl.self.invincibleStopTime < 0)
                {
                    PlayerControl.self.OnHurt(0, false);
                }
                else if (col.GetComponent<Rigidbody>() != null)
                {
                    col.gameObject.SendMessage("OnSpinBall", SendMessageOptions.DontRequireReceiver);
                }
                break;
        }
    }

    void Update()
    {
       
        // Because && binds tighter than ||, the AudioSource check guards only the vertical test,
        // so any horizontal speed over 1 plays the sound and hides the effect.
        if (Mathf.Abs(GetComponent<Rigidbody>().velocity.x)>1 || Mathf.Abs(GetComponent<Rigidbody>().velocity.y) > 1 && GetComponent<AudioSource>())//有一定速度时
        {
            GameTools.Play(GetComponent<AudioSource>(), sound);//声音
            effect.SetActive(false);//特效
            effectScripts.Stop();
            effectIsPlay = false;
        }
        else if (Mathf.Abs(GetComponent<Rigidbody>().velocity.x) < 1 && GetComponent<AudioSource>() && GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Stop();//停止播放
            if (type == BallType.roundBall)
            {
                effect.SetActive(false);
                effectScripts.Stop();
                effectIsPlay = false;
            }
            else if(!effectIsPlay)
            {
                effect.SetActive(true);
                effectScripts.Play();
                effectIsPlay = true;
            }
        }
        else if (Mathf.Abs(GetComponent<Rigidbody>().velocity.x) < 1 && GetComponent<AudioSource>())
        {
            if (type == BallType.roundBall)
            {
                effect.SetActive(false);
                effectScripts.Stop();
                effectIsPlay = false;
            }
            else if (!effectIsPlay)
            {
                effect.SetActive(true);
                effectScripts.Play();
                effectIsPlay = true;
            }
        }

        if (cleanOnPlayerDead && GameState.state == eGameState.dead)
        {
            Destroy(gameObject);
        }

        // The timer runs down every frame even when destroySelf is off. With the default of 0,
        // turning destroySelf on destroys the ball on its first Update.
        destroyTime -= Time.deltaTime;
        if (destroySelf && destroyTime < 0)
            Destroy(gameObject);
    }

    void FixedUpdate()
    {
        if (type == BallType.roundBall && isOnWeightlessnessBounce)
        {
            // Measures progress toward the target: with mDistance 10 and 4 units left, dis = 0.6,
            // so the speed is bounceSpeed times the curve at 0.6. Progress is capped at 1 but not
            // at 0, so starting farther away than mDistance samples the curve at a negative value.
            float dis1 = Vector3.Distance(transform.position, mDesPoint);
            float dis = (mDistance - dis1) / mDistance;
            if (dis > 1)
                dis = 1;
            moveSpeed = bounceSpeed * mCurve.Evaluate(dis);
            if(mRigidbody!=null)
                mRigidbody.velocity = moveSpeed;
        }
    }

    void InitReset(ResurrectPoint rp)
    {
        // Adds ResetState to the resurrect point's reset action so a respawn restores the ball.
        rp.resetAction += ResetState;
    }

    public void ResetState()
    {
        transform.position = startPosition;
        if (deactiveOnRessurect)
            gameObject.SetActive(false);
    }

    public void OnWeightlessnessBounce(float pForce, AnimationCurve pCurve, Vector3 desPoint, float pDis)
    {
        mCurve = pCurve;
        // The target is lifted by ballHeight, but the direction of bounceSpeed uses the unlifted
        // desPoint.
        mDesPoint = desPoint+new Vector3(0,ballHeight,0);
        mDistance = pDis;
        isOnWeightlessnessBounce = true;
        // Clearing isTriggerClose lets the next OnCloseWeightlessnessBounce call take effect
        // again.
        isTriggerClose = false;
        isTriggerClose = false;
        bounceSpeed = (desPoint-transform.position).normalized * pForce;
        if (mRigidbody != null)
            mRigidbody.useGravity = false;
    }

    public void OnCloseWeightlessnessBounce()
    {
        // Only the first close call after a bounce starts restores gravity and stops the ball;
        // later calls are ignored.
        if (!isTriggerClose)
        {
            isTriggerClose = true;
            isOnWeightlessnessBounce = false;
            if (mRigidbody != null)
            {
                mRigidbody.useGravity = true;
                mRigidbody.velocity = Vector3.zero;
            }
        }
    }
}
