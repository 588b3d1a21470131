/*
 * Animated guide hand for the upgrade action. It alternates between a resting and a pressing
 * finger every 0.5 s, and tapping it forwards to whichever upgrade screen is open.
 */
using UnityEngine;

public class GuideUpgradePanel : MonoBehaviour
{
	public GameObject fingerNormal;
	public GameObject fingerClick;
	public GameObject fingerClickEffect1;
	public GameObject fingerClickEffect2;

	private bool isInNormal;

	void Awake()
	{
		// Starts at once and repeats every 0.5 s for the life of the object.
		InvokeRepeating("PlayAnim", 0, 0.5f);
	}

	void PlayAnim()
	{
		isInNormal = !isInNormal;
		fingerNormal.SetActive(isInNormal);
		fingerClick.SetActive(!isInNormal);
		// On each pressing frame both click effects restart their fade, and the second also
		// restarts its scale.
		if (!isInNormal)
		{
			TweenAlpha aph = fingerClickEffect1.GetComponent<TweenAlpha>();
			aph.enabled = true;
			aph.ResetToBeginning();

			aph = fingerClickEffect2.GetComponent<TweenAlpha>();
			aph.enabled = true;
			aph.ResetToBeginning();

			TweenScale sca = fingerClickEffect2.GetComponent<TweenScale>();
			sca.enabled = true;
			sca.ResetToBeginning();
		}
	}
    public void DoNothing() { }
	public void DoGuide()
	{
		gameObject.SetActive(false);
		// The death screen takes priority; the upgrade panel's OnUpdate is used only when that
		// screen is not active.
		GameObject go = UIManager.instance.GetPanel("DieOver3Panel");
		if (go != null && go.activeSelf)
		{
			go.GetComponent<DieOverPanel2>().GoStrong();
		}
		else
		{
            go = UIManager.instance.GetPanel("RoleupPanel");
			if (go != null && go.activeSelf) 
			{
				go.GetComponent<DieUpdatePanel>().OnUpdate();
            }
        }
    }
}
