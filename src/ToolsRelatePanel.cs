/*
 * Tools shop panel showing diamond and coin counts and a super-gift button, with purchase hooks
 * for items, currency packs and the all-role unlock. Start subscribes UpdateCurrencyCount to
 * GameRecordUtil.CurrencyChanged and OnDestroy removes it, so the labels follow currency changes
 * even while the panel is hidden. The entrance animation runs as a chain: PanelComeOutLogic resets
 * every piece, then each tween's finish calls the next MoveEnd step. Item purchases are tracked in
 * buyID, where -1 means none is pending; OnToolsClick sets it, and BuyCallBack grants the goods
 * and clears it.
 */
using UnityEngine;
using System.Collections.Generic;
using ZPStudio;

public class ToolsRelatePanel : MonoBehaviour {

    public static ToolsRelatePanel self;

	public GoodsShow ShowCurrency;

    public GameObject superGift;

    public AppearShow_Tool AppearEff;
    public AppearControl_Tool AppearConEff;

    // Use this for initialization
    void Start () {
        GameRecordUtil.CurrencyChanged += UpdateCurrencyCount;

        // self is assigned here, so on the first activation OnEnable has already run before self
        // is set.
        self = this;
        ShowToolsMessage();
	}

    void OnDestroy()
    {
        GameRecordUtil.CurrencyChanged -= UpdateCurrencyCount;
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

            OnBack();
        }
    }

    void OnEnable()
    {
        UpdateCurrencyCount();
		if (ShopCreator.Instance) {
            ShopCreator.Instance.OnGiftItemLogic();
        }
        OnAdjustBoxPos();
    }

    public void OnAdjustBoxPos()
    {
        // The button stays shown unless the saved "FirstPayGift" value is 100, and it is toggled
        // only when its current state differs.
        if (GameRecordUtil.GetInt("FirstPayGift") != 100)
        {
            if (!superGift.activeSelf)
            {
                superGift.SetActive(true);
            }
        }
        else
            if (superGift.activeSelf)
            {
                superGift.SetActive(false);
            }
    }

    /// <summary>
    /// Puts each animated piece back at its tween's from position and disables any TweenPosition
    /// left on it, so a new entrance starts clean; the left piece is only repositioned.
    /// </summary>
    void ObjInit()
    {
        if (AppearConEff.center1 != null)
        {
            AppearConEff.center1.transform.localPosition = AppearEff.center1.from;
            TweenPosition tween = AppearConEff.center1.GetComponent<TweenPosition>();
            if (tween != null)
            {
                tween.enabled = false;
            }
        }

        if (AppearConEff.center2 != null)
        {
            AppearConEff.center2.transform.localPosition = AppearEff.center2.from;
            TweenPosition tween = AppearConEff.center2.GetComponent<TweenPosition>();
            if (tween != null)
            {
                tween.enabled = false;
            }
        }

        if (AppearConEff.center3 != null)
        {
            AppearConEff.center3.transform.localPosition = AppearEff.center3.from;
            TweenPosition tween = AppearConEff.center3.GetComponent<TweenPosition>();
            if (tween != null)
            {
                tween.enabled = false;
            }
        }

        if (AppearConEff.center4 != null)
        {
            AppearConEff.center4.transform.localPosition = AppearEff.center4.from;
            TweenPosition tween = AppearConEff.center4.GetComponent<TweenPosition>();
            if (tween != null)
            {
                tween.enabled = false;
            }
        }

        if (AppearConEff.left != null)
        {
            AppearConEff.left.transform.localPosition = AppearEff.left.from;
        }
    }



    void PanelComeOutLogic()
    {
        ObjInit();

        // A missing piece, or one whose from equals its to, is skipped and gets no finish
        // callback, which also stops the rest of the chain.
        if (AppearConEff.center1 != null && AppearEff.center1.from != AppearEff.center1.to)
        {
            TweenPosition tween = TweenPosition.Begin(AppearConEff.center1, AppearEff.outTime1, AppearEff.center1.to);
            tween.from = AppearEff.center1.from;
            tween.to = AppearEff.center1.to;
            tween.PlayForward();
            tween.eventReceiver = gameObject;
            tween.callWhenFinished = "MoveEnd1";
        }
    }

    public void MoveEnd1()
    {
        if (AppearConEff.center2 != null && AppearEff.center2.from != AppearEff.center2.to)
        {
            TweenPosition tween = TweenPosition.Begin(AppearConEff.center2, AppearEff.outTime2, AppearEff.center2.to);
            tween.from = AppearEff.center2.from;
            tween.to = AppearEff.center2.to;
            tween.PlayForward();
            tween.eventReceiver = gameObject;
            tween.callWhenFinished = "MoveEnd2";
        }
    }

    public void MoveEnd2()
    {
        if (AppearConEff.center3 != null && AppearEff.center3.from != AppearEff.center3.to)
        {
            TweenPosition tween = TweenPosition.Begin(AppearConEff.center3, AppearEff.outTime3, AppearEff.center3.to);
            tween.from = AppearEff.center3.from;
            tween.to = AppearEff.center3.to;
            tween.PlayForward();
            tween.eventReceiver = gameObject;
            tween.callWhenFinished = "MoveEnd3";
        }
    }
    /// <summary>
    /// Last step: the left piece and center4 slide together over outTime4, and no further callback
    /// follows.
    /// </summary>
    public void MoveEnd3()
    {
        if (AppearConEff.left != null && AppearEff.left.from != AppearEff.left.to)
        {
            TweenPosition tween = TweenPosition.Begin(AppearConEff.left, AppearEff.outTime4, AppearEff.left.to);
            tween.from = AppearEff.left.from;
            tween.to = AppearEff.left.to;
            tween.PlayForward();
        }
        if (AppearConEff.center4 != null && AppearEff.center4.from != AppearEff.center4.to)
        {
            TweenPosition tween = TweenPosition.Begin(AppearConEff.center4, AppearEff.outTime4, AppearEff.center4.to);
            tween.from = AppearEff.center4.from;
            tween.to = AppearEff.center4.to;
            tween.PlayForward();
        }
    }

    void ShowToolsMessage() {
    }

	public void UpdateItemsData(bool updateAll, int updateID){
	}

	public void OnBack() {
        ClicktoRole();
	}

    public void ClicktoRole()
    {
        UIManager.instance.ShowPanel("Role_Panel", 0, true);
        UIManager.instance.ShowPanel("PublicMenuPanel", 0, true);
		WDebug.WLog("角色系统！");
        musicManager.self.onClickBtn();
    }

	/// <summary>
	/// Clicks are ignored while a purchase is pending; the item comes from the shop's focused
	/// entry, not from obj.
	/// </summary>
	public void OnToolsClick(GameObject obj) {
		if (buyID != -1) {
			return;
		}

        ToolsData data = ShopCreator.Instance.curFocus.hd;

		buyID = data.id;

        musicManager.self.onClickBtn();
    }

    public int payId
    {
        get
        {
            return buyID;
        }
        set
        {
            buyID = value;
        }
    }

    /// <summary>
    /// With no pending purchase nothing happens; otherwise buyID is cleared at the end whether or
    /// not the payment succeeded.
    /// </summary>
    public void BuyCallBack(bool isAdd, bool succeed) {
        if (buyID == -1) {
			return;
		}
        if (succeed)
        {
            List<ToolsData> goodsList = ConfigManager.Instance.GetGoodsList();
            if (!isAdd)
            {
                // buyID is matched against list positions, so a pending id of 2 grants
                // goodsList[2]'s num of its itemId; with isAdd true nothing is granted here.
                for (int i = 0; i < goodsList.Count; i++)
                {
                    Debug.Log("ToolsPanel_BuyCallBack");
                    ToolsData config = goodsList[i];
                    if (i==buyID)
                    {
                        ItemManager.Instance.GetItem(config.itemId).AddCount(config.num);
                        break;
                    }
                }
            }

            UpdateItemsData(false, this.buyID);

            ToolsData detail = goodsList[buyID];
            if (detail != null)
            {
            }
        }     
        buyID = -1;
	}

    /// <summary>
    /// itemID 2 always buys Coins_20000; itemID 1 picks the diamond pack by count (50, 120, 200 or
    /// 300); any other item or count starts no payment.
    /// </summary>
    public void PayTools(int payID, int itemID, int count) {
		switch (itemID) {
			case 2:
				PaymentManager.Instance.StartPayment (ChargeID.Coins_20000, null, null, null);
				break;

			case 1:
				switch (count) {
					case 50:
						PaymentManager.Instance.StartPayment (ChargeID.Diamond_50, null, null, null);
						break;
					case 120:
						PaymentManager.Instance.StartPayment (ChargeID.Diamond_120, null, null, null);
						break;
					case 200:
						PaymentManager.Instance.StartPayment (ChargeID.Diamond_200, null, null, null);
						break;
					case 300:
						PaymentManager.Instance.StartPayment (ChargeID.Diamond_300, null, null, null);
						break;
				}
				break;
		}
	}

    public	void PayAllHerosLevelUp() {
		// isAllRoleBuy starts true, so this only shows the max-level tip until AllRolesBuyCallback
		// is called with false.
		if (isAllRoleBuy) {
			UITipsShow.self.showAlertTip ("All roles have reached max level!");
			return;
		}
        PaymentManager.Instance.StartPayment(ChargeID.AllRoleUnlock, null, null, null);
	}

	public void AllRolesBuyCallback(bool isSucceed = true) {
		isAllRoleBuy = isSucceed;
	}

	public void UpdateCurrencyCount() {
		// Appending string.Empty turns the currency value into label text.
		ShowCurrency.Diamond.text = GameRecordUtil.GetCurrency (UICurrencyType.Diamond) + (string.Empty);
		ShowCurrency.Coin.text = GameRecordUtil.GetCurrency (UICurrencyType.Coin) + (string.Empty);
	}

    /// <summary>
    /// -1 marks that no purchase is in progress; OnToolsClick, payId and BuyCallBack read and write
    /// it.
    /// </summary>
    private int buyID = -1;

	private bool isAllRoleBuy = true;
}
