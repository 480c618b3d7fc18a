/*
 * Drives an AI car toward the player object held by AssembleCenter, once per physics step. Start
 * records the spawn pose, adds a WheelControler to every wheel and sorts the wheels into four
 * corners, then gives the car a heavy rigidbody and a convex mesh collider. FixedUpdate freezes
 * the car while the game is paused. Otherwise checkFloor sets the onFloor, tooTigh and tooLow
 * flags, and aiCarMove reads them to respawn, push down, hold still or steer. After that, each
 * CarComponent runs its control. Movement is split into a carState state machine and an aiMethod
 * mode that rerolls on a timer, and the static delta is shared by every instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIControler : MonoBehaviour
{

    /// <summary>
    /// No code in this class sets these two flags. While either one is true, aiCarMove returns
    /// before any drive, drag or steering force is applied.
    /// </summary>
    public bool beenPushed = false;//  撞人恢复控制
    public bool dizzy = false;// 眩晕恢复控制
    /////////CarState /////////////
    public CarState carState;
    private CarRotateState carRotateState;
    private float accTime = 0;   // 加速时间
    private float slowDownTime = 0;// 减速时间
    private float rotateAccTime = 0;   // 角加速时间
    private float rotateSlowDownTime = 0;// 角减速时间
    /// <summary>
    /// Start calls setMethodByRandom, so these initial values of 2 and 5 are always replaced before
    /// they are read.
    /// </summary>
    private float cleverTime = 2;  // 智能时间
    private float cleverCD = 5;  //cd 
    private AiMethod aiMethod;
    /// <summary>
    /// Seconds since the last reroll. It is compared with cleverCD in normal mode and with
    /// cleverTime in clever mode.
    /// </summary>
    private float aiTotalTime = 0;  //计时
    /////////CarState end/////////////
    public bool tooTigh = false;
    public bool tooLow = false;

    // constant define
    private float accRate = 2;
    private float slowDownRate = 2;
    private float rotaTeaccRate = 2;
    private float rotateSlowDownRate = 2;

    // action control display
    private float v_magnitude = 20;// current speed.only to show 
    private float a_v_magnitude = 5;// current angular velocity ,only to show 
    // public component
    private GameObject car;
    [HideInInspector]
    public GameObject body;
    private GameObject wheelsFL;
    private GameObject wheelsFR;
    private GameObject wheelsBL;
    private GameObject wheelsBR;
    [HideInInspector]
    public int Forcelevel;
    private int aiListId = 0;
    [HideInInspector]
    public CarComponent[] CarComponents;// car body holes
    [HideInInspector]
    public int holoNum;// holo num of car body
    [HideInInspector]
    public Transform catcherPos;
    [HideInInspector]
    public Vector3 catchOffSet = Vector3.zero;
    [HideInInspector]
    public bool beCatch = false;
    [HideInInspector]
    public Vector3 bornPos;
    [HideInInspector]
    public Vector3 bornEuler;
    [HideInInspector]
    public bool onFloor = false;
    /// <summary>
    /// Must be filled before Start runs. Each wheel needs a parent, because the parent's name and
    /// local position are read.
    /// </summary>
    public List<GameObject> wheelsSelf = new List<GameObject>();
    /// <summary>
    /// Target heading for clever mode. It is computed only when clever is rolled, and it stays
    /// fixed while that mode lasts.
    /// </summary>
    private Vector2 cleverDir = new Vector2(0, 0);




    public static Vector3 initPos = new Vector3(0, 1, -10);// init pos of car
    /// <summary>
    /// Static, so all AI cars write the same field. It holds the heading error in degrees from
    /// whichever car steered last.
    /// </summary>
    public static float delta = 0;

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
        // set init transform of the car
        car = this.gameObject;
        // save the pos
        bornPos = transform.position;
        bornEuler = transform.localEulerAngles;

        // add wheelCtroler to all wheels 
        foreach (GameObject go in wheelsSelf)
        {
            // The wheel height depends on the parent's name. Any other parent name keeps the
            // WheelControler default.
            WheelControler thewheel = go.AddComponent<WheelControler>();
            if (go.transform.parent.name == "lunTai_daLunTai_1")
            {
                thewheel.steWheelHeight(0.8f);
            }
            else if (go.transform.parent.name == "lunTai_xiaoLunTai_1")
            {
                thewheel.steWheelHeight(0.5f);
            }
            else if (go.transform.parent.name == "lunTai_lvDai_1")
            {
                thewheel.steWheelHeight(0.8f);
            }




            // A parent local z of 0 or more marks a front wheel, and the wheel's own local x of 0
            // or more marks a right wheel. If two wheels land in the same corner, the later one
            // overwrites the earlier. Drive force is applied only at wheelsFL and wheelsFR.
            Vector3 parentPos = go.transform.parent.localPosition;
            Vector3 myPos = go.transform.localPosition;
            if (parentPos.z >= 0)
            {
                if (myPos.x >= 0)
                {
                    wheelsFR = go;
                }
                else
                {
                    wheelsFL = go;
                }
            }
            else
            {
                if (myPos.x >= 0)
                {
                    wheelsBR = go;
                }
                else
                {
                    wheelsBL = go;
                }
            }
        }


        // add rigibody ,set interpolate ,set mass
        car.AddComponent<Rigidbody>();
        car.active = true;
        // The drive, drag and fall forces below all scale with mass, so the resulting
        // accelerations do not depend on this 5000.
        car.rigidbody.mass = 5000;
        car.rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
        car.rigidbody.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
        // -----------------
        if (AssembleCenter.currentBluePrint.getBodyTypeID() == 1)
        {
            Forcelevel = 0;
        }
        else
        {
            Forcelevel = 1;
        }




        // 显示车子
        body.active = true;

        // add mesh collider
        MeshCollider meshCollider = body.AddComponent<MeshCollider>();
        meshCollider.enabled = true;
        // Unity requires a convex MeshCollider on a non-kinematic rigidbody.
        meshCollider.convex = true;



        // 倾覆问题未解决，暂时改变重心解决//不能修改重心
        setCenterOfMass(new Vector3(0, 0, 0));


        v_magnitude = 15;

        setMethodByRandom();
        aiTotalTime = 0;


        // Turns the direction to the player by a random yaw and keeps x and z. The integer
        // Random.Range gives -45 to 44. Length is irrelevant because steering normalizes it.
        if (aiMethod == AiMethod.clever)
        {
            Vector3 dir = (AssembleCenter.player.transform.position - car.transform.position);
            Vector2 targetDir = new Vector2(dir.x, dir.z);

            int angle = Random.Range(-45, 45);
            Debug.Log("angle: " + angle);
            Vector3 pos = Quaternion.AngleAxis(angle, Vector3.up) * dir;
            Vector3 unitDir = new Vector3(pos.x, pos.y, pos.z);
            cleverDir = new Vector2(unitDir.x, unitDir.z);


        }

    }

    void FixedUpdate()
    {

        #region 游戏时间

        // 游戏时间更新
        if (BattleControlCenter.myGameState == BattleControlCenter.GameState.paused)
        {
            rigidbody.angularVelocity = Vector3.zero;
            rigidbody.velocity = Vector3.zero;

            return;
        }

        // Runs before aiCarMove so the flags it sets describe this step.
        checkFloor();



        GameLogicControl.getInstance().gameTime += Time.fixedDeltaTime;
        #endregion

        #region 控制
        // =============基本移动
        aiCarMove();

        // Checked again after movement so component control is skipped if the state has become
        // paused during this step.
        if (BattleControlCenter.myGameState == BattleControlCenter.GameState.paused)
        {
            return;
        }
        //===============部件控制
        for (int i = 0; i < holoNum; i++)
        {
            if (CarComponents[i] != null)
            {
                CarComponents[i].control();
            }
        }
        #endregion

    }



    void checkFloor()
    {
        Vector3 pos = car.transform.position;
        // Starting 1 unit above the origin and casting 2.5 units along the car's own down axis,
        // the ray finds land up to about 1.5 units below an upright car. A car lying on its side
        // casts sideways and counts as airborne.
        pos.y += 1;


        
        
        
        Debug.DrawLine(pos, pos + car.transform.up * (-2.5f),Color.yellow);

        Ray ray = new Ray(pos, -car.transform.up);

        // Only colliders on the "land" layer can satisfy the ray.
        onFloor = Physics.Raycast(ray, 2.5f, 1 << (LayerMask.NameToLayer("land")));

        Vector3 centerPos = transform.position;
        // Above y 20 aiCarMove pushes the car down. Below y -10 it respawns the car.
        if (centerPos.y > 20)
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

    /// <summary>
    /// In normal mode the mode is rerolled after cleverCD, which is 7 to 9 s. When the roll gives
    /// clever, the heading is computed the same way as in Start. In clever mode the mode is
    /// rerolled after cleverTime, which is 0 to 1 s, so clever bursts are short.
    /// </summary>
    void updateClever()
    {
        aiTotalTime += Time.fixedDeltaTime;
        if (aiMethod == AiMethod.normal)
        {
            if (aiTotalTime > cleverCD)
            {
                setMethodByRandom();


                aiTotalTime = 0;
                if (aiMethod == AiMethod.clever)
                {
                    Vector3 dir = (AssembleCenter.player.transform.position - car.transform.position);
                    Vector2 targetDir = new Vector2(dir.x, dir.z);

                    int angle = Random.Range(-45, 45);
                    Debug.Log("yao: " + angle);

                    Vector3 pos = Quaternion.AngleAxis(angle, Vector3.up) * dir;

                    Vector3 unitDir = new Vector3(pos.x, pos.y, pos.z);

                    cleverDir = new Vector2(unitDir.x, unitDir.z);


                }
            }
        }
        else if (aiMethod == AiMethod.clever)
        {
            if (aiTotalTime > cleverTime)
            {
                setMethodByRandom();

                aiTotalTime = 0;
            }
        }


    }

    void setMethodByRandom()
    {
        // The integer Random.Range(0, 10) yields 0 to 9, so 9 rolls in 10 give normal.
        int rand = Random.Range(0, 10);
        if (rand < 9)
        {
            aiMethod = AiMethod.normal;
        }
        else
        {
            aiMethod = AiMethod.clever;
        }
        cleverTime = Random.Range(0, 1.0f);
        cleverCD = Random.Range(7, 9.0f);
    }
    /// <summary>
    /// Sets normal mode with longer timing ranges than setMethodByRandom.
    /// </summary>
    void setMethodByStart()
    {
        aiMethod = AiMethod.normal;

        cleverTime = Random.Range(1.0f, 3.0f);
        cleverCD = Random.Range(6, 8.0f);
    }

    public void aiCarMove()
    {
        // The checks run in priority order: respawn, fall, pushed or dizzy, caught, airborne, then
        // steering. updateClever runs only in the last case, so the mode timer pauses otherwise.
        if (tooLow)
        {
            transform.position = bornPos;
            transform.localEulerAngles = bornEuler;
            rigidbody.velocity = Vector3.zero;
            rigidbody.angularVelocity = Vector3.zero;

            return;
        }


        if (tooTigh)
        {
            Debug.Log("fall============================");
            // A downward force of 50 times the mass adds 50 m/s² to gravity.
            rigidbody.AddForce(new Vector3(0, -50 * rigidbody.mass, 0));
            return;
        }


        if (beenPushed)
        {
            return;
        }
        if (dizzy)
        {
            return;
        }
        // 受控制状态下，车子跟随杆子上的点
        if (beCatch && catcherPos != null)
        {
            // This sets the position directly and leaves the rigidbody's velocity unchanged.
            transform.position = catcherPos.position + catchOffSet;

            return;
        }


        if (!onFloor)
        {
            return;
        }

        // In normal mode the target is recomputed every step as the flat direction to the player.
        Vector3 dir = (AssembleCenter.player.transform.position - car.transform.position);
        Vector2 targetDir = new Vector2(dir.x, dir.z);

        updateClever();

        if (aiMethod == AiMethod.clever)
        {
            aiCarMove(true, cleverDir);
        }
        else if (aiMethod == AiMethod.normal)
        {
            aiCarMove(true, targetDir);
        }

    }

    // ai的移动控制
    public void aiCarMove(bool isPressed, Vector2 dir)
    {

        Vector3 headDir = car.transform.forward;
        headDir.y = 0; //忽略车子的y轴变化，使车子的方向只跟转弯方向的影响
        //车身运动方式
        #region car state,前进减速运动

        bool moveForward= false;
        Vector3 diDistance = gameObject.transform.position - AssembleCenter.player.transform.position;
        // The car drives while it is more than 10 units from the player, and always in clever
        // mode. Otherwise it brakes.
        if(diDistance.magnitude > 10)
        {
            moveForward = true;
        }
        
        if(aiMethod == AiMethod.clever)
        {
            moveForward = true;
        }
        if(moveForward)
        {
            
            
            if (carState == CarState.stop || carState == CarState.slowDown)
            {
                carState = CarState.accelerate;
                accTime = 0;// 
            }
            if (carState == CarState.accelerate)
            {
                    
                float dt = delta;//0度到360度是有区别的， 否则不能略过360度（0度）
               
                
                
                // Two forces of 15 times the mass give about 30 m/s² before drag. Pushing at the
                // front wheels also adds torque when they are off-centre.
                Vector3 forward = headDir * 15 * car.rigidbody.mass;
                car.rigidbody.AddForceAtPosition(forward, wheelsFL.transform.position);
                car.rigidbody.AddForceAtPosition(forward, wheelsFR.transform.position);

                Vector3 velocity = car.rigidbody.velocity;// on x,z
                // This uses the full velocity, vertical part included.
                if (velocity.magnitude >= 30)
                {
                    carState = CarState.uniformMotion;
                }
            }
            if (carState == CarState.uniformMotion)
            {

                // The gap between 30 and 29 stops the state from flipping every step near the
                // limit.
                Vector3 velocity = car.rigidbody.velocity;// on x,z
                if (velocity.magnitude < 29)
                {
                    carState = CarState.accelerate;
                }
                
                
            }
        }
        else// then run slow
        {

            if( carState == CarState.uniformMotion || carState == CarState.accelerate)
            {
                carState = CarState.slowDown;
            }
            if (carState == CarState.slowDown)
            {

                //前向的投影速度
                float v = Vector3.Dot(car.rigidbody.velocity, car.transform.forward);
                if (v <= 1.0f)
                {
                    carState = CarState.stop;
                    slowDownTime = 0;
                }
                
            }
            if (carState == CarState.stop)
            {
                // Zeroes the horizontal velocity but keeps y, so gravity still acts.
                car.rigidbody.velocity = new Vector3( 0, car.rigidbody.velocity.y,0);
            }
        
        }

        #endregion
        #region  理论计算的受力加速，减速
        // 左右轮子的作用
        // -------------------------------------计算阻力--------------
        foreach (GameObject wheel in wheelsSelf)
        {

            Vector3 forwardCar = wheel.transform.forward;
            // The same velocity, taken at the car's origin, is projected onto each wheel's own
            // axes.
            Vector3 carVelocity = car.rigidbody.GetPointVelocity(car.transform.position);
            // Forward speed times 2000 and sideways speed times 5000 become opposing forces. For
            // example, a sideways slide of 2 m/s gives 10000 against it per wheel.
            float forwardSpeed = Vector3.Dot(carVelocity, wheel.transform.forward * 2000);
            float rightSpeed = Vector3.Dot(carVelocity, wheel.transform.right) * 5000;

            if (carState == CarState.slowDown)
            {
                // While braking, the force has a fixed size of 20000 along each wheel's backward
                // direction, whatever the speed.
                forwardSpeed = 20000;
            }
            Vector3 rollingDrag = -forwardSpeed * wheel.transform.forward;
            Vector3 sideFriction = -rightSpeed * wheel.transform.right;



            Debug.DrawLine(wheel.transform.position, wheel.transform.position + rollingDrag * 0.001f, Color.red);
            Debug.DrawLine(wheel.transform.position, wheel.transform.position + sideFriction * 0.001f, Color.green);

            // 阻力的表达形式
            if (carState != CarState.uniformMotion)
            {
                car.rigidbody.AddForceAtPosition(rollingDrag, wheel.transform.position);
            }

            car.rigidbody.AddForceAtPosition(sideFriction, wheel.transform.position);

        }
        #endregion

        #region ===============车身方向控制
        // Converts dir into a yaw clockwise from +z, as eulerAngles.y measures it. For example,
        // (1,0) gives 90, (-1,0) gives 270 and (0,1) gives 0.
        float dirAngle = 0;
        if (dir.x >= 0)
        {
            // 向量与an z 轴的夹角cos=x/1

            Vector2 targetDir = dir.normalized;
            dirAngle = Mathf.Acos(targetDir.y) * 180 / Mathf.PI;

        }
        else
        {
            Vector2 targetDir = dir.normalized;
            dirAngle = 360 - Mathf.Acos(targetDir.y) * 180 / Mathf.PI;
        }

        delta = dirAngle - car.transform.eulerAngles.y;

        // Wraps the error into -180 to 180 so the car takes the shorter turn. For example, a
        // target of 350 with a yaw of 10 gives 340, which becomes -20.
        if (delta > 180)
            delta -= 360;// promise cyc 0-360
        if (delta < -180)
            delta += 360;




        // This replaces the whole angular velocity, clearing pitch and roll spin. With a 0.02 s
        // step, a 90 degree error turns at 1.8 rad/s.
        car.rigidbody.angularVelocity = Vector3.up * Time.fixedDeltaTime * delta;
        carRotateState = CarRotateState.uniformMotion;




        #endregion

    }

    public enum AiMethod
    {
        normal = 0,// 随机控制更接近于操作的手感
        clever = 1,// 随机控制更改变速度，使斜向移动，机动性更高
    }
    public enum CarState
    {
        stop = 0,
        accelerate = 1,
        slowDown = 2,
        uniformMotion = 3,



    }
    public enum CarRotateState
    {
        stop = 0,
        accelerate = 1,
        slowDown = 2,
        uniformMotion = 3,
    }

    /// <summary>
    /// for debug
    /// </summary>

    void showCenterOfMass()
    {
        // Draws three 10-unit blue lines from the centre-of-mass offset added to the car's
        // position, along the car's axes.
        Vector3 centerP = car.gameObject.rigidbody.centerOfMass + car.transform.position;
        Ray centerRay;
        Debug.DrawLine(centerP, centerP + car.transform.up * 10, Color.blue);
        Debug.DrawLine(centerP, centerP + car.transform.right * 10, Color.blue);
        Debug.DrawLine(centerP, centerP + car.transform.forward * 10, Color.blue);

    }

    void setCenterOfMass(Vector3 p)
    {
        // Given in the rigidbody's local space.
        car.rigidbody.centerOfMass = p;
    }

}
