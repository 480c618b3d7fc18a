/*
 * Drives the battle camera in LateUpdate, so it moves after the car has moved that frame. Start
 * puts the camera 8.3 units behind and 10 above the player, records the orbit radius, and parents
 * the camera to the player. LateUpdate then either follows the car's heading, when followMethod is
 * set, or orbits the player at angle camera_r and that radius. Many fields are public static,
 * which lets other code read or set the angle and mode; player and mainCamera are static too, so
 * they are shared by every instance.
 */
using UnityEngine;
public class BattleCameraControlByFinger : MonoBehaviour
{
	float init_distance = 10;
	
	static GameObject player;
	GameObject enemy;
	Vector3 init_rotation;
	Vector3 rotation;
	float distance_1;
	float distance_2;
	public static Vector2 first = Vector2.zero;
	public static  Vector2 second = Vector2.zero;
	public static float horizontalSpeed = 0.8f;
	public static float verticalSpeed = 0;
	
	public static bool rotatingCamera = false;
	public static Vector3 offSet = Vector3.zero;
	public static float distance;
	
	
	//相机的方向
	Vector3 direction;
	Vector3 init_direction ;
	//y轴上的旋转
	public static float y_rotation;
	public static float upDown_rotation;
	bool isBlocked;
	//摄像头的y坐标
	float posY;
	//上下运动已经到达极限
	bool isOnupDownMoving ;
	//开始运动的y坐标
	float startUpDownRoation;
	//摄像机应该在的位置
	Vector3 cameraShouldBePos;
	Vector3 dir;
	private static Rigidbody rigidBody;
	
	private Vector3 v = Vector3.zero;
	public static float camera_r = 0;
	
	static Vector3 vertical_axis;
	static GameObject mainCamera;
	public static float cameraTeXiaoTime = 0;
	
	bool moving =true;
	public static bool followMethod=false;
	
	// Use this for initialization
	
	void Start()
	{
		Debug.Log("!$! BattleCameraControlByFinger Start =====================================");
		camera_r = 0;
		cameraTeXiaoTime =0;
		cameraTeXiaoTime= 0;
		y_rotation = 0;
		upDown_rotation = 0;
		posY = 6;
		Debug.Log("distance: " + distance_1);
		init_rotation = transform.rotation.eulerAngles;
		this.rotation = init_rotation;
		
		player = AssembleCenter.player;
		enemy =  AssembleCenter.enemy;
		
		rigidBody = this.gameObject.GetComponent<Rigidbody>();
		mainCamera = this.gameObject;
		
		//摄像机的初始位置
		Vector3 cameraInitPosition = new Vector3 ();
		
		//确定车身中心点应在的x,z坐标的差值
		Vector3 temp =( - player.transform.forward) * 8.3f;
		// The height is an offset added to the player's y, not an absolute height.
		temp.y = 10;
		cameraInitPosition = player.transform.position + temp;
		
		transform.position = cameraInitPosition;
		
		offSet = (player.transform.position - mainCamera.transform.position);
		distance = offSet.magnitude;
		// With a level forward, the offset is about sqrt(8.3² + 10²) ≈ 13.0, so distance ends near
		// 12.0; LateUpdate uses it as the horizontal orbit radius.
		distance -= 1.0f;//摄像机分离出车身
		
		vertical_axis = -Vector3.right;
	    // Parenting makes the camera inherit the player's motion, but LateUpdate still overwrites
	    // its world position every frame.
	    mainCamera.transform.parent = AssembleCenter.player.transform;
		second = Vector2.zero;
		first = Vector2.zero;
		
	}
	
	
	// Update is called once per frame
	void LateUpdate()
	{
		// The camera freezes in place once the match is won or lost, or while the game is paused.
		if(BattleControlCenter.myGameState == BattleControlCenter.GameState.win || BattleControlCenter.myGameState == BattleControlCenter.GameState.lose){
			return;
		}
		if (BattleControlCenter.isPaused){
			return;
		}
		// The first unpaused frame only marks the game as started, so camera movement begins on
		// the next frame; GroundEffect stops its intro animation from this same flag.
		if (!BattleControlCenter.isGameStarted) {
			BattleControlCenter.isGameStarted = true;
			return;
		}
		if (followMethod) {
			cameraFollowCar ();
			return;
		} 
		
		float x,z;
		// Picks a point on a horizontal circle of radius distance, with camera_r in radians; 0
		// gives a point straight behind the player on world -z, and π/2 a point on world +x.
		x = player.transform.position.x + distance*Mathf.Sin(camera_r);
		z = player.transform.position.z - distance*Mathf.Cos(camera_r);
		
		// A Slerp factor of 1.0 returns the target itself, so the camera snaps there; the height
		// 10.9 is absolute here, unlike the offset used in Start.
		mainCamera.transform.position=Vector3.Slerp(mainCamera.transform.position,
                             new Vector3(x,10.9f,z), 1.0f);
		first = second;
		
		Vector3 toPlayer =player.transform.position- mainCamera.transform.position;
		// Aiming 5 units above the direction to the player tilts the view upward, so the player
		// sits low in the frame.
		Vector3 look = new Vector3(toPlayer.x,toPlayer.y+5,toPlayer.z);
		mainCamera.transform.forward=Vector3.Slerp(mainCamera.transform.forward,look.normalized, 1.0f);
	}
	
	void cameraFollowCar(){
		
		// Uses the same placement as Start but 1.5 times farther back (12.45 units), and it tracks
		// the car's current heading instead of the orbit angle.
		Vector3 temp =( - player.transform.forward) * 8.3f*1.5f;
		temp.y = 10;
		cameraShouldBePos = player.transform.position + temp;
		
		//smoothly change
		mainCamera.transform.position=Vector3.Slerp(mainCamera.transform.position, cameraShouldBePos, 1.0f);
		
		Vector3 toPlayer =player.transform.position- mainCamera.transform.position;
		Vector3 look = new Vector3(toPlayer.x,toPlayer.y+5,toPlayer.z);
		mainCamera.transform.forward=Vector3.Slerp(mainCamera.transform.forward,look.normalized, 1.0f);
	}
	
	void moveUp(){
	}
	
	void moveDown(){
	}
	
	void countFlag(){
		isOnupDownMoving = false;
	}
	
	
	
	bool beStopMoveUpDown(){
		// True only when something lies within 3 units along -v but not within 2, that is, an
		// obstacle between 2 and 3 units away.
		if( checkBackRayLong () && checkBackRayShort () == false){
			return true;
		}
		return false;
	}
	
	
	bool checkBackRayLong() {
		float ray_length = 3;
		// Ray normalizes its direction, so only the Raycast distance limits the check to
		// ray_length units.
		Ray ray = new Ray (transform.position, -v*ray_length);
		Debug.DrawLine (ray.origin, ray.origin - v*ray_length, Color.red);
		return Physics.Raycast (ray, ray_length);
	}
	
	bool checkBackRayShort() {
		float ray_length = 2;
		Ray ray = new Ray (transform.position, -v*ray_length);
		Debug.DrawLine (ray.origin, ray.origin - v*ray_length, Color.blue);
		return Physics.Raycast (ray, ray_length);
	}
}
