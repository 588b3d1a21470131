/*
 * Runs the chest-opening screen: it shows the saved ChestNum, spends 50 coins to play the open
 * animation, and hides itself after a short delay. Start finds the Animator under BoxEff's parent
 * and hands it, with the opening and close parameter hashes, to the sibling BoxControl, which
 * handles the rewards. While a box is opening, the buy and close buttons are hidden, and OnClose
 * does nothing until BoxControl.BoxClose shows them again. Closing also shows or hides the
 * Role_Panel chest shortcut according to the remaining ChestNum.
 */
using UnityEngine;
using System.Collections;

public class BoxOpenPanel : MonoBehaviour
{
    public GameObject BoxEff;
    public UILabel BoxCount;
    public GameObject BuyOpen;
    public GameObject btnClose;

    GameObject all;
    Animator animators = null;
    /// <summary>
    /// These parameter hashes are passed to BoxControl through SetAni, so both classes set the same
    /// Animator booleans.
    /// </summary>
    int Open = Animator.StringToHash("open");
    int Opening = Animator.StringToHash("opening");
    int close = Animator.StringToHash("close");
    void Awake()
    {
        all = transform.FindChild("all").gameObject;
    }

    void Start()
    {
        animators = BoxEff.transform.parent.GetComponentInChildren<Animator>();
        BoxEff.transform.parent.GetComponent<BoxControl>().SetAni(BoxEff, animators, Opening, close);
    }
    void OnEnable()
    {
        BoxCount.text = "x" + GameRecordUtil.GetInt("ChestNum");
        all.transform.localScale = Vector3.one * 0.1f;
        TweenScale.Begin(all, 0.2f, Vector3.one);
        // animators is null on the first enable, because Start assigns it after OnEnable.
        if (animators != null)
        animators.SetBool(close, true);
    }
    void Update()
    {
        // Hides the burst effect once the Animator is moving into the stand state.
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
        if (GameRecordUtil.CostCurrency(UICurrencyType.Coin, 50, UICurrencyType.BoxOpen))
        {
            animators.SetBool(Opening, true);
            animators.SetBool(close, false);
            BoxCount.gameObject.SetActive(false);
            BuyOpen.SetActive(false);
            btnClose.SetActive(false);
            // The new ChestNum is parsed back from the label: "x3" splits on 'x' into "3" and is
            // saved as 2.
            GameRecordUtil.SetInt("ChestNum", int.Parse(BoxCount.text.Split("x"[0])[1]) - 1);
            PublicMenuPanel.self.UpdateCurrencyCount();
        }
        else
        {
            // With too few coins, the coin purchase flow opens instead of the box.
            GameRecordUtil.BuyCurrency(UICurrencyType.Coin, 10000, true, null, false, 22);
        }
    }

    public void OnClose()
    {
        // BuyOpen is hidden while a box is opening, so this blocks closing mid-animation,
        // including through Escape.
        if (!BuyOpen.activeSelf)
        {
            return;
        }
        // BoxClose grants any revealed rewards before the panel hides.
        BoxControl box = transform.GetComponentsInChildren<BoxControl>(true)[0];
        box.BoxClose();
        GameObject rolePanel = UIManager.instance.GetPanel("Role_Panel");
        if (rolePanel != null && rolePanel.activeSelf)
        {
            RoleRelatePanel role = rolePanel.GetComponent<RoleRelatePanel>();
            int chestNum = GameRecordUtil.GetInt("ChestNum");
            if (chestNum <= 0)
            {
                role.ToBox.SetActive(false);
            }
            else
            {
                role.ToBox.SetActive(true);
            }
            
        }

        StartCoroutine("CloseDelay");
    }
    public void Refresh()
    {
        GameObject rolePanel = UIManager.instance.GetPanel("Role_Panel");
        if (rolePanel != null && rolePanel.activeSelf)
        {
            RoleRelatePanel role = rolePanel.GetComponent<RoleRelatePanel>();
            int chestNum = GameRecordUtil.GetInt("ChestNum");
            if (chestNum <= 0)
            {
                role.ToBox.SetActive(false);
            }
            else
            {
                role.ToBox.SetActive(true);
            }
        }
        StartCoroutine("CloseDelay");
    }

    /// <summary>
    /// The 0.2 second delay runs on this object, and OnDisable stops it if the panel is hidden
    /// first.
    /// </summary>
    IEnumerator CloseDelay()
    {
        yield return new WaitForSeconds(0.2f);
        UIManager.instance.HidePanel("BoxOpenPanel", true);
    }

    void OnDisable()
    {
        StopCoroutine("CloseDelay");
    }
}
