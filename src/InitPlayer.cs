/*
 * Makes the hero of a level. initPlayer, called from CameraControl.Awake, loads the current role's
 * prefab (Resources prefab/chr/<HeroData.prefab>), stands it where the scene's PlayerType marker
 * stands, facing right as after a revive, names it "Player" (the name triggers look for) and gives
 * it to the camera. touch is the hero's "Touch" child, which PlayPanel and HongBaoDialog show and
 * hide. ChangeRole swaps the hero mid-level for another role in the same place, keeping its health
 * in TmpRecordMgr.OldHp and the role chosen for the level in OldRoleId, which the old hero's
 * OnDestroy writes back to RoleID; the new role is ChangeRoleId and RoleID until the level ends.
 */
using UnityEngine;

public static class InitPlayer
{
    public static GameObject touch;

    public static void initPlayer()
    {
        // A change of role lasts until its level ends: the old hero has given RoleID back by now.
        TmpRecordMgr.Instance.OldRoleId = 0;
        TmpRecordMgr.Instance.ChangeRoleId = -1;
        PlayerType spawn = Object.FindObjectOfType<PlayerType>();
        Vector3 position = spawn != null ? spawn.transform.position : Vector3.zero;
        GameObject hero = CreateHero(GameRecordUtil.GetInt("RoleID"), position, Quaternion.Euler(0, 90, 0));
        CameraControl.self.SetTarget(hero);
    }

    public static void ChangeRole(int heroId)
    {
        PlayerControl old = PlayerControl.self;
        TmpRecordMgr record = TmpRecordMgr.Instance;
        if (record.OldRoleId <= 0)
        {
            record.OldRoleId = GameRecordUtil.GetInt("RoleID");
        }
        record.OldHp = old.RealHP;
        record.ChangeRoleId = heroId;

        Vector3 position = old.transform.position;
        Quaternion rotation = old.transform.rotation;
        bool touchActive = touch != null && touch.activeSelf;
        Object.DestroyImmediate(old.gameObject);

        GameRecordUtil.SetInt("RoleID", heroId);
        GameObject hero = CreateHero(heroId, position, rotation);
        if (touch != null)
        {
            touch.SetActive(touchActive);
        }
        CameraControl.self.ChangeTarget(hero);
    }

    static GameObject CreateHero(int roleId, Vector3 position, Quaternion rotation)
    {
        GameObject prefab = Resources.Load("prefab/chr/" + ConfigManager.Instance.GetHeroPrefab(roleId), typeof(GameObject)) as GameObject;
        GameObject hero = Object.Instantiate(prefab, position, rotation) as GameObject;
        hero.name = "Player";
        Transform t = hero.transform.FindChild("Touch");
        touch = t != null ? t.gameObject : null;
        return hero;
    }

    /// <summary>
    /// Puts texture on the renderer of every object named childName under t.
    /// </summary>
    public static void changeTexture(Transform t, string childName, Texture2D texture)
    {
        foreach (Renderer r in t.GetComponentsInChildren<Renderer>(true))
        {
            if (r.name == childName)
            {
                r.material.mainTexture = texture;
            }
        }
    }
}
