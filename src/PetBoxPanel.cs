/*
 * Drives a box opening effect. SetAni supplies the effect object, animator and close parameter,
 * and BoxOpenEff plays the open sound and shows the effect. BoxClose hides the effect and gifts,
 * sets the animator's close flag and calls OnJump on the game_BoxOpen2 panel's GameBoxOpen when
 * that panel exists. animators is set only by SetAni, so it must run before BoxClose.
 */
using UnityEngine;

public class petBoxPanel : MonoBehaviour {

	//=====================================================
	//				  宠物蛋专属
	//=====================================================
	#region
	public GameObject BoxEff;
	private Animator animators;
	private int openingParam;
	private int closeParam;

	public GameObject GiftParent;

	//音效
	public AudioClip openBox;

	void Start () {
	
	}

	void OnEnable()
	{
		GiftParent.SetActive(false);
	}

	public void SetAni(GameObject obj , Animator anim , int opening,int close)
	{
		BoxEff = obj;
		animators = anim;
		openingParam = opening;
		closeParam = close;
	}

	public void BoxOpenEff()
	{
		NGUITools.PlaySound(openBox, GameRecordUtil.EffectVolumn);
		BoxEff.SetActive(true);
	}

	public void ShowGift()
	{
		
	}

	public void BoxClose()
	{
		BoxEff.SetActive(false);
		GiftParent.SetActive(false);
		animators.SetBool(closeParam, true);
		if(UIManager.instance.GetPanel("game_BoxOpen2"))
		{
			GameBoxOpen gameboxopen = UIManager.instance.GetPanel("game_BoxOpen2").GetComponent<GameBoxOpen>();
			gameboxopen.OnJump();
		}
	}
	#endregion
}
