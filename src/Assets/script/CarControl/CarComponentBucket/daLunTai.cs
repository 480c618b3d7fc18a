/*
 * Spins two wheel meshes on every call by an amount that follows the car's motion. Each mesh turns
 * about its local X axis by the forward component of the rigidbody's velocity at that wheel's
 * position, divided by 50. For example, 10 units/s forward gives 0.2 per call, and backward motion
 * gives a negative value, which turns the wheel the other way.
 */
using UnityEngine;

public class DaLunTai : CarComponent
{
	private GameObject luntai1;//与左后轮的相对位置关系不能丢
	private GameObject luntai2;
	private GameObject luntai_kuang;
	private GameObject luntai_kuang2;
	private Vector3 lunTai1LocalPos;
	private Vector3 lunTai2LocalPos;
	private Vector3 lunTai1Pos;
	private Vector3 lunTai2Pos;
	private GameObject body;
	private Rigidbody carRigid;
	
	public DaLunTai (ref GameObject gob)
	{
		this.gameObject = gob; 
		// The car is taken as the root of the hierarchy, so this part has to be parented under the
		// car before construction.
		this.car = this.gameObject.transform.root.gameObject;
		this.lunTai1LocalPos = this.gameObject.transform.localPosition;
		this.lunTai2LocalPos = - this.gameObject.transform.localPosition;
		// Both groups "1" and "2" hold a child with the same name, so the wheels are told apart by
		// their group path.
		this.luntai1 = gameObject.transform.Find("1/lunTai_daLunTai_1_a").gameObject;
		this.luntai2 = gameObject.transform.Find("2/lunTai_daLunTai_1_a").gameObject;
		this.carRigid = car.rigidbody;
	}
	
	public override void control ()
	{
		Vector3 tempmove=car.GetComponent<Rigidbody>().velocity;
		float velocityMagnitude=tempmove.magnitude;
		float angle1=Vector3.Dot(car.GetComponent<Rigidbody>().GetPointVelocity(luntai1.transform.position),car.transform.forward)/50;
		float angle2=Vector3.Dot(car.GetComponent<Rigidbody>().GetPointVelocity(luntai2.transform.position),car.transform.forward)/50;

		luntai1.transform.RotateAroundLocal(new Vector3(1,0,0),angle1);
		luntai2.transform.RotateAroundLocal(new Vector3(1,0,0),angle2);
		
	}
}
