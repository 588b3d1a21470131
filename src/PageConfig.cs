/*
 * Serializable record pairing a page id with a prefab name and a display name.
 */
using UnityEngine;

[System.Serializable]
public class PageConfig
{
    public int id;
    public string prefabName;
    public string cnName;
}
