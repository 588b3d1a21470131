/*
 * Builds the level-select row in Awake. It puts one prefab card per configured level under
 * transRoot, sizes and fills MissionPanel's per-level arrays (reward object, its parent, star
 * reward count, count text), and finally fills MissionPanel's MissionItem list.
 */
using UnityEngine;

/// <summary>
/// Creator Selecct Level UI
/// </summary>
public class BigLevelCreators : MonoBehaviour
{
    public static BigLevelCreators instance;
    public GameObject prefablevel;
    public Transform transRoot;
    public UIScrollView scrollV;
    public UIGrid gridV;
    void Awake()
    {
        // Set before the loop because each card's OnEnable, run inside CreateGridData, reads
        // instance.gridV for its cell width.
        instance = this;
		var levels = ConfigManager.Instance.GetGameLevelsConfig ();
        //加载场景
        MissionPanel.self.eggs = new GameObject[levels.Count];
        MissionPanel.self.PetOpen = new GameObject[levels.Count];
        MissionPanel.self.DiamontCount = new int[levels.Count];
        MissionPanel.self.levelManage = new string[levels.Count];
		for (int i = 0; i < levels.Count; i++)
		{
            GameObject objLevel = (GameObject)Instantiate(prefablevel);
            BigLevelCreatorGrid levelGrid = objLevel.GetComponent<BigLevelCreatorGrid>();
            objLevel.transform.parent = transRoot;
			// Levels are read by key i + 1, so array slot i holds the level keyed i + 1.
			GameLevelData levelData = levels[i + 1];
            levelGrid.CreateGridData(levelData);

            if (MissionPanel.self.eggs[i] == null)
            {
                MissionPanel.self.eggs[i] = levelGrid.rewardObj;
                levelGrid.rewardObj.SetActive(true);
                
            }
            if (MissionPanel.self.PetOpen[i] == null) MissionPanel.self.PetOpen[i] = levelGrid.rewardObj.transform.parent.gameObject;
            MissionPanel.self.DiamontCount[i]=levelData.starAllreward;
            levelGrid.rewardObj.GetComponentInChildren<UILabel>().text = "x" + MissionPanel.self.DiamontCount[i];
            // Stored as levelcounts, a dash, then the mission items left over, so levelcounts 10
            // with 30 items gives "10-20".
            MissionPanel.self.levelManage[i] = levelData.levelcounts + "-" + (MissionItem.missionItem.Count - levelData.levelcounts);
		}

        //初始化任务的对象
        MissionPanel.self.LevelList = new MissionItem[MissionItem.missionItem.Count];
        for (int i = 0; i < MissionItem.missionItem.Count;i++ )
            MissionPanel.self.LevelList[i] = MissionItem.missionItem[i].GetComponent<MissionItem>();

    }
}
