/*
 * Builds a carousel of hero slots from the hero config and animates them around one focused hero.
 * Awake creates a RoleCreateGrid per hero, keyed by heroId, caches each slot's TweenPosition and
 * TweenScale, and fills RoleRelatePanel.self's animator, hash and name arrays by the same index.
 * Update turns the K and J keys into the panel's left and right clicks. updateRolePos tweens each
 * slot one step away from the current focus, while OnStayPos sets the positions at once with
 * tweens off. Both methods then reread curFocusID from the saved RoleID, so the focus moves only
 * if RoleID was written before the call.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoleCreator : MonoBehaviour
{
    public static RoleCreator Instance;
    public GameObject PrefabObj;
    /// <summary>
    /// Keyed by heroId. updateRolePos and OnStayPos index this and the two tween maps from 1 to
    /// Count, so heroIds must be exactly 1..Count or those lookups throw.
    /// </summary>
    public Dictionary<int, RoleCreateGrid> Roles = new Dictionary<int, RoleCreateGrid>();

    Dictionary<int, TweenScale> RolesScale = new Dictionary<int, TweenScale>();
    Dictionary<int, TweenPosition> RolesPos = new Dictionary<int, TweenPosition>();
    AnimationCurve leftToCenter;
    AnimationCurve CenterToRight;

    /// <summary>
    /// Layout: the focused slot sits at posCur with scale 1. Its neighbours sit at x ±450 with
    /// scale 0.75. Slots further out use pos * 2, which is (±900, 30, 0), with scale 0.4.
    /// </summary>
    Vector3 scaleCur = Vector3.one;
    Vector3 scaleNext = new Vector3(0.75f, 0.75f, 0.75f);
    Vector3 scaleLast = new Vector3(0.4f, 0.4f, 0.4f);

    Vector3 posCur = Vector3.zero;
    Vector3 posLeft = new Vector3(-450f, 15, 0);
    Vector3 posRight = new Vector3(450f, 15, 0);
    int curFocusID = 0;

	void Awake ()
    {
        Instance = this;

        // RoleID is written as 2 just before it is read back, so the starting focus is hero 2
        // whatever value was saved before.
        GameRecordUtil.SetInt("RoleID", 2);
        curFocusID = GameRecordUtil.GetInt("RoleID");
        Dictionary<int, HeroData> dic = ConfigManager.Instance.GetHeroConfig();

        leftToCenter = transform.GetComponent<TweenPosition>().animationCurve;
        // All four panel arrays get one entry per hero, and index i in each matches config key i +
        // 1.
        RoleRelatePanel.self.animators = new Animator[dic.Count];
        RoleRelatePanel.self.comeinFirst = new int[dic.Count];
        RoleRelatePanel.self.toStand = new int[dic.Count];
        RoleRelatePanel.self.RoleName = new string[dic.Count];
        for (int i = 0; i < dic.Count; i++)
        {
            GameObject obj = Instantiate<GameObject>(PrefabObj);
            RoleCreateGrid grid = obj.GetComponent<RoleCreateGrid>();
            if (grid == null)
            {
                grid = obj.AddComponent<RoleCreateGrid>();
            }
            obj.transform.parent = transform;
            // The config is read with keys 1..Count, so a missing key throws here. CreateGridData
            // builds a model only while the slot's roleTrans is still empty.
            grid.CreateGridData(dic[i + 1]);
            obj.name = "role" + dic[i + 1].heroId;

            // Dictionary.Add throws on a duplicate heroId, which would stop the rest of Awake.
            Roles.Add(dic[i + 1].heroId, grid);

            if (CenterToRight == null)
            {
                CenterToRight = obj.GetComponent<TweenPosition>().animationCurve;
            }
            RoleRelatePanel.self.RoleName[i] = dic[i + 1].desc;
            RolesPos.Add(dic[i + 1].heroId, obj.GetComponent<TweenPosition>());
            RolesScale.Add(dic[i + 1].heroId, obj.GetComponent<TweenScale>());
            if (RoleRelatePanel.self.animators[i] == null)
            {
                // Takes the first Animator in the slot, inactive children included. A slot without
                // one throws here.
                RoleRelatePanel.self.animators[i] = grid.gameObject.GetComponentsInChildren<Animator>(true)[0];
                RoleRelatePanel.self.comeinFirst[i] = Animator.StringToHash("comein");
                RoleRelatePanel.self.toStand[i] = Animator.StringToHash("stand");
            }
        }
        // Runs only after every slot exists, so every animator starts with its stand flag set to
        // true.
        for (int i = 0; i < RoleRelatePanel.self.animators.Length; i++)
        {
            RoleRelatePanel.self.animators[i].SetBool(RoleRelatePanel.self.toStand[i], true);
        }
        // Music volume is set to 0 while the first OnRightClick runs. It is then restored to 1
        // only if it was above 0, so a saved 0.5 comes back as 1.
        float _musicVolumn = GameRecordUtil.MusicVolumn;
        GameRecordUtil.MusicVolumn = 0;
       RoleRelatePanel.self.OnRightClick();
       if (_musicVolumn > 0)
       {
           GameRecordUtil.MusicVolumn = 1;
       }
       
       WDebug.WLog("focusID:" + curFocusID);
    }

	// Update is called once per frame
    
	void Update ()
    {
        // K is tested first, so pressing both keys steps left only. A frame with either key skips
        // CheckRunInRunOut.
        if (Input.GetKeyDown(KeyCode.K))
        {
            RoleRelatePanel.self.OnLeftClick();
            return;
        }
        if (Input.GetKeyDown(KeyCode.J))
        {
            RoleRelatePanel.self.OnRightClick();
            return;
        }

        RoleRelatePanel.self.CheckRunInRunOut();
    }

    public void updateRolePos(bool isleft)
    {
        int cur = curFocusID;

        // Neighbours wrap around 1..Count. Example with 5 roles and cur 2: center 3, right 4, left
        // 1, leftleft 5. On a right step (isleft false), slot 3 slides in from posLeft, 2 leaves
        // to posRight, 4 moves from posLeft * 2 to posLeft, and 1 moves from posRight to posRight
        // * 2.
        int center = cur + 1 > Roles.Count ? 1 : cur + 1;
        int right = center + 1 > Roles.Count ? 1 : center + 1;
        int left = cur - 1 <= 0 ? Roles.Count : cur - 1;
        int leftleft = left - 1 <= 0 ? Roles.Count : left - 1;

        int cache1 = center;
        int cache2 = right;

        // A left step remaps the same example to center 1, left 3, right 5, leftleft 4, and
        // mirrors every direction. When Count is small these ids can coincide, and the order of
        // the if/else chain below (cur, center, right, left, leftleft) decides which move a slot
        // gets.
        if (isleft)
        {
            center = left;

            left = cache1;
            right = leftleft;
            leftleft = cache2;
        }

        for (int i = 1; i <= Roles.Count; i++)
        {
            // Each tween is rewound and its old onFinished listeners are dropped before its new
            // from/to values are set and it is replayed.
            RolesScale[i].ResetToBeginning();
            RolesPos[i].ResetToBeginning();
            RolesPos[i].onFinished.Clear();

			// Background alpha: the leaving slot fades from 1 to 0.8, the arriving slot rises from
			// 0.8 to 1, and every other slot is held at 0.8.
			if (i == cur) {
				TweenAlpha Alpha = Roles [i].bg.GetComponent<TweenAlpha> ();
				Alpha.ResetToBeginning ();
				Alpha.from = 1;
				Alpha.to = 0.8f;
				Alpha.PlayForward ();
			} else if (i == center) {
				TweenAlpha Alpha = Roles [i].bg.GetComponent<TweenAlpha> ();
				Alpha.ResetToBeginning ();
				Alpha.from = 0.8f;
				Alpha.to = 1;
				Alpha.PlayForward ();
			} else {
				TweenAlpha Alpha = Roles [i].bg.GetComponent<TweenAlpha> ();
				Alpha.ResetToBeginning ();
				Alpha.from = 0.8f;
				Alpha.to = 0.8f;
				Alpha.PlayForward ();
			}
            if (i == cur)
            {
                RolesScale[i].from = scaleCur;
                RolesScale[i].to = scaleNext;

                RolesPos[i].from = posCur;
                RolesPos[i].to = posLeft;
                if (!isleft)
                {
                    RolesPos[i].to = posRight;
                }
                // The light goes off as the focused slot starts leaving. OnLightComin turns it
                // back on when the arriving slot's position tween finishes.
                RoleRelatePanel.self.OnLightClose();
            }
            else if (i == center)
            {
                RolesScale[i].from = scaleNext;
                RolesScale[i].to = scaleCur;

                Vector3 pos = posRight;
                if (!isleft)
                {
                    pos = posLeft;
                }
                RolesPos[i].from = pos;
                RolesPos[i].to = posCur;
                // Only the role moving into focus has this listener; every step clears the old ones
                // above, so it fires once per step.
                RolesPos[i].AddOnFinished(new EventDelegate.Callback(RoleRelatePanel.self.OnLightComin));
            }
            else if (i == right)
            {
                RolesScale[i].from = scaleLast;
                RolesScale[i].to = scaleNext;

                Vector3 pos = posRight;
                if (!isleft)
                {
                    pos = posLeft;
                }
                // The incoming side slot starts at twice its side position, e.g. (900, 30, 0), and
                // ends at (450, 15, 0).
                RolesPos[i].from = pos * 2;
                RolesPos[i].to = pos;
            }
            else if (i == left)
            {
                RolesScale[i].from = scaleNext;
                RolesScale[i].to = scaleLast;

                Vector3 pos = posLeft;
                if (!isleft)
                {
                    pos = posRight;
                }
                RolesPos[i].from = pos;
                RolesPos[i].to = pos * 2;
            }
            else if (i == leftleft)
            {
                RolesScale[i].from = scaleLast;
                RolesScale[i].to = scaleLast;
                Vector3 pos = posLeft;
                if (!isleft)
                {
                    pos = posRight;
                }
                RolesPos[i].from = pos * 2;
                RolesPos[i].to = pos * 2;
            }
            else
            {
                RolesScale[i].from = scaleLast;
                RolesScale[i].to = scaleLast;
                Vector3 pos = posLeft;
                if (!isleft)
                {
                    pos = posRight;
                }
                RolesPos[i].from = pos * 2;
                RolesPos[i].to = pos * 2;
            }
            RolesScale[i].PlayForward();
            RolesPos[i].PlayForward();

        }
        // The new focus comes from the saved RoleID, not from the step just played.
        curFocusID = GameRecordUtil.GetInt("RoleID");
    }
    //第一次进来的时候，角色十分静止
    public void OnStayPos(int curId)
    {
        // Sets each slot's transform and alpha directly around curId. The position and scale
        // tweens and the background's TweenAlpha are disabled first so that none of them
        // overwrites these values. The slot after curId waits at posLeft, the one before at
        // posRight, and the rest sit at twice a side position.
        int cur = curId;

        int center = cur + 1 > Roles.Count ? 1 : cur + 1;
        int right = center + 1 > Roles.Count ? 1 : center + 1;
        int left = cur - 1 <= 0 ? Roles.Count : cur - 1;
        int leftleft = left - 1 <= 0 ? Roles.Count : left - 1;

        int cache1 = center;
        int cache2 = right;

        
        for (int i = 1; i <= Roles.Count; i++)
        {
            RolesScale[i].enabled = false;
            RolesPos[i].enabled = false;
            Roles[i].bg.GetComponent<TweenAlpha>().enabled  = false;
            if (i == cur)
            {
                Roles[i].transform.localScale = scaleCur;
                Roles[i].transform.localPosition = posCur;
                Roles[i].bg.alpha = 1;
                // Only the focused slot's case turns the light on, with no tween to wait for.
                RoleRelatePanel.self.OnLightComin();
            }
            else if (i == left)
            {
                Roles[i].transform.localScale = scaleNext;
                Roles[i].transform.localPosition = posRight;
                Roles[i].bg.alpha = 0.8f;
            }
            else if (i == center)
            {
                Vector3 pos = posLeft;
                Roles[i].transform.localScale = scaleNext;
                Roles[i].transform.localPosition = pos;
                Roles[i].bg.alpha = 0.8f;
            }
            else if (i == leftleft)
            {
                Vector3 pos = posRight;
                Roles[i].transform.localScale = scaleLast;
                Roles[i].transform.localPosition = pos * 2;
                Roles[i].bg.alpha = 0.8f;
            }
            else if (i == right)
            {
                Vector3 pos = posLeft;
                Roles[i].transform.localScale = scaleLast;
                Roles[i].transform.localPosition = pos * 2;
                Roles[i].bg.alpha = 0.8f;
            }
            else
            {
                Vector3 pos = posLeft;
                Roles[i].transform.localScale = scaleLast;
                Roles[i].transform.localPosition = pos * 2;
                Roles[i].bg.alpha = 0.8f;
            }
        }
        // As in updateRolePos, the focus is reread from RoleID rather than taken from curId.
        curFocusID = GameRecordUtil.GetInt("RoleID");
    }

}
