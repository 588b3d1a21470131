using UnityEngine;

public class Forg : MonoBehaviour
{

    //所有动画名称
    const string croakAnim = "croak_01";
    const string hopAnim = "hop_01";
    const string idleAnim = "idle_01";

    //动画
    private Animation animation;


    void Awake()
    {
        animation = gameObject.GetComponent<Animation>();
    }



    void Update ()
    {
        // A new clip is picked only once the previous one stops, so each random choice plays to
        // its end.
        if (!animation.isPlaying)
        {
            //调用该方法播放动画
            playAnimition();
        }
    }

    //根据条件随机播放动画，UnityEngine.Random.Range()是随机数
    void playAnimition()
    {
        // Range's int overload excludes 15, so roll is 1..14: 1-4 croak, 7-9 hop, and 5, 6 and 10-14
        // fall to idle.
        int roll = Random.Range(1, 15);
        if (roll < 5)
        {
            animation.Play(croakAnim);
        }
        else if (roll > 6 && roll < 10)
        {
            animation.Play(hopAnim);
        }
        else
        {
            animation.Play(idleAnim);
        }
    }


}
