/*
 * Drives the role selection screen. It keeps the chosen role as a 1-based RoleID in saved records
 * and mirrors it as the 0-based roleIndex, fills the level, life, bullet and price display for
 * that role, and routes the buy, upgrade, chest and back actions. Swipes and the left/right
 * handlers step RoleID with wraparound, tell RoleCreator to move the models, then call UpdateAll,
 * which re-reads the saved level and rebuilds the display through UpdateChangeData. On enable,
 * panel parts slide and rotate in through a chain of tweens whose finish callbacks start the next
 * step; on disable they go back to their start poses. Each frame, Update handles Escape or,
 * failing that, swipes, and clears one-shot animator bools.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System;
using DG.Tweening;

public class RoleRelatePanel : MonoBehaviour
{

    /// <summary>
    /// Set in Awake to the running instance; OnPaymentResult reaches weaponEff through it.
    /// </summary>
    public static RoleRelatePanel self;

    //指向人物灯光
    public GameObject ComeINLight;
    public GameObject StayLight;

    //子弹背景
    public UISprite bulletBg;
    public UISprite CostIcon;
    //费用显示
    public UILabel CostLabel;
    public UILabel costDesLabel;

    //级别显示 生命 子弹显示
    public UILabel levelshow;
    public UILabel curLevel, curLife, curBullet;

    public PayPoint paybtns;
    public UILabel Morelevel;
    public GameObject ToBox;

    public AppearShow AppearEff;        //主界面淡入参数
    public AppearControl AppearConEff;
    public GameObject weaponEff;

    //角色列表
    public GameObject[] Roles;
    /// <summary>
    /// Display names indexed by the 0-based roleIndex; UpdateChangeData skips the name when the
    /// array is shorter than the index.
    /// </summary>
    [HideInInspector]
    public string[] RoleName;
    public UILabel RoleNameLabel;
    //角色初始位置信息
    private Vector3 roleInitPos;

    private float[] ViewposX = new float[] { -10, -10 };
    /// <summary>
    /// Ids of roles not yet open, kept by UpdateLockRoles and drawn from by RandomRole.
    /// </summary>
    private List<int> unlockID = new List<int>();

    private float showOffset;

    //新手引导页 标识灯光
    public GameObject Guide;
    public UILabel startLabel;

    //礼包产生位置信息
    public Transform GiftTrans1;
    public Transform GiftTrans2;

    public Transform topRight;

    [Header("展示人物属性父类")]
    public Transform roleNatureParents;

    public Vector2 scrollPosition = Vector2.zero;
    /// <summary>
    /// Screen center in pixels, set once in Awake; swipe points are reset to it between gestures.
    /// </summary>
    private Vector2 DefaultCenterPoint;
    public float runtime = 0.7f;
    public float turntime = 0.2f;


    //进场出场的动画参数
    [HideInInspector]
    public int[] comeinFirst;
    [HideInInspector]
    public int[] toStand;

    /// <summary>
    /// False until Start runs. Unity calls OnEnable before Start on first activation, so that time
    /// OnEnable leaves the slide-in to Start, and on later enables it plays the slide-in itself.
    /// </summary>
    private bool isStart;

    private bool isBuyXD_SX;
    private bool isBuyXE_JJ;

    private void Awake()
    {
        // roleIndex is RoleID minus one because saved role ids start at 1. The saved level is
        // likewise lowered by one before UpdateChangeData, which adds it back for the level table;
        // RoleID 3 at level 2 gives roleIndex 2 and table level 2.
        self = this;
        DefaultCenterPoint = new Vector2(Screen.width / 2, Screen.height / 2);

        //  加载ID
        roleIndex = GameRecordUtil.GetInt("RoleID") - 1;
        WDebug.WLog("Init roleID:" + roleIndex);
        UpdateChangeData(roleIndex, GameRecordUtil.GetRoleLevel(roleIndex + 1) - 1);
    }

    void Start()
    {
        isStart = true;
        // Selection and slide-in run only when the current role's animator slot is filled;
        // RoleToAnother1 re-applies the saved RoleID so RoleCreator and the display agree.
        if (animators.Length > roleIndex && animators[roleIndex] != null)
        {
            RoleToAnother1();
            PanelComeOutLogic();
        }
    }

    //动画事件
    private void OnLightStay()
    {
        // Reached 0.5 s after OnLightComin through Invoke by name; hides both spot lights.
        ComeINLight.SetActive(false);
        StayLight.SetActive(false);
    }

    //动画事件
    public void OnLightComin()
    {
        // Animation event: turns off the come-in light, raises the current role's comeinFirst bool
        // and schedules OnLightStay half a second later.
        ComeINLight.SetActive(false);

        if (animators[roleIndex] != null)
        {
            animators[roleIndex].SetBool(comeinFirst[roleIndex], true);
        }

        Invoke("OnLightStay", 0.5f);
    }
    public void OnLightClose()
    {
        StayLight.SetActive(false);
        ComeINLight.SetActive(false);
    }

    private int updateTime = 0;
    bool islastEquil = false;
    bool isChangeColor = true;

    private void OnEnable()
    {
        // Asks the video manager to play at this screen's position each time the panel appears.
        VideoPlayManager.PlayVideo(VideoPosition.选人界面插屏广告);

        // Clears any half-finished swipe left over from before the panel was hidden.
        first = second = DefaultCenterPoint;

        // Hidden here so OnPaymentResult can show it again and replay its effect.
        weaponEff.SetActive(false);

        if (startLabel != null)
        {
            // The text depends on TmpRecordMgr.isOverNext; with no label assigned nothing is
            // written.
            startLabel.text = TmpRecordMgr.Instance.isOverNext ? "继续闯关" : "开始游戏";
        }

        isChangeColor = true;

        int num = GameRecordUtil.GetInt("ChestNum");
        // The chest button shows only when the saved ChestNum is above zero; zero or a negative
        // count hides it.
        if (num <= 0)
        {
            ToBox.SetActive(false);
        }
        else
        {
            ToBox.SetActive(true);
        }

        UpdateLockRoles();

        // Skipped on the first enable, before Start, because isStart is still false then.
        if (isStart && animators != null && (animators[roleIndex] != null))
        {
            PanelComeOutLogic();
        }

        musicManager.self.onChoseRole();
        // The very first enable only stores the isFristGame flag; checkAllRoleGift runs from the
        // next enable on.
        if (DataUtil.GetBool("isFristGame"))
        {
            //第一次弹主界面时判断是否要弹提示界面
            checkAllRoleGift();
        }
        else
        {
            DataUtil.SetBool("isFristGame", true);
        }
        // Refreshes the stats for the saved RoleID on every enable.
        InitShow();
    }

    private void InitShow()
    {
        UpdateAll();
    }

    public void checkAllRoleGift()
    {
        // Without a RoleCreator there is no role count to check, so nothing happens.
        if (!RoleCreator.Instance)
        {
            return;
        }
        bool isAll = true;
        // Scans ids 1 to Roles.Count minus one and stops at the first whose saved level is below
        // 1.
        for (int i = 1; i < RoleCreator.Instance.Roles.Count; i++)
        {
            if (GameRecordUtil.GetRoleLevel(i) < 1)
            {
                isAll = false;
                break;
            }
        }
    }


    private void UpdateLockRoles()
    {
        // Brings the list of locked role ids, starting from 1, up to date; a locked id is added
        // only once, however often the panel is enabled.
        for (int i = 1; i < ConfigManager.Instance.RoleCount; ++i)
        {
            if (!GameRecordUtil.IsRoleOpen(i))
            {
                if (!unlockID.Contains(i))
                    unlockID.Add(i);
            }
            else
            {
                unlockID.Remove(i);
            }
        }
    }

    public int OnNextRoleLogic(bool noRand = false)
    {
        // Returns the current 0-based index without changing the selection.
        return roleIndex;
    }
    #region 角色相关
    /// <summary>
    /// Animators per 0-based role index. Slots may be null, and every use of a slot in this class
    /// checks for that first; roleIndex below is kept as RoleID minus one by each method that
    /// changes either.
    /// </summary>
    [HideInInspector]
    public Animator[] animators;
    //当前角色编号
    private int roleIndex;
    #endregion


    [HideInInspector]
    public int buycost;

    /// <summary>
    /// Set to false by OnRoleBuy before each purchase.
    /// </summary>
    public bool winNeedCost;

    //OBJ屏幕外显示
    void ObjInit()
    {
        // Puts the bottom, left and right parts back at their from positions and the title at its
        // from rotation, and stops the title's rotation tween, so the next slide-in starts from
        // the start pose; unassigned parts are skipped.
        if (AppearConEff.bottom != null)
        {
            AppearConEff.bottom.transform.localPosition = AppearEff.bottom.from;
        }
        if (AppearConEff.left != null)
        {
            AppearConEff.left.transform.localPosition = AppearEff.left.from;
        }
        if (AppearConEff.right != null)
        {
            AppearConEff.right.transform.localPosition = AppearEff.right.from;
        }
        if (AppearConEff.Title != null)
        {
            AppearConEff.Title.transform.localRotation = Quaternion.Euler(AppearEff.Title.from);
            var tn = AppearConEff.Title.GetComponent<TweenRotation>();
            if (tn != null)
            {
                tn.enabled = false;
            }
        }
    }
    //播放界面的移动
    private void PanelComeOutLogic()
    {
        // A part moves only when it is assigned and its from and to differ. TweenPosition.Begin
        // starts from the current position, so from is set again after ResetToBeginning to start
        // every play at the configured pose.
        if (AppearConEff.bottom != null && AppearEff.bottom.from != AppearEff.bottom.to)
        {
            var tw = TweenPosition.Begin(AppearConEff.bottom, AppearEff.outTime1, AppearEff.bottom.to);
            tw.ResetToBeginning();
            tw.from = AppearEff.bottom.from;
            tw.to = AppearEff.bottom.to;
            tw.PlayForward();
        }
        if (AppearConEff.left != null && AppearEff.left.from != AppearEff.left.to)
        {
            var tw = TweenPosition.Begin(AppearConEff.left, AppearEff.outTime1, AppearEff.left.to);
            tw.ResetToBeginning();
            tw.from = AppearEff.left.from;
            tw.to = AppearEff.left.to;
            tw.PlayForward();
        }
        if (AppearConEff.right != null && AppearEff.right.from != AppearEff.right.to)
        {
            var tw = TweenPosition.Begin(AppearConEff.right, AppearEff.outTime1, AppearEff.right.to);
            tw.ResetToBeginning();
            tw.from = AppearEff.right.from;
            tw.to = AppearEff.right.to;
            tw.PlayForward();
            // Only the right part's finish continues the chain: its tween sends ComeOutEnd1 by
            // name to this object, so without a moving right part the title and later steps never
            // run.
            tw.eventReceiver = gameObject;
            tw.callWhenFinished = "ComeOutEnd1";
        }
    }

    public void ComeOutEnd1()
    {
        // Second step: rotates the title over outTime2, then calls ComeOutEnd2 by name.
        if (AppearConEff.Title != null && AppearEff.Title.from != AppearEff.Title.to)
        {
            var tw = TweenRotation.Begin(AppearConEff.Title, AppearEff.outTime2, Quaternion.Euler(AppearEff.Title.to));
            tw.ResetToBeginning();
            tw.from = AppearEff.Title.from;
            tw.to = AppearEff.Title.to;
            tw.PlayForward();
            tw.eventReceiver = gameObject;
            tw.callWhenFinished = "ComeOutEnd2";
        }
    }
    public void ComeOutEnd2()
    {
        if (AppearConEff.Rotate != null && AppearEff.Rotate.from != AppearEff.Rotate.to)
        {
            // The rotating object depends on whether the saved role is open: Rotate[1] when open,
            // Rotate[0] when locked. The open branch then chains through ComeOutEnd3_1 to
            // Rotate[2]; the locked one goes straight to the end.
            var isOpen = GameRecordUtil.IsRoleOpen(GameRecordUtil.GetInt("RoleID"));
            GameObject rotateObj;
            if (isOpen)
            {
                rotateObj = AppearConEff.Rotate[1];
            }
            else
            {
                rotateObj = AppearConEff.Rotate[0];
            }
            if (rotateObj != null)
            {
                rotateObj.SetActive(true);
                var tw = TweenRotation.Begin(rotateObj, AppearEff.outTime3, Quaternion.Euler(AppearEff.Rotate.to));
                tw.ResetToBeginning();
                tw.from = AppearEff.Rotate.from;
                tw.to = AppearEff.Rotate.to;
                // The run time ends up as outTime2, replacing the outTime3 passed to Begin.
                tw.duration = AppearEff.outTime2;
                tw.PlayForward();
                tw.eventReceiver = gameObject;
                if (isOpen)
                {
                    tw.callWhenFinished = "ComeOutEnd3_1";
                }
                else
                {
                    tw.callWhenFinished = "ComeOutEnd3_e";
                }
            }
        }
    }
    public void ComeOutEnd3_1()
    {
        if (AppearConEff.Rotate != null && AppearEff.Rotate.from != AppearEff.Rotate.to)
        {
            // Third step, reached only for an open role: turns on Rotate[2] and rotates it over
            // outTime3, ending at ComeOutEnd3_e.
            AppearConEff.Rotate[2].SetActive(true);
            var tw = TweenRotation.Begin(AppearConEff.Rotate[2], AppearEff.outTime3, Quaternion.Euler(AppearEff.Rotate.to));
            tw.ResetToBeginning();
            tw.from = AppearEff.Rotate.from;
            tw.to = AppearEff.Rotate.to;
            tw.PlayForward();
            tw.eventReceiver = gameObject;
            tw.callWhenFinished = "ComeOutEnd3_e";
        }
    }
    /// <summary>
    /// End of the chain; takes the last finish callback by name and does nothing.
    /// </summary>
    public void ComeOutEnd3_e()
    {

    }
    private void reSetRoleShow()
    {
        if (animators != null)
        {
            // Centers each role model horizontally and clears its rotation, keeping y and z; runs
            // only when the animators array exists.
            for (int i = 0; i < Roles.Length; i++)
            {
                Vector3 pos = Roles[i].transform.localPosition;
                pos.x = 0;
                Roles[i].transform.localPosition = pos;
                Roles[i].transform.localRotation = Quaternion.Euler(0, 0, 0);
            }
        }
    }
    private void OnDisable()
    {
        // Resetting here means the parts already sit at their start poses when the panel is next
        // shown.
        ObjInit();
    }

    private void Update()
    {
        // Escape closes an open RoleupPanel first and otherwise goes back through PublicMenuPanel;
        // while HongBaoDialog is shown, the key is ignored. The return skips swipe handling for
        // that frame.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            //当前是领取红包界面不处理逻辑
            if (HongBaoDialog.Instance != null && HongBaoDialog.Instance.gameObject.activeSelf)
                return;

            //获取宝箱是否弹出显示 
            GameObject boxPanel = UIManager.instance.GetPanel("BoxOpenPanel");
            GameObject Rolepanel = UIManager.instance.GetPanel("RoleupPanel");

            if (Rolepanel != null)
            {
                if (Rolepanel.activeSelf)
                {
                    UIManager.instance.HidePanel("RoleupPanel", false);
                    return;

                }
            }

            PublicMenuPanel.self.OnBack();
            return;
        }

        // CheckRunInRunOut polls every frame because the animator states change on their own.
        OnScrollDragLogic();
        updateTime++;
        CheckRunInRunOut();

    }
    private float mouseInX;
    public Vector2 lastDeltaPos;
    public Vector2 first;
    public Vector2 second;

    private void OnGUI()
    {
    }
    private void OnScrollDragLogic()
    {
        // Only the first touch is read. first is taken at Began and second at each Moved; at Ended
        // the swipe is judged and both points go back to the screen center.
        if (Input.touchCount > 0)
        {
            //当前是领取红包界面不处理逻辑
            if (HongBaoDialog.Instance != null && HongBaoDialog.Instance.gameObject.activeSelf)
                return;

            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                //获取宝箱是否弹出显示 
                GameObject Boxpanel = UIManager.instance.GetPanel("BoxOpenPanel");
                GameObject Rolepanel = UIManager.instance.GetPanel("RoleupPanel");

                // While the chest or role-up panel is open the start point is not taken, so first
                // stays at the screen center.
                if ((Boxpanel != null && Boxpanel.activeSelf) || (Rolepanel != null && Rolepanel.activeSelf))
                {
                    WDebug.WLog("");
                    //如果正在打开宝箱，不处理滑动
                    return;
                }
                first = Input.GetTouch(0).position;
            }

            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                second = Input.GetTouch(0).position;
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                GameObject Boxpanel = UIManager.instance.GetPanel("BoxOpenPanel");
                GameObject Rolepanel = UIManager.instance.GetPanel("RoleupPanel");

                // A panel opened during the gesture cancels it.
                if ((Boxpanel != null && Boxpanel.activeSelf) || (Rolepanel != null && Rolepanel.activeSelf))
                {

                    //如果正在打开宝箱，不处理滑动
                    first = second = DefaultCenterPoint;
                    return;
                }

                lastDeltaPos = (second - first);

                // Both ends must lie between 30% and 85% of the screen height from the bottom, and
                // the horizontal move must exceed 20 pixels. On a 1000-pixel-high screen, first
                // (500, 400) and second (300, 450) give 0.40 and 0.45 and dx -200, so OnRightClick
                // runs.
                float secondDevice = second.y / Screen.height;

                float firstDevice = first.y / Screen.height;

                if (secondDevice <= 0.85f && secondDevice >= 0.3f && firstDevice <= 0.85f && firstDevice >= 0.3f && Mathf.Abs(lastDeltaPos.x) > 20)
                {
                    // Moving the finger left steps to the previous RoleID through OnRightClick;
                    // moving it right steps to the next through OnLeftClick.
                    if (second.x < first.x)
                    {

                        OnRightClick();
                    }
                    else
                    {
                        OnLeftClick();
                    }
                }
                first = second = DefaultCenterPoint;
            }
        }
    }

    public void setToXiongda()
    {
        // Selects role id 1 and refreshes the display.
        setToRole(1);
        UpdateAll();
    }

    private void setToRole(int nextid)
    {
        // Clears the come-in bool on the target role's animator, not on the one being left. The
        // display is not touched, so callers run UpdateAll afterwards.
        if (animators[nextid - 1] != null)
        {
            animators[nextid - 1].SetBool(comeinFirst[nextid - 1], false);
        }
        GameRecordUtil.SetInt("RoleID", nextid);
        roleIndex = nextid - 1;
        RoleCreator.Instance.OnStayPos(nextid);
    }

    private void UpdateAll()
    {
        // Reads the level for the saved RoleID rather than roleIndex, so the two must agree; it is
        // lowered by one to the 0-based level that UpdateChangeData takes.
        UpdateChangeData(roleIndex, GameRecordUtil.GetRoleLevel(GameRecordUtil.GetInt("RoleID")) - 1);
    }


    //购买或升级
    public void OnlevelUp()
    {
        musicManager.self.onClickBtn();
        // At or above RoleMaxLevel only a tip shows; otherwise the upgrade panel opens.
        if (GameRecordUtil.GetRoleLevel(GameRecordUtil.GetInt("RoleID")) >= ConfigManager.Instance.RoleMaxLevel)
        {
            UITipsShow.self.showAlertTip("Max level reached.");
            return;
        }
        UIManager.instance.ShowPanel("RoleupPanel", 1200, true);
    }

    public void OnlevelOver()
    {
        musicManager.self.onClickBtn();
        if (GameRecordUtil.GetRoleLevel(GameRecordUtil.GetInt("RoleID")) >= ConfigManager.Instance.RoleMaxLevel)
        {
            UITipsShow.self.showAlertTip("Max level reached.");
            return;
        }
        // Starts the RoleAdd_Max real-money charge, where OnlevelUp opens the upgrade panel
        // instead.
        PaymentManager.Instance.StartPayment(ChargeID.RoleAdd_Max);
    }

    public void OnRoleBuy()
    {
        musicManager.self.onClickBtn();
        winNeedCost = false;
        HeroData tmpData = ConfigManager.Instance.GetHeroConfig(roleIndex + 1);
        // payType picks the route: Pay starts a real-money charge with payID as the charge id,
        // while the currency types use payID as the price in that currency.
        if (tmpData.payType == (int)RoleBuyType.Pay)
        {
            PaymentManager.Instance.StartPayment((ChargeID)tmpData.payID);
        }
        else if (GameRecordUtil.CostCurrency((UICurrencyType)tmpData.payType, tmpData.payID))
        {
            // On a successful spend the role gets AddRoleLevel with 2, the currency counter and
            // stats refresh, and the spend is logged against the role's item id.
            GameRecordUtil.AddRoleLevel(roleIndex + 1, 2);
            PublicMenuPanel.self.UpdateCurrencyCount();
            OnPaymentResult();
            LogSender.Instance.sendCurrencyCostLog((UICurrencyType)tmpData.payType, tmpData.payID, ItemManager.Instance.RoleId2ItemId(roleIndex + 1));
        }
        else
        {
            // With too little currency, offers a video for 10 diamonds or, for the other currency,
            // 1000.
            UIManager.instance.PlayVideoGetCurrecy(VideoPosition.购买角色货币不足, (UICurrencyType)tmpData.payType, tmpData.payType == (int)RoleBuyType.Diamond ? 10 : 1000);
        }
    }

    public void OnPaymentResult()
    {
        // Re-reads the saved level so the display shows the state after a purchase or upgrade.
        int level = GameRecordUtil.GetRoleLevel(GameRecordUtil.GetInt("RoleID"));
        WDebug.WLog("level:" + level);

        UpdateChangeData(roleIndex, level - 1);
        // Turning the effect off and then on makes it pass through disable and enable again, so it
        // replays even if it was still showing.
        self.weaponEff.SetActive(false);
        self.weaponEff.SetActive(true);
    }



    /// <summary>
    /// roleID is the 0-based index and level the 0-based level; the level table is read at level +
    /// 1. There are three outcomes: maxed, open and upgradable, or locked. A missing table entry
    /// with level 0 or above changes only the name and the drop-in.
    /// </summary>
    public void UpdateChangeData(int roleID, int level)
    {
        MoveRoleNature();


        HeroLevelConfig Hconfig = ConfigManager.Instance.GetHeroLevelConfig(level + 1);
        if (RoleName != null && RoleName.Length > roleID)
        {
            RoleNameLabel.text = RoleName[roleID];
        }
        if (Hconfig != null)
        {
            // Maxed: hides the remaining-levels badge, stops the upgrade button's scale pulse and
            // resets its scale, hides the buy button and labels the upgrade button Full Level.
            // This case is decided by level alone, before the open check.
            if (level + 1 >= ConfigManager.Instance.RoleMaxLevel)
            {
                Morelevel.transform.parent.gameObject.SetActive(false);
                paybtns.LevelAdd.transform.parent.GetComponent<TweenScale>().enabled = false;
                paybtns.LevelAdd.transform.parent.localScale = Vector3.one;
                levelshow.text = "Lv" + Hconfig.level;
                level = ConfigManager.Instance.RoleMaxLevel - 1;
                paybtns.BuyRole.gameObject.SetActive(false);
                curLevel.text = "x" + Hconfig.level;
                curLife.text = "x" + Hconfig.life;
                curBullet.text = "x" + Hconfig.bulletSize;

                if (!paybtns.LevelAdd.gameObject.activeSelf)
                {
                    paybtns.LevelAdd.gameObject.SetActive(true);
                }
                paybtns.LevelAdd.transform.FindChild("Label").GetComponent<UILabel>().text = "Full Level";
            }
            else if (GameRecordUtil.IsRoleOpen(GameRecordUtil.GetInt("RoleID")))
            {
                // Open but not maxed. The open check uses the saved RoleID, not the roleID
                // argument. The badge and its pulse are turned back on only if they were off.
                levelshow.text = "Lv" + Hconfig.level;
                if (!Morelevel.transform.parent.gameObject.activeSelf)
                {
                    Morelevel.transform.parent.gameObject.SetActive(true);
                    paybtns.LevelAdd.transform.parent.GetComponent<TweenScale>().enabled = true;
                }
                paybtns.LevelAdd.transform.FindChild("Label").GetComponent<UILabel>().text = "Upgrade";
                // Levels still to gain: with RoleMaxLevel 10 and table level 3 the badge reads 7.
                Morelevel.text = ""+(ConfigManager.Instance.RoleMaxLevel - Hconfig.level);
                curLevel.text = "x" + Hconfig.level;
                curLife.text = "x" + Hconfig.life;
                curBullet.text = "x" + Hconfig.bulletSize;

                if (!paybtns.LevelAdd.gameObject.activeSelf)
                {
                    paybtns.LevelAdd.gameObject.SetActive(true);
                }
                paybtns.LevelAdd.enabled = true;
                paybtns.LevelFull.enabled = true;
                if (paybtns.BuyRole.gameObject.activeSelf)
                {
                    paybtns.BuyRole.gameObject.SetActive(false);
                }
            }
            else
            {
                //解锁处理
                CurrentRoleUnLockLogic();
            }
        }
        else if (level < 0)
        {
            //解锁处理
            CurrentRoleUnLockLogic();
        }
    }


    private DG.Tweening.Tweener moveTweener;
    private void MoveRoleNature()
    {
        if (moveTweener != null)
        {
            // Killing the running tween first keeps two drops from moving the panel at once.
            moveTweener.Kill();
        }
        // Each refresh snaps the stats panel to y 50 and bounces it down to y -308 in half a
        // second.
        roleNatureParents.localPosition = new Vector3(475f, 50f, -400);
        moveTweener = roleNatureParents.DOLocalMoveY(-308f, 0.5f).SetEase(Ease.OutBounce);
    }
    //解锁处理
    private void CurrentRoleUnLockLogic()
    {
        // Locked view: level and life read x1, and bullets come from the level-1 entry whatever
        // the role.
        levelshow.text = "未解锁";
        Morelevel.transform.parent.gameObject.SetActive(false);
        curLevel.text = "x" + 1;
        curLife.text = "x" + 1;

        HeroLevelConfig Hconfig = ConfigManager.Instance.GetHeroLevelConfig(1);
        curBullet.text = "x" + Hconfig.bulletSize;

        HeroData tmpData = ConfigManager.Instance.GetHeroConfig(roleIndex + 1);
        if (tmpData.payType == (int)RoleBuyType.Coin)
        {
            // Coin and Diamond show payID as the price; for Pay the price label is hidden on the
            // next line.
            paybtns.buyCost.text = "  " + tmpData.payID;
        }
        else if (tmpData.payType == (int)RoleBuyType.Diamond)
        {
            paybtns.buyCost.text = "  " + tmpData.payID;
        }
        paybtns.buyCost.gameObject.SetActive(tmpData.payType != (int)RoleBuyType.Pay);

        UIManager.instance.ShowPayBtn(CostLabel, "Purchase");

        // Only Pay roles get a fee line, built from the charge's pay config; the others get an
        // empty string.
        UIManager.instance.ShowPayText(costDesLabel, tmpData.payType == (int)RoleBuyType.Pay ? string.Format("资费{0}元", ConfigManager.Instance.GetPayConfig((ChargeID)tmpData.payID).GetYuan()) : string.Empty,25);

        // Swaps the upgrade buttons for the buy button.
        if (paybtns.LevelAdd.gameObject.activeSelf)
        {
            paybtns.LevelAdd.gameObject.SetActive(false);
        }
        if (paybtns.LevelFull.gameObject.activeSelf)
        {
            paybtns.LevelFull.gameObject.SetActive(false);
        }
        if (!paybtns.BuyRole.gameObject.activeSelf)
        {
            paybtns.BuyRole.gameObject.SetActive(true);
        }
        CostIcon.gameObject.SetActive(true);
        // The icon follows the currency; for Pay it is hidden, and any other payType keeps the
        // previous sprite.
        if (tmpData.payType == (int)RoleBuyType.Diamond)
        {
            CostIcon.spriteName = "zuanshi";
        }
        else if (tmpData.payType == (int)RoleBuyType.Coin)
        {
            CostIcon.spriteName = "jinbi";
        }
        else if (tmpData.payType == (int)RoleBuyType.Pay)
        {
            CostIcon.gameObject.SetActive(false);
        }
    }

    public void CheckRunInRunOut()
    {
        // Slots still empty are skipped, as elsewhere in this class.
        for (int i = 0; i < animators.Length; ++i)
        {
            if (animators[i] == null)
                continue;
            AnimatorStateInfo runInStateInfo = animators[i].GetCurrentAnimatorStateInfo(0);
            // Once the animator has reached comeIn or stand, the bool that led there is cleared,
            // so each bool works as a one-time request.
            if (runInStateInfo.IsName("comeIn"))
            {
                animators[i].SetBool(comeinFirst[i], false);
            }
            if (runInStateInfo.IsName("stand"))
            {
                animators[i].SetBool(toStand[i], false);
            }
        }
    }

    public void RoleToAnother1()
    {
        RoleTo();
    }


    public void RoleTo()
    {
        // Re-applies the saved RoleID through setToRole, which does not change it, and then
        // refreshes.
        setToRole(GameRecordUtil.GetInt("RoleID"));
        UpdateAll();
    }

    public void alltoOneBtn()
    {
    }


    public void updateHeroCloth(int id)
    {
    }

    public UISprite petSprite;
    public GameObject petGuideContent;
    public UILabel petlabel;

    public void petGuide()
    {
        // Label depth 12 sits above sprite depth 11, so the text draws over the pet picture.
        petSprite.depth = 11;
        petlabel.depth = 12;
        petGuideContent.SetActive(true);
    }

    public void OnBoxOpen()
    {

        WDebug.WLog("开宝箱！！！");

        // While this panel is open, OnScrollDragLogic ignores swipes.
        UIManager.instance.ShowPanel("BoxOpenPanel", 800, true);
        musicManager.self.onClickBtn();
    }

    private void RandomRole()
    {
        WDebug.WLog("随机角色");
        // Roles 4 and 8 come first. If both are locked, one is picked 50/50 (Range 0 to 99, below
        // 50 gives 4); if one is locked, that one is picked. Otherwise any locked id from unlockID
        // is chosen, and with none nothing changes.
        bool roleFour = GameRecordUtil.IsRoleOpen(4);
        bool roleEight = GameRecordUtil.IsRoleOpen(8);
        int pendingRoleId = 0;

        if (!roleFour && !roleEight)
        {
            if (UnityEngine.Random.Range(0, 100) < 50)
            {
                pendingRoleId = 4;
            }
            else
            {
                pendingRoleId = 8;
            }
        }
        else if (!roleFour)
        {
            pendingRoleId = 4;
        }
        else if (!roleEight)
        {
            pendingRoleId = 8;
        }
        else if (unlockID.Count > 0)
        {
            // Range with int bounds excludes the upper one, so the index stays inside the list.
            pendingRoleId = unlockID[UnityEngine.Random.Range(0, unlockID.Count)];
        }
        else
        {
            return;
        }
        WDebug.WLog(pendingRoleId);
        ChangeCurRoleById(pendingRoleId);
    }

    /// <summary>
    /// 直接跳转到选定皮肤
    /// </summary>
    /// <param name="roleId"></param>
    public void ChangeCurRoleById(int roleId)
    {
        // Unlike setToRole, this clears the come-in bool of the role being left before switching,
        // then refreshes and plays the choose sound.
        if (animators[roleIndex] != null)
        {
            animators[roleIndex].SetBool(comeinFirst[roleIndex], false);
        }
        GameRecordUtil.SetInt("RoleID", roleId);
        roleIndex = roleId - 1;
        RoleCreator.Instance.OnStayPos(roleId);
        UpdateAll();
        musicManager.self.onChoseRole();
    }


    public void OnLeftClick()
    {
        if (animators[roleIndex] != null)
        {
            animators[roleIndex].SetBool(comeinFirst[roleIndex], false);
        }
        int id = GameRecordUtil.GetInt("RoleID");
        // Steps to the next id and wraps: with 6 roles, id 6 becomes 7, which is past the count,
        // so it becomes 1.
        id += 1;
        if (id > RoleCreator.Instance.Roles.Count)
        {
            id = 1;
        }
        GameRecordUtil.SetInt("RoleID", id);
        roleIndex = id - 1;
        RoleCreator.Instance.updateRolePos(false);
        UpdateAll();
        musicManager.self.onChoseRole();
    }

    public void OnRightClick()
    {
        if (animators[roleIndex] != null)
        {
            animators[roleIndex].SetBool(comeinFirst[roleIndex], false);
        }
        int id = GameRecordUtil.GetInt("RoleID");
        // Steps to the previous id and wraps: id 1 becomes 0, so it becomes the last id,
        // Roles.Count.
        id -= 1;
        if (id < 1)
        {
            id = RoleCreator.Instance.Roles.Count;
        }
        GameRecordUtil.SetInt("RoleID", id);
        roleIndex = id - 1;
        RoleCreator.Instance.updateRolePos(true);
        UpdateAll();
        // The choose sound is skipped while the logo or loading panel shows; the switch itself
        // still happens.
        if (UIManager.instance.IsPanelActive("LogoMAIN")
            || UIManager.instance.IsPanelActive("Panel_LOADING"))
            return;
        musicManager.self.onChoseRole();


    }


    public void VideoFreeDia()
    {
        // Offers a video for 10 diamonds.
        UIManager.instance.PlayVideoGetCurrecy(VideoPosition.选人界面增加货币, UICurrencyType.Diamond, 10);
    }
}
