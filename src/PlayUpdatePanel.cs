/*
 * Level-up popup. On every enable it replays the center scale tween, shows the next level number
 * and the gold and diamond reward from the PlayerUpdate table, and credits those two amounts.
 * Awake loads that table through PlayerUpdate.ReadXml before any lookup. back hides the popup and
 * marks the experience step done on GameCompletePanel.
 */
using System;
using DG.Tweening;
using UnityEngine;
using ZPStudio;
public class PlayUpdatePanel : MonoBehaviour
{
	public static PlayUpdatePanel self;
	
	public GameObject role1;
	public GameObject role2;
	public GameObject role3;
	
	public UILabel coinNum;
	public UILabel diamondNum;
	
	public UISprite[] fruitPic;
	public UILabel[] fruitNum;
	
	public UILabel levelLabel;
	
	bool setpineapple = false;
	bool setstrawberry = false;
	bool setbanana = false;
	bool setwatermelon = false;
	
	public GameObject center;
	
	void Awake()
	{
		self = this;
		PlayerUpdate.ReadXml();
	}
	
	void Start ()
	{
	}
	
	/// <summary>
	/// UpdateUI grants currency, so the reward is credited again each time the panel becomes
	/// active.
	/// </summary>
	void OnEnable()
	{
		setpineapple = false;
		setstrawberry = false;
		setbanana = false;
		setwatermelon = false;
		
		center.GetComponent<TweenScale>().ResetToBeginning();
		center.GetComponent<TweenScale>().Play(true);
		
		UpdateUI();
	}
	
	
	void Update ()
	{
	}
	
    public void UpdateUI()
    {	
        fruitPic[0].gameObject.SetActive(false);
        fruitPic[1].gameObject.SetActive(false);
        fruitPic[2].gameObject.SetActive(false);

        // The label shows the stored level plus one, but the reward row is looked up by the stored
        // level itself: a stored 3 shows 4 and pays the row with id 3.
        int playerLevel = GameRecordUtil.GetInt("PlayerLevel") + 1;
        levelLabel.text = "" + playerLevel;


        PlayUpdateData data = PlayerUpdate.getUpdateReward(GameRecordUtil.GetInt("PlayerLevel"));
        coinNum.text = "+  " + data.gold;
        diamondNum.text = "+  " + data.diamond;
        getReward(data);
    }

    private void getReward(PlayUpdateData data)
    {
        int[] awards = new int[7];
        // Each field is converted on its own. A missing or non-integer value leaves its slot at 0
        // and does not stop the others.
        try
        {
            awards[0] = System.Convert.ToInt32(data.gold);
        }
        catch
        {
        }
        try
        {
            awards[1] = System.Convert.ToInt32(data.diamond);
        }
        catch
        {
        }
        try
        {
            awards[3] = System.Convert.ToInt32(data.pineapple);
        }
        catch
        {
        }
        try
        {
            awards[4] = System.Convert.ToInt32(data.strawberry);
        }
        catch
        {
        }
        try
        {
            awards[5] = System.Convert.ToInt32(data.banana);
        }
        catch
        {
        }
        try
        {
            awards[6] = System.Convert.ToInt32(data.watermelon);
        }
        catch
        {
        }

        GameRecordUtil.AddCurrency(UICurrencyType.Coin, awards[0]);
        GameRecordUtil.AddCurrency(UICurrencyType.Diamond, awards[1]);
    }
	
	public void back()
	{
		UIManager.instance.HidePanel("game_update");
		// The COMPLETE panel's button is shown again only if that panel exists, but addedExp is
		// set on GameCompletePanel.self either way.
		if(UIManager.instance.GetPanel("game_COMPLETE")!=null)
		{
			GameCompletePanel.self.showButton();
		}
		GameCompletePanel.self.addedExp = true;
	}

}
