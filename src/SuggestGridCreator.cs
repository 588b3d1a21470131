/*
 * Builds the row of suggested purchase items from the config list, skipping any already bought,
 * and tracks which item has focus. Focus changes from building, removal and left/right input are
 * requested through SuggestsPanel.Instance.SetFocus, while SetFocus here moves the focus visuals
 * from the old item to the new one. UpdateGrid removes items that became bought and closes the
 * panel once every gift is owned.
 */
using UnityEngine;
using System.Collections.Generic;
//=======================================================================
public class SuggestGridCreator : MonoBehaviour {
	public static SuggestGridCreator Instance = null;

	public GameObject prefabObj;

	private bool mIsMoving = false;
	private List<SuggestGrid> mGridList = new List<SuggestGrid>();
	
	private Vector3 mInitPos = Vector3.zero;
	[HideInInspector]
	public SuggestGrid curFocusGrid;
	private int curFocusId= 0;
	void Awake() {
		Instance = this;
	}
	//-------------------------------------------------------------------
	void Start () {
		List<SuggestsConfig> list = ConfigManager.Instance.GetSuggestGoodsList();
		for(int i = 0;i < list.Count; i++){
			SuggestsConfig config = list[i];
			// Bought items get no grid, so they never enter mGridList.
			if(IsBuyAlready((ChargeID)(config.payID))){
				continue;
			}
			GameObject obj  = NGUITools.AddChild(gameObject, prefabObj);
			SuggestGrid grid = obj.GetComponent<SuggestGrid>();
			grid.UpdateData(config);
			mGridList.Add(grid);
			// While no item holds focus, the new one is offered to SuggestsPanel and curFocusId
			// goes back to 0.
			if(null == curFocusGrid){
				SuggestsPanel.Instance.SetFocus(grid);
				curFocusId = 0;
			}
		}
		gameObject.GetComponent<UIGrid>().Reposition();
		mInitPos = transform.localPosition;
	}
	//聚焦
	public void SetFocus(SuggestGrid grid){
		if(curFocusGrid != null){
			curFocusGrid.LoseFocus();
		}
		curFocusGrid = grid;
		if(curFocusGrid != null){
			curFocusGrid.GetFocus();
		}
	}
	//更新列表
	public void UpdateGrid(){
		// Walks backwards because RemoveGrid deletes from mGridList; going forwards would skip the
		// item after each removal.
		for(int i = mGridList.Count - 1;i >= 0; i--){
			SuggestGrid grid = mGridList[i];
			if(IsBuyAlready((ChargeID)(grid.config.payID))){
				RemoveGrid(grid);
			}
		}
		if(GameRecordUtil.isHaveAllGift()){
			SuggestsPanel.Instance.OnClickCanel();
		}
	}
	//移除grid
	public void RemoveGrid(SuggestGrid grid){
		if(null == grid){
			return;
		}
		int index = GetIndex(grid);
		if(mGridList.Count > 1){
			// Focus passes to the right-hand neighbour, or to the left one when the removed item
			// is last: with 3 items, removing index 0 focuses 1 and removing index 2 also focuses
			// 1.
			int nextIndex = (index == mGridList.Count -1) ? index -1 : index + 1;
			SuggestGrid giveFocusGrid = nextIndex < 0 ? null : mGridList[nextIndex];
			SuggestsPanel.Instance.SetFocus(giveFocusGrid);
			OnMove(nextIndex);
		}else{
			// With one item left there is no neighbour, so focus is cleared here without going
			// through SuggestsPanel.
			curFocusGrid = null;
		}
		// Removal comes after the neighbour lookup so nextIndex still points into the unchanged
		// list.
		mGridList.Remove(grid);
		Destroy(grid.gameObject);
		gameObject.GetComponent<UIGrid>().repositionNow = true;
	}
	//获取对应grid
	public SuggestGrid GetGrid(int payId){
		for(int i = 0 ;i < mGridList.Count; i++){
			if(mGridList[i].config.payID == payId){
				return mGridList[i];
			}
		}
		return null;
	}
	//左
	public void OnLeft() {
		// GetIndex returns -1 when nothing is focused, so a left press then lands on the last
		// grid; with no grid left there is nothing to focus.
		if(mGridList.Count == 0)
			return;
		curFocusId = GetIndex(curFocusGrid);
		if(curFocusId > 0){
			curFocusId--;
		}else{
			curFocusId = mGridList.Count - 1;
		}
		SuggestsPanel.Instance.SetFocus(mGridList[curFocusId]);
    }
	//右
	public void OnRight() {
		if(mGridList.Count == 0)
			return;
		curFocusId = GetIndex(curFocusGrid);
		// Wraps from the last item to the first; with nothing focused GetIndex gives -1, so the
		// first item is chosen.
		if(curFocusId < mGridList.Count - 1){
			curFocusId++;
		}else{
			curFocusId = 0;
		}
		SuggestsPanel.Instance.SetFocus(mGridList[curFocusId]);
    }
	//移动过程
	private void OnMove(int nextIndex) {   
        SuggestsPanel.Instance.SetFocus(mGridList[nextIndex]);
    }
	//移动完毕
	public void MoveFinish() {
		mIsMoving = false;
	}
	//获取grid在列表中的索引
	private int GetIndex(SuggestGrid grid) {
		// Matches by reference and returns -1 when the grid is not in the list.
		int index = mGridList.FindIndex(item =>{
			if(grid != item){
				return false;
			}
			return true;
		});
		return index;
	}
	//判断是否已购买
	private bool IsBuyAlready(ChargeID chargeId){
		bool result = false;
		switch(chargeId){
			case ChargeID.Role_GTQ:
				result = GameRecordUtil.IsRoleOpen((int)CHARACTOR.GTQ);
				break;
			case ChargeID.Role_GTQ_TZB:
				result = GameRecordUtil.IsRoleOpen(5);
				break;
			case ChargeID.Role_XD_SX:
			case ChargeID.Gift_XD_SX:
				// Weapon upgrades count as bought once the role's level equals the configured
				// maximum.
				result = GameRecordUtil.GetRoleLevel((int)CHARACTOR.XD_WEAPON) == ConfigManager.Instance.RoleMaxLevel;
				break;
			case ChargeID.Role_XD_FBI:
				result = GameRecordUtil.IsRoleOpen(6);
				break;
			case ChargeID.Role_XE_JJ:
			case ChargeID.Gift_XE_JJ:
				result = GameRecordUtil.GetRoleLevel((int)CHARACTOR.XE_WEAPON) == ConfigManager.Instance.RoleMaxLevel;
				break;
			case ChargeID.AllRoleUnlock:
				// All-role unlock counts as bought only when roles 1 to 8 are all open; the first
				// closed role ends the loop with false.
				for(int i =0; i < 8;i++){
					if(!GameRecordUtil.IsRoleOpen(i+1)){
						result = false;
						break;
					}
					result = true;
				}
				break;
			default:
				break;
		}
		return result;
	}
}
