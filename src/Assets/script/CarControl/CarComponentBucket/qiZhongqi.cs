/*
 * A player-only part that, on a battle button press while idle, shows an effect object and marks
 * the car's CarFightData with isOnHuDun and the onHuDun buff. openHuDun adds Time.fixedDeltaTime
 * on every call and clears both marks once the total passes duration; at 0.02 per step that is
 * about 150 calls. The effect is created in the constructor and moved under the car root on the
 * first control call.
 */
using UnityEngine;

public class QiZhongQi : CarComponent
{
	float cd = 10;
	float duration = 3;

	float time = 0;
	bool startWork;

	GameObject teXiao;
	ParticleSystem texiao_ps;

	CarFightData carFightData;

	public QiZhongQi (ref GameObject gob)
	{
		Debug.Log("QiZhongQi ------------------");
		this.gameObject = gob;
		name = gob.name;

		gob.name = setCompName();


		// texiao_ps is set only on this branch, so every later use is behind the same isSmallPhone
		// check.
		if(!MyGameData.isSmallPhone)
		{
			teXiao = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("effect/teXiao_huDun"));
			// The grandparent is only a first placement; control moves the effect under the car
			// once its parent differs.
			teXiao.transform.parent = gameObject.transform.parent.parent;
			teXiao.transform.localPosition = new Vector3(0, 1.5f, 0);
			texiao_ps = teXiao.transform.particleSystem;
			
			teXiao.SetActiveRecursively(false);
			texiao_ps.Stop();
		}
		else
		{
			teXiao = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("effect/teXiao_huDun_xiaoY"));
			teXiao.transform.parent = gameObject.transform.parent.parent;
			teXiao.transform.localPosition = new Vector3(0, 1.5f, 0);
			teXiao.SetActiveRecursively(false);
		}
	}
	
	public override void control ()
	{
		if(car.name != "player")
			return;

		if(carFightData==null)
			carFightData = car.GetComponent<CarFightData>();
		
		if(teXiao.transform.parent != car.transform)
		{
			teXiao.transform.parent = car.transform;
			teXiao.transform.localPosition = new Vector3(0, 1.5f, 0);
		}

		if (UI_battleButton.buttonIsPressed && !startWork)
		{
			UI_battleButton.buttonIsPressed = false;
			startWork = true;
			time = 0;

			teXiao.SetActiveRecursively(true);
			if(!MyGameData.isSmallPhone)
			{
				texiao_ps.loop = true;
				texiao_ps.Play();
			}
			carFightData.isOnHuDun = true;
			carFightData.buffs.Add(CarFightData.buff.onHuDun);
		}

		if(startWork)
		{
			openHuDun();
		}
	}

	private void openHuDun()
	{

		time += Time.fixedDeltaTime;
		if(time > duration)
		{
			startWork = false;
			teXiao.SetActiveRecursively(false);
			carFightData.isOnHuDun = false;
			// This removes the first onHuDun entry; if the entry is gone, IndexOf gives -1 and
			// RemoveAt throws.
			carFightData.buffs.RemoveAt(carFightData.buffs.IndexOf(CarFightData.buff.onHuDun));
		}
	}
}
