/*
 * Builds the shop from the goods list. An item whose posKey contains "top" uses the first prefab
 * and root; every other item uses the second, and each gets a ShopCreatorGrid. Items with "bottom"
 * in posKey go to shopGiftItems, and the rest go to shopItems by id. curFocus is the item OnBuy
 * pays for, and curShopFocus is the highlighted gift. SetGiftSelected and OnGiftItemLogic move
 * that highlight, while ShopCreatorGrid removes sold-out gifts from shopGiftItems.
 */
using UnityEngine;
using System.Collections.Generic;
using ZPStudio;

public class ShopCreator : MonoBehaviour
{
    public static int GiftBagIndex = 0;
    public GameObject[] PrefabObj;
    public Transform[] transRoot;

    public Dictionary<int, ShopCreatorGrid> shopItems = new Dictionary<int, ShopCreatorGrid>();
    public List<ShopCreatorGrid> shopGiftItems = new List<ShopCreatorGrid>();
    int curFocusID = 0;
    public ShopCreatorGrid curFocus;
    public ShopCreatorGrid curShopFocus;

    public static ShopCreator Instance = null;
    void Start()
    {
        Instance = this;
        curFocusID = 0;
        List<ToolsData> goods = ConfigManager.Instance.GetGoodsList();

        for (int i = 0; i < goods.Count; i++)
        {
            GameObject obj = null;
            if (goods[i].posKey.Contains("top"))
            {
                obj = Instantiate<GameObject>(PrefabObj[0]);
                obj.transform.parent = transRoot[0];
                

            }
            else
            {
                obj = Instantiate<GameObject>(PrefabObj[1]);
                obj.transform.parent = transRoot[1];
                
            }
            ShopCreatorGrid _tempGrid = obj.GetComponent<ShopCreatorGrid>();
            if (_tempGrid == null)
            {
                _tempGrid = obj.AddComponent<ShopCreatorGrid>();
            }

            // A posKey with neither "top" nor "bottom" goes under the second root but into
            // shopItems. shopItems.Add throws on a duplicate id.
            if (goods[i].posKey.Contains("bottom"))
            {
                // The first bottom item becomes the gift focus, but its highlight is not switched
                // on here.
                if (curShopFocus == null)
                {
                    curShopFocus = _tempGrid;
                }
                shopGiftItems.Add(_tempGrid);
            }
            else
            {
                shopItems.Add(goods[i].id, _tempGrid);
            }
            // Runs after the grid is listed because CreateGridData's sold-out check can remove a
            // gift from shopGiftItems through ShopCreator.Instance, which is set at the top of
            // Start. curShopFocus can still point at such a removed gift.
            _tempGrid.CreateGridData(goods[i]);
            // The first grid whose num is 120 becomes the default purchase focus, and its
            // highlight is shown.
            if (curFocus == null && _tempGrid.hd.num == 120)
            {
                curFocus = _tempGrid;
                curFocus.mHighbg.SetActive(true);
            }
            obj.name = "role" + goods[i].id; 
        }
        // Layout is refreshed only when the first root has a UIGrid. In that case the second root
        // must have a UIGrid and both parents a UIScrollView, or these calls throw.
        UIGrid grid = transRoot[0].GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.Reposition();
            transRoot[1].GetComponent<UIGrid>().Reposition();
            transRoot[0].parent.GetComponent<UIScrollView>().ResetPosition();
            transRoot[1].parent.GetComponent<UIScrollView>().ResetPosition();
        }

    }
    void OnEnable()
    {
    }

    private void randomGift()
    {
        // GiftBagIndex grows only when heroes 4 and 8 are both below RoleMaxLevel. When both are
        // at or above it, checkAllRoleGift runs instead. A mixed result does nothing.
        bool isCanShow4 = GameRecordUtil.GetRoleLevel(4) < ConfigManager.Instance.RoleMaxLevel;
        bool isCanShow8 = GameRecordUtil.GetRoleLevel(8) < ConfigManager.Instance.RoleMaxLevel;
        if (isCanShow4 && isCanShow8)
        {
            GiftBagIndex++;
        }
        else
        {
            if (!isCanShow4 && !isCanShow8)
            {
                checkAllRoleGift();
            }
        }
    }

    public void checkAllRoleGift()
    {
        bool isCanShowAll = true;
        for (int i = 1; i < RoleCreator.Instance.Roles.Count; i++)
        {
            if (GameRecordUtil.GetRoleLevel(i) < 1)
            {
                isCanShowAll = false;
                break;
            }
        }
    }
    public void OnBuy()
    {
        // A one-time item already owned shows a tip instead of paying. Before the payment starts,
        // its id is stored on ToolsRelatePanel, and no result callback is passed.
        if (curFocus != null)
        {
            if (curFocus.CheckHadAlready())
            {
                UITipsShow.self.showAlertTip("已购买！");
                return;
            }
            ToolsRelatePanel.self.payId = curFocus.hd.id;
            TSingleton<PaymentManager>.Instance.StartPayment((ChargeID)curFocus.hd.payID);

        }
    }

    public void OnGiftItemLogic()
    {
        // Acts only when the focused gift is no longer listed, for example after CheckHadAlready
        // removed it. A random remaining gift, index 0 to Count - 1, is then highlighted; with no
        // gifts left the focus is cleared.
        if (!shopGiftItems.Contains(curShopFocus))
        {
            if (shopGiftItems.Count > 0)
            {
                // curShopFocus may be null here, after an unmatched SetGiftSelected.
                if (curShopFocus != null)
                {
                    curShopFocus.mHighbg.SetActive(false);
                }
                int randomIndex = UnityEngine.Random.Range(0, shopGiftItems.Count);
                shopGiftItems[randomIndex].mHighbg.SetActive(true);
                curShopFocus = shopGiftItems[randomIndex];
            }
            else
            {
                if (curShopFocus != null)
                {
                    curShopFocus.mHighbg.SetActive(false);
                    curShopFocus = null;
                }
            }
        }
    }

    public void SetGiftSelected(ChargeID payId)
    {
        // With no matching payID, the old highlight is turned off and curShopFocus becomes null.
        if (curShopFocus != null)
        {
            curShopFocus.mHighbg.SetActive(false);
        }
        curShopFocus = GetGridByChargeID(payId);
        if (curShopFocus != null)
        {
            curShopFocus.mHighbg.SetActive(true);
        }
    }

    public ShopCreatorGrid GetGridByChargeID(ChargeID payId)
    {
        // Linear search that returns the first gift with that payID.
        foreach (ShopCreatorGrid item in shopGiftItems)
        {
            if (item.hd.payID == (int)payId)
            {
                return item;
            }
        }
        return null;
    }
}
