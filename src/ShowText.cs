/*
 * Types a string into a UILabel, one more character each interval seconds. StartShow sets the text
 * and starts from none shown; Update reveals the next character whenever the countdown drops below
 * zero, and sets isShowEnd once all are shown.
 */
using UnityEngine;

public class ShowText : MonoBehaviour
{

    string text;
    public UILabel label;
    int index;
    public float interval = 0.1f;
    float mInterval;
    public bool isShowEnd = true;
    void Start()
    {

    }

    void OnEnable()
    {
        // Setting this on enable stops any reveal left unfinished.
        isShowEnd = true;
    }

    void Update()
    {
        // Counts down by the frame time, so the speed does not follow the frame rate.
        mInterval -= Time.deltaTime;
        if (mInterval < 0 && text != null && !isShowEnd)
        {
            if (index < text.Length)
            {
                label.text = text.Substring(0, ++index);
            }
            else
            {
                isShowEnd = true;
            }
            mInterval = interval;
        }
    }

    public void StartShow(string data)
    {
        text = data;
        index = 0;
        isShowEnd = false;
    }


}
