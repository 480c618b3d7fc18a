/*
 * Builds a car in a Unity scene from saved blueprint data and lets the player drag parts onto the
 * body's mounting holes. Awake sets up the scene objects and materials, loads the blueprints,
 * builds the car for the current blueprint and then totals its stats. All state lives in static
 * fields that the methods share. createBodyByInfo must run before createMovingItemById and
 * createCarBySavedInfo, because it allocates the per-hole arrays they index. Each frame,
 * setHoloOnScreen projects every hole to the screen, places its UI marker and, while a part is
 * dragged, shows a snapped preview when the part comes near a hole of its kind. Holes are ordered
 * wheels first, then fittings, then weapons, and that order sets the index range each kind uses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;


/// <summary>
/// All members except Awake, Update, init, setHoloOnScreen, checkpos and initMats are static, so
/// static methods can act on the state one instance's Awake prepares, without holding a reference
/// to it.
/// </summary>
public class AssembleCenter: MonoBehaviour
{
	
	/// <summary>
	/// Totals recomputed from scratch by upDataBluePrintProperty: they are zeroed first, then
	/// summed over the body and the filled holes.
	/// </summary>
	public static   float currentCarHp=0;
	public static   float currentCarAtk=0;
	public static   float currentCarPower=0;
	public static   float currentBodyPower=0;
	
	
	public static int nameCount=10000;	
	/// <summary>
	/// Set true by createBodyByInfo and false by init and destoryCurrentCar. It gates
	/// setHoloOnScreen and the preview building in createMovingItemById.
	/// </summary>
	public static bool bodySelected=false;
	public static bool itemSelected=false;  
	/// <summary>
	/// Result of the last checkpos call: true once the dragged part is within 20 standard-screen
	/// units of a hole of its kind.
	/// </summary>
	public static bool isItemRePut=false;
	public static bool itemMoving=false;
	
	
	/// <summary>
	/// Index of the hole the preview last snapped to, written only by checkpos.
	/// </summary>
	public static int currentHoloNum=0;
	public static ArrayList filledHolo=new ArrayList();
	
	
	/// <summary>
	/// Row index into MyGameData.totalCompData for the part being dragged. Column 1 of that row is
	/// its prefab path and column 2 is the kind listed below.
	/// </summary>
	public static int movingItemTypeID;
	//	movingItemType=0 for body
	//movingItemType=1 for wheel
	//movingItemType=2 for fitting
	//movingItemType=3 for weapon
	public static int movingItemType;
	//品质
	public static int movingItemStage;
	
	
	
	//模型们
	public static GameObject movingItem;
	public static GameObject ui_camera;
	public static GameObject[] rePutItem;
	public static GameObject[] hasPutItem;//装上的
	public static GameObject body;
	public static GameObject car;
	public static GameObject player;
	public static GameObject enemy;
	//ui组件
	public static GameObject ass_ui;
	
	
	//车
	public static CarComponent[] CarComponents;
	
	
	
	public static Vector2 first=Vector2.zero;
	public static Vector2 second=Vector2.zero;
	public static float horizontalSpeed=.5f;//dragcar
	public static float verticalSpeed=.5f;
	/// <summary>
	/// Horizontal axis the camera pitches around. init starts it as -X turned 225 degrees about Y,
	/// giving roughly (0.707, 0, -0.707). newRotateCamera turns it by every yaw so that pitch stays
	/// relative to the current view.
	/// </summary>
	public static Vector3 vertical_axis;
	/// <summary>
	/// Hole count of the current body and the length of every per-hole array. destoryCurrentCar
	/// resets it to 0.
	/// </summary>
	public static int holoNum=0;//当前车身的坑数
	//孔数==================================
	
    public static int holoNum_0 = 0;//当前车身的坑数
    public static int holoNum_1 = 0;
    public static int holoNum_2 = 0;
	/// <summary>
	/// Empty children of car placed at each hole's local position; their world positions are what
	/// setHoloOnScreen projects to the screen.
	/// </summary>
	public static GameObject[] holo_ob;//场景中的坑
    public static GameObject[] holo_ob_0;//场景中的坑
    public static GameObject[] holo_ob_1;
    public static GameObject[] holo_ob_2;
	public static GameObject movingItem_holo_ui;
	public static CarBodyInfo currentCarBodyInfo;
	public static CarBodyInfo movingCarBodyInfo;
	/// <summary>
	/// One UI marker per hole, parented under ass_ui; the prefab depends on the hole's kind.
	/// </summary>
	public static GameObject[] holo_ui;
	
	/// <summary>
	/// Per-hole record of what is installed. createCarBySavedInfo marks a hole as filled, and
	/// setHoloOnScreen hides that hole's marker when nothing is being dragged.
	/// </summary>
	public static AssembleInfo[] holoInfo;//车的坑内的装备信息
	
	
	public static PlayerItemData movingPlayerItemData;	
	public static bool movingItemCanBeEat=false;
	public static Vector3 movingItemScreenPos;
	public static Vector3 holoLocalPos;
	public static Vector3 holoWorldPos;
	public static Vector3 holoScreenPos;
	
	/// <summary>
	/// Local hole poses copied from CarBodyInfo when the body is created; the wheel branches read x
	/// from holoPos to place the mirrored half.
	/// </summary>
	public static Vector3[] holoPos;
	public static Vector3[] holoRotation;
	
	public static int currentBluePrintNum=0;
	/// <summary>
	/// Three blueprint slots. readBluePrint reads the one at currentBluePrintNum right after
	/// MyPrefsControl.readBluePrint runs.
	/// </summary>
	public static BluePrint[] bluePrint=new BluePrint[3];
	public static BluePrint currentBluePrint;
	
	public static int currentTypeID=-1;
	public static int currentPlayerItemID=-1;
	public static int currentPlayerItemType=-1;
	public static bool isFirstInter=true;
	
	/// <summary>
	/// Root object created in init. It has a Rigidbody with gravity off, and car is parented under
	/// it, so moving player moves the whole car.
	/// </summary>
	public static Rigidbody playerRigidbody;

	/// <summary>
	/// True when the dragged id is below 5. setHoloOnScreen then skips the holes, and
	/// createMovingItemById builds no previews.
	/// </summary>
	public static bool isMovingNewBody;

	#region groundwheel 
	/// <summary>
	/// wheelsOnBody has four slots, and destoryCurrentCar destroys the non-null ones. wheelsSelf
	/// collects both halves of every double wheel built by createCarBySavedInfo.
	/// </summary>
	public static GameObject[] wheelsOnBody;
	public static List<GameObject> wheelsSelf;
	#endregion
	// 0: 车身， 1：平掉， 2：驾驶
	public static int cameraType=0;
	public enum Position { Third, Flat, First }
	public static bool itemChoosen=false;
	internal static int quickSceneNum=0;

	/// <summary>
	/// The order matters here. init finds car and creates player, which createCarBySavedInfo
	/// parents to, and it fills mats, which setColorByStage indexes. readBluePrint sets
	/// currentBluePrint, which upDataBluePrintProperty reads.
	/// </summary>
	void Awake()
	{
		init();
		readBluePrint();//读取图纸
		upDataBluePrintProperty();
	}
	// Use this for initialization
	void Start () {
		//由于单例用到了Awake, 所以将init移动到Awake中
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Runs every frame but does nothing until a body has been selected.
		setHoloOnScreen();
		
	}
	
	#region 自定义函数
	void init()
	{
		// Game data is initialised only while MyGameData.isInit is false.
		if(!MyGameData.isInit)
			
		{ 
		MyGameData.initGame();
		}
		// Must come before any setColorByStage call, which indexes mats.
		initMats();
		
		ui_camera=GameObject.Find("UI_moving_Camera");
		
		
		car=GameObject.Find("car");
		ass_ui=GameObject.Find("Assemble");
		vertical_axis=-Vector3.right;
		Quaternion rota=Quaternion.Euler(0,225,0);
		// Example: -Vector3.right is (-1,0,0), and turning it 225 degrees about Y gives about
		// (0.707, 0, -0.707).
		vertical_axis=rota*vertical_axis;
		bodySelected=false;
		
		
		player=new GameObject();
		playerRigidbody=player.AddComponent<Rigidbody>();
		playerRigidbody.useGravity=false;
		player.name="player";
		//give body to pplayer
		car.transform.parent=player.transform;
		

	}
	
	
	//加载图纸信息
	public static void readBluePrint()
	{
		MyPrefsControl.readBluePrint();
		
		// holoNum is taken from the blueprint before the car is built. An empty blueprint makes
		// createCarBySavedInfo return early, so no hole arrays are allocated for it.
		holoNum=bluePrint[currentBluePrintNum].getHoleNum();			
		createCarBySavedInfo(bluePrint[currentBluePrintNum]);
		currentBluePrint=bluePrint[currentBluePrintNum];
		

	}

	//显示车身的孔，以及绿色ui
	void setHoloOnScreen()
	{
		if(bodySelected)
		{
			

			// While a new body is being dragged, the existing holes and markers are left
			// untouched.
			if(isMovingNewBody)
				return;
			
			for(int i=0;i<holoNum;i++)
			{
				holoWorldPos=holo_ob[i].transform.position;


				// Converts world position to screen pixels, rescales to the standard resolution,
				// then moves the origin to the screen centre to match UI local coordinates.
				// Example with an 800x480 standard on a 1600x960 screen: pixel (1200,240) becomes
				// (600,120), then (200,-120).
				holoScreenPos=Camera.main.WorldToScreenPoint(holoWorldPos);
				#region 微调holo的偏移
				adjustScreenVector3(ref holoScreenPos);
				
				holoScreenPos.x-=(Doodle.DConsts.STANDARD_SCREEN_WIDTH/2);
				holoScreenPos.y-=(Doodle.DConsts.STANDARD_SCREEN_HEIGHT/2);
				#endregion
				holo_ui[i].transform.localPosition=holoScreenPos;

				if(movingItem!=null)//选中组件后
				{		
					// Chooses the hole index range matching the dragged kind: wheels use [0,W),
					// fittings use [W,W+F), and anything else uses [W+F,holoNum). Example: W=4,
					// F=2 and holoNum=8 give a fitting range of 4..5 and a weapon range of 6..7.
					int start=0;
					int end=0;
					if(movingItemType==1)
					{
						start=0;
						end=currentCarBodyInfo.getHoleNumOfWheel();
					}
					
					else if(movingItemType==2)
					{
						start=currentCarBodyInfo.getHoleNumOfWheel();
						end=currentCarBodyInfo.getHoleNumOfWheel()+currentCarBodyInfo.getHoleNumOfFitting();
					}
					else
					{
						start=currentCarBodyInfo.getHoleNumOfWheel()+currentCarBodyInfo.getHoleNumOfFitting();
						end=holoNum;
					}
					if(i>=start&&i<end)
					{
						// In-range markers are shown only while itemSelected is set; out-of-range
						// markers are always hidden.
						if(itemSelected)//展示相同类型的坑
						{
							holo_ui[i].SetActiveRecursively(true);
							isItemRePut=checkpos(Vector3.Magnitude(movingItemScreenPos-holoScreenPos),20,i);		
							// Stopping here keeps currentHoloNum at the first matching hole. Later
							// holes keep last frame's marker position and visibility.
							if(isItemRePut)
								break;//一旦放到车身上，后面的holo停止设置
						}
					}
					else
					{
						holo_ui[i].SetActiveRecursively(false);	
					}				
				}
				else//没有选中组件，强制隐藏	并把没有装备的holo設置active
				{
					// With nothing dragged, only empty holes show a marker.
					if( holoInfo[i].isAlreadyPut())
					{
						holo_ui[i].SetActiveRecursively(false);	
					}					
					else
					{
						holo_ui[i].SetActiveRecursively(true);						
					}
				}
			}//for end
		}//if end
	}
	


	/// <summary>
	/// Inside the radius, shows the preview prepared for hole i, hides the dragged model and its
	/// marker, and records i. Otherwise it hides that preview and shows the dragged model again.
	/// rePutItem[i] must already exist, as built by createMovingItemById.
	/// </summary>
	bool checkpos(float length,float ridus,int i)
	{
		if(length<ridus)
		{
			rePutItem[i].SetActiveRecursively(true);
			movingItem.SetActiveRecursively(false);
			
			movingItem_holo_ui.SetActiveRecursively(false);
			currentHoloNum=i;
			return  true;
		}

		rePutItem[i].SetActiveRecursively(false);
		movingItem.SetActiveRecursively(true);
		
		movingItem_holo_ui.SetActiveRecursively(true);
		return  false;
	}

	



	//新的版本，绕车旋转摄像机
	public static void newRotateCamera(Vector2 end,Vector2 start,float speed_1,float speed_2)
	{
		

		// Yaw: the camera orbits the world-up axis through (0,1,0) by -dx*speed_1 degrees, and
		// vertical_axis is turned by the same angle. Example: dx=10 and speed_1=0.5 give -5
		// degrees.
		float dx=end.x-start.x;
		//左右
		Vector3 up=new Vector3(0,1,0);
		
		Quaternion rota=Quaternion.Euler(0,-dx*speed_1,0);
		vertical_axis=rota*vertical_axis;	
	
		Camera.main.transform.RotateAround(up,Vector3.up,-dx*speed_1);
		//上下
		float dy=end.y-start.y;
		// Pitch: dy is negated. When an upward drag would carry the x Euler angle into (75,210],
		// dy becomes the current angle minus 75. A downward drag that would go below 15, or that
		// starts above 210, uses the angle minus 15.
		dy=-dy;
		if(end.y>start.y&&Camera.main.transform.eulerAngles.x-dy*speed_2>75&&Camera.main.transform.eulerAngles.x-dy*speed_2<=210)
		{
			dy=(Camera.main.transform.eulerAngles.x-75);
			
		}	
			
		if (end.y<start.y&&(Camera.main.transform.eulerAngles.x-dy*speed_2<15||Camera.main.transform.eulerAngles.x>210))
		{
			dy=(Camera.main.transform.eulerAngles.x-15);
		}
		
		// Pitches around vertical_axis through the same pivot used for yaw.
		Camera.main.transform.RotateAround(up,vertical_axis,dy*speed_2);
		
		
	}

	
	
	
	
	//初始化车身，和坑
	public static  void createBodyByInfo(CarBodyInfo carBodyInfo,int stage0)//重置
	{
	
		// Loads the body prefab from Resources/lingjian using column 1 of the body's row and tints
		// it by stage. It then resets car to (0,2,0) with no rotation and allocates every per-hole
		// array at the body's hole count.
		currentCarBodyInfo=carBodyInfo;
		//根据CarBodyInfo获取图纸信息
		int body_typeID=carBodyInfo.getBodyTtypeID();
		string body_path=MyGameData.totalCompData[body_typeID][1];
	
		
		
		UnityEngine.Object bodyoj=Resources.Load("lingjian/"+body_path,typeof(GameObject));
		body=Instantiate(bodyoj)as GameObject;
		body.active=true;
		int stage=stage0;
		setColorByStage(ref body,stage);
		body.name="body";
		body.transform.parent=car.transform;
		body.gameObject.name="body";
		car.transform.position=new Vector3(0,2,0);
		car.transform.localRotation=Quaternion.Euler(0,0,0);
		
		
		
		
		body.transform.localPosition=new Vector3(0,0,0);
		holoNum=carBodyInfo.getHoleNum();
		#region init holo
		holoPos=new Vector3[holoNum];
		holoRotation=new Vector3[holoNum];
		
		for(int i=0;i<holoNum;i++)
		{
			
			holoPos[i]		=carBodyInfo.getLocalPos(i);
			holoRotation[i]=carBodyInfo.getLocalRotation(i);
		}		
		//产生坑
		holo_ob=new GameObject[holoNum];
		holo_ui=new GameObject[holoNum];
		rePutItem=new GameObject[holoNum];
		hasPutItem=new GameObject[holoNum];
		holoInfo =new AssembleInfo[holoNum];
		
		
		CarComponents=new CarComponent[holoNum];
		#endregion
		#region groundwheel
		wheelsOnBody=new GameObject[4];
		int wheelCount=0;
		wheelsSelf=new List<GameObject>();
		#endregion
		
		// For each hole: a fresh info record, an empty positioning object under car, and a UI
		// marker.
		for(int i=0;i<holoNum;i++)
		{				
			//每个坑内的装备的信息
			holoInfo[i] =new AssembleInfo();
			holoInfo[i].setPos(holoPos[i]);
			//场景中坑
			holo_ob[i]=new GameObject();
			holo_ob[i].transform.parent=car.transform;
			holo_ob[i].transform.localPosition=holoPos[i];
			holo_ob[i].name="holo_ob_"+i;			
			//读取坑的ui文件
			UnityEngine.Object Resorce=new UnityEngine.Object();
			// The marker prefab follows the wheel, fitting and weapon ranges: holo, holo2 and
			// holo1.
			if(i<carBodyInfo.getHoleNumOfWheel())//轮子holo
				Resorce=Resources.Load("holo");
			else if(i<carBodyInfo.getHoleNumOfWheel()+carBodyInfo.getHoleNumOfFitting())
				Resorce=Resources.Load("holo2");
			else
				Resorce=Resources.Load("holo1");//武器
			holo_ui[i]=(GameObject)Instantiate(Resorce);
			//设置为ui子对象
			if(ass_ui!=null)
			{
				holo_ui[i].transform.parent=ass_ui.transform;
				holo_ui[i].name="ui_"+i;
				float scale=0.5f;
				holo_ui[i].transform.localScale=	 new Vector3(scale,scale,scale);
				
			}
			//空对象，占位
			hasPutItem[i]=new GameObject();
			hasPutItem[i].name="hasPutItem_"+i;

			
		}
		itemSelected=false;
		bodySelected=true;
	}
	

	
	//产生可以移动的装备
	public  static void createMovingItemById(int id,int stage)
	{
		// Ids below 5 are treated as a new body; for those only the dragged model and its marker
		// are made.
		itemSelected=true;
		
		movingItemTypeID=id;
		isMovingNewBody=(id>=5)?false:true;//new body as a moving item
		movingItemType=int.Parse(MyGameData.totalCompData[id][2]);
	
		
		string path=MyGameData.totalCompData[id][1];
		
		Debug.Log("createMovingItem:"+path);
		
		string item_path=path;
		UnityEngine.Object Resorce=Resources.Load("lingjian/"+item_path,typeof(GameObject));
		movingItem=Instantiate(Resorce)as GameObject;
		// Instantiate appends "(Clone)", which is 7 characters; this strips it.
		movingItem.name=movingItem.name.Substring(0,movingItem.name.Length-7);
		setColorByStage(ref movingItem,stage);
		
		movingItem.transform.localPosition=new Vector3(0,0,0);
		movingItem.transform.parent=null;
		movingItem.gameObject.name=item_path;

		Debug.Log("lingjian.layer:"+movingItem.layer);
		
		// The model is put on the "moving" layer and parked at y=1000 until movingItemLogic places
		// it under the pointer.
		movingItem.transform.localRotation=Quaternion.Euler(0,135,0);
		setItemLayer(ref movingItem,"moving");
		movingItem.transform.position=new Vector3(0,1000,0);
		#region 微調零件大小
		// Per-part scale overrides; createCarBySavedInfo applies the same ones to installed parts.
		if(item_path=="wuQi_zaChui_1")
		{
			movingItem.transform.localScale=new Vector3(0.8f,0.8f,0.8f);			
		}
		if(item_path=="wuQi_yuanJu_1")
		{
			movingItem.transform.localScale=new Vector3(1.5f,1.5f,1.5f);			
		}
		#endregion
		
		
		// Drag marker: a 100x100 sprite at half scale under ass_ui. Its local position is set by
		// movingItemLogic.
		movingItem_holo_ui=(GameObject)Instantiate(Resources.Load("holo"));
		movingItem_holo_ui.name="moving_holo";
		movingItem_holo_ui.transform.parent=ass_ui.transform;
		movingItem_holo_ui.GetComponent<UISprite>().SetDimensions(100,100);
		movingItem_holo_ui.transform.localScale=Vector3.one*0.5f;
		
		
		if(!bodySelected)
			return;
		
		//下面需要车身和holo都是选中了的  但是item可以选择不选中
		
		if (isMovingNewBody)
			return;
		
		// Builds a hidden snapped preview for every hole, so checkpos only needs to toggle
		// visibility.
		int itemTypeID =movingItemTypeID;
		int itemIntKind=int.Parse(MyGameData.totalCompData[itemTypeID][2]);
		///itemIntKind=1,轮子
		///itemIntKind=中间的零件；
		///itemIntKind=武器；
		for(int i=0;i<holoNum;i++)
		{				
			#region full compute
			// Non-wheel preview: a container at the hole's local pose under car, holding a copy of
			// the dragged model.
			if(itemIntKind!=1)
			{
				// copy a new rePutItem
				rePutItem[i]=new GameObject();
				rePutItem[i].name=path;
				
				
				Vector3 holoPos=currentCarBodyInfo.getLocalPos(i);
				Vector3 holoRotation=currentCarBodyInfo.getLocalRotation(i);
				
				
				GameObject structInsGob=(GameObject)Instantiate(movingItem);

				
				structInsGob.name=structInsGob.name.Substring(0,structInsGob.name.Length-7);
				
				rePutItem[i].transform.parent=car.transform;
				
				
				rePutItem[i].transform.localPosition=holoPos;
				
				rePutItem[i].transform.localEulerAngles=holoRotation;
				
				structInsGob.transform.parent=rePutItem[i].transform;	
				
				Vector3 holoStructionPos=new Vector3(0,0,0);
				Vector3 holoStructionRotation=new Vector3(0,0,0);
				// Weapons get an extra offset and rotation, read from fields 8 to 13 of the hole's
				// comma-separated data. Invariant culture makes "0.5" parse the same in every
				// locale.
				if(itemIntKind==3)
				{
					int key=currentCarBodyInfo.getHoloKey(i);
					// itemTypeID is reassigned here, so the replacement also holds for all later
					// holes in this loop.
					if(itemTypeID==15)
					{
						itemTypeID=26;
					}
					string holeString=currentCarBodyInfo.getHolesStringData()[key][itemTypeID];
					string[] temp=holeString.Split(',');	
					holoStructionPos=new Vector3(float.Parse(temp[8],CultureInfo.InvariantCulture),float.Parse(temp[9],CultureInfo.InvariantCulture),float.Parse(temp[10],CultureInfo.InvariantCulture));
					holoStructionRotation=new Vector3(float.Parse(temp[11],CultureInfo.InvariantCulture),float.Parse(temp[12],CultureInfo.InvariantCulture),float.Parse(temp[13],CultureInfo.InvariantCulture));
										
				}
				structInsGob.transform.localPosition=holoStructionPos;			
				structInsGob.transform.localEulerAngles=holoStructionRotation;			
				// Moves the copy off the "moving" layer it inherited from the dragged model.
				setItemLayer(ref rePutItem[i],"Default");
			}
			#endregion
			#region double wheel
			else
			{//double wheel
				
				// Double wheel: two copies, the second mirrored in X. Placing the second at -2x
				// under a container at x mirrors it across the body. Example: a hole at x=0.8 puts
				// the second copy at -1.6, which is -0.8 on the body.
				rePutItem[i]=new GameObject();
				rePutItem[i].name=path;
				GameObject insGob1=(GameObject)Instantiate(movingItem);
				GameObject insGob2=mirrorGameObjectX(ref movingItem);
				insGob1.name="1";
				insGob2.name="2";
				
				insGob1.transform.parent=rePutItem[i].transform;
				insGob2.transform.parent=rePutItem[i].transform;
				
				rePutItem[i].transform.parent=car.transform;
				
				rePutItem[i].transform.localPosition=holoPos[i];
				
				insGob1.transform.localPosition=new Vector3(0,0,0);
				insGob2.transform.localPosition=new Vector3(-holoPos[i].x*2,0,0);
				rePutItem[i].transform.localRotation=new Quaternion(0,0,0,0);
				insGob1.transform.localRotation=new Quaternion(0,0,0,0);
				insGob2.transform.localRotation=new Quaternion(0,0,0,0);

				setItemLayer(ref rePutItem[i],"Default");
			}
			#endregion
			
			// Every preview starts hidden; checkpos reveals one.
			rePutItem[i].SetActiveRecursively(false);
		}
		
		for(int i=0;i<holoNum;i++)
		{
			// Installed parts are hidden while dragging, so only previews show.
			if(hasPutItem[i]!=null)
			{
				hasPutItem[i].SetActiveRecursively(false);
			}
		}
		
		
		
		
	}
	
	
	/// <summary>
	/// Treats pos as standard-resolution pixels, centres it, then maps it onto the plane seen by
	/// ui_camera. Example with 800x480: x=200 gives 200*6*(800/480)/400 = 5, and on an 800x480
	/// screen the aspect factor is 1, so world x is 5. y=120 gives 120*6/240/cos30, about 3.46,
	/// plus the camera offset.
	/// </summary>
	public static  void movingItemLogic(Vector3 pos)
	{
		float x=pos.x-Doodle.DConsts.STANDARD_SCREEN_WIDTH/2;
		float y=pos.y-Doodle.DConsts.STANDARD_SCREEN_HEIGHT/2;
		
		Vector2 uiposition_temp=new Vector3(0,ui_camera.transform.position.y+ui_camera.transform.position.z*Mathf.Tan(30f*Mathf.Deg2Rad),0);
		float cube=6f;
		float reswidth=Doodle.DConsts.STANDARD_SCREEN_WIDTH;
		float resheight=Doodle.DConsts.STANDARD_SCREEN_HEIGHT;
		float worldx=uiposition_temp.x+x*cube*(reswidth/resheight)/(reswidth/2);
		
		float worldy=uiposition_temp.y+y*cube/(resheight/2)/Mathf.Cos(30f*Mathf.Deg2Rad);
		worldx=worldx*(Screen.width/(float)Screen.height)/(5/3f);
		
		
		Vector3 newposition=new Vector3(worldx,worldy,0);
		// setHoloOnScreen measures this against each hole's centred screen position.
		movingItemScreenPos=new Vector3(x,y,0);
		movingItem.transform.position=newposition;
		if(movingItem_holo_ui!=null)
		{
			movingItem_holo_ui.transform.localPosition=movingItemScreenPos;//location on uiplane
		}
	}
	
	
	
	
		
	//从ui传入blueprint刷新车身
	public  static void createCarBySavedInfo(BluePrint bluePrint)
	{
		
		Debug.Log("createCarBySavedInfo--------------------------------------------------------------");

		// An empty blueprint returns before anything is built.
		if(bluePrint.isEmpty)
			
		{
			Debug.Log("bluePrint.isEmpty: "+bluePrint.isEmpty);
			return;
		}
		
		
		#region create  player body
		int	 bodyTypeID=bluePrint.getBodyTypeID();
		int bodyItemId=bluePrint.getBodyItemID();
		
		// The body's colour stage comes from the player's body inventory entry referenced by the
		// blueprint.
		PlayerItemData bodyData=MyGameData.playerItemManager.playerBodyInfoList[bodyItemId];
		
		createBodyByInfo(bluePrint.getCarBodyInfo(),bodyData.stage);

		
		
        // The audio controller is added only if player has no child of that name yet.
        bool containsaudio = false;
        foreach (Transform t in player.transform.GetComponentsInChildren<Transform>())
        {
            if (t.name == "carAudioController")
            {
                containsaudio = true;
            }
        }
        if (!containsaudio)
        {
            GameObject insGob = (GameObject)Instantiate(Resources.Load("carAudioController"));
            insGob.name = "carAudioController";
            insGob.transform.parent = player.transform;
        }
        
		#region create  body accessory
		// This local holoNum shadows the static field and is taken from the blueprint.
		int holoNum=bluePrint.getHoleNum();
		for(int i=0;i<holoNum;i++)
		{
			int item_id=bluePrint.getItemID(i);
			int weapontypeid=bluePrint.getWeaponTypeID(i);
			
			// Type ids below 5 are skipped, the same bound createMovingItemById uses for bodies.
			if(weapontypeid<5)
				continue;
			
			string item_path=MyGameData.totalCompData[weapontypeid][1];
			int itemintType= int.Parse(MyGameData.totalCompData[weapontypeid][2]);
			
			
			
			string path=item_path;
			PlayerItemData playerData;



			
			// The inventory list is chosen by kind; any unlisted kind reads the weapon list.
			switch(itemintType)
			{
				
			case 0:{//body
				playerData=MyGameData.playerItemManager.playerBodyInfoList[item_id];
				break;
			}
			case 1:			//wheel
			{
				playerData=MyGameData.playerItemManager.playerWheelInfoList[item_id];
				break;
			}
			case 2:{//fitting
				playerData=MyGameData.playerItemManager.playerFittingInfoList[item_id];
				break;
			}
			case 3:{//weapon
				playerData=MyGameData.playerItemManager.playerWeaponInfoList[item_id];
				break;
			}			
			default:
				playerData=MyGameData.playerItemManager.playerWeaponInfoList[item_id];
				break;
				
			}
			int stage=playerData.stage;
			// Non-wheel part: a container at the saved hole pose under car, with the tinted model
			// inside.
			if(itemintType!=1)
			{
				UnityEngine.Object Resorce=Resources.Load("lingjian/"+path);
				
				GameObject insGob=(GameObject)Instantiate(Resorce);
				
				
				
							
				setColorByStage(ref insGob,stage);

				Vector3 holoPos=bluePrint.getLocalPos(i);
				Vector3 holoRotation=bluePrint.getLocalRotation(i);
				
				
				
				GameObject structInsGob=new GameObject();

				
				structInsGob.name=item_path;				
				structInsGob.transform.parent=car.transform;
				
				structInsGob.transform.localPosition=holoPos;
				
				structInsGob.transform.localEulerAngles=holoRotation;
				insGob.transform.parent=structInsGob.transform;
				// This part keeps 0.8 scale except on the challenge and test screens.
				if(path=="wuQi_zaChui_1")
				{
					if(MyGameData.currentScreen!=MyScreen.challenge&&MyGameData.currentScreen!=MyScreen.test)
						insGob.transform.localScale=new Vector3(0.8f,0.8f,0.8f);	
					else
						insGob.transform.localScale=new Vector3(1f,1f,1f);	
				}
				
				if(path=="wuQi_yuanJu_1")
				{
					insGob.transform.localScale=new Vector3(1.5f,1.5f,1.5f);
				}
				
				
				Vector3 holoStructionPos=new Vector3(0,0,0);
				Vector3 holoStructionRotation=new Vector3(0,0,0);
				// Same weapon offset lookup as the preview, with the same id remap.
				if(itemintType==3)
				{
					int holeTypeId=weapontypeid;
					if(holeTypeId==15)
					{
						holeTypeId=26;
					}
					int key=bluePrint.getCarBodyInfo().getHoloKey(i);
					string holeString=bluePrint.getCarBodyInfo().getHolesStringData()[key][holeTypeId];
					string[] temp=holeString.Split(',');	
					holoStructionPos=new Vector3(float.Parse(temp[8],CultureInfo.InvariantCulture),float.Parse(temp[9],CultureInfo.InvariantCulture),float.Parse(temp[10],CultureInfo.InvariantCulture));
					holoStructionRotation=new Vector3(float.Parse(temp[11],CultureInfo.InvariantCulture),float.Parse(temp[12],CultureInfo.InvariantCulture),float.Parse(temp[13],CultureInfo.InvariantCulture));
				}
				insGob.transform.localPosition=holoStructionPos;			
				insGob.transform.localEulerAngles=holoStructionRotation;
				
				
				
				
				// Replaces the placeholder or an earlier part in this slot.
				Destroy(hasPutItem[i]);
				hasPutItem[i]=structInsGob;
				
				insGob.name=item_path;
				
				
				
				#region 		创建对应的component
				
				
				
				
				
				// The component built for this hole is kept at the same index in CarComponents.
				CarComponents[i] =WeaponFactory.producePlayerWeapon(player,item_id,weapontypeid,itemintType,insGob.name,ref insGob);
				
				
				#endregion
				
				
				
				
			}
			else
				
			{//双轮子需要特殊处理一下
				
				
				UnityEngine.Object Resorce=Resources.Load("lingjian/"+path,typeof(GameObject));
				GameObject structInsGob=new GameObject();
				
				#region 先做好翻译和对称的几个坑
				Vector3 holoPos=bluePrint.getLocalPos(i);
				GameObject insGob1=(GameObject)Instantiate(Resorce);
				setColorByStage(ref insGob1,stage);

				GameObject insGob2=mirrorGameObjectX(ref insGob1);
				insGob1.name="1";
				insGob2.name="2";
				
				insGob1.transform.parent=structInsGob.transform;
				insGob2.transform.parent=structInsGob.transform;
				
				structInsGob.transform.parent=car.transform;
				
				structInsGob.transform.localPosition=holoPos;
				
				structInsGob.transform.localEulerAngles=new Vector3(0,0,0);
				
				
				//以下是子模型
				insGob1.transform.localPosition=new Vector3(0,0,0);
				// The second half is mirrored across the body's centre, as in the preview.
				insGob2.transform.localPosition=new Vector3(-holoPos.x*2,0,0);
				
				structInsGob.transform.localRotation=new Quaternion(0,0,0,0);
				insGob1.transform.localRotation=new Quaternion(0,0,0,0);
				insGob2.transform.localRotation=new Quaternion(0,0,0,0);
				
				
				// Both halves go into wheelsSelf.
				wheelsSelf.Add(insGob1);
				wheelsSelf.Add(insGob2);
				#endregion
				
				structInsGob.name=item_path;
				Destroy(hasPutItem[i]);
				hasPutItem[i]=structInsGob;
				structInsGob.name=item_path;

				
				#region 		创建对应的component
				
				
				CarComponents[i] =WeaponFactory.producePlayerWeapon(player,item_id,weapontypeid,itemintType,structInsGob.name,ref structInsGob);
				
				
				#endregion
				
			}

			// Records the installed part so setHoloOnScreen hides this hole's marker when nothing
			// is dragged.
			holoInfo[i].setAlreadyPut(true);
			holoInfo[i].setName(hasPutItem[i].name);
			holoInfo[i].setPos(hasPutItem[i].transform.localPosition);
			holoInfo[i].setID(weapontypeid);
			
			
			
		}
		#endregion
		#endregion
		
		
		
		
	}
	
	//删除当前车辆
	
	public static void destoryCurrentCar()
	{
		// Unity's Destroy is deferred to the end of the frame, so childCount stays steady while
		// this loop walks every child of car.
		for(int i=0;i<car.transform.childCount;i++)
		{
			GameObject child=car.transform.GetChild(i).gameObject;
			Destroy(child);
		}
		
		for(int i=0;i<holoNum;i++)
		{
			
			
			// Markers live under ass_ui, not car, so they are destroyed here explicitly.
			Destroy(holo_ob[i]);
			Destroy(holo_ui[i]);
			Destroy(rePutItem[i]);
			Destroy(hasPutItem[i]);
			
			
		}
		for(int i=0;i<4;i++)
		{
			if(wheelsOnBody[i]!=null)
			{
				Destroy(wheelsOnBody[i]);
			}
		}
		// Clearing these stops setHoloOnScreen until a new body is created.
		holoNum=0;
		bodySelected=false;
		car.transform.localRotation=new Quaternion(0,0,0,0);
	}	
	
	
	

	
	//改变所以子模型的layer
	public static void  setItemLayer(ref GameObject gob,string name)
	{
		// GetComponentsInChildren includes gob itself. This overload skips inactive descendants,
		// so they keep their old layer.
		int layer=LayerMask.NameToLayer(name);

		
		gob.layer=layer;
		foreach (Transform child in gob.transform.GetComponentsInChildren<Transform>())
			child.gameObject.layer = layer;
		
	}
	
	//改变所有子模型的active
	public static void  setItemActive(ref GameObject gob,bool b)
	{
		
		// Sets active on gob and then on each child returned by GetComponentsInChildren.
		gob.active=b;

		
		foreach (Transform child in gob.transform.GetComponentsInChildren<Transform>())
		{
			
			Debug.Log("childTransform:"+child);

			child.gameObject.active=b;
		}

		
		
	}
	
	
	

	
	
	//将屏幕向量调整到800*480
	public static void adjustScreenVector3(ref Vector3 pos)
	{
		// Example: x=960 on a 1920-wide screen with an 800 standard width gives 400.
		pos.x=pos.x/Screen.width*Doodle.DConsts.STANDARD_SCREEN_WIDTH;
		pos.y=pos.y/Screen.height*Doodle.DConsts.STANDARD_SCREEN_HEIGHT;
		
	}	
	



	/// <summary>
	/// Delegates to mirrorGameObject with scale (-1,1,1), which flips the clone across its local X.
	/// </summary>
	public static GameObject mirrorGameObjectX(ref GameObject gob)
	{
		
		Vector3 newPos;
		newPos.x=gob.transform.position.x;
		newPos.y=gob.transform.position.y;
		newPos.z=gob.transform.position.z;
		Vector3 type=new Vector3(-1,1,1);
		return mirrorGameObject(ref gob,newPos,type);
	}
	
	public static GameObject mirrorGameObject(ref GameObject gob,Vector3 pos,Vector3 type)
	{
		
		
		// The clone ends with local scale type and the original's parent; its position is not
		// changed here.
		GameObject newInstance=(GameObject)Instantiate(gob);
		newInstance.transform.localScale=pos;
		newInstance.transform.localScale=type;
		newInstance.transform.parent=gob.transform.parent;
		return newInstance;
	}	

	//统计当前图纸的属性
	public static void upDataBluePrintProperty()
	{
		// Totals are zeroed first, so an empty blueprint leaves all four at 0.
		Debug.Log("!$! upDataBluePrintProperty");
		currentBodyPower=0;
		currentCarAtk=0;
		currentCarPower=0;
		currentCarHp=0;
		if(currentBluePrint.isEmpty)
			return;
		
		PlayerItemData bodyData=MyGameData.playerItemManager.playerBodyInfoList[currentBluePrint.getBodyItemID()];
		int holeNum=currentBluePrint.getHoleNum();
		int wheelHoleNum=currentBluePrint.getCarBodyInfo().getHoleNumOfWheel();
		int fittingHoleNum=currentBluePrint.getCarBodyInfo().getHoleNumOfFitting();
		currentBluePrint.getCarBodyInfo().getHoleNumOfWeapon();
		
		// Body HP is added and the body's power kept separately. Wheels and fittings add HP and
		// power; weapons add attack and power. Example: body HP 100, two wheels with 20 HP and 5
		// power each, and a weapon with 30 attack and 10 power give HP 140, power 20 and attack
		// 30.
		currentCarHp+=bodyData.itemHP;
		currentBodyPower=bodyData.power;
		
		for(int i=0;i<wheelHoleNum;i++)
		{
			// An item id of -1 marks an empty hole.
			if(currentBluePrint.getItemID(i)!=-1)
			{
				PlayerItemData wheelData=MyGameData.playerItemManager.playerWheelInfoList[currentBluePrint.getItemID(i)];
				if(wheelData!=null)
				{
					currentCarHp+=wheelData.itemHP;
					currentCarPower+=wheelData.power;
				}
			}
		}
		
		for(int i=wheelHoleNum;i<wheelHoleNum+fittingHoleNum;i++)
		{
			if(currentBluePrint.getItemID(i)!=-1)
			{
				PlayerItemData fittingData=MyGameData.playerItemManager.playerFittingInfoList[currentBluePrint.getItemID(i)];
				if(fittingData!=null)
				{
					currentCarHp+=fittingData.itemHP;
					currentCarPower+=fittingData.power;
				}
			}
		}
		
		for(int i=wheelHoleNum+fittingHoleNum;i<holeNum;i++)
		{
			if(currentBluePrint.getItemID(i)!=-1)
			{
				PlayerItemData weaponData=MyGameData.playerItemManager.playerWeaponInfoList[currentBluePrint.getItemID(i)];
				if(weaponData!=null)
				{
					currentCarAtk+=weaponData.attack;
					currentCarPower+=weaponData.power;
				}
			}
		}
	}

    public static Material[][] mats;

    /// <summary>
    /// new Material copies each loaded material, so later edits never touch the assets. Each stage
    /// tier gets a one-element array.
    /// </summary>
    public void initMats()
    {
        mats = new Material[3][];
        mats[0] = new Material[1];
        mats[0][0] = new Material(Resources.Load("che_1_a")as Material);
        mats[1] = new Material[1];
        mats[1][0] = new Material(Resources.Load("che_1_b") as Material);
        mats[2] = new Material[1];
        mats[2][0] = new Material(Resources.Load("che_1_c") as Material);
    }

//更改材质
    public static void setColorByStage(ref GameObject gob, int stage)
    {

        // Integer division picks the tier: stages 0-4 use mats[0], 5-9 use mats[1] and 10-14 use
        // mats[2]; any other level keeps mats[0]. Example: stage 7 gives level 1.
        int level = stage / 5;
        string path_1 = string.Empty;

        Material[] mat = mats[0];
        if (level == 0)
        {
            mat = mats[0];
        }
        else if (level == 1)
        {
            mat = mats[1];
        }
        else if (level == 2)
        {
            mat = mats[2];
        }

        //装备已经没有子节点了
        if (gob.transform.childCount == 0)
        {

            if (gob.renderer != null)
            {
                // A leaf with this name keeps its own materials.
                if (gob.name == "peiJian_jiXieZhua_1_tieLian")
                {
                    return;
                }
                gob.renderer.materials = mat;
            }
            return;
        }
        if (gob.renderer != null)
        {
            gob.renderer.materials = mat;
        }

        // Recurses into every child, so the whole hierarchy is tinted.
        for (int i = 0; i < gob.transform.childCount; i++)
        {

            GameObject childobject = gob.transform.GetChild(i).gameObject;
            setColorByStage(ref childobject, stage);
        }

        return;



    }
    
	//产生新的，跟现在无关的装备模型(用于战斗录取设置)
	public static GameObject creatNewItemModel(int typeID,int stage)
	{
		// Builds a standalone tinted model without touching any assembly state.
		Debug.Log("id:"+typeID);
		
		string path=MyGameData.totalCompData[typeID][1];
		Debug.Log("path:"+path);
		
		string item_path=path;
		UnityEngine.Object Resorce=Resources.Load("lingjian/"+item_path,typeof(GameObject));
		GameObject movingItem=Instantiate(Resorce)as GameObject;
		movingItem.active=true;
		AssembleCenter.setColorByStage(ref movingItem,stage);
		
		return movingItem;
		

		
		
		
	}
	#endregion
}
