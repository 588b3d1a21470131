/*
 * Maps prefab IDs to PrefabInfoData. Entries are filled from DoRecordConfig through an editor menu
 * and stored in prefabList. They are indexed into a dictionary on the first lookup, and a static
 * flag decides when that index is rebuilt. The instance comes from Awake, from the scene, or from
 * a Resources asset.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrefabManager : MonoBehaviour {
	static PrefabManager instance;
	
	public List<PrefabInfoData> prefabList=new List<PrefabInfoData>();

	[HideInInspector]
	public List<int> prefabIDList=new List<int>();

	private Dictionary<int,PrefabInfoData> prefabDicList=new Dictionary<int, PrefabInfoData>();
	/// <summary>
	/// Static, so the first lookup on any instance builds the index, and later lookups reuse it
	/// until the accessor, Awake or DeleteData resets the flag.
	/// </summary>
	static bool isFirstIn=true;
	
	static Dictionary<int,GameObject>  temRecordList=new Dictionary<int, GameObject>();

	//生成索引列表
	private void MakeIndex()
	{
		Dictionary<int,PrefabInfoData> index=new Dictionary<int,PrefabInfoData>();
		foreach(PrefabInfoData it in prefabList)
		{
			// Dictionary.Add throws on a duplicate prefabID, so running Test twice without
			// DeleteData breaks indexing.
			index.Add(it.prefabID,it);
		}
		prefabDicList=index;
	}

	/// <summary>
	/// 单意对象即可
	/// </summary>
	public static PrefabManager Intance {
		get
		{
		    if(instance==null)
		    {
				instance = FindObjectOfType(typeof(PrefabManager)) as PrefabManager;

				if(instance==null)
				{
					GameObject managerPrefab=Resources.Load("config/PrefabManager",typeof(GameObject)) as GameObject;
					// The component is taken from the loaded asset itself, not from an
					// instantiated copy.
					instance=managerPrefab.GetComponent<PrefabManager>();
				}

				// Makes the next lookup rebuild the index for the newly found instance.
				isFirstIn=true;
		    }
			return instance;	
		}	
	}

    public void Awake()
    {
        instance = this;
        isFirstIn = true;
    }

	/// <summary>
	/// 记录数据，用于生成列表
	/// </summary>
	[ContextMenu("记录数据")]
	public void Test()
	{
		WDebug.WLog("记录数据");
		DoRecordConfig config=DoRecordConfig.getInstance();
		foreach(KeyValuePair<int,string> it in DoRecordConfig.mapConfig  )
		{
			string path=it.Value;
			int prefabID=it.Key;
			
			PrefabInfoData prefabInfo=new PrefabInfoData();
			
			prefabInfo.prefabID=prefabID;
			// Each mapConfig value is used as a Resources path, and prefabPath is left unset.
			prefabInfo.prefab=Resources.Load(path,typeof(GameObject)) as GameObject;
			
			prefabList.Add ( prefabInfo);
		}
	}

	/// <summary>
	/// 删除数据
	/// </summary>
	[ContextMenu("删除数据")]
	public void DeleteData()
	{
		this.prefabList.Clear();
		// The next lookup rebuilds the index, so old entries go and newly recorded ones are found.
		this.prefabIDList.Clear();
		isFirstIn=true;
	}

	/// <summary>
	/// 获取物体预设体
	/// </summary>
	public PrefabInfoData GetPrefabByPrefabID(int prefabid)
	{
		PrefabInfoData prefabInfo=null;

		if(isFirstIn)
		{
			MakeIndex();
			isFirstIn=false;
		}
		
		// An unknown ID gives null; entries added after indexing are not found until isFirstIn is
		// true again.
		prefabDicList.TryGetValue(prefabid,out prefabInfo);

		return prefabInfo;
	}
}

/// <summary>
/// Serializable, so entries show and can be edited in the inspector's prefabList.
/// </summary>
[System.Serializable]
public class PrefabInfoData
{
	public int prefabID;

	public GameObject prefab;

	public string prefabPath;
}
