using UnityEngine;
using System;
using System.Collections.Generic;
using ZPStudio;

public class UIManager : MonoBehaviour
{
    public static UIManager instance;

    private Dictionary<string, GameObject> PanelsPool = new Dictionary<string, GameObject>();
    private const string UIPrefabPath = "tempprefab/";
    private UICamera camera;
    public Transform UIRoot;
	public GameObject moveBG;

	private bool isStart = false;

	[Header("允许打印普通")]
	public bool IsAllowLog = false;
	[Header("允许打印错误")]
	public bool IsAllowLogError = false;
	[Header("允许打印警告")]
	public bool IsAllowLogWarning = false;
	[Header("允许播放插屏广告")]
	public bool IsPlayAD = false;

	// 商城开关
	public static bool isShowGiftInRole = false;
	public static bool isShowGiftInRide = false;
	public static bool isShowGiftInPet = false;
	public static bool isShowGiftInDie = false;
	public static bool isShowGiftInCheckpoint = false;
	public static bool isShowGiftInCover = false;

	[Header("UI摄像机")]
	public Camera UICamera;
	[Header("使用新的加载方式")]
	public bool isNewRecord = true;
	public UICamera CurCamera
    {
        get
        {
            if (null == camera)
            {
                Camera c = GetComponentInChildren<Camera>();
                camera = c.GetComponent<UICamera>();
            }
            return camera;
        }
    }

	void Awake(){
		WDebug.WLog("初始化GMGSDK");
		GMGSDK.Init(new SDKCallbackImpl());

		instance = this;
		DontDestroyOnLoad(gameObject);
		Log.Info("Screen___width:{0}, height:{1}", Screen.width, Screen.height);
		if(Screen.height > 720 && Screen.height*1.0f/Screen.width > 0.7f)
			UIRoot.GetComponent<UIRoot>().manualHeight = 850;

		moveBG = Instantiate((GameObject)Resources.Load("tempprefab/MoveBackground"));
		moveBG.transform.parent = UIRoot;
		moveBG.transform.localScale = Vector3.one;
		moveBG.transform.localPosition = Vector3.zero + Vector3.forward * (-1000f);
		moveBG.SetActive(false);

		AddIsAllowLog();
	}

	// 添加是否可打印Log控制
	private void AddIsAllowLog()
	{
		WDebug.AllowLog = IsAllowLog;
		WDebug.AllowLogError = IsAllowLogError;
		WDebug.AllowLogWarning = IsAllowLogWarning;

		VideoPlayManager.IsPlayAD = IsPlayAD;
	}

	void Start()
	{
		if (isStart)
			return;
		isStart = true;

		if(CameraControl.self != null && CameraControl.self.IsTestGame)
			return;

		AsyncOperation gameAO = Application.LoadLevelAsync("opening");
		GameObject loadObj = UIManager.instance.ShowPanel("Panel_LOADING", 500 , true);
		LoadingPanel lp = loadObj.GetComponent<LoadingPanel>();
		lp.setNextPanel(gameAO, "LogoMAIN", false, "opening");
		
	}

	public GameObject ShowPanel(string panelName, int priority = 0, bool showGift = true)
	{
		GameObject panel = GetPanel(panelName);
		if (null == panel)
		{
			GameObject go = Resources.Load(UIPrefabPath + panelName, typeof(GameObject)) as GameObject;
			if(go == null)
			{
				WDebug.WLog("Resource/tempprefab/" + panelName + " don't exist!");
				return null;
			}
			panel = Instantiate(go);
			panel.transform.SetParent(UIRoot);
			panel.transform.localScale = Vector3.one;
			panel.transform.localPosition = Vector3.zero + Vector3.forward * (-priority);
			PanelsPool.Add(panelName, panel);
		}
		panel.SetActive(true);
		if (showGift)
			GiftManager.Instance.ShowGift(panelName);
		if (priority > 0)
			panel.transform.localPosition = Vector3.zero + Vector3.forward * (-priority);

		return panel;
	}

	public void HidePanel(string panelName, bool isDestroy = false)
	{
		GameObject panel = GetPanel(panelName);
		if (null == panel)
		{
			WDebug.WLog("Can't HidePanel : " + panelName + " Because it not exist!");
			return ;
		}

		if(GiftManager.Instance.IsHaveGiftToShow())
			GiftManager.Instance.ShowGiftInList ();

		if (isDestroy)
		{
			PanelsPool.Remove(panelName);
			Destroy(panel);
		}
		else if (panel.activeSelf)
			panel.SetActive(false);
	}

	public void HideAllPanel()
	{
		foreach (var panel in PanelsPool.Values)
		{
			panel.SetActive(false);

		}
	}

	public GameObject GetPanel(string panelName)
	{
		return PanelsPool.ContainsKey(panelName) ? PanelsPool[panelName] : null;
	}

	public bool IsPanelActive(string panelName)
	{
		GameObject panel = GetPanel(panelName);
		return panel == null ? false : panel.activeSelf;
	}

	public void Back2MainUI(string showPanelName, bool rolesChange = false)
	{
		TutorialTrigger.RemoveAll();
		ScoreList.ResetAll();
		HideAllPanel();
		if (Application.loadedLevelName != "main UI")
		{
			AsyncOperation gameAO = Application.LoadLevelAsync("main UI");
			if(showPanelName == "Role_Panel")
			{
				GameObject loadObj = UIManager.instance.ShowPanel("Panel_LOADING", 500 , true);
				LoadingPanel lp = loadObj.GetComponent<LoadingPanel>();
				lp.setNextPanel(gameAO, "Role_Panel", rolesChange, "main UI");
				return;
			}
		}
		instance.ShowPanel(showPanelName);
	}

	public void fixVisionData(){
		if (PlayerPrefs.GetInt("VersionCode") < PaymentSDK.getInstance().getVersionCode()) {
            PlayerPrefs.SetInt("VersionCode", PaymentSDK.getInstance().getVersionCode());
        }
	}
	
	private bool isExistBossUi = false;

	public void ResetBossUI()
	{
		HidePanel("boss_UI");
		isExistBossUi = false;
	}

	public void HideBossUI()
	{
		GameObject panel = instance.GetPanel("boss_UI");
		if(panel != null && panel.activeSelf)
		{
			isExistBossUi = true;
			panel.SetActive(false);
		}
		else
		{
			isExistBossUi = false;
		}
	}

	public void ShowBossUI()
	{
		if (isExistBossUi)
			instance.ShowPanel("boss_UI");
	}
	void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			LogPageManager.Instance.Flush();
		}
	}

	public void SetModel(string modelPath, Transform modelParent, Vector3 localPosition = new Vector3(), Vector3 localScale = new Vector3(), Vector3 locaEulerAngles = new Vector3(), bool isChangeParent = false)
    {
		GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load(modelPath));
		for(int i=modelParent.childCount-1; i>=0; i--)
		{
			if(modelParent.GetChild(i).name.EndsWith("(Clone)"))
				GameObject.DestroyImmediate(modelParent.GetChild(i).gameObject);
		}
		obj.transform.SetParent(modelParent);

		if(!isChangeParent)
		{
			obj.transform.localPosition = localPosition;
			obj.transform.localScale = localScale;          //模型size变换
			obj.transform.localEulerAngles = locaEulerAngles;
		}
		else
		{
			modelParent.localPosition = localPosition;
			modelParent.localScale = localScale;          //模型size变换
			modelParent.localEulerAngles = locaEulerAngles;
		}

		obj.SetActive(true);
    }

	public void SetModel(GameObject child, Transform modelParent, Vector3 localPosition = new Vector3(), Vector3 localScale = new Vector3(), Vector3 locaEulerAngles = new Vector3(), bool isChangeParent = false, bool needLoad = true)
	{
		GameObject obj;
		if(needLoad)
			obj = GameObject.Instantiate(child);
		else
			obj = child;

		for(int i=modelParent.childCount-1; i>=0; i--)
		{
			if(modelParent.GetChild(i).name.EndsWith("(Clone)"))
				GameObject.DestroyImmediate(modelParent.GetChild(i).gameObject);
		}
		obj.transform.SetParent(modelParent);

		if(!isChangeParent)
		{
			obj.transform.localPosition = localPosition;
			obj.transform.localScale = localScale;          //模型size变换
			obj.transform.localEulerAngles = locaEulerAngles;
		}
		else
		{
			modelParent.localPosition = localPosition;
			modelParent.localScale = localScale;          //模型size变换
			modelParent.localEulerAngles = locaEulerAngles;
		}

		obj.SetActive(true);
	}

	public void ShowPayText(UILabel label, string labelText, int labelFontSize)
	{
		switch(GameDefine.isShowPayCount)
		{
		case ShowPayCountType.默认:
			label.text = labelText;
			break;
		case ShowPayCountType.减小:
			label.text = labelText;
			label.fontSize = labelFontSize;
			break;
		case ShowPayCountType.消失:
			label.text = string.Empty;
			break;
		}
	}
	public void ShowPayBtn(UILabel label, string defaultShow)
	{
		switch(GameDefine.showBtnCount)
		{
		case 0:
			label.text = defaultShow;
			break;
		case 1:
			label.text = "解锁";
			break;
		case 2:
			label.text = "领取";
			break;
		}
	}

	public bool IsWindowPanel() {
#if UNITY_WIN
		return Input.GetMouseButtonDown (1) || Input.GetMouseButton (1);
#endif
		return false;
	}

	public void PlayVideoGetCurrecy(VideoPosition pos,UICurrencyType type,int nums)
	{
		WDebug.WLog("点击视频播放获取货币按钮_前");
		VideoPlayManager.PlayVideo (pos, delegate() {
			GameRecordUtil.AddCurrency(type,nums,UICurrencyType.None);
			WDebug.WLog("增加货币");
			UpdateAllPanelCurrecy();
			WDebug.WLog("更新货币显示");
			UITipsShow.self.showAlertTip("Recieve "+nums+(type==UICurrencyType.Coin?" coins":" diamonds")+" from watching ads");
			WDebug.WLog("弹出对应提示");
		}, null, false);
		WDebug.WLog("点击视频播放获取货币按钮_后");
	}

	/// <summary>
	/// 更新每一个拥有该货币的panel的货币显示
	/// </summary>
	void UpdateAllPanelCurrecy()
	{
		if (PublicMenuPanel.self != null) {
			PublicMenuPanel.self.UpdateCurrencyCount ();
		}
	}
	
}
