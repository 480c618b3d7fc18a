/*
 * Keyboard test controls. Key-down and key-up events set and clear one flag per key, and Update
 * applies every held key each frame, so a key keeps acting until it is released. W pushes the
 * object named player through its rigidbody, while S, A, D, Q and E move or turn this script's own
 * transform. Space fires a projectile from the player.
 */
using UnityEngine;

public class buttonControl : MonoBehaviour
{
	bool isWDown =false;
	bool isSDown =false;
	bool isADown =false;
	bool isDDown =false;
	bool isQDown =false;
	bool isEDown =false;
	private GameObject tank;
    private float translateSpeed = 10.0f;
	private float rotationSpeed = 50.0f;
	
	private Vector3 upVector=new Vector3(0.0f,0.0f,1.0f);
    private Vector3 downVector=new Vector3(0.0f,0.0f,-1.0f);
    private Vector3 leftVector=new Vector3(-1.0f,0.0f,0.0f);
    private Vector3 rightVector=new Vector3(1.0f,0.0f,0.0f);
	
	void Start () {
		tank = GameObject.Find("player");
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetKeyDown(KeyCode.W)){
			Debug.Log("按下了W键");
			isWDown = true;
		}
		if(Input.GetKeyDown(KeyCode.S)){
			Debug.Log("按下了S键");
		    isSDown=true;
		}
		if(Input.GetKeyDown(KeyCode.A)){
			Debug.Log("按下了A键");
			isADown = true;
		}
		if(Input.GetKeyDown(KeyCode.D)){
			Debug.Log("按下了D键");
			isDDown =true;
		}
		if(Input.GetKeyDown(KeyCode.Space)){
			Debug.Log("按下了空格键");
			fire();
		}
		if(Input.GetKeyUp(KeyCode.W)){
			Debug.Log("抬起了W键");
			isWDown = false;
		}
		if(Input.GetKeyUp(KeyCode.S)){
			Debug.Log("抬起了S键");
		    isSDown=false;
		}
		if(Input.GetKeyUp(KeyCode.A)){
			Debug.Log("抬起了A键");
			isADown = false;
		}
		if(Input.GetKeyUp(KeyCode.D)){
			Debug.Log("抬起了D键");
			isDDown =false;
		}
		if(Input.GetKeyUp(KeyCode.Space)){
			Debug.Log("抬起了空格键");
		}
		if(Input.GetKeyDown(KeyCode.Q)){
			Debug.Log("按下了Q键");
			isQDown = true;
		}
		if(Input.GetKeyDown(KeyCode.E)){
			Debug.Log("按下了E键");
			isEDown = true;
		}
		if(Input.GetKeyUp(KeyCode.Q)){
			Debug.Log("按下了Q键");
			isQDown = false;
		}
		if(Input.GetKeyUp(KeyCode.E)){
			Debug.Log("按下了E键");
			isEDown = false;
		}
		if (isWDown)
		{
			// The force grows with frame length relative to the physics step; a 0.04 s frame with
			// a 0.02 s fixed step adds 10000 along world +z.
			tank.rigidbody.AddForce(0.0f,0.0f,5000.0f * Time.deltaTime / Time.fixedDeltaTime);
		}
		if (isSDown)
		{
			// Translate defaults to local space, so these moves follow this object's facing at 10
			// units per second.
			transform.Translate (downVector * Time.deltaTime * translateSpeed);
		}
		if (isADown)
		{
			transform.Translate (leftVector * Time.deltaTime * translateSpeed);
		}
		if (isDDown)
		{
			transform.Translate (rightVector * Time.deltaTime * translateSpeed);
		}
		if (isQDown)
		{
			// Q turns left and E turns right about the vertical axis at 50 degrees per second.
			transform.Rotate(-Vector3.up * Time.deltaTime * rotationSpeed);
		}
		if (isEDown)
		{
			transform.Rotate(Vector3.up * Time.deltaTime * rotationSpeed);
		}
	}
	void adjusetDirection(){
		float v_z, v_x;
		Vector3 v =tank.transform.rigidbody.velocity;
		v_z = v.z;
		v_x= tank.transform.rigidbody.velocity.x;
		
	}
	
	/// <summary>
	/// Spawns a red unit sphere 3 units above the tank and 1 unit ahead of it on world +z. The
	/// sphere is launched at 50 units per second along the tank's forward, plus a 500-unit push on
	/// world +z, with gravity off so it does not fall.
	/// </summary>
	void fire(){
		GameObject rock;
		rock =GameObject.CreatePrimitive(PrimitiveType.Sphere);
		rock.name = "rock";
		rock.AddComponent<Rigidbody>();
		rock.renderer.material.color = Color.red;
		rock.transform.localScale =new Vector3(1.0f,1.0f,1.0f);
		rock.transform.position =new Vector3(tank.transform.position.x,tank.transform.position.y+3.0f,tank.transform.position.z+1.0f);
		rock.transform.rigidbody.velocity = tank.transform.forward * 50.0f;
		rock.rigidbody.AddForce(0.0f,0.0f,500.0f);
		rock.transform.rigidbody.useGravity = false;
		//开火发射子弹～～～
	}
	
}
