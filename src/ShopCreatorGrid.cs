/*
 * Shows one shop entry from a ToolsData and tracks whether a one-time entry is sold out.
 * CreateGridData fills the labels and icon, hides the cost for "bottom" gifts, and ends with
 * OnCallBack. OnEnable also calls OnCallBack after replaying the icon's scale tween.
 * CheckHadAlready decides sold-out from saved progress, and for a bottom gift it also drops the
 * grid from ShopCreator's gift list.
 */
using UnityEngine;

public class ShopCreatorGrid : MonoBehaviour
{
    public UILabel desc;
    public UILabel countlab;
    public UILabel Costlab;
    public UISprite Icon;
    public GameObject mHighbg;
    public GameObject[] SailOutObj;
    [HideInInspector]
    public ToolsData hd;
    [Header("按钮本身")]
    public GameObject shopItem;
    TweenScale iconS;
    bool isbottomGift = false;
    public void CreateGridData(ToolsData role)
    {
        hd = role;
        gameObject.transform.localScale = Vector3.one;
        gameObject.transform.localPosition = Vector3.zero;
        if (desc != null)
        {
            desc.text = "" + role.desc;
        }
        if (Icon != null)
        {
            Icon.spriteName = role.icon;
            Icon.MakePixelPerfect();
            // The scale tween is cached only when an Icon is assigned, so OnEnable skips the
            // replay otherwise.
            iconS = Icon.GetComponent<TweenScale>();
        }
        if (role.posKey.Contains("bottom"))
        {
            // For bottom gifts, Costlab is used without a null check.
            Costlab.gameObject.SetActive(false);
            isbottomGift = true;
        }
        else if (Costlab != null)
        {
            Costlab.text = "资费"+role.price + "元";
        }

        if (countlab != null)
        {
            countlab.text = "x" + role.num;
        }
        OnCallBack();
    }

    void OnEnable()
    {
        if (Icon != null && iconS != null)
        {
            Icon.transform.localScale = iconS.from; 
            iconS.ResetToBeginning();
            iconS.PlayForward();
        }
        OnCallBack();
    }
    public void OnClick()
    {
    }

    public  void OnCallBack()
    {
        // OnEnable can run before CreateGridData, while hd is still null.
        if (hd == null)
        {
            return;
        }
        // Only one-time items with SailOutObj entries are handled, and both entries 0 and 1 are
        // toggled together. A sold-out entry hides shopItem and shows both markers; the parent
        // UIGrid is then repositioned.
        if (hd.isOnce == true && SailOutObj.Length > 0)
        {

            bool isSailOut = CheckHadAlready();
            shopItem.SetActive(!isSailOut);
            if (isSailOut)
            {
                if (SailOutObj != null && SailOutObj[0].activeSelf == false)
                {
                    SailOutObj[0].SetActive(true);
                    SailOutObj[1].SetActive(true);
                }
            }
            else
            {
                if (SailOutObj[0] != null && SailOutObj[0].activeSelf)
                {
                    SailOutObj[0].SetActive(false);
                    SailOutObj[1].SetActive(false);
                }
            }
            shopItem.transform.parent.GetComponent<UIGrid>().Reposition();
        }
    }

    public bool CheckHadAlready()
    {


        if (hd.isOnce == false)
        {
            return false;
        }
        bool isSailOut = false;
        // payID 43 counts as sold out when every hero id from 1 to Roles.Count - 1 has level 1 or
        // more; with 8 roles that is ids 1 to 7. payIDs 33 and 34 each follow a saved flag, and
        // any other payID is never sold out.
        if (hd.payID == 43)
        {
            isSailOut = true;
            for (int i = 1; i < RoleCreator.Instance.Roles.Count; i++)
            {
                if (GameRecordUtil.GetRoleLevel(i) < 1)
                {
                    isSailOut = false;
                    break;
                }
            }
        }
        else if (hd.payID == 33)
        {
            if (GameRecordUtil.IsGetDXBear1())
            {
                isSailOut = true;
            }
        }
        else if (hd.payID == 34)
        {
            if (GameRecordUtil.IsGetMecBear2())
            {
                isSailOut = true;
            }
        }
        if (isSailOut)
        {
            // Once removed, the gift can no longer be picked by ShopCreator.OnGiftItemLogic.
            // Removing a grid that is not in the list does nothing.
            if (isbottomGift)
            {
                ShopCreator.Instance.shopGiftItems.Remove(this);
            }
            return true;
        }

        return false;

        
    }

}
