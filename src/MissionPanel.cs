/*
 * Runs the paged mission-select screen: a horizontally scrolled panel in which each page is one
 * level group, with levelID tracking the current page. Paging works by moving the SpringPanel's
 * target by whole clip widths, and levelID is always recomputed from that target. levelManage
 * entries of the form "count-offset" map each group to mission ids, and updateThroughGift reports
 * whether every mission in a group has full stars. That result drives a one-time egg gift reveal
 * (EnableUpdate), which the player then claims (OnClickGetEggs). Each frame, Update handles
 * Escape, egg visibility, the arrows and the page dots. OnEnable also replays the entrance tweens,
 * keeping the scroll view disabled until the centre slide ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionPanel : MonoBehaviour
{
    public UISprite Physical;
    [HideInInspector]
    public string[] levelManage;
    [HideInInspector]
    public int[] DiamontCount;
    public GameObject[] LevelEffects;
    /// <summary>
    /// Set in Awake. MissionItem reaches this panel through it.
    /// </summary>
    public static MissionPanel self;
    public GameObject missionStarPrefab;
    public GameObject missionLockPrefab;
    public UILabel starLabel;
    private GameObject PrePanel;
    public UIScrollView levelScroll;

    [HideInInspector]
    public GameObject[] eggs;

    [HideInInspector]
    public GameObject[] PetOpen;

    [HideInInspector]
    public Vector3[] eggsP;
    private float[] eggsPos;
   public float EggMoveTime = 1;
    public UISprite[] PointShow;
    /// <summary>
    /// Holds two samples of the scroll view's x, written into alternate slots on alternate frames.
    /// When the two are equal, the scroll view has stopped moving.
    /// </summary>
    private float[] viewpos = new float[] { 0.1f,0 };
    private float ShowMindis;
    private float ShowMaxdis;
    private float Viewwidth;
    [HideInInspector]
    public MissionItem[] LevelList;
    [HideInInspector]
    public MissionStar curStar;
    TweenPosition TP;
    AnimationCurve animCurv;
    /// <summary>
    /// Index in LevelList of the item whose unlock effect is currently shown.
    /// </summary>
    int preMax = 0;
    public AppearShow_Miss AppearEff;
    public AppearControl_Miss AppearConEff;

    public int showEggTimes = 0;

    public int eggStartIndex = 0;
    public int eggEndIndex=0;
    private int getEggID=0;
    public bool isBigLevelComp = false;
    public int BuyRoleShowCount = 2;
    public GameObject EffOPenBg;
    public UILabel EffOPenGiftCount;
    public GameObject EffOPenGetbtn;
    /// <summary>
    /// Raised in OnEnable. MissionItem.startGame subscribes UpdateUI so each button refreshes when
    /// the panel returns.
    /// </summary>
    public event System.Action curlevelItem;
    private SpringPanel sp;
    private static Dictionary<string, int> ff;

    #region 滑动UI菜单
  
    public int levelID=0;

    private int tempcount = 0;
    private bool isLastEqu = false;
    #endregion
    void Awake()
    {
        showEggTimes = 0;
        BuyShowAlready = 0;
        self = this;
        // The view starts on the first page, so only the right arrow is visible.
        leftOrRight[0].SetActive(false);
        leftOrRight[1].SetActive(true);
        // One page equals the clip region width, which makes page index = |target.x / Viewwidth|.
        Viewwidth = levelScroll.GetComponent<UIPanel>().baseClipRegion.z;
        TP = AppearConEff.center.GetComponent<TweenPosition>();
        // The curve is cached here and reapplied to the centre tween that MoveEnd1 starts.
        animCurv = TP.animationCurve;
        for (int i = 0; i < eggs.Length; i++)
        {
            UILabel label = eggs[i].GetComponentInChildren<UILabel>();
            if (label != null)
            {
                // Needs DiamontCount to have at least as many entries as eggs.
                label.text = "X" + DiamontCount[i];
            }
        }
        sp = levelScroll.GetComponent<SpringPanel>();
        if (sp == null)
        {
            sp = levelScroll.gameObject.AddComponent<SpringPanel>();
            // The new spring's target starts at the scroll view's current position, because every
            // paging calculation reads from sp.target.
            sp.target = levelScroll.transform.localPosition;

        }
       
    }
    #region RolesBuy

    public GameObject RolesBtn;
    private int BuyShowAlready = 0;
    void OnEnable()
    {


        // Order matters: the gift reveal check in EnableUpdate runs before the entrance tweens
        // reset the panel.
        BuyRolesLogic();

        starLabel.text = GameRecordUtil.GetTotalMissionStar().ToString();
        tempcount = 0;
        isLastEqu = false;
        EnableUpdate();
        if (curlevelItem != null)
        {
            curlevelItem();
        }
	    PanelComeoutLogic();
        updateMaxLevel(true);
    }
    /// <summary>
    /// 更新最大关卡特效
    /// </summary>
    /// <param name="isShow"></param>
    public void updateMaxLevel(bool isShow=true)
    {
        // When hiding, only the effect recorded in preMax is switched off. This is used while the
        // page is scrolling.
        if (!isShow)//隐藏
        {
            if (LevelList != null && LevelList.Length > preMax && LevelList[preMax] != null && LevelList[preMax].PlayEffect != null && LevelList[preMax].PlayEffect.activeSelf)
            {
                LevelList[preMax].PlayEffect.SetActive(false);
            }
        }
        else
        {
            // GetMaxUnLockLevel is 1-based and LevelList is 0-based, so a maximum of 5 lights up
            // LevelList[4].
            int maxid = ItemManager.GetMaxUnLockLevel() - 1;
          
            if (preMax != maxid)
            {
                if (LevelList != null && LevelList.Length > preMax && LevelList[preMax] != null && LevelList[preMax].PlayEffect != null && LevelList[preMax].PlayEffect.activeSelf)
                {
                    LevelList[preMax].PlayEffect.SetActive(false);
                }
                if (LevelList != null && LevelList.Length > maxid && LevelList[maxid] != null && LevelList[maxid].PlayEffect != null && !LevelList[maxid].PlayEffect.activeSelf)
                {
                    // The particles are cleared before reactivation so that the effect restarts
                    // rather than resuming old particles.
                    LevelList[maxid].PlayEffect.GetComponent<ParticleSystem>().Clear();
                    LevelList[maxid].PlayEffect.SetActive(true);
                }
            }
            else
            {
                if (LevelList != null && LevelList.Length > maxid && LevelList[maxid] != null && LevelList[maxid].PlayEffect != null && !LevelList[maxid].PlayEffect.activeSelf)
                {
                    LevelList[maxid].PlayEffect.GetComponent<ParticleSystem>().Clear();
                    LevelList[maxid].PlayEffect.SetActive(true);
                }
            }
            preMax = maxid;
        }
    }
    
    /// <summary>
    /// 初始化物体状态
    /// </summary>
    void ObjInit()
    {
        if (AppearConEff.top != null)
        {
            // Returns each animated part to its starting pose so that the entrance plays from the
            // beginning on every enable.
            AppearConEff.top.transform.localPosition = AppearEff.top.from;
        }
        if (AppearConEff.left != null)
        {
            AppearConEff.left.transform.localPosition = AppearEff.left.from;
        }
        if (AppearConEff.title != null)
        {
            AppearConEff.title.transform.localRotation = Quaternion.Euler(AppearEff.title.from);
        }
    }
    /// <summary>
    /// 出场特效
    /// </summary>
    void PanelComeoutLogic()
    {
        ObjInit();
        // A part whose from and to values are equal is left without a tween.
        if (AppearConEff.left != null  && AppearEff.left.from != AppearEff.left.to)
        {
            TweenPosition tget = TweenPosition.Begin(AppearConEff.left, AppearEff.outTime1, AppearEff.left.to);
            tget.from = AppearEff.left.from;
            tget.to = AppearEff.left.to;
            tget.PlayForward();
        }
        if (AppearConEff.title != null && AppearEff.title.from != AppearEff.title.to)
        {
            TweenRotation rto = TweenRotation.Begin(AppearConEff.title, AppearEff.outTime1, Quaternion.Euler(AppearEff.title.to));
            rto.from = AppearEff.title.from;
            rto.to = AppearEff.title.to;
            rto.PlayForward();
        }
        if (AppearConEff.top != null && AppearEff.top.from != AppearEff.top.to)
        {
            TweenPosition tget = TweenPosition.Begin(AppearConEff.top, AppearEff.outTime1, AppearEff.top.to);
            tget.from = AppearEff.top.from;
            tget.to = AppearEff.top.to;
            tget.PlayForward();
            // The top tween's end calls MoveEnd1 by name on this object, which chains the centre
            // slide after it.
            tget.callWhenFinished = "MoveEnd1";
            tget.eventReceiver = this.gameObject;
        }
        else
        {
            // Without a top tween the center slides in at once; otherwise the top tween's finish
            // starts it.
            MoveEnd1();
        }
    }
    public void MoveEnd1()
    {
        if (AppearConEff.center != null && AppearEff.center.from != AppearEff.center.to)
        {
            AppearConEff.center.transform.localPosition = AppearEff.center.from;
            TweenPosition tget = TweenPosition.Begin(AppearConEff.center, AppearEff.outTime2, AppearEff.center.to);
            tget.animationCurve = animCurv;
            tget.from = AppearEff.center.from;
            tget.to = AppearEff.center.to;
            tget.PlayForward();
            // Scrolling is blocked during the centre slide. MoveEnd_e turns it back on when the
            // tween finishes.
            levelScroll.enabled = false;
            tget.callWhenFinished = "MoveEnd_e";
            tget.eventReceiver = this.gameObject;
        }

    }
    public void MoveEnd_e()
    {
        levelScroll.enabled = true;
    }
    #endregion

    public void getPetShow()
    {
        int eggCount = ConfigManager.Instance.GetGameLevelsConfig().Count;
        for (int i = 0; i < eggCount; i++)
        {
            // The pet marker is hidden only for a group that is both fully starred and already
            // revealed. Otherwise it stays visible. The reveal overlay is then cleared.
            if (updateThroughGift(i) && GameRecordUtil.GetPetShow(i))
            {
                PetOpen[i].SetActive(false);
            }
            else
            {
                PetOpen[i].SetActive(true);
            }
        }
        EffOPenBg.SetActive(false);
        EffOPenGiftCount.transform.parent.gameObject.SetActive(false);
        EffOPenGetbtn.SetActive(false);
    }
#region 宠物特效
    private void EnableUpdate()
    {
        // The reveal plays only if this page's pet marker is still showing, the group was not
        // already complete when the panel was last disabled (isBigLevelComp), and it is complete
        // now. In other words, it plays once, right after the group reaches full stars.
        if (PetOpen!=null && PetOpen.Length > levelID && PetOpen[levelID].gameObject.activeSelf && !isBigLevelComp && updateThroughGift(levelID))//宠物展示
        {
            // The gift amount is stored in the label text, and OnClickGetEggs parses it back from
            // there.
            EffOPenGiftCount.text = DiamontCount[levelID].ToString();
            EffOPenGiftCount.transform.parent.gameObject.SetActive(true);
            eggs[levelID].SetActive(false);
            PetOpen[levelID].SetActive(false);
            TweenScale giftSp = EffOPenGiftCount.transform.parent.GetComponent<TweenScale>();
            giftSp.ResetToBeginning();
            giftSp.duration = EggMoveTime;
            giftSp.PlayForward();
            // The claim button only appears once the scale-in tween has finished (OpenEggsEff).
            giftSp.callWhenFinished = "OpenEggsEff";
            giftSp.eventReceiver = this.gameObject;
            EffOPenBg.SetActive(true);
            EffOPenGetbtn.SetActive(false);
            // The reveal is recorded, so getPetShow keeps this pet marker hidden afterwards.
            GameRecordUtil.SetPetShow(levelID);
            if (levelID == 7 && !PetOpen[6].activeSelf)
            {
                getEggID = 7;
            }
            else
            {
                getEggID = levelID;
            }
            // Snaps the scroll target back onto the current page while the reveal is shown.
            self.NextPage(self.levelID);
        }

        curStar = null;
    }
#endregion
    public void OnClickGetEggs()
    {
        // Credits the diamonds shown on the reveal label, which EnableUpdate filled from
        // DiamontCount[levelID].
        GameRecordUtil.AddCurrency(UICurrencyType.Diamond, int.Parse(EffOPenGiftCount.text));
        // Puts the egg back at its Start-time position and its tween's end scale.
        eggs[levelID].transform.localPosition = eggsP[levelID];
        eggs[levelID].transform.localScale = eggs[levelID].GetComponent<TweenScale>().to;
        eggs[getEggID].SetActive(false);
        PetOpen[getEggID].SetActive(false);
        EffOPenBg.SetActive(false);
        EffOPenGiftCount.transform.parent.gameObject.SetActive(false);
        EffOPenGetbtn.SetActive(false);
        // After a claim, the view moves on to the next group, except from page 7.
        if (levelID < 7) self.NextPage(levelID + 1);
    }
    void OnDisable()
    {
        // Records whether the current group is already complete, so the next OnEnable reveals only
        // a group that was completed while the panel was hidden.
        isBigLevelComp = updateThroughGift(levelID);
        petGuide = false;
        // Snaps the scroll view straight to the spring target. The clip offset is set to the
        // opposite x so that the visible region stays matched to the moved transform.
        if (sp.target != levelScroll.transform.localPosition)
        {
            levelScroll.transform.localPosition = sp.target;
            UIPanel mp = levelScroll.GetComponent<UIPanel>();
            Vector2 offs = mp.clipOffset;
            offs.x = -sp.target.x;
            mp.clipOffset = offs;
        }
    }
    /// <summary>
    /// Each entry is "count-offset". For example, "10-20" covers mission ids 21 to 30. An id in no
    /// group returns 0.
    /// </summary>
    public int GetWordID(int missionId)
    {
        for (int i = 0; levelManage != null && i < levelManage.Length; i++)
        {
            string[] group = levelManage[i].Split('-');
            int pre = int.Parse(group[1]);
            int next = pre + int.Parse(group[0]);
            if (missionId > pre && missionId <= next)
                return i;
        }
        return 0;
    }
    /// <summary>
    /// 是否满星，满星返回true，否则返回false
    /// </summary>
    /// <param name="leveld"></param>
    /// <returns></returns>
    public bool updateThroughGift(int leveld)
    {
        bool flag=true;
        if (levelManage == null || levelManage.Length <= leveld)
            return  false;
        var group = levelManage[leveld].Split('-');
        int lNum = int.Parse(group[0]);
        int offset = int.Parse(group[1]);
        for (int i = offset; i < offset + lNum; i++)
        {
            if (GameRecordUtil.GetMissionStar(i + 1) < ConfigManager.Instance.GetLevelConfig(i + 1).star)
            {
                flag = false;
                break;
            }
        }
        return flag;
    }
    void OpenEggsEff()
    {
        EffOPenGetbtn.SetActive(true);
    }
    void Start()
    {
        // The visible band is the scroll x plus or minus half the clip width. Eggs outside it are
        // hidden each frame.
        ShowMindis = levelScroll.transform.localPosition.x - levelScroll.panel.baseClipRegion.z / 2f;
        ShowMaxdis = levelScroll.transform.localPosition.x + levelScroll.panel.baseClipRegion.z / 2f;
        WDebug.WLog("minDis:" + ShowMindis + "   MaxDIs:" + ShowMaxdis);
        eggsPos = new float[eggs.Length];
        eggsP = new Vector3[eggs.Length];
        for (int i = 0; i < eggs.Length; i++)
        {
            eggsP[i] = eggs[i].transform.localPosition;
            // The egg's x is summed through its parent and grandparent, so updateAllEggsShow only
            // has to add the scroll view's current x.
            eggsPos[i] = eggs[i].transform.localPosition.x + eggs[i].transform.parent.localPosition.x + eggs[i].transform.parent.parent.localPosition.x;
        }
        updateMaxLevel(true);
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            #region 红包dialog
            // Escape is ignored while the reward dialog or the role upgrade panel is open.
            if (HongBaoDialog.Instance != null && HongBaoDialog.Instance.gameObject.activeSelf)
            {
                return;
            }
            #endregion
            #region 升级界面
            GameObject roleupPanel = UIManager.instance.GetPanel("RoleupPanel");
            if (roleupPanel != null && roleupPanel.activeSelf)
            {
                return;
            }
            #endregion
            GameObject lockPanelObj = UIManager.instance.GetPanel("Panel_UNLOCK");
            // While the unlock panel is open, Escape is consumed by nothing here and the rest of
            // Update still runs.
            if (lockPanelObj != null && lockPanelObj.activeSelf)
			{
			}
            else
            {
                // During a gift reveal with its claim button visible, Escape claims the gift
                // instead of leaving the panel.
                if (EffOPenGetbtn.activeSelf)
                {
                    OnClickGetEggs();
                }
                else
                {
                    OnBack();
                }
                return;
            }
        }
        updateAllEggsShow();
        // The left arrow is hidden on page 0 and the right arrow on the last page (eggs.Length -
        // 1).
        if (levelID == 0)
        {
            if (leftOrRight[0].activeSelf)
            {
                leftOrRight[0].SetActive(false);
            }
        }
        else
        {
            if (!leftOrRight[0].activeSelf)
            {
                leftOrRight[0].SetActive(true);
            }
        }
        if (levelID == eggs.Length - 1)
        {
            if (leftOrRight[1].activeSelf)
            {
                leftOrRight[1].SetActive(false);
            }
        }
        else
        {
            if (!leftOrRight[1].activeSelf)
            {
                leftOrRight[1].SetActive(true);
            }
        }
        updateAllPoint(levelID);
    }
    public void setviewpos(float x1,float x2)
    {
        viewpos[0] = x1;
        viewpos[1] = x2;
    }
    /// <summary>
    /// 宠物蛋图标的显示
    /// </summary>
    void updateAllEggsShow()
    {
        // Egg visibility is frozen while a gift reveal overlay is shown.
        if (EffOPenBg.activeSelf)
             return;
        tempcount++;
        for (int i = 0; i < eggs.Length; i++)
        {
            float currpos = eggsPos[i] + levelScroll.transform.localPosition.x;
            if (currpos < ShowMaxdis && currpos > ShowMindis)
            {
                // An egg is shown in the visible band only while its pet marker is still active.
                if (!eggs[i].activeSelf && PetOpen[i].activeSelf)
                {
                    eggs[i].SetActive(true);
                }
            }
            else
            {
                if (eggs[i].activeSelf)
                {
                    eggs[i].SetActive(false);
                }
            }
        }
        float dis = sp.target.x;
        // Truncation gives the page index. For example, a target of -1280 with a width of 640
        // gives page 2.
        int pageIndex = Mathf.Abs((int)(dis / Viewwidth));
        // Computed before this frame's sample is written. Together with the check below, the page
        // only changes after two consecutive matching sample pairs, meaning the scroll has
        // settled.
        isLastEqu = viewpos[0] != viewpos[1];//是否一直在变化
        viewpos[tempcount % 2] = levelScroll.transform.localPosition.x;
        if (!isLastEqu && viewpos[0] == viewpos[1] && levelID != pageIndex)
        {
            LevelEffects[levelID].SetActive(false);
            levelID = pageIndex;
            LevelEffects[levelID].SetActive(true);
            isBigLevelComp = updateThroughGift(levelID);

            if (levelID == 0)
            {
                if (leftOrRight[0].activeSelf)
                {
                    leftOrRight[0].SetActive(false);
                }
            }
            else
            {
                if (!leftOrRight[0].activeSelf)
                {
                    leftOrRight[0].SetActive(true);
                }
            }
            if (levelID == eggs.Length - 1)
            {
                if (leftOrRight[1].activeSelf)
                {
                    leftOrRight[1].SetActive(false);
                }
            }
            else
            {
                if (!leftOrRight[1].activeSelf)
                {
                    leftOrRight[1].SetActive(true);
                }
            }
        }
        // The unlock effect shows only when the view is still. While dragging, it is hidden.
        if (viewpos[0] == viewpos[1])
        {
            updateMaxLevel(true);
        }
        else
        {
            updateMaxLevel(false);
        }
    }
    /// <summary>
    /// Marks dot id with one sprite and all the others with a second sprite. The name is compared
    /// first, so MakePixelPerfect only runs on dots that actually change.
    /// </summary>
    void updateAllPoint(int id)
    {
        for (int i = 0; i < PointShow.Length; i++)
        {
            if (i == id)
            {
                if (!PointShow[i].spriteName.Equals("lvsediandian"))
                {
                    PointShow[i].spriteName = "lvsediandian";
                    PointShow[i].MakePixelPerfect();
                }
            }
            else if (!PointShow[i].spriteName.Equals("kongdiandian"))
            {
                PointShow[i].spriteName = "kongdiandian";
                PointShow[i].MakePixelPerfect();
            }
        }
    }
    #region RolesBuy
    public void BuyRolesLogic()
    {
        if (!isBigLevelComp && updateThroughGift(levelID))
        {
            return;
        }
    }
    private bool isAllRoleBuy = true;
    /// <summary>
    /// 取消所有角色购买界面
    /// </summary>
    public void RolesBuyCancle()
    {
        musicManager.self.onClickBtn();
    }
    /// <summary>
    /// 进入所有角色购买界面
    /// </summary>
    public void PayAllHerosLevelUp()
    {
        musicManager.self.onClickBtn();
        // While isAllRoleBuy is true, this shows the alert and does not start the payment.
        if (isAllRoleBuy)   //是否已经购买所有角色
        {
            UITipsShow.self.showAlertTip("所有角色已解锁！");
            return;
        }
        ZPStudio.TSingleton<PaymentManager>.Instance.StartPayment(ChargeID.AllRoleUnlock);
    }
    private bool isOK = true;
    /// <summary>
    /// 选完角色如何操作
    /// </summary>
    public void AllRolesBuyCallback()
    {
        isAllRoleBuy = true;
        RolesBuyCancle();
    }
    #endregion

    public void SetPrePanel(GameObject obj)
    {
        PrePanel = obj;
    }

    public    GameObject[] leftOrRight;
    /// <summary>
    /// The button's GameObject name picks the direction. Page n sits at target.x = -n * clip width,
    /// so page 0 is at 0.
    /// </summary>
    public void OnleftOrRight(GameObject obj)
    {
        musicManager.self.onClickBtn();
        float dis =  levelScroll.panel.baseClipRegion.z;
        switch (obj.name)
        {
            case "onLeft":

               
                if (levelID == 0)
                {
                    WDebug.WLog("当前已到最小！");
                    return;
                }
                Vector3 on_target = sp.target;
                if (on_target.x >= 0)
                {
                    WDebug.WLog("当前已到最小！");
                    leftOrRight[0].SetActive(false);
                    return;
                }
                else
                {
                    // Moving from page 1 to page 0 also hides the left arrow.
                    if (on_target.x == -dis)
                    {
                        leftOrRight[0].SetActive(false);
                    }

                    on_target.x += dis;

                    sp.target = on_target;
                    sp.enabled = true;

                    if (!leftOrRight[1].activeSelf)
                    {
                        leftOrRight[1].SetActive(true);
                    }
                }
                isOK = true;
                break;
            case "onRight":
                // The page count is the number of level group configs, so the last page sits at
                // -(len - 1) * width.
                int len = ConfigManager.Instance.GetGameLevelsConfig().Count;
                if (levelID == len - 1)
                {
                    WDebug.WLog("当前已到最大！");
                    return;
                }
                Vector3 target = sp.target;
                if (target.x <= -(len - 1) * dis)
                {
                    WDebug.WLog("当前已到最大！");
                    leftOrRight[1].SetActive(false);
                    return;
                }
                else
                {
                    // Moving onto the last page hides the right arrow.
                    if (target.x == -(len - 2) * dis)
                    {
                        leftOrRight[1].SetActive(false);
                    }
                    target.x -= dis;

                    sp.target = target;
                    sp.enabled = true;
                    if (!leftOrRight[0].activeSelf)
                    {
                        leftOrRight[0].SetActive(true);
                    }
                }
                isOK = true;
                break;
            default:
                isOK = true;
                break;
        }
        LevelEffects[levelID].SetActive(false);
        // levelID is rederived from the new target. For example, a target of -640 with a width of
        // 640 gives page 1, and its dot and effect follow.
        levelID = Mathf.Abs((int)(sp.target.x / Viewwidth));
        LevelEffects[levelID].SetActive(true);
        isBigLevelComp = updateThroughGift(levelID);
        WDebug.WLog("LevelID:" + levelID);
        for (int i = 0; i < PointShow.Length; i++)
        {
            if (i == levelID)
            {
                if (!PointShow[i].spriteName.Equals("lvsediandian"))
                {
                    PointShow[i].spriteName = "lvsediandian";
                    PointShow[i].MakePixelPerfect();
                }
            }
            else if (!PointShow[i].spriteName.Equals("kongdiandian"))
            {
                PointShow[i].spriteName = "kongdiandian";
                PointShow[i].MakePixelPerfect();
            }
        }
    }
    /// <summary>
    /// Moves to page id relative to where the target currently is. For example, from page 2 to id 3
    /// with a width of 640, target.x drops by 640. The arrow check below uses the scroll view's
    /// child count as the number of pages.
    /// </summary>
    public void NextPage(int id)
    {
        int off;
        SpringPanel sp = levelScroll.GetComponent<SpringPanel>();
        if (sp == null)
        {
            return;
        }
        LevelEffects[levelID].SetActive(false);
        levelID = Mathf.Abs((int)(sp.target.x / Viewwidth));
        LevelEffects[levelID].SetActive(true);
        off = id - levelID;
        float dis = levelScroll.panel.baseClipRegion.z;
        Vector3 target = levelScroll.GetComponent<SpringPanel>().target;
        target.x -= dis * off;
        sp.target = target;
        sp.enabled = true;
        LevelEffects[levelID].SetActive(false);
        levelID = Mathf.Abs((int)(levelScroll.GetComponent<SpringPanel>().target.x / Viewwidth));
        LevelEffects[levelID].SetActive(true);
        for (int i = 0; i < PointShow.Length; i++)
        {
            if (i == levelID)
            {
                if (!PointShow[i].spriteName.Equals("lvsediandian"))
                {
                    PointShow[i].spriteName = "lvsediandian";
                    PointShow[i].MakePixelPerfect();
                }
            }
            else if(!PointShow[i].spriteName.Equals("kongdiandian"))
            {
                PointShow[i].spriteName = "kongdiandian";
                PointShow[i].MakePixelPerfect();
            }
        }
        if (target.x <= -(levelScroll.transform.childCount - 1) * dis)
        {
            leftOrRight[1].SetActive(false);
            return;
        }
        else
        {
            if (target.x == -(levelScroll.transform.childCount - 2) * dis)
            {
                leftOrRight[1].SetActive(false);
            }
            if (!leftOrRight[0].activeSelf)
            {
                leftOrRight[0].SetActive(true);
            }
        }
        
    }
    /// <summary>
    /// Returns to the role and menu panels and also hides any guide overlay.
    /// </summary>
    public void OnBack()
    {
        musicManager.self.onClickBtn();
        UIManager.instance.ShowPanel("Role_Panel", 0, true);
        UIManager.instance.ShowPanel("PublicMenuPanel", 0, true);
        UIManager.instance.HidePanel("Panel_MISSION_New");
        guideContent.SetActive(false);
    }

    public void ClickBuyPhysi()
    {
       
    }
    public GameObject guideContent;
    public bool petGuide = false;
    /// <summary>
    /// Editor context-menu helper. For each MissionStar, it collects the children named "1" to "n"
    /// as its stars and sets its levelID to its position in the hierarchy.
    /// </summary>
    [ContextMenu("initConfig")]
    public void initConfig()
    {
        MissionStar[] ms = transform.GetComponentsInChildren<MissionStar>(true);
        for (int i = 0; i < ms.Length; i++)
        {
            int childCount = ms[i].transform.childCount;
            ms[i].stars = new UISprite[childCount];
            for (int j = 0; j < childCount; j++)
            {
                GameObject go = ms[i].transform.FindChild((j + 1).ToString()).gameObject;
                ms[i].stars[j] = go.GetComponent<UISprite>();
                ms[i].levelID = i;
            }
        }
        // Pairs each MissionItem with the MissionStar at the same hierarchy index, so both need
        // the same order and at least as many stars as items.
        MissionItem[] MI = transform.GetComponentsInChildren<MissionItem>(true);
        for (int i = 0; i < MI.Length; i++)
        {
            MI[i].star = ms[i].gameObject;

        }
    }
    /// <summary>
    /// Shows the guide overlay and starts the pet guide on the role panel.
    /// </summary>
    public void doGuide()
    {
        guideContent.SetActive(true);
        UIManager.instance.GetPanel("Role_Panel").GetComponent<RoleRelatePanel>().petGuide();
    }
}
