/*
 * Drives the unlock dialog for one chest. setChestAndState picks a mode from the chest's boxState
 * and from whether MyGameData.unLockingBox is set, and it must run before initThisDialog, which
 * branches on that mode to fill the labels, countdown and diamond cost and to bind the click
 * handlers. openClicked either starts the timed unlock or spends diamonds to open the chest at
 * once, while Update ticks the countdown and opens the chest itself when the timer ends. Both
 * paths go through openNewBox, which opens the chest data, shows the reward panel, resets the
 * slot's labels on UI_main and adds the box items to UI_main's lists.
 */
using UnityEngine;

public class UI_boxUnlock : BaseDialog
{
	public Transform exit;
	public Transform diban;
	public UILabel box_name;
	public UILabel diamond_num;
	public UILabel weapon_num;
	public UILabel time_1;// unlock takes
	public UILabel time_2;// 00:00:00
	public UILabel anotherUnlocking;
	public UILabel open_1;// open!
	public UILabel open_2;// 钻石数量
	public UILabel open_3;
	public UISprite open_2_cost;
	public UISprite chestSpirite;
	public UISprite openSprite;
	public Chest thisChest;
	/// <summary>
	/// Stays as setChestAndState left it until a click or exit changes it; empty stops Update from
	/// ticking.
	/// </summary>
	unlockState thisState;
	
	/// <summary>
	/// Assigned in Awake, so it holds the most recently awakened instance.
	/// </summary>
	public static UI_boxUnlock instcance;
	public bool  isOpenNewBox;

    /// <summary>
    /// Indexed by chest key modulo 7, so every key maps to one of these seven names.
    /// </summary>
    public string[] BOX_NAME=new string[]{"free chest","wood chest","iron chest","silver chest",
	"golden chest","royal chest","legendary chest"};
		
    /// <summary>
    /// state_1 is a locked chest with no other unlock running, state_2 is this chest unlocking,
    /// state_3 is a locked chest while another chest is unlocking, and empty means idle.
    /// </summary>
    public enum unlockState
    {
		empty,
		state_1,
		state_2,
		state_3
	}
			
    void Awake()
	{
		instcance =this;
	}
	// Use this for initialization
	void Start ()
	{	
	  // The dialog starts at zero scale, so it is invisible; closeScale also tweens it back to
	  // zero.
	  transform.localScale=new Vector3(0, 0, 0);
	}

	/// <summary>
	/// If boxState is neither unlocking nor locked, thisState is left unchanged from its previous
	/// value.
	/// </summary>
	public void setChestAndState(ref Chest chest)
	{
		thisChest= chest;
		   if(chest.boxState==BoxState.unlocking)
		   {				
				thisState=unlockState.state_2;				
		   }
		   else  if(chest.boxState==BoxState.locked)
		   {				
				 if(MyGameData.unLockingBox ==null)
				 {
				    thisState=unlockState.state_1;
				 }
				 else 
				 {
				    thisState=unlockState.state_3;
				 }
		   }
		  Debug.Log("thisState: "+thisState);
	}

    public  void  initThisDialog()
	{
		  int currentChestType= MyGameData.currentChestNum;//which chest type
		  int currentChestDetailType=MyGameData.currentChest.key;//6 legendary 5 royal 4 gold 3 silver 2 iron 1 wooden 0 free 
		
		 // The modulo keeps the index in 0..6; for example, key 8 gives index 1, "wood chest".
		 box_name.text=BOX_NAME[currentChestDetailType%7];
         // Columns 5–6 and 9–10 of the chest's row are shown as "low - high" ranges.
         diamond_num.text=MyGameData.totalChestData[currentChestDetailType][5]+" - "
	    +MyGameData.totalChestData[currentChestDetailType][6];
         weapon_num.text=MyGameData.totalChestData[currentChestDetailType][9]+" - "
	    +MyGameData.totalChestData[currentChestDetailType][10];
         chestSpirite.spriteName="UI_baoXiang_"+currentChestDetailType%7;
		 chestSpirite.MakePixelPerfect();
        // MakePixelPerfect runs first, then sprite 1 is scaled to 0.8 and every other sprite to
        // 1.6.
        if(currentChestDetailType%7!=1)
         chestSpirite.transform.localScale=1.6f*(Vector3.one);
		else 
		 chestSpirite.transform.localScale=0.8f*(Vector3.one);

		if(thisState==unlockState.state_1)//可以被解锁
		{
		     time_1.gameObject.active=true;
			 time_2.gameObject.active=true;
			 anotherUnlocking.gameObject.active=false;
			 time_1.text="unlocking takes:";
			 
			 time_1.text="unlocking takes:";	
		     // The cast drops fractional seconds, so 3725.9 becomes 3725, which is 1 h, 2 min, 5 s
		     // and shows as "01:02:05".
		     int everyLastTime=(int)thisChest.currentTime;
             int hour=everyLastTime/3600;
		     int min=(everyLastTime-hour*3600)/60;
		     int sec=everyLastTime-hour*3600-min*60;
			 Debug.Log("thisChest.currentTime: "+thisChest.currentTime);
			 Debug.Log("hour: "+hour);
			 Debug.Log("minite: "+min);
			 Debug.Log("sec"+sec);
             time_2.text=string.Format("{0:D2}:{1:D2}:{2:D2}",hour,min,sec);
			 open_1.gameObject.active=false;
			 open_3.gameObject.active=true;
			 open_3.text="打开";
			 open_2.gameObject.active=false;
			 open_2_cost.gameObject.active=false;
		}
		else if(thisState==unlockState.state_2)
		{
			 time_1.gameObject.active=true;
			 time_2.gameObject.active=true;
			 anotherUnlocking.gameObject.active=false;
			 open_1.gameObject.active=true;
			 open_1.text="打开!";
			 open_2.gameObject.active=true;
			 // Column 3 holds the diamond price, and int.Parse throws if it is not a plain
			 // integer.
			 int needDiamond=int.Parse(MyGameData.totalChestData[currentChestDetailType][3]);
			 open_2.text=""+needDiamond;
			 open_2_cost.gameObject.active=true;
			 open_3.gameObject.active=false;
			 
		}
		else if(thisState==unlockState.state_3)
		{
			 time_1.gameObject.active=false;
			 time_2.gameObject.active=false;
			 anotherUnlocking.gameObject.active=true;
			 time_1.text="另一个解锁仍在进行中";
			 open_1.gameObject.active=true;
			 open_1.text="打开";
			 open_2.gameObject.active=true;
			 int needDiamond=int.Parse(MyGameData.totalChestData[currentChestDetailType][3]);
			 open_2.text=""+needDiamond;
			 open_2_cost.gameObject.active=true;
			 open_3.gameObject.active=false;
		}
		
		    // The components are added only when absent, so repeated calls don't stack them; the
		    // onClick assignments replace any earlier handler instead of adding one.
		    if(this.exit.gameObject.GetComponent<UI_ButtonPress>()==null)this.exit.gameObject.AddComponent<UI_ButtonPress>();		    
			if(this.openSprite.gameObject.GetComponent<UI_ButtonPress>()==null)this.openSprite.gameObject.AddComponent<UI_ButtonPress>();
			UIEventListener.Get(this.openSprite.gameObject).onClick=openClicked;
            UIEventListener.Get(diban.gameObject).onClick=exitDialog;
            UIEventListener.Get(exit.gameObject).onClick=exitDialog;
	}
	
	public void  openClicked( GameObject gob )
	{
		//决定下一阶段是否需要等待。
		 if(thisState==unlockState.state_1)
		{
               // The chest is marked and registered as the global unlocking box before
               // re-initialising, so initThisDialog redraws in state_2.
               thisChest.boxState=BoxState.unlocking;
               thisState=unlockState.state_2;
               MyGameData.unLockingBox=thisChest;
               this.initThisDialog();
               //update mybox_label
               UI_main.instance.myBoxLabels[MyGameData.currentChestNum][1].gameObject.SetActiveRecursively(false);
               UI_main.instance.myBoxLabels[MyGameData.currentChestNum][2].gameObject.SetActiveRecursively(true);
		 }
		//直接打开.花费钻石
		else if(thisState==unlockState.state_2||thisState==unlockState.state_3)
		{
			     int currentChestDetailType=MyGameData.currentChest.key;//6 legendary 5 royal 4 gold 3 silver 2 iron 1 wooden 0 free 
                 int needDiamond=int.Parse(MyGameData.totalChestData[currentChestDetailType][3]);
			     open_2.text=""+needDiamond;
				// If there are too few diamonds, nothing is spent and the store is opened instead.
				if(MyGameData.diamond>=needDiamond)
				{
					       MyGameData.addDiamond(-1*needDiamond);
						   this.openNewBox();
						   closeScale(0.3f);
						   // unLockingBox is cleared only when the paid chest was the one
						   // unlocking; in state_3 another chest still owns it.
						   if(  thisState==unlockState.state_2)
						   {
						       MyGameData.unLockingBox=null;
						       Debug.Log(MyGameData.unLockingBox==null);
						   }
						   // Set to empty so Update no longer ticks for this chest.
						   thisState=unlockState.empty;
				}
				   
				else
				{
					Debug.Log("钻石不够余下方法");
					Debug.Log("打开商店");
                    UI_up.instance.openStore2(null);
				}
		}
		 
    }
	 
	//打开宝箱（数据）然后计算(打开宝箱点击button  时间完成）
	void  openNewBox()
	{
		Debug.Log("openNewBox");
		
		 // The chest is opened first, then passed by ref to showRewardChest along with its box
		 // object from UI_main.
		 thisChest.openBox();

        UI_main.instance.ui_newBox.gameObject.active=true;
        UI_main.instance.ui_newBox.showRewardChest(ref thisChest,UI_main.instance.box[MyGameData.currentChestNum]);//ref  传引用

		//update mybox_label
        UI_main.instance.myBoxLabels[MyGameData.currentChestNum][3].gameObject.SetActiveRecursively(false);
        UI_main.instance.myBoxLabels[MyGameData.currentChestNum][2].gameObject.SetActiveRecursively(false);
        UI_main.instance.myBoxLabels[MyGameData.currentChestNum][1].gameObject.SetActiveRecursively(false);
        UI_main.instance.myBoxLabels[MyGameData.currentChestNum][0].gameObject.SetActiveRecursively(true);
	    addNewItemToUIList();

    }

	public void addNewItemToUIList()
	{
		// Each item's kind, parsed from getKindByTyoeId, selects the matching list and grid, and
		// the item is placed at that list's current count, which is its end.
		int count= MyGameData.currentBoxItemList.Count;
		
		for(int i=0;i<count;i++)
		{
			PlayerItemData thisData=MyGameData.currentBoxItemList[i];
			int currentkind=int.Parse(MyGameData.getKindByTyoeId(thisData.typeId));
	  		UI_main.instance.addItemToUI(UI_main.instance.itemList[currentkind].Count,thisData,ref UI_main.instance.itemList[currentkind],ref UI_main.instance.itemGrid[currentkind]);
		}
		if(UI_main.instance!=null)
		{
		   // The choose-type view is refreshed once, after every item has been added.
		   UI_main.instance.updateChooseType();
		}
	}
			
	void exitDialog(GameObject gob)
	{
		// Resetting the state first stops Update from auto-opening while the dialog tweens shut.
		thisState=unlockState.empty;
	    this.closeScale(0.3f);
	}

	void  Update ()
	{
	//如果有正在解锁的宝箱。
		if(thisState==unlockState.state_2)
		{  
		    time_1.text="unlocking takes:";		
		    // The same hour/min/sec split as in initThisDialog runs again each frame.
		    int everyLastTime=(int)thisChest.currentTime;
            int hour=everyLastTime/3600;
		    int min=(everyLastTime-hour*3600)/60;
		    int sec=everyLastTime-hour*3600-min*60;
			
            time_2.text=string.Format("{0:D2}:{1:D2}:{2:D2}",hour,min,sec);
		    // This zero check only passes once truncation brings currentTime below 1. During the
		    // assemble guide it returns without opening, and if boxState is not yet canBeOpened
		    // nothing happens, so the check simply repeats the next frame.
		    if(everyLastTime==0)
			{
				if(NewPlayerGuide.isOnAssembleGuide)
				{
			
				    return;
				}
				else if(thisChest.boxState==BoxState.canBeOpened)
				{
					MyGameData.unLockingBox=null;
				    Debug.Log("thisState: "+thisState);
				    Debug.Log("))))))))))))))))))))))))))))))))))))))))))))))))))))))))))))))))))))");
				    openNewBox();
				    closeScale(0.3f);
					
					Debug.Log("thisState: "+thisState);
				}
			}
		}
	}
    
     protected override void BeforeClose()
     {
     }

     protected override void AfterClose()
     {
     }

    
     public override void closeScale(float time)
     {
         BeforeClose();
         // isOpen becomes false at once, before the tween ends.
         this.isOpen = false;
         // The tween takes 70% of the time given, so closeScale(0.3f) shrinks the dialog over 0.21
         // s.
         TweenScale tS = TweenScale.Begin(this.gameObject, time *0.7f, Vector3.zero);

         tS.SetOnFinished(new EventDelegate.Callback(() =>
         {
             // The object is deactivated only after the tween finishes, while AfterClose runs
             // right after the tween starts.
             this.gameObject.SetActiveRecursively(false);
         }));
         AfterClose();

     }
}
