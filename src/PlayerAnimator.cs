/*
 * Receives animation events by method name and forwards them to the PlayerControl, PlayPanel and
 * GameCompleteTrigger singletons; the throw-before and throw-end events are accepted but do
 * nothing.
 */
using UnityEngine;

public class PlayerAnimator : MonoBehaviour
{
	void OnInitOver () 
	{
		PlayerControl.self.OnInitOver();
	}
	
	void DoThrowBefore() 
	{
	}
	
	void DoThrowEnd() 
	{
	}
	private void DoThrow()
	{
		PlayerControl.self.HandleThrow();
	}	
	private void DoAttack ()
	{
		PlayerControl.self.ApplyAttack();
	}
	void OnDeadOver()
	{
		PlayPanel.self.GameOver();
	}

	/// <summary>
	/// An argument of 1 starts the win loop on both the hero and the box; any other value opens the
	/// box.
	/// </summary>
	void DoWinOver(int loopHash)
	{ 
		if (loopHash == 1)
		{
			PlayerControl.self.SetPlayerWinLoop();
			GameCompleteTrigger.Instance.SetBoxLoop();
		}
		else
		{
			GameCompleteTrigger.Instance.CompleteBoxOpen();
		}
	}
}
