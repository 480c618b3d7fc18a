/*
 * A player-only part that, on a battle button press while idle, sets MyCarControler.isTanSheQiWork
 * and swings its own object through four states. It turns toward -X at 500 until the rotation
 * quaternion's x falls below -sin(15°), about 30°, then back toward +X at 200 until x is positive
 * again. The part then returns to state 1; this class never clears isTanSheQiWork.
 */
using UnityEngine;

public class TanSheQi : CarComponent {
	float cd = 3;
	float time = 3;
	int state;
	bool startWork;

	private float euler;
	private MyCarControler myCarControler;

	public TanSheQi (ref GameObject gob)
	{
		Debug.Log("TanSheQi ------------------");
		state = 1;
		this.gameObject = gob;
		this.name = gob.name;
		gob.name = setCompName();

	}
	
	public override void control ()
	{
		if(car.name != "player")
			return;

		if(myCarControler == null)
			myCarControler = car.GetComponent<MyCarControler>();

		if (UI_battleButton.buttonIsPressed && !startWork)
		{
			UI_battleButton.buttonIsPressed = false;
			// When MyCarControler is missing, the press is still consumed but no swing starts.
			if(myCarControler != null)
			{
				myCarControler.isTanSheQiWork = true;
				Debug.Log("TuiJinQi_control");
				startWork = true;
				time = 0;
			}

		}

		if(startWork)
			tanShe();
	}

	public void tanShe()
	{
		// The value is read before this call's Rotate, so each check sees the rotation from the
		// previous call.
		float euler=gameObject.transform.localRotation.x;
		if(state == 1)
		{
			state=2;
		}
		else if (state == 2)
		{
			gameObject.transform.Rotate(Vector3.left * Time.fixedDeltaTime * 500);

			if (euler < -System.Math.Sin(30.0 * System.Math.PI / 360))
			{
				state = 3;
			}
		}
		else if (state == 3)
		{
			state = 4;
		}
		else if (state == 4)
		{
			gameObject.transform.Rotate(Vector3.right * Time.fixedDeltaTime * 200);

			if(euler>0)
			{
				state = 1;
				startWork = false;
			}
		}
		Debug.Log("tanShe()----!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");

	}
	
}
