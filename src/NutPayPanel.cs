/*
 * Ammunition refill popup. While a player exists it freezes Time.timeScale. It offers a one-time
 * video reward that fills NutCount to NutLimit, and after that a 200-diamond purchase that stores
 * the Endlessbullet flag. setPayID chooses which of two title/price/object variants is visible,
 * and close returns to the game_running panel. The tween helpers reset and replay NGUI tweens
 * using inspector values.
 */
using DG.Tweening;
using UnityEngine;
using ZPStudio;
public class NutPayPanel : MonoBehaviour
{
	/// <summary>
	/// Set to the last instance to run Awake; the video callbacks close through this field.
	/// </summary>
	public static NutPayPanel self;
	public UILabel titleLabel;
	public UILabel nutNum;
	public GameObject center;
	public GameObject backGrand;
	public GameObject buttonBuy;
	public Vector3 rotationFrom;
	public Vector3 scaleFrom;
	public float alphaFrom;
	public float duration;
	public UILabel costLabel;
	public GameObject effect;
	public GameObject unlessPriceSign;
	public UILabel priceLabel;
	public GameObject title1;
	public GameObject title2;
	public GameObject price1;
	public GameObject price2;
	public GameObject obj1;
	public GameObject obj2;
	private ChargeID payID = ChargeID.None;
	void Awake()
	{
		self = this;
	}

	/// <summary>
	/// Gameplay is paused only when PlayerControl.self exists, so the panel can open outside a
	/// level without freezing time.
	/// </summary>
	void OnEnable()
	{
		if(PlayerControl.self!=null)
			Time.timeScale = 0;
	}

	void OnDisable()
	{
		// Time is restored to 1 only while it is still exactly 0, so any other scale set elsewhere
		// is left alone.
		if(PlayerControl.self!=null)
			if(Time.timeScale==0)
				Time.timeScale = 1;
	}
	
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape is ignored while HongBaoDialog is showing, so the key does not close this
			// panel underneath the dialog.
			if (HongBaoDialog.Instance != null && HongBaoDialog.Instance.gameObject.activeSelf)
			{
				return;
			}
			close();
		}
	}
	
	public void buyNut()
	{	
        // Until FristBuybullet is stored, the button gives a free refill for a video; the flag is
        // set only when the video callback runs.
        if (!DataUtil.GetBool("FristBuybullet"))
        {
            VideoPlayManager.PlayVideo(VideoPosition.子弹不足, () => {
                TSingleton<TmpRecordMgr>.Instance.playerStat.NutCount = TSingleton<TmpRecordMgr>.Instance.playerStat.NutLimit();
                DataUtil.SetBool("FristBuybullet", true);
                self.close();
                UITipsShow.self.showAlertTip("Watch ads to fill up your ammunition.");
            });
        }
        else 
        {
            // If 200 diamonds can be taken, the cost is logged and Endlessbullet stored; otherwise
            // a video granting 10 diamonds is offered.
            if (GameRecordUtil.CostCurrency(UICurrencyType.Diamond, 200))
            {
                TSingleton<LogSender>.Instance.sendCurrencyCostLog(UICurrencyType.Diamond, 200, UICurrencyType.BulletGift);
                DataUtil.SetBool("Endlessbullet", true);
                self.close();
            }
            else
            {
                UIManager.instance.PlayVideoGetCurrecy(VideoPosition.子弹不足, UICurrencyType.Diamond, 10);

            }
        }
	}
	
	public void setPayID(ChargeID id)
	{
        payID = id;
		// FirstBulletGift shows the first object of each pair; every other id, None included,
		// shows the second.
		if(payID == ChargeID.FirstBulletGift)
		{			
			price1.SetActive(true);
			price2.SetActive(false);
			
			title1.SetActive(true);
			title2.SetActive(false);
			
			obj1.SetActive(true);
			obj2.SetActive(false);
		}
		else 
		{	
			price1.SetActive(false);
			price2.SetActive(true);
			
			title1.SetActive(false);
			title2.SetActive(true);
			
			obj1.SetActive(false);
			obj2.SetActive(true);
		}
	}
	
	public void OnPay()
	{
        // Gives the same reward as the first branch of buyNut, but without checking
        // FristBuybullet.
        VideoPlayManager.PlayVideo(VideoPosition.子弹不足, () => {
            TSingleton<TmpRecordMgr>.Instance.playerStat.NutCount = TSingleton<TmpRecordMgr>.Instance.playerStat.NutLimit();
            DataUtil.SetBool("FristBuybullet", true);
            self.close();
            UITipsShow.self.showAlertTip("Watch ads to fill up your ammunition.");
        });

    }
	
	public void close()
	{
		UIManager.instance.ShowPanel("game_running", 0, true);
	}
	
	void setTweenValue()
	{
		// Must run before playTween for the inspector values to apply; one duration drives all
		// three tweens.
		center.GetComponent<TweenRotation>().from = rotationFrom;
		center.GetComponent<TweenScale>().from = scaleFrom;
		backGrand.GetComponent<TweenAlpha>().from = alphaFrom;
		center.GetComponent<TweenRotation>().duration = duration;
		center.GetComponent<TweenScale>().duration = duration;
		backGrand.GetComponent<TweenAlpha>().duration = duration;
	}
	
	void playTween()
	{
		// Each tween is reset before Play, so every call restarts from its from value instead of
		// where a previous run stopped.
		center.GetComponent<TweenScale>().ResetToBeginning();
		center.GetComponent<TweenScale>().Play(true);

		center.GetComponent<TweenRotation>().ResetToBeginning();
		center.GetComponent<TweenRotation>().Play(true);
		
		backGrand.GetComponent<TweenAlpha>().ResetToBeginning();
		backGrand.GetComponent<TweenAlpha>().Play(true);
	}
	
	public void showButton()
	{
		buttonBuy.SetActive(true);
		buttonBuy.GetComponent<TweenScale>().ResetToBeginning();
		buttonBuy.GetComponent<TweenScale>().Play(true);
	}
	
	public void resetButton()
	{
		// Undoes the scale left by the showButton tween.
		buttonBuy.transform.localScale = new Vector3(1,1,1);
	}
}
