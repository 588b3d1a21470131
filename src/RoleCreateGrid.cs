/*
 * Builds one hero slot. Only on a call when roleTrans has no children, it loads the hero's UI
 * prefab from Resources, parents it under roleTrans at a 16000 local scale, resets the slot's own
 * transform and shows the hero's desc.
 */
using UnityEngine;

public class RoleCreateGrid : MonoBehaviour
{
	public Transform roleTrans;
	public UITexture bg;
	public UILabel name;

    HeroData hd;
	public GameObject stageObj;

	public void CreateGridData (HeroData role)
	{
        if (roleTrans != null && roleTrans.childCount == 0)
        {
            hd = role;
            GameObject model = Instantiate(Resources.Load("prefab/chr/UI_"+role.prefab, typeof(GameObject))) as GameObject;
            model.SetActive(true);
            model.transform.parent = roleTrans;
            model.transform.localScale = new Vector3(16000f, 16000f, 16000f);
            model.transform.localPosition = Vector3.zero;

            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.localPosition = Vector3.zero;
            name.text = "" + role.desc;
        }
    }
}
