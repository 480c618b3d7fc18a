/*
 * Fires pairs of projectiles by cloning two child template objects, hiding the templates and
 * launching the clones as gravity-free Rigidbodies with a bulletControl. control advances a
 * ten-step cycle every 0.2 s of fixed time and releases a pair only in the first three steps, so
 * about three pairs go out every two seconds. releaseDarts can release a pair too, and it shares
 * onceReleasedCount with that cycle.
 */
using UnityEngine;

public class XiaoFeiBiao : CarComponent
{
	private bool isLoad = true;

	private GameObject feibiao1;

	private GameObject feibiao2;

	private GameObject feibiaozhijia;

	private bool preRelease;

	private bool released;

	private float releaseTime;

	/// <summary>
	/// The constructor overwrites this with 0.2. It is the length of one step of the firing cycle.
	/// </summary>
	private float fireOnceCDTime = 0.5f;

	/// <summary>
	/// This is the position in control's ten-step cycle. Values 0 to 2 allow a release.
	/// </summary>
	private int onceReleasedCount;

	public XiaoFeiBiao(ref GameObject gob, float atk0) : base(ref gob, atk0)
	{
		Debug.Log("XiaoFeiBiao ------------------");
		gameObject = gob;
		name = gob.name;
		gob.name = CarComponent.setCompName();
		feibiao1 = gameObject.transform.Find("wuQi_xiaoFeiBiao_1_b/wuQi_xiaoFeiBiao_1_b_rotateX/wuQi_xiaoFeiBiao_1_b_weapon_1").gameObject;
		feibiao2 = gameObject.transform.Find("wuQi_xiaoFeiBiao_1_b/wuQi_xiaoFeiBiao_1_b_rotateX/wuQi_xiaoFeiBiao_1_b_weapon_2").gameObject;
		if (gameObject == null)
		{
			Debug.Log("dianzuan == null");
		}
		fireCDTime = 2.0f;
		fireOnceCDTime = 0.2f;
		onceReleasedCount = 0;
	}

	public override void control()
	{
		if (gameObject == null)
		{
			Debug.Log("dianzuan == null");
			return;
		}
		fireTime += Time.fixedDeltaTime;
		if (fireTime >= fireOnceCDTime)
		{
			fireTime = 0;
			// For example, at count 0, 1 and 2 a pair is released. Counts 3 to 9 are silent, and
			// at 10 the count wraps to 0.
			if (onceReleasedCount < 3)
			{
				releaseOneDart();
			}
			onceReleasedCount++;
			if (onceReleasedCount >= 10)
			{
				onceReleasedCount = 0;
			}

		}
		// releaseTime grows only once releaseDarts has set released, and it times the gap between
		// its releases.
		if (preRelease || released)
		{
			releaseTime += Time.fixedDeltaTime;
		}
	}

	public void releaseDarts()
	{
		released = true;
		carAudioController.play(AudioType.s_darts);
		
		// This needs more than 0.3 s since the last manual release and a free slot early in the
		// cycle. A manual release uses up one of control's three slots. On the first call
		// releaseTime is 0, so only the sound plays.
		if (releaseTime > 0.3f && onceReleasedCount < 3)
		{
			releaseTime = 0;
			releaseOneDart();
			onceReleasedCount++;
		}
	}

	public void releaseOneDart()
	{
		// The clones are taken from the templates before the templates are hidden. Later clones
		// come from inactive templates, which is why the clones are set active below.
		GameObject left = (GameObject)Object.Instantiate(feibiao1);
		GameObject right = (GameObject)Object.Instantiate(feibiao2);
		Vector3 forward = gameObject.transform.forward;
		forward.y = 0;
		Vector3 forward1 = gameObject.transform.forward;
		forward1.y = 0;
		forward1.x = forward1.x;
		Vector3 forward2 = gameObject.transform.forward;
		forward2.y = 0;
		forward2.x = forward2.x;
		feibiao1.active = false;
		feibiao2.active = false;
		left.active = true;
		right.active = true;
		// Each clone is placed under the template's parent so the offset is relative to the
		// template. It is then detached so it flies free of the car.
		left.transform.parent = feibiao1.transform.parent;
		left.transform.localPosition = feibiao1.transform.localPosition + forward1 * 1f;
		left.transform.localEulerAngles = Vector3.zero;
		left.transform.parent = null;
		left.AddComponent<Rigidbody>();
		left.transform.rigidbody.useGravity = false;
		// The velocity is the car's forward direction with y zeroed, times 50. It is not
		// normalised, so a tilted car gives a slower shot.
		left.transform.rigidbody.velocity = forward * 50f;
		right.transform.parent = feibiao2.transform.parent;
		right.transform.localPosition = feibiao2.transform.localPosition + forward2 * 2f;
		right.transform.localEulerAngles = Vector3.zero;
		right.transform.parent = null;
		right.AddComponent<Rigidbody>();
		right.transform.rigidbody.useGravity = false;
		right.transform.rigidbody.velocity = forward * 50f;
		left.name = "xiaoFeiBiao";
		right.name = "xiaoFeiBiao";
		bulletControl bulletControl1 = (bulletControl)left.AddComponent("bulletControl");
		bulletControl bulletControl2 = (bulletControl)right.AddComponent("bulletControl");
		bulletControl1.setDamage(attack);
		bulletControl2.setDamage(attack);
		bulletControl1.setLayer(weaponlayer);
		bulletControl2.setLayer(weaponlayer);
	}
}
