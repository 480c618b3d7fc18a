/*
 * Drives the player's car from the joystick state held by GameLogicControl. Start attaches a
 * WheelControler to each wheel and sorts the wheels into front or back and left or right, then
 * gives the car a heavy Rigidbody and a convex body collider. Each physics step first raycasts for
 * ground and checks height bounds, then runs carMove. carMove is a small state machine that pushes
 * the car at its wheels, applies per-wheel rolling drag and side friction, and steers by setting
 * yaw speed toward the joystick direction relative to the camera. After that, unless the game is
 * paused, car components run their control() and every button's one-shot flag is cleared.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyCarControler : MonoBehaviour
{
    /// <summary>
    /// carState is static, so every instance and any other script share the same state.
    /// </summary>
    public static CarState carState;
    private CarRotateState carRotateState;
    private float accRate = 2;
    private float slowDownRate = 2;
    private float rotaTeaccRate = 2;
    private float rotateSlowDownRate = 2;
    private float accTime;
    private float slowDownTime;
    private float rotateAccTime;
    private float rotateSlowDownTime;

    private GameObject player;
    private GameObject body;
    private GameObject wheelsFL ;
    private GameObject wheelsFR;
    private GameObject wheelsBL;
    private GameObject wheelsBR;

    private float v_magnitude = 20;
    private float a_v_magnitude = 5;
    public static Vector3 initPos = new Vector3(0, 1, -10);
    /// <summary>
    /// delta keeps the last steering difference in degrees that carMove computed. It keeps its old
    /// value while the joystick is released.
    /// </summary>
    public static float delta = 0;

    /// <summary>
    /// Set to 1 for every body type ID other than 1, and to 0 for type 1.
    /// </summary>
    public int Forcelevel;
    public bool isTanSheQiWork;
    public enum CarState
    {
        stop, accelerate, slowDown, uniformMotion, rocket
    }
    public enum CarRotateState
    {
        stop, accelerate, slowDown, uniformMotion
    }
    public CarState getCarState()
    {
        return carState;
    }

    public void setCarState(CarState carState0)
    {
        carState = carState0;
    }
    void Start()
    {
        player = AssembleCenter.player;
        // The pose at start is the respawn pose that carMove restores when the car goes out of the
        // height bounds.
        bornPos = transform.position;
        bornEuler = transform.localEulerAngles;

        isTanSheQiWork = false;
        Vector3 forwardVec = Vector3.zero;
        // The first loop attaches WheelControler to every wheel, so the second loop can read it
        // with GetComponent.
        foreach (GameObject g in AssembleCenter.wheelsSelf)
        {
            g.AddComponent("WheelControler");

            Vector3 Apos = g.transform.parent.localPosition;
            Vector3 Bpos = g.transform.localPosition;
            float apos = Apos.z;
            float bpos = forwardVec.z;
        }
        foreach (GameObject g in AssembleCenter.wheelsSelf)
        {
            Debug.Log("g.name :" + g.name);
            WheelControler wheelControler = g.GetComponent<WheelControler>();
            // The wheel height comes from the name of the wheel's parent. A name that matches none
            // of these keeps the WheelControler default of 0.8.
            if (g.transform.parent.name == "lunTai_daLunTai_1")
            {
                wheelControler.steWheelHeight(0.8f);
            }
            if (g.transform.parent.name == "lunTai_xiaoLunTai_1")
            {
                wheelControler.steWheelHeight(0.5f);
            }
            if (g.transform.parent.name == "lunTai_lvDai_1")
            {
                wheelControler.steWheelHeight(0.8f);
            }
            Vector3 parentPos = g.transform.parent.localPosition;
            Vector3 wheelPos = g.transform.localPosition;
            // A parent with local z greater than 0 counts as front, and a wheel with local x of 0
            // or more counts as right. If two wheels fall in the same corner, the later one
            // replaces the earlier.
            if (parentPos.z > 0)//1st car:lunzi1 ,lunzi3
            {
                if (wheelPos.x >= 0)//right
                    wheelsFR = g;
                else
                    wheelsFL = g;
            }
            else
            {
                if (wheelPos.x >= 0)
                    wheelsBR = g;
                else
                    wheelsBL = g;
            }
        }

        player.AddComponent<Rigidbody>();
        player.active = true;
        player.tag = "Player";
        player.rigidbody.mass = 5000;
        player.rigidbody.interpolation = RigidbodyInterpolation.Extrapolate;
        player.rigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;

        // The body type ID comes from AssembleCenter.currentBluePrint.
        if (AssembleCenter.currentBluePrint.getBodyTypeID() != 1)
        {
            Forcelevel = 1;
        }
        else
        {
            Forcelevel = 0;
        }

        body = AssembleCenter.body;
        body.active = true;
        MeshCollider bodyCollider = body.AddComponent<MeshCollider>();
        bodyCollider.enabled = true;
        bodyCollider.convex = true;
        // Puts the center of mass at the car's local origin.
        setCenterOfMass(new Vector3(0, 0, 0));
        // Replaces the field's initial value of 20.
        v_magnitude = 15;
    }

    void FixedUpdate()
    {
        checkFloor();
        showCenterOfMass();
        // The game time and carMove both run before the pause check, so they keep advancing while
        // paused.
        GameLogicControl.getInstance().gameTime += Time.fixedDeltaTime;
        carMove(GameLogicControl.getInstance().isJoyStickPressed, GameLogicControl.getInstance().joystickend, GameLogicControl.getInstance().joyStickDir);
        // When paused, the early return also skips clearing the button flags, so one-shot presses
        // stay set until play resumes.
        if (BattleControlCenter.myGameState == BattleControlCenter.GameState.paused)
            return;
        for (int i = 0; i < AssembleCenter.holoNum; i++)
        {
            if (AssembleCenter.CarComponents[i] != null)
            {
                AssembleCenter.CarComponents[i].control();
            }
        }
        // The flags are cleared only after the component loop has read them.
        foreach (KeyValuePair<string, MybuttonControl> kv in GameLogicControl.getInstance().getbuttonDictionary())
        {
            kv.Value.setButtonPressedForOnce(false);
        }
    }

    void LateUpdate()
    {
        // While paused, the car is held still and moved to initPos on every frame.
        if (BattleControlCenter.myGameState == BattleControlCenter.GameState.paused)
        {
            this.rigidbody.angularVelocity = Vector3.zero;
            this.rigidbody.velocity = Vector3.zero;
            transform.position = initPos;
            return;
        }
    }

    public bool onFloor = false;
    public bool tooTigh = false;
    public bool tooLow = false;
    public Vector3 bornPos;
    public Vector3 bornEuler;
    void checkFloor()
    {
        // The ray starts 1 unit above the world position of the center of mass and runs 5 units
        // along the car's down axis. It hits only the "land" layer, so onFloor stays false when
        // the car is tilted too far or is over other geometry.
        Vector3 pos = this.player.gameObject.rigidbody.centerOfMass + player.transform.position;
        pos.y += 1;
        Debug.DrawLine(pos, pos + player.transform.up * -5, Color.yellow);
        Ray ray = new Ray(pos, -player.transform.up);
        onFloor = Physics.Raycast(ray, 5, 1 << LayerMask.NameToLayer("land"));
        // Heights above 20 or below -10 set the flags that make carMove respawn the car.
        if (transform.position.y > 20)
        {
            tooTigh = true;
        }
        else
        {
            tooTigh = false;
        }
        if (transform.position.y < -10)
        {
            tooLow = true;
        }
        else
        {
            tooLow = false;
        }
    }

    void showCenterOfMass()
    {
        Vector3 pos = this.player.gameObject.rigidbody.centerOfMass + player.transform.position;
        Debug.DrawLine(pos, pos + player.transform.up * 10, Color.blue);
        Debug.DrawLine(pos, pos + player.transform.right * 10, Color.blue);
        Debug.DrawLine(pos, pos + player.transform.forward * 10, Color.blue);
    }

    void setCenterOfMass(Vector3 p)
    {
        Debug.Log("原重心位置： woshiixtelor" + this.player.rigidbody.centerOfMass);
        this.player.rigidbody.centerOfMass = p;
        Debug.Log("重心位置： woshiixtelor" + this.player.rigidbody.centerOfMass);
    }

    public void carMove(bool isPressed, Vector2 joystickend, Vector2 dir)
    {
        // The respawn returns before any force is added. The flags are worked out again on the
        // next checkFloor.
        if (tooTigh || tooLow)
        {
            transform.position = bornPos;
            transform.localEulerAngles = bornEuler;
            rigidbody.velocity = Vector3.zero;
            rigidbody.angularVelocity = Vector3.zero;
            return;
        }
        // The forward vector is flattened but not normalized, so its length drops on slopes. For
        // example, with the car pitched 30 degrees the horizontal part is about 0.87 long.
        Vector3 forwardForce = player.transform.forward;
        forwardForce.y = 0;
        // While airborne there is no drive, no friction and no steering input.
        if (!onFloor)
        {
            return;
        }
        // In the rocket state carMove adds no forces at all.
        if (carState == CarState.rocket)
        {
            return;
        }
        if (isPressed)
        {
            // Pressing the stick from stop or slowDown restarts acceleration, and the same call
            // applies force at once.
            if (carState == CarState.stop || carState == CarState.slowDown)
            {
                carState = CarState.accelerate;
                accTime = 0;
            }
            if (carState == CarState.accelerate)
            {
                float forwardFactor = MyCarControler.delta;
                // Each push is 15 times the mass times the flattened forward vector. At most one
                // push goes on each side, at the front wheel if it exists and otherwise at the
                // back wheel. For example, with mass 5000 on level ground each push is 75000.
                Vector3 carForce = forwardForce * 15 * player.rigidbody.mass;
                if (wheelsFL != null)
                {
                    player.rigidbody.AddForceAtPosition(carForce, wheelsFL.transform.position);
                }
                else if (wheelsBL != null)
                {
                    player.rigidbody.AddForceAtPosition(carForce, wheelsBL.transform.position);
                }
                if (wheelsFR != null)
                {
                    player.rigidbody.AddForceAtPosition(carForce, wheelsFR.transform.position);
                }
                else if (wheelsBR != null)
                {
                    player.rigidbody.AddForceAtPosition(carForce, wheelsBR.transform.position);
                }
                Vector3 velocity = player.rigidbody.velocity;
                // This gives hysteresis: the state switches to uniformMotion at 30 and back to
                // accelerate only below 29, so speeds in between keep the current state.
                if (velocity.magnitude >= 30)
                {
                    carState = CarState.uniformMotion;
                }
            }
            // This check also runs in the same call right after a switch from accelerate.
            if (carState == CarState.uniformMotion)
            {
                Vector3 velocity = player.rigidbody.velocity;
                if (velocity.magnitude< 29)
                {
                    carState = CarState.accelerate;
                }
            }
        }
        else
        {
            if (carState == CarState.uniformMotion || carState == CarState.accelerate)
            {
                carState = CarState.slowDown;
            }
            // slowDown becomes stop once the speed along the car's forward axis is 1 or less.
            // Reversing also counts, because the dot product is then negative.
            if (carState == CarState.slowDown && Vector3.Dot(player.rigidbody.velocity, player.transform.forward) <= 1f)
            {
                carState = CarState.stop;
                slowDownTime = 0;
            }
            if (carState == CarState.stop)
            {
                // The stop state removes horizontal velocity but keeps vertical velocity, so the
                // car can still fall.
                player.rigidbody.velocity = new Vector3(0, player.rigidbody.velocity.y, 0);
            }

        }
        foreach (GameObject g in AssembleCenter.wheelsSelf)
        {
            Vector3 forward = g.transform.forward;
            // The velocity is sampled once at the car's origin, so every wheel gets the same
            // velocity and only the projection axes differ per wheel.
            Vector3 velo = player.rigidbody.GetPointVelocity(player.transform.position);
            // The rolling drag is the speed along the wheel's forward axis times 2000, and the
            // side friction is the sideways speed times 5000. For example, a sideways speed of 2
            // gives a force of 10000 against the slide.
            float throtle = Vector3.Dot(velo, g.transform.forward * 2000);
            float friction = Vector3.Dot(velo, g.transform.right) * 5000;
            if (carState == CarState.slowDown)
            {
                // In slowDown the brake is a fixed 20000 against the wheel's forward axis,
                // whatever the speed.
                throtle = 20000;
            }
            Vector3 rollingDrag = -throtle * g.transform.forward;
            Vector3 sideFriction = -friction * g.transform.right;

            Debug.DrawLine(g.transform.position, g.transform.position + rollingDrag * 0.001f, Color.red);
            Debug.DrawLine(g.transform.position, g.transform.position + sideFriction * 0.001f, Color.green);

            // Rolling drag is left out in uniformMotion so the speed holds without drive. Side
            // friction always applies.
            if (carState != CarState.uniformMotion)
            {
                player.rigidbody.AddForceAtPosition(rollingDrag, g.transform.position);
            }
            player.rigidbody.AddForceAtPosition(sideFriction, g.transform.position);
        }

        if (isPressed)
        {
            float angle;
            // Turns the stick direction into a compass angle measured clockwise from +y. For
            // example, (1,0) gives 90, (0,-1) gives 180 and (-1,0) gives 270.
            if (dir.x >= 0)
            {
                angle = Mathf.Acos(dir.normalized.y) * 180 / Mathf.PI;
            }
            else
            {
                angle = 360 - Mathf.Acos(dir.normalized.y) * 180 / Mathf.PI;
            }



            // Adding the camera yaw makes "stick up" mean "toward where the camera looks".
            delta = angle - player.transform.eulerAngles.y;

            float cameraAngle = Camera.main.transform.eulerAngles.y;
            delta = delta + cameraAngle;

            // The raw value lies between -360 and 720, and these steps wrap it into -180 to 180.
            // The 540 check has to come before the 180 check. For example, target 350, car yaw 10
            // and camera 300 give 640, which becomes -80.
            if (delta >= 540)
            {
                delta = delta - 720;
            }
            if (delta >= 180)
            {
                delta = delta - 360;
            }
            if (delta < -180)
            {
                delta += 360;
            }
            if (delta < -540)
            {
                delta += 720;
            }

            // In follow mode the turn rate is halved.
            if (BattleCameraControlByFinger.followMethod)
            {
                delta /= 2;
            }
            // The yaw speed is set directly rather than through torque. For example, a delta of 90
            // with a fixed step of 0.02 gives 3.6 around Y.
            player.rigidbody.angularVelocity = Vector3.up * Time.fixedDeltaTime * delta * 2;
            carRotateState = CarRotateState.uniformMotion;
        }
        else
        {
            // With the stick released, a torque against the current spin scaled by mass damps the
            // turning. The x and z parts are zeroed so only yaw is damped.
            Vector3 ForceMoment = -player.rigidbody.angularVelocity * Time.fixedDeltaTime * slowDownRate * 1000 *  player.rigidbody.mass;
			ForceMoment.x = 0;
			ForceMoment.z = 0;
			player.rigidbody.AddTorque(ForceMoment);
        }
    }

    /// <summary>
    /// This drive pushes half of 100 times the mass at each front wheel, so it needs both wheelsFL
    /// and wheelsFR to be set. It wraps delta only once, and the sideways force rubForceR is
    /// computed but never applied.
    /// </summary>
    public void carMove2(bool isPressed, Vector2 joystickend, Vector2 dir)
    {
        if (isPressed)
        {
            float angle;
            if (dir.x >= 0)
            {
                angle = Mathf.Acos(dir.normalized.y) * 180 / Mathf.PI;
            }
            else
            {
                angle = 360 - Mathf.Acos(dir.normalized.y) * 180 / Mathf.PI;
            }
            float delta = angle - player.transform.eulerAngles.y;
            float cameraAngle = Camera.main.transform.eulerAngles.y;
            delta = delta + cameraAngle;
            if (delta > 180)
            {
                delta = delta - 360;
            }
            if (delta < -180)
            {
                delta += 360;
            }
            Vector3 forwardForce = player.transform.forward;
            forwardForce.y = 0;

            if (isPressed)
            {
                float forwardFactor = delta;
                Vector3 carForce = forwardForce * 100 * player.rigidbody.mass;
                Vector3 rubForceR = player.transform.up * forwardFactor * 0.5f * player.rigidbody.mass;
                player.rigidbody.AddForceAtPosition(carForce / 2, wheelsFL.transform.position);
                player.rigidbody.AddForceAtPosition(carForce / 2, wheelsFR.transform.position);
            }
        }
    }
}
