/*
 * Shows an about text fetched once at startup, and hides itself on the close button or on Escape
 * unless the HongBaoDialog is showing.
 */
using UnityEngine;
using ZPStudio;

public class AboutPanel : MonoBehaviour
{

    public UILabel aboutInfo;
    // Use this for initialization
    void Start()
    {
        aboutInfo.text = PaymentSDK.getInstance().getAboutStr();

    }

    public void OnClose()
    {
        musicManager.self.onClickBtn();
        gameObject.SetActive(false);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is ignored while the HongBaoDialog is visible, so this panel stays open
            // underneath it.
            if (HongBaoDialog.Instance != null && HongBaoDialog.Instance.gameObject.activeSelf)
            {
                return;
            }
            OnClose();
        }
    }
}
