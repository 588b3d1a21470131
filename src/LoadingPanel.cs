/*
 * Loading screen that shows a random tip and a progress bar while an asynchronous scene load runs.
 * setNextPanel hands it the operation, and Update polls it each frame. Once the scene is loaded,
 * no records remain and configs are loaded, it hides itself and shows the requested panel.
 */
using UnityEngine;
using ZPStudio;

public class LoadingPanel : MonoBehaviour {
	public static LoadingPanel Instance;
	private AsyncOperation asy;
	private string NextPanel;
	private string sceneName;
	
	/// <summary>
	/// Share of the bar given to the scene load; the other 0.85 tracks records.
	/// </summary>
	private readonly float ScenePerent = 0.15f;
	
	public UILabel tips;
	public UILabel percent;
	public UIProgressBar bar;
	
	string[] tipsShow = new string[]{
		"提示："+ "带[00ff00]“！”[-]的" + "金色石头里藏有宝物，" + "顶击石头就能获得。",
		"提示：找到" + "隐藏的密室" + "可以获得宝藏！",
		"提示：连续" + "点击" + "跳跃键" + "" + "可以进行空中两段跳！",
		"提示：有的" + "星星会躲在金色石头中，" + "千万不要错过呦！",
		"提示：每个" + "角色" + "" + "都有自己的" + "专属服饰" + "，带上" + "酷炫的装备" + "一起出发吧。",
	};
	
	void OnEnable ( ){
		Instance = this;
		if ( tips != null ){
			// The integer Random.Range excludes 5, so it picks one of the five tips.
			tips.text = tipsShow[Random.Range(0,5)];
			setPercent (0);
		}
	}
	
	void OnDisable ( ){
		Instance = null;
	}
	
	void setPercent ( float _percent ){
		bar.value = _percent;
		percent.text = "    " + (int)(bar.value*100) + "%";
	}
	
	private bool isRolePanelChangeRoles;

	/// <summary>
	/// 显示页面的跳转
	/// </summary>
	private void showNextPanel()
	{
		if (NextPanel.Length > 0)
		{
			UIManager.instance.ShowPanel(NextPanel, 100, true);
			if (isRolePanelChangeRoles)
			{
				isRolePanelChangeRoles = false;
			}
			if (NextPanel.Equals("Role_Panel"))
			{
				GameObject publicPanel = UIManager.instance.GetPanel("PublicMenuPanel");
				if (publicPanel == null || !publicPanel.activeSelf)
				{
					UIManager.instance.ShowPanel("PublicMenuPanel", 100, true);
				}
			}
		}
	}
	
	
	void Update ( ){
		
		if (asy == null) {
			return;
		}
		
		float _percent = asy.progress;
		if (asy.isDone)
		{
			DoRecord record = DoRecord.Instance;
			if (record == null || record.GetRemainCount() == 0)
			{
				if (ConfigManager.Instance.IsLoaded)
				{
					Time.timeScale = 1f;
					setPercent(1.0f);
					
					UIManager.instance.HidePanel("Panel_LOADING", false);
					showNextPanel();
					
					asy = null;
					return;
				}
			}
			// Time is frozen while records or configs are still pending after the scene loads.
			Time.timeScale = 0f;
			if (record != null)
			{
				// Example: progress 1 with 10 records and 4 remaining gives 0.15 + 0.6 × 0.85 =
				// 0.66, shown as "66%".
				setPercent(ScenePerent * _percent + (float)(record.RecordCount - record.GetRemainCount()) / (float)record.RecordCount * (1f - ScenePerent));
			}
			return;
		}

		setPercent(ScenePerent * _percent);
	}
	
	public void setNextPanel(AsyncOperation asy, string NextPanel,bool rolePanelChangeRoles = false,string sceneName = "" )
	{
		this.asy = asy;
		this.NextPanel = NextPanel;
		this.isRolePanelChangeRoles = rolePanelChangeRoles;
		this.sceneName = sceneName;
		asy.allowSceneActivation = true;
	}
	
}
