/*
 * Rebuilds a scene's recorded objects at runtime from RecordData lists, spreading the work over
 * frames. In new-record mode Awake splits the records into a first list, trimmed or topped up to
 * 550, and a second list. Otherwise the whole recordDataList is the first list. LoadByStep spawns
 * one prefab id's records from the first list per frame; then the second list loads two records
 * every 0.1 seconds. SerializeObjects does the reverse from the context menu, turning every
 * RecordInfo child into a record and destroying it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

public class DoRecord : MonoSingleton<DoRecord>
{
    /// <summary>
    /// Assigned in Awake, so the last DoRecord to wake is the one stored.
    /// </summary>
    public static DoRecord Instance;

    public List<RecordData> recordDataList = new List<RecordData>();
    /// <summary>
    /// Child records that GetChildRecordData hands out and removes one at a time.
    /// </summary>
    public List<RecordData> otherChildDataList = new List<RecordData>();
    private List<RecordData> recordDataList_1 = new List<RecordData>(); //有子对象的场景对象
    private List<RecordData> recordDataList_2 = new List<RecordData>(); //没有子对象的场景对象
    private List<RecordData> haveChildDataList = new List<RecordData>();

    public int RecordCount = 0;

    Stopwatch sw;

    /// <summary>
    /// Number of records each LoadSecoend step loads.
    /// </summary>
    private int secondLoadCountOnTiem = 2;
    private List<RecordData> firstLoadRecordList = new List<RecordData>();
    /// <summary>
    /// Size the first list is trimmed or topped up to by DivisionRecodList.
    /// </summary>
    private int firstLoadCount = 550;

    private static string TAG = "DoRecord";


    void Awake()
    {
        sw = new Stopwatch();

        Instance = this;

        if (UIManager.instance.isNewRecord)
        {
            DivisionRecodList();
            RecordCount = recordDataList_1.Count;

            // Same list object, not a copy: loading drains recordDataList_1 itself, while
            // RecordCount keeps the starting size.
            firstLoadRecordList = recordDataList_1;
        }
        else
        {
            RecordCount = recordDataList.Count;
            firstLoadRecordList = recordDataList;
        }

        sw.Start();
        StartCoroutine(LoadByStep());
    }

    System.Collections.IEnumerator LoadByStep()
    {
        // Each pass removes every record sharing element 0's prefab id, element 0 included, so the
        // list shrinks every frame and the loop ends.
        while (firstLoadRecordList.Count > 0)
        {
            InstantiatePrefab(firstLoadRecordList[0].prefabId, firstLoadRecordList, 0);
            yield return null;
        }

        sw.Stop();
        WDebug.WLog(ColorDebug.黄, "加载场景时间", sw.ElapsedMilliseconds / 1000f);
        if (CameraControl.self != null && CameraControl.self.IsTestGame == true)
        {
            PlayerControl.self.unstay();
        }

        if (UIManager.instance.isNewRecord)
        {
            StartCoroutine(LoadScoendScene());
        }
    }

    System.Collections.IEnumerator LoadScoendScene()
    {
        yield return new WaitForSeconds(0.1f);
        LoadSecoend();
    }

    private void LoadSecoend()
    {
        // With batches of 2, count > 1 means at least 4 records remain. Example with 9: indices 8
        // and 7 load, 7 remain, wait 0.1 s; then 5, then 3, and the last 3 load at once in the
        // else branch.
        int count = recordDataList_2.Count / secondLoadCountOnTiem;
        if ( count > 1)
        {
            int loadIndex = recordDataList_2.Count - secondLoadCountOnTiem;
            // One call handles every index from the end down to loadIndex, so this loop normally
            // runs once.
            while (recordDataList_2.Count > loadIndex)
            {
                InstantiatePrefab(recordDataList_2[0].prefabId, recordDataList_2, loadIndex);
            }

            if (recordDataList_2.Count <= loadIndex)
            {
                StartCoroutine(LoadScoendScene());
            }
        }
        else
        {
            // A lower bound of 0 turns on the prefab id filter, so each pass loads all remaining
            // records of the first record's prefab.
            while (recordDataList_2.Count > 0)
            {
                InstantiatePrefab(recordDataList_2[0].prefabId, recordDataList_2, 0);
            }
            StopCoroutine(LoadScoendScene());
        }
    }

    /// <summary>
    /// Counts only what is left of the first-phase list; records waiting in the second phase are
    /// not included.
    /// </summary>
    public int GetRemainCount()
    {
        if (recordDataList == null)
        {
            return 0;
        }
        return firstLoadRecordList.Count;
    }

    /// <summary>
    /// Walks loadDatList from the end down to index loadCount, removing each record it handles, so
    /// RemoveAt never shifts an index not yet visited. With loadCount 0 only records whose prefabId
    /// equals the argument are taken; with a higher bound every record in range is.
    /// </summary>
    private void InstantiatePrefab(int prefabId, List<RecordData> loadDatList, int loadCount)
    {
        for (int i = loadDatList.Count - 1; i >= loadCount; i--)
        {
            var tmpRecordData = loadDatList[i];
            if (loadCount == 0 && prefabId != tmpRecordData.prefabId)
            { 
                continue;
            }
            PrefabInfoData prefabData = PrefabManager.Intance.GetPrefabByPrefabID(loadDatList[i].prefabId);
            if (prefabData == null)
            {
                // A record of an unknown prefab id is dropped, so the loops that wait for the list
                // to empty still end.
                loadDatList.RemoveAt(i);
                continue;
            }

            GameObject go = null;
            if (!string.IsNullOrEmpty(prefabData.prefabPath))
            {
                // A resource path takes precedence over a direct prefab reference.
                go = Instantiate(Resources.Load(prefabData.prefabPath, typeof(GameObject))) as GameObject;
            }
            else if (prefabData.prefab != null)
            {
                go = GameObject.Instantiate(prefabData.prefab) as GameObject;
            }
            else
            {
                Debug.LogError("prefab and path is Null   prefabID----:" + prefabData.prefabID);
                loadDatList.RemoveAt(i);
                continue;
            }

            go.transform.parent = transform;
            go.gameObject.SetActive(true);

            RecordInfo setInfo = go.GetComponent<RecordInfo>();
            // The spawned prefab must carry a RecordInfo component; Deserialize applies the stored
            // record to it.
            setInfo.Deserialize(tmpRecordData);
            tmpRecordData.isActive = true;
            loadDatList.RemoveAt(i);
        }
    }

    [ContextMenu("SerializeObjects")]
    public void SerializeObjects(PlayerType player = null, string sceneName = "")
    {
        // Stays Vector3.zero when no player exists, and that position is passed to Serialized.
        Vector3 playerPos = Vector3.zero;
        if (player == null)
        {
            player = FindObjectOfType<PlayerType>();
            if (player == null)
            {
                Debug.Log("当前场景:" + sceneName + "没有Player确定是否需要Player");
            }
            else
            {
                playerPos = player.transform.position;
            }
        }
        else
        {
            playerPos = player.transform.position;
            Debug.Log("当前场景：" + sceneName + "_位置:" + playerPos);
        }

        RecordInfo[] children = GetComponentsInChildren<RecordInfo>();
        if (children != null && children.Length > 0)
        {
            for (int i = children.Length - 1; i >= 0; i--)
            {
                // Each child is serialized with its array index and the player position, then
                // removed with DestroyImmediate, which also works outside play mode.
                recordDataList.Add(children[i].Serialized(i, playerPos));
                DestroyImmediate(children[i].gameObject);
            }

            // Sorted nearest first, the opposite order to RecordDataListSort.
            recordDataList.Sort(delegate(RecordData a, RecordData b)
            {
                return a.distanceToPlayer.CompareTo(b.distanceToPlayer);
            });
        }
    }


    [ContextMenu("DeserializeObjects")]
    public void DeserializeObjects()
    {
        if (recordDataList == null || recordDataList.Count <= 0)
            return;

        for (int i = 0; i < recordDataList.Count; i++)
        {
            PrefabInfoData prefabData = PrefabManager.Intance.GetPrefabByPrefabID(recordDataList[i].prefabId);
            if (prefabData == null)
            {
                continue;
            }

            GameObject go = null;
            if (!string.IsNullOrEmpty(prefabData.prefabPath))
            {
                go = Instantiate(Resources.Load(prefabData.prefabPath, typeof(GameObject))) as GameObject;
            }
            else if (prefabData.prefab != null)
            {
                go = GameObject.Instantiate(prefabData.prefab) as GameObject;
            }
            else
            {
                WDebug.WLogError("prefab and path is Null   prefabID----:" + prefabData.prefabID);
                // Stops the whole pass here: objects made so far remain and the list is not
                // cleared.
                return;
            }

            go.transform.parent = transform;
            go.gameObject.SetActive(true);

            RecordInfo setInfo = go.GetComponent<RecordInfo>();
            setInfo.Deserialize(recordDataList[i]);
            recordDataList[i].isActive = true;
        }

        recordDataList.Clear();
    }

    private void DeserializeObjectsAndUseCombineMeshes()
    {
    }

    /// <summary>
    /// 获取childrecordData
    /// </summary>
    public RecordData GetChildRecordData(int pPrefabUid, int pDepth, int pWidth)
    {
        // Returns the first record matching uid, depth and width and removes it, so each is handed
        // out only once; null when none matches.
        for (int i = 0; i < otherChildDataList.Count; i++)
        {
            RecordData data = otherChildDataList[i];
            if (data.prefabUid == pPrefabUid && data.mDepth == pDepth && data.mWidth == pWidth)
            {
                otherChildDataList.RemoveAt(i);
                return data;
            }
        }
        return null;
    }

    private void IsHaveRepeatUID()
    {
        for (int i = 0; i < recordDataList.Count; i++)
        {
            int uid = recordDataList[i].prefabUid;
            for (int j = i + 1; j < recordDataList.Count; j++)
            {
                if (uid == recordDataList[j].prefabUid)
                {
                    Debug.LogError("加载ID有重复项_" + uid + "+" + i + "_" + j);
                    return;
                }
            }
        }
        Debug.LogError("加载ID没有重复项");
    }

    private void DivisionRecodList()
    {
        int count = recordDataList.Count;
        recordDataList_1.Clear();  //有子对象
        recordDataList_2.Clear();  //没有子对象

        for (int i = 0; i < count; i++)
        {
            if (recordDataList[i].isHaveChild)
            {
                recordDataList_1.Add(recordDataList[i]);
            }
            else
            {
                recordDataList_2.Add(recordDataList[i]);
            }
        }

        int count_1 = recordDataList_1.Count;
        if (count_1 > firstLoadCount)
        {
            // i stays at firstLoadCount while count_1 drops, so records at that index move over
            // one by one until 550 remain; e.g. 600 move 50.
            for (int i = firstLoadCount; i < count_1; i--, count_1--, i++)
            {
                recordDataList_2.Add(recordDataList_1[i]);
                recordDataList_1.RemoveAt(i);
            }
        }
        else if (recordDataList_1.Count < firstLoadCount)
        {
            int countDiff = firstLoadCount - count_1;
            int moveCount = recordDataList_2.Count == 0 ? 0 : recordDataList_2.Count > countDiff ? countDiff : recordDataList_2.Count;
            // i stays 0 while moveCount drops, so the front of the second list moves over.
            // Example: 500 and 200 give countDiff 50, ending at 550 and 150; with only 30, all 30
            // move.
            for (int i = 0; i < moveCount; i--, moveCount--, i++)
            {
                recordDataList_1.Add(recordDataList_2[i]);
                recordDataList_2.RemoveAt(i);
            }
        }

        // Both lists end farthest first; LoadSecoend takes batches from the end, so nearer records
        // of the second list load earlier.
        RecordDataListSort(recordDataList_1);
        RecordDataListSort(recordDataList_2);

        int ihaveChildcount = 0;
        for (int i = 0; i < recordDataList_1.Count; i++)
        {
            if (recordDataList_1[i].isHaveChild)
            {
                ihaveChildcount++;
            }
        }
    }

    private void RecordDataListSort(List<RecordData> list)
    {
        list.Sort(delegate(RecordData a, RecordData b)
        {
            return b.distanceToPlayer.CompareTo(a.distanceToPlayer);
        });
    }
}
