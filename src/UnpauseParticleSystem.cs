/*
 * Keeps a particle system animating while Time.timeScale is zero by advancing it manually by the
 * unscaled time between frames.
 */
using UnityEngine;
[RequireComponent(typeof(ParticleSystem))]
public class UnpauseParticleSystem : MonoBehaviour {
    private float _timeAtLastFrame;
    private ParticleSystem _particleSystem;

    private float _deltaTime;

    public void Awake() {
        _timeAtLastFrame = Time.realtimeSinceStartup;
        _particleSystem = gameObject.GetComponent<ParticleSystem>();
    }

    public void Update() {
        // Timed every frame, even unpaused, so a paused step spans only one frame.
        _deltaTime = Time.realtimeSinceStartup - _timeAtLastFrame;
        _timeAtLastFrame = Time.realtimeSinceStartup;

        if (Time.timeScale == 0) {//游戏逻辑层暂停
            _particleSystem.Simulate(_deltaTime, false, false);
            _particleSystem.Play();
        }
    }
}
