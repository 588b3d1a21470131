/*
 * Marks a scene object that DoRecord saves and rebuilds; prefabId is its id in PrefabManager.
 * Serialized records the object's world transform, and the local transforms of the children under
 * it into DoRecord's otherChildDataList; Deserialize puts them back on a new copy of the prefab.
 * Children that are records of their own are left to their own RecordInfo.
 */
using UnityEngine;

public class RecordInfo : MonoBehaviour
{
    public int prefabId;

    public RecordData Serialized(int index, Vector3 playerPos)
    {
        RecordData data = new RecordData();
        data.prefabId = prefabId;
        data.prefabUid = index;
        data.position = transform.position;
        data.rotation = transform.rotation;
        data.scale = transform.localScale;
        data.distanceToPlayer = Vector3.Distance(transform.position, playerPos);
        data.isHaveChild = transform.childCount > 0;
        DoRecord owner = FindObjectOfType<DoRecord>();
        if (owner != null)
        {
            SerializeChildren(owner, transform, index, 1);
        }
        return data;
    }

    void SerializeChildren(DoRecord owner, Transform parent, int uid, int depth)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.GetComponent<RecordInfo>() != null)
            {
                continue;
            }
            RecordData data = new RecordData();
            data.prefabId = prefabId;
            data.prefabUid = uid;
            data.mDepth = depth;
            data.mWidth = i;
            data.position = child.localPosition;
            data.rotation = child.localRotation;
            data.scale = child.localScale;
            owner.otherChildDataList.Add(data);
            SerializeChildren(owner, child, uid, depth + 1);
        }
    }

    public void Deserialize(RecordData data)
    {
        transform.position = data.position;
        transform.rotation = data.rotation;
        transform.localScale = data.scale;
        if (data.isHaveChild && DoRecord.Instance != null)
        {
            DeserializeChildren(transform, data.prefabUid, 1);
        }
    }

    void DeserializeChildren(Transform parent, int uid, int depth)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.GetComponent<RecordInfo>() != null)
            {
                continue;
            }
            RecordData data = DoRecord.Instance.GetChildRecordData(uid, depth, i);
            if (data != null)
            {
                child.localPosition = data.position;
                child.localRotation = data.rotation;
                child.localScale = data.scale;
            }
            DeserializeChildren(child, uid, depth + 1);
        }
    }
}
