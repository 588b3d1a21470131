/*
 * Plays the pre-boss dialogue for the current mission as alternating player and boss lines, and
 * keeps the player still and game_running hidden while it is visible. OnEnable loads the talk data
 * and shows only the side that speaks first. Update counts showTime down and calls OnClick to
 * advance once the active ShowText has finished typing. OnClick swaps the speaker each time and
 * marks a side ended after its last line. Once both sides have ended the panel disables itself,
 * and OnDisable resets state, releases the player and restores game_running.
 */
using UnityEngine;

public class BossTalkPanel : MonoBehaviour {

    public UISprite playerImage;
    public UISprite bossImage;
    public ShowText playerObj;
    public ShowText bossObj;

    private ShowText curObj;
    private string[] curTexts;
    private BossTalk data;

    private int playerIndex;
    private int bossIndex;

    private float showTime;

    private bool isBossEnd;
    private bool isPlayerEnd;

    /// <summary>
    /// Points at the last instance that ran Awake.
    /// </summary>
    public static BossTalkPanel Instance;

    void Awake()
    {
        Instance = this;
    }

	// Use this for initialization
	void Start () 
    {
        
	}

    void OnEnable()
    {
        playerIndex = 0;
        bossIndex = 0;
        data = ConfigManager.Instance.GetBossTalkData(ZPStudio.TSingleton<TmpRecordMgr>.Instance.CurrentMission);
        // Zero makes the first Update advance to the opening line at once, because curObj is still
        // null and the typing check is skipped.
        showTime = 0;
        bossImage.spriteName = data.bossImage;
        bossImage.MakePixelPerfect();
        if (data.firstTalk == "Player")
        {
            bossObj.gameObject.SetActive(false);
        }
        else
        {
            playerObj.gameObject.SetActive(false);
        }
        bossObj.isShowEnd = true;
        playerObj.isShowEnd = true;
        PlayerControl.self.stay();
        UIManager.instance.HidePanel("game_running", false);
    }

    void Update()
    {
        if (curObj != null && !curObj.isShowEnd)
        {
            return;
        }
        // deltaTime is used because this runs in Update, so the countdown follows the frame time.
        showTime -= Time.deltaTime;
        if (showTime < 0)
        {
            if (isBossEnd
                && isPlayerEnd)
            {
                OnClose();
            }
            else
            {
                OnClick();
            }
            // This runs after OnClick, so the 3 set there is replaced by 8. The countdown only
            // runs once the current line has finished typing, so the next line comes about 8
            // seconds after that.
            showTime = 8;
        }
    }

    private void OnClick()
    {
        // curObj starts on the side that does not speak first, so the swap below shows the first
        // speaker. With firstTalk "Player", curObj becomes bossObj, and the bossObj branch then
        // shows playerDialogue[0].
        if (curObj == null)
        {
            if (data.firstTalk == "Player")
            {
                curObj = bossObj;
            }
            else
            {
                curObj = playerObj;
            }
        }

        //对白没读完
        if (curObj != null)
        {
            if (!curObj.isShowEnd)
            {
                return;
            }
        }

        if (isBossEnd
            && isPlayerEnd)
        {
            OnClose();
            return;
        }
        if (curObj == playerObj)
        {
            curObj.gameObject.SetActive(false);
            curObj = bossObj;
            curObj.gameObject.SetActive(true);
            curObj.StartShow(data.bossDialogue[bossIndex]);
            showTime = 3;
            // The index stops at the last line instead of wrapping. Reaching that line sets
            // isBossEnd, and any further boss turn repeats the same last line.
            if (bossIndex < data.bossDialogue.Length - 1)
            {
                bossIndex++;
            }
            else
            {
                isBossEnd = true;
            }
        }
        else if (curObj == bossObj)
        {
            curObj.gameObject.SetActive(false);
            curObj = playerObj;
            curObj.gameObject.SetActive(true);
            curObj.StartShow(data.playerDialogue[playerIndex]);
            showTime = 3;
            if (playerIndex < data.playerDialogue.Length - 1)
            {
                playerIndex++;
            }
            else
            {
                isPlayerEnd = true;
            }
        }
    }

    private void UpdateText()
    {
        if (curObj == null)
        {
            if (data.firstTalk == "Player")
            {
                curObj = playerObj;
            }
            else
            {
                curObj = bossObj;
            }
        }
    }

    public void SetData(BossTalk mData)
    {
        data = mData;
    }

    void OnDisable()
    {
        // Clearing curObj and both end flags here lets the next OnEnable start the dialogue from
        // the beginning; OnEnable resets the two indices.
        curObj = null;
        data = null;
        isBossEnd = false;
        isPlayerEnd = false;
        PlayerControl.self.unstay();
        UIManager.instance.ShowPanel("game_running", 0, true);
    }
	
	void OnClose () 
    {
        gameObject.SetActive(false);
	}
}
