/*
 * Flies a red-envelope object across the screen on two chained cubic Bezier paths, a limited
 * number of times per day, and opens the reward dialog when it is clicked. Start restores today's
 * appearance count from PlayerPrefs and schedules move1 after hongBaoDeltaTime seconds. move1
 * counts and saves an appearance and builds the lower path, and Update steps along it. move2 then
 * continues from the reached point along an upper path, and the end of that path schedules move1
 * again.
 */
using UnityEngine;

//红包贝赛尔路径
public class BezierHongBao: MonoBehaviour
{
    //红包
    public GameObject obj;
    //红包弹框
    public GameObject hongBaoDialog;

    private float time;
    private Bezier bezier;
    //开始移动
    public bool startMove;
    //微分路径
    private int path;

    public static int index = 0;
    //间隔
    private int hongBaoDeltaTime = 60;

    // Use this for initialization
    void Start()
    {
        System.DateTime lastDate;
        // The default is yesterday, so with no saved date the day counts as new. If parsing fails,
        // lastDate is DateTime.MinValue and the count also resets to 1.
        System.DateTime.TryParse(PlayerPrefs.GetString("HongBaoDateTime", System.DateTime.Now.AddDays(-1).ToString()), out lastDate);
        System.DateTime now = System.DateTime.Now;
        if (DateDiff(now, lastDate) == 0)
        {
            index = PlayerPrefs.GetInt("HongBaoNum", 1);
        }
        else
        {
            index = 1;
        }

        //红包10次，间隔60秒移动一次
        Invoke("move1", hongBaoDeltaTime);
    }

    /// <summary>    
    /// 求两个时间的天数差 DateTime1 - DateTime2   
    /// </summary>    
    /// <param name="DateTime1"></param>    
    /// <param name="DateTime2"></param>    
    /// <returns></returns>    
    public static int DateDiff(System.DateTime DateTime1, System.DateTime DateTime2)
    {
        // Only calendar dates are compared, so 23:59 and 00:01 of the next day differ by 1.
        int dateDiff = (DateTime1.Date - DateTime2.Date).Days;
        return dateDiff;
    }
    //重置
    private void ReStart()
    {
        startMove = false;
        obj.transform.localPosition = new Vector3(-200, -600, 0);
        Invoke("move1", hongBaoDeltaTime);
    }

    private void UIFrozenCallback(bool frozen)
    {

    }

    public void OnDestroy()
    {

    }

    private void move1()
    {
        // CalculateTimes raises index before each flight, so starting from 1 the values 1 to 10
        // pass and ten flights happen per day. At 11 nothing is scheduled again until a later
        // Start.
        if (index <= 10)
        {
            CalculateTimes();
            startMove = true;
            bezier = new Bezier(new Vector3(Random.Range(-400, 400), -500, 0), new Vector3(Random.Range(-400, 400), -400, 0), new Vector3(Random.Range(-400, 400), -200, 0), new Vector3(Random.Range(-400, 400), 0, 0));
            time = 0;
            path = 1;
        }
    }

    private void move2()
    {
        bezier = new Bezier(obj.transform.localPosition, new Vector3(Random.Range(-400, 400), 150, 0), new Vector3(Random.Range(-400, 400), 300, 0), new Vector3(Random.Range(-400, 400), 600, 0));
        time = 0;
        path = 2;
    }

    //计算出现的频率
    private void CalculateTimes()
    {
        index += 1;
        PlayerPrefs.SetString("HongBaoDateTime", System.DateTime.Now.ToString());
        PlayerPrefs.SetInt("HongBaoNum", index);
        PlayerPrefs.Save();
    }

    //移动红包
    void Update()
    {
        //当加载界面或暂停面板，RoleSelectPanel界面开启，隐藏掉红包
        obj.SetActive(LoadingPanel.Instance == null && PausePanel.Instance == null && RoleSelectPanel.Instance == null);
        if (!gameObject.activeSelf || HongBaoDialog.Instance != null || !startMove || LoadingPanel.Instance != null || PausePanel.Instance != null || RoleSelectPanel.Instance != null)
        {
            return;
        }
         
        if (!startMove)
        {
            return;
        }
         
        //移动
        if (time < 1)
        {
            // time is the Bezier parameter from 0 to 1. Dividing scaled deltaTime by 20 makes each
            // path last 20 game seconds, about 1200 frames at 60 fps, and the path halts while
            // timeScale is 0.
            time += Time.deltaTime / 20;
            Vector3 position;
            position.x = (int)bezier.GetPointAtTime(time).x;
            position.y = (int)bezier.GetPointAtTime(time).y;
            position.z = (int)bezier.GetPointAtTime(time).z;
            obj.transform.localPosition = position;
        }
        else if (time >= 1)
        {
            // Path 1 chains into path 2 from the current position, so the envelope does not jump.
            // After path 2 it stops and waits for the next interval.
            if (path == 1)
            {
                move2();
            }
            else if (path == 2)
            {
                startMove = false;
                Invoke("move1", hongBaoDeltaTime);
            }
        }
    }

    //点击红包
    public void OnClick()
    {
        // Resets and reschedules the flight before showing the dialog, which is placed under this
        // object at local origin with unit scale.
        ReStart();
        GameObject content = Instantiate(hongBaoDialog);
        content.transform.parent = this.gameObject.transform;
        content.transform.localPosition = new Vector3(0, 0, 0);
        content.transform.localScale = new Vector3(1, 1, 1);
    }
}
