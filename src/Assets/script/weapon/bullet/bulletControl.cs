/*
 * Sets up each fired projectile from its object name. On start it gets a SelfDestory timer,
 * continuous collision detection, a damage value and a weapon tag. Missiles are pushed along their
 * forward axis on every physics step. Any collision destroys the projectile and, except on small
 * phones, spawns a hit effect at its position that removes itself through SelfDestory.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class bulletControl : MonoBehaviour {

    public float damage;                  //武器伤害,初始化时需要给出初始值

	public int battleID;//区分已装备武器id

	public void setBattleID(){
		// The post-increment hands each caller the counter's current value and then advances it,
		// so successive calls get ids such as 0, 1, 2.
		battleID = BattleControlCenter.nameCount++;
	}

    void Start()
    {
        gameObject.AddComponent("SelfDestory");
        // Without a Rigidbody the method stops here, and the damage and tag below are left
        // unchanged.
        if(gameObject.GetComponent<Rigidbody>() == null)//不存在刚体组件，可能出错
        {
            return;
        }
        MeshCollider collider = gameObject.GetComponent<MeshCollider>();
        // Continuous dynamic detection stops fast projectiles from passing through thin colliders
        // between physics steps.
        gameObject.rigidbody.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;

        // Names not listed keep the damage and tag they already had. For listed names these values
        // replace anything passed to setDamage before Start ran.
        switch (name)
        {
            case "missile":
                damage = 20;
                gameObject.tag = "ziDan_genZhongDaoDan_1";
                break;
            case "gatling_bullet":
                damage = 3;
                gameObject.tag = "ziDan_jiaTeLin_1";
                break;
            case "cannon_bullet":
                damage = 30;
                gameObject.tag = "ziDan_jiaNongPao_1";
                break;
            case "left_grandChild":
                damage = 30;
                gameObject.tag = "ziDan_daFeiBiao_1";
                break;

            case "right_grandChild":
                damage = 30;
                gameObject.tag = "ziDan_daFeiBiao_1";
                break;

            case "dianCiPaoDan":
                damage = 30;
                gameObject.tag = "ziDan_dianCiPao_1";
                break;
            case "xiaoFeiBiao":
                damage = 30;
                gameObject.tag = "ziDan_xiaoFeiBiao_1";
                break;

            case "buleiqi_bullet":
                damage = 30;
                gameObject.tag = "ziDan_buLeiQi_1";
                break;
        }

    }

    public void setDamage(float damage0)
    {
        damage = damage0;
    }
	
	private void FixedUpdate(){
		if (this.name == "missile") {
			if(gameObject.rigidbody != null){
				// Force is added on every fixed step, so the missile keeps speeding up in whatever
				// direction it currently faces.
				gameObject.rigidbody.AddForce(gameObject.transform.forward * 100);
			}else{
				Debug.Log("gameObject.rigidbody == null");
			}
		}
	}

    void OnCollisionEnter(Collision collision)//炸弹打中目标，炸弹消失
    {
        GameObject effect = null;
        switch (name)
        {
			case "missile": 
				// On small phones no effect is made, effect stays null, and only the bullet is
				// destroyed.
				if (!MyGameData.isSmallPhone) {
					effect = (GameObject)Instantiate(Resources.Load("effect/teXiao_jiaNongPao_baoZha"));
					effect.AddComponent("SelfDestory");
				}
                break;
			case "gatling_bullet":
				if (!MyGameData.isSmallPhone) {
					effect = (GameObject)Instantiate(Resources.Load("effect/teXiao_jiaTeLin_huoHua"));
					effect.AddComponent("SelfDestory");
				}
				break;
			case "cannon_bullet":
				if (!MyGameData.isSmallPhone) {
					effect = (GameObject)Instantiate(Resources.Load("effect/teXiao_jiaNongPao_baoZha"));// 特效
					effect.AddComponent("SelfDestory");
				}
				break;
			case "left_grandChild"://折叠刀-左飞刀
				if (!MyGameData.isSmallPhone) {
					effect = (GameObject)Instantiate(Resources.Load("effect/teXiao_jiaTeLin_huoHua"));
					effect.AddComponent("SelfDestory");
				}
				break;
			case "right_grandChild"://右飞到
				if (!MyGameData.isSmallPhone) {
					effect = (GameObject)Instantiate(Resources.Load("effect/teXiao_jiaTeLin_huoHua"));
					effect.AddComponent("SelfDestory");
				}
				break;
			default:
				if (!MyGameData.isSmallPhone) {
					effect = (GameObject)Instantiate(Resources.Load("effect/teXiao_jiaTeLin_huoHua"));
					effect.AddComponent("SelfDestory");
				}
				break;
        }
        if (effect != null)
        {
            // The rename happens before the added SelfDestory runs its Start, so the effect's
            // lifetime comes from the _effect name. For example, missile_effect lives 1 s.
            effect.name = name + "_effect";
            effect.transform.position = transform.position;
        }
        Destroy(gameObject);
    }
    void OnCollisionExit(Collision collision)
    {
    }
    void OnCollisionStay(Collision collision)
    {
    }
    private void missileExplode(Collision collision)
    {
        if (MyGlobal.enemy_hp > 0)
        {
            // Damage is truncated to an int, so 3.7 removes 3 hp. Because the check comes before
            // the subtraction, hp can drop below zero.
            MyGlobal.enemy_hp -= (int)damage;
        }
        Debug.Log("MyGlobal.enemy_hp:" + MyGlobal.enemy_hp);
    }

    IEnumerator AutoDestoryGameObject(float waitTime, GameObject gameObject0)
    {
        yield return new WaitForSeconds(waitTime);
        Destroy(gameObject0);
        Debug.Log("AutoDestoryGameObject:" + gameObject0);

    }


    IEnumerator AutoDestory(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        // Blade grandchildren destroy the blade root two levels up instead of only themselves.
        if (this.name == "left_grandChild" || this.name == "right_grandChild")
        {
            Destroy(transform.parent.parent.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
        
    }
	
	///-------------重力类武器---------伤害微乎甚微，暂时废弃---------
	
	IEnumerator AddForce(float force,float waitTime){
		yield return new WaitForSeconds(waitTime);
		
		
	}

    /// <summary>
    /// 设置层级
    /// </summary>
    /// <param name="layer0"></param>
    public void setLayer(int layer0) {
        // Sets the layer on this object only, not on its children.
        gameObject.layer = layer0;
    }
}
