/*
 * Rolls random chest rewards for the gift slots, lays them out and shows them, and grants the
 * items when the box closes. The awards strings are parsed once into awardItems. InitGift rolls
 * one index per shown slot with CalculateAward and stores it in slotAwards, which BoxClose later
 * reads to add item counts. The owning panel passes in the effect object, Animator and parameter
 * hashes through SetAni. BoxOpenEff, ShowGift and BoxClose then drive the open, reveal and close
 * steps. After each close, DataInit2 replays the gift tweens and rolls a new set, so the next
 * opening already has its rewards chosen.
 */
using UnityEngine;

public class BoxControl : MonoBehaviour
{
    GameObject BoxEff;
    Animator animators;
    int openingParam;
    int closeParam;
    public GameObject GiftParent;
    Vector3 giftPos;
    public GameObject[] GiftsItem;
    public AudioClip boxOpen;

    /// <summary>
    /// Weights in percent, one per entry of awards and in the same order. They sum to 100, which
    /// matches the 0 to 99 range CalculateAward draws from.
    /// </summary>
    float[] probabilitys = new float[] { 25f, 15f, 15f, 25f, 10f, 5f, 5f };
    /// <summary>
    /// Each entry is "itemId-count" and initData splits it on '-'; the first entry, for example, is
    /// item 2 with count 50.
    /// </summary>
    string[] awards = new string[]{
		(2+"-"+50),(2+"-"+100),(1+"-"+2),(1+"-"+3),
        (1+"-"+4),(2+"-"+150),(2+"-"+200)        
  };

    LotteryAward[] awardItems;
    int targetAward = 0;
    int[] slotAwards;

    public int BoxOpenCount = 0;

    void Start()
    {
        initData();
        // slotAwards needs one entry per gift slot before DataInit2 reaches InitGift, which writes
        // into it.
        slotAwards = new int[GiftsItem.Length];
        // The starting local position is captured before DataInit2 runs, so every later DataInit2
        // can put GiftParent back there before replaying its tween.
        giftPos = GiftParent.transform.localPosition;
        DataInit2();
    }

    void initData()
    {
        awardItems = new LotteryAward[awards.Length];
        for (int i = 0; i < awards.Length; i++)
        {
            string[] str = awards[i].Split('-');

            int itemId = int.Parse(str[0]);
            int itemCount = int.Parse(str[1]);
            awardItems[i] = new LotteryAward(itemId, itemCount, 0);
        }
    }

    void OnEnable()
    {
        GiftParent.SetActive(false);
        // On the first activation OnEnable runs before Start, so awardItems is still null; Start
        // does the setup in that case.
        if (awardItems == null)
        {
            return;
        }
        
        DataInit2();
    }

    void DataInit2()
    {
        GiftParent.transform.localPosition = giftPos;
        GiftParent.transform.localScale = Vector3.one * 0.1f;
        TweenPosition twen = GiftParent.GetComponent<TweenPosition>();
        twen.ResetToBeginning();
        twen.PlayForward();
        TweenScale twens = GiftParent.GetComponent<TweenScale>();
        twens.ResetToBeginning();
        twens.PlayForward();
        InitGift();
    }
    /// <summary>
    /// 初始化盲盒计算道具
    /// </summary>
    public void InitGift()
    {
        if (UIManager.instance.GetPanel("game_COMPLETE") != null)
        {
            if (UIManager.instance.GetPanel("game_COMPLETE").activeSelf)
            {
                // While game_COMPLETE is showing, the slot count is the run's Chest stat capped at
                // 3. Otherwise the value from setBoxCount or the inspector is kept.
                BoxOpenCount = ZPStudio.TSingleton<TmpRecordMgr>.Instance.playerStat.Chest > 3 ? 3 : ZPStudio.TSingleton<TmpRecordMgr>.Instance.playerStat.Chest;
            }
        }
        int num = BoxOpenCount;
        for (int i = 0; i < num; i++)
        {
            // slotAwards[i] keeps the rolled award index for slot i, and -1 marks an empty slot.
            // BoxClose grants only slots at 0 or above.
            slotAwards[i] = -1;
            CalculateAward();
            slotAwards[i] = targetAward;

            Vector3 giftPos = GiftsItem[i].transform.localPosition;
            UISprite icon = GiftsItem[i].transform.GetComponent<UISprite>();
            // Slot x positions: with three gifts, i = 0, 1 and 2 give -300, 0 and 300. With two
            // gifts they sit at -90 and 90, and any other odd count centres the gift.
            if (num == 3)
            {
                giftPos.x = (2 * (i - 1)) * 150f;
            }
            else if (num % 2 == 0)
            {
                giftPos.x = (i == 0 ? -1 * 0.6f : 0.6f) * 150f;
            }
            else
            {
                giftPos.x = 0;
            }

            LotteryAward awardDef = awardItems[targetAward];
            LTItem item = ZPStudio.TSingleton<ItemManager>.Instance.GetItem(awardDef.itemId);
            GiftsItem[i].transform.localPosition = giftPos;
            icon.spriteName = item.spriteName;
            icon.GetComponentsInChildren<UILabel>(true)[0].text = "x" + awardItems[targetAward].count;
            icon.MakePixelPerfect();
            // Items 3 and 4 get fixed sizes after MakePixelPerfect; other items keep their
            // sprite's pixel size.
            if (awardDef.itemId == 3)
            {
                icon.SetDimensions(120, 120);
            }
            else if (awardDef.itemId == 4)
            {
                icon.SetDimensions(160, 160);
            }

            if (!GiftsItem[i].activeSelf)
            {
                GiftsItem[i].SetActive(true);
            }
        }

        // Slots beyond the rolled count are hidden and cleared to -1.
        for (int j = num; j < GiftsItem.Length; j++)
        {
            slotAwards[j] = -1;
            GiftsItem[j].SetActive(false);
        }
    }

    void CalculateAward()
    {
        // num is 0 to 99. The loop adds each weight and stops at the first running total above
        // num, returning that index. So num 0 to 24 gives index 0, num 25 to 39 gives index 1, and
        // num 40 to 54 gives index 2. Totals past the last weight fall back to index 0.
        int num = Random.Range(0, 100);
        float value = 0;

        int i = 0;
        for (i = 0; i < probabilitys.Length; i++)
        {
            value += probabilitys[i];
            if (num < value)
            {
                break;
            }
        }
        if (i == probabilitys.Length)
        {
            i = 0;
        }
        targetAward = i;
    }

	/// <summary>
	/// BoxOpenPanel.Start calls this. BoxOpenEff and BoxClose use these fields, so they depend on
	/// it having run first.
	/// </summary>
	public void SetAni(GameObject obj, Animator anim, int opening, int close)
	{
		BoxEff = obj;
		animators = anim;
		openingParam = opening;
        closeParam = close;
	}

    public void BoxOpenEff()
    {
        NGUITools.PlaySound(boxOpen, GameRecordUtil.EffectVolumn);
        animators.SetBool(openingParam, false);
        BoxEff.SetActive(true);
    }

    //初始化获得奖励
    public void ShowGift() 
    {
        for (int i = 0; i < BoxOpenCount; i++)
        {
            WDebug.WLog("show Box Count:"+BoxOpenCount);
        }
        GiftParent.SetActive(true);
        // BoxClose runs on its own two seconds after the gifts appear. A manual BoxClose before
        // then cancels this pending invoke.
        Invoke("BoxClose", 2f);
    }

    public void BoxClose()
    {
        // Nothing happens while this object is inactive or while neither of the first two slots is
        // shown, for example when BoxOpenCount is 0.
        if (!gameObject.activeSelf ||(!GiftsItem[0].activeSelf && !GiftsItem[1].activeSelf))
        {
            return;
        }
        CancelInvoke("BoxClose");
        // Rewards are granted only if ShowGift has revealed the gifts. A close before that skips
        // the grant but still resets the animation and the panels.
        if (GiftParent.activeSelf)
        {
            for (int i = 0; i < GiftsItem.Length; i++)
            {
                if (slotAwards[i] > -1)
                {
                    LotteryAward awardDef = awardItems[slotAwards[i]];
                    LTItem item = ZPStudio.TSingleton<ItemManager>.Instance.GetItem(awardDef.itemId);
                    item.AddCount(awardDef.count);
                    
                }
            }
            GiftParent.SetActive(false);
            if (UIManager.instance.IsPanelActive("PublicMenuPanel"))
            {
                PublicMenuPanel.self.UpdateCurrencyCount();
            }
        }
        animators.SetBool(closeParam, true);
        BoxEff.SetActive(false);
        GameObject box_Panel = UIManager.instance.GetPanel("BoxOpenPanel");
        if (box_Panel != null && box_Panel.activeSelf)
        {
            BoxOpenPanel panelTemp = UIManager.instance.GetPanel("BoxOpenPanel").GetComponent<BoxOpenPanel>();
            panelTemp.BoxCount.gameObject.SetActive(true);
            // The count is reread from the saved ChestNum, which BoxOpenPanel.ClickOpenBox has
            // already decremented.
            panelTemp.BoxCount.text = "x" + GameRecordUtil.GetInt("ChestNum");
            panelTemp.BuyOpen.SetActive(true);
            panelTemp.btnClose.SetActive(true);
            if (GameRecordUtil.GetInt("ChestNum") <= 0)
            {
                UIManager.instance.GetPanel("BoxOpenPanel").GetComponent<BoxOpenPanel>().Refresh();
            }
            
        }
        else if (UIManager.instance.GetPanel("game_BoxOpen") != null && UIManager.instance.GetPanel("game_BoxOpen").activeSelf)
        {
            GameBoxOpen panelTemp = UIManager.instance.GetPanel("game_BoxOpen").GetComponent<GameBoxOpen>();
            panelTemp.BuyOpen.SetActive(true);
            panelTemp.OnJump();
        }

        // Rolling again right after the grant prepares new slotAwards and resets the gift tweens
        // for the next opening.
        DataInit2();
    }

    public void setBoxCount(int num) 
    {
        this.BoxOpenCount = num;
    }
}
