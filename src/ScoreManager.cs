/*
 * Spawns reward feedback during play: floating score labels and coin, heart, star and nut icons
 * from the ScoreList pool, world-space coins and souls, and fruit icons that rise on the running
 * panel. Start fills the pool with this object as parent and relies on ScoreList.self already
 * being set. A heart heals the player 0.4 s later and refreshes the hearts. A star increments
 * TmpRecordMgr.Star 0.4 s later and refreshes the HUD. CreateSoul, CraateFruit and CreatCoin
 * return early while PlayPanel is inactive.
 */
using UnityEngine;
using System.Collections;

public class ScoreManager : MonoBehaviour
{
    public static ScoreManager self;

    public GameObject scorePrefab;
    public fruitType fruit;
    public GameObject goldCoinPrefab;
    public GameObject StatPrefab;

    public GameObject nutPrefab;
    public GameObject soulPrefab;

    public GameObject soulGamePrefab;
    public GameObject coinGamePrefab;
    public GameObject heartGamePrefab;
    public int coinNum;
    public float coinSpace;

    private GameObject obj;

    private Vector3 defuatPos = new Vector3(0, 0, 0);
    void Awake()
    {
        self = this;
    }

    void Start()
    {
        ScoreList.self.InitContainer(gameObject, scorePrefab, goldCoinPrefab, heartGamePrefab, StatPrefab, nutPrefab);
    }

    public void Create(int score, int cointype=-1, int coinCount = 1)
    {
        // A positive score shows a pooled label, restarting its alpha and position tweens from the
        // start so that a reused label replays them.
        if (score > 0)
        {
            GameObject go = ScoreList.self.getScoreObj(this.gameObject, scorePrefab);
            go.SetActive(true);
            TweenAlpha ta = go.GetComponentInChildren<TweenAlpha>();
            if (ta)
            {
                ta.ResetToBeginning();
                ta.PlayForward();
            }
            TweenPosition tp = go.GetComponentInChildren<TweenPosition>();
            if (tp)
            {
                go.GetComponentInChildren<TweenPosition>().ResetToBeginning();
                go.GetComponentInChildren<TweenPosition>().PlayForward();
            }
            // ScoreLabel stores this position once, so the label stays where the head was at the
            // moment of the call and does not follow the player.
            go.GetComponent<ScoreLabel>().init(PlayerControl.self.headTransform.position, score);
        }
        // When coinCount is above 1, that many pooled coins play whatever cointype is. Example:
        // Create(50, 1, 3) shows +50 and three coins.
        if (coinCount > 1)
        {
            GameObject obj = null;
            for (int i = 0; i < coinCount; i++)
            {
                obj = ScoreList.self.getCoinObj(this.gameObject, goldCoinPrefab);
                if (obj != null)
                {
                    obj.SetActive(true);
                    obj.GetComponent<CoinEffect>().Init(true);
                }
            }
        }
        else
        {
            GameObject obj = null;
            // With a single icon, cointype 1 shows a coin, 3 a heart and 4 a star. Any other
            // value, including the default -1, shows no icon.
            if (cointype == 1)
            {
                obj = ScoreList.self.getCoinObj(this.gameObject, goldCoinPrefab);
            }
            else if (cointype == 3)
            {
                obj = ScoreList.self.getHeartObj(this.gameObject, heartGamePrefab);
                StartCoroutine(delayDisplayHeart());
            }
            else if(cointype==4){
                obj = ScoreList.self.getStarObj(this.gameObject, StatPrefab);
                // The star count rises 0.4 s later through BackgroundWorker, while the heart uses
                // a coroutine on this object.
                BackgroundWorker.Instance.Play(0.4f, new BackgroundWorker.DelayRunMethod(delayDisplayStar));
            }
            
            if (obj != null)
            {
                obj.SetActive(true);
                obj.GetComponent<CoinEffect>().Init(false);
            }
        }
    }

    /// <summary>
    /// 传入特定金币的显示位置展示星星
    /// </summary>
    /// <param name="pos">Pos.</param>
    public void Create(int score, Vector3 pos)
    {
        if (score > 0)
        {
            GameObject go = ScoreList.self.getScoreObj(this.gameObject, scorePrefab);
            go.SetActive(true);
            TweenAlpha ta = go.GetComponentInChildren<TweenAlpha>();
            if (ta)
            {
                ta.ResetToBeginning();
                ta.PlayForward();
            }
            TweenPosition tp = go.GetComponentInChildren<TweenPosition>();
            if (tp)
            {
                go.GetComponentInChildren<TweenPosition>().ResetToBeginning();
                go.GetComponentInChildren<TweenPosition>().PlayForward();
            }
            go.GetComponent<ScoreLabel>().init(PlayerControl.self.headTransform.position, score);
        }
        // Unlike the other overload, this one always shows a star and schedules the star
        // increment, even when score is 0, and the star's effect starts from pos.
        GameObject obje = null;
        obje = ScoreList.self.getStarObj(this.gameObject, StatPrefab);
        BackgroundWorker.Instance.Play(0.4f, new BackgroundWorker.DelayRunMethod(delayDisplayStar));
        if (obje != null)
        {
            obje.SetActive(true);
            obje.GetComponent<CoinEffect>().Init(pos);
        }
    }

   /// <summary>
   /// 创建毛线球
   /// </summary>
    public void CreateNut()
    {
        // Nut icons carry no delayed effect; the icon is only activated and played.
        GameObject go = ScoreList.self.getNutObj(this.gameObject, nutPrefab);
        go.SetActive(true);
        go.GetComponent<CoinEffect>().Init(false);
    }

    IEnumerator delayInit(GameObject obj)
    {
        yield return new WaitForSeconds(1.0f);
        // The position is read after the 1 s wait, so the UI soul appears where the world soul is
        // at that moment.
        Vector3 screenPos = Camera.main.WorldToScreenPoint(obj.transform.position);
        Vector3 uiPos = UICamera.currentCamera.ScreenToWorldPoint(screenPos);
        uiPos.z = 0;

        DestroyImmediate(obj);
        GameObject uiobj = NGUITools.AddChild(this.gameObject, soulPrefab);
        uiobj.SetActive(true);
        // Simulating the emitters by 1 s makes the particles look already running when the UI soul
        // appears.
        ParticleEmitter[] pe = uiobj.GetComponentsInChildren<ParticleEmitter>();
        for (int i = 0; i < pe.Length; i++)
        {
            pe[i].Simulate(1.0f);
        }
        uiobj.transform.position = uiPos;
        uiobj.GetComponent<CoinEffect>().MoveToFixedPosition();
    }
    public void CreateSoul(Vector3 worldPos)
    {
        //当play界面没有激活的时候创造soul 没有意义
        if (!PlayPanel.self.gameObject.activeSelf) return;
        GameObject go = (GameObject)Instantiate(soulGamePrefab);
        go.transform.position = worldPos;
        StartCoroutine(delayInit(go));
    }

    public void CraateFruit(GameObject T,float time=0.5f){
    Vector3 newPos = new Vector3(0, 0, 0);
        //当play界面没有激活的时候创造fruit 没有意义
        if (!PlayPanel.self.gameObject.activeSelf) return;
        // obj is shared by all fruit, so the finish callback destroys the tween's own object, not obj.
        obj = (GameObject)Instantiate(T);
        obj.transform.parent = UIManager.instance.GetPanel("game_running").transform;
        obj.transform.localPosition = newPos;
        obj.transform.localScale = new Vector3(1, 1, 1);
        obj.SetActive(true);
         // Example: with the default time of 0.5, the fruit moves from the panel's centre at
         // (0,0,0) to (0,150,0) in half a second.
         TweenPosition tp1 = TweenPosition.Begin(obj, time, new Vector3(newPos.x, newPos.y + 150, newPos.z));
        tp1.AddOnFinished(new EventDelegate.Callback(OnMoveOver));
    }

    /// <summary>
    /// 创造金币奖励
    /// </summary>
    /// <param name="worldPos"></param>
    public void CreatCoin(Vector3 worldPos)
    {
        //当play界面没有激活的时候创造coin 没有意义
        if (!PlayPanel.self.gameObject.activeSelf) return;
        StartCoroutine(ShowCoin(worldPos));
    }

    IEnumerator ShowCoin(Vector3 worldPos)
    {
        Vector3 pos = worldPos;
        int i = 0;
        // Spawns coinNum coins 0.1 s apart, each offset by coinSpace in x and 7 in y from the one
        // before. Example: coinNum 3 and coinSpace 5 from (0,0,0) give (0,0,0), (5,7,0) and
        // (10,14,0).
        while (i < coinNum)
        {
            Instantiate(coinGamePrefab, pos, Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
            pos = new Vector3(pos.x + coinSpace, pos.y + 7, pos.z);
            i++;
        }
    }

    IEnumerator delayDisplayHeart()
    {
        yield return new WaitForSeconds(0.4f);
        PlayerControl.self.OnHeal(1);
        PlayPanel.self.UpdateBlood(false);
    }

    void delayDisplayStar()
    {
        TmpRecordMgr.Instance.Star += 1;
        PlayPanel.self.UpdateUI();
    }

    /// <summary>
    /// Runs as the fruit tween's finish callback, where UITweener.current is that tween.
    /// </summary>
    private void OnMoveOver() {
        Destroy(UITweener.current.gameObject);
    }
}
