/*
 * Runs the level-complete screen. On enable it slides the center panel in, records the mission
 * pass with its star count, pays any first-clear diamonds and task reward, and starts a coroutine
 * that reveals the earned stars and the result areas one at a time before adding experience and
 * either opening a follow-up panel or showing the buttons. Button handlers then return to the main
 * UI, restart the level, or advance to the next mission, loading its scene behind the loading
 * panel when needed. Update refreshes the upgrade label and hero-level hint each frame and jitters
 * this object's position while a shake is active. Back, Next and OnUpDate do nothing until the
 * reveal has activated timeArea.
 */
using System;
using ZPStudio;
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class GameCompletePanel : MonoBehaviour {

	/// <summary>
	/// Static reference set in Awake to the most recently awoken instance.
	/// </summary>
	public static GameCompletePanel self;
	public UILabel scoreLabel;
	public UILabel timeLabel;
	public UILabel coinLabel;
	public UILabel enemyLabel;
	public UISprite enemySprite;
	public GameObject Diamoid;
	public UILabel DiamoidLabel;
	public GameObject scoreArea;
	public GameObject timeArea;
	public GameObject coinArea;
	public GameObject enemyArea;
	public UILabel moreLevel;

	/// <summary>
	/// Snapshots taken in OnEnable; score is Score multiplied by pointIncrease.
	/// </summary>
	int coin = 0;
	float score = 0;
	/// <summary>
	/// Seconds between each result area appearing, and also the final wait before UpdateUI.
	/// </summary>
	public float areaShowInterval = 0.5f;
	public float comeTime = 1f;
	/// <summary>
	/// Reset to false on enable and set to true once UpdateUI has added experience.
	/// </summary>
	public bool addedExp;
	/// <summary>
	/// Indexed 0 to 2, so it must hold at least three entries.
	/// </summary>
	public GameObject[] stars;
	public GameObject buttons;
	public GameObject center;
	/// <summary>
	/// Curve and endpoints copied from the center's TweenPosition in Awake so every OnEnable can
	/// replay the same slide.
	/// </summary>
	AnimationCurve curves;
	Vector3 prePos, toPos;
	public AudioClip starAudio1;
	public AudioClip starAudio2;
	public AudioClip starAudio3;
	public AudioClip panelAudio;

	public UILabel updateButtonLabel;

	public GameObject guideContent;

	/// <summary>
	/// Seconds between the first and second star; the third star waits twice this.
	/// </summary>
	[Header("展示星星之间的间隔")]
	public float showStatTime;

	/// <summary>
	/// Runs before OnEnable on the same object, so the saved tween settings exist before the first
	/// slide; center must carry a TweenPosition.
	/// </summary>
	void Awake ( ){
		self = this;
		TweenPosition tempTween = center.GetComponent<TweenPosition> ();
		curves = tempTween.animationCurve;
		prePos = tempTween.from;
		toPos = tempTween.to;
	}
	void OnEnable ( ){
		WDebug.WLog ("Game_Complete");
		VideoPlayManager.PlayVideo (VideoPosition.关卡结算插屏广告);
		// Update rewrites this label every frame.
		updateButtonLabel.text = PlayerControl.self.GetMaxHp () < 5 ? "Upgrade" : "变强";
		buttons.SetActive (false);
		addedExp = false;
		// Moved back to the saved start so the slide begins from prePos on every enable, not from
		// where the last one ended.
		center.transform.localPosition = prePos;
		TweenPosition tempTween = TweenPosition.Begin (center, comeTime, toPos);
		tempTween.ResetToBeginning ();
		// The saved curve is applied again after TweenPosition.Begin so the slide keeps the curve
		// set on the component.
		tempTween.animationCurve = curves;
		tempTween.PlayForward ();
		WDebug.WLog ("level end time " + Time.time);
		// Must come before StartCoroutine, because ExeCompletion runs at once up to its first
		// yield and reads score and coin. Example: Score 200 with pointIncrease 1.5 gives 300,
		// shown as "300".
		coin = TmpRecordMgr.Instance.playerStat.Coin;
		score = TmpRecordMgr.Instance.playerStat.Score * TmpRecordMgr.Instance.playerStat.pointIncrease;
		// All stars start hidden; ExeCompletion switches on only the earned ones.
		for ( int i = 0 ; i < 3 ; i++ ){
			stars[i].SetActive (false);
		}
		StartCoroutine (ExeCompletion ());
		//计算是否是boss关
		LevelData LevelConfig = ConfigManager.Instance.GetLevelConfig (TmpRecordMgr.Instance.CurrentMission);
		
		// A matching scene name marks a boss level, and its array position is the world index
		// passed to SetPassWorld. Example: "stage3-5boss" gives index 3.
		string[] bossNames = new string[8] {"guanka04", "stage1-6boss", "stage2-5boss", "stage3-5boss", "stage4-5boss", "stage5-5boss", "stage6-5boss", "stage7-5boss"};
		int bossScNameIndex = -1;
		for (int y = 0; y < bossNames.Length; y++){
			if (bossNames[y] == LevelConfig.scname) {
				bossScNameIndex = y;
				break;
			}
		}
		// Boss levels block the buy-role popup; every other level allows it.
		if (bossScNameIndex != -1){
			GameRecordUtil.SetPassWorld (bossScNameIndex, true);
			MissionPanel.self.showEggTimes++;

			TmpRecordMgr.Instance.CanPopBuyRoleUI = false;
		} else {
			TmpRecordMgr.Instance.CanPopBuyRoleUI = true;
		}
		OnRefreshData ();
	}
	/// <summary>
	/// Fills the result labels and grants rewards without waiting, then plays the staged reveal and
	/// finally calls UpdateUI.
	/// </summary>
	IEnumerator ExeCompletion ( ) {
		// Read before SetMissionPass so the diamond reward below is paid only on the first clear
		// of this mission.
		bool isOldPass = GameRecordUtil.IsMissionPass (TmpRecordMgr.Instance.CurrentMission);
		GameRecordUtil.SetMissionPass (TmpRecordMgr.Instance.CurrentMission,TmpRecordMgr.Instance.Star);

		scoreLabel.text = ((int)score) + "";
		// Elapsed seconds since the level started. Example: 125 seconds shows "00:02:05".
		timeLabel.text = TimeFormat ((int)(Time.time - TmpRecordMgr.Instance.playerStat.GameTime));
		if ( !isOldPass ){
			int diaNum = ConfigManager.Instance.GetLevelConfig (TmpRecordMgr.Instance.CurrentMission).reward;
		
			Diamoid.SetActive (true);
			DiamoidLabel.text = "" + diaNum;
			//钻石增加
			GameRecordUtil.AddCurrency (UICurrencyType.Diamond, diaNum);
		} else {
			Diamoid.SetActive (false);
		}
		if ( coin > 0 ){
			coinLabel.text = "" + TmpRecordMgr.Instance.playerStat.coin;
		} else {
			coinLabel.text = "" + TmpRecordMgr.Instance.playerStat.coin;
		}
		// Reward type 1 pays diamonds with the diamond color prefix and sprite; any other type
		// pays coins. The label is the color prefix followed by the count.
		if ( TmpRecordMgr.Instance.isTaskComplete () ){
			enemySprite.gameObject.SetActive (true);
			TaskConfig task_data = ConfigManager.Instance.GetTaskConfig (TmpRecordMgr.Instance.CurrentMission);
			enemyLabel.text = task_data.rewardType == 1 ? m_COLOR_DIAMOND + task_data.rewardCount : m_COLOR_COIN + task_data.rewardCount;
			enemySprite.spriteName = task_data.rewardType == 1 ? m_NAME_SRPITE_DIAMOND : m_NAME_SPRITE_COIN;
			GameRecordUtil.AddCurrency (task_data.rewardType == 1 ? UICurrencyType.Diamond : UICurrencyType.Coin, task_data.rewardCount);
		} else {
			enemySprite.gameObject.SetActive (false);
			enemyLabel.text = 0 + "";
		}
		
		// Hidden here so the waits below can reveal the time, coin and task areas one after
		// another.
		scoreArea.SetActive (false);
		timeArea.SetActive (false);
		coinArea.SetActive (false);
		enemyArea.SetActive (false);
		// Runs alongside the reveal and plays the panel sound after as many seconds as stars
		// earned.
		StartCoroutine (playAudio ());
		// Zero stars skips the reveal. With showStatTime 0.5, the stars appear at 0, 0.5 and 1.5
		// seconds. A shake already running makes PlayFullScreenShake ignore the next call, so with
		// showStatTime below 0.4 the second star gets no shake.
		if ( TmpRecordMgr.Instance.Star != 0 ){
			if ( TmpRecordMgr.Instance.Star >= 1 ){
				WDebug.WLog ("显示一星");
				stars[0].SetActive (true);
				NGUITools.PlaySound (starAudio1, GameRecordUtil.EffectVolumn);
				PlayFullScreenShake (false, 0.4f);
			}
			if ( TmpRecordMgr.Instance.Star >= 2 ){
				yield return new WaitForSeconds (showStatTime);
				WDebug.WLog ("显示二星");
				PlayFullScreenShake (false, 0.4f);
				NGUITools.PlaySound (starAudio2, GameRecordUtil.EffectVolumn);
				stars[1].SetActive (true);
			}
			
			if ( TmpRecordMgr.Instance.Star == 3 ){
				yield return new WaitForSeconds (2 * showStatTime);
				WDebug.WLog ("显示三星");
				PlayFullScreenShake (false, 0.4f);
				NGUITools.PlaySound (starAudio3, GameRecordUtil.EffectVolumn);
				stars[2].SetActive (true);
			}
		}
		// With the default 0.5, the three areas appear at 0.5, 1.0 and 1.5 seconds after the
		// stars, and UpdateUI runs at 2.0.
		yield return new WaitForSeconds (areaShowInterval);
		timeArea.SetActive (true);
		yield return new WaitForSeconds (areaShowInterval);
		coinArea.SetActive (true);
		yield return new WaitForSeconds (areaShowInterval);
		enemyArea.SetActive (true);
		yield return new WaitForSeconds (areaShowInterval);
		UpdateUI ();
		TSingleton<LogSender>.Instance.sendDieLog (1);
	}

	/// <summary>
	/// Counts the coin label from "(+0)" up to "(+coin)" one step per frame, then adds the coins to
	/// the saved currency and calls UpdateUI half a second later. A coin value of 0 still takes one
	/// frame.
	/// </summary>
	IEnumerator StartCoinEffect ( ) {
		for ( int i = 0 ; i <= coin ; i++ ){
			coinLabel.text = "" + TmpRecordMgr.Instance.playerStat.coin + "(+" + i + ")";
			yield return new WaitForEndOfFrame ();
		}
		GameRecordUtil.AddCurrency (UICurrencyType.Coin, coin);
		yield return new WaitForSeconds (0.5f);
		UpdateUI ();
	}

	/// <summary>
	/// The star count is used as seconds, so zero stars plays the sound at once.
	/// </summary>
	IEnumerator playAudio ( ){
		yield return new WaitForSeconds (TmpRecordMgr.Instance.Star);
		NGUITools.PlaySound (panelAudio, GameRecordUtil.EffectVolumn);
	}


	/// <summary>
	/// Adds one experience point per cleared level. If that reaches the next player level it raises
	/// the level and opens the level-up screen, whose back shows the buttons; else if chests were
	/// collected it opens the chest panel instead of the buttons. addedExp marks that this step has run.
	/// </summary>
	void UpdateUI ( ){
		int id = GameRecordUtil.GetInt ("RoleID");
		LevelData LevelConfig = ConfigManager.Instance.GetLevelConfig ( TmpRecordMgr.Instance.CurrentMission );
		int playerExp = GameRecordUtil.GetInt ("PlayerExp");
		// Saved before the level check so IsPlayerUpdate sees the new experience.
		playerExp++;
		GameRecordUtil.SetInt ("PlayerExp", playerExp);
		// The level table is read again on every call, before it is queried.
		PlayerUpdate.ReadXml ();
		if (PlayerUpdate.IsPlayerUpdate (GameRecordUtil.GetInt ("PlayerLevel"))) {
			GameRecordUtil.AddPlayLevel ();
			UIManager.instance.ShowPanel ("game_update", 400, true);
		} else if (TmpRecordMgr.Instance.playerStat.Chest > 0) {
			UIManager.instance.ShowPanel ("game_BoxOpen", 400, true);
			GameObject box = UIManager.instance.GetPanel("game_BoxOpen");
			// The panel is shown first so it can be fetched and given this run's chest count.
			box.GetComponent<GameBoxOpen>().setBoxNum(TmpRecordMgr.Instance.playerStat.Chest);
		} else {
			// Only on this branch does showButton add this run's chests to the saved ChestNum.
			showButton ();
		}
		addedExp = true;
	}
	
	
	/// <summary>
	/// Counts the coin label and then the enemy label up from 1, one step per frame; yielding 1
	/// just waits a frame.
	/// </summary>
	IEnumerator FillValue() {
		int ct = 0;
		while ( ct < coin ){
			ct++;
			coinLabel.text = ""+ct;
			yield return 1;
		}
		ct = 0;
		while ( ct < TmpRecordMgr.Instance.playerStat.Enemy ){
			ct++;
			enemyLabel.text = ""+ct;
			yield return 1;
		}
	}

	/// <summary>
	/// Requires both timeArea and the buttons to be visible, so Escape during the reveal or a
	/// follow-up panel does nothing.
	/// </summary>
	public void Back( ){
		if (timeArea.activeSelf && buttons.activeSelf) {
			UIManager.instance.Back2MainUI ("Role_Panel");
		}
	}

	/// <summary>
	/// If updateThroughGift reports the world cleared and isBigLevelComp is false, it returns to
	/// the mission screen. Otherwise it advances, unless the level is the last boss scene.
	/// </summary>
	public void OnNext ( ){
		string scname = ConfigManager.Instance.GetLevelConfig ( TmpRecordMgr.Instance.CurrentMission ).scname;
		int nextIndex = TmpRecordMgr.Instance.CurrentMission + 1;
		bool thorough = MissionPanel.self.updateThroughGift (MissionPanel.self.levelID);
		if (!MissionPanel.self.isBigLevelComp && thorough) {
			//大关结束，重置
			UIManager.instance.Back2MainUI ("Panel_MISSION_New");
		} else {
			//推进到boss关
			if (scname == "stage7-5boss") {
				//七大洲结束
				UIManager.instance.Back2MainUI ("Panel_MISSION_New");
				return;
			} 
			//正常推进
			if (GameRecordUtil.IsMissionOpen (nextIndex) || GameRecordUtil.GetTotalMissionStar () >= ConfigManager.Instance.GetLevelConfig (nextIndex).unlockStar) {
				UIManager.instance.HidePanel ("game_COMPLETE");
				// Mission state is reset to the next index before either the mission screen or the
				// next scene is shown.
				TmpRecordMgr.Instance.Reset (nextIndex);
				// Finishing one of these scenes opens a new world, so it returns to the mission
				// screen paged to the next world instead of loading a scene.
				if (scname == "game04-1" || scname == "stage1-6boss" || scname == "stage2-5boss" || scname == "stage3-5boss" || scname == "stage4-5boss" || scname == "stage5-5boss" || scname == "stage6-5boss") {
					//开启新的大关了
					MissionPanel.self.NextPage (MissionPanel.self.levelID + 1);
					SpringPanel spring = MissionPanel.self.levelScroll.GetComponent<SpringPanel> ();
					Vector3 scrollPos = MissionPanel.self.levelScroll.transform.localPosition;
					// The scroll view jumps straight to the spring's target and the clip offset is
					// set to the negated x, keeping content and clip aligned so the new page
					// appears at once.
					scrollPos.x = spring.target.x;
					MissionPanel.self.levelScroll.transform.localPosition = scrollPos;
					Vector2 clipOffset = MissionPanel.self.levelScroll.panel.clipOffset;
					clipOffset.x = -scrollPos.x;
					MissionPanel.self.levelScroll.panel.clipOffset = clipOffset;
					UIManager.instance.ShowPanel ("Panel_MISSION_New", 0, true);
				} else {
					UIManager.instance.HidePanel ("Panel_MISSION_New", false);
					// Stored so the next OnNext call can tell whether the world was already
					// finished.
					MissionPanel.self.isBigLevelComp = thorough;
					LevelData levelData = ConfigManager.Instance.GetLevelConfig (nextIndex);
					string sceneName = levelData.scname;
					//开启加载条
					AsyncOperation asy = Application.LoadLevelAsync (sceneName);
					GameObject tempLoadingPanel = UIManager.instance.ShowPanel ("Panel_LOADING", 500, true);
					(tempLoadingPanel.GetComponent<LoadingPanel> ()).setNextPanel (asy, "game_START", false, sceneName);
				}
			} else {
				// A locked next mission sends the player to the mission screen, paged forward when
				// the cleared level ended a world.
				UIManager.instance.Back2MainUI ("Panel_MISSION_New");
				if (scname == "game04-1" || scname == "stage1-6boss" || scname == "stage7-5boss" || scname == "stage2-5boss" || scname == "stage3-5boss" || scname == "stage4-5boss" || scname == "stage5-5boss" || scname == "stage6-5boss") {
					MissionPanel.self.NextPage (MissionPanel.self.levelID + 1);
				}
			}
		}
	}

	/// <summary>
	/// The shake picks a new offset at most every 1/30 second.
	/// </summary>
	float fps = 30;
	/// <summary>
	/// Largest offset per axis; x and y fall between -shakeDelta and +shakeDelta.
	/// </summary>
	public float shakeDelta = 0.01f;
	float fullScreenShakeTime;
	float frameTime;
	bool isLoopShake;
	public bool isfullScrrenShake;
	Vector3 shakePos;

	public void Next (){
		if (timeArea.activeSelf) {
			ExecuteNext ();
		}
	}

	/// <summary>
	/// Sets isOverNext, shows the pet guide when pet 0 is owned, the guide has not been seen and
	/// missions 3 and 4 are passed, then returns to the role panel. isOverNext is cleared again
	/// when the current mission equals LevelSize.
	/// </summary>
	public void ExecuteNext ( ){
		if ( timeArea.activeSelf ){
			TmpRecordMgr.Instance.isOverNext = true;
			if (DataUtil.GetBool ("GetPet_0")) {
				if (!DataUtil.GetBool ("PetGuide")) {
					if (GameRecordUtil.IsMissionPass (3) && GameRecordUtil.IsMissionPass (4)) {
						//显示引导
						RoleRelatePanel.self.petGuide();
					}
				}
			}
			UIManager.instance.Back2MainUI ("Role_Panel",true);
			if (TmpRecordMgr.Instance.CurrentMission == ConfigManager.Instance.LevelSize) {
				TmpRecordMgr.Instance.isOverNext = false;
			}
		}
	}
	
	/// <summary>
	/// Reloads the current level's scene behind the loading panel and restores normal time scale
	/// before hiding this panel.
	/// </summary>
	public void OnRestart ( ){
		LevelData LevelConfig = ConfigManager.Instance.GetLevelConfig (TmpRecordMgr.Instance.CurrentMission);
		AsyncOperation asy = Application.LoadLevelAsync(LevelConfig.scname);
		GameObject loadingPanel = UIManager.instance.ShowPanel ("Panel_LOADING",500,true);
		(loadingPanel.GetComponent<LoadingPanel>()).setNextPanel(asy,"game_START",false,LevelConfig.scname);
		Time.timeScale = 1;
		UIManager.instance.HidePanel ("game_COMPLETE");
	}

	/// <summary>
	/// Refreshes the mission item for the following index and for the current one; each loop stops
	/// at its first match. Example: mission 5 refreshes items 6 and 5, and mission 39 refreshes
	/// items 0 and 39.
	/// </summary>
	public void OnRefreshData ( ){
		//更新关卡选择界面数据
		int nowMission = TmpRecordMgr.Instance.CurrentMission;
		if ( nowMission == 39 ){
			nowMission = 0;
		} else {
			nowMission++;
		}
		for ( int i = 0 ; i < MissionItem.missionItem.Count ; i ++ ){
			if ( MissionItem.missionItem[i].GetComponent<MissionItem> ().missionIndex == nowMission ){
				//刷新数据
				MissionItem.missionItem[i].GetComponent<MissionItem>().UpdateUI();
				break;
			}
		}
		for ( int i = 0 ; i < MissionItem.missionItem.Count ; i ++ ){
			if ( MissionItem.missionItem[i].GetComponent<MissionItem> ().missionIndex == TmpRecordMgr.Instance.CurrentMission ){
				//刷新数据
				MissionItem.missionItem[i].GetComponent<MissionItem>().UpdateUI();
				break;
			}
		}
	}
//以下是震动
	public void PlayFullScreenShake ( bool isLoop, float duration = 1f) {
		if ( isfullScrrenShake ) {
			return;
		}
		
		isfullScrrenShake = true;
		shakePos = transform.localPosition;
		fullScreenShakeTime = duration;
		isLoopShake = isLoop;
	}

	/// <summary>
	/// Below 5 max HP the label ends as "Upgrade"; at 5 or more the second assignment wins and it
	/// reads "Full Level".
	/// </summary>
	void Update ( ){
		updateButtonLabel.text = PlayerControl.self.GetMaxHp () < 5 ? "Upgrade" : "变强";
		if (PlayerControl.self.GetMaxHp () >= 5) {
			updateButtonLabel.text = "Full Level";
		}
		//判断是否显示提示英雄注入力量
		if (GameRecordUtil.GetRoleLevel (GameRecordUtil.GetInt ("RoleID")) < 5) {
			moreLevel.transform.parent.gameObject.SetActive (true);
			int moreLevelValue = 5 - GameRecordUtil.GetRoleLevel (GameRecordUtil.GetInt ("RoleID"));
			moreLevel.text = "" + moreLevelValue;
		} else {
			moreLevel.transform.parent.gameObject.SetActive (false);
		}

		if (isfullScrrenShake) {
			fullScreenShakeTime -= Time.deltaTime;
			
			// A looping shake keeps going after its time runs out, until StopFullScreenShake is
			// called.
			if (isLoopShake || fullScreenShakeTime > 0) {
				frameTime += Time.deltaTime;
				
				if (frameTime > (1 / fps)) {
					frameTime = 0;
					float xv = UnityEngine.Random.value;
					float yv = UnityEngine.Random.value;
					// The offset is absolute, not added to shakePos, and z is fixed at 1.
					this.gameObject.transform.localPosition = new Vector3 (shakeDelta * (-1 + 2 * xv), shakeDelta * (-1 + 2 * yv), 1);
				}
			} else {
				StopFullScreenShake ();
			}
		}

		// Escape is ignored while the role-upgrade panel is open, so it closes that panel's
		// context first.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			GameObject up = UIManager.instance.GetPanel("RoleupPanel");
			if (up != null && up.activeSelf) {
				return;
			}
			Back ();
		}
	}

	public void StopFullScreenShake () {
		isfullScrrenShake = false;
		fullScreenShakeTime = 0;
		frameTime = 0;
		isLoopShake = false;
		transform.localPosition = shakePos;
		// Restores the UI camera to the full screen along with the saved position.
		UICamera.currentCamera.rect = new Rect (0, 0, 1, 1);
	}

	/// <summary>
	/// Hides the guide and opens the role-upgrade panel only while max HP is below 5, and only
	/// after the reveal.
	/// </summary>
	public void OnUpDate ( ){
		if ( timeArea.activeSelf ){
			guideContent.SetActive (false);
			if (PlayerControl.self.GetMaxHp () < 5) {
				UIManager.instance.ShowPanel ("RoleupPanel", 600, true);

			}
		}
	}

	public void showButton ( ){
		buttons.SetActive (true);
		buttons.GetComponent<TweenScale> ().ResetToBeginning ();
		// Restarts the buttons' scale tween from its start so they pop in each time.
		buttons.GetComponent<TweenScale> ().Play (true);

		// This run's chests are added to the saved total.
		int _num = GameRecordUtil.GetInt ("ChestNum");
		_num += TmpRecordMgr.Instance.playerStat.Chest;
		GameRecordUtil.SetInt ("ChestNum", _num);
	}

	public void DoGuide ( ){
		//第四关过后的关卡选择
		LevelData LevelConfig = ConfigManager.Instance.GetLevelConfig (TmpRecordMgr.Instance.CurrentMission);
		// The guide shows after mission index 3 when IsHasRoleLevelMoreThan2 returns false.
		if ( TmpRecordMgr.Instance.CurrentMission > 3 && !GameRecordUtil.IsHasRoleLevelMoreThan2 () ){
			guideContent.SetActive (true);
		} 
	}

	/// <summary>
	/// Example: 3725 seconds gives hour 1, minutes (3725 - 3600) / 60 = 2 and seconds 125 % 60 = 5,
	/// so "01:02:05".
	/// </summary>
	string TimeFormat ( int _time ){
		int hour = _time / 3600;
		int minues = (_time - hour * 3600 ) / 60;
		int second = (_time - hour * 3600) % 60;
		return getTwoLength (hour) + ":" + getTwoLength (minues) + ":" + getTwoLength (second);
	}
	
	
	/// <summary>
	/// Pads single digits with a leading zero; 100 or more keeps every digit.
	/// </summary>
	string getTwoLength ( int data ){
		if ( data < 10 ){
			return "0" + data;
		}
		return ""+data;
	}

	void OnDisable ( ){
		buttons.SetActive (false);
	}

	#region 动画播放相关

	/// <summary>
	/// With useTimeScale false it drives the clip by hand from realtimeSinceStartup, so it still
	/// moves when Time.timeScale is 0. A looping clip restarts, any other clip stops at its length
	/// and calls onComplete one frame later. With useTimeScale true it only starts the clip and
	/// never calls onComplete.
	/// </summary>
	private IEnumerator Play (Animation animation, string clipName, bool useTimeScale, Action onComplete) {
		if (!useTimeScale) {
			AnimationState _currState = animation[clipName];
			bool isPlaying = true;
			float _startTime = 0f;
			float _progressTime = 0f;
			float _timeAtLastFrame = 0f;
			float _timeAtCurrentFrame = 0f;
			float deltaTime = 0f;

			animation.Play(clipName);
			_timeAtLastFrame = Time.realtimeSinceStartup;
			while (isPlaying) {
				_timeAtCurrentFrame = Time.realtimeSinceStartup;
				deltaTime = _timeAtCurrentFrame - _timeAtLastFrame;
				_timeAtLastFrame = _timeAtCurrentFrame;

				_progressTime += deltaTime;
				_currState.normalizedTime = _progressTime / _currState.length;
				animation.Sample();
				if (_progressTime >= _currState.length) {
					if (_currState.wrapMode != WrapMode.Loop) {
						isPlaying = false;
					} else {
						_progressTime = 0f;
					}
				}
				yield return new WaitForEndOfFrame();
			}
			yield return null;
			if (onComplete != null) {
				onComplete();
			}
		} else {
			animation.Play(clipName);
		}
	}
	#endregion

	public void BtnFreeDia ( ){
		// Asks for a video reward of 10 diamonds.
		UIManager.instance.PlayVideoGetCurrecy (VideoPosition.关卡成功界面免费钻石, UICurrencyType.Diamond, 10);
	}

	/// <summary>
	/// NGUI color prefixes and sprite names used for the task reward label and icon.
	/// </summary>
	private string m_COLOR_COIN = "[F1FF00]";
	private string m_COLOR_DIAMOND = "[00F4FF]";
	private string m_NAME_SPRITE_COIN = "jinbi";
	private string m_NAME_SRPITE_DIAMOND = "zuanshi";
}
