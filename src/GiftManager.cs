/*
 * Singleton that queues pop-up gift offers per page. ShowGift rolls each gift configured for the
 * page against its percentage chance and remaining count, then pushes the winners onto showList.
 * ShowGiftInList takes entries from the end of that list. While the list is not empty, further
 * ShowGift calls only drain it instead of rolling again.
 */
using UnityEngine;
using System.Collections.Generic;

public class GiftManager : ZPStudio.TSingleton<GiftManager>
{
    /// <summary>
    /// Gift configs grouped by page id; each winning roll lowers a config's num, so the remaining
    /// counts carry across calls.
    /// </summary>
    public Dictionary<int, List<PopGiftConfig>> popGiftList = new Dictionary<int,List<PopGiftConfig>>();

    private List<int> showList = new List<int>();
    private string curShowGiftName = string.Empty;





    void Start()
    {
    
    }
    void Update()
    {

    }

    public void ShowGift(string name)
    {
        if (CameraControl.self != null && CameraControl.self.IsTestGame)
        {
            return;
        }
        // A name equal to curShowGiftName is ignored; this method resets that field to empty.
        if (name == curShowGiftName)
        {
            return;
        }
        if (showList.Count > 0)
        {
            ShowGiftInList();
            return;
        }
        int pageId = ConfigManager.Instance.GetPageIdByName(name);
        curShowGiftName = string.Empty;
        if (pageId != -1)
        {
            List<PopGiftConfig> gifts= null ;
            popGiftList.TryGetValue(pageId,out gifts);
            if (gifts != null)
            {
                foreach (PopGiftConfig cfg in gifts)
                {
                    // Random.Range with ints excludes 100, so a probability of 30 passes on 0 to
                    // 29, a 30% chance; 0 never passes and 100 always does.
                    if (UnityEngine.Random.Range(0, 100) < cfg.probability)
                    {
                        if (cfg.num > 0)           
                        {
                            showList.Add(cfg.giftId);
                            cfg.num--;
                        }
                    }
                }
            }
            ShowGiftInList(); 
        }
    }

    public void ShowGiftInList()
    {
        if (showList.Count == 0)
        {
            return;
        }
        // Only ids above 90 are shown and removed; the list works as a stack, so the last winner
        // goes first.
        if (showList[showList.Count - 1] > 90)
        {
            ShowPanel(showList[showList.Count - 1]);
            showList.RemoveAt(showList.Count - 1);
        }
    }

    void ShowPanel(int id)
    {
        WDebug.WLog("show");
        // Returns early once GameRecordUtil.isHaveAllGift reports true.
        if (GameRecordUtil.isHaveAllGift())
        {
            return;
        }
        switch (id)
        { 
            case 91:
                // Gift 91 is skipped when the FirstPayGift value is 100.
                if (GameRecordUtil.GetInt("FirstPayGift") == 100)
                {
                    return;
                }
                break;
            case 92:
                break;
            case 93:
                break;
            case 94:
                break;
            case 95:
                break;
            default:
                break;
        }
        
    }

    public bool IsHaveGiftToShow()
    {
        return showList.Count > 0;
    }
}
