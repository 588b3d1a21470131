/*
 * Hides the start panel once its intro ends and clears isOverNext.
 */
using UnityEngine;
using ZPStudio;

public class GameStartPanel : MonoBehaviour {

	public void OnStartOver (){
		UIManager.instance.HidePanel ("game_START", true);
		TmpRecordMgr.Instance.isOverNext = false;
	}
}
