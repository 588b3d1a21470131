/*
 * Keeps references to the main menu panels. Awake hides every child and shows only the role panel.
 * OnBack reopens the last panel in backPanels and removes it, so the list works as a stack.
 */
using ZPStudio;
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class MainUIManager : MonoBehaviour {
	
	public static MainUIManager self;
	
	public GameObject missionPanel;
	public GameObject settingPanel;
	public GameObject storePanel;
	public GameObject ToolsPanel;
	public GameObject WeaponPanel;
	public GameObject RolePanel;
	public GameObject LotteryPanel;
	public GameObject PetPanel;

	public GameObject missionStarPrefab;
	public GameObject missionLockPrefab;
	
	public List<GameObject> backPanels = null;
	
	void Awake ( ){
		
		self = this;
		backPanels = new List<GameObject>();
		for ( int i = 0 ; i < transform.childCount ; i ++ ){
			transform.GetChild(i).gameObject.SetActive (false);
		}
		RolePanel.SetActive (true);
	}

	public void OnBack ( ){
		GameObject go = backPanels [backPanels.Count - 1];
		go.SetActive (true);
		backPanels.RemoveAt (backPanels.Count - 1);
	}	
}
