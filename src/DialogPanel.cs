/*
 * Create shows the DialogPanel through UIManager and starts a coroutine that hides the panel again
 * after the given delay in seconds.
 */
using UnityEngine;
using System.Collections;

public class DialogPanel : MonoBehaviour
{
    public UISprite roleSpr;
    public UILabel contextLbl;

    public static void Create(int petId, float delay)
    {
        GameObject go = UIManager.instance.ShowPanel("DialogPanel", 0, true);
        DialogPanel dlg = go.GetComponent<DialogPanel>();
        dlg.Init(petId, delay);
    }


    public void Init(int petId, float delay)
    {
        StartCoroutine(DelayClose(delay));
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so the delay stretches while Time.timeScale is lowered and
    /// stops at 0.
    /// </summary>
    IEnumerator DelayClose(float delay)
    {
        yield return new WaitForSeconds(delay);
        OnClose();
    }
    public void OnClose()
    {
        UIManager.instance.HidePanel("DialogPanel", false);
    }
}
