/*
 * Drives an on-screen joystick from touch input: a press on the joystick area starts tracking that
 * touch, and each physics step turns its offset from the stick's center into a direction vector
 * for gameplay. OnBtnPress records the touch and its position scaled by GlobalInf.ratioReltoUI,
 * updateTouchStick moves the knob and computes joystickend, setjoystick smooths it into
 * joystickAxis, and FixedUpdate copies the pressed flag, joystickend and dir to GameLogicControl.
 * Releasing the touch fades the stick and recenters it on defaultCenter.
 */
using DG.Tweening;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class JoystickNew : MonoBehaviour
{
	/// <summary>
	/// Static, so every instance shares the smoothed axis.
	/// </summary>
	public static Vector2 joystickAxis = Vector2.zero;

	public static Vector2 gravityAxis = Vector2.zero;

	public static Vector2 joystickend = Vector2.zero;

	public AnimationCurve gravityCurve;

	public Vector2 gravityend = Vector2.zero;

	public UIEventListener joyStickAreaBtn;

	public UIWidget insideCircle;

	public UIWidget outsideCircle;

	public UIWidget allstick;

	public float joyStickLeftBorder;

	public float joyStickBottomBorder;

	public Vector2 defaultCenter;

	public Vector2 center;

	private float gravityOffsetX = 0.6f;

	public Vector2 globalCenter = new Vector2(0f, 0f);

	public float radius = 100f;

	public float sqrRadius;

	private Vector2 offset = new Vector2(100f, 100f);

	public Vector2 dir;

	public float stickRotation;

	private UICamera.MouseOrTouch currentTouch;

	private Vector2 touchLocalPos;

	private float x_offset;

	private float y_offset;

	private GameObject player;

	private GameObject mainCamera;

	public bool isPressed;

	private bool isOut;

	private float xvale;

	private float yvale;

	private void Awake()
	{
	}

	private void Start()
	{
		player = AssembleCenter.player;
		mainCamera = GameObject.Find("Main Camera");
		// With the default radius of 100 this gives 2500.
		sqrRadius = radius * radius / 4f;
		joyStickAreaBtn.onPress += OnBtnPress;
		defaultCenter = new Vector2(100f, 100f);
		Debug.Log("defaultCenter: " + defaultCenter);
		allstick.alpha = 0.3f;
	}

	public void OnBtnPress(GameObject obj, bool isPress)
	{
		if (!isPressed && isPress)
		{
			allstick.alpha = 1f;
		}
		isPressed = isPress;
		if (isPress)
		{
			currentTouch = UICamera.currentTouch;
			// Touch coordinates are divided by the UI ratio so dir is measured in the same units
			// as globalCenter.
			touchLocalPos = new Vector2(currentTouch.pos.x / GlobalInf.ratioReltoUI, currentTouch.pos.y / GlobalInf.ratioReltoUI);
			dir = touchLocalPos - globalCenter;
		}
		else
		{
			allstick.alpha = 0.3f;
			currentTouch = null;
			SetCenter(defaultCenter);
			joystickAxis = Vector2.zero;
			joystickend = Vector2.zero;
		}
	}

	private void FixedUpdate()
	{
		updateTouchStick();
		GameLogicControl.getInstance().isJoyStickPressed = isPressed;
		GameLogicControl.getInstance().joystickend = joystickend;
		GameLogicControl.getInstance().joyStickDir = dir;
	}

	public void updateTouchStick()
	{
		if (isPressed)
		{
			touchLocalPos = new Vector2(currentTouch.pos.x / GlobalInf.ratioReltoUI, currentTouch.pos.y / GlobalInf.ratioReltoUI);
			dir = touchLocalPos - globalCenter;
			// 3600 is 60 squared, so 60 is the knob's travel limit: dir (120, 0) clamps to
			// joystickend (1, 0), while dir (30, 0) gives (0.5, 0), keeping each component within
			// -1..1.
			if (dir.sqrMagnitude > 3600f)
			{
				joystickend = dir.normalized;
				SetInsideCircle(globalCenter + joystickend * 60f - offset);
			}
			else
			{
				SetInsideCircle(touchLocalPos - offset);
				joystickend = dir / 60f;
			}
			setjoystick();
			isOut = false;
		}
		else if (!isOut)
		{
			isOut = true;
			allstick.alpha = 0.3f;
			currentTouch = null;
			SetCenter(defaultCenter);
			joystickAxis = Vector2.zero;
			joystickend = Vector2.zero;
		}
	}

	public void setjoystick()
	{
		xvale = joystickend.x;
		yvale = joystickend.y;
		joystickend = new Vector2(xvale, yvale);
		// Inside FixedUpdate deltaTime is the fixed step, so at 0.02 the axis closes 20% of the
		// gap to joystickend each step.
		joystickAxis = Vector2.Lerp(joystickAxis, joystickend, Time.deltaTime * 10f);
	}

	private void OnEnable()
	{
		isPressed = false;
		SetCenter(defaultCenter);
	}

	public void SetInsideCircle(Vector2 pos)
	{
		insideCircle.transform.localPosition = pos;
	}

	public void SetOutsideCircle(Vector2 pos)
	{
		outsideCircle.transform.localPosition = pos;
	}

	public void SetCenter(Vector2 pos)
	{
		center = pos;
		insideCircle.transform.localPosition = Vector2.zero;
		// dir is measured from globalCenter, so it follows whatever center is set here.
		globalCenter = new Vector2(center.x + x_offset, center.y + y_offset);
	}

	private bool checkDownRay()
	{
		float rayLength = 2f;
		Vector3 direction = Vector3.down * rayLength;
		Vector3 position = player.transform.position;
		position.y += 0.1f;
		Ray ray = new Ray(position, direction);
		Debug.DrawLine(ray.origin, ray.origin + direction, Color.blue);
		// Casts 2 units straight down from just above the player's position and reports whether
		// anything was hit.
		return Physics.Raycast(ray, rayLength);
	}
}
