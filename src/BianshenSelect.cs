/*
 * Chooses which transformation object to show from the saved levels of roles 4 and 8 and the
 * current mission. With both roles owned it removes itself and the guide trigger; otherwise it
 * activates jgb or nlp.
 */
using UnityEngine;
using ZPStudio;

public class BianshenSelect : MonoBehaviour
{
    public GameObject jgb;//金刚变身
    public GameObject nlp;//能量变身
    public GameObject wenzi;//文字
    public GameObject guideTrigger;//任务引导触发器
    public void select()
    {
        // Owning only role 4 shows nlp, and owning only role 8 shows jgb. With neither owned,
        // mission 2 shows jgb, mission 4 shows nlp, and any other mission leaves both objects as
        // they are.
        if (GameRecordUtil.GetRoleLevel(4) > 0 && GameRecordUtil.GetRoleLevel(8) > 0)
        {
            Destroy(this.gameObject);
            Destroy(guideTrigger);
        }
        else if (GameRecordUtil.GetRoleLevel(4) <= 0 && GameRecordUtil.GetRoleLevel(8) <= 0 && TmpRecordMgr.Instance.CurrentMission == 2)
        {
            jgb.SetActive(true);
            nlp.SetActive(false);
        }
        else if (GameRecordUtil.GetRoleLevel(4) > 0 && GameRecordUtil.GetRoleLevel(8) <= 0)
        {
            jgb.SetActive(false);
            nlp.SetActive(true);
        }
        else if (GameRecordUtil.GetRoleLevel(4) <= 0 && GameRecordUtil.GetRoleLevel(8) > 0)
        {
            jgb.SetActive(true);
            nlp.SetActive(false);
        }
        else if (GameRecordUtil.GetRoleLevel(4) <= 0 && GameRecordUtil.GetRoleLevel(8) <= 0 && TmpRecordMgr.Instance.CurrentMission == 4)
        {
            jgb.SetActive(false);
            nlp.SetActive(true);
        }
    }

    void Start()
    {
        select();
    }
}
