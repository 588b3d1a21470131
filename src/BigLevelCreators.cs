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
        instance = this;
		// The level config is indexed from 1, so entry i+1 fills slot i in each MissionPanel
		// array.
		var goLeves = ConfigManager.Instance.GetGameLevelsConfig ();
        //加载场景
        MissionPanel.self.eggs = new GameObject[goLeves.Count];
        MissionPanel.self.PetOpen = new GameObject[goLeves.Count];
        MissionPanel.self.DiamontCount = new int[goLeves.Count];
        MissionPanel.self.levelManage = new string[goLeves.Count];
		for (int i = 0; i < goLeves.Count; i++)
		{
            GameObject objLevel = (GameObject)Instantiate(prefablevel);
            BigLevelCreatorGrid ObjbLevel = objLevel.GetComponent<BigLevelCreatorGrid>();
            objLevel.transform.parent = transRoot;
			GameLevelData levelData = goLeves[i + 1];
            ObjbLevel.CreateGridData(levelData);

            if (MissionPanel.self.eggs[i] == null)
            {
                MissionPanel.self.eggs[i] = ObjbLevel.rewardObj;
                ObjbLevel.rewardObj.SetActive(true);
                
            }
            if (MissionPanel.self.PetOpen[i] == null) MissionPanel.self.PetOpen[i] = ObjbLevel.rewardObj.transform.parent.gameObject;
            MissionPanel.self.DiamontCount[i]=levelData.starAllreward;
            ObjbLevel.rewardObj.GetComponentInChildren<UILabel>().text = "x" + MissionPanel.self.DiamontCount[i];
            // Stored as "count-rest"; for example, 10 levels out of 30 mission items gives
            // "10-20".
            MissionPanel.self.levelManage[i] = levelData.levelcounts + "-" + (MissionItem.missionItem.Count - levelData.levelcounts);
		}

        //初始化任务的对象
        MissionPanel.self.LevelList = new MissionItem[MissionItem.missionItem.Count];
        for (int i = 0; i < MissionItem.missionItem.Count;i++ )
            MissionPanel.self.LevelList[i] = MissionItem.missionItem[i].GetComponent<MissionItem>();

    }
}
