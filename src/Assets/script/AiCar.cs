/*
 * Assembles an AI-controlled car GameObject from an AiBluePrint. The constructor takes hp either
 * from the stage row of the body item table or, in challenge mode, from the blueprint, then calls
 * createAICarBySavedInfo. That method instantiates the body, an audio controller, one empty anchor
 * per hole, and a part for each hole whose type id is 5 or more. Level-1 parts are built as a
 * mirrored pair collected in wheelsSelf, and other levels as a single instance. WeaponFactory
 * supplies each part's CarComponent, and addScript finally attaches an AIControler that shares the
 * wheels, components, body and hole count.
 */
using UnityEngine;
using System.Collections.Generic;
public class AiCar
{
	public float hp;
	public CarBodyInfo currentCarBodyInfo;

	public GameObject car;
	public GameObject body;

	public int holoNum;
	public Vector3[] holoPos;
	public Vector3[] holoRotation;
	public GameObject [] holo_ob;
	public GameObject [] holo_ui;
	public AssembleInfo[] holoInfo;
	
	public GameObject[] rePutItem;
	public GameObject[] hasPutItem;
	
	public CarComponent[] CarComponents;

	//assemble

	public GameObject[] wheelsOnBody;
	public List<GameObject> wheelsSelf;
	
	public AiCar(AiBluePrint aiBluePrint,Vector3 pos,Vector3 rotation,string name,bool isChallengeMethod)
	{
		wheelsSelf=new List<GameObject>();
		if(!isChallengeMethod)
		{
			int bodyType=aiBluePrint.bodyType;
			int stage=aiBluePrint.stage;
			// The row index is the stage itself, and column 7 is parsed as an integer hp, so stage
			// 3 reads row 3.
			hp=System.Int32.Parse(MyGameData.totalBodyItemData[0+(stage)][7]);
		}
		else
		{
			hp=aiBluePrint.hp;
		}
		// The whole car, including its AIControler, is built inside the constructor, so new
		// AiCar(...) returns a finished car.
		createAICarBySavedInfo(aiBluePrint,pos,rotation,name,isChallengeMethod);
	}
	
	/// <summary>
	/// Lays out the body and hole anchors from a CarBodyInfo. car must already exist because body
	/// is parented to it, and the car is reset to (0,2,0) with no rotation. Only anchors and empty
	/// hasPutItem holders are made here; no parts are attached.
	/// </summary>
	public void createBodyByInfo(CarBodyInfo carBodyInfo){
		
		currentCarBodyInfo = carBodyInfo;
		int bodyID = carBodyInfo.getBodyTtypeID();
		Debug.Log("id:" + bodyID);
		string path = MyGameData.totalCompData[bodyID][1].ToString();
		Debug.Log("path:"+path);
		// The prefab path is column 1 of the component table row for the body id, loaded from
		// Resources under lingjian.
		body = Object.Instantiate(Resources.Load("lingjian/" + path, typeof(GameObject))) as GameObject;
		body.active = true;
		body.name = "body";
		body.transform.parent = car.transform;
		body.gameObject.name = "body";
		Debug.Log("body.layer:" + body.layer);
		car.transform.position = new Vector3(0, 2, 0);		//car fall from sky
		car.transform.localRotation = Quaternion.Euler(0.0f, 0.0f,0.0f);
		body.transform.localPosition = new Vector3(0, 0, 0);
		
		//creating root holes
		holoNum = carBodyInfo.getHoleNum();
		holoPos = new Vector3[holoNum];
		holoRotation = new Vector3[holoNum];
		for (int i = 0; i < holoNum; i++) {
			holoPos[i] = carBodyInfo.getLocalPos(i);
			holoRotation[i] = carBodyInfo.getLocalRotation(i);
		}
		
		holo_ob = new GameObject[	holoNum];
		holo_ui = new GameObject[	holoNum];
		
		//assemble
		rePutItem = new GameObject[holoNum];
		hasPutItem = new GameObject[holoNum];
		holoInfo = new AssembleInfo[holoNum];
		CarComponents=new CarComponent[holoNum];
		wheelsOnBody=new GameObject[4];
		int wheelCount=0;
		wheelsSelf=new List<GameObject>();
		for (int i = 0; i < holoNum; i++) {
			holoInfo[i] = new AssembleInfo();
			holoInfo[i].setPos(holoPos[i]);
			holo_ob[i] = new GameObject();
			holo_ob[i].transform.parent = car.transform;
			holo_ob[i].transform.localPosition = holoPos[i];
			holo_ob[i].name = "holo_ob_" + i;
			
			Object o = new Object();
			
			Debug.Log("carBodyInfo.getHoleNumOfWheel():" + carBodyInfo.getHoleNumOfWheel());
			Debug.Log("carBodyInfo.getHoleNumOfFitting():" + carBodyInfo.getHoleNumOfFitting());
			Debug.Log("carBodyInfo.getHoleNumOfWeapon():" + carBodyInfo.getHoleNumOfWeapon());
				hasPutItem[i] = new GameObject();
				hasPutItem[i].name="hasPutItem_"+i;
		}
	}

	
	/// <summary>
	/// Returns a clone of gob flipped on x by a (-1,1,1) scale and placed under gob's parent.
	/// </summary>
	public GameObject mirrorGameObjectX(ref GameObject gob)
	{
		Vector3 pos;
		pos.x=gob.transform.position.x;
		pos.y=gob.transform.position.y;
		pos.z=gob.transform.position.z;
		Vector3 scale=new Vector3(-1.0f,1.0f,1.0f);
		return mirrorGameObject(ref gob,pos,scale);

	}
	
	public GameObject mirrorGameObject(ref GameObject gob,Vector3 pos,Vector3 type)
	{
		
		GameObject new_ob=(GameObject)Object.Instantiate(gob);
		new_ob.transform.localScale=pos;
	
		new_ob.transform.localScale = type;
		new_ob.transform.parent=gob.transform.parent;
		
		return new_ob;
	}
	
	public void addScript()
	{
		// The controller gets references to the same list and arrays, not copies, so later changes
		// to wheelsSelf or CarComponents are visible to it.
		AIControler aiCtr=(AIControler)car.AddComponent("AIControler");
		aiCtr.wheelsSelf=wheelsSelf;
		aiCtr.CarComponents=CarComponents;
		aiCtr.body=body;
		aiCtr.holoNum=holoNum;
	}
	
	public  void createAICarBySavedInfo(AiBluePrint aiBluePrint,Vector3 ai_pos,Vector3 ai_rotation,string name,bool isChallengeMethod)
	{
		// car is a fresh empty root, and the body, audio controller, anchors and parts all become
		// its children.
		car = new GameObject();
		car.name = name;
		int bodyID = aiBluePrint.bodyType;
		Debug.Log("bodyid: " +bodyID);
		string path = MyGameData.totalCompData[bodyID][1].ToString();
		Debug.Log("bodyPath:"+path);
		body = Object.Instantiate(Resources.Load("lingjian/" + path, typeof(GameObject))) as GameObject;
		AssembleCenter.setColorByStage(ref body,aiBluePrint.stage);
		body.active = true;
		body.name = "body";
		body.transform.parent = car.transform;
		body.gameObject.name = "body";
		Debug.Log("playerAudioController++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++");
		GameObject playerAudioController=(GameObject)Object.Instantiate(Resources.Load("carAudioController"));
		playerAudioController.name="carAudioController";
		playerAudioController.transform.parent=car.transform;
		
		// The car stays at (0,2,0) until every part is attached and is moved to ai_pos/ai_rotation
		// only at the end, so parts are laid out in car-local space.
		car.transform.position = new Vector3(0, 2, 0);		//car fall from sky
		car.transform.localRotation = Quaternion.Euler(0.0f, 0.0f,0.0f);
		body.transform.localPosition = new Vector3(0, 0, 0);
		
		//creating root holes
		holoNum=aiBluePrint.holeNum;
		// These reference the blueprint's arrays rather than copies.
		holoPos=aiBluePrint.localPos;
		holoRotation=aiBluePrint.localEuler;
		holo_ob = new GameObject[holoNum];
		holo_ui = new GameObject[	holoNum];
		
		//assemble
		rePutItem = new GameObject[holoNum];
		hasPutItem = new GameObject[holoNum];
		holoInfo = new AssembleInfo[holoNum];
		CarComponents=new CarComponent[holoNum];
		wheelsOnBody=new GameObject[4];
		wheelsSelf=new List<GameObject>();

		for (int i = 0; i < holoNum; i++) {
			
			holoInfo[i] = new AssembleInfo();
			holoInfo[i].setPos(holoPos[i]);
			holo_ob[i] = new GameObject();
			holo_ob[i].transform.parent = car.transform;
			holo_ob[i].transform.localPosition = holoPos[i];
			holo_ob[i].name = "holo_ob_" + i;

		}
	
		for(int j=0;j<holoNum;j++)
		{
			int itemID=aiBluePrint.holeTypeId[j];

			// Type ids below 5 place no part: the hole keeps its empty anchor and its AssembleInfo
			// is not marked as put. For example, id 3 is skipped, while id 5 loads component row
			// 5.
			if(itemID<5)
			{
				continue;
			}
			string itemName=MyGameData.totalCompData[itemID][1];
			// Column 2 of the component row is the level. Level 1 takes the mirrored-pair branch
			// below; any other level takes the single-instance branch.
			int level=System.Int32.Parse(MyGameData.totalCompData[itemID][2]);
			
			string path2=itemName;
			if(level!=1)
			{
				GameObject B;
				B=(GameObject)Object.Instantiate(Resources.Load("lingjian/"+path2));
				Vector3 pos=aiBluePrint.localPos[j];
				Vector3 rot=aiBluePrint.localEuler[j];
				// A holder sits at the hole's position and rotation and carries the part at zero
				// offset. hasPutItem records the holder, not the part.
				GameObject newParent=new GameObject();
				newParent.name=itemName;
				newParent.transform.parent = car.transform;
				newParent.transform.localPosition=pos;
				newParent.transform.localEulerAngles = rot;
				B.transform.parent = newParent.transform;
				Vector3 pos2=Vector3.zero;
				Vector3 rot2=Vector3.zero;
				B.transform.localPosition=pos2;
				B.transform.localEulerAngles = rot2;
				hasPutItem[j]=newParent;
				B.name=itemName;
				AssembleCenter.setColorByStage(ref B,aiBluePrint.stage);
				// In normal mode the part is scaled from the blueprint stage, and in challenge
				// mode from the blueprint atk.
				if(!isChallengeMethod)
				{
					CarComponents[j]=WeaponFactory.produceAIWeapon(car,aiBluePrint.stage,itemID,level,B.name,ref B);
				}
				else
				{
					CarComponents[j]=WeaponFactory.produceAIWeaponFroChallenge(car,aiBluePrint.atk,itemID,level,B.name,ref B);
				}
			
			}
			else
			{
				Object prefab=Resources.Load("lingjian/"+path2, typeof(GameObject));
				
				GameObject newParent=new GameObject();
				
				Vector3 pos=aiBluePrint.localPos[j];
				
				GameObject B1=(GameObject)Object.Instantiate(prefab);
				
				// B2 is an x-mirrored clone of B1, so the two form a left/right pair.
				GameObject B2=mirrorGameObjectX(ref B1);
				
				B1.name="1";
				B2.name="2";
				
				B1.transform.parent=newParent.transform;
				
				B2.transform.parent=newParent.transform;
				
				newParent.transform.parent=car.transform;
				
				newParent.transform.localPosition=pos;
				newParent.transform.localEulerAngles = new Vector3(0,0,0);
				
				B1.transform.localPosition=Vector3.zero;
				
				// Offsetting by -2x mirrors B2 across the car's x=0 plane. A hole at x=1.2 puts B1
				// at 1.2 and B2 at 1.2-2.4 = -1.2 in car space.
				B2.transform.localPosition=new Vector3(-pos.x*2,0,0);
				newParent.transform.localRotation = new Quaternion(0, 0, 0, 0);
				B1.transform.localRotation = new Quaternion(0, 0, 0, 0);
				B2.transform.localRotation = new Quaternion(0, 0, 0, 0);
				AssembleCenter.setColorByStage(ref B1,aiBluePrint.stage);
				AssembleCenter.setColorByStage(ref B2,aiBluePrint.stage);
				// wheelsSelf grows by two for each level-1 hole and is later handed to
				// AIControler.
				wheelsSelf.Add(B1);
				wheelsSelf.Add(B2);
				newParent.name=itemName;
				
				Object.Destroy(hasPutItem[j]);
				
				hasPutItem[j]=newParent;
				
				newParent.name=itemName;

				if(!isChallengeMethod)
				{
					CarComponents[j]=WeaponFactory.produceAIWeapon(car,aiBluePrint.stage,itemID,level,newParent.name,ref newParent);
				}
				else
				{
					CarComponents[j]=WeaponFactory.produceAIWeaponFroChallenge(car,aiBluePrint.atk,itemID,level,newParent.name,ref newParent);
				}

			}
			// Reached only for placed parts: it records the holder's name, local position and type
			// id in this hole's AssembleInfo.
			holoInfo[j].setAlreadyPut(true);
			holoInfo[j].setName(hasPutItem[j].name);
			holoInfo[j].setPos(hasPutItem[j].transform.localPosition);
			holoInfo[j].setID(itemID);
		}
		
		car.transform.position = ai_pos;
		car.transform.eulerAngles=ai_rotation;
		addScript();
		
	}
}
