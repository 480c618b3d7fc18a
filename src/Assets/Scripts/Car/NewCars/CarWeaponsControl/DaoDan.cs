/*
 * Launches a missile as soon as the weapon is loaded, then again each time 1.25 s of fixed steps
 * have passed since the last launch. control drives the cycle. missileFire clones a hidden child
 * template, frees it into the world with a slight random tilt, and gives it damage, physics and a
 * collider.
 */
using UnityEngine;

public class DaoDan : CarComponent
{
	private bool reloaded = true;
	private ParticleSystem particle;

	private GameObject bullet_instance;
	private float releaseTime;
	private bool released;
    public DaoDan(ref GameObject gob, float atk0)
        : base(ref gob, atk0)
    {
        Debug.Log("DianZuan ------------------");
		gameObject = gob;
		name = gob.name;
		gob.name = CarComponent.setCompName();
		bullet_instance = gameObject.transform.Find("wuQi_genZhongDaoDan_1_part1").gameObject;
        if (gameObject == null)
        {
            Debug.Log("daodan == null");
        }
    }

    public override void control()
    {
        if (gameObject == null)
        {
            Debug.Log("dianzuan == null");
		}
		else
		{
			// Once reloaded is set after 1.25 s, the next step launches again and resets
			// releaseTime, so the cycle repeats.
			if (reloaded)
			{
				missileFire();
				releaseTime = 0f;
				released = true;
				reloaded = false;
			}
			if (released)
			{
				releaseTime += Time.fixedDeltaTime;
				if (releaseTime > 1.25f)
				{
					bullet_instance.active = true;
					reloaded = true;
				}
			}
		}
	}

	private void missileFire()
	{
		carAudioController.play(AudioType.s_missile);
		bullet_instance.active = false;
		GameObject missile = (GameObject)Object.Instantiate(bullet_instance);
		missile.transform.parent = gameObject.transform;
		missile.name = "missile";
		// Random.Range with ints yields -100 to 99, so each offset lands between -0.01 and 0.0099.
		// These become quaternion x and y with w of 1, giving a small tilt off the weapon's
		// forward.
		float offsetX = Random.Range(-100, 100);
		float offsetY = Random.Range(-100, 100);
		offsetX *= 0.0001f;
		offsetY *= 0.0001f;
		missile.transform.position = bullet_instance.transform.position;
		missile.transform.localRotation = new Quaternion(offsetX, offsetY, 0f, 1f);
		// Unparenting after placement keeps the world pose but detaches the missile from the
		// weapon.
		missile.transform.parent = null;
		GameObject jetEffect;
		if (!MyGameData.isSmallPhone)
		{
			jetEffect = (GameObject)Object.Instantiate(Resources.Load("effect/teXiao_genZhongDaoDan_penQi"));
			jetEffect.transform.parent = missile.transform;
			jetEffect.GetComponent<ParticleSystem>();
			jetEffect.transform.localPosition = new Vector3(0f, 0f, -0.5f);
			jetEffect.transform.localRotation = new Quaternion(0f, 180f, 0f, 0f);
		}
		missile.AddComponent("bulletControl");
		bulletControl bulletControl = (bulletControl)missile.GetComponent("bulletControl");
		bulletControl.setDamage(attack);
		bulletControl.setLayer(weaponlayer);
		missile.AddComponent<Rigidbody>();
		missile.rigidbody.AddForce(missile.transform.forward * 300f);
		missile.transform.rigidbody.useGravity = false;
		SphereCollider sphereCollider = missile.AddComponent<SphereCollider>();
		sphereCollider.active = true;
		sphereCollider.radius = 0.1f;
		sphereCollider.center = new Vector3(0f, 0f, 1.1f);
	}
}
