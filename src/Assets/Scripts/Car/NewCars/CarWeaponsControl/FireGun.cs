/*
 * Builds a flame weapon unless the device is flagged as a small phone. It loads an effect prefab
 * under the car part, adds a disabled trigger capsule child that carries a weaponControl, and
 * keeps the effect's ParticleSystem. control plays the fire sound once, enables the capsule and
 * starts either the particle or, if there is none, the effect's legacy animation. On small phones
 * nothing is built and control returns at once, so the unset fields are never used.
 */
using UnityEngine;

public class FireGun : CarComponent
{
	private bool isGatlingOnFire;

	private int bulletFramNum;

	private GameObject fireEffect;

	private CapsuleCollider capsuleCollider;

	private ParticleSystem particle;

	public FireGun(ref GameObject gob, float atk0) : base(ref gob, atk0)
	{
		Debug.Log("name ------------------" + gob.name);
		gameObject = gob;
		name = gob.name;
		gob.name = CarComponent.setCompName();
		// Everything below runs only when not on a small phone, so fireEffect and capsuleCollider
		// stay null otherwise.
		if (!MyGameData.isSmallPhone)
		{
			fireEffect = (GameObject)Object.Instantiate(Resources.Load("effect/teXiao_huoYanQiang_kaiHuo"));
			fireEffect.transform.parent = gameObject.transform;
			fireEffect.transform.localPosition = new Vector3(0f, 0.5f, 1.2f);
			fireEffect.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			particle = fireEffect.GetComponent<ParticleSystem>();
			GameObject colliderObject = new GameObject();
			colliderObject.name = "collider";
			colliderObject.transform.parent = fireEffect.transform;
			colliderObject.transform.localPosition = new Vector3(0f, 0f, 0f);
			capsuleCollider = colliderObject.AddComponent<CapsuleCollider>();
			weaponControl weaponControl = (weaponControl)colliderObject.AddComponent("weaponControl");
			capsuleCollider.tag = "ziDan_huoYanQiang_1";
			capsuleCollider.active = true;
			capsuleCollider.isTrigger = true;
			capsuleCollider.radius = 0.7f;
			capsuleCollider.height = 6f;
			// With a height of 6 centred 3.5 ahead, the capsule spans from 0.5 to 6.5 units in
			// front of the effect.
			capsuleCollider.center = new Vector3(0f, -0.08f, 3.5f);
			// Direction 2 is the Z axis, so the capsule lies along the effect's local forward
			// direction.
			capsuleCollider.direction = 2;
			// The capsule starts disabled so the flame hits nothing until control first runs.
			capsuleCollider.enabled = false;
			weaponControl.setDamage(atk0);
			weaponControl.setLayer(weaponlayer);
			weaponControl.setBattleID();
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
			carAudioController.play(AudioType.s_fire);
		}
		// The capsule is enabled here and is not disabled again anywhere in this class.
		if (!capsuleCollider.enabled)
		{
			capsuleCollider.enabled = true;
		}
		fire(onFire: true);
	}

	/// <summary>
	/// Play is skipped while the effect is already running, so repeated calls each fixed step don't
	/// restart it.
	/// </summary>
	private void fire(bool onFire)
	{
		if (particle != null)
		{
			if (onFire)
			{
				if (!particle.isPlaying)
				{
					particle.Play();
				}
			}
			else
			{
				particle.Stop();
			}
		}
		else if (onFire)
		{
			if (!fireEffect.animation.isPlaying)
			{
				fireEffect.animation.Play("Take 001");
			}
		}
		else
		{
			fireEffect.animation.Stop();
		}
	}
}
