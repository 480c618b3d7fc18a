/*
 * Scrolls the texture of the two track sides of a car so each track appears to move. The speed
 * comes from the car body's velocity at each track, measured along the car's forward.
 */
using UnityEngine;

public class LvDai : CarComponent
{
	private GameObject lvDai1;//履带两侧壁轮胎，同步转速，大小皆一样
	private GameObject lvDai2;
	

	
	/// <summary>
	/// The car is the root of the part's hierarchy, and both track meshes must exist under children
	/// "1" and "2".
	/// </summary>
	public LvDai(ref GameObject gob)
	{
		Debug.Log("LvDai ------------------");
		this.gameObject = gob; 
		name = gob.name;
		this.car=(gameObject.transform.root).gameObject;
		this.lvDai1 = gameObject.transform.Find("1/lunTai_lvDai_1_b").gameObject;
		this.lvDai2 = gameObject.transform.Find("2/lunTai_lvDai_1_b").gameObject;
		if(gameObject == null)
			Debug.Log("LvDai == null");
		if(lvDai1 == null)
			Debug.Log("LvDai1 == null");
		if(lvDai2 == null)
			Debug.Log("LvDai2 == null");
	}
	
	
	
	public override void control ()
	{
		if(gameObject == null)
			Debug.Log("luntai == null");
		float speed1=0.5f;
		float speed2=0.5f;
		float off1=Time.time*speed1;
		float off2=Time.time*speed2;
		float textureUVspeed=0.05f;
		
		Vector3 tempmove=car.GetComponent<Rigidbody>().velocity;
		float velocityMagnitude=tempmove.magnitude;
		// Forward speed at each track, divided by 50, is used as a texture scroll rate, so turning
		// gives the two sides different rates.
		float angle1=Vector3.Dot(car.GetComponent<Rigidbody>().GetPointVelocity(lvDai1.transform.position),car.transform.forward)/50;
		float angle2=Vector3.Dot(car.GetComponent<Rigidbody>().GetPointVelocity(lvDai2.transform.position),car.transform.forward)/50;

		if(lvDai1 != null)
		{
			Vector2 textureuv=lvDai1.renderer.materials[0].mainTextureOffset;
			textureuv.x-=angle1*Time.deltaTime;
			// Wraps the offset into about 0.004 to 0.070 in steps of 0.066, for example 0.002
			// becomes 0.068, keeping the value small while the scroll repeats.
			while(textureuv.x<0.004f)
				textureuv.x+=0.066f;
			while(textureuv.x>0.070)
				textureuv.x-=0.066f;
			lvDai1.renderer.materials[0].mainTextureOffset=textureuv;
		}
		if(lvDai2 != null)
		{
			Vector2 textureuv2=lvDai2.renderer.materials[0].mainTextureOffset;
			textureuv2.x-=angle2*Time.deltaTime;
			while(textureuv2.x<0.004f)
				textureuv2.x+=0.066f;
			while(textureuv2.x>0.070)
				textureuv2.x-=0.066f;
			lvDai2.renderer.materials[0].mainTextureOffset=textureuv2;
		}
		
	}
}
