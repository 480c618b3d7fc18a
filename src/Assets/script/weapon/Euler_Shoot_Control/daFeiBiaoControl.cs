/*
 * Moves a flying blade along a weaving path. At start the root copies its car's rotation. On each
 * physics step the first child steps forward in its own space while swinging sideways, and the
 * grandchild spins. setFatherCar must be called before Start, because Start reads the car's
 * transform.
 */
using UnityEngine;

public class daFeiBiaoControl : MonoBehaviour {
	
	public Transform fatherCar; //用于判断父亲车辆是否存在
	public void setFatherCar(Transform tr)
	{
		fatherCar = tr;
	}
	
	private int type; //-1 - 左飞刀，  1 - 右飞刀
	
	private float releaseTime; //释放时间
	
	private Vector3 initPos;
	
	private Vector3 carDir;
	
	private float x;
	private float z;
	private GameObject child;
	private GameObject grandChild;
	
	
	void Start () {
		child = gameObject.transform.GetChild(0).gameObject;
		grandChild = child.transform.GetChild(0).gameObject;
		gameObject.tag = "ziDan_daFeiBiao_1";
		
		gameObject.transform.rotation = fatherCar.rotation;
		
		initPos = gameObject.transform.position;
		
		carDir = fatherCar.transform.forward;
		
		if(name == "left")
		{
			type = -1;
		}
		else
		{
			type = 1;
		}
	}
	
	private float damage = 20f;
	
	void FixedUpdate () {
		if(gameObject == null)
		{
			return;
		}
	
		releaseTime += Time.fixedDeltaTime;
		
		//物体z方向的速度
		z = releaseTime * 10;
		
		// x is cos(10·t) times type, so the sideways step swings between -1 and 1, and the left
		// and right blades mirror each other. At t = 0.02 s, z = 0.2 and x ≈ 0.98·type.
		x = 1 * Mathf.Cos(z) * type;
		
		//下一次forloop要改变的方向
		Vector3 move = new Vector3(x,0,1);
		
		if(child == null || grandChild == null)
		{
			return;
		}
		
		child.transform.Translate(move);
		
		grandChild.transform.RotateAroundLocal(-Vector3.up * type, 0.2f);
		
	}
	
}
