/*
 * Groups scene references and tween settings into serializable classes so the Unity inspector can
 * fill them: role costume arrays, labels and sprites for shop, tool and property displays, and
 * appear animations. Each AppearShow variant holds delay times and from/to pairs, and its matching
 * AppearControl variant holds the objects under the same field names.
 */
using UnityEngine;

[System.Serializable]
public class RolesCloth {
    /// <summary>
    /// Three fixed costume arrays, one per role field; another role needs another field.
    /// </summary>
    public GameObject[] role1;
    public GameObject[] role2;
    public GameObject[] role3;
}

[System.Serializable]
public class CombineControl
{
    public GameObject obj;
    public UILabel Name;
    public UILabel CostCount;
    public UILabel CapacityCount;
}

//服装展示屏显示图标
[System.Serializable]
public class SelectWeaponIcon
{
    public UISprite Icon;
    public UISprite bg;
}

//服装展示屏显示图标
[System.Serializable]
public class SelectRoleIcon
{
    public UITexture Icon;
    public UISprite bg;
}

/* 结缘的绑定 */
[System.Serializable]
public class CombineModule
{
    public GameObject Shows;
    public GameObject BtnObj;
    public GameObject Desc;
    public GameObject[] Focus;
}

[System.Serializable]
public class GoodsShow
{
    public UILabel Diamond;
    public UILabel Coin;

    public UISprite Physyics;
}
[System.Serializable]
public class RoleProperty
{
    public UISprite[] levels;
    public UISprite[] lives;
}
[System.Serializable]
public class PayPoint
{
    /// <summary>
    /// Buttons and labels for buying a role and raising its level.
    /// </summary>
    public UIButton BuyRole;
    public UILabel buyCost;
    public UIButton LevelFull;
    public UIButton LevelAdd;
    public UILabel AddCost;
}

[System.Serializable]
public class ToolsProperty
{
    public UISprite toolIcon;
    public UILabel toolname;
    public UILabel toolDes;
    public UILabel toolsPrice;
    public UILabel toolsCount;
    public GameObject buyBtn;
    public GameObject Havelable;
}


[System.Serializable]
public class TweenR
{
    /// <summary>
    /// TweenR, TweenP and TweenS share this Vector3 from/to shape; only TweenA uses floats.
    /// </summary>
    public Vector3 from;
    public Vector3 to;
}
[System.Serializable]
public class TweenP
{
    public Vector3 from;
    public Vector3 to;
}
[System.Serializable]
public class TweenA
{
    public float from;
    public float to;
}
[System.Serializable]
public class TweenS
{
    public Vector3 from;
    public Vector3 to;
}

[System.Serializable]
public class AppearShow
{
    public float outTime1;
    public float outTime2;
    public float outTime3;
    public TweenP bottom;
    public TweenP left;
    public TweenP right;
    public TweenR Title;
    /// <summary>
    /// This single Rotate pair matches the Rotate array in AppearControl.
    /// </summary>
    public TweenR Rotate;
}
[System.Serializable]
public class AppearControl
{
    public GameObject bottom;
    public GameObject left;
    public GameObject right;
    public GameObject Title;
    public GameObject[] Rotate;
}

[System.Serializable]
public class AppearShow_Tool
{
    public float outTime1;
    public float outTime2;
    public float outTime3;
    public float outTime4;

    /// <summary>
    /// center1 to center4 and left mirror the objects in AppearControl_Tool field for field, with
    /// outTime1 to outTime4 giving four timings.
    /// </summary>
    public TweenP center1;
    public TweenP center2;
    public TweenP center3;
    public TweenP center4;
    public TweenP left;
}

[System.Serializable]
public class AppearControl_Tool
{
    public GameObject center1;
    public GameObject center2;
    public GameObject center3;
    public GameObject center4;
    public GameObject left;
}

[System.Serializable]
public class AppearShow_Lot
{
    public float outTime1;
    public float outTime2;

    /// <summary>
    /// Mixes all four tween kinds, each named after the object of the same name in
    /// AppearControl_Lot.
    /// </summary>
    public TweenA centerA;
    public TweenS centerS;
    public TweenR centerR;
    public TweenS rotateBtn;
}

[System.Serializable]
public class AppearControl_Lot
{
    public GameObject centerA;
    public GameObject centerS;
    public GameObject centerR;
    public GameObject rotateBtn;
}

[System.Serializable]
public class AppearShow_Miss
{
    public float outTime1;
    public float outTime2;

    /// <summary>
    /// Same field-for-field pairing with AppearControl_Miss.
    /// </summary>
    public TweenP left;
    public TweenP top;
    public TweenP center;
    public TweenR title;
}

[System.Serializable]
public class AppearControl_Miss
{
    public GameObject left;
    public GameObject top;
    public GameObject center;
    public GameObject title;
}
