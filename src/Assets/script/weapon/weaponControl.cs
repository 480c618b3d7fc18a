/*
 * Applies weapon damage to a single shared enemy health value while the weapon stays in contact
 * with an object whose root is named "enemy". A touching flag gates the damage; it is set on each
 * hit and cleared by a callback handed to DelayToInvoke with the attack interval, or by the
 * contact ending.
 */
using UnityEngine;
using System.Collections;

public class weaponControl : MonoBehaviour {

    public float damage = 10;                  //武器伤害
    private float frequency = 1;           //武器攻击时间间隔

    private bool isTouching = false;
    private GameObject teXiao;
    private string weaponKind = string.Empty;

    public int battleID;//区分已装备武器id

    public void setBattleID()
    {
        // Takes the shared counter's current value and then advances it, so a counter at 3 gives
        // this weapon ID 3 and leaves 4 for the next.
        battleID = BattleControlCenter.nameCount++;
    }
	
	void Start () {
	}

    public void setDamage(float damage0)
    {
        damage = damage0;
    }

    public void setLayer(int layer0)
    {
        gameObject.layer = layer0;
    }

    public void setWeaponKind(string kind)
    {
        Debug.Log(kind);
        this.weaponKind = kind;
    }

	void LateUpdate () {
	}
	
	void OnCollisionEnter(Collision collision)
	{
		string colliderTag = collision.collider.tag;
	}
	
	void OnCollisionExit(Collision collision)
	{
        // Ending contact clears the gate at once, so a fresh touch can deal damage before the
        // interval has passed.
        isTouching = false;
        if (teXiao != null)
        {
            Destroy(teXiao);
            teXiao = null;
        }
	}
	void OnCollisionStay(Collision collision)//这个会减血。
	{
        // While the gate is set, further stay events deal nothing.
        if (isTouching || collision.transform.root.name != "enemy")
            return;
        isTouching = true;
        MyGlobal.enemy_hp -= damage;
        StartCoroutine(DelayToInvoke.DelayToInvokeDo(delegate { isTouching = false; }, frequency));
	}
   
    IEnumerator AutoDestoryGameObject(float waitTime, GameObject gameObject0)
    {
        yield return new WaitForSeconds(waitTime);
        Destroy(gameObject0);
        Debug.Log("AutoDestoryGameObject:" + gameObject0);

    }


    IEnumerator AutoDestory(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // For these two names the object two levels up is destroyed, which takes this object down
        // with it.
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
	
}
