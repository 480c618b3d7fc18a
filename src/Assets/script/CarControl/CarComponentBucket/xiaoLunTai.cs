/*
 * Spins four wheel meshes on every call, two under group "1" and two under group "2". Each mesh
 * turns about its local X axis by the forward component of the car rigidbody's velocity at that
 * mesh's position, divided by 50. This keeps each wheel's spin tied to how fast that point of the
 * car moves forward, and a wheel on the outside of a turn spins faster than one on the inside.
 * Unlike DaLunTai, the constructor does not set car.
 */
using UnityEngine;

public class XiaoLunTai : CarComponent
{
	private GameObject luntai1;//与左后轮的相对位置关系不能丢
	private GameObject luntai2;
	private GameObject luntai3;
	private GameObject luntai4;
	private GameObject luntai_kuang;
	private GameObject luntai_kuang2;

	public XiaoLunTai (ref GameObject gob)
	{
		Debug.Log("XiaoLunTai ------------------");
		gameObject = gob; 
		name = gob.name;
		this.luntai1 = gameObject.transform.Find("1/lunTai_xiaoLunTai_1_lunTai_1").gameObject;
		this.luntai2 = gameObject.transform.Find("1/lunTai_xiaoLunTai_1_lunTai_2").gameObject;
		this.luntai3 = gameObject.transform.Find("2/lunTai_xiaoLunTai_1_lunTai_1").gameObject;
		this.luntai4 = gameObject.transform.Find("2/lunTai_xiaoLunTai_1_lunTai_2").gameObject;
	}
	
	public override void control ()
	{
		Vector3 tempmove=car.GetComponent<Rigidbody>().velocity;
		float velocityMagnitude=tempmove.magnitude;
		// Using the velocity at each point, rather than the velocity of the whole body, lets the
		// car's turning rate change each wheel's speed: 10 units/s forward at a wheel gives 0.2
		// per call.
		float angle1=Vector3.Dot(car.GetComponent<Rigidbody>().GetPointVelocity(luntai1.transform.position),car.transform.forward)/50;
		float angle2=Vector3.Dot(car.GetComponent<Rigidbody>().GetPointVelocity(luntai2.transform.position),car.transform.forward)/50;
		float angle3=Vector3.Dot(car.GetComponent<Rigidbody>().GetPointVelocity(luntai3.transform.position),car.transform.forward)/50;
		float angle4=Vector3.Dot(car.GetComponent<Rigidbody>().GetPointVelocity(luntai4.transform.position),car.transform.forward)/50;

		luntai1.transform.RotateAroundLocal(new Vector3(1,0,0),angle1);
		luntai2.transform.RotateAroundLocal(new Vector3(1,0,0),angle2);
		luntai3.transform.RotateAroundLocal(new Vector3(1,0,0),angle3);
		luntai4.transform.RotateAroundLocal(new Vector3(1,0,0),angle4);
		
	}
}
