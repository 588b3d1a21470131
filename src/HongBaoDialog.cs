/*
 * Shows a modal red-envelope offer that freezes the game by setting Time.timeScale to 0 and runs
 * its own countdown on real time. The static index alternates offers across openings: odd counts
 * give a free single diamond, even counts offer a 200-diamond purchase. When the countdown ends
 * the envelope is revealed. The OK button then grants the reward or starts a payment, and success
 * restores the time scale and destroys the dialog after 0.8 s. OnDestroy restores touch input,
 * clears Instance and resumes the game however the dialog closes.
 */
using UnityEngine;
using System.Collections.Generic;

//红包弹框
public class HongBaoDialog : MonoBehaviour
{
    /// <summary>
    /// Non-null only between Start and OnDestroy; BezierHongBao stops its envelope while it is set.
    /// </summary>
    public static HongBaoDialog Instance;

    public static List<HongBao> hongBao = new List<HongBao>();

    //确认弹框
    public GameObject confirmDialog;
    //奖励图片
    public UISprite[] rewardSprite;
    //奖励文字
    public UILabel[] rewardLabel;
    //花费
    public UILabel costLabel;
    //倒计时进度条
    public UISlider progressBar;
    //是否暂停倒计时
    private bool progressPause;

    public static int index;

    public Animator animator;
    private float curTime;
    //计时器（数字图片）
    public GameObject shuzi;
    //红包打开物件
    public GameObject hongBaoObj;
    private float shuziTime;
    //计费物件
    public GameObject costLabel2;
    //显示特效粒子
    public GameObject paticleEffect;

    /// <summary>
    /// Starts at 5 and drains by real delta / 1.2, so the slider value time / 5 reaches 0 after 6
    /// s, matching closeTime.
    /// </summary>
    private float time = 5;
    //关闭弹框时间
    private int closeTime = 6;
    //屏蔽触碰
    private bool hideTouch;
    //当前帧开始计数
    private float frameTime;
    //间隔时间
    private float deltaTime;
    //上一帧开始计数
    private float lastFrameTime;

    // Use this for initialization
    void Start()
    {
        frameTime = 0;
        deltaTime = 0;
        // Real time is used because timeScale is 0 while the dialog is open, which makes
        // Time.deltaTime zero.
        lastFrameTime = Time.realtimeSinceStartup;

        hideTouch = false;
        // The touch object is hidden only if it was active, and hideTouch lets OnDestroy re-enable
        // only what this dialog hid.
        if (InitPlayer.touch != null && InitPlayer.touch.activeSelf)
        {
            hideTouch = true;
            InitPlayer.touch.SetActive(false);
        }

        //显示红包后游戏暂停
        Time.timeScale = 0;
        Instance = this;
        index += 1;
        //第一个红包奖励1钻石
        if (index % 2 == 1)
        {
            rewardLabel[0].text = "X" + 1;
        }
        else
        {
            rewardLabel[0].text = "X" + 200;
        }

        costLabel.text = index % 2 == 1 ? "立即" + "领取" : 15 + "元购买";
        costLabel2.SetActive(!(index % 2 == 1));

        progressPause = false;

        hongBaoObj.SetActive(false);
    }

    public void BackButtonExit()
    {
        Object.Destroy(gameObject);
    }

    void Update()
    {
        if (progressPause) return;

        frameTime = Time.realtimeSinceStartup;
        deltaTime = frameTime - lastFrameTime;
        lastFrameTime = frameTime;

        curTime += deltaTime;
        // closeTime / 2 is integer division, so the animator switches to state 2 at 3 s.
        if (curTime >= closeTime / 2 && animator.GetInteger("time") != 2)
        {
            animator.SetInteger("time", 2);
        }
        if (curTime >= closeTime)
        {
            progressPause = true;
            shuzi.SetActive(false);
            hongBaoObj.SetActive(true);

            progressBar.sliderValue = 1;
            animator.SetInteger("time", 3);
        }
        else
        {
            if (time > 0)
            {
                time -= deltaTime / 1.2f;
                progressBar.sliderValue = time / 5;
            }
        }
    }

    //红包确认按钮
    public void OnOkButtonClick()
    {
        // A tap during the close delay after a reward or payment does nothing more.
        if (IsInvoking("close"))
            return;
        //免费1钻石奖励
        if (index % 2 == 1)
        {
            getReward();
        }
        else
        {
            //200钻石15元
            PaymentManager.Instance.StartPayment(ChargeID.Diamond_200, PayCallBack);
            // Countdown and animations freeze while the payment is pending. The number animation's
            // time is kept so a failed payment can resume from the same point.
            progressPause = true;
            animator.speed = 0;

            shuziTime = shuzi.GetComponent<Animation>()["animation_shuzi"].time;
            shuzi.GetComponent<Animation>().Stop();
        }
    }

    void PayCallBack(ChargeID chargeId, bool isSuccess, object data)
    {
        if (isSuccess)
        {
            paticleEffect.SetActive(true);
            Time.timeScale = 1;
            // Invoke delays use scaled time, so timeScale is set back to 1 first or close would
            // never run.
            Invoke("close", 0.8f);
        }
        else
        {
            progressPause = false;
            animator.SetBool("pause", false);
            animator.speed = 1;

            shuzi.GetComponent<Animation>()["animation_shuzi"].time = shuziTime;
            shuzi.GetComponent<Animation>().Play("animation_shuzi");
        }
    }
    //增加奖励钻石
    void getReward()
    {
        GameRecordUtil.AddCurrency(UICurrencyType.Diamond, 1);
        if (PublicMenuPanel.self != null)
        {
            PublicMenuPanel.self.UpdateCurrencyCount();
        }
        paticleEffect.SetActive(true);
        Time.timeScale = 1;
        
        Invoke("close", 0.8f);
    }

    void OnDestroy()
    {
        if (hideTouch && InitPlayer.touch != null)
        {
            InitPlayer.touch.SetActive(true);
        }

        Instance = null;
        //游戏继续
        Time.timeScale = 1;
    }

    void OnCancel()
    {
        Object.Destroy(gameObject);
    }

    void close()
    {
        Object.Destroy(gameObject);
    }
}
