/*
 * A player-only part that runs one swing when the battle button is pressed while it is idle. Each
 * call advances a four-state cycle: state 2 turns the child part toward -X at 300 degrees per
 * fixed step second, and state 4 turns it back toward +X at 200. States 1 and 3 each last one
 * call.
 */
using UnityEngine;

public class ChanZi : CarComponent
{
	float cd = 3;
	float time = 3;
	int state;
	bool startWork;
	private GameObject xiaoChanZi;	

	private float euler;
	private MyCarControler myCarControler;

	public ChanZi (ref GameObject gob)
	{
		Debug.Log("ChanZi ------------------");
		this.gameObject = gob;
		name = gob.name;
		gob.name = setCompName();
		this.xiaoChanZi=gameObject.transform.FindChild("peiJian_chanZi_1_part2").gameObject;
        this.state = 1;
	}
	
	public override void control ()
	{
		if(car.name != "player")
			return;
		if(myCarControler == null)
			myCarControler = car.GetComponent<MyCarControler>();

		// The press is consumed here so that other parts polling the same static flag do not see
		// it. A press made during a swing stays set and starts the next swing after this one ends.
		if (UI_battleButton.buttonIsPressed && !startWork)
		{
			UI_battleButton.buttonIsPressed = false;
			if(myCarControler != null)
			{
				Debug.Log("chanzi");
				startWork = true;
				time = 0;
			}

		}

		if(startWork)
			tanShe();
	}

	public void tanShe()
	{
		// This reads the x component of the quaternion, taken before this call's Rotate. Rotating
		// θ about X gives x = sin(θ/2).
		float euler=xiaoChanZi.transform.localRotation.x;
		if(state == 1)
		{
			state = 2;
		}
		else if (state == 2)
		{
			xiaoChanZi.transform.Rotate(Vector3.left * Time.fixedDeltaTime * 300);

			// 30π/360 is 15°, so this is true once the part has turned past 30° toward -X.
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
			xiaoChanZi.transform.Rotate(Vector3.right * Time.fixedDeltaTime * 200);

			if(euler>0)
			{
				state = 1;
				startWork = false;
			}
		}

		Debug.Log("chanzi()----!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");

	}
	
}
