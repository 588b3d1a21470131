/*
 * Holds the in-game panel references under this object. Awake resets Time.timeScale to 1,
 * deactivates every child panel and leaves only gameStartPanel active. OnInitOver later shows
 * playPanel, and ShowCompletePanel shows the complete panel after showCompletePanelDelay seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class PlayUIManager : MonoBehaviour
{
    public static PlayUIManager self;

    
    public GameObject playPanel;
    public GameObject pausePanel;
    public GameObject gameStartPanel;
    public GameObject gameOverPanel;
    public GameObject gameOverPanel2;
    public GameObject gameCompletePanel;
    public GameObject optionPanel;
    public GameObject demoPanel1;
    public GameObject demoPanel2;
    public GameObject demoPanel3;
    public GameObject storePanel;
    public List<GameObject> backPanels;
    public float showCompletePanelDelay=3f;
    #region 
    void Awake()
    {
        self = this;
        backPanels = new List<GameObject>();
        // Time.timeScale is global and survives scene loads, so a pause carried over from before
        // would otherwise freeze this scene.
        Time.timeScale = 1f;
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
        gameStartPanel.SetActive(true);
    }
    public void OnInitOver()
    {
        playPanel.SetActive(true);
    }
    public void ShowCompletePanel()
    {
        StartCoroutine(ExeShowCompletePanel());
    }

    IEnumerator ExeShowCompletePanel()
    {
        // This is a scaled-time wait, so it does not advance while time is frozen.
        yield return new WaitForSeconds(showCompletePanelDelay);
        self.gameCompletePanel.SetActive(true);
    }

    public GameObject AddPanel(GameObject panel)
    {
        GameObject go = NGUITools.AddChild(gameObject, panel);
        go.SetActive(true);
        return go;
    }
    private void OnBack()
    {
        // backPanels must be non-empty, or the Count - 1 index is out of range.
        GameObject go = backPanels[backPanels.Count - 1];
        go.SetActive(true);
        backPanels.RemoveAt(backPanels.Count - 1);
    }
    #endregion
}
