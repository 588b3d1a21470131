/*
 * Shows a level's star rating on the main screen. SetStar reads the level's maximum star count
 * from ConfigManager for levelID and hides this whole object when that maximum is zero or less.
 * Otherwise it shows the first maxStar sprites and marks the first num of them as earned.
 */
using UnityEngine;

/// <summary>
/// 主页面任务显示星星
/// </summary>
public class MissionStar : MonoBehaviour
{
    public UISprite[] stars;
    private int maxStar;

    /// <summary>
    /// 关卡ID，从1开始
    /// </summary>
    public int levelID = -1;

    void Start()
    {
    }

    /// <summary>
    /// 设置这个关卡的星级，num代表这个关卡可获得星级个数
    /// </summary>
    /// <param name="num"></param>
    public void SetStar(int num)
    {
        // levelID must be assigned before SetStar is called, because the config lookup uses
        // whatever value it holds at that moment.
        maxStar = ConfigManager.Instance.GetLevelConfig(levelID).star;
        if (maxStar <= 0)
        {
            if (transform.gameObject.activeSelf==true)
            transform.gameObject.SetActive(false);
        }
        else
        {
            if (!transform.gameObject.activeSelf)
            {
                transform.gameObject.SetActive(true);
            }
        }
        for (int i = 0; i < stars.Length; i++)
        {
            if (i < maxStar)
            {
                if (!stars[i].gameObject.activeSelf)
                {
                    stars[i].gameObject.SetActive(true);
                }
                // Example: with maxStar 3 and num 2, sprites 0 and 1 get "star", sprite 2 gets
                // "star2", and any sprite from index 3 on is hidden. A num larger than maxStar
                // still lights only maxStar sprites.
                stars[i].spriteName = (i < num) ? "star" : "star2";
            }
            else
            {
                stars[i].gameObject.SetActive(false);
            }
        } 
    }
}
