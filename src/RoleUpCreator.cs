/*
 * Builds one RoleCreateGrid per configured hero under this object, keyed by heroId, and hides each
 * slot's stage. It hands the slot objects to DieUpdatePanel.self.Roles by index, then sends that
 * panel UpdateRolesShow. It also writes hero names into RoleRelatePanel.self.RoleName, so that
 * array must already exist with at least one entry per hero.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoleUpCreator : MonoBehaviour
{
    public static RoleUpCreator Instance;
    public GameObject PrefabObj;
    public Dictionary<int, RoleCreateGrid> Roles = new Dictionary<int, RoleCreateGrid>();

    int curFocusID = 0;

    void Awake()
    {
        Instance = this;
        curFocusID = GameRecordUtil.GetInt("RoleID");
        Dictionary<int, HeroData> dic = ConfigManager.Instance.GetHeroConfig();

        DieUpdatePanel.self.Roles = new GameObject[dic.Count];
        for (int i = 0; i < dic.Count; i++)
        {
            GameObject obj = Instantiate<GameObject>(PrefabObj);
            RoleCreateGrid grid = obj.GetComponent<RoleCreateGrid>();
            if (grid == null)
            {
                grid = obj.AddComponent<RoleCreateGrid>();
            }
            obj.transform.parent = transform;
            // Config keys i + 1 must exist for every i, and a duplicate heroId makes Roles.Add
            // throw.
            grid.CreateGridData(dic[i + 1]);
            grid.stageObj.SetActive(false);
            obj.name = "role" + dic[i + 1].heroId;

            Roles.Add(dic[i + 1].heroId, grid);

            RoleRelatePanel.self.RoleName[i] = dic[i + 1].desc;


            if (DieUpdatePanel.self.Roles[i] == null)
            {
                DieUpdatePanel.self.Roles[i] = obj;
            }
        }
        DieUpdatePanel.self.SendMessage("UpdateRolesShow");
    }
}
