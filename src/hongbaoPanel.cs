/*
 * Reward panel: a click grants 100 coins and shows the pop-ups, and after delayJumpTime seconds
 * OnClose hides this panel and shows game_running. OnDisable hides the pop-ups again, which
 * re-enables the click for the next showing.
 */
using UnityEngine;

public class hongbaoPanel : MonoBehaviour {

	public static hongbaoPanel self;
	public GameObject popBg;
	public GameObject popCoin;

	//延迟多少秒条转
	public float delayJumpTime = 1f;

	private void Awake()
	{
		self = this;
	}

	private void Update()
	{
	}

	private void OnEnable()
	{
	}

	public void OnDisable(){
		popCoin.SetActive(false);
		popBg.SetActive(false);
	}

	public void OnButtonClick()
	{
		// An active coin pop-up means this showing's reward was already granted, so repeated
		// clicks add nothing.
		if (popCoin.activeSelf)
			return;

		GameRecordUtil.AddCurrency(UICurrencyType.Coin,100,UICurrencyType.None);
		PlayPanel.self.UpdateUI();

		popBg.SetActive(true);
		popCoin.SetActive(true);

		// The wait runs as a coroutine on BackgroundWorker's own object, so it keeps running when
		// this panel is deactivated.
		BackgroundWorker.Instance.Play(delayJumpTime, OnClose);
	}

	public void JumpToNextPanel()
	{
		UIManager.instance.HidePanel("hongbaoPanel");
		bool hadAll = true;
		for(int i=2; i<=3; i++)
		{
			ChargeID cid = GetChargeId(i);
			if(!CheckHadAlready(cid))
			{
				hadAll = false;
				break;
			}
		}

		// When the offers for ids 2 and 3 are both owned, this panel is shown again instead of one
		// being picked.
		if(hadAll)
		{
			UIManager.instance.ShowPanel("hongbaoPanel");
			return ;
		}

		int rand = 0;
		ChargeID chid = ChargeID.None;
		do{
			// Random.Range with integers excludes the upper bound, so rand is 2 or 3; the loop
			// ends because at least one of them is unowned.
			rand = Random.Range(2, 4);
			chid = GetChargeId(rand);
		}while(CheckHadAlready(chid));
		int curMission = TmpRecordMgr.Instance.CurrentMission;
	}

	//获取花费类型
	public ChargeID GetChargeId(int id){
		if(id == 2)
			return ChargeID.AllRoleUnlock;
		else if(id == 3)
			return ChargeID.Gift_XD_SX;
		else
			return ChargeID.None;
	}
	//判断该热卖详情对应的购买情况
	public bool CheckHadAlready(ChargeID payID){
		bool result = false;
		if(payID == ChargeID.AllRoleUnlock){
			result = true;
			// Starts at 1, so roles 1 to Roles.Count - 1 must all reach level Lvs.one.
			for(int i = 1; i < RoleCreator.Instance.Roles.Count;i++){
				if(GameRecordUtil.GetRoleLevel(i) < (int)(Lvs.one)){
					result = false;
					break;
				}
			}
		}else if(payID == ChargeID.Gift_XD_SX){
			if(GameRecordUtil.GetRoleLevel((int)CHARACTOR.XD_WEAPON) >= ConfigManager.Instance.RoleMaxLevel){
				result = true;
			}
		}else if(payID == ChargeID.Gift_XE_JJ){
			if(GameRecordUtil.GetRoleLevel((int)CHARACTOR.XE_WEAPON) >= ConfigManager.Instance.RoleMaxLevel){
				result = true;
			}
		}
		if(result){
			return true;
		}
		return false;
	}

	public void OnClose()
	{
		UIManager.instance.HidePanel("hongbaoPanel");
		UIManager.instance.ShowPanel("game_running");
	}
}
