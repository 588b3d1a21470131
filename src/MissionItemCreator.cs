/*
 * Instantiates itemCounts level buttons from the prefab and lays them out in a row under the root
 * chosen for counts of 4 or 6; any other count uses the five-slot root. Each button gets a
 * missionIndex from MissionItem's static list, so creators that run earlier take lower ids. A
 * count of 0 creates nothing and shows UnLockObj instead. With bosslevel set, the last button is
 * restyled as a boss button with no number and no stars.
 */
using UnityEngine;

public class MissionItemCreator : MonoBehaviour
{
    public GameObject prefabObj;
    public int itemCounts;
    public bool bosslevel;
    public GameObject UnLockObj;
    public Transform transRoot4;
    public Transform transRoot5;
    public Transform transRoot6;
    private LevelItemGrid_gap levelgap;

    public void CreateGridData()
    {
        Transform root = transRoot5;
        if (itemCounts == 4)
        {
            root = transRoot4;
        }
        else if (itemCounts == 6)
        {
            root = transRoot6;
        }
        if (itemCounts == 0)
        {
            UnLockObj.SetActive(true);
        }
        else
        {
            UnLockObj.SetActive(false);
        }
        // The spacing comes from a component on the chosen root, so each root carries its own gap.
        levelgap = root.GetComponent<LevelItemGrid_gap>();
        for (int i = 0; i < itemCounts; i++)
        {
            GameObject item = Instantiate<GameObject>(prefabObj);
            MissionItem mission = item.GetComponent<MissionItem>();
            item.transform.parent = root;
            // Positions run left to right. For example, an itemGap of 150 puts the third button (i
            // = 2) at x = 300.
            item.transform.localPosition = new Vector3(i * levelgap.itemGap, 0f, 0f);
            item.transform.localScale = Vector3.one;
            item.name = "level0" + (i + 1);
            // Read after Instantiate, when the new item's Awake has already added it to the list.
            mission.missionIndex = MissionItem.missionItem.Count;
            mission.littleLevelName.text = (i + 1).ToString();
            mission.star.SetActive(true);
            if (bosslevel && i == itemCounts - 1)
            {
                mission.littleLevelName.text = string.Empty;
                mission.star.SetActive(false);
                mission.levelBg.spriteName = "bossanniu";
                mission.levelBg.MakePixelPerfect();
            }
        }
    }
}
