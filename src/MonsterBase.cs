using UnityEngine;


/// <summary>
/// 小怪物基类  包含转向、攻击
/// </summary>
public class MonsterBase : MonoBehaviour {

    /// <summary>
    /// 是否需要判断位置转向
    /// </summary>
    [Header("是否需要判断位置")]
    public bool isNeedTurn;


    /// <summary>
    /// 是否需要受伤倒计时
    /// </summary>
    [Header("是否需要受伤倒计时")]
    public bool isNeedHurtCutdonw;


    /// <summary>
    /// 怪物血量
    /// </summary>
    [Header("怪物血量")]
    public int MonsterHP;

    /// <summary>
    /// 怪物受伤间隔
    /// </summary>
    [Header("怪物受伤间隔")]
    public float monsterHurtDuriton;

    /// <summary>
    /// 怪物是否需要受伤打断当前状态
    /// </summary>
    [Header("是否需要怪物受伤打断攻击")]
    public bool isNeedHurtBreak;


    /// <summary>
    /// 怪物死亡后模型消失时间
    /// </summary>
    [Header("怪物死亡后模型消失时间")]
    public float deadDelayTime;

    /// <summary>
    /// 怪物方向 左 右
    /// </summary>
    protected MonsterDirection curMonsterDirection;

    /// <summary>
    /// 怪物距离玩家距离
    /// </summary>
    protected float distanceToPlayer;

    /// <summary>
    /// 记录受伤时间
    /// </summary>
    float recordHurtTime;

    /// <summary>
    /// 是否在伤害中
    /// </summary>
    protected bool isHutring;

    /// <summary>
    /// 怪物是否已经死亡
    /// </summary>
    protected bool isMonsterDead;


    //怪物音效播放器

    [Header("怪物音效播放器")]
    public AudioSource monsterAdSource;

    //怪物受伤音效
    [Header("怪物受伤音效")]
    public AudioClip hurtClip;

    //怪物攻击音效
    [Header("怪物攻击音效")]
    public AudioClip atkClip;

    //怪物死亡音效
    [Header("怪物死亡音效")]
    public AudioClip deadClip;

    //当前播放的声音
    AudioClip curClip;


    /// <summary>
    /// 玩家的位置
    /// </summary>
    protected Vector3 playerPosition=new Vector3();
	// Use this for initialization
	public virtual void _Awake () {
        // Not a Unity message; subclasses must call _Awake and _Update themselves.
        InitBaseMonster();
	}
	
	// Update is called once per frame
	public virtual void _Update () {
        GetMonsterDirection();
        CutdownHurtTime();
	}

    void InitBaseMonster()
    {
        recordHurtTime = monsterHurtDuriton;
    }

    /// <summary>
    /// 获取怪物的方向
    /// </summary>
    void GetMonsterDirection()
    {
        if (PlayerControl.self)
        {

            playerPosition = PlayerControl.self.roleSkin.transform.position;
            if (isNeedTurn)
            {

                //获取怪物的方向（左右）
                curMonsterDirection = transform.position.x - playerPosition.x > 0 ? MonsterDirection.左侧 : MonsterDirection.右侧;
                distanceToPlayer = Vector3.Distance(transform.position, playerPosition);
            }
        }     
    }

    /// <summary>
    /// 受伤倒计时
    /// </summary>
    void CutdownHurtTime()
    {
        //如果怪物需要受伤倒计时
        if (isNeedHurtCutdonw && isHutring)
        {
            // The hurt window counts down only while flagged, then resets to its inspector value
            // for the next hit.
            monsterHurtDuriton -= Time.deltaTime;
            if (monsterHurtDuriton <= 0)
            {
                monsterHurtDuriton = recordHurtTime;
                isHutring = false;
            }
        }
    }


    /// <summary>
    /// 播放怪物特定音效
    /// </summary>
    /// <param name="musicType"></param>
    protected void PlayMonsterMusic(MonsterMusicType musicType)
    {
        switch (musicType)
        {
            case MonsterMusicType.攻击:
                curClip = atkClip;
                break;

            case MonsterMusicType.受伤:
                curClip = hurtClip;
                break;

            case MonsterMusicType.死亡:
                curClip = deadClip;
                break;
        }

        // A null clip, or a type with no case keeping the last clip, plays nothing new; a missing
        // source skips playback.
        if (curClip != null && monsterAdSource)
        {
            GameTools.PlayEff(monsterAdSource, curClip);
        }
    }


    
}
