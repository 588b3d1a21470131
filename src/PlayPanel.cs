/*
 * Drives the in-game HUD: coin and nut counts, heart icons, star icons, the magnet and armor
 * timers, and the touch buttons that forward jump, throw and move input to PlayerControl and
 * MoveController. Awake subscribes UpdateUI to playerStat.statEvent. Update watches Escape for
 * pausing on each frame, and FixedUpdate refreshes the timers and stars. Pausing sets
 * Time.timeScale to 0 and hides this panel, and OnResume restores it. The static self is what
 * ScoreManager uses to reach this panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayPanel : MonoBehaviour
{
    public static PlayPanel self;
    public UILabel coinLabel;
    public UILabel nutCountLabel;
    public GameObject MagnetCDbutton;
    public GameObject leftButton;
    public GameObject rightButton;
    public GameObject leftArrow;
    public GameObject rightArrow;
    public GameObject jumpButton;
    public GameObject throwButton;
    public GameObject guideObj;

    /// <summary>
    /// Heart icons: the icon at index i is visible while i is less than PlayerControl.self.UIHP.
    /// </summary>
    public GameObject[] bloods;

    public LayerMask layerMask;
    /// <summary>
    /// Star icons: OnEnable hides the first three, and UpdateGrid shows the first TmpRecordMgr.Star
    /// of them. Star must therefore stay within the array length.
    /// </summary>
    public GameObject[] stars;

    public UILabel MagentTime;
    public UILabel AmourTime;
    public GameObject AmourObject;    

    private float speed;
    private bool isMoving;
    public float delayStartTime;
    public float delayStopTime;
    public GameObject attackEffect;
    public GameObject coinSprite;
    private TweenScale ts;
    /// <summary>
    /// Set by callers before they call UpdateUI, to make the coin icon pulse once; UpdateUI clears
    /// it afterwards.
    /// </summary>
    public bool isCoinUp;
    public GameObject hurtEffect;
    public TweenScale tsAttack;
    public GameObject esayJoy;
    public UISprite AttackImage;  
    public UISprite AttackCD;
    private TmpRecordMgr recoardManager;
    private GameObject changeHeart;
    private bool toggleTxt;

    #region Monobehaviour event

    /// <summary>
    /// UpdateBlood reads PlayerControl.self, so the player must already exist when this panel
    /// awakes.
    /// </summary>
    void Awake()
    {
        self = this;

        recoardManager = TmpRecordMgr.Instance;
        recoardManager.playerStat.statEvent += UpdateUI;
        UpdateUI();
        UpdateBlood(false);
        // ts is assigned after the first UpdateUI call, and that call touches ts only when
        // isCoinUp is true.
        ts = coinSprite.GetComponent<TweenScale>();   
    }

    /// <summary>
    /// 改变攻击图片
    /// </summary>
    public void ChangeAttackImage() {
        AttackImage.spriteName="榛果";
        AttackImage.MakePixelPerfect();
    }

    #region 该方法是假引导的一部分

    /// <summary>
    /// On the scenes test1 and game02, the throw button stays hidden while a GuideAttack object
    /// exists and no demo control is active; every other scene shows it. Test games skip the whole
    /// method.
    /// </summary>
    public void initBtnEnable()
    {
        if (CameraControl.self!=null&&CameraControl.self.IsTestGame)
            return;
        LevelData data = ConfigManager.Instance.GetLevelConfig(recoardManager.CurrentMission);
        if (data.scname == "test1" || data.scname == "game02")
        {
            GameObject guideAttack = GameObject.Find("GuideAttack");
            throwButton.SetActive(guideAttack == null || null != GuideControl.GetInDemoControl());
        }
        else
        {
            throwButton.SetActive(true);
        }

        UpdateBlood(false);
    }
    #endregion

    /// <summary>
    /// Re-enables the player's touch collider and resets the three star icons so that UpdateGrid
    /// can light the collected count again. It then refreshes the counters and shows the boss UI.
    /// The loop assumes stars has at least three entries.
    /// </summary>
    void OnEnable()
    {
        //InitPlayer就是游戏的角色，Touch是它以下挂载的一个碰撞区间
        InitPlayer.touch.SetActive(true);
        for (int i = 0; i < 3; i++)
        {
            stars[i].SetActive(false);
        }

        coinLabel.text = "X " + GameRecordUtil.GetCurrency(UICurrencyType.Coin);
        UpdateUI();
        UIManager.instance.ShowBossUI();
        ChangeAttackImage();
    }

    void OnDisable()
    {
        if (InitPlayer.touch != null)
            InitPlayer.touch.SetActive(false);
        UIManager.instance.HideBossUI();
        // Releasing the move buttons here clears MoveController's movement, so the player does not
        // keep moving while this panel is hidden.
        OnControlButtonRelease();
    }
 
    IEnumerator showPhySprite()
    {
        yield return new WaitForSeconds(1.0f);
        ScoreManager.self.CraateFruit(ScoreManager.self.fruit.phy, 1f);
    }

    void Update()
    {
        // Input is read first, then the attack cooldown overlay is refreshed.
        UpdateControl();
        UpdateAttackCD();
    }

    /// <summary>
    /// 这份代码移植向手机（用户手指攻击CD）
    /// </summary>
    private void UpdateAttackCD() {
        // While a player exists, the cooldown overlay is kept hidden and the nut count is kept
        // visible on every frame.
        if (PlayerControl.self) {
            AttackCD.gameObject.SetActive(false);         
            if(!nutCountLabel.gameObject.activeSelf)
                nutCountLabel.gameObject.SetActive(true);
        }
    }

    private void FixedUpdate()
    {
        UpdateGrid();
    }

    /// <summary>
    /// 按键控制的处理过程
    /// </summary>
    private void UpdateControl()
    {
        // 游戏死亡状态，不额外的判断键盘按键逻辑。
        if (PlayerControl.self.slideStopTime != 0)
            return;
        // 游戏暂未开始，不额外的判断键盘按键逻辑。
        if (Time.timeScale == 0f)
            return;
        // Reaching this point means the player is not in its slide-stop state and time is running.
        // isMoving is cleared here and set again by PhyCollder if the pointer is over a move
        // button.
        isMoving = false;
        //如果按了回退键
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            WDebug.WLog("Input.GetKeyDown");
            // Escape is ignored while a HongBaoDialog or the DieOverPanel is showing, or during
            // the demo. Otherwise OnPause decides whether pausing is allowed.
            if (HongBaoDialog.Instance != null && HongBaoDialog.Instance.gameObject.activeSelf)
                return;

            if (UIManager.instance.GetPanel("DieOverPanel") != null && UIManager.instance.GetPanel("DieOverPanel").activeSelf)
                return;

            //引导过程不支持暂停
            if (DemoPanel.isInDemo())
                return;


            OnPause();
        }
        PhyCollder();
    }

    private void PhyCollder()
    {
        // Casts a ray from the UI camera through the mouse position. A hit on the left or right
        // button sets isMoving. The cast is skipped during the demo.
        Ray ray = UICamera.currentCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (!DemoPanel.isInDemo() && Physics.Raycast(ray, out hit))
            {
                if (hit.collider.gameObject == leftButton)
                {
                    isMoving = true;
                }
                else if (hit.collider.gameObject == rightButton)
                {
                    isMoving = true;
                }
                else if (hit.collider.gameObject == jumpButton)
                {
                    if (PlayerControl.self.flight.flightEnable)
                    {

                    }
                }
                else if (hit.collider.gameObject == throwButton)
                {

                }
            }
    }

    #endregion

    #region public methods

    public void UpdateBlood(bool isHurt)
    {
        int playerHP = PlayerControl.self.UIHP;
        // The coroutine needs this object active, which is why activeSelf is checked. Example:
        // with 5 hearts and UIHP 3 after a hit, bloods[3] plays its scale tween and the other
        // hearts are refreshed later. Without a hurt flag, or with HP at or beyond the array
        // length, all hearts are set at once.
        if (isHurt && playerHP < bloods.Length && base.gameObject.activeSelf)
        {
            changeHeart = bloods[playerHP];
            StartCoroutine(UpdateEffect());
        }
        else
        {
            for (int i = 0; i < bloods.Length; ++i)
                bloods[i].SetActive(i < playerHP);
        }
    }

    /// <summary>
    /// This overload hides every heart regardless of HP.
    /// </summary>
    public void UpdateBlood()
    {
        for (int i = 0; i < bloods.Length; ++i)
            bloods[i].SetActive(false);        
    }

    /// <summary>
    /// Waits 0.5 s of scaled time for the heart tween, so the wait stalls while the game is paused.
    /// Unless the player is dead, it then refreshes the hearts from the current UIHP and spawns the
    /// hurt effect at the heart that changed.
    /// </summary>
    IEnumerator UpdateEffect()
    {
        TweenScale t = changeHeart.GetComponent<TweenScale>();
        t.enabled = true;
        t.ResetToBeginning();
        t.PlayForward();

        yield return new WaitForSeconds(0.5f);

        if (!PlayerControl.self.isXiongdaDead)
        {
            for (int i = 0; i < bloods.Length; ++i)
                bloods[i].SetActive(i < PlayerControl.self.UIHP);
            destoryEffect();
        }
    }

    void destoryEffect()
    {
        GameObject obj = (GameObject)Instantiate(hurtEffect, changeHeart.transform.position, Quaternion.identity);
        // The spawned hurt effect removes itself after 1 s.
        Destroy(obj, 1.0f);
    }

    public void OnJump()
    {
        //点击跳跃的时候防止点的太密集了。
        if(PlayerControl.self.isCanJumpOrThrow())
        {
            // When the player can jump or throw, a jump is requested through wantedJumpTime.
            // Otherwise, if flight is enabled, the press holds flight and enters the DoubleJump
            // guide until OnJumpRelese clears it.
            PlayerControl.self.wantedJumpTime = 0.1f;
        }
        else if (PlayerControl.self.flight.flightEnable)
        {
            WDebug.WLog("触发jumpButton");
            PlayerControl.self.flight.isFlightPressed = true;
            GuideControl.Enter(GuideControl.GuideType.DoubleJump);
        }
    }

    public void OnJumpRelese()
    {
        if (PlayerControl.self.flight.flightEnable)
        {
            PlayerControl.self.flight.isFlightPressed = false;
        }
    }

    public void OnThrow()
    {
        if (PlayerControl.self.isCanJumpOrThrow())
        {
            PlayerControl.self.ApplyThrow();
        }
    }

    public void OnPause()
    {
        if (GameState.state == eGameState.dead) return;
        // Pause is refused while dead, within 5 seconds of playerStat.gameTime, or when already
        // paused. Example: with gameTime 10, Time.time 14 gives 4 and nothing happens; at 16 the
        // pause panel opens and this panel hides.
        if (Time.time - recoardManager.playerStat.gameTime > 5)
        {
            if (Time.timeScale == 0)
                return;
            Time.timeScale = 0;
            gameObject.SetActive(false);
            UIManager.instance.ShowPanel("game_PAUSE", 100);
        }
    }


    public void OnResume()
    {
        Time.timeScale = 1;
        UIManager.instance.HidePanel("game_PAUSE");
        UIManager.instance.ShowPanel("game_running");
    }

    /// <summary>
    /// Shows DieOver3Panel when IsHasRoleLevelMoreThan2 returns false, and DieOverPanel otherwise.
    /// </summary>
    public void GameOver()
    {
        UIManager.instance.HidePanel("game_running");
        if (!GameRecordUtil.IsHasRoleLevelMoreThan2())
        {
            WDebug.WLog("第一次");
            UIManager.instance.ShowPanel("DieOver3Panel");
        }
        else
        {
            UIManager.instance.ShowPanel("DieOverPanel", 100);
        }
    }

    /// <summary>
    /// 载入界面完成，中播放游戏开始的特效。
    /// </summary>
    public void InitOver()
    {
        gameObject.SetActive(true);
    }

    public void GameComplete()
    {
        UIManager.instance.HidePanel("game_running");
        UIManager.instance.ShowPanel("game_COMPLETE", 100);
    }
    public void UpdateUI()
    {
        if (isCoinUp)
        {
            ts.ResetToBeginning();
            ts.PlayForward();
        }
        //收集到的毛线球更新。
        coinLabel.text = "X " + GameRecordUtil.GetCurrency(UICurrencyType.Coin);
        // A NutCount of exactly -999 blanks the label; any other value, including zero and
        // negative values, is shown as a number.
        if (recoardManager.playerStat.NutCount == -999){
            nutCountLabel.text = string.Empty;
        }else{
        nutCountLabel.text =string.Empty+recoardManager.playerStat.NutCount;}

        isCoinUp = false;
    }
    //激活护盾
    public void ActiveArmor()
    {
        // Grants 5 seconds of invincibility and decrements the saved Armor count.
        PlayerControl.self.invincibleStopTime = 5f;
        DataUtil.SetInt("Armor", DataUtil.GetInt("Armor") - 1);
        UpdateUI();
    }
    //激活磁铁技能
    public void ActiveMagnet()
    {
        // With magnets in stock, it starts a 5 second magnet, spends one and records the use as
        // cost item 4. With none in stock, it opens the purchase flow and freezes time 0.1 s later
        // through SetTimePause.
        if (GameRecordUtil.GetCurrency(UICurrencyType.Tools2_Magnet) > 0)
        {
            PlayerControl.self.MangetStart(5f);
            GameRecordUtil.AddCurrency(UICurrencyType.Tools2_Magnet, -1);
            // 加消费计数
            TmpRecordMgr.Instance.AddCostItem(4, 1);
            UpdateUI();
        }
        else
        {
            Invoke("SetTimePause",0.1f);
            GameRecordUtil.BuyCurrency(UICurrencyType.Tools2_Magnet, 10, true);
        }
    }

    public void SetTimePause() { Time.timeScale = 0; }
    //宠物技能激活
    public void OnPetSkill()
    {
    }
    private void UpdateGrid()
    {

        // Runs on every physics step. Each timer object is shown only while its time is above
        // zero, and the time is truncated to whole seconds. Example: a magnetTime of 7.6 shows
        // 00:07, and 12.2 shows 00:12.
        MagnetCDbutton.SetActive(PlayerControl.self.magnetTime>0);
        int invincibleTime= (int)PlayerControl.self.invincibleStopTime;          
        AmourObject.SetActive(invincibleTime>0);
        if(AmourTime.gameObject.activeSelf)
            AmourTime.text="00:0"+invincibleTime;
        if (MagentTime.gameObject.activeSelf) {
            int i = (int)PlayerControl.self.magnetTime;
            if(i>=10){
                MagentTime.text ="00:"+i.ToString();
            }else{
                MagentTime.text ="00:0"+i.ToString();
            }
            
        }
        // Stars are only switched on here; OnEnable is what hides them again.
        for (int i = 0; i < recoardManager.Star; i++)
        {
            stars[i].SetActive(true);
        }
    }

    public void CheckBoss(Transform bossTrans)
    {
    }

    /// <summary>
    /// Stops the player, releases flight, hides the panel and stops pending coroutines such as the
    /// heart tween wait.
    /// </summary>
    public void DisableUI()
    {
        PlayerControl.self.speed = 0f;
        PlayerControl.self.flight.isFlightPressed = false;
        gameObject.SetActive(false);
        StopAllCoroutines();
    }

    public float flashTime = 0.5f;
    public Color flashColor = Color.yellow;
    /// <summary>
    /// 没有找到合适提示金币位置，金币闪动提示用户。
    /// </summary>
    public void flshLabel()
    {
        StartCoroutine(flash());
    }

    /// <summary>
    /// Alternates the coin label between flashColor and white three times, each phase lasting
    /// flashTime seconds. With 0.5 the flash takes 3 seconds and always ends on white.
    /// </summary>
    public IEnumerator flash()
    {
        for(int i=0;i<3;i++){
            coinLabel.color = flashColor;
            yield return new WaitForSeconds(flashTime);
            coinLabel.color = Color.white;
            yield return new WaitForSeconds(flashTime);
        }
        
    }

    /// <summary>
    /// 是否使用UIJoystick
    /// </summary>
    /// <param name="pShow"></param>
    public void ShowUIJoyStick(bool pShow)
    {
    }

    #endregion

    public void OnGUI()
    {
    }

    /// <summary>
    /// Press handlers set MoveController moving in one direction; the release handler, also called
    /// from OnDisable, stops it.
    /// </summary>
    public void OnRightButtonPress()
    {
        MoveController.self.isInMove = true;
        MoveController.self.playerMoveControl = PlayerMoveControl.Right;
    }

    public void OnControlButtonRelease()
    {
        MoveController.self.isInMove = false;
        MoveController.self.playerMoveControl = PlayerMoveControl.Stop;
    }

    public void OnLeftButtonPress()
    {
        MoveController.self.isInMove = true;
        MoveController.self.playerMoveControl = PlayerMoveControl.Left;
    }
}
