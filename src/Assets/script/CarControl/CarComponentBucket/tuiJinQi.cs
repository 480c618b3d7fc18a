/*
 * Rocket booster for the car named "player". A button press puts the car into the rocket state and
 * starts a 3 s timer. For about the first 0.3 s a shrinking forward push is applied, after which
 * the car is held in slowDown until the timer runs out.
 */
using UnityEngine;

public class TuiJinQi : CarComponent
{
	float cd = 3;
	float time = 3;
	bool startWork;
	private MyCarControler myCarControler;
	
	public TuiJinQi (ref GameObject gob)
	{
		Debug.Log("TuiJinQi ------------------");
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
			if(myCarControler != null)
			{
				myCarControler.setCarState(MyCarControler.CarState.rocket);
				Debug.Log("TuiJinQi_control");
				startWork = true;
				time = cd;
			}
		}

		if(startWork)
		{
			time -= Time.fixedDeltaTime;
			if(time >= 2.7f)
			{
				Debug.Log("time:" + time);
				// Force falls linearly to zero: at time 2.98 it is 5,000,000 × 0.28 = 1,400,000,
				// and at 2.7 it is 0.
				acc(5000000 * (time - 2.7f));
			}
			else
			{
				myCarControler.setCarState(MyCarControler.CarState.slowDown);
			}
			if(time <= 0)
				startWork = false;
		}
	}

	private void acc(float force)
	{
		Vector3 f = car.transform.forward;
		// Dropping the vertical part keeps the push horizontal even when the car is pitched.
		f.y = 0;
		f = f.normalized;
		Debug.Log("dir: " + f);
		Vector3 acc = f * force;
		car.rigidbody.AddForce(acc);

	}
	
}
