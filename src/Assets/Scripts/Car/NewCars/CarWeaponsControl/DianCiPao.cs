/*
 * Fires a charged shot every four seconds. control counts fireTime and, on each wrap, restarts the
 * charge animation and particle effect and sets preRelease. preReleaseDianCiPao then waits 0.5 s
 * before releasedianCiPaoDan spawns a long trigger projectile. That projectile carries damage and
 * a reference to the muzzle effect object.
 */
using UnityEngine;

public class DianciPao : CarComponent
{
	private GameObject effect;

	private ParticleSystem particle;

	private GameObject dianCiPaoDan;
	private bool preRelease;

	private bool released;

	private float releaseTime;

	private float cdTime;

	private bool isGatlingOnFire;

	private int bulletFramNum;

	public DianciPao(ref GameObject gob, float atk0) : base(ref gob, atk0)
	{
		gameObject = gob;
		name = gob.name;
		gob.name = CarComponent.setCompName();
		// On small phones an empty object takes the muzzle position instead, and particle stays
		// null.
		if (!MyGameData.isSmallPhone)
		{
			effect = (GameObject)Object.Instantiate(Resources.Load("effect/teXiao_dianCiPao_kaiHuo"));
			effect.transform.parent = gameObject.transform;
			effect.transform.localPosition = new Vector3(0f, 1f, 1.2f);
			effect.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
			particle = effect.GetComponent<ParticleSystem>();
			particle.loop = false;
			particle.Stop();
		}
		else
		{
			effect = new GameObject();
			effect.transform.parent = gameObject.transform;
			effect.transform.localPosition = new Vector3(0f, 1f, 1.2f);
			effect.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
		}
		fireTime = 0f;
		fireCDTime = 4f;
	}

	public override void control()
	{
		if (gameObject == null)
		{
			Debug.Log("diancipaofashe == null");
			return;
		}
		fireTime += Time.fixedDeltaTime;
		if (fireTime >= fireCDTime)
		{
			fireTime = 0f;
			releaseTime = 0f;
			if (gameObject.transform.animation.isPlaying)
			{
				gameObject.transform.animation.Stop();
			}
			// The animation restart depends on particle existing, so on small phones only the
			// timing runs.
			if (particle != null)
			{
				if (particle.isPlaying)
				{
					particle.Stop();
				}
				gameObject.transform.animation.Play("Take 001");
				particle.loop = true;
				particle.Play();
			}
			preRelease = true;
			released = false;
		}
		if (preRelease)
		{
			preReleaseDianCiPao();
		}
	}

	public void preReleaseDianCiPao()
	{
		float deltaTime = Time.fixedDeltaTime;
		releaseTime += Time.fixedDeltaTime;
		if (releaseTime > 0.5f)
		{
			releasedianCiPaoDan();
			if (particle != null && particle.isPlaying)
			{
				particle.Stop();
			}
			preRelease = false;
			released = true;
		}
	}

	private void releasedianCiPaoDan()
	{
		carAudioController.play(AudioType.s_lasergun);
		dianCiPaoDan = (GameObject)Object.Instantiate(Resources.Load("effect/teXiao_dianCiPao_paoDan"));
		dianCiPaoDan.transform.parent = gameObject.transform;
		dianCiPaoDan.transform.localPosition = new Vector3(0f, 0.9f, 1.2f);
		dianCiPaoDan.transform.localRotation = Quaternion.identity;
		// The projectile is placed relative to the weapon first, then detached so it keeps that
		// world pose.
		dianCiPaoDan.transform.parent = null;
		// direction 2 lays the capsule along local Z. Height 40 centred 20 ahead spans from the
		// launch point to 40 units forward, with radius 0.5.
		CapsuleCollider capsuleCollider = dianCiPaoDan.AddComponent<CapsuleCollider>();
		// Setting tag through the collider sets the tag of the projectile object itself.
		capsuleCollider.tag = "ziDan_dianCiPao_1";
		capsuleCollider.active = true;
		capsuleCollider.isTrigger = true;
		capsuleCollider.radius = 0.5f;
		capsuleCollider.height = 40f;
		capsuleCollider.center = new Vector3(0f, -0.08f, 20f);
		capsuleCollider.direction = 2;
		bulletControl bulletControl = (bulletControl)dianCiPaoDan.AddComponent("bulletControl");
		bulletControl.setDamage(attack);
		bulletControl.setLayer(weaponlayer);
		bulletControl.setBattleID();
		DianCiPaoControl dianCiPaoControl = dianCiPaoDan.AddComponent<DianCiPaoControl>();
		dianCiPaoControl.effe = effect.transform;
		// The projectile's name is tied to the object two levels up from the weapon, when that
		// object exists.
		if (gameObject.transform.parent.parent != null)
		{
			dianCiPaoDan.name = "dianCiPaoDan_" + gameObject.transform.parent.parent.name;
		}
	}
}
