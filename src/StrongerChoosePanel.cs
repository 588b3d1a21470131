/*
 * Upgrade-choice panel that slides its "all" child in on every enable and refreshes the role
 * upgrade row. Awake caches the child's tween curve and endpoints. OnEnable replays that tween
 * from the start and calls UpdateAllDatas, which sets the button text, the RoleFloat marker and
 * the star sprites from saved role levels. OnClose and GoRole choose their route from whether the
 * completion panel is open and whether PreWindow is a DieOverPanel2.
 */
using UnityEngine;

public class StrongerChoosePanel : MonoBehaviour {

	public GameObject RoleFloat;
	public GameObject PetFloat;
	public GameObject WeaponFloat;
	public UILabel RoleBuyLevel;
	public UILabel PetBuyLevel;
	public UILabel WeaponBuyLevel;
	public RoleProperty RoleLevel;
	public RoleProperty PetLevel;
	public RoleProperty WeaponLevel;

	/// <summary>
	/// Set by whoever opens this panel; a DieOverPanel2 here makes OnClose and GoRole go back
	/// through Back2MainUI instead of just hiding.
	/// </summary>
	[HideInInspector]
	public GameObject PreWindow = null;

    private GameObject all = null;
    
    public GameObject zuanshiSprit;
    public UILabel zuanshiLabel;

    /// <summary>
    /// 动画参数
    /// </summary>
    AnimationCurve curves;
    Vector3 prePos;
    Vector3 toPos;
    /// <summary>
    /// 动画滑入滑出时间
    /// </summary>
    public float comeTime = 1f;
    /// <summary>
    /// 动画在中途停顿的时间
    /// </summary>
    public float ShowTime = 0.2f;

    /// <summary>
    /// 推荐页面，默认隐藏
    /// </summary>
    GameObject showRecommand = null;

    int payHeroID;

	void Awake() {
        all = transform.FindChild("all").gameObject;
        TweenPosition tp = all.GetComponent<TweenPosition>();
        curves = tp.animationCurve;
        prePos = tp.from;
        toPos = tp.to;
	}

    // Use this for initialization
    void Start () {
	}

    void OnEnable()
    {
        // Snapping to the cached start first makes every opening slide from the same place, even
        // if the last slide was cut off.
        all.transform.localPosition = prePos;
        TweenPosition tp = TweenPosition.Begin(all, comeTime, toPos);
        tp.ResetToBeginning();
        tp.animationCurve = curves;
        tp.PlayForward();

        UpdateAllDatas();
    }

    bool needShow = false;
    public void UpdateAllDatas() {
        
		// needShow is true when any role, numbered 1 to RoleCount, is below RoleMaxLevel;
		// OnRoleUpdate reads it later.
		needShow = false;
		for (int i = 0; i < ConfigManager.Instance.RoleCount; i++) {
			if (GameRecordUtil.GetRoleLevel (i+1) < ConfigManager.Instance.RoleMaxLevel) {
				needShow = true;
				break;
			}
		}

		if (needShow) {
            if (!RoleFloat.activeSelf)
            {
                RoleFloat.SetActive(true);
            }
			int currLevel = GameRecordUtil.GetRoleLevel (GameRecordUtil.GetInt ("RoleID"));
			if (currLevel < ConfigManager.Instance.RoleMaxLevel) {
				RoleBuyLevel.text = "升级";
				// Stars up to currLevel take "xing02" and the rest take "xing01"; at level 2 with
				// five stars that is two and three.
				ComFunction.self.ChangeImgName (RoleLevel.levels, currLevel, "xing02", "xing01", true);
			} else {
				RoleBuyLevel.text = "已满";
                // Other roles may still be upgradable, but the marker is hidden because the
                // selected role is maxed.
                RoleFloat.SetActive(false);
				ComFunction.self.ChangeImgName (RoleLevel.levels, ConfigManager.Instance.RoleMaxLevel, "xing02", "xing01", true);
			}
		} else {
			RoleBuyLevel.text = "已满";
			RoleFloat.SetActive (false);
			ComFunction.self.ChangeImgName (RoleLevel.levels, ConfigManager.Instance.RoleMaxLevel, "xing02", "xing01", true);
		}
	}

    

    // Update is called once per frame
    void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {

            if (HongBaoDialog.Instance != null && HongBaoDialog.Instance.gameObject.activeSelf)
            {
                return;
            }
            else

            OnClose();
        }
	}

	/// <summary>
	/// If the completion panel is not active and PreWindow is not set, only the click sound plays
	/// and the panel stays open.
	/// </summary>
	public void OnClose() {
        musicManager.self.onClickBtn();
		if (UIManager.instance.GetPanel("game_COMPLETE") != null && UIManager.instance.GetPanel("game_COMPLETE").activeSelf)
        {
            gameObject.SetActive(false);
        }else
        if (PreWindow != null)
        {
            if (PreWindow.GetComponent<DieOverPanel2>() != null)
            {
                UIManager.instance.Back2MainUI(UIPanelNames.MissionPanel);
            }
            else
            gameObject.SetActive(false);
        }
    }

	public void OnPayHeroCallBack(bool IsWin) {
		if (IsWin) {
			// Adds one level to the selected role only on a successful payment.
			GameRecordUtil.AddRoleLevel (GameRecordUtil.GetInt ("RoleID"), 1);
		}
	}
		
	/// <summary>
	/// Uses needShow from the last UpdateAllDatas, so role levels that changed since then are not
	/// seen here.
	/// </summary>
	public void OnRoleUpdate() {
        musicManager.self.onClickBtn();
		if (needShow) {
			int currLevel = GameRecordUtil.GetRoleLevel (GameRecordUtil.GetInt ("RoleID"));
			if (currLevel < ConfigManager.Instance.RoleMaxLevel) {
			} else {
				UITipsShow.self.showAlertTip("Max level reached.");
			}
		} else {
			UITipsShow.self.showAlertTip ("All roles have reached max level!");
		}
	}


	/// <summary>
	/// Returns to the role panel through Back2MainUI after a finished level or from a death panel;
	/// otherwise it hides the mission panel and opens the role and menu panels on top.
	/// </summary>
	public void GoRole() {
        if (UIManager.instance.GetPanel("game_COMPLETE") != null && UIManager.instance.GetPanel("game_COMPLETE").activeSelf)
        {
            UIManager.instance.Back2MainUI("Role_Panel");
        }
        else
        if (PreWindow != null && PreWindow.GetComponent<DieOverPanel2>() != null)
		{
			UIManager.instance.Back2MainUI ("Role_Panel");
		}
		else {
			UIManager.instance.HidePanel (UIPanelNames.MissionPanel, false);
			UIManager.instance.ShowPanel ("Role_Panel", 0, true);
			UIManager.instance.ShowPanel ("PublicMenuPanel", 0, true);
		}
	}
}
