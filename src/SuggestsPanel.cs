/*
 * Recommended-purchase panel that previews one bundle at a time, while SuggestGridCreator keeps
 * the list and the focused grid. SetFocus passes focus to the creator, writes the price label and
 * swaps the preview by clearing the overlays and the old model before building the new one.
 * OnClickBuy pays for the focused bundle. PayCallBack raises a flag only for successful purchases
 * other than the coin and diamond packs, and Update consumes that flag to refresh the grid once.
 * Closing through OnClickCanel runs the callback set by SetHideCall.
 */
using UnityEngine;
using ZPStudio;

public class SuggestsPanel : MonoBehaviour
{
    public static SuggestsPanel Instance = null;
    #region Defined
    public delegate void HideCallback();
    #endregion

    #region UnityUI
    public UILabel descLabel;
    public UILabel countLabel;
    public GameObject showContainer;
    public GameObject diamondObj;
    public GameObject coinObj;
    public GameObject iconObj;
    public UISprite iconSprite;

    public GameObject objStar;
    public GameObject objAll;
    public GameObject objPet;
    public GameObject objXe;
    public GameObject objXd;
    public GameObject objStage;
    #endregion

    #region Mine
    /// <summary>
    /// Only one hide callback is stored; SetHideCall replaces any earlier one.
    /// </summary>
    private HideCallback mCallback = null;
    public GameObject btnRight;
    public GameObject btnLeft;

    /// <summary>
    /// Written by PayCallBack and cleared in UpdateUIByPaySucc, so each successful purchase causes
    /// a single grid refresh.
    /// </summary>
    private bool IsBuySuccessCallBack = false;
    #endregion

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        // Turns off the scene object named "bgm_01", if it exists, whenever this panel is enabled;
        // nothing in this class turns it back on.
        GameObject obj = GameObject.Find("bgm_01");
        if (obj != null) {
            obj.SetActive(false);
        }

        if (SuggestGridCreator.Instance != null)
        {
            // 刷新页面
            SuggestGridCreator.Instance.UpdateGrid();

            // Focus is reapplied after the refresh so that the price label and preview match the
            // focused grid.
            if (SuggestGridCreator.Instance.curFocusGrid != null)
            {
                this.SetFocus(SuggestGridCreator.Instance.curFocusGrid);
            }
        }
    }

    void Update()
    {
        UpdateUIByPaySucc();
    }

    public void SetHideCall(HideCallback call)
    {
        mCallback = call;
    }

    #region UI OnClick
    public void OnClickBuy()
    {
        SuggestGrid grid = SuggestGridCreator.Instance.curFocusGrid;
        // With no focused grid or no config the click does nothing, so no payment starts.
        SuggestsConfig config = null == grid ? null : grid.config;
        if (null == config)
        {
            return;
        }

        ZPStudio.TSingleton<PaymentManager>.Instance.StartPayment((ChargeID)config.payID, PayCallBack, null, null);
    }

    public void OnClickCanel()
    {
        gameObject.SetActive(false);
        if (mCallback != null)
        {
            mCallback();
        }
    }

    public void OnLeft()
    {
        SuggestGridCreator.Instance.OnLeft();
    }

    public void OnRight()
    {
        SuggestGridCreator.Instance.OnRight();
    }
    #endregion

    #region Mine Function
    public void SetFocus(SuggestGrid grid)
    {
        SuggestGridCreator.Instance.SetFocus(grid);

        SuggestsConfig config = grid.config;
        ChargeID chargeID = (ChargeID)config.payID;
        PayCost payCost = ConfigManager.Instance.GetPayConfig(chargeID);
        countLabel.text = payCost.GetYuan() + "元购买";

        RemoveAVTAR();
        CreateAVTAR(config);
    }

    private void PayCallBack(ChargeID chargeId, bool isSuccess, object data)
    {
        // Failed payments and the Coins_20000 and Diamond_300 packs leave the flag down, so those
        // purchases do not refresh the grid here.
        if (!isSuccess || chargeId == ChargeID.Coins_20000 || chargeId == ChargeID.Diamond_300)
        {
            return;
        }

        this.IsBuySuccessCallBack = true;
    }

    private int GetPetID(ChargeID chargeId)
    {
        switch (chargeId)
        {
            case ChargeID.Pet_EMO:
                return 2;
            case ChargeID.Pet_Mao:
                return 3;
            case ChargeID.Pet_Zhu:
                return 5;
            case ChargeID.Pet_ShiZi:
                return 4;
            case ChargeID.Pet_XiongMao:
                return 7;
            case ChargeID.Pet_TuZi:
                return 8;
            default:
                return -1;
        }
    }

    /// <summary>
    /// Maps a charge to a hero config id; role and gift charges for the same hero share an id, so
    /// Role_XE_JJ and Gift_XE_JJ both give 8, and any other charge gives -1.
    /// </summary>
    private int GetRoleID(ChargeID chargeId)
    {
        switch (chargeId)
        {
            case ChargeID.Role_GTQ_TZB:
                return 5;
            case ChargeID.Role_XD_SX:
                return 4;
            case ChargeID.Role_XD_FBI:
                return 6;
            case ChargeID.Gift_XD_SX:
                return 4;
            case ChargeID.Gift_XE_JJ:
                return 8;
            case ChargeID.Role_XE_JJ:
                return 8;
            default:
                return -1;
        }
    }

    /// <summary>
    /// Hides every overlay of the previous bundle. DestroyImmediate removes the old model at once,
    /// so the model from CreateAVTAR is the only "AVTAR" child left afterwards.
    /// </summary>
    private void RemoveAVTAR()
    {
        coinObj.SetActive(false);
        diamondObj.SetActive(false);
        iconObj.SetActive(false);
        objStage.SetActive(false);
        objStar.SetActive(false);
        objAll.SetActive(false);
        objPet.SetActive(false);
        objXd.SetActive(false);
        objXe.SetActive(false);

        foreach (Transform t in showContainer.transform)
        {
            if (t.name == "AVTAR")
            {
                DestroyImmediate(t.gameObject);
            }
        }
    }

    /// <summary>
    /// Coin, diamond, all-role and pet-gift bundles show one overlay and return without a model.
    /// The two hero gifts light the stage, the star and their own badge, then fall through to the
    /// model load. Remaining charges load a model with no overlay.
    /// </summary>
    private void CreateAVTAR(SuggestsConfig config)
    {
        ChargeID chargeId = (ChargeID)config.payID;
        if (chargeId == ChargeID.Coins_20000)
        {
            coinObj.SetActive(true);
            return;
        }

        if (chargeId == ChargeID.Diamond_300)
        {
            diamondObj.SetActive(true);
            return;
        }

        if (chargeId == ChargeID.AllRoleUnlock)
        {
			objStage.SetActive (false);
            objAll.SetActive(true);
            objPet.SetActive(false);
            objStar.SetActive(false);
            objXd.SetActive(false);
            objXe.SetActive(false);
            return;
        }

        if (chargeId == ChargeID.Gift_Pet)
        {
			objStage.SetActive (false);
            objAll.SetActive(false);
            objPet.SetActive(true);
            objStar.SetActive(false);
            objXd.SetActive(false);
            objXe.SetActive(false);
            return;
        }
        if(chargeId == ChargeID.Gift_XE_JJ)
        {
            objStage.SetActive(true);
            objAll.SetActive(false);
            objPet.SetActive(false);
            objStar.SetActive(true);
            objXd.SetActive(false);
            objXe.SetActive(true);
        }
        if (chargeId == ChargeID.Gift_XD_SX)
        {
            objStage.SetActive(true);
            objAll.SetActive(false);
            objPet.SetActive(false);
            objStar.SetActive(true);
            objXd.SetActive(true);
            objXe.SetActive(false);
        }

        // 加载角色模型
        int roleId = GetRoleID(chargeId);
        HeroData data = ConfigManager.Instance.GetHeroConfig(roleId);
        // When GetHeroConfig returns null, the preview has no model.
        if (data != null)
        {
            // Loads the hero's UI prefab from Resources under "prefab/chr/" and instantiates it;
            // AddChild then copies that instance under showContainer, and the temporary instance
            // is destroyed.
            GameObject uiRole = Instantiate(Resources.Load("prefab/chr/" + data.uiPrefab, typeof(GameObject))) as GameObject;

            GameObject avatar = NGUITools.AddChild(showContainer, uiRole);
            avatar.transform.localScale = new Vector3(12000f, 12000f, 12000f);
            avatar.transform.localEulerAngles = new Vector3(0, 180, 0);
            // The fixed name lets RemoveAVTAR find and delete this model on the next focus change.
            avatar.name = "AVTAR";

            Destroy(uiRole);

            return;
        }
    }

    private void UpdateUIByPaySucc()
    {
        if (!this.IsBuySuccessCallBack)
        {
            return;
        }

        this.IsBuySuccessCallBack = false;
        SuggestGridCreator.Instance.UpdateGrid();
    }
    #endregion
}
