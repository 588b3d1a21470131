/*
 * Shows the current coin balance each time the label is enabled; it does not refresh while it
 * stays enabled.
 */
using UnityEngine;

public class CoinLabel : MonoBehaviour {
    void OnEnable() {
        UpdateUI();
    }

    void OnDisable() {

    }

    void UpdateUI() {
        GetComponent<UILabel>().text = string.Empty + GameRecordUtil.GetCurrency(UICurrencyType.Coin);
    }
}
