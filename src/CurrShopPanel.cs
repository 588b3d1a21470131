/*
 * Builds six shop entries from the goods config, starts a payment for the focused entry, and
 * refreshes the highlight plus the coin and diamond labels on enable and after a successful
 * purchase.
 */
using UnityEngine;
using System.Collections.Generic;
using ZPStudio;

public class CurrShopPanel : MonoBehaviour {
	public static CurrShopPanel instance;
	public GameObject shopParents;
	public GameObject shopItemUI;
	public ShopCreatorGrid curFocus;
	public List<ShopCreatorGrid> shopItemUIList;
	[Header("金币数量")]
	public UILabel coinText;
	[Header("钻石数量")]
	public UILabel diaText;
	/// <summary>
	/// Awake runs before the first OnEnable, so the entries exist when UpdateUI first runs.
	/// </summary>
	void Awake () {
		instance = this;
		CreatCurrList ();
	}
	void OnEnable(){
		UpdateUI ();
	}
	/// <summary>
	/// 创建商店列表
	/// </summary>
	void CreatCurrList(){
        List<ToolsData> datas = ConfigManager.Instance.GetGoodsList();
        // Exactly six entries are made, so fewer than six goods throws ArgumentOutOfRangeException
        // and extra goods are not shown.
        for (int i = 0; i < 6; i++) {
            GameObject item = NGUITools.AddChild(shopParents, shopItemUI);
            item.name = "Shop_" + i;
            ShopCreatorGrid shop = item.GetComponent<ShopCreatorGrid>();
            shop.CreateGridData(datas[i]);
            shopItemUIList.Add(shop);
        }
	}
	/// <summary>
	/// 购买按钮
	/// </summary>
	public void OnBuy(){
		TSingleton<PaymentManager>.Instance.StartPayment ((ChargeID)curFocus.hd.payID, successCallBack);
	}
	/// <summary>
	/// 购买成功回调
	/// </summary>
	void successCallBack(ChargeID id, bool isSuccess, object data){
        if (isSuccess)
        {
            WDebug.WLog("购买成功回调");
            UpdateUI();
        }
	}
	/// <summary>
	/// 更新UI
	/// </summary>
	public void UpdateUI(){
		for (int i = 0; i < shopItemUIList.Count; i++) {
			// Only the entry equal to curFocus is highlighted; a null curFocus turns every
			// highlight off.
			shopItemUIList [i].mHighbg.SetActive (shopItemUIList [i] == curFocus);
		}
		coinText.text = GameRecordUtil.GetCurrency (UICurrencyType.Coin) + "";
		diaText.text = GameRecordUtil.GetCurrency (UICurrencyType.Diamond) + "";
	}
}
