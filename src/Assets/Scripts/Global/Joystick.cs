/*
 * Drives an on-screen joystick. A press on joyStickAreaBtn records the touch, and each FixedUpdate
 * re-reads the touch position in UI units and measures it from the stick center. It clamps that
 * offset to the outer circle's radius, moves the knob, and produces joystickend inside the unit
 * circle. Pressed state, joystickend and raw direction are copied to GameLogicControl every
 * physics step, while joystickAxis eases toward joystickend. Release puts the stick back at
 * defaultCenter and zeroes the outputs. carMove turns the direction into movement and turning of
 * the player's rigidbody relative to the camera.
 */
using UnityEngine;
using DG.Tweening;

public class Joystick : MonoBehaviour
{

	public AnimationCurve gravityCurve;
    public UIEventListener joyStickAreaBtn;
    
    public UISprite insideCircle;
    public UIWidget outsideCircle;
    public UIWidget allstick;

    public float joyStickLeftBorder;
    public float joyStickBottomBorder;

	private GameObject player;
	private GameObject mainCamera;
    
    public Vector2 defaultCenter;
    public Vector2 center;
    Vector2 globalCenter;


    /// <summary>
    /// Both values come from half the outer circle's width in Start; the squared form lets the
    /// range test skip a square root.
    /// </summary>
    public float sqrRadius;
    public float radius;


    public bool isPressed = false;
    bool isOut = false;

    public Vector2 dir;
    public float stickRotation;

    public Vector2 gravityend = Vector2.zero;
    float gravityOffsetX = 0.6f;   //按照 160：80 得到

    UICamera.MouseOrTouch currentTouch = null;

    Vector2 touchLocalPos;
    public static Vector2 joystickAxis = Vector2.zero;
    public static Vector2 gravityAxis = Vector2.zero;
	float xvale = 0;
	float yvale = 0;
	public static Vector2 joystickend = Vector2.zero;
	/// <summary>
	/// globalCenter is center plus (50,50), and knob positions subtract offset (50,50), converting
	/// between the touch frame and the knob's local frame.
	/// </summary>
	float x_offset = 50;
	float y_offset = 50;
	private Vector2 offset = new UnityEngine.Vector2(50, 50);

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        player = AssembleCenter.player;
		
		Debug.Log("player_______________________________"+ player);
		this.mainCamera = GameObject.Find("Main Camera");
		// For example, an outer circle 160 wide gives radius 80 and sqrRadius 6400.
		radius = outsideCircle.width / 2;
		//平方
		sqrRadius = outsideCircle.width * outsideCircle.width /4;

            joyStickAreaBtn.onPress += OnBtnPress;
		// Setting the collider's center to half its size puts the box's lower-left corner at the
		// object's origin; that center becomes the resting stick position.
		UnityEngine.BoxCollider collider=this.gameObject.GetComponent<BoxCollider>();
            collider.center = new Vector3(collider.size.x / 2, collider.size.y / 2, 0f);
            defaultCenter = new Vector2(collider.center.x,collider.center.y);
        print("defaultCenter: " + defaultCenter);
        allstick.alpha = 0.3f;
    }

    public void OnBtnPress(GameObject obj, bool isPress)
    {

        // Full opacity is applied only on the change from released to pressed.
        if (!isPressed)
        {
            if (isPress)
            {
                allstick.alpha = 1;
            }
        }

        isPressed = isPress;

        if (isPress)
        {
			//可以获得sharedColliders或者本对象内的touch
			this.currentTouch = UICamera.currentTouch;

            // Dividing touch pixels by ratioReltoUI puts them in UI units, the same scale as
            // globalCenter.
            touchLocalPos = new Vector2(currentTouch.pos.x / GlobalInf.ratioReltoUI, currentTouch.pos.y / GlobalInf.ratioReltoUI);
            dir = touchLocalPos - globalCenter;

        }
        else
        {
            // Release resets the stick at once; updateTouchStick then finds isPressed false, and
            // its isOut flag stops the same reset from repeating every step.
            allstick.alpha = 0.3f;
            currentTouch = null;
            SetCenter(defaultCenter);
            joystickAxis = Vector2.zero;
            joystickend = Vector2.zero;

        }
    }

    void FixedUpdate()
    {
		
		updateTouchStick();

        GameLogicControl.getInstance().isJoyStickPressed = isPressed;

        GameLogicControl.getInstance().joystickend = joystickend;

        GameLogicControl.getInstance().joyStickDir = this.dir;

    }

    public void updateTouchStick()
    {
        if (isPressed)
        {
			touchLocalPos = new Vector2(currentTouch.pos.x / GlobalInf.ratioReltoUI, currentTouch.pos.y / GlobalInf.ratioReltoUI);

            dir = touchLocalPos - globalCenter;
            // Outside the circle, the direction is normalized and the knob pinned to the rim.
            // Inside, joystickend is dir/radius; for example, with radius 80, a touch 40 right and
            // 30 up gives (0.5, 0.375).
            if (dir.sqrMagnitude > sqrRadius)
            {
                joystickend = dir.normalized;
                SetInsideCircle(globalCenter + joystickend * radius  - offset);
            }
            else
            {
                SetInsideCircle(touchLocalPos - offset);
                joystickend = dir/radius ;
            }

				setjoystick();

            isOut = false;
        }
        else
        {
            if (!isOut)
            {
                isOut = true;
                allstick.alpha = 0.3f;
                currentTouch = null;
                SetCenter(defaultCenter);
                joystickAxis = Vector2.zero;
                joystickend = Vector2.zero;
            }
        }
    }

    public void carMove()
    {
        // stickRotation is the stick angle in degrees clockwise from up: the arccosine of
        // normalized y, mirrored to 360 minus it when x is negative. For example, dir (-1,0) gives
        // 270.
        if (dir.x >= 0)
        {
            stickRotation = Mathf.Acos(dir.normalized.y) * 180 / Mathf.PI;
        }
        else
        {
            stickRotation = 360 - Mathf.Acos(dir.normalized.y) * 180 / Mathf.PI;
        }

        // The turn is the stick angle minus player yaw plus camera yaw, wrapped toward [-180,180].
        // For example, stick 270, player 10 and camera 0 give 260, which wraps to -100.
        float axisRotation = (stickRotation - player.transform.eulerAngles.y);

        float cameraDegree = Camera.main.transform.localEulerAngles.y;

        axisRotation = axisRotation + cameraDegree;

        if (axisRotation > 180)
        {
            axisRotation -= 360;
        }
        if (axisRotation < -180)
        {
            axisRotation += 360;
        }

        if (isPressed)
        {


            Vector3 fdirection = player.transform.forward;
            fdirection.y = 0;
            MyGlobal.forwardForce = fdirection * 50 * player.rigidbody.mass;


			
			Debug.Log("joystickend：" +joystickend);

            // Speed grows with deflection up to 15 at the rim. The whole velocity is replaced,
            // including the vertical part, because fdirection has y set to 0.
            float r = 15f * joystickend.magnitude;

		player.rigidbody.velocity=fdirection*r;

			float sd = Vector3.Dot(player.rigidbody.velocity, player.transform.forward);

				Debug.Log("战车运动方向速度：" +sd);


			// Yaw rate is axisRotation / 50 * 3; for example, -100 gives -6 radians per second
			// about Y.
			float a = axisRotation / 50;



			player.rigidbody.angularVelocity = new Vector3(0, a * 3, 0);  

        }
        else
        {
			// When released, only horizontal velocity is zeroed; vertical velocity is kept.
			if (player.rigidbody != null)
			{
				player.rigidbody.velocity = new Vector3(0, player.rigidbody.velocity.y, 0);
			}
        }
    }
	public void setjoystick(){
		
		xvale=joystickend.x;
		yvale=joystickend.y;
		joystickend=new Vector2(xvale,yvale);
		
			// Moves joystickAxis a fraction Time.deltaTime * 10 of the way toward joystickend;
			// when called from FixedUpdate with a 0.02 s step, that is 20% per call.
			joystickAxis = Vector2.Lerp(joystickAxis, joystickend, Time.deltaTime * 10);
	}

    void OnEnable()
    {
        isPressed = false;
        SetCenter(defaultCenter);
    }

    // inside 是基于outside的局部坐标
    public void SetInsideCircle(Vector2 pos)
    {
        insideCircle.transform.localPosition = new Vector3(pos.x, pos.y, 0);
    }

    public void SetOutsideCircle(Vector2 pos)
    {
        outsideCircle.transform.localPosition = new Vector3(pos.x, pos.y, 0);
    }

    public void SetCenter(Vector2 pos)
    {
        center = pos;
        outsideCircle.transform.localPosition = new Vector3(center.x, center.y, 0);
        insideCircle.transform.localPosition = new Vector3(center.x, center.y, 0);
        // Both circles return to the center; globalCenter adds the (50,50) offset that knob
        // placement removes again.
        globalCenter = new Vector2(center.x + x_offset,center.y + y_offset);
    }

    private bool checkDownRay()
    {
        float height = 2.0f;

       Vector3 downdir = Vector3.down * height;

        Vector3 temP = player.transform.position;
        temP.y += 0.1f;
        // Casts 2 units straight down from 0.1 above the player's position, so it returns true for
        // ground up to 1.9 units below the pivot.
        Ray Downray = new Ray(temP, downdir);

        Debug.DrawLine(Downray.origin, Downray.origin + downdir, Color.blue);

        return Physics.Raycast(Downray, height);
        
    }
}
