/*
 * Base for car parts. It holds the part's object, the owning car, slot and item IDs, attack and
 * weapon layer. Subclasses fill in gameObject themselves and override control() to do their
 * per-call work.
 */
using UnityEngine;

public class CarComponent
{
	public int weaponlayer;
	/// <summary>
	/// Stays at -1 until setHoloID is called.
	/// </summary>
	protected int holoID = -1;
	protected string name;
	protected Vector3 posVector3;
	protected GameObject gameObject;
	protected int typeID;//槽位id
	protected int itemID;//零件
	protected int itemType;
	public GameObject car;

	//射击冷却时间
	protected float fireCDTime = 1f;
	protected float attack;
	protected float fireTime;

	public CarComponent ()
	{



	}

	public CarComponent (ref GameObject gob)
	{

	
	}
	/// <summary>
	/// Only stores attack; gob is not kept here, so subclasses must assign gameObject.
	/// </summary>
	public CarComponent(ref GameObject gob,float attack0)
	{
		this.attack = attack0;
	}

	public GameObject getGameObject ()
	{
		return gameObject;
	}

	public void setCarGameObject(GameObject car0){
		car = car0;
	}
	public Vector3 PosVector3
	{
		get
		{
			return posVector3;
		}
		set
		{
			posVector3 = value;
		}
	}

	public virtual void control ()
	{



	}

	public virtual void control (int myButtonNum)
	{
		
		
		
	}
	/// <summary>
	/// Raises the shared AssembleCenter.nameCount, so each call returns the next counter value as a
	/// string.
	/// </summary>
	public static string setCompName(){
		AssembleCenter.nameCount++;
		return AssembleCenter.nameCount.ToString();
	}

	public void setItemID (int ID)
	{
		this.itemID = ID;
	}

	public void setTypeID (int ID)
	{
		this.typeID = ID;
	}

	public void setType (int type)
	{
		this.itemType = type;
	}

	public int getTypeID ()
	{
		return typeID;
	}

	public int getItemID ()
	{
		return itemID;
	}

	public int getType ()
	{
		return itemType;
	}

	public void setHoloID (int ID)
	{
		this.holoID = ID;
	}

	public int getHoloID ()
	{
		return holoID;
	}
	//武器属性结算层  1 武器主机***************************
	public void setWeaponLayer(int layer0){
		this.weaponlayer = layer0;
	}
	/// <summary>
	/// Uses the root of go as the car. That root must have a direct child named carAudioController,
	/// or the lookup fails.
	/// </summary>
	public void setMotherCar(GameObject go){
		this.car = (go.transform.root).gameObject;
		GameObject audioGob = car.transform.FindChild("carAudioController").gameObject;
		carAudioController=audioGob.GetComponent<CarAudioController>();
	}

	public CarAudioController carAudioController=null;
}
