/*
 * Role gift offer popup. Create shows the panel and fills it from a SuggestsConfig, playing a
 * come-in animation on one of two role displays. Buying starts a payment for the config's payID.
 * Both a successful payment and the close button hide the panel and call
 * GameCompletePanel.ExecuteNext.
 */
using UnityEngine;
using DG.Tweening;
using ZPStudio;

public class RoleGiftPanel : MonoBehaviour
{
    public UISprite       roleSpr;
    public GameObject     roleXD_SX;
    public GameObject     roleXE_JJ;
    
    private SuggestsConfig currentConfig;

    private Animator       animator;


	public static void Create(SuggestsConfig config)
	{
        GameObject panel = UIManager.instance.ShowPanel("RoleGiftPanel", 0, true);

        RoleGiftPanel giftPanel = panel.GetComponent<RoleGiftPanel>();

        giftPanel.Init(config);
	}

    public void Init(SuggestsConfig config)
    {
        currentConfig  = config;

        roleSpr.spriteName = config.icon;

        // A payID of 33 uses the roleXD_SX display; any other id uses roleXE_JJ.
        if (config.payID == 33)
        {
            roleXD_SX.SetActive(true);
            roleXE_JJ.SetActive(false);

            animator = roleXD_SX.GetComponentInChildren<Animator>();
        }
        else
        {
            roleXD_SX.SetActive(false);
            roleXE_JJ.SetActive(true);

            animator = roleXE_JJ.GetComponentInChildren<Animator>();
        }

        int hashPara = Animator.StringToHash("comein");

        animator.SetBool(hashPara, true);

        // comein is set true and cleared 0.1 seconds later, so the Animator sees a short pulse
        // instead of a held state.
        Invoke("HideComeIn", 0.1f);
    }

    private void HideComeIn()
    {
        int hashPara = Animator.StringToHash("comein");

        animator.SetBool(hashPara, false);
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel("RoleGiftPanel");
        GameCompletePanel.self.ExecuteNext();
    }

    public void OnBuy()
    {
        TSingleton<PaymentManager>.Instance.StartPayment((ChargeID)currentConfig.payID, PayCallBack);
    }

    private void PayCallBack(ChargeID chargeId, bool isSuccess, object data)
    {
        // After a failed payment the panel stays open, so the player can buy again or close it.
        if (!isSuccess)
        {
            return;
        }
        OnClose();
    }
}
