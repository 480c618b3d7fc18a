/*
 * Persists game state to Unity PlayerPrefs and loads it back into the static fields of MyGameData,
 * NewPlayerGuide and AssembleCenter. Each value gets its own key, and indexed data uses keys built
 * from a prefix plus an index, such as level_win_times_5 or body_item_hole_info_2_3. Item lists
 * store their count next to the entries, so a read knows how many keys to fetch. Loading order
 * matters: getLogoutTimeSpan fills MyGameData.span, which readPlayerChests and readSaleTimeData
 * subtract as time spent away. Booleans are written with ToString and read back with bool.Parse.
 */
using UnityEngine;
using System;

public class MyPrefsControl {
	
	public static string[][] carBodyInfoString;

	public MyPrefsControl ()
	{

	}
	
	/// <summary>
	/// Wipes every stored key, so numberOfTimesOfInter reads back as 0 and the next start runs as a
	/// first run.
	/// </summary>
	public static void claer()
	{
		PlayerPrefs.DeleteAll();	//删除所有数据
	}
	
	/// <summary>
	/// Sets three keys and then deletes all stored data, so calling it erases every save.
	/// </summary>
	public static void Sample()
	{
	    PlayerPrefs.SetInt("keyInt", 100);           //设置整数
	    PlayerPrefs.SetFloat("keyFloat", 100.02f);   //设置浮点数
	    PlayerPrefs.SetString("keyString", "100");   //设置字符串
	
	    PlayerPrefs.GetInt("keyInt", 0);             //若不存在，获得 0
	    PlayerPrefs.GetFloat("keyFloat", 0.0f);      //若不存在，获得 0.0f
	    PlayerPrefs.GetString("keyString", "0");     //若不存在，获得  "0"
	
	    PlayerPrefs.DeleteAll();                     //删除所有数据
	    PlayerPrefs.DeleteKey("keyInt");             //删除某个键对于的所有数据
	
	    bool hasKey = PlayerPrefs.HasKey("keyInt");  //是否存在键为 keyInt 的值	
	}
	
	//游戏内容
	public static void readGameInfo()
	{
		// Defaults apply only when a key is absent, so a new save starts with 500 money, 10
		// diamonds and 10 cups.
		MyGameData.numberOfTimesOfInter = PlayerPrefs.GetInt("numberOfTimesOfInter",0);
		// bool.Parse accepts the True or False text written by ToString regardless of case; any
		// other stored text makes it throw.
		MyGameData.moreGameClicked = bool.Parse(PlayerPrefs.GetString("moreGameClicked", "false"));
		MyGameData.money = PlayerPrefs.GetInt("money",500);
		MyGameData.stage = PlayerPrefs.GetInt("stage",0);
		MyGameData.diamond = PlayerPrefs.GetInt("diamond",10);
		MyGameData.cup = PlayerPrefs.GetInt("cup", 10);
		MyGameData.unlockStage = PlayerPrefs.GetInt("unlockStage",0);
		for(int i=0;i<3;i++)
		{
			MyGameData.unlockLevel[i] = PlayerPrefs.GetInt("unlockLevel_"+i,0);
		}
		//level
        MyGameData.level_win_times = new int[MyGameData.levelCount];
		// The array was just reallocated with levelCount entries, dropping any counts already in
		// memory, and each entry reads its own key with a default of 0.
		for(int i=0;i<MyGameData.levelCount;i++)
		{
			MyGameData.level_win_times[i] = PlayerPrefs.GetInt("level_win_times_"+i,0);
		}
		
        // Only the defaults differ here: a stored choice wins on any device, but with no saved
        // setting a small phone starts muted.
        if (MyGameData.isSmallPhone==true)//小屏手机，默认静音
        {
            MyGameData.MusicOn = bool.Parse(PlayerPrefs.GetString("MusicOn", "false"));
            MyGameData.SoundOn = bool.Parse(PlayerPrefs.GetString("SoundOn", "false"));
        }
        else
        {
            MyGameData.MusicOn = bool.Parse(PlayerPrefs.GetString("MusicOn", "true"));
            MyGameData.SoundOn = bool.Parse(PlayerPrefs.GetString("SoundOn", "true"));
        }

		MyGameData.challengeRedPointShown = bool.Parse(PlayerPrefs.GetString("challengeRedPointShown", "false"));
	}

    //----------MyGameData end-------------
	
	
	public static void writeChallengeRedPointShown()
	{
		PlayerPrefs.SetString("challengeRedPointShown", MyGameData.challengeRedPointShown.ToString());
	}
	
	public static void writeMoreGame()
	{
		PlayerPrefs.SetString("moreGameClicked", MyGameData.moreGameClicked.ToString());
	}
	
	//---------新手教程-----------------
	public static void writeNewPlayerGuide()
	{
		PlayerPrefs.SetInt("currentStep",NewPlayerGuide.currentStep);
		PlayerPrefs.SetInt("currentAssStep",NewPlayerGuide.currentAssembleStep);
		PlayerPrefs.SetInt("guidePoint",NewPlayerGuide.lastTimePoint);
		PlayerPrefs.SetString("isRateShown",NewPlayerGuide.isRateShown.ToString());
		
	}
	
	
	public static void readNewPlayerGuide()
	{
		// The value saved under currentStep comes back as lastStep; currentStep itself is set
		// below from the saved checkpoint.
		NewPlayerGuide.lastStep = PlayerPrefs.GetInt("currentStep",0);
		NewPlayerGuide.lastTimePoint = PlayerPrefs.GetInt("guidePoint",0);
		NewPlayerGuide.isRateShown = bool.Parse(PlayerPrefs.GetString("isRateShown", "False"));
		NewPlayerGuide.currentAssembleStep = PlayerPrefs.GetInt("currentAssStep",0);
		
		UnityEngine.Debug.Log("NewPlayerGuide.lastTimePoint: " + NewPlayerGuide.lastTimePoint);
		
		// The checkpoint decides where the guide resumes: 0 gives step 1, 1 gives step 7, 2 gives
		// step 11, and 3 gives step 14 with the guide off. Any other value leaves currentStep and
		// isOnGuide as they were.
		if(NewPlayerGuide.lastTimePoint == 0)
		{
			NewPlayerGuide.currentStep = 1;
			NewPlayerGuide.isOnGuide = true;
		}
		
		else if(NewPlayerGuide.lastTimePoint == 1)
		{
			NewPlayerGuide.currentStep = 7;
			NewPlayerGuide.isOnGuide = true;
		}
		else if(NewPlayerGuide.lastTimePoint == 2) //enter the junkyard
		{
			NewPlayerGuide.currentStep = 11;
		    NewPlayerGuide.isOnGuide = true;
		}
		else if(NewPlayerGuide.lastTimePoint == 3)  //from junkyard return the main
		{
			NewPlayerGuide.currentStep = 14;
            NewPlayerGuide.isOnGuide = false;
		}
			
	}	
	//---------write sound-----------------
	public static void writeSound()
	{
		PlayerPrefs.SetString("MusicOn",MyGameData.MusicOn.ToString());
		PlayerPrefs.SetString("SoundOn",MyGameData.SoundOn.ToString());
	}
	
	public static void writeUnLock()
	{
		for(int i=0;i<3;i++)
		{
			PlayerPrefs.SetInt("unlockLevel_"+i,MyGameData.unlockLevel[i]);
		}
	}
	
    public static void writeNumberOfTimesOfInter()
	{
		PlayerPrefs.SetInt("numberOfTimesOfInter",MyGameData.numberOfTimesOfInter);
	}
	
	//---------write plans-----------------
	public static void writeBluePrint()
	{
		// Three blueprint slots. An empty slot stores the text empty; any other slot stores four
		// car-body hole strings under bluePrint_i_k plus the blueprint's own string under
		// bluePrint_i.
		for(int i = 0;i<3;i++)
		{
		    if(AssembleCenter.bluePrint[i].isEmpty)
		    {
				PlayerPrefs.SetString("bluePrint_"+i,"empty");
		    }
		    else
		    {
				//writeholes to pref
				for(int k = 0;k<4;k++)
				{
				   string carbodyhole = AssembleCenter.bluePrint[i].getCarBodyInfo().dataInString[k];
				   PlayerPrefs.SetString("bluePrint_"+i+"_"+k,carbodyhole);
				}
				
				//write bluePrint to pref
				string bluePrinthole = AssembleCenter.bluePrint[i].makeString();
				UnityEngine.Debug.Log("!$! MyPrefsControl writeBluePrint ===="+bluePrinthole);
				PlayerPrefs.SetString("bluePrint_"+i,bluePrinthole);
		    }
			
		}
	}
	
	public static void readBluePrint()
	{
		for(int i = 0;i<3;i++)
		{
			string str = PlayerPrefs.GetString("bluePrint_"+i);
			AssembleCenter.bluePrint[i] = new BluePrint(str);
		}
		
		// Points the current blueprint at the newly built object for the selected slot;
		// currentBluePrintNum must already lie in 0..2.
		AssembleCenter.currentBluePrint = AssembleCenter.bluePrint[AssembleCenter.currentBluePrintNum];
	}
	
	//--------player info---------------
	public static void writePlayerInfo()
	{
		PlayerPrefs.SetInt("money",MyGameData.money);
		PlayerPrefs.SetInt("stage",MyGameData.stage);
		PlayerPrefs.SetInt("diamond",MyGameData.diamond);
		PlayerPrefs.SetInt("cup",MyGameData.cup);
	}
	
	public static void writeUnlockStage()
	{
		PlayerPrefs.SetInt("unlockStage",MyGameData.unlockStage);
	}
	//---------writelevelinfo-------------------------------------
	
	public static void writelevelInfo()
	{
		writeUnlockStage();
		for(int i=0;i<MyGameData.levelCount;i++)
		{
			PlayerPrefs.SetInt("level_win_times_"+i,MyGameData.level_win_times[i]);
		}
	}
	
	//----------writeitemdata---------------
	public static void writeSingleItemData(ref PlayerItemData playerItemData)
	{	
		// Puts the item back into its list at item_id and saves only that entry. The type picks
		// the list and key prefix: 0 is body, 1 wheel, 2 fitting and 3 weapon, and any other type
		// does nothing. Bodies also save four hole strings from playerCarBodyInfoList at the same
		// index. The count keys are not touched, so readPlayerItemData loads this entry only if
		// item_id is below the count last saved by writePlayerItemData.
		int type = playerItemData.type;
		int item_id = playerItemData.item_id;
		
		switch(type)
		{
		case 0:
		{
			MyGameData.playerItemManager.playerBodyInfoList[item_id] = playerItemData;
			PlayerPrefs.SetString("body_item_info_"+item_id,
				MyGameData.playerItemManager.playerBodyInfoList[item_id].makeToString());
			string[] data = MyGameData.playerItemManager.playerCarBodyInfoList[item_id].dataInString;
			for(int i=0;i<4;i++)
			{
				PlayerPrefs.SetString("body_item_hole_info_"+item_id+"_"+i,
					data[i]);
			}
		}
		break;
		case 1:
		{
			MyGameData.playerItemManager.playerWheelInfoList[item_id] = playerItemData;
			PlayerPrefs.SetString("wheel_item_info_"+item_id,
				MyGameData.playerItemManager.playerWheelInfoList[item_id].makeToString());
		}
		break;
		case 2:
		{
			MyGameData.playerItemManager.playerFittingInfoList[item_id] = playerItemData;
			PlayerPrefs.SetString("fitting_item_info_"+item_id,
				MyGameData.playerItemManager.playerFittingInfoList[item_id].makeToString());
		}
		break;
		
		case 3:
		{
			MyGameData.playerItemManager.playerWeaponInfoList[item_id] = playerItemData;
			PlayerPrefs.SetString("weapon_item_info_"+item_id,
				MyGameData.playerItemManager.playerWeaponInfoList[item_id].makeToString());
		}
		break;
		}
	}
	//----
	public static void getLogoutTimeSpan()
	{
		// Each missing part defaults to the current time, so with no saved logout time the span
		// comes out close to zero.
		DateTime nowDateTime = DateTime.Now;
		
		int logOutTime_year = PlayerPrefs.GetInt("logOutTime_Year",nowDateTime.Year);
		int logOutTime_month = PlayerPrefs.GetInt("logOutTime_Month",nowDateTime.Month);
		int logOutTime_day = PlayerPrefs.GetInt("logOutTime_Day",nowDateTime.Day);
		int logOutTime_hour = PlayerPrefs.GetInt("logOutTime_Hour",nowDateTime.Hour);
		int logOutTime_minite = PlayerPrefs.GetInt("logOutTime_Minite",nowDateTime.Minute);
		int logOutTime_second = PlayerPrefs.GetInt("logOutTime_Second",nowDateTime.Second);
		
		// The logout moment is rebuilt to the second, and span is now minus then; for example,
		// logout at 10:00:00 and start at 12:30:00 gives 9000 s.
		MyGameData.lastLogTime = new DateTime(logOutTime_year,logOutTime_month,logOutTime_day,logOutTime_hour,logOutTime_minite,logOutTime_second);
		MyGameData.nowTime = System.DateTime.Now;
		MyGameData.span = MyGameData.nowTime.Subtract(MyGameData.lastLogTime); 

		UnityEngine.Debug.Log("span: "+MyGameData.span);
		
		UnityEngine.Debug.Log("span.TotalSeconds: "+MyGameData.span.TotalSeconds);
		// The state is stored as the enum's int, and the default 1 is viable, the second member.
		MyGameData.saleState = (MyGameData.SaleState)PlayerPrefs.GetInt("sale_state",1);
	}
	
	public static void readPlayerChests()
	{
	    // Reads back all five slot strings written by writePlayerChsets, and Chest.readChest
	    // parses each one.
	    for(int i=0;i<5;i++)
		{
		  MyGameData.playerChests[i] = Chest.readChest(PlayerPrefs.GetString("body_chest_info_"+i));
		}
		
        //时间
		for(int i=0;i<4;i++)
		{
			// Time away is taken off slots 0..3 only; if several slots are unlocking, unLockingBox
			// ends up holding the last one found.
			MyGameData.playerChests[i].decreaseTime((float)MyGameData.span.TotalSeconds);
			
			if(MyGameData.playerChests[i].boxState == BoxState.unlocking)
			{
				MyGameData.unLockingBox = MyGameData.playerChests[i];
			}
		}
		
		//免费宝箱
		MyGameData.freeChestNum = PlayerPrefs.GetInt("freeChestNum",0);
		MyGameData.freeChestTime = PlayerPrefs.GetFloat("freeChestTime",0);
		
		// The free-chest timer loses the time away but stops at 0, so 7200 s left and 9000 s away
		// gives 0. freeChestNum is not raised here; updateTimers does that on its next tick while
		// freeChestNum is 0.
		if(MyGameData.freeChestTime - (float)MyGameData.span.TotalSeconds <= 0)
		{
			MyGameData.freeChestTime = 0;
		}
		else
		{
			MyGameData.freeChestTime -= (float)MyGameData.span.TotalSeconds;
		}
	}
	
	//促销时间状态
	public static void readSaleTimeData()
	{
		// The saved remaining sale time, defaulting to 259200 s, one full SaleCD.
		MyGameData.currentSaleTime = PlayerPrefs.GetInt("currentSaleTime",259200);
		UnityEngine.Debug.Log("读取前_MyGameData.currentSaleTime: "+MyGameData.currentSaleTime);
		
		UnityEngine.Debug.Log("MyGameData.span.TotalSeconds: "+MyGameData.span.TotalSeconds);
		UnityEngine.Debug.Log("MyGameData.currentSaleTime: "+MyGameData.currentSaleTime);
		
		int currenttime = UnityEngine.Mathf.RoundToInt(MyGameData.currentSaleTime);
		int spanTime = UnityEngine.Mathf.RoundToInt((float)MyGameData.span.TotalSeconds);
		int SaleCD = UnityEngine.Mathf.RoundToInt(MyGameData.SaleCD);
		
		// Time away splits into whole sale phases plus a remainder, and each whole phase flips the
		// state, so only an odd count changes it. For example, with 100000 s left and 300000 s
		// away, count is 1 and extra is 40800, so the state flips once and 59200 s remain.
		int count = spanTime/SaleCD;
		int extra = spanTime%SaleCD;
		
		if(count%2 == 0)//结束
		{
			// A remainder smaller than the time left means the phase is still running. Otherwise
			// the phase ended: the next phase gets SaleCD minus the overshoot and the state flips
			// again, so 50000 left and 80000 extra gives 50000 - 80000 + 259200 = 229200.
			if(extra < currenttime)
			{
				MyGameData.currentSaleTime = MyGameData.currentSaleTime - extra;
			}
			else
			{
				MyGameData.currentSaleTime = ( MyGameData.currentSaleTime -extra + MyGameData.SaleCD);
				changeSaleState();
			}
		}
		else//开始
		{
			changeSaleState();
			if(extra < currenttime)
			{
				MyGameData.currentSaleTime = MyGameData.currentSaleTime - extra;
			}
			else
			{
				MyGameData.currentSaleTime = ( MyGameData.currentSaleTime -extra + MyGameData.SaleCD);
				changeSaleState();
			}
		}
		
		UnityEngine.Debug.Log("读取后_MyGameData.currentSaleTime: "+MyGameData.currentSaleTime);
		
	}
	
	/// <summary>
	/// Toggles between cd and viable and shows or hides the sale button on the main UI; entering cd
	/// also closes an open sale panel. Each UI is touched only if its instance exists, so this can
	/// run at load time, before those screens exist.
	/// </summary>
	public static void changeSaleState()
	{
		if(MyGameData.saleState == MyGameData.SaleState.cd)
		{
			MyGameData.saleState = MyGameData.SaleState.viable;
			
			if(UI_main.instance != null)
			{
				UI_main.instance.sailButton.gameObject.SetActiveRecursively(true);
			}
		}
		else if(MyGameData.saleState == MyGameData.SaleState.viable)
		{
			MyGameData.saleState = MyGameData.SaleState.cd;
			if(UI_main.instance != null)
			{
				UI_main.instance.sailButton.gameObject.SetActiveRecursively(false);
			}
			if(UI_sales.instance != null)
			{
				UI_sales.instance.closeScale(0.3f);
			}
			
		}
	}
	

	/// <summary>
	/// Writes all five slots, so every entry of playerChests must be filled; the free-chest count
	/// and timer are saved with them.
	/// </summary>
	public static void writePlayerChsets()
	{
		for(int i=0;i<5;i++)
		{
          PlayerPrefs.SetString("body_chest_info_"+i,MyGameData.playerChests[i].makeString());
		}
		
		PlayerPrefs.SetInt("freeChestNum",MyGameData.freeChestNum);
		PlayerPrefs.SetFloat("freeChestTime",MyGameData.freeChestTime);
	}
	
	public static void writeLogOutTime()
	{
		// The logout moment is saved as six int parts in local time, matching getLogoutTimeSpan,
		// and the sale values saved with it are measured against the same span at load.
		DateTime nowDateTime = System.DateTime.Now;
		PlayerPrefs.SetInt("logOutTime_Year",nowDateTime.Year);
		PlayerPrefs.SetInt("logOutTime_Month",nowDateTime.Month);
		PlayerPrefs.SetInt("logOutTime_Day",nowDateTime.Day);
		PlayerPrefs.SetInt("logOutTime_Hour",nowDateTime.Hour);
		PlayerPrefs.SetInt("logOutTime_Minite",nowDateTime.Minute);
		PlayerPrefs.SetInt("logOutTime_Second",nowDateTime.Second);
		
		PlayerPrefs.SetInt("sale_state",(int)MyGameData.saleState);
		// The cast drops the fraction, so 1234.9 is stored as 1234.
		PlayerPrefs.SetInt("currentSaleTime",(int)MyGameData.currentSaleTime);
	}
	
	
	/// <summary>
	/// Each list stores its count and one string per index. Bodies also store four hole strings per
	/// index from playerCarBodyInfoList, so that list must be at least as long as
	/// playerBodyInfoList.
	/// </summary>
	public static void writePlayerItemData()
	{
        UnityEngine.Debug.Log("writePlayerItemData");
		int bodyCount = MyGameData.playerItemManager.playerBodyInfoList.Count;
		PlayerPrefs.SetInt("body_count",bodyCount);
		
		for(int i =0;i<bodyCount;i++)
		{
			PlayerPrefs.SetString("body_item_info_"+i,MyGameData.playerItemManager.playerBodyInfoList[i].makeToString());
			string[] data = MyGameData.playerItemManager.playerCarBodyInfoList[i].dataInString;
			for(int j=0;j<4;j++)
			{
				PlayerPrefs.SetString("body_item_hole_info_"+i+"_"+j,
					data[j]);
			}
		}
		
		int wheelCount = MyGameData.playerItemManager.playerWheelInfoList.Count;
		UnityEngine.Debug.Log("count1: "+wheelCount);
		PlayerPrefs.SetInt("wheel_count",wheelCount);
		for(int i =0;i<wheelCount;i++)
		{
			PlayerPrefs.SetString("wheel_item_info_"+i,MyGameData.playerItemManager.playerWheelInfoList[i].makeToString());
		}
		
		int fittingCount = MyGameData.playerItemManager.playerFittingInfoList.Count;
		PlayerPrefs.SetInt("fitting_count",fittingCount);
		for(int i =0;i<fittingCount;i++)
		{
			PlayerPrefs.SetString("fitting_item_info_"+i,MyGameData.playerItemManager.playerFittingInfoList[i].makeToString());
		}
		
		int weaponCount = MyGameData.playerItemManager.playerWeaponInfoList.Count;
		PlayerPrefs.SetInt("weapon_count",weaponCount);
		for(int i =0;i<weaponCount;i++)
		{
			PlayerPrefs.SetString("weapon_item_info_"+i,MyGameData.playerItemManager.playerWeaponInfoList[i].makeToString());
		}
		
	}
	
	public static void readPlayerItemData()
	{
		
		// Counts default to 0, so a save without items reads nothing. Entries go to
		// addPlayerItemDataToList in stored order, and each body's four hole strings become a
		// CarBodyInfo right after its item.
		int bodyCount = PlayerPrefs.GetInt("body_count",0);
		for(int i =0;i<bodyCount;i++)
		{
			PlayerItemData playerItemData = PlayerItemData.readItemData(
				PlayerPrefs.GetString("body_item_info_"+i)
				);
			MyGameData.playerItemManager.addPlayerItemDataToList(ref playerItemData,0);
			string[] holeInfo = new string[4];
			for(int j=0;j<4;j++)
			{
				holeInfo[j] = PlayerPrefs.GetString("body_item_hole_info_"+i+"_"+j);
			}
			CarBodyInfo carBodyInfo = CarBodyInfo.createCarBodyInfo(holeInfo);
			MyGameData.playerItemManager.addPlayerCarBodyInfoToList(ref carBodyInfo);
		}
		
		int wheelCount = PlayerPrefs.GetInt("wheel_count",0);
		
		for(int i =0;i<wheelCount;i++)
		{
			PlayerItemData playerItemData = PlayerItemData.readItemData(
				PlayerPrefs.GetString("wheel_item_info_"+i));
			MyGameData.playerItemManager.addPlayerItemDataToList(ref playerItemData,1);
		}
		
		
		int fittingCount = PlayerPrefs.GetInt("fitting_count",0);
		for(int i =0;i<fittingCount;i++)
		{
			PlayerItemData playerItemData = PlayerItemData.readItemData(
				PlayerPrefs.GetString("fitting_item_info_"+i));
			MyGameData.playerItemManager.addPlayerItemDataToList(ref playerItemData,2);
		}
		
		int weaponCount = PlayerPrefs.GetInt("weapon_count",0);
		for(int i =0;i<weaponCount;i++)
		{
			PlayerItemData playerItemData = PlayerItemData.readItemData(
				PlayerPrefs.GetString("weapon_item_info_"+i));
			MyGameData.playerItemManager.addPlayerItemDataToList(ref playerItemData,3); 
		}
	}
	
}
