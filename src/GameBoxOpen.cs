/*
 * Chest-opening panel shown after a level. On enable it scales in, prices the session's chests at
 * 50 coins each and plays a sound. Buying spends the coins and starts the open animation through
 * an Animator wired to BoxControl in Start. Closing before buying asks BoxControl to close the
 * box, and OnJump hides the panel after 0.2 s and hands control back to GameCompletePanel.
 */
using UnityEngine;
using System.Collections;
public class GameBoxOpen : MonoBehaviour
{
    public GameObject BoxEff;
    public GameObject BuyOpen;
    public GameObject box;
    public UILabel money;
    public int boxNum;
    public GameObject forwardButton;
    public UILabel num;
    public AudioSource audio;


    Animator animators;
    /// <summary>
    /// Animator parameter hashes; Opening and close are also handed to BoxControl in Start.
    /// </summary>
    private int Open = Animator.StringToHash("open");
    private int Opening = Animator.StringToHash("opening");
    private int close = Animator.StringToHash("close");
    GameObject all;

    void Awake()
    {
        all = transform.FindChild("all").gameObject;
    }

    void Start()
    {
        int roleId = GameRecordUtil.GetInt("RoleID");

        // Start runs after the first OnEnable, so on the first opening animators is still null,
        // which is why OnEnable checks it.
        animators = BoxEff.transform.parent.GetComponentInChildren<Animator>();
        BoxEff.transform.parent.GetComponent<BoxControl>().SetAni(BoxEff, animators, Opening, close);

    }
    void OnEnable()
    {
        // For example, 3 chests give a price label of 150.
        int moneyNum = TmpRecordMgr.Instance.playerStat.Chest * 50;
        money.text = "" + moneyNum;
        if (num != null)
        {
            num.gameObject.SetActive(true);
            num.text = "X" + TmpRecordMgr.Instance.playerStat.Chest;

        }

        // Scales in from a tenth of full size over 0.2 s.
        all.transform.localScale = Vector3.one * 0.1f;
        TweenScale.Begin(all, 0.2f, Vector3.one);

        BuyOpen.SetActive(true);

        if (animators != null)
        {
            animators.SetBool(close, true);
        }
        audio.Play();

    }
    void Update()
    {
        // Once the animator is moving to the "stand" state, the box effect is hidden.
        if (animators.GetNextAnimatorStateInfo(0).IsName("stand"))
        {
            if (BoxEff.activeSelf)
            {
                BoxEff.SetActive(false);
            }
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (HongBaoDialog.Instance != null && HongBaoDialog.Instance.gameObject.activeSelf)
            {
                return;
            }
            OnClose();
        }
    }

    public void ClickOpenBox()
    {
        musicManager.self.onClickBtn();
        audio.Stop();
        // Charges 50 coins per box; if the charge fails, the 10000-coin purchase starts instead.
        if (GameRecordUtil.CostCurrency(UICurrencyType.Coin, 50 * boxNum, UICurrencyType.BoxOpen))
        {
            animators.SetBool(Opening, true);
            animators.SetBool(close, false);
            BuyOpen.SetActive(false);
            if (num != null)
            {
                num.gameObject.SetActive(false);
            }
            // At most 3 chests are taken off the session count per opening.
            boxNum = boxNum > 3 ? 3 : boxNum;
            TmpRecordMgr.Instance.playerStat.Chest = TmpRecordMgr.Instance.playerStat.Chest - boxNum;
        }
        else
        {
            PaymentManager.Instance.StartPayment(ChargeID.Coins_10000, null, null, null);
        }
    }
    public void OnClose()
    {
        // Closing only works before a purchase, while the buy button is still shown.
        if (!BuyOpen.activeSelf)
        {
            return;
        }
        audio.Stop();
        if (UIManager.instance.GetPanel("game_BoxOpen") != null)
        {
            // Takes the first BoxControl below this object, including inactive ones.
            BoxControl control = this.gameObject.transform.GetComponentsInChildren<BoxControl>(true)[0];
            control.BoxClose();
        }
    }
    /// <summary>
    /// 结束之后调用
    /// </summary>
    public void OnJump()
    {
        StartCoroutine("CloseDelay");
    }

    IEnumerator CloseDelay()
    {
        yield return new WaitForSeconds(0.2f);
        GameCompletePanel.self.addedExp = true;
        gameObject.SetActive(false);
        GameCompletePanel.self.showButton();
    }
    void OnDisable()
    {
        // Disabling the panel cancels a pending delayed close.
        StopCoroutine("CloseDelay");
    }


    public void setBoxNum(int num)
    {
        // The count also sets the coin price in ClickOpenBox and is passed to BoxControl when box
        // is set.
        boxNum = num;
        if (box != null)
        {
            box.GetComponent<BoxControl>().setBoxCount(num);
        }
    }
    public void changeButton()
    {
        forwardButton.SetActive(true);
    }
    public void goToPetPanel()
    {
        UIManager.instance.Back2MainUI("Role_Panel", false);
        RoleRelatePanel.self.Guide.SetActive(true);
    }
}
