/*
 * Runs one or two fire jets on independent random cycles. Awake starts a delay coroutine per side
 * and rolls each side's first off interval and on duration. Once a side's delay has passed, each
 * Update counts that side's current phase down, toggles its jet object, rerolls the finished phase
 * and plays the clip when one is set. fireDirection chooses which sides Update advances; a side
 * not chosen keeps its timers frozen.
 */
using UnityEngine;
using System.Collections;

public class FireShiZhuControl : MonoBehaviour {

    /// <summary>
    /// Read every frame, so changing it at runtime starts or pauses a side without resetting its
    /// timers.
    /// </summary>
    [Header("喷射方向")]
    public FireDirection fireDirection;

    [Header("左边喷射间隔(最小/最大)")]
    public FireDuration FireDuration_Left;

    [Header("右边喷射间隔(最小/最大)")]
    public FireDuration FireDuration_Right;

    [Header("左边喷射持续时间(最小/最大)")]
    public FireDuration FiringDuration_Left;

    [Header("右边喷射持续时间(最小/最大)")]
    public FireDuration FiringDuration_Right;

    [Header("左边延迟时间")]
    public float FireDelayTime_Left;

    [Header("右边延迟时间")]
    public float FireDelayTime_Right;

    //记录左边喷火和右边喷火的时间点
    private float recordLeftDuration;
    /// <summary>
    /// recordLeft/RightDuration hold the remaining off time before a jet fires;
    /// recoreLeft/RightFiring hold the remaining on time.
    /// </summary>
    private float recordRightDuration;

    ///记录左边边喷火的持续时间和右边喷火的持续时间
    private float recoreLeftFiring;
    private float recoreRightFiring;

    //是否开始左边喷火
    private bool isLeftFiring;
    //是否开始右边喷火
    private bool isRightFiring;

    //是否开始左边的初始化时间进行喷火
    private bool isLeftStartFire;
    //是否开始右边的初始化时间进行喷火
    private bool isRightStartFire;

    [Header("左边喷射火焰")]
    public GameObject fireEffect_Left;

    [Header("右边喷射火焰")]
    public GameObject fireEffect_Right;

    [Header("喷火柱播放音效(未使用)")]
    public AudioClip FireAudioEffect;
    private AudioSource FireAudioPlayer_Left;
    private AudioSource FireAudioPlayer_Right;

	/// <summary>
	/// Both fireEffect objects must be assigned even when one side is unused, because InitFireData
	/// calls GetComponent on each.
	/// </summary>
	void Awake () 
    {
        InitFireData();
	}

	void Update () 
    {
       StartFire(); 
	}
    //初始化操作
    private void InitFireData()
    {
        InitTime();
        // Float Random.Range includes both ends, so a range of 2 to 4 gives a first off time
        // anywhere in 2..4 s.
        recordLeftDuration = Random.Range(FireDuration_Left.MinFireDuration, FireDuration_Left.MaxFireDuration);
        recoreLeftFiring = Random.Range(FiringDuration_Left.MinFireDuration, FiringDuration_Left.MaxFireDuration);
        recordRightDuration = Random.Range(FireDuration_Right.MinFireDuration, FireDuration_Right.MaxFireDuration);
        recoreRightFiring = Random.Range(FiringDuration_Right.MinFireDuration, FiringDuration_Right.MaxFireDuration);

        FireAudioPlayer_Left = fireEffect_Left.GetComponent<AudioSource>();
        FireAudioPlayer_Right = fireEffect_Right.GetComponent<AudioSource>();

    }
    //开始喷火
    private void StartFire()
    {
        switch (fireDirection)
        { 
            case FireDirection.左边:
                FireLeft();
                break;
            case FireDirection.右边:
                FireRight();
                break;
            case FireDirection.同时:
                FireLeft();
                FireRight();
                break;
        }
    }
    //左边喷火
    private void FireLeft()
    {
        // Alternates two countdowns: off time, then on time. With an off range of 2–4 and an on
        // range of 1–1.5, the jet stays dark 2–4 s, burns 1–1.5 s, and repeats with fresh rolls.
        // The jet keeps its placed active state until the first off time expires.
        if (isLeftStartFire)
        {
            if (!isLeftFiring)
            {
                recordLeftDuration -= Time.deltaTime;
                if (recordLeftDuration <= 0)
                {
                    recordLeftDuration = Random.Range(FireDuration_Left.MinFireDuration, FireDuration_Left.MaxFireDuration);
                    isLeftFiring = true;
                    fireEffect_Left.SetActive(true);
                    if (FireAudioEffect != null)
                    {
                        GameTools.Play(FireAudioPlayer_Left, FireAudioEffect);
                    }
                }
            }
            else
            {
                recoreLeftFiring -= Time.deltaTime;
                if (recoreLeftFiring <= 0)
                {
                    recoreLeftFiring = Random.Range(FiringDuration_Left.MinFireDuration, FiringDuration_Left.MaxFireDuration);
                    isLeftFiring = false;
                    fireEffect_Left.SetActive(false);
                }
            }
        }
    }
    //右边喷火
    private void FireRight()
    {
       // Mirrors FireLeft with the right-side ranges, jet and AudioSource.
       if (isRightStartFire)
        {
            if (!isRightFiring)
            {
                recordRightDuration -= Time.deltaTime;
                if (recordRightDuration <= 0)
                {
                    recordRightDuration = Random.Range(FireDuration_Right.MinFireDuration, FireDuration_Right.MaxFireDuration);
                    isRightFiring = true;
                    fireEffect_Right.SetActive(true);
                    if (FireAudioEffect != null)
                    {
                        GameTools.Play(FireAudioPlayer_Right, FireAudioEffect);
                    }

                }
            }
            else
            {
                recoreRightFiring -= Time.deltaTime;
                if (recoreRightFiring <= 0)
                {
                    recoreRightFiring = Random.Range(FiringDuration_Right.MinFireDuration, FiringDuration_Right.MaxFireDuration);
                    isRightFiring = false;
                    fireEffect_Right.SetActive(false);
                }
            }
        }
    }
    //初始时间
    private void InitTime()
    {
        // Both delays start together regardless of fireDirection, in scaled time.
        StartCoroutine(delayTime(true));
        StartCoroutine(delayTime(false));
    }

    IEnumerator delayTime(bool isLeft = true)
    {
        if (isLeft)
        {
            yield return new WaitForSeconds(FireDelayTime_Left);
            isLeftStartFire = true;

        }
        else
        {
            yield return new WaitForSeconds(FireDelayTime_Right);
            isRightStartFire = true;
        }
    }
}
