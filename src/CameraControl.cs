/*
 * Moves the camera in LateUpdate after a target transform, picking one follow rule per frame: a
 * non-player target, an eased return to the player, flight, airborne weightless bounce, or normal
 * play. targetPosition persists between frames as the focus point; the dead zone and vertical
 * limit shift it, and UpdataCamPos turns it into wantedPosition. OnGround and OnEntranceFinished
 * reset parts of it, and doFollow, death or mission completion stop all movement.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour {
    public static CameraControl self;
    public float CamDistance = -47f;

    /// <summary>
    /// Followed transform; whether it equals the player's transform selects the follow branch.
    /// </summary>
    Transform target;
    public Vector3 adjustments;
    public float maxMoveDistance;
    public float limitY;
    public float xDamping;
    public float yDamping;

    Vector3 curAdjust;
    Vector3 targetPosition;
    Vector3 wantedPosition;

    float yDis;
    float yMovement;

    [HideInNormalInspector]
    public bool doFollow;
    [HideInNormalInspector]
    public bool backToPlayer;

    public MonoBehaviour vignet;
    public MonoBehaviour bloom;

    Transform tr;

    public float fixInnerW;

    #region Star
    public GameObject Star;
    #endregion
	#region startgame
	void Awake () 
    {
        self = this;
        tr = transform;
        doFollow = true;
		
		// Unless the IsTestGame getter reports a test run, the player is initialised and the
		// object's active state is cycled off and on.
		if(self != null && IsTestGame)
        {
		}
		else
        {
            InitPlayer.initPlayer();
            transform.gameObject.SetActive(false);
            transform.gameObject.SetActive(true);
        }
	}

    void OnDestroy()
    {
    }

    public Transform Target {
        get { return target; }
    }

    public void SetTarget(GameObject obj)
    {
        target = obj.transform;
        targetPosition = target.position;
        tr.position = target.position + adjustments;
    }
    #endregion
    public void Update()
    {
    }
    void LateUpdate()
    {
        UpdateCameraPosition();
    }

    private void UpdateCameraPosition()
    {
        if (target == null || GameState.state == eGameState.dead || GameState.state == eGameState.mission_complete || !doFollow)
            return;
        if (target != PlayerControl.self.transform)
        {
            targetPosition = target.position;
            yDis = target.position.y - tr.position.y;
            // Keeps the vertical gap at most limitY: a gap of 5 with limitY 2 gives yMovement 3,
            // moving focus and camera up 3; a gap of -5 gives -3.
            if (Mathf.Abs(yDis) > limitY)
            {
                yMovement = yDis - Mathf.Sign(yDis) * limitY;
                targetPosition.y += yMovement;
                tr.position += Vector3.up * yMovement;
            }
            UpdataCamPos();
            tr.position = wantedPosition;

        }
        else if (backToPlayer)
        {
            targetPosition = target.position;
            UpdataCamPos();
            // Returns at maxMoveDistance units per second; the flag clears only on exact arrival.
            tr.position = Vector3.MoveTowards(tr.position, wantedPosition, maxMoveDistance * Time.deltaTime);
            if (tr.position == wantedPosition)
            {
                backToPlayer = false;
                // The running panel is shown only when no boss dialogue panel is active.
                if (BossTalkPanel.Instance != null && BossTalkPanel.Instance.gameObject.activeSelf)
                {
                    ZPStudio.Log.Info("boss talk exist");
                }
                else
                    UIManager.instance.ShowPanel("game_running", 0, true);
            }
        }
        else if(PlayerControl.self.flight.flightEnable)
        {
            UpdateFlightPosition();
        }
        else if(PlayerControl.self.isWeightlessnessBounce && !PlayerControl.self.isGrounded)
        {
            UpdateWeightlessnessBouncePos();
        }
        else
        {
            UpdatePosition();
        }
    }

    private void UpdatePosition()
    {
        //hor
        if(target.position.x < (targetPosition.x - fixInnerW))
        {
            // Dead zone: with fixInnerW 1 and focus x 10, a target at 8.5 moves the focus to 9.5,
            // while targets from 9 to 11 leave it unchanged.
            targetPosition.x = target.position.x + fixInnerW;
        }
        else if(target.position.x > (targetPosition.x + fixInnerW))
        {
            targetPosition.x = target.position.x - fixInnerW;
        }
        //ver
        yDis = target.position.y - tr.position.y;
        if (Mathf.Abs(yDis) > limitY)
        {
            yMovement = yDis - Mathf.Sign(yDis) * limitY;
            targetPosition.y += yMovement;
            tr.position += Vector3.up * yMovement;
        }

        UpdataCamPos();
        tr.position = wantedPosition;
    }

    public void UpdateWeightlessnessBouncePos()
    {
        //hor
        if(target.position.x < (targetPosition.x - fixInnerW))
        {
            targetPosition.x = target.position.x + fixInnerW;
        }
        else if(target.position.x > (targetPosition.x + fixInnerW))
        {
            targetPosition.x = target.position.x - fixInnerW;
        }
        //ver
        targetPosition.y = target.position.y;
        // Vertical focus tracks the target exactly here, with no limitY clamp or damping.
        wantedPosition = targetPosition + adjustments;
        tr.position = wantedPosition;
    }

    private void UpdateFlightPosition()
    {
        // Flight ignores the dead zone and limit, easing all three axes toward the target by
        // xDamping times frame time.
        wantedPosition = Vector3.Lerp(tr.position, target.position + adjustments, xDamping * Time.deltaTime);
        tr.position = wantedPosition;
    }

    void UpdataCamPos()
    {
        curAdjust = Vector3.Lerp(curAdjust, adjustments, xDamping * Time.deltaTime);
        // Eases from the current position toward focus plus offset; the next line then replaces x,
        // so horizontal motion follows the dead-zoned focus plus curAdjust directly.
        wantedPosition = Vector3.Lerp(tr.position, targetPosition + adjustments, xDamping * Time.deltaTime);
        wantedPosition.x = targetPosition.x + curAdjust.x;
    }

    public void OnGround(float _yAxis)
    {
        targetPosition.y = _yAxis;
    }

    public void OnEntranceFinished()
    {
        // Resumes following from wherever the camera stands, with the focus z reset to zero.
        targetPosition = tr.position;
        targetPosition.z = 0;
        doFollow = true;
    }

    void OnEnable()
    {
        HandleCameraAction();
    }
    void OnDisable()
    {
    }

    private void HandleCameraAction()
    {
        // Runs on every enable, so both effects are off whenever this camera becomes active.
        vignet.enabled = false;
        bloom.enabled = false;
    }

    public void ChangeTarget(GameObject go)
    {
        // Swaps only the transform; targetPosition keeps its old value until a follow branch
        // updates it.
        target = go.transform;
    }



    bool isTestGame = false;

    public bool IsTestGame
    {
        get
        {
            if (ConfigManager.Instance == null)
            {

                // Reading this property creates a ConfigManager object when none exists and marks
                // the run as a test game.
                new GameObject("ConfigManager").AddComponent<ConfigManager>();
                isTestGame = true;
            }
            return isTestGame;
        }
    }
}
