/*
 * Turns EasyJoystick drags and the on-screen left/right buttons into a horizontal speed on
 * PlayerControl.self, and eases that speed toward zero in FixedUpdate when no input is held. Awake
 * stores the static self and subscribes to the joystick's static events. The move-start event sets
 * isInMove, which both the drag handler and OnControlBtnClick require. The two input paths and
 * FixedUpdate share one gate of player and game states that forces speed to 0, while an active
 * GuideJumpHit supplies the speed instead. Input given while the walking hint is shown can dismiss
 * it and leave the current guide.
 */
using UnityEngine;
using ZPStudio;

public class MoveController : MonoBehaviour
{
	public bool isInMove;
	public Texture RightTexture;
	public Texture LeftTexture;
	public Texture OrigenTexture;
	public GameObject joyStick;
	private EasyJoystick ej;
	private bool isGuideOver = false;
	public PlayerMoveControl playerMoveControl;
	/// <summary>
	/// Static instance set in Awake; GuideControl reaches showGuideWalk through it, so only the
	/// last-awakened controller is addressed.
	/// </summary>
	public static MoveController self = null;
	
	private bool isRight = false;
	private bool isLeft = false;
	
	public float delaydis = 0.03f;

	private void Awake()
	{
		self = this;
		// These events are static and fire for every EasyJoystick, so each handler first checks
		// the joystick name "JoyStick".
		EasyJoystick.On_JoystickMoveStart += OnJoystickMoveStart;
		EasyJoystick.On_JoystickMove += OnJoystickMove;
		EasyJoystick.On_JoystickMoveEnd += OnJoystickMoveEnd;

		// ej must exist before OnEnable, which reads ej.RestrictArea straight away; Unity calls
		// Awake first on the same object.
		ej = joyStick.GetComponent<EasyJoystick>();
	}

	/// <summary>
	/// Places the walking hint beside the joystick. It returns early until PlayPanel is active,
	/// then runs its body only once, because isGuideOver latches true.
	/// </summary>
	public void showGuideWalk()
	{
		if (null == PlayPanel.self || !PlayPanel.self.gameObject.activeSelf || isGuideOver)
		{
			return;
		}
		isGuideOver = true;
		// The direction art is cleared so it does not cover the hint; Update keeps it null while
		// the hint is visible.
		ej.areaTexture = null;
		GameObject obj = DemoPanel.self.guideObj;
		UIRoot uiRoot = NGUITools.FindInParents<UIRoot>(obj);
		// Half the screen width in UI units, since the UIRoot maps activeHeight units onto
		// Screen.height pixels: a 1280x720 screen with activeHeight 640 gives 0.5*1280*640/720 ≈
		// 568.9.
		float originScreenWidth = 0.5f*Screen.width * uiRoot.activeHeight / Screen.height;
		Vector2 centerPos = EasyJoystick.self.getJoystickCenter();
		float rightPos = EasyJoystick.self.ZoneRadius/2f;
		// Ratio of the full UI width to 640; continuing the example, 2*568.9/640 ≈ 1.78, which
		// also becomes the hint's scale.
		float scale = 2 * originScreenWidth / 640f;
		// Moves from the UI's centred origin by subtracting half the width, then adds the scaled
		// half zone radius and the joystick centre; the y line subtracts half activeHeight and
		// also subtracts centerPos.y.
		float xPos = rightPos * scale - originScreenWidth + centerPos.x;
		float yPos = rightPos * scale - uiRoot.activeHeight/2 - centerPos.y;
		obj.SetActive(true);
		obj.transform.localScale = new Vector3(scale,scale,1);
		obj.transform.localPosition = new Vector3(xPos,yPos,0);
		EasyJoystick.self.useFixedUpdate = false;
	}

	void OnEnable()
	{
		ej.RestrictArea = true;
		// 测试关卡，直接开启操作。不显示摇杆提示。
		if( CameraControl.self != null && CameraControl.self.IsTestGame )
		{
			return ;
		}
		LevelData config = ConfigManager.Instance.GetLevelConfig(TmpRecordMgr.Instance.CurrentMission);
		
		// Only these two scene names show the walking hint.
		if (config.scname == "test01" || config.scname == "guanka01")
		{
			// Repeated because PlayPanel may not be active yet when this object is enabled.
			InvokeRepeating("showGuideWalk",0,0);
		}

	}

	void OnDisable()
	{
		if (null != ej)
		{
			// Skipped when Awake found no EasyJoystick on joyStick.
			ej.ResetJoyStick();
		}

	}

	void OnDestroy()
	{
		EasyJoystick.On_JoystickMoveStart -= OnJoystickMoveStart;
		EasyJoystick.On_JoystickMove -= OnJoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= OnJoystickMoveEnd;
	}

	private void OnjoystickTouchStart(MovingJoystick move)
	{
		if (PlayPanel.self != null)
		{
			PlayPanel.self.ShowUIJoyStick(false);
		}
	}

	private void OnjoystickTouchEnd(MovingJoystick move)
	{
		if (PlayPanel.self != null)
		{
			PlayPanel.self.ShowUIJoyStick(true);
		}
	}

	private void OnJoystickMoveStart(MovingJoystick move)
	{
		if (move.joystickName != "JoyStick") return;
		isInMove = true;
		if (PlayPanel.self != null)
		{
			PlayPanel.self.ShowUIJoyStick(false);
		}
	}

	private void OnJoystickMoveEnd(MovingJoystick move)
	{
		if (move.joystickName != "JoyStick") return;
		isInMove = false;
		// Release restores the neutral art that the drag handler swapped for a direction texture.
		ej.areaTexture = OrigenTexture;
		if (PlayPanel.self != null)
		{
			PlayPanel.self.ShowUIJoyStick(true);
		}
	}

	private void OnJoystickMove(MovingJoystick move)
	{
		if (move.joystickName!="JoyStick"||!isInMove||PlayerControl.self.slideStopTime!=0){
			return;
		}
		// A drag is ignored only when all four bounce flags hold, that is, during a fixed
		// weightless bounce in the air.
		if (PlayerControl.self.isBounce &&!PlayerControl.self.isGrounded&& PlayerControl.self.isBounceFixed 
		    && PlayerControl.self.isWeightlessnessBounce) {
			return;
		}

		//引导走路过程中，方向错误，判定为直接跳过引导
		if (null!=DemoPanel.self&&null!=DemoPanel.self.guideObj && DemoPanel.self.guideObj.activeSelf)
		{
			bool isGuideEnded = false;
			if(Boss01.self!=null)
			{
				// The product is negative when the push points away from Boss01: boss x 10, player
				// x 4, axis x -0.5 gives 6*-0.5 = -3, so the hint and the boss guide both end and
				// time resumes.
				if ((Boss01.self.transform.position.x-PlayerControl.self.transform.position.x)*move.joystickAxis.x<0)
				{
					DemoPanel.self.guideObj.SetActive(false);
					Time.timeScale = 1;
					GuideControl.Leave();
					EasyJoystick.self.useFixedUpdate = false;
					Boss01.self.EndGuide();
					isGuideEnded = true;
				}
			}
			// Otherwise only a rightward push dismisses the hint, and Boss01.EndGuide is not
			// called.
			if (!isGuideEnded && null!=DemoPanel.self.guideObj && DemoPanel.self.guideObj.activeSelf && move.joystickAxis.x>0)
			{
				DemoPanel.self.guideObj.SetActive(false);
				Time.timeScale = 1;
				GuideControl.Leave();
				EasyJoystick.self.useFixedUpdate = false;
			}
		}
		// The guide speed is set but execution continues, so a non-zero axis below replaces it
		// with ±1.
		if (null != GuideJumpHit.self)
		{
			PlayerControl.self.speed = GuideJumpHit.self.getSpeed();

		}else if (!PlayerControl.self.isHurtOver || PlayerControl.self.isXiongdaDead || GameState.state != eGameState.running
           || PlayerControl.self.isHurtBounce|| DemoPanel.isInDemo() || PlayerControl.self.isInThrowAnim())
		{
			PlayerControl.self.speed = 0;
			return;
		}
		
		float joystickAxisX = move.joystickAxis.x;
		// Only the sign is used: an axis of 0.2 gives full speed 1. An axis of exactly 0 leaves
		// the speed as it was.
		if (joystickAxisX > 0)
		{
			PlayerControl.self.speed = 1f;
		}
		else if (joystickAxisX < 0)
		{
			PlayerControl.self.speed = -1f;
		}
		if (joystickAxisX != 0)
		{
			ej.areaTexture = joystickAxisX > 0 ? RightTexture : LeftTexture;
		}
	}
	
	
	public void OnPlayerControl (PlayerMoveControl ctrl)
	{
		
	}

	/// <summary>
	/// Button counterpart of OnJoystickMove, with isRight standing for the axis sign (+1 right, -1
	/// left); it still returns unless isInMove is true.
	/// </summary>
	public void OnControlBtnClick (bool isRight)
	{
		if (!isInMove||PlayerControl.self.slideStopTime!=0){
			return ;
		}
		if (PlayerControl.self.isBounce && !PlayerControl.self.isGrounded&&PlayerControl.self.isBounceFixed 
		    && PlayerControl.self.isWeightlessnessBounce) {
			return;
		}
		//引导走路过程中，方向错误，判定为直接跳过引导
		if (null!=DemoPanel.self&&null!=DemoPanel.self.guideObj && DemoPanel.self.guideObj.activeSelf)
		{
			bool isGuideEnded = false;
			if(Boss01.self!=null)
			{
				if ((Boss01.self.transform.position.x-PlayerControl.self.transform.position.x)*(isRight?1:-1)<0)
				{
					DemoPanel.self.guideObj.SetActive(false);
					Time.timeScale = 1;
					GuideControl.Leave();
					EasyJoystick.self.useFixedUpdate = false;
					Boss01.self.EndGuide();
					isGuideEnded = true;
				}
			}
			if (!isGuideEnded && null!=DemoPanel.self.guideObj && DemoPanel.self.guideObj.activeSelf && isRight)
			{
				DemoPanel.self.guideObj.SetActive(false);
				Time.timeScale = 1;
				GuideControl.Leave();
				EasyJoystick.self.useFixedUpdate = false;
			}
		}
		if (null != GuideJumpHit.self)
		{
			PlayerControl.self.speed = GuideJumpHit.self.getSpeed();
		}
		else if (!PlayerControl.self.isHurtOver || PlayerControl.self.isXiongdaDead || GameState.state != eGameState.running
		         || PlayerControl.self.isHurtBounce || DemoPanel.isInDemo() || PlayerControl.self.isInThrowAnim())
		{
			PlayerControl.self.speed = 0;
			return;
		}

		if (isRight)
		{
			PlayerControl.self.speed = 1f;
		}
		else
		{
			PlayerControl.self.speed = -1f;
		}
	}

	/// <summary>
	/// Same conditions as the movement gate, without the slide-stop, bounce or GuideJumpHit checks.
	/// </summary>
	public bool IsPlayerCanMove()
	{
		if (!PlayerControl.self.isHurtOver || PlayerControl.self.isXiongdaDead || GameState.state != eGameState.running
		    || PlayerControl.self.isHurtBounce || DemoPanel.isInDemo() || PlayerControl.self.isInThrowAnim())
		{
			return false;
		}
		return true;
	}

	void Update()
	{
		// Reapplied every frame because the drag handlers keep assigning direction textures while
		// the hint is up.
		if (null != DemoPanel.self && null != DemoPanel.self.guideObj && DemoPanel.self.guideObj.activeSelf && null!=ej.areaTexture)
		{
			ej.areaTexture = null;
		}
	}

	/// <summary>
	/// Runs the gate every physics step, so the speed drops to 0 as soon as a blocking state
	/// starts, even without new input.
	/// </summary>
	void FixedUpdate()
	{
		if(PlayerControl.self.slideStopTime!=0){
			return;
		}
		if (null != GuideJumpHit.self)
		{
			PlayerControl.self.speed = GuideJumpHit.self.getSpeed();
		}else if (!PlayerControl.self.isHurtOver || PlayerControl.self.isXiongdaDead
		          || GameState.state != eGameState.running
		    || PlayerControl.self.isHurtBounce || DemoPanel.isInDemo() || PlayerControl.self.isInThrowAnim())
		{
			PlayerControl.self.speed = 0;
			return;
		}
		if (!isInMove)
		{
			if (PlayerControl.self.isGrounded)
			{
				// In FixedUpdate Time.deltaTime equals the fixed step; at 0.02 s each step moves
				// 0.2 toward 0, so speed 1 stops in 5 steps on the ground and in 10 steps in the
				// air at rate 5.
				PlayerControl.self.speed = Mathf.MoveTowards(PlayerControl.self.speed,0,10*Time.deltaTime);
			}
			else
			{
				PlayerControl.self.speed = Mathf.MoveTowards(PlayerControl.self.speed,0,5*Time.deltaTime);
			}
		}
	}
}
