/*
 * Fires a stream of bullets while control is called each fixed step, and does nothing on small
 * phones. The first call starts the firing sound once. gatlingFire then spins the barrel and
 * muzzle effect every step and spawns a forward-pushed bullet on every sixth step, with an
 * occasional tail effect.
 */
using UnityEngine;

public class Gatling : CarComponent
{
	private GameObject gatlingFireEffect;

	private GameObject gatlingBarrel;

	private bool isGatlingOnFire;

	private int bulletFramNum;

	private GameObject bulletInstance;

	public Gatling(ref GameObject gob, float atk0)
		: base(ref gob, atk0)
	{
		Debug.Log("Gatling ------------------");
		gameObject = gob;
		name = gob.name;
		gob.name = CarComponent.setCompName();
		gatlingBarrel = gameObject.transform.Find("wuQi_jiaTeLin_1_qiangGan").gameObject;
		// The muzzle effect exists only off small phones, so gatlingFire checks it for null.
		if (!MyGameData.isSmallPhone)
		{
			GameObject effectPrefab = (GameObject)Resources.Load("effect/teXiao_jiaTeLin_kaiHuo");
			gatlingFireEffect = (GameObject)Object.Instantiate(effectPrefab);
			gatlingFireEffect.active = false;
			gatlingFireEffect.transform.parent = gameObject.transform;
			gatlingFireEffect.transform.localPosition = new Vector3(0f, 0.65f, 1.6f);
			gatlingFireEffect.transform.localRotation = Quaternion.identity;
		}
	}

	public override void control()
	{
		if (MyGameData.isSmallPhone)
		{
			return;
		}
		if (!isGatlingOnFire)
		{
			isGatlingOnFire = true;
			carAudioController.play(AudioType.s_gatlin);
		}
		gatlingFire(onFire: true);
	}

	private void gatlingFire(bool onFire)
	{
		if (onFire)
		{
			if (gatlingFireEffect != null)
			{
				gatlingFireEffect.active = true;
				// Rotate takes degrees: at a 0.02 s step the effect turns 200° and the barrel 20°
				// per step. The barrel gets another 20° on steps that fire.
				gatlingFireEffect.transform.Rotate(Vector3.forward * Time.fixedDeltaTime * 10000f);
			}
			gatlingBarrel.transform.Rotate(Vector3.forward * Time.fixedDeltaTime * 1000f);
			// bulletFramNum starts at 0, so the first step fires, then steps 6, 12 and so on.
			if (bulletFramNum % 6 == 0)
			{
				if (gatlingFireEffect != null)
				{
					gatlingFireEffect.active = true;
				}
				GameObject bullet;
				if (!MyGameData.isSmallPhone)
				{
					gatlingBarrel.transform.Rotate(Vector3.forward * Time.fixedDeltaTime * 1000f);
					bullet = (GameObject)Object.Instantiate(Resources.Load("effect/teXiao_jiaTeLin_ziDan"));
				}
				else
				{
					// This branch keeps one template parked at y -100 and clones it for each
					// bullet.
					if (bulletInstance == null)
					{
						bulletInstance = (GameObject)Object.Instantiate(Resources.Load("effect/teXiao_jiaTeLin_ziDan_xiaoY"));
						bulletInstance.transform.position = new Vector3(0f, -100f, 0f);
					}
					bullet = (GameObject)Object.Instantiate(bulletInstance);
				}
				bullet.transform.parent = gameObject.transform;
				bullet.name = "gatling_bullet";
				float offsetX = Random.Range(-100, 100);
				float offsetY = Random.Range(-100, 100);
				offsetX *= 0.0001f;
				offsetY *= 0.0001f;
				bullet.transform.localPosition = new Vector3(0f, 0.6f, 0f);
				// The offsets are -0.01 to 0.0099 degrees, giving a very slight spread.
				bullet.transform.localEulerAngles = new Vector3(offsetX, offsetY, 0f);
				bullet.transform.parent = null;
				bulletControl bulletControl = (bulletControl)bullet.gameObject.AddComponent("bulletControl");
				bulletControl.setDamage(attack);
				bulletControl.setLayer(weaponlayer);
				bullet.AddComponent<Rigidbody>();
				bullet.rigidbody.AddForce(bullet.transform.forward * 3000f);
				bullet.transform.rigidbody.useGravity = false;
				// Because it is nested in the every-sixth check, a tail appears only at counts
				// divisible by both 6 and 100, that is 0, 300, 600 and so on. The tail detaches
				// and destroys itself after 1 s.
				if (!MyGameData.isSmallPhone && bulletFramNum % 100 == 0)
				{
					GameObject tailEffect = (GameObject)Object.Instantiate(Resources.Load("effect/teXiao_jiaTeLin_ziDan_weiJi"));
					tailEffect.transform.parent = bullet.transform;
					tailEffect.transform.localPosition = new Vector3(0f, 0f, 0.5f);
					tailEffect.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
					tailEffect.AddComponent<SelfDestory>().setSelfDestoryTime(1f);
					tailEffect.transform.parent = null;
					tailEffect.layer = 0;
				}
			}
			bulletFramNum++;
		}
		else if (gatlingFireEffect != null)
		{
			gatlingFireEffect.active = false;
		}
	}
}
