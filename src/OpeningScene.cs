using UnityEngine;

/// <summary>
/// The logo screen (LogoMAIN): on to the main menu, help and about; the back key asks whether to exit.
/// </summary>
public class OpeningScene : MonoBehaviour
{
	public static OpeningScene self;

	public UILabel mailCount;

	void Awake()
	{
		self = this;
	}

	void OnEnable()
	{
		updateMailCnt();
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Help and about close themselves on the back key.
			if (UIManager.instance.IsPanelActive(UIPanelNames.HelpPanel) || UIManager.instance.IsPanelActive(UIPanelNames.AboutPanel))
			{
				return;
			}
			UIManager.instance.ShowPanel(UIPanelNames.SureExitGamePanel, 600, true);
		}
	}

	public void updateMailCnt()
	{
		mailCount.text = AldeniaSDK.Instance.GetUnReadMailCount().ToString();
	}

	public void OnStart()
	{
		musicManager.self.onClickBtn();
		UIManager.instance.Back2MainUI(UIPanelNames.RolePanel);
	}

	public void OnHelp()
	{
		musicManager.self.onClickBtn();
		UIManager.instance.ShowPanel(UIPanelNames.HelpPanel, 300, true);
	}

	public void OnAbout()
	{
		musicManager.self.onClickBtn();
		UIManager.instance.ShowPanel(UIPanelNames.AboutPanel, 300, true);
	}
}
