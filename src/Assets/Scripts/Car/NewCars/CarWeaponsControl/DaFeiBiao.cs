/*
 * Runs a timed launch cycle for a weapon with two paired parts, stepped by Time.fixedDeltaTime. A
 * one-second fire timer arms a launch only while isLoad is set. preReleaseDarts swings the two
 * groups out and back. releaseDarts clones the two launch meshes into free objects that carry
 * damage. controlFly calls reload two seconds into the cycle. The flags preRelease and released,
 * with releaseTime, carry the cycle from one step to the next.
 */
using UnityEngine;

public class DaFeiBiao : CarComponent
{
	private bool isLoad = true;

	private GameObject feibiao1;

	private GameObject feibiaogan1;

	private GameObject feibiao2;

	private GameObject feibiaogan2;

	private GameObject feibiaoTotal1;

	private GameObject feibiaoTotal2;

	private GameObject feibiaozhijia;

	private float preTime = 0.3f;

	private bool preRelease;

	private bool released;

	private float releaseTime;
	
	private float cdTime = 1.0f;
	/// <summary>
	/// Keeps the original name in name and renames the object through setCompName. It then caches
	/// the holder, the two pivot groups and the meshes inside them by fixed hierarchy paths.
	/// </summary>
	public DaFeiBiao(ref GameObject gob, float atk0) : base(ref gob, atk0)
	{
		Debug.Log("DaFeiBiao ------------------");
		gameObject = gob;
		name = gob.name;
		gob.name = CarComponent.setCompName();
		Debug.Log("gob: " + gob.name);
		feibiaozhijia = gameObject.transform.Find("wuQi_daFeiBiao_1_a").gameObject;
		feibiaoTotal1 = gameObject.transform.Find("wuQi_daFeiBiao_1_b/wuQi_daFeiBiao_1_b_1").gameObject;
		feibiaoTotal2 = gameObject.transform.Find("wuQi_daFeiBiao_1_b/wuQi_daFeiBiao_1_b_2").gameObject;
		feibiao1 = gameObject.transform.Find("wuQi_daFeiBiao_1_b/wuQi_daFeiBiao_1_b_1/polySurface8").gameObject;
		feibiaogan1 = gameObject.transform.Find("wuQi_daFeiBiao_1_b/wuQi_daFeiBiao_1_b_1/polySurface15").gameObject;
		feibiao2 = gameObject.transform.Find("wuQi_daFeiBiao_1_b/wuQi_daFeiBiao_1_b_2/polySurface9").gameObject;
		feibiaogan2 = gameObject.transform.Find("wuQi_daFeiBiao_1_b/wuQi_daFeiBiao_1_b_2/polySurface16").gameObject;
		fireCDTime = 1.0f;
	}

	public override void control()
	{
		if (gameObject == null)
		{
			Debug.Log("dianzuan == null");
			return;
		}
		// The fire timer runs apart from the cycle. If it wraps while a launch is still underway,
		// isLoad is false and that wrap is skipped, so the next launch waits for the first wrap
		// after reload.
		fireTime += Time.fixedDeltaTime;
		if (fireTime >= fireCDTime)
		{
			fireTime = 0;
			if (isLoad)
			{
				isLoad = false;
				preRelease = true;
				released = false;
			}
		}
		// releaseTime advances before preReleaseDarts reads it, so the first swing step already
		// sees one step elapsed.
		if (preRelease || released)
		{
			releaseTime += Time.fixedDeltaTime;
		}
		if (preRelease)
		{
			preReleaseDarts();
		}
		if (released)
		{
			controlFly();
		}
	}

	public void preReleaseDarts()
	{
		feibiao1.active = false;
		feibiao2.active = false;
		// There are two phases: up to 0.2 s the groups turn away from each other, then they turn
		// back at double rate. At a 0.02 s step that is roughly ten steps of 0.06 out and six of
		// 0.12 back, with the launch just past 0.3 s.
		float angle = 3f * Time.fixedDeltaTime;
		Vector3 up = gameObject.transform.up;
		if (releaseTime <= 0.2f)
		{
			feibiaoTotal1.transform.RotateAroundLocal(up, angle * -1f);
			feibiaoTotal2.transform.RotateAroundLocal(up, angle);
		}
		else
		{
			feibiaoTotal1.transform.RotateAroundLocal(up, angle * 2f);
			feibiaoTotal2.transform.RotateAroundLocal(up, angle * -2f);
			if (releaseTime > 0.3f)
			{
				releaseDarts();
				preRelease = false;
				released = true;
			}
		}
	}

	public void releaseDarts()
	{
		carAudioController.play(AudioType.s_dartb);
		Vector3 forward = gameObject.transform.forward;
		forward.y = 0f;
		Vector3 leftForward = gameObject.transform.forward;
		leftForward.y = 0f;
		leftForward.z -= 0.5f;
		Vector3 rightForward = gameObject.transform.forward;
		rightForward.y = 0f;
		rightForward.z -= 0.5f;
		// Hiding the originals first means the clones copy the inactive state and are switched on
		// below. The originals stay hidden until reload.
		feibiao1.active = false;
		feibiao2.active = false;
		GameObject leftDart = (GameObject)Object.Instantiate(feibiao1);
		GameObject rightDart = (GameObject)Object.Instantiate(feibiao2);
		// Each clone sits two levels below a fresh root at the original's world position, with
		// zero local offsets. The root carries daFeiBiaoControl, which is given the car's
		// transform.
		GameObject leftRoot = new GameObject();
		GameObject rightRoot = new GameObject();
		GameObject leftSon = new GameObject();
		GameObject rightSon = new GameObject();
		leftDart.active = true;
		rightDart.active = true;
		leftRoot.transform.position = feibiao1.transform.position;
		rightRoot.transform.position = feibiao2.transform.position;
		leftDart.transform.parent = leftSon.transform;
		rightDart.transform.parent = rightSon.transform;
		leftSon.transform.parent = leftRoot.transform;
		rightSon.transform.parent = rightRoot.transform;
		leftRoot.name = "left";
		rightRoot.name = "right";
		leftSon.name = "left_son";
		rightSon.name = "right_son";
		leftDart.name = "left_grandChild";
		rightDart.name = "right_grandChild";
		leftSon.transform.localPosition = Vector3.zero;
		rightSon.transform.localPosition = Vector3.zero;
		leftDart.transform.localPosition = Vector3.zero;
		rightDart.transform.localPosition = Vector3.zero;
		leftRoot.AddComponent<daFeiBiaoControl>().setFatherCar(car.transform);
		rightRoot.AddComponent<daFeiBiaoControl>().setFatherCar(car.transform);
		TrailRenderer leftTrail = leftDart.GetComponent<TrailRenderer>();
		TrailRenderer rightTrail = rightDart.GetComponent<TrailRenderer>();
		leftTrail.enabled = true;
		rightTrail.enabled = true;
		leftDart.AddComponent<Rigidbody>();
		leftDart.transform.rigidbody.useGravity = false;
		rightDart.AddComponent<Rigidbody>();
		rightDart.transform.rigidbody.useGravity = false;
		bulletControl leftBullet = (bulletControl)leftDart.AddComponent("bulletControl");
		bulletControl rightBullet = (bulletControl)rightDart.AddComponent("bulletControl");
		leftBullet.setDamage(attack);
		rightBullet.setDamage(attack);
		leftBullet.setLayer(weaponlayer);
		rightBullet.setLayer(weaponlayer);
	}

	public void controlFly()
	{
		if (releaseTime > 2f)
		{
			reload();
		}
	}

	/// <summary>
	/// Returns the weapon to its armed pose: it shows the meshes, zeroes both group rotations and
	/// clears releaseTime so the next swing's timing starts from zero.
	/// </summary>
	public void reload()
	{
		isLoad = true;
		feibiao1.active = true;
		feibiao2.active = true;
		feibiaoTotal1.transform.localRotation = Quaternion.identity;
		feibiaoTotal2.transform.localRotation = Quaternion.identity;
		released = false;
		releaseTime = 0f;
	}
}
