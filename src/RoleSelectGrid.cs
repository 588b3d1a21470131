/*
 * Sets up one buyable hero card. CreateGridData loads the hero model, picks the coin or RMB button
 * and the price text from the hero's saved level and payType, and starts a repeating animation
 * toggle. A click either switches hero at once (UseHammer, for a hero whose level is above 0) or
 * starts a payment (ChangeRole) whose callback switches hero only on success.
 * RoleSelectPanel.Instance.isClick is shared by every card as a lock, so a second click is ignored
 * while one action is running.
 */
using UnityEngine;
using ZPStudio;

public class RoleSelectGrid : MonoBehaviour
{
	public Transform roleTrans;
	public UITexture bg;
	public UILabel name;
	
    HeroData hd;
	public GameObject stageObj;
    public UISprite buttonBg;

    public UILabel price;
    public Event OnClick;
    public UIButton btnCoin;
    public UIButton btnRMB;
    UIButton curBtn;
    public GameObject coin;

    public GameObject effectObj;

    bool isPlayAnimation = false;
    Animator playerAnimator;



    public void CreateGridData(HeroData role)
    {
        if (roleTrans != null && roleTrans.childCount == 0)
        {
            hd = role;
            GameObject model = Instantiate(Resources.Load("prefab/chr/UI_" + role.prefab, typeof(GameObject))) as GameObject;
            model.SetActive(true);
            model.transform.parent = roleTrans;
            model.transform.localScale = new Vector3(16000f, 16000f, 16000f);
            model.transform.localPosition = Vector3.zero;

            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.localPosition = Vector3.zero;
            name.text = "" + role.desc;

            // The root model's Animator drives the pause toggle, while the standnew call below
            // uses the first Animator in the model's children.
            playerAnimator = model.GetComponent<Animator>();
            effectObj.SetActive(role.heroId != 1);

            // Seeds the toggle. The first ChangeAnimation runs with no delay and flips it, so hero
            // 4 starts with pause false and every other hero with pause true. After that the flag
            // flips every 4 seconds.
            isPlayAnimation = role.heroId == 4;
            // Owned heroes get the coin button wired to UseHammer. Otherwise payType 3 shows a
            // price from the pay config, and payTypes 1 and 2 show the payID with the coin icon,
            // all wired to ChangeRole. Any other payType wires no handler and leaves curBtn unset.
            if (GameRecordUtil.GetRoleLevel(hd.heroId) > 0)
            {
                price.text = "免费变身";
                btnCoin.gameObject.SetActive(true);
                btnRMB.gameObject.SetActive(false);
                curBtn = btnCoin;
                EventDelegate.Add(curBtn.onClick, UseHammer);
                coin.SetActive(false);

            }
            else if (hd.payType == 3)
            {
                price.text = ConfigManager.Instance.GetPayConfig((ChargeID)hd.payID).GetYuan() + "元变身";
                btnCoin.gameObject.SetActive(false);
                btnRMB.gameObject.SetActive(true);
                curBtn = btnRMB;
                EventDelegate.Add(curBtn.onClick, ChangeRole);
                coin.SetActive(false);
            }
            else if (hd.payType == 1)
            {
                price.text = "  " + hd.payID + "变身";
                btnCoin.gameObject.SetActive(false);
                btnRMB.gameObject.SetActive(true);
                curBtn = btnRMB;
                EventDelegate.Add(curBtn.onClick, ChangeRole);
                coin.SetActive(true);
            }
            else if (hd.payType == 2)
            {
                price.text = "  " + hd.payID + "变身";
                btnCoin.gameObject.SetActive(false);
                btnRMB.gameObject.SetActive(true);
                curBtn = btnRMB;
                EventDelegate.Add(curBtn.onClick, ChangeRole);
                coin.SetActive(true);
            }
            if (hd.heroId == 1 || hd.heroId == 3 || hd.heroId == 6 || hd.heroId == 7)
            {
                model.GetComponentInChildren<Animator>().Play("standnew");
            }

            InvokeRepeating("ChangeAnimation", 0, 4);
        }
    }

    public void ChangeAnimation()
    {
        isPlayAnimation = !isPlayAnimation;
        playerAnimator.SetBool("pause",isPlayAnimation);
    }

	protected void UseHammer()
	{
        if (RoleSelectPanel.Instance.isClick)
            return;
        // On this path isClick stays set. The role change and chooseId are applied at once and the
        // panel is closed.
        RoleSelectPanel.Instance.isClick = true;
        WDebug.WLog("hammer");
        InitPlayer.ChangeRole(hd.heroId);
        RoleSelectPanel.Instance.chooseId = this.hd.heroId;
        RoleSelectPanel.Instance.OnClose(); 
	}

    protected void ChangeRole()
    {
        WDebug.WLog("change");
        // The lock is taken before the payment starts and released in OnPaymentResult whatever the
        // outcome, so a failed payment lets the player click again.
        if (RoleSelectPanel.Instance.isClick)
            return;
        RoleSelectPanel.Instance.isClick = true;
        TSingleton<PaymentManager>.Instance.StartPayment((ChargeID)hd.payID, OnPaymentResult);
    }

    private void OnPaymentResult(ChargeID id, bool isSuccess, object data)
    {
        RoleSelectPanel.Instance.isClick = false;
        if (isSuccess)
        {
            InitPlayer.ChangeRole(hd.heroId);
            RoleSelectPanel.Instance.chooseId = this.hd.heroId;
            RoleSelectPanel.Instance.OnClose();
        }
    }

}
