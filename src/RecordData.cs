using UnityEngine;

/// <summary>
/// One saved scene object of DoRecord: which PrefabManager prefab it is, its uid in the scene, and
/// its transform. Child records (mDepth of 1 and more) hold a child's local transform, found again
/// by the owner's prefabUid, the child's depth under it and its place among its siblings (mWidth).
/// isActive is set once DoRecord has rebuilt the object.
/// </summary>
[System.Serializable]
public class RecordData
{
    public int prefabId;
    public int prefabUid;
    public int mDepth;
    public int mWidth;
    public bool isHaveChild;
    public bool isActive;
    public float distanceToPlayer;
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    public Vector3 scale = Vector3.one;
}
