/*
 * Builds a pick list of up to three roles each time the panel is enabled and tears it down on
 * disable. OnEnable hides game_running, asks ConfigManager for the ids offered for the saved
 * RoleID, spawns one RoleSelectGrid per hero under roleTras and lays them out. OnDisable destroys
 * those grids, clears the list, shows game_running again and calls PlayerControl.self.unstay.
 */
using System;
using ZPStudio;
using System.Collections.Generic;
using UnityEngine;

public class RoleSelectPanel : MonoBehaviour
{

    public static RoleSelectPanel Instance;
    public GameObject PrefabObj;
    public Transform roleTras;
    private AnimationCurve leftToCenter;
    private AnimationCurve CenterToRight;

    private int curFocusID = 0;

    public List<RoleSelectGrid> Roles = new List<RoleSelectGrid>();
    public int chooseId;
    public bool isClick;


    void Awake()
    {

    }

    public void OnEnable()
    {
        Instance = this;
        isClick = false;
        UIManager.instance.HidePanel("game_running", false);
        UpdateRole();
    }

    private void UpdateRole()
    {
        List<HeroData> heroes = new List<HeroData>();
        List<int> roleIds = ConfigManager.Instance.GetRoleChangeList(GameRecordUtil.GetInt("RoleID"));

        foreach (var item in roleIds)
        {
            // Only the first three ids in the returned order are used; the rest are skipped
            // without loading.
            if (heroes.Count < 3)
            {
                heroes.Add(ConfigManager.Instance.GetHeroConfig(item));
            }
        }
        foreach (HeroData hero in heroes)
        {
            RoleSelectGrid grid = NGUITools.AddChild(roleTras.gameObject, PrefabObj).GetComponent<RoleSelectGrid>();
            grid.CreateGridData(hero);
            Roles.Add(grid);
        }
        roleTras.GetComponent<UIGrid>().Reposition();
    }



    void Update()
    {

    }

    void OnDisable()
    {
        Instance = null;
        // Grids already destroyed are skipped.
        for (int i = 0; i < Roles.Count; ++i)
        {
            if (Roles[i] != null)
            {
                Destroy(Roles[i].gameObject);
            }
        }
        Roles.Clear();
        UIManager.instance.ShowPanel("game_running", 0, true);

        PlayerControl.self.unstay();
        isClick = false;
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel("RoleSelectPanel", false);
    }


}
