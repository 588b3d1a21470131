/*
 * Help screen whose text is read from the payment SDK once in Start; the close button and Back
 * both hide it.
 */
using UnityEngine;

public class HelpPanel : MonoBehaviour
{

	public UILabel helpInfo;
    void Start()
    {
    	helpInfo.text = PaymentSDK.getInstance().getHelpStr();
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
            // Back is ignored while a HongBaoDialog is visible.
            if (HongBaoDialog.Instance != null && HongBaoDialog.Instance.gameObject.activeSelf)
            {
                return;
            }
			OnClose();
        }
	}
}
