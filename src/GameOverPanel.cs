/*
 * Game-over panel handlers: Resurrect, Restart and OnStore each hide the panel, then revive the
 * player, reload the current level's scene, or open the store and push this panel so back
 * navigation can reopen it.
 */
using UnityEngine;
using ZPStudio;

public class GameOverPanel : MonoBehaviour {

	public void OnAnimationOver ( ){
	}

	
	public void Resurrect( ){
		gameObject.SetActive (false);
		
		PlayerControl.self.Resurrect ();
	}

	public void Restart( ){
		LevelData LevelConfig = ConfigManager.Instance.GetLevelConfig (TmpRecordMgr.Instance.CurrentMission);
		
		Application.LoadLevelAsync(LevelConfig.scname);
		gameObject.SetActive (false);
	}


	public void Back( ){

	}

	public void OnStore ( ){
		gameObject.SetActive (false);
		
		PlayUIManager.self.AddPanel (PlayUIManager.self.storePanel);
		
		PlayUIManager.self.backPanels.Add(gameObject);
	}
}
