/*
 * Cycles a platform between random spots. It starts at upHeight above a chosen spot, sinks onto
 * it, rocks between two rotations for downStayTime, rises back, waits upStayTime and picks a new
 * spot. Every frame it also pins an arrow near the top of the screen, at the boss's screen x or at
 * a side margin when the boss is off-screen. The arrow shows only when the platform is far from
 * the player.
 */
using UnityEngine;
using System.Collections;

public class Boss02Control : MonoBehaviour
{
    public Vector3 rotateFrom;
    public Vector3 rotateTo;
    public float rotateSpeed;

    private Vector3 currentRotate;
    public float upDownSpeed;
    public float downStayTime;
    public float upStayTime;

    public float upHeight;

    public Transform[] spots;

    private Transform currentSpot;
    private bool doRotate;
    public Camera mainCamra;
    public GameObject arrowObj;
    private Vector3 arrowPos;

    [Header("距离屏幕边界的距离(左/右/上)")]
    public float[] distanceFromScreen;
    private Vector2 distace;

    [Header("蜘蛛Boss")]
    public GameObject BossO2;

    // Use this for initialization
    void Awake()
    {
        SetState();
    }
    void OnWillRenderObject()
    {
        WDebug.WLog("OnWillRenderObject");
    }
    void SetState()
    {
        // Random.Range with ints excludes the upper bound, so every spot can be picked and the
        // same spot can repeat; an empty array throws.
        currentSpot = spots[UnityEngine.Random.Range(0, spots.Length)];
        Vector3 temp = currentSpot.position;
        temp.y = upHeight;
        transform.position = temp;
        transform.localEulerAngles = Vector3.zero;
        StartCoroutine(ExeLogic());
    }

    // Update is called once per frame
    void Update()
    {
        ShowBossArrow();
    }

    IEnumerator ExeLogic()
    {
        //下沉
        while (transform.position != currentSpot.position)
        {
            transform.position = Vector3.MoveTowards(transform.position, currentSpot.position, upDownSpeed * Time.deltaTime);
            yield return 1;
        }
        //开始计时
        float timer = 0;
        while (timer < downStayTime)
        {
            // The sine starts at 1, so the angle begins at rotateTo and swings to rotateFrom and
            // back; for example, rotateSpeed 1.57 reaches rotateFrom after 1 s.
            transform.localEulerAngles = Vector3.Lerp(rotateFrom, rotateTo, Mathf.Abs(Mathf.Sin(1.57f + timer * rotateSpeed)));
            timer += Time.deltaTime;
            yield return 1;
        }
        //计时完成后回升
        while (transform.position.y < upHeight)
        {
            // Rises along the local up axis, which the rocking may have tilted, until y passes
            // upHeight, so the last step can overshoot.
            transform.position += transform.up * upDownSpeed * Time.deltaTime;
            yield return 1;
        }
        yield return new WaitForSeconds(upStayTime);
        //回升完毕后进入下一个状态
        SetState();
    }

    /// <summary>
    /// 显示Boss箭头
    /// </summary>
    private void ShowBossArrow()
    {
        Vector3 playerPosView = mainCamra.WorldToScreenPoint(PlayerControl.self.transform.position);
        Vector3 bossPosView = mainCamra.WorldToScreenPoint(BossO2.transform.position);
        if (bossPosView.x > Screen.width)
        {
            // distanceFromScreen holds the left, right and top margins in pixels; the player's
            // screen z puts the arrow at the player's depth from the camera.
            arrowPos = new Vector3(Screen.width - distanceFromScreen[1], Screen.height - distanceFromScreen[2], playerPosView.z);
        }
        else if (bossPosView.x <= 0)
        {
            arrowPos = new Vector3(distanceFromScreen[0], Screen.height - distanceFromScreen[2], playerPosView.z);
        }
        else
        {
            arrowPos = new Vector3(bossPosView.x, Screen.height - distanceFromScreen[2], playerPosView.z);
        }
        arrowObj.transform.position = mainCamra.ScreenToWorldPoint(arrowPos);

        distace = GetDistance();
        // Shown when the horizontal gap exceeds 60 or the vertical gap is above 80 or below 30;
        // for example, a gap of (20, 50) hides it.
        arrowObj.SetActive(distace.x>60 || distace.y > 80 ||distace.y<30);
    }
    /// <summary>
    /// 女主与Boss在x，y两个方向上的距离
    /// </summary>
    /// <returns></returns>
    private Vector2 GetDistance()
    {
        Vector3 res = transform.position - PlayerControl.self.transform.position;
        return new Vector2(Mathf.Abs(res.x), Mathf.Abs(res.y));
    }
}
