/*
 * Runs the chest-opening reward sequence. A chest model is placed at the world origin, and a click
 * on its backdrop opens it. Rewards then come off MyGameData.currentBoxItemQueue one at a time (a
 * model plus an item dialog, with each further click advancing), or all at once when
 * MyGameData.isGoodPhone is false. Every dequeued item is also appended to totalRewardDataList,
 * which showTotalReward lays out as a grid with the chest's gold and diamond before closeRewardUI
 * clears it. The handlers swap the click callback on boxDiban or itemDiban to move between stages,
 * and canbeTouched drops on each accepted click so clicks during a delay are ignored.
 */
using UnityEngine;
using System.Collections.Generic;
public class UI_newBox : MonoBehaviour {
	public Transform boxDiban;
	public DialogBox boxUI;
	public Transform itemDiban;
	public DialogItemShow itemUI;
	public Transform totalItemUI;
	public Transform ceurrentBoxTeXiao;
	public List<Transform> rewardItemList = new List<Transform>();
	public List<PlayerItemData> totalRewardDataList = new List<PlayerItemData>();
	public Chest currentChest;
	public int currentChestNum;
	
	
	/// <summary>
	/// Set in Awake, so it only refers to this component once it has woken.
	/// </summary>
	public static UI_newBox instance;
	
	public Camera light_camera;
	public Transform[] openTexiao = new Transform[3];
	/// <summary>
	/// Click gate shared by the chest and item handlers. It is false between an accepted click and
	/// the point where the next model, item or summary takes over.
	/// </summary>
	public bool canbeTouched = true;
	public PlayerItemData currentPLayerItemData;

	/// <summary>
	/// Tiles instantiated by showTotalReward, kept so that closeRewardUI can destroy them.
	/// </summary>
	public List<DialogItemShow> dialogItemShowList=new List<DialogItemShow>();


	public Transform rewardBox;

	public DialogItemShow dialogItemShowINstance;
	public DialogGoldShow dialogGoldShow;
	public DialogGoldShow dialogDiamondShow;

	/// <summary>
	/// Blocks closeRewardUI until the summary's delayed pop-ins have had time to run.
	/// </summary>
	private bool rewardUICouldBeClosed=false;
	public  static bool isOpeningBox=false;

	
	void Awake()
	{
		instance = this;
		
	}
	void Start () {
	}
	
	void Update () {
	}
	
	/// <summary>
	/// Reuses the first child of boxParent as the chest model, detaching it and placing it at the
	/// origin with scale 3 and a 160 degree turn. If boxParent has no children, only currentChest
	/// is updated and nothing is shown.
	/// </summary>
	public void showRewardChest(ref Chest chest,Transform boxParent)
	{

		Debug.Log("!$! showRewardChest ======================================");
		currentChest = chest;
		if(boxParent.childCount!=0)
		{
			Debug.Log("showRewardChest×××old");
			boxDiban.gameObject.SetActiveRecursively(true);
			rewardBox = boxParent.GetChild(0);
			rewardBox.localPosition = new Vector3(0,0,0);
			rewardBox.parent = null;
			rewardBox.name = "currentChest";
			rewardBox.localRotation = Quaternion.Euler(0,160,0);
			rewardBox.localScale = new Vector3(3,3,3);
			GameObject rewardBoxObject = rewardBox.gameObject;
			AssembleCenter.setItemLayer(ref rewardBoxObject,"moving");
			rewardBox.position=new Vector3(0,0,0);
			rewardItemList.Clear();
			// Assignment replaces any earlier click handler on the backdrop rather than adding
			// another one.
			UIEventListener.Get(boxDiban.gameObject).onClick=touchReweardBox;
			isOpeningBox=true;
		}
	}
	public void showNewRewardChest(ref Chest chest)
	{
		

		currentChest = chest;
		Debug.Log("showRewardChest×××old");
		boxDiban.gameObject.SetActiveRecursively(true);
		
		// The prefab variant is picked by chest.key modulo 7, so keys 3 and 10 both load
		// box/UI_baoXiang_3.
		GameObject newRewardBox = (GameObject) Instantiate(Resources.Load("box/UI_baoXiang_"+chest.key%7));
		
		rewardBox = newRewardBox.transform;
		rewardBox.localPosition = new Vector3(0,0,0);
		rewardBox.parent = null;
		rewardBox.name = "currentChest";
		rewardBox.localRotation = Quaternion.Euler(0,160,0);
		rewardBox.localScale = new Vector3(3,3,3);
		GameObject rewardBoxObject = rewardBox.gameObject;
		AssembleCenter.setItemLayer(ref rewardBoxObject,"moving");
		rewardBox.position=new Vector3(0,0,0);
		rewardItemList.Clear();
		UIEventListener.Get(boxDiban.gameObject).onClick=touchReweardBox;
		isOpeningBox=true;
			

		
	}
	/// <summary>
	/// Called from both delayed callbacks in touchReweardBox, so on the one-by-one path it runs
	/// twice.
	/// </summary>
	void hideRewardChest()
	{
		Debug.Log("!$! hideRewardChest ======================================");
		
		boxDiban.gameObject.SetActiveRecursively(false);
		boxUI.gameObject.SetActiveRecursively(false);
		rewardBox.gameObject.SetActiveRecursively(false);
	}
	
	void touchReweardBox(GameObject gob)
	{
		

		
		Debug.Log("!$! touchReweardBox ======================================");
		// Repeated clicks are ignored until a later step sets canbeTouched back to true.
		if(canbeTouched==false)return;
		canbeTouched=false;
		
		/// play open chest ani
		
		
		rewardBox.animation.Play("Take 001");
		Debug.Log("MyGameData.currentBoxItemQueue.Count: "+MyGameData.currentBoxItemQueue.Count);
		// When isGoodPhone is false, the per-item presentation is skipped: the whole queue is
		// drained into totalRewardDataList and the summary is shown straight after the open
		// animation delay.
		if(!MyGameData.isGoodPhone)
		{
			while(MyGameData.currentBoxItemQueue.Count!=0)
			{
				PlayerItemData thisPID = MyGameData.currentBoxItemQueue.Dequeue();
				totalRewardDataList.Add(thisPID);
			}
			StartCoroutine(DelayToInvoke.DelayToInvokeDo(()=>{
				
				itemDiban.gameObject.SetActiveRecursively(true);
				hideRewardChest();
				showTotalReward();
				
			},2.5f));

			return;
		}

		// Dequeues without a count check, so the queue must hold at least one item at this point.
		currentPLayerItemData = MyGameData.currentBoxItemQueue.Dequeue();
		totalRewardDataList.Add(currentPLayerItemData);
		
		int data_typeID = currentPLayerItemData.typeId;
		// Column 1 of the table row for this type id becomes the model's resource name under
		// lingjian/.
		string item_name = MyGameData.totalCompData[data_typeID][1];
	
		int thisStage = currentPLayerItemData.stage;
		
		Debug.Log("item_name: "+item_name);
		Debug.Log("thisStage: "+thisStage);
		StartCoroutine(DelayToInvoke.DelayToInvokeDo(()=>{
			hideRewardChest();
			showRewardItemUI(currentPLayerItemData);},2.5f));

		// This is scheduled 0.1 seconds after the dialog callback, so the model appears just after
		// the item dialog.
		StartCoroutine(DelayToInvoke.DelayToInvokeDo(()=>{
			hideRewardChest();
			showRewardItemModel(item_name,thisStage);
		},2.6f));

	
	}
	/// <summary>
	/// Loads the model, colours it for its stage, gives it a BoxCollider and lets setRewardItem
	/// place it. The model is recorded in rewardItemList so that hideRewardItem can destroy it on
	/// the next click, and clicks are re-enabled here.
	/// </summary>
	void showRewardItemModel(string path,int stage)
	{
		Debug.Log("showRewardItemModel: "+path);
		canbeTouched=true;
		GameObject lingjian = (GameObject)GameObject.Instantiate(Resources.Load("lingjian/"+path,typeof(GameObject)));
		lingjian.transform.parent=null;
		lingjian.gameObject.name=path;
		AssembleCenter.setColorByStage(ref lingjian,stage);
		
		lingjian.transform.localRotation = Quaternion.Euler(0,135,0);
		AssembleCenter.setItemLayer(ref lingjian,"moving");
		
		Debug.Log("lingjian.name:"+lingjian.name);
		
		
		// setRewardItem then overwrites this position and rotation from its table, falling back to
		// the origin for names it does not list.
		lingjian.transform.position = new Vector3(0,2.5f,0);
		
		lingjian.AddComponent<BoxCollider>();
		setRewardItem(ref lingjian);
		
		rewardItemList.Add(lingjian.transform);
		AudioController.instance.play(AudioType.s_getitem);
	}
	void showRewardItemUI(PlayerItemData data)
	{
		Debug.Log("!$! showRewardItemUI ======================================");
		// The stage highlight particles are only shown when isSmallPhone is false.
		if(MyGameData.isSmallPhone==false)
		{
		
			// choose light
			Debug.Log("showRewardItemUI: "+data);
			int thisStageType = -1;
			// Stage modulo 5 picks the effect: remainders 2, 3 and 4 map to openTexiao[0], [1] and
			// [2], while 0 and 1 get no effect. For example, stage 8 gives 3, which selects
			// openTexiao[1].
			if((data.stage%5==0)||(data.stage%5==1))thisStageType=-1;
			else if(data.stage%5==2)thisStageType=0;
			else if(data.stage%5==3)thisStageType=1;
			if(data.stage%5==4)thisStageType=2;
			
			if((thisStageType==0)||(thisStageType==1)||(thisStageType==2))
			{
				ceurrentBoxTeXiao = openTexiao[thisStageType];
				GameObject teXiaoObject = ceurrentBoxTeXiao.gameObject;
				AssembleCenter.setItemLayer(ref teXiaoObject,"light");
				ceurrentBoxTeXiao.localPosition=new Vector3(0,30,1);
				ceurrentBoxTeXiao.localScale=new Vector3(1,1,1);
				ParticleSystem thisTeXiaoParticles = ceurrentBoxTeXiao.GetComponent<ParticleSystem>();
				thisTeXiaoParticles.gameObject.SetActiveRecursively(true);
				// Play is only called when the system isn't already playing, so a repeated
				// highlight doesn't restart it.
				if(thisTeXiaoParticles.isPlaying==false)thisTeXiaoParticles.Play();
			}
			
		}
		itemUI.gameObject.SetActiveRecursively(true);
		itemDiban.gameObject.SetActiveRecursively(true);
		itemUI.setDialogByData(data);
		itemUI.openScale();
		// From here on, a backdrop click advances to the next reward.
		UIEventListener.Get(itemDiban.gameObject).onClick=touchReweardItem;

	}
	/// set 2d/3d model position size
	void setRewardItem(ref GameObject rewardItem)
	{
		Debug.Log("!$! setRewardItem ======================================");
		Vector3 Rerotation = new Vector3(0,135,0);
		Vector3 Reposition=Vector3.zero;
		Vector3 Rescale=Vector3.one;
		float scaleNum=1;
		
		string itemModelFileName = rewardItem.name;
		
		Debug.Log("name: "+itemModelFileName);
		
		// Matches on the instance name set by showRewardItemModel. Names not listed keep scale 1,
		// position zero and rotation (0,135,0).
		switch(itemModelFileName)
		{
		case "cheShen_tanKe_1":
			scaleNum=1f;
			Reposition=new Vector3(0,2.4f,0);
			break;
		case "cheShen_xieShi_1":
			scaleNum=.6f;
			Reposition=new Vector3(0,2.4f,0);
			break;
		case "cheShen_chanChe_1":
			scaleNum=.9f;
			Reposition=new Vector3(0,2.4f,0);
			break;
		case "cheShen_feiJi_1":
			scaleNum=.75f;
			Reposition=new Vector3(0,1.82f,0);
			break;
			
		case "cheShen_taiTan_1":
			scaleNum=.65f;
			Reposition=new Vector3(0,1.77f,0);
			break;
			
		case "lunTai_lvDai_1":
			scaleNum=2f;
			Reposition=new Vector3(.5f,4.1f,0);
			break;
			
		case "lunTai_xiaoLunTai_1":
			scaleNum=2.5f;
			Reposition=new Vector3(.6f,3.3f,0);
			break;
		case "lunTai_daLunTai_1":
			scaleNum=2f;
			Reposition=new Vector3(-1.2f,4.2f,0);
			Rerotation=new Vector3(0,30,0);
			break;
		case "peiJian_chanZi_1":
			scaleNum=1.2f;
			Reposition=new Vector3(-1f,4.7f,0);
			break;
		case "peiJian_jiXieZhua_1":
			scaleNum=1.6f;
			Reposition=new Vector3(-1.3f,4.2f,0);
			break;
		case "peiJian_qiZhongQi_1":
			scaleNum=2.5f;
			Reposition=new Vector3(0,3.2f,0);
			break;
		case "peiJian_tanSheQi_1":
			scaleNum=1.7f;
			Reposition=new Vector3(-1f,4.1f,0);
			break;
		case "peiJian_tuiJinQi_1":
			scaleNum=2.5f;
			Reposition=new Vector3(0,3.4f,0);
			break;
		case "wuQi_changJu_1":
			scaleNum=1.5f;
			Reposition=new Vector3(-1.9f,4.3f,0);
			break;
		case "wuQi_changMao_1":
			scaleNum=1.5f;
			Reposition=new Vector3(-3.7f,4f,0);
			Rerotation=new Vector3(0,113.36f,0);
			break;
		case "wuQi_daFeiBiao_1":
			scaleNum=2f;
			Reposition=new Vector3(0,2f,0);
			break;
		case "wuQi_dianCiPao_1":
			scaleNum=2.3f;
			Reposition=new Vector3(-.25f,2.2f,0);
			Rerotation=new Vector3(0,116,0);
			break;
		case "wuQi_dianZhuan_1":
			scaleNum=2f;
			Reposition=new Vector3(-1f,3f,0);
			break;
		case "wuQi_duanJu_1":
			scaleNum=2.3f;
			Reposition=new Vector3(-2.1f,3.6f,0);
			Rerotation=new Vector3(0,115,0);
			break;
		case "wuQi_genZhongDaoDan_1":
			scaleNum=2f;
			Reposition=new Vector3(0,2f,0);
			break;
		case "wuQi_huoYanQiang_1":
			scaleNum=2f;
			Reposition=new Vector3(0,3,0);
			Rerotation=new Vector3(0,130,0);
			break;
		case "wuQi_jiaNongPao_1":
			scaleNum=2f;
			Reposition=new Vector3(-.8f,2.3f,0);
			Rerotation=new Vector3(352,120,10);
			break;
		case "wuQi_jiaTeLin_1":
			scaleNum=2f;
			Reposition=new Vector3(0,2.5f,0);
			break;
		case "wuQi_lunChui_1":
			scaleNum=1.75f;
			Reposition=new Vector3(-.33f,1.64f,0);
			Rerotation=new Vector3(0,116,0);
			break;
		case "wuQi_xiaoFeiBiao_1":
			scaleNum=2.3f;
			Reposition=new Vector3(-.2f,2.2f,0);
			Rerotation=new Vector3(0,120,0);
			break;
		case "wuQi_yuanJu_1":
			scaleNum=2.3f;
			Reposition=new Vector3(-1.8f,3.7f,0);
			Rerotation=new Vector3(0,120,0);
			break;
		case "wuQi_zaChui_1":
			scaleNum=.75f;
			Reposition=new Vector3(.2f,1.4f,0);
			Rerotation=new Vector3(0,115,0);
			break;
		case "wuQi_buLeiQi_1":
			scaleNum=2f;
			Reposition=new Vector3(0,2.2f,0);
			break;
		case "wuQi_jiXieQuan_1":
			scaleNum=1.8f;
			Reposition=new Vector3(0,3,0);
			break;
		}
		
		// Scale is uniform, e.g. wuQi_changMao_1 gets 1.5 on every axis.
		Rescale=Vector3.one*scaleNum;
		rewardItem.transform.localScale=Rescale;
		// The model has no parent, so its local position equals its world position.
		rewardItem.transform.localPosition=Reposition;
		rewardItem.transform.localEulerAngles=Rerotation;
		
		
	}
	/// <summary>
	/// Removes the current model and dialog. After 0.3 seconds it shows the next queued reward, or
	/// the summary once the queue is empty.
	/// </summary>
	private void touchReweardItem(GameObject gob)
	{

		Debug.Log("!$! touchReweardItem ======================================");
		if(canbeTouched==false)return;
		canbeTouched=false;
		
		hideRewardItem();
		
		StartCoroutine(DelayToInvoke.DelayToInvokeDo(()=>{
			if(MyGameData.currentBoxItemQueue.Count!=0)
			{
				currentPLayerItemData = MyGameData.currentBoxItemQueue.Dequeue();
				totalRewardDataList.Add(currentPLayerItemData);
				
				int data_typeID = currentPLayerItemData.typeId;
				string item_name = MyGameData.totalCompData[data_typeID][1];
				
				int thisStage = currentPLayerItemData.stage;
				
				Debug.Log("item_name: "+item_name);
				
				showRewardItemUI(currentPLayerItemData);
				/// open item delay
				StartCoroutine(DelayToInvoke.DelayToInvokeDo(()=>{

					// Clicks reopen 0.1 seconds after the next dialog appears, together with the
					// model.
					canbeTouched=true;
					 hideRewardChest();
					 showRewardItemModel(item_name,thisStage);},0.1f));
				

			}else{
				showTotalReward();
			}
			
		},0.3f));
		
		
	}
	private void hideRewardItem()
	{
		Debug.Log("!$! hideRewardItem ======================================");
		// Expects rewardItemList to be non-empty; its last entry is the model added by
		// showRewardItemModel. The destroyed entry stays in the list until the next chest setup
		// clears it.
		Transform obj = rewardItemList[rewardItemList.Count-1];
		
		if(obj.gameObject!=null)
		{
			obj.gameObject.SetActiveRecursively(false);
			DestroyImmediate(obj.gameObject);
		}
		
		// ceurrentBoxTeXiao keeps pointing at the last effect used, so that effect is hidden even
		// when the current item had none.
		if(ceurrentBoxTeXiao!=null)ceurrentBoxTeXiao.gameObject.SetActiveRecursively(false);
		itemUI.gameObject.SetActiveRecursively(false);

		
	}
	/// <summary>
	/// Builds the summary grid from every collected item, then the gold and diamond tiles, each
	/// popping in on a staggered delay, and switches the backdrop click to closing.
	/// </summary>
	void showTotalReward()
	{

		Debug.Log("!$! showTotalReward ======================================");
		int totalNum =totalRewardDataList.Count;
		rewardUICouldBeClosed=false;
		for(int i=0;i<totalNum;i++)
		{
			PlayerItemData item_data = totalRewardDataList[i];
			DialogItemShow itemShow = (DialogItemShow)Instantiate(dialogItemShowINstance);
			dialogItemShowList.Add(itemShow);
			itemShow.transform.parent=totalItemUI;
			itemShow.transform.localScale=Vector3.zero;
			// Four-column grid starting at (-285, 75) with steps of 188 across and 164 down. Index
			// 5 lands at (-97, -89).
			itemShow.transform.localPosition=new Vector3(-285+188*(i%4),75-164*(i/4),0);

			// itemShow and item_data are declared inside the loop, so each delayed callback keeps
			// its own pair. Pop-ins are staggered 0.1 seconds apart, starting at 0.1.
			StartCoroutine(DelayToInvoke.DelayToInvokeDo(()=>{
				itemShow.gameObject.SetActiveRecursively(true);
				itemShow.setDialogByData(item_data);
				itemShow.openScale();
				
			},0.1f+0.1f*i));
		}
		// The gold tile takes the next slot after the items. It is a single shared object that is
		// moved and reused rather than instantiated.
		if(currentChest.gold!=0)
		{
			dialogGoldShow.setGoldDialogByMoney(currentChest.gold);
			DialogGoldShow goldShow = dialogGoldShow;
			goldShow.transform.parent=totalItemUI;
			goldShow.transform.localScale=Vector3.zero;
			goldShow.transform.localPosition=new Vector3(-285+188*(totalNum%4),75-164*(totalNum/4),0);
			StartCoroutine(DelayToInvoke.DelayToInvokeDo(()=>{
				goldShow.gameObject.SetActiveRecursively(true);
				goldShow.openScale();
				
			},0.1f+0.1f*totalNum));
		}
		
		if(currentChest.diamond!=0)
		{
			// Diamond goes one slot after gold, or into gold's slot when there is no gold. With 3
			// items and both currencies, gold sits at index 3 (279, 75) and diamond at index 4
			// (-285, -89).
			int diaMonNum = currentChest.gold!=0 ? totalNum+1 : totalNum;
			dialogDiamondShow.setGoldDialogByDiamond(currentChest.diamond);
			DialogGoldShow diamondShow = dialogDiamondShow;
			diamondShow.transform.parent=totalItemUI;
			diamondShow.transform.localScale=Vector3.zero;
			diamondShow.transform.localPosition=new Vector3(-285+188*(diaMonNum%4),75-164*(diaMonNum/4),0);
			StartCoroutine(DelayToInvoke.DelayToInvokeDo(()=>{
				rewardUICouldBeClosed=true;
				diamondShow.gameObject.SetActiveRecursively(true);
				diamondShow.openScale();
			},0.1f+0.1f*diaMonNum));
		}
		
		// Allows closing after 0.4 + 0.1 × (items + 1) seconds, e.g. 0.8 seconds for 3 items.
		StartCoroutine(DelayToInvoke.DelayToInvokeDo(()=>{
			rewardUICouldBeClosed=true;
			
		},0.4f+0.1f*(totalNum+1)));
	
		canbeTouched=true;
		itemUI.gameObject.SetActiveRecursively(false);	
		
		// The backdrop click now closes the summary instead of advancing.
		UIEventListener.Get(itemDiban.gameObject).onClick=closeRewardUI;
	}
	void closeRewardUI(GameObject gob)
	{
		Debug.Log("!$! closeRewardUI ======================================");
		// Clicks that come before closing is allowed are ignored.
		if(rewardUICouldBeClosed==false)return;
		rewardUICouldBeClosed=false;
		
		totalRewardDataList.Clear();
		// Only the instantiated item tiles are destroyed; the gold and diamond tiles are kept and
		// just hidden along with totalItemUI.
		foreach(DialogItemShow itemShow in dialogItemShowList)Destroy(itemShow.gameObject);
		dialogItemShowList.Clear();
		totalItemUI.gameObject.SetActiveRecursively(false);
		// The recursive call hid totalItemUI and all its children. This turns only the container
		// back on, leaving its children hidden.
		totalItemUI.active=true;
		itemDiban.gameObject.SetActiveRecursively(false);
		isOpeningBox=false;
		
		
	}
}
