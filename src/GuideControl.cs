/*
 * Hint trigger zones. Each instance adds itself to the static mListControls in Awake and removes
 * itself in OnDestroy. When the player enters a Walk, Attack or DoubleJump zone, Enter picks the
 * first triggered, not-yet-started control of that type, marks it isInDemo and runs delayInit.
 * delayInit stops the hero for attack hints, waits 0.3 s, pauses time for most types, blocks UI
 * events on layer 8 and shows uiObjects. Leave finds the running control, and Close undoes these
 * steps and destroys the zone.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuideControl : MonoBehaviour
{
	private static List<GuideControl> mListControls = new List<GuideControl>();

	public GuideType type;
	public GameObject[] uiObjects;
	public bool isInDemo;
	private bool isInTrigger = false;
	public static GuideControl self;

	/// <summary>
	/// Returns the first registered control that is both triggered and running; null entries are
	/// skipped.
	/// </summary>
	public static GuideControl GetInDemoControl()
	{
		foreach (GuideControl item  in mListControls)
		{
			if (null != item && item.isInTrigger  && item.isInDemo)
			{
				return item;
			}
		}
		return null;
	}

	/// <summary>
	/// Requiring !isInDemo means a zone that has already started is not picked again for the same
	/// type.
	/// </summary>
	public static GuideControl GetUnStartFixedTypeDemo(GuideType subType)
	{
		foreach (GuideControl item  in mListControls)
		{
			if (null != item && item.isInTrigger && !item.isInDemo && subType == item.type)
			{
				return item;
			}
		}
		return null;
	}

	public static void Enter(GuideType subType)
	{
		GuideControl control = GetUnStartFixedTypeDemo(subType);
		if (control != null)
		{
			// Set before the coroutine starts, so a second Enter of the same type finds nothing.
			control.isInDemo = true;

			if(subType !=GuideType.BossAttack){
				control.StartCoroutine("delayInit"); 
			}else{
				control.StartCoroutine("delayInit"); 
			}
		}
	}

	public static void Leave()
	{
		GuideControl control = GetInDemoControl();
		if (control != null)
		{
			control.isInDemo = false;
			control.Close();
		}
	}

	private void Awake()
	{
		self = this;
		mListControls.Add(this);
		if (type == GuideType.BossAttack)
		{
			// Any BossAttack zone sets the saved AttackBossGuide flag as soon as it awakes, before
			// the player reaches it.
			DataUtil.SetBool("AttackBossGuide", true);
		}
	}

	private void OnDestroy()
	{
		mListControls.Remove(this);
	}

	public enum GuideType
	{
		DoubleJump = 0,
		Attack,
		Walk,
		BossAttack,
		BossMove,
		move,
	}

	private void OnTriggerEnter(Collider coli)
	{
		if (coli.gameObject != PlayerControl.self.gameObject)
			return;
		isInTrigger = true;

		// Only these three types enter from the trigger; BossAttack, BossMove and move zones stay
		// idle here until Enter is called with their type.
		if (type == GuideType.Walk)
		{
			GuideControl.Enter(GuideType.Walk);
		}
		else if (type == GuideType.Attack)
		{
			GuideControl.Enter(GuideType.Attack);
		}
		else if (type == GuideType.DoubleJump)
		{
			GuideControl.Enter(GuideType.DoubleJump);
		}
	}

	private void OnTriggerExit(Collider coli)
	{
		if (coli.gameObject != PlayerControl.self.gameObject)
			return;
	}

	private void setUIObjectVisable(bool var)
	{
		for (int i = 0; i < uiObjects.Length; ++i)
		{
			uiObjects[i].SetActive( var);
		}
	}

	IEnumerator delayInit()
	{
		if (type == GuideType.BossAttack)
		{
			Boss01.self.body.SetActive(true);
			PlayerControl.self.speed = 0;
			DemoPanel.self.ChangeAttackImage();
		}
		if (type == GuideType.Attack)
		{
			PlayerControl.self.speed = 0;
			DemoPanel.self.UpdateAttackImage();
		}

		// WaitForSeconds follows scaled time, so this wait has to come before timeScale is set to
		// 0 below.
		yield return new WaitForSeconds(0.3f);

		if (type == GuideType.DoubleJump || type == GuideType.Attack )
		{
			Time.timeScale = 0;
		}
		if (type == GuideType.BossMove)
		{
			Time.timeScale = 0;
			Boss01.self.body.SetActive(true);
			MoveController.self.showGuideWalk();
		}
		if (type == GuideType.BossAttack)
		{
			Time.timeScale = 0;
		}
		if (type == GuideType.move)
		{
			Boss01.self.body.SetActive(true);
			MoveController.self.showGuideWalk();
		}


		UICamera uiCamera = UIManager.instance.CurCamera;
		// Clears bit 8 so UI objects on layer 8 stop receiving camera events while the hint shows;
		// Close sets the bit again.
		uiCamera.eventReceiverMask &= ~(1 << 8);

		setUIObjectVisable(true);
	}

	private void Close()
	{
		setUIObjectVisable(false);
		UICamera uiCamera = UIManager.instance.CurCamera;
		uiCamera.eventReceiverMask |= (1 << 8);
		Time.timeScale = 1;
		// Destroying also runs OnDestroy, which removes this control from the list; the remaining
		// lines of Close still run.
		DestroyImmediate(gameObject);
		if (type == GuideType.Attack)
		{
			PlayPanel.self.throwButton.SetActive(true);
		}
	}

}
