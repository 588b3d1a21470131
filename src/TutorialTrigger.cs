/*
 * Tutorial popups shared through a static list. Leaving the trigger destroys this trigger's popup
 * and, if once is set, disables the trigger. RemoveAll clears every tracked popup across all
 * triggers.
 */
using UnityEngine;
using System.Collections;

public class TutorialTrigger : MonoBehaviour {

	public GameObject tutorialPrefab;
    	
	private GameObject tutorial;
    public bool once;
    private static System.Collections.ArrayList tutorialArray = new System.Collections.ArrayList();


    void OnTriggerEnter()
    {
		if(!tutorial) {
			tutorial = NGUITools.AddChild(UIManager.instance.UIRoot.gameObject, tutorialPrefab);
			tutorial.GetComponent<TutorialItem>().SetTarget(transform);
			tutorialArray.Add(tutorial);
		}
    }
	
	void OnTriggerExit()
    {
		// Unity's bool test is false for both unset and destroyed objects.
		if(tutorial) {
			tutorialArray.Remove(tutorial);
	        Destroy(tutorial);
            if(once)
            {
                GetComponent<Collider>().enabled = false;
            }
		}
    }

    public static void RemoveAll()
    {
		// Walks backward so RemoveAt does not shift entries that are still to be visited.
		for(int i = tutorialArray.Count-1; i >=0 ;i-- ) {
			GameObject obj = tutorialArray[i] as GameObject;
			tutorialArray.RemoveAt(i);
			Destroy(obj);
		}
    }
}
