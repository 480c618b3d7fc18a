/*
 * Drives a grappling claw for the car named "player". A button press spawns a claw object at the
 * part's world pose, and each later control() call moves it through moveZhuazi. The claw flies out
 * along the part's forward for half of duration, then returns to the car for the other half, and a
 * chain is stretched and turned between car and claw. Catching something jumps the timer into the
 * return half. When the timer passes duration, the claw is destroyed and the static model is shown
 * again.
 */
using UnityEngine;

public class JiXieZhua : CarComponent
{
	enum zhuaZiState{idle,go,back};
	zhuaZiState zState;
	float cd = 10;
	float duration = 1;

	float time = 0;
	bool startWork;

	GameObject teXiao;
	ParticleSystem texiao_ps;

	CarFightData carFightData;

	GameObject tieLian;
	GameObject model;
	GameObject zhuazi;
	zhuaZiControl zcl;

	Collider originCollider;
	Vector3 carZhuaziPos=Vector3.zero;
	Vector3 targetPos=Vector3.zero;
	/// <summary>
	/// How far ahead of the spawn point the claw's outward target is placed.
	/// </summary>
	float distance=60;

	public JiXieZhua (ref GameObject gob)
	{
		this.gameObject = gob;
		name = gob.name;
		model=gameObject.transform.FindChild("peiJian_jiXieZhua_1").gameObject;
		tieLian=gameObject.transform.FindChild("peiJian_jiXieZhua_1_tieLian").gameObject;
		tieLian.renderer.materials[0].mainTextureOffset=Vector3.zero;
		originCollider=gameObject.collider;
	}
	
	public override void control ()
	{
		if(car.name != "player")
			return;

		if(carFightData==null)
			carFightData = car.GetComponent<CarFightData>();
		
		if (UI_battleButton.buttonIsPressed && !startWork)
		{
			// Clearing the shared flag consumes the press, so later readers of it see no press.
			UI_battleButton.buttonIsPressed = false;
			
			carFightData.catchPressedDown=true;
			startWork = true;
			time=0;
			zState=zhuaZiState.go;
			if(zhuazi==null){
				zhuazi=(GameObject)UnityEngine.Object.Instantiate(Resources.Load("lingjian/peiJian_jiXieZhua_1_bullet"));
				zhuazi.tag=gameObject.tag;
				//the follow three sentences are needed
				zhuazi.transform.parent=gameObject.transform.parent;
				zhuazi.transform.localPosition=gameObject.transform.localPosition;
				zhuazi.transform.localEulerAngles=gameObject.transform.localEulerAngles;
				zhuazi.transform.parent=null;
				carZhuaziPos=zhuazi.transform.position;
				targetPos=carZhuaziPos+zhuazi.transform.forward*distance;

				
				Debug.Log("JiXieZhua ------------------");
				zcl=zhuazi.AddComponent<zhuaZiControl>();
				model.gameObject.active=false;
			}
		}

		if(startWork)
			moveZhuazi();
	}

	private void moveZhuazi()
	{
		Debug.Log("time :"+time);
		time+=Time.fixedDeltaTime;

		Vector3 tlDir=gameObject.transform.position-zhuazi.transform.position;
		float scale=tlDir.magnitude;

		// Worked case with duration 1: a catch at time 0.2 turns it into 0.8, so the return starts
		// 60% of the way from the hooked point back to the car. Once time is at least 0.5 the jump
		// cannot repeat.
		if(zcl.catchSth){//如果钩住Obstalce,时间反转
			if(time<duration/2)
				time=duration-time;
			zState=zhuaZiState.back;
		}else{
			if(time<duration/2)
				zState=zhuaZiState.go;
			else
				zState=zhuaZiState.back;
		}
		

		//需要向前一定偏移量 前方5米
		Vector3 bulletPos=carZhuaziPos+gameObject.transform.forward*5;
		if(zState==zhuaZiState.go){
			//目标是轨迹的终点，轨迹起点
			zhuazi.transform.position=bulletPos+time*(targetPos-bulletPos)/(duration/2);
		}else if(zState==zhuaZiState.back){

			if(zcl.catchSth){
				targetPos=zcl.targetPos;
			}

			Vector3 backTargetPos=gameObject.transform.position;
			// Moves linearly from targetPos at duration/2 to the car's current position at
			// duration, so the return follows a moving car.
			zhuazi.transform.position=targetPos+(time-duration/2)*(backTargetPos-targetPos)/(duration/2);
		}

		//tieLian 受控于两物体之前的向量，而这个向量由两物体两物体的当前情形有关
		if(zState==zhuaZiState.go||zState==zhuaZiState.back){
			tieLian.transform.localScale=new Vector3(System.Math.Max(scale/0.91f,1),1,1);//a小熊的大小为0.91f*2.21 m,钩子的最小值，也正常跑时候的大小
			//约束tieLian方向
			Vector3 tieLianDir=tlDir.normalized;
			tieLian.transform.right=Vector3.Slerp(tieLian.transform.right,tieLianDir,1);

			tieLianDir.y+=90;
		}

		// Time is advanced before this test, so the claw is cleared on the first call after the
		// total exceeds duration.
		if(time>duration){
			zState=zhuaZiState.idle;
			model.gameObject.active=false;
			time=duration;
			startWork = false;

			UnityEngine.Object.Destroy(zhuazi);
			zhuazi=null;
			model.gameObject.active=true;
		}
	}




}
