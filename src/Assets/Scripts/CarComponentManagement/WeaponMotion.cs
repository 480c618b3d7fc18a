/*
 * Defines the motion of single weapons as CarComponent subclasses. Each constructor keeps the
 * part's GameObject and finds its named child parts. It then either attaches a weaponControl
 * carrying damage and layer to the striking part, or keeps a child as the template for
 * projectiles. control() advances by Time.fixedDeltaTime on each call. ChangJu loops its animation
 * and sound, ZaChui and Lunchui move parts directly, and Cannon and BuLeiQi count a cooldown and
 * spawn projectiles.
 */
using System;
using UnityEngine;
public class ChangJu :CarComponent
{
  GameObject juTiao;
    bool startWork;
	public ChangJu ( ref GameObject gob,float atk0):base(ref gob,atk0)
	{
        Debug.Log("ChangJu ------------------");
		gameObject=gob;
        name=gob.name;
		gob.name=setCompName();
        // The child wuQi_changJu_2 carries the damage script; Find returns null if no child has
        // that name, and .gameObject then throws.
        juTiao = gob.transform.Find("wuQi_changJu_2").gameObject;
        MeshCollider meshCollider = juTiao.GetComponent<MeshCollider>();
        weaponControl weacon = (weaponControl)juTiao.AddComponent("weaponControl");
        weacon.setDamage(atk0);
        weacon.setLayer(weaponlayer);
        weacon.setBattleID();
	}

	/// <summary>
	/// The first call starts the air sound; later calls restart it whenever it stops and replay
	/// "Take 001" whenever the animation is idle, so both loop for as long as control is called.
	/// </summary>
	public override void control ()
	{
        if (startWork == false)
        {
            startWork = true;
            
           carAudioController.play(AudioType.s_air);
        }
        if (startWork && !carAudioController.IsAudioPlaying(AudioType.s_air))
        {
            carAudioController.play(AudioType.s_air);
        }
        if (!gameObject.animation.isPlaying)
        {
            gameObject.animation.Play("Take 001");
        }
	}
}
public class ZaChui : CarComponent
{
	GameObject chuitou;
	/// <summary>
	/// back raises the head slowly, and attack swings it down fast.
	/// </summary>
	private enum chuiziState
	{
		back,
		attack
	}
	float time;
	float euler;
	chuiziState state=chuiziState.attack;
	float perAttackTime=3;
		
		
		
		
	public ZaChui(ref GameObject gob,float atk0):base(ref gob,atk0)
		{
			gameObject=gob;
            name=gob.name;
            gob.name=setCompName();
			chuitou=gameObject.transform.FindChild("wuQi_zaChui_1_a").gameObject;
			weaponControl weacon = (weaponControl)chuitou.AddComponent("weaponControl");
            weacon.setDamage(atk0);
            weacon.setLayer(weaponlayer);
            weacon.setBattleID();
		}
	public override void control ()
	{
		time+=Time.fixedDeltaTime;
		// Unity reports angles in 0..360, so values above 180 are folded to negative: 350 becomes
		// -10. When the y angle reads exactly 180, 90 is added.
		euler=chuitou.transform.localEulerAngles.x;
		if(euler>180){
			euler-=360;
		}
		euler+=90*((chuitou.transform.localEulerAngles.y == 180)?1:0);
		if(state==ZaChui.chuiziState.back){
			// The back step is 1.8 times fixedDeltaTime and the attack step 21.6 times, so the
			// strike is 12 times faster. The head turns back at euler >= 75 and swings again at
			// euler <= -50.
			chuitou.transform.RotateAroundLocal(Vector3.right,-Time.fixedDeltaTime*180*0.5f*0.02f);
			if(time>0 && euler<=-50){
				this.state=ZaChui.chuiziState.attack;
				time=0;
			}
		}
		if(state==ZaChui.chuiziState.attack){
			chuitou.transform.RotateAroundLocal(Vector3.right,Time.fixedDeltaTime*180*0.5f*6*0.02f*2);
			if(time>0 && euler>=75){
				this.state=ZaChui.chuiziState.back;
				time=0;
			}
		}

	}
}
public class Lunchui : CarComponent
{
    GameObject lunchuiGan;
    GameObject lunchuiCui;
    GameObject lunChuiShengzi;
    GameObject lunChuiQiu;
    float time;
    Vector3 qiuOriginPos;
    Vector3 shengziOriginPos;

    public Lunchui(ref GameObject gob, float atk0)
        : base(ref gob, atk0)
    {
        gameObject = gob;
        gob.name = setCompName();
        lunchuiGan = gameObject.transform.Find("wuQi_lunChui_1_part1").gameObject;
        lunchuiCui = gameObject.transform.Find("wuQi_lunChui_1_part2").gameObject;
        lunChuiShengzi = lunchuiCui.transform.Find("wuQi_lunChui_1_part2_a").gameObject;
        lunChuiQiu = lunchuiCui.transform.Find("wuQi_lunChui_1_part2_b").gameObject;

        qiuOriginPos = lunChuiQiu.transform.localPosition;
        shengziOriginPos = lunChuiShengzi.transform.localPosition;
        weaponControl weacon = (weaponControl)lunChuiQiu.AddComponent("weaponControl");
        weacon.setDamage(atk0);
        weacon.setLayer(weaponlayer);
        weacon.setBattleID();
    }

    public override void control()
    {
        time += Time.fixedDeltaTime;
        // Spin about the handle ramps linearly to 800 degrees per second over the first 3 seconds,
        // then holds. Example: at time 1.5 the rate is 400, or 8 degrees per step with
        // fixedDeltaTime 0.02.
        if (time < 3)
        {
            gameObject.transform.RotateAround(lunchuiGan.transform.position, gameObject.transform.up, Time.fixedDeltaTime * 800 * (time / 3));
        }
        else
        {
            gameObject.transform.RotateAround(lunchuiGan.transform.position, gameObject.transform.up, Time.fixedDeltaTime * 800);
        }

        // The angle is folded so that 350 and 10 both read as 10; the chain part keeps tilting
        // only while that value is under 90.
        float euler = lunchuiCui.transform.localRotation.eulerAngles.x;
        if (euler > 180)
        {
            euler = 360 - euler;
        }
        if (euler < 90)
        {
            lunchuiCui.transform.RotateAround(gameObject.transform.right, - Time.fixedDeltaTime * 1f);
        }
        // Over the same 3 seconds the ball moves from its start height to -7, and the rope
        // stretches from scale 1 to 5 while sliding to -16.33; at time 1.5 the rope's y scale is
        // 3. time is never reset, so after 3 seconds these hold their final values.
        if (time < 3)
        {
            lunChuiQiu.transform.localPosition = new Vector3(qiuOriginPos.x,qiuOriginPos.y + (-7-qiuOriginPos.y)*(time/3),qiuOriginPos.z);
            lunChuiShengzi.transform.localScale = new Vector3(1, 1 + 4 * (time / 3), 1);
            lunChuiShengzi.transform.localPosition = new Vector3(shengziOriginPos.x,shengziOriginPos.y + (-16.33F - shengziOriginPos.y) * (time / 3),shengziOriginPos.z);
        }
        else
        {
            lunChuiQiu.transform.localPosition = new Vector3(qiuOriginPos.x, -7, qiuOriginPos.z);
            lunChuiShengzi.transform.localScale = new Vector3(1, 5, 1);
            lunChuiShengzi.transform.localPosition = new Vector3(shengziOriginPos.x, -16.33F, shengziOriginPos.z);
        }
    }
}
public class Cannon:CarComponent
{
	bool isOnFire=false;
	int bulletFramNum=0;
	GameObject fireEffect;
	ParticleSystem particle;
    GameObject bullet_instance;
    public Cannon ( ref GameObject gob,float atk0):base(ref gob,atk0)
	{
        Debug.Log("name ------------------" + gob.name);
        gameObject = gob;
        name=gob.name;
        gob.name = setCompName();
        // On small phones the muzzle effect is skipped, leaving particle null, which fire checks
        // before playing.
        if (!MyGameData.isSmallPhone)
        {
            fireEffect = (GameObject)GameObject.Instantiate(Resources.Load("effect/teXiao_jiaNongPao_kaiHuo"));
            fireEffect.transform.parent = gameObject.transform;
            fireEffect.transform.localPosition = new Vector3(0.0F, 0.6f, 2.5f);
            fireEffect.transform.localRotation = new Quaternion(0.0F, 0, 0, 0);
            particle = fireEffect.GetComponent<ParticleSystem>();
        }
        bullet_instance = gameObject.transform.Find("wuQi_jiaNongPao_1_paoDan").gameObject;
        // fireCDTime is 10/7 seconds, about 0.7 shots per second.
        fireCDTime = 1.4285714285714285714285714285714F;
	}
	
	public override void control ()
	{
        if (gameObject == null)
        {
            Debug.Log("gameObject == null");
            return;
        }
        fireTime += Time.fixedDeltaTime;
        if (fireTime >= fireCDTime)
        {
            fireTime = 0;
            fire();
        }

	}
    public void fire()
    {
        // The sound plays on every call, but a shell is spawned only when the firing animation is
        // not already playing.
        carAudioController.play(AudioType.s_cannon);
        
        if (gameObject.transform.animation.isPlaying != true)
        {

            gameObject.transform.animation.Play("Take 001");
            if (particle != null)
            {
                particle.Play();
            }
            GameObject newBullet = (GameObject)GameObject.Instantiate(bullet_instance);
            newBullet.transform.parent = gameObject.transform;

            newBullet.name = "cannon_bullet";
            // Integer Random.Range excludes its max, so each offset is -100..99, scaled to
            // -0.01..0.0099 degrees of spread.
            float randomX = UnityEngine.Random.Range(-100, 100);
            float randomY = UnityEngine.Random.Range(-100, 100);
            randomX *= 0.0001f;
            randomY *= 0.0001f;
            // The shell is placed while parented so it takes the cannon's orientation, then
            // unparented so it flies on its own.
            newBullet.transform.localPosition = new Vector3(0, 0.53f, 0);
            newBullet.transform.localEulerAngles = new Vector3(randomX, randomY, 0);
            newBullet.transform.parent = null;

            GameObject partical;
            if (!MyGameData.isSmallPhone)
            {
                partical = (GameObject)GameObject.Instantiate(Resources.Load("effect/teXiao_jiaNongPao_paoDan_weiJi"));
                partical.transform.parent = newBullet.transform;
                partical.transform.localPosition = new Vector3(0.0F, 0, 0);
                partical.transform.localRotation = new Quaternion(0.0F, 0, 0, 0);
                partical.layer = 0;
            }

            bulletControl bul = (bulletControl)newBullet.AddComponent("bulletControl");
            bul.setDamage(attack);
            bul.setLayer(weaponlayer);
            // The Rigidbody is added without gravity and pushed with force 3000 along its forward
            // axis, so the shell flies straight; its collider is made solid so it hits rather than
            // passes through.
            newBullet.AddComponent<Rigidbody>();
            newBullet.rigidbody.AddForce(newBullet.transform.forward * 3000);
            newBullet.transform.rigidbody.useGravity = false;
            newBullet.GetComponent<MeshCollider>().isTrigger = false;
        }
    }
}
public class BuLeiQi : CarComponent
{
    bool isOnFire = false;
    int bulletFramNum = 0;
    GameObject fireEffect;
    ParticleSystem particle;
    GameObject bullet_instance;
    public BuLeiQi(ref GameObject gob, float atk0)
        : base(ref gob, atk0)
    {
        Debug.Log("name ------------------" + gob.name);
        gameObject = gob;
        name = gob.name;
        bullet_instance = gameObject.transform.Find("wuQi_buLeiQi_1_b").gameObject;
        // One mine every 2 seconds.
        fireCDTime = 2.0F;
    }

    public override void control()
    {
        if (gameObject == null)
        {
            Debug.Log("gameObject == null");
            return;
        }
        fireTime += Time.fixedDeltaTime;
        if (fireTime >= fireCDTime)
        {
            fireTime = 0;
            fire();
        }

    }

    public void fire()
    {
        GameObject newBullet = (GameObject)GameObject.Instantiate(bullet_instance);
        newBullet.transform.parent = gameObject.transform;
        newBullet.name = "buleiqi_bullet";
        float randomX = UnityEngine.Random.Range(-100, 100);
        float randomY = UnityEngine.Random.Range(-100, 100);
        // Offsets of -100..99 scaled by 0.00001 keep the rotation quaternion close to identity.
        randomX *= 0.00001f;
        randomY *= 0.00001f;

        newBullet.transform.localPosition = new Vector3(0, 0.60f, 2.5f);
        newBullet.transform.eulerAngles = new Vector3(-30, 0, 0);
        newBullet.transform.localRotation = new Quaternion(randomX, randomY, 0, 1);
        newBullet.transform.parent = null;

        bulletControl bul = newBullet.AddComponent<bulletControl>();
        bul.setDamage(attack);
        bul.setLayer(weaponlayer);
        newBullet.AddComponent<Rigidbody>();
        // Launch force is random from 1000 to 2999; with gravity on, each mine arcs and lands at a
        // different distance.
        int force = UnityEngine.Random.Range(1000, 3000);
        newBullet.rigidbody.AddForce(newBullet.transform.forward * force);
        newBullet.transform.rigidbody.useGravity = true;
        newBullet.GetComponent<MeshCollider>().isTrigger = false;
    }

}
