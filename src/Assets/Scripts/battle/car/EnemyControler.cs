/*
 * Sets up the enemy vehicle that AssembleCenter provides. At start it adds a heavy, damped
 * Rigidbody, a convex mesh collider on its body and a shadow object. On each physics step it then
 * calls control() on every non-null slot of AssembleCenter.CarComponents. AIcarMove is a separate
 * public step that circles the enemy around the world origin.
 */
using UnityEngine;

public class EnemyControler : MonoBehaviour {
    private MyCarControler.CarState enemyState;
    private float accRate = 2;
    private float slowDownRate = 2;
    private float accTime;
    private float slowDownTime;
    public static Vector3 initPos = new Vector3(0, 1, -10);
    private float time;
    private GameObject enemy;
    private GameObject enemy_body;
    private GameObject player;
    private bool touchPlayer = false;

    public MyCarControler.CarState getCarState()
    {
        return this.enemyState;
    }

    public void setCarState(MyCarControler.CarState enemyState0)
    {
        enemyState = enemyState0;
    }

    void Start()
    {
        // The enemy and player objects come from AssembleCenter, so they must be assigned there
        // before this Start runs.
        this.enemy = AssembleCenter.enemy;
        this.enemy.AddComponent<Rigidbody>();
        this.enemy.active = true;
        this.enemy.tag = "Enemy";
        this.enemy.rigidbody.mass = 5000;
        this.enemy.rigidbody.interpolation = RigidbodyInterpolation.Extrapolate;
        this.enemy.rigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
        this.enemy.rigidbody.useGravity = true;
        this.enemy.rigidbody.angularDrag = 1.5f;
        this.enemy.rigidbody.drag = 1.5f;
        this.enemy_body = GameObject.Find("enemy/car/body");
        this.enemy_body.active = true;
        MeshCollider bodyCollider = enemy_body.AddComponent<MeshCollider>();
        bodyCollider.enabled = true;
        bodyCollider.convex = true;
        //add shadow 
        GameObject shadow = (GameObject)Instantiate(Resources.Load("yingZi"));
        shadow.name = "shadow";
        // The shadow is parented to AssembleCenter.car with zero local offset and rotation, not to
        // the enemy object.
        shadow.transform.parent = AssembleCenter.car.transform;
        shadow.transform.localRotation = Quaternion.identity;//shadow rot
        shadow.transform.localPosition = new Vector3(0, 0, 0);
        // The center of mass is first lowered by one unit here, but setCenterOfMass below then
        // overwrites it, so the value that stays in effect is the local origin.
        Vector3 centerOfMass = enemy.rigidbody.centerOfMass;
        print("o____centerOfMass: "+ centerOfMass);
        centerOfMass.y = centerOfMass.y - 1;
        print("centerOfMass: "+ centerOfMass);
        this.enemy.rigidbody.centerOfMass = centerOfMass;
        setCenterOfMass(new Vector3(0, 0, 0));
        this.player = AssembleCenter.player;
	}
	
	void FixedUpdate () {
        showCenterOfMass();
        // Only the first holoNum slots are visited, and empty slots are skipped.
        for(int i=0;i<AssembleCenter.holoNum;i++)
        {
            if (AssembleCenter.CarComponents[i] != null)
            {
                AssembleCenter.CarComponents[i].control ();
            }
        }
	}

    void showCenterOfMass()
    {
        // The local center of mass is added straight to the world position, and the axes are drawn
        // along world directions, so this only shows a debug marker.
        Vector3 pos = this.enemy.gameObject.rigidbody.centerOfMass + enemy.transform.position;
        Ray ray;
        Debug.DrawLine(pos, pos + Vector3.up * 10, Color.blue);
        Debug.DrawLine(pos, pos + Vector3.right * 10, Color.blue);
        Debug.DrawLine(pos, pos + Vector3.forward * 10, Color.blue);
    }

    void setCenterOfMass(Vector3 p)
    {
        Debug.Log("_＊yuan＊＊＊＊拿掉个. - " + this.enemy.gameObject.rigidbody.centerOfMass);
        this.enemy.gameObject.rigidbody.centerOfMass = p;
        Debug.Log("大＊＊块拿推£ " + this.enemy.gameObject.rigidbody.centerOfMass);
    }

    public void AIcarMove()
    {
        time += Time.fixedDeltaTime;
		// Turns 100 degrees per second about the world Y axis through the origin. For example,
		// with a fixed step of 0.02 s the enemy moves 2 degrees around the circle per call.
		enemy.transform.RotateAround (Vector3.zero, Vector3.up, Time.fixedDeltaTime * 100);
    }

}
