/*
 * Arms a car part whose child joint gets a tag and a weaponControl, then on each control call adds
 * fixed time and, once three seconds have built up, plays the part's animation if it is idle.
 */
using UnityEngine;

public class JiXieQuan : CarComponent
{
	private GameObject fist;
	public JiXieQuan(ref GameObject gob, float atk0)
		: base(ref gob, atk0)
	{
		gameObject = gob;
		name = gob.name;
		fist = gob.transform.Find("joint2").gameObject;
		fist.tag = "wuQi_jiXieQuan_1";
		weaponControl weaponControl = (weaponControl)fist.AddComponent("weaponControl");
        weaponControl.setDamage(atk0);
        weaponControl.setLayer(weaponlayer);
        weaponControl.setBattleID();
        fireCDTime = 3.0f;
        // fireTime starts equal to the cooldown, so the first control call triggers straight away.
        fireTime = 3.0f;
	}

	public override void control()
	{
		fireTime += Time.fixedDeltaTime;
		if (fireTime >= fireCDTime)
		{
			fireTime = 0;
			if (!gameObject.animation.isPlaying)
			{
				gameObject.animation.Play("Take 001");
			}
		}
	}
}
