/*
 * Acts as a raycast suspension for one wheel of the root object's Rigidbody. On each physics step
 * it casts down from the wheel over the suspension travel plus the wheel height. On a hit it works
 * out compression and damping, shifts the wheel's local position and pushes the body up at the
 * wheel. Otherwise it pushes down with a quarter of the car's weight. isTouchGround exposes the
 * result to other scripts.
 */
using UnityEngine;

public class WheelControler : MonoBehaviour
{
    private float originLen = 1;
    public float dampForce = 10000;
    public float dampTravel = 0.05f;

    public float wheelRadius = 1;
    public float wheelWidth = 0.25f;
    public float wheelHeight = 0.8f;
    public float intensityFactor = 1;
    public float BounceRatio = 3;

    private GameObject player;
    private float shouldBePosY;

    public bool isRearWheel = true;

    private float fullCompressionSpringForce;
    private Rigidbody carRigid;
    private Vector3 forcePos;
    private Vector3 originalPosition;
    private Vector3 carRotation;
    private bool onGround;
    public RaycastHit hitGround;
    private Vector3 tempVector3;
    private Vector3 localVelo;
    private Transform tr;
    private Vector3 groundNormal;
    private float damperForce;
    private float compression;
    private float WheelHeightChange;
    int lastSkidmark = -1;
    private ParticleEmitter skidSmoke;

    private float FloatingStartTime;
    private bool floatingflag;
    private float BounceStartTime;
    public bool isTouchGround;
	
    void Start()
    {
        // The root object must already have a Rigidbody when this Start runs.
        player = gameObject.transform.root.gameObject;
        shouldBePosY = gameObject.transform.position.y;
        originalPosition = gameObject.transform.localPosition;
        carRigid = player.gameObject.rigidbody;
        // A quarter of the car's weight is used as one wheel's share. dampForce is also
        // overwritten with the same value, so the value set on the field is not kept.
        fullCompressionSpringForce = carRigid.mass * (-Physics.gravity.y) * 0.25f;
        forcePos = originalPosition;
        tr = transform;
        dampForce = carRigid.mass * (-Physics.gravity.y) * 0.25f;
    }

    void FixedUpdate()
    {
        wheelsControl();
    }

    public void steWheelHeight(float height0)
    {
        wheelHeight = height0;
    }

    int printCount = 0;
    void wheelsControl()
    {
        printCount++;
        // This is worked out again each step so that it follows changes in mass or gravity.
        fullCompressionSpringForce = carRigid.mass * (-Physics.gravity.y) * 0.25f;
        Debug.DrawLine(transform.position,transform.position-transform.up*(dampTravel+wheelHeight),Color.yellow);
        onGround = Physics.Raycast(transform.position, -transform.up, out hitGround,
            dampTravel + wheelHeight);
        if (onGround)
        {		
            // The travel is reset to 0.05 on each grounded step.
            dampTravel = (0.05f);
            tempVector3 = carRigid.GetPointVelocity(tr.position);
            localVelo = tr.InverseTransformDirection(tempVector3);
            groundNormal = tr.InverseTransformDirection(hitGround.normal);
            // The damper is the wheel's speed along the ground normal, in local axes, times
            // dampForce, and it is subtracted from the spring force below.
            damperForce = Vector3.Dot(localVelo, groundNormal) * dampForce;
            // For example, with height 0.8 and travel 0.05, a hit at 0.8 gives compression 1, at
            // 0.85 it gives 0 and at 0.7 it gives 3. The visual offset uses the value before it is
            // clamped, so it stays between 0 and -0.025.
            compression = 1f - (hitGround.distance - wheelHeight) / dampTravel;
            WheelHeightChange = -Mathf.Clamp01(1 - compression) * dampTravel;			
            tr.localPosition = new Vector3(originalPosition.x, originalPosition.y + WheelHeightChange * 0.5f, originalPosition.z);
            if (compression > 1.2)
            {
                compression = 1.2f;
            }
            if (compression < -1.2)
            {
                compression = -1.2f;
            }
            // The spring force is the quarter weight times BounceRatio times compression, minus
            // the damper, along the wheel's up axis. For example, at compression 1 with ratio 3
            // this is 0.75 of the car's weight at one wheel.
            tempVector3 = (fullCompressionSpringForce * BounceRatio * compression - damperForce) * tr.up;
            carRigid.AddForceAtPosition(tempVector3, tr.position);

            // This records the last time the wheel was on the ground.
            FloatingStartTime = Time.time;
        }
        else
        {
                // With no ground hit, the wheel adds a downward push of a quarter of the weight on
                // top of gravity.
                tempVector3 = -fullCompressionSpringForce*1 * tr.up;
                carRigid.AddForceAtPosition(tempVector3, tr.position);
        }

        isTouchGround = onGround;
    }
}
