// Stand-in for EasyTouch's EasyJoystick (the game's copy, with a static self): nothing is drawn; the stick is where JoystickTouch is set, and each update raises the static move events.
using UnityEngine;

public class MovingJoystick
{
	public string joystickName;
	public Vector2 joystickAxis;
}

public class EasyJoystick : MonoBehaviour
{
	public delegate void JoystickMoveStartHandler(MovingJoystick move);
	public delegate void JoystickMoveHandler(MovingJoystick move);
	public delegate void JoystickMoveEndHandler(MovingJoystick move);

	public static event JoystickMoveStartHandler On_JoystickMoveStart;
	public static event JoystickMoveHandler On_JoystickMove;
	public static event JoystickMoveEndHandler On_JoystickMoveEnd;

	public static EasyJoystick self;

	public Texture areaTexture;
	public bool useFixedUpdate;
	[SerializeField] bool restrictArea;
	[SerializeField] float zoneRadius = 100f;
	[SerializeField] Vector2 joystickCenter;
	Vector2 joystickTouch;
	Vector2 joystickAxis;

	public bool RestrictArea { set { restrictArea = value; } }
	public float ZoneRadius { get { return zoneRadius; } }

	// The stick's offset from its centre, in the units of ZoneRadius (what a touch on the pad sets).
	public Vector2 JoystickTouch
	{
		set
		{
			float m = Mathf.Sqrt(value.x * value.x + value.y * value.y);
			joystickTouch = m > zoneRadius ? value / (m / zoneRadius) : value;
		}
	}

	void Awake() { self = this; }

	public Vector2 getJoystickCenter() { return joystickCenter; }

	public void ResetJoyStick()
	{
		joystickTouch = Vector2.zero;
		joystickAxis = Vector2.zero;
	}

	void Update() { if (!useFixedUpdate) UpdateJoystick(); }

	void FixedUpdate() { if (useFixedUpdate) UpdateJoystick(); }

	void UpdateJoystick()
	{
		Vector2 last = joystickAxis;
		joystickAxis = zoneRadius > 0f ? joystickTouch / zoneRadius : Vector2.zero;
		bool moving = joystickAxis.x != 0f || joystickAxis.y != 0f;
		bool wasMoving = last.x != 0f || last.y != 0f;
		if (moving && !wasMoving && On_JoystickMoveStart != null) On_JoystickMoveStart(Move());
		if (moving && On_JoystickMove != null) On_JoystickMove(Move());
		if (!moving && wasMoving && On_JoystickMoveEnd != null) On_JoystickMoveEnd(Move());
	}

	MovingJoystick Move() { return new MovingJoystick { joystickName = gameObject.name, joystickAxis = joystickAxis }; }
}
