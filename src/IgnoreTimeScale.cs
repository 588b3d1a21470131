/*
 * Keeps legacy Animation, Animator and particle components on its object moving while
 * Time.timeScale is 0, stepping each of them by measured real time every frame.
 */
using UnityEngine;

//游戏内保证计数器运转，粒子，动画
public class IgnoreTimeScale : MonoBehaviour
{

    void Start()
    {
        _animation = GetComponent<Animation>();
        _animator = GetComponent<Animator>();
        _emitter = GetComponent<ParticleEmitter>();
        _particle = GetComponent<ParticleSystem>();

        curTime = 0;
        deltaTime = 0;
        lastFrameTime = Time.realtimeSinceStartup;

        progressTime = 0;
    }

    void Update()
    {
        curTime = Time.realtimeSinceStartup;
        deltaTime = curTime - lastFrameTime;
        lastFrameTime = curTime;

        // The real-time bookkeeping runs even when unpaused, so the first paused frame advances by
        // one frame's delta rather than the whole unpaused span.
        if (Time.deltaTime > 0) return;

        if (_animation != null)
        {
            string aniClipName = GetCurrentPlayingAnimationClip();

            if (_animation[aniClipName] != null)
            {
                AnimationState a = _animation[aniClipName];
                progressTime += deltaTime;
                // progressTime accumulates real seconds across paused frames. For example, 0.5 s
                // into a 2 s clip gives normalizedTime 0.25, and Sample applies that pose.
                a.normalizedTime = progressTime / a.length;
                GetComponent<Animation>().Sample();
            }
        }

        if (_animator != null)
        {
            _animator.Update(deltaTime);
        }

        if (_emitter != null)
        {
            _emitter.Simulate(deltaTime);
        }

        if (_particle != null)
        {
            // The arguments are withChildren true and restart false, so the system continues from
            // its current state.
            _particle.Simulate(deltaTime, true, false);
        }
    }

    private string GetCurrentPlayingAnimationClip()
    {
        if (_animation == null) return string.Empty;

        foreach (AnimationState state in _animation)
        {
            if (_animation.IsPlaying(state.name))
            {
                return state.name;
            }
        }

        return string.Empty;
    }

    private Animation _animation;
    private Animator _animator;
    private ParticleEmitter _emitter;
    private ParticleSystem _particle;

    //当前帧开始计数
    private float curTime;
    //间隔时间
    private float deltaTime;
    //进度计时
    private float progressTime;
    //上一帧开始计数
    private float lastFrameTime;
}
