/*
 * Links a hero id to an underscore-separated id string and exposes it parsed as integers.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class RoleChangeList
{
    public int heroId;
    public string idList;    
    
    /// <summary>
    /// A new list is built on every read: "3_7_12" gives [3, 7, 12]; an empty or non-numeric
    /// segment makes int.Parse throw.
    /// </summary>
    public List<int> idLists
    {
        get
        {
            if (idList == null)
                return null;
            string[] ids = idList.Split('_');
            List<int> _tempID = new List<int>();
            foreach (string id in ids)
                _tempID.Add(int.Parse(id));
            return _tempID;
        }
    }

}
