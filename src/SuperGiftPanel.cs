/*
 * Confirmation panel for the SuperGift charge. Start shows the configured price, OnBuy starts the
 * payment with no callback, and PaySuccess hides the panel and refreshes currency on the first
 * active panel among the role, tools and play panels. While the panel is open the game is frozen
 * with timeScale 0 if a PlayerControl exists, and OnDisable sets it back to 1.
 */
using ZPStudio;

public class SuperGiftPanel : UnityEngine.MonoBehaviour {
	public UILabel priceLabel;
    public UILabel btnString;
    public static SuperGiftPanel self;
    public UILabel payHintText;

	// Use this for initialization
	void Start () {
        self = this;
        var payCfg = ConfigManager.Instance.GetPayConfig(ChargeID.SuperGift);
        // Shows the configured price with two decimals, so 6 becomes "6.00元"; without a pay config
        // the text falls back to "0.1元".
        priceLabel.text = (payCfg == null? "0.1":payCfg.GetYuanFloat().ToString("f2")) + "元";
    }

	public void OnClose() {
       
        musicManager.self.onClickBtn();
		gameObject.SetActive (false);
        UnityEngine.GameObject dieObj = UIManager.instance.GetPanel("DieOver3Panel");
        if (dieObj!=null && dieObj.activeSelf)
        {
            DieOverPanel2 dieOver = dieObj.GetComponent<DieOverPanel2>();
            // The death panel's SuperGift entry stays visible unless the saved "FirstPayGift"
            // value equals 100.
            if (GameRecordUtil.GetInt("FirstPayGift")!= 100)
                dieOver.SuperGift.SetActive(true);
            else dieOver.SuperGift.SetActive(false);
        }
	}

    // Update is called once per frame
    void Update () {
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
        {
            if (HongBaoDialog.Instance != null && HongBaoDialog.Instance.gameObject.activeSelf)
            {
                return;
            }
            else
            OnClose();           
        }

    }

	public void OnBuy() {        
		PaymentManager.Instance.StartPayment (ChargeID.SuperGift, null, null, null);
	}

    public void PaySuccess() {
        gameObject.SetActive (false);
		if (RoleRelatePanel.self && RoleRelatePanel.self.gameObject.activeSelf) {
			PublicMenuPanel.self.UpdateCurrencyCount ();
		} else if (ToolsRelatePanel.self && ToolsRelatePanel.self.gameObject.activeSelf) {
			ToolsRelatePanel.self.OnAdjustBoxPos ();
			ToolsRelatePanel.self.UpdateCurrencyCount ();
		} else if (PlayPanel.self != null && PlayPanel.self.gameObject.activeSelf) {
            PlayPanel.self.coinLabel.text = "X " + GameRecordUtil.GetCurrency (UICurrencyType.Coin);
			PlayPanel.self.UpdateUI ();
		}
    }

    void OnEnable()
    {
        if (PlayerControl.self != null)
        {
            UnityEngine.Time.timeScale = 0;
        }
        UIManager.instance.ShowPayBtn(btnString, "立即购买");
        UIManager.instance.ShowPayText(payHintText, "本次需支付资费0.1元，是否确认支付", 28);
    }

    void OnDisable()
    {        
        // Resets to 1 on every disable, whether or not OnEnable froze time.
        UnityEngine.Time.timeScale = 1;

        var overPanel = UIManager.instance.GetPanel("DieOverPanel");
        if (overPanel != null && overPanel.activeSelf)
        {
            UnityEngine.Time.timeScale = 1;
        }
    }
}
