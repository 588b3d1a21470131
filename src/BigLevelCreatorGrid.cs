/*
 * Fills one level card of the level-select grid from a GameLevelData and builds its mission
 * sub-grid; OnEnable, which setup also calls at the end, slides the card into its column.
 */
using UnityEngine;

public class BigLevelCreatorGrid : MonoBehaviour
{
    public UILabel levelName; 
    public MissionItemCreator subobject;
    public UITexture Icon;
    public GameObject rewardObj;

    [HideInInspector]
    public GameLevelData levelData;

    public void CreateGridData(GameLevelData level)
    {
        this.levelData = level;

        transform.localScale = Vector3.one;
        transform.localPosition = Vector3.zero;

        gameObject.name = "World 0" + (level.id-1);
        if (levelName != null) levelName.text = "" + level.levelname;
		if (Icon != null) Icon.mainTexture = (Resources.Load ("texture/" + level.levelicon) as Texture2D);
        subobject.itemCounts	= level.levelcounts;
        subobject.bosslevel		= level.bosslevel;
        subobject.CreateGridData();

		OnEnable ();
    }

	void OnEnable()
	{
		if (this.levelData == null)
		{
			return;
		}

		// Column x is (id - 1) times the grid's cell width, so id 3 with a width of 400 gives 800;
		// OnEnable returns early until CreateGridData has stored the level.
		float x = (this.levelData.id - 1) * BigLevelCreators.instance.gridV.cellWidth;
		
		if (transform.localPosition.x != x)
		{
			Vector3 pos = transform.localPosition;
			pos.x = x;
			transform.localPosition = pos;
		}	

	}
}
