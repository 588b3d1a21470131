/*
 * Switches off the main camera when enabled so this view takes over, and turns off its vignet and
 * bloom components each time; self keeps the latest instance.
 */
using UnityEngine;

public class WinCamera : MonoBehaviour {
    public static WinCamera self;
    public MonoBehaviour vignet;
    public MonoBehaviour bloom;

    void Awake()
    {
        self = this;
    }

    void OnEnable()
    {
        Camera.main.enabled = false;
        HandleCameraAction();
    }

    void OnDisable()
    {
    }

    private void HandleCameraAction()
    {
        vignet.enabled = false;
        bloom.enabled = false;
    }
}
