/*
 * Holds the game's shared state as static fields: currency, cups, chests, level progress, sound
 * settings, timers and the comma-split tables loaded from Resources. initGame must run first. It
 * sets the screen scale and device flags, loads every table through readData and builds the
 * PlayerItemManager. It then calls initPlayerDatas, which either reads saved values through
 * MyPrefsControl or, on a first run, creates the starting chests. While the game runs,
 * updateTimers counts the chest, free-chest and sale times down, and saveTimers writes chests and
 * the leaving time so the next start can subtract the time spent away.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class MyGameData
{
	public MyGameData ()
	{
	}

	public enum NextScene 
	{
		main,
		battle_1,
		battle_2,
		battle_3
	}

	public enum SaleState
	{
		cd,
		viable
	}
	
	/// <summary>
	/// Seconds between free chests, 43200 s = 12 h, used to restart freeChestTime on a first run
	/// and whenever a free chest becomes available.
	/// </summary>
	public const float FREEBOXTIME = 43200 ;//12 hours
	
	public static bool moreGameClicked = false;
	
	public static bool challengeRedPointShown = false;
	
	public static int numberOfTimesOfInter=0;
	
	public static MyScreen currentScreen = MyScreen.main;
	
	public static float cameraMovingTime = 2;
	
	public static MainScreenCameraState mainCameraState = MainScreenCameraState.idle;
	
	/// <summary>
	/// Each table is an array of rows, each row an array of cells, as produced by readData; what a
	/// row or column means depends on the resource file.
	/// </summary>
	public static string[][] totalChestData;
	public static string[][] totalCompData;
	
	public static PlayerItemManager playerItemManager;
	public static string[][] totalBodyItemData;
	public static string[][] totalWheelItemData;
	public static string[][] totalFittingItemData;
	public static string[][] totalWeaponItemData;
	public static string[][] totalLevelData;
	public static string[][] totalUpgradeData;
	
	public static BluePrint[] carInfos = new BluePrint[3];
	
	/// <summary>
	/// Five slots filled in initPlayerDatas; indexes 0..3 are timed chests and index 4 is created
	/// ready to open, and only 0..3 have time taken off in updateTimers and readPlayerChests.
	/// </summary>
	public static Chest[] playerChests;
	/// <summary>
	/// Set by readPlayerChests to a timed chest found in the unlocking state.
	/// </summary>
	public static Chest unLockingBox = null;
	
	public static Queue<PlayerItemData> currentBoxItemQueue = new Queue<PlayerItemData>();
	public static List<PlayerItemData> currentBoxItemList = new List<PlayerItemData>();
	
	/// <summary>
	/// Length of level_win_times; readGameInfo allocates that array with this size, so level
	/// indexes must lie in 0..59.
	/// </summary>
	public static int levelCount = 60;
	public static int unlockStage = 0;
	public static int[] unlockLevel=new int[3]{0,0,0};

	public static int currentChallengeLevel = 0;
	public static int[] level_win_times;

	public static int money = 0;
	public static int stage = 0;//chests stage
	public static int diamond = 0;
	public static int cup = 0;

	public static bool isInit = false;
	
	public static bool isNewBoxReaward = false;
	public static Chest newChest;
	
	public static bool isNewLockedBoxReaward = false;
	public static Chest newLockedChest;
	public static bool isNewFreeBoxReaward = false;
	/// <summary>
	/// Seconds left until the next free chest; it counts down only while freeChestNum is 0.
	/// </summary>
	public static float freeChestTime = 0;
	public static int freeChestNum = 0;
	
	public static Chest currentChest;
	public static int currentChestNum = 0;
	public static int unlockingChestNum = 0;
	
	//声音 
	public static bool MusicOn;
	public static bool SoundOn;
	
	public static DateTime lastLogTime;
	public static DateTime nowTime;
	public static TimeSpan span;
	
	//广告
	public static float AdTime = 30.0f; //30s调用一次插屏
	
	public static bool hideADByTime = false;
	
	//促销
	public static SaleState saleState = SaleState.viable;
	/// <summary>
	/// One sale phase lasts 60*60*24*3 = 259200 s, and currentSaleTime starts at the same value.
	/// </summary>
	public static float SaleCD =60*60*24*3;//3days
	public static float currentSaleTime = 60*60*24*3;//当前剩余时间
	
	public static NextScene nextScene = NextScene.main;
	
	/// <summary>
	/// Actual screen size divided by the standard size per axis, set in initGame.
	/// </summary>
	public static UnityEngine.Vector2 screenScale = new UnityEngine.Vector2();


    public static void setScreen(MyScreen screen0)
    {
        currentScreen = screen0;
    }

    public static void setMainCameraState(MainScreenCameraState state0)
    {
        mainCameraState = state0;
    }

    public static void setCurrentLevel(int level0)
    {
        currentChallengeLevel = level0;
    }

    /// <summary>
    /// Throws if readGameInfo has not yet allocated level_win_times or if level0 lies outside
    /// 0..levelCount-1.
    /// </summary>
    public static void addLevelWinTimes(int level0)
    {
        level_win_times[level0]++;
    }

    public static void addMoney(int money0)
    {
        money += money0;
    }

    public static void addDiamond(int diamond0)
    {
        diamond += diamond0;
    }

    //chest, free chest and sale timers, while the game runs
    public static void updateTimers(float deltaTime)
    {
        // There is nothing to tick before initPlayerDatas has created the chest array.
        if (playerChests == null)
        {
            return;
        }
        // Only slots 0..3 count down; slot 4 is not ticked here.
        for (int i = 0; i < 4; i++)
        {
            playerChests[i].decreaseTime(deltaTime);
        }
        // The free-chest clock runs only while no free chest is waiting; when it reaches zero it
        // restarts at 12 h, one free chest becomes available and the reward flag is set.
        if (freeChestNum == 0)
        {
            freeChestTime -= deltaTime;
            if (freeChestTime <= 0)
            {
                freeChestTime = FREEBOXTIME;
                freeChestNum = 1;
                isNewFreeBoxReaward = true;
            }
        }
        // The sale timer runs all the time; adding SaleCD instead of resetting keeps the
        // overshoot, so -0.5 becomes 259199.5, and each expiry flips the sale state.
        currentSaleTime -= deltaTime;
        if (currentSaleTime <= 0)
        {
            currentSaleTime += SaleCD;
            MyPrefsControl.changeSaleState();
        }
    }

    //kept when the game is left, taken off at the next start
    public static void saveTimers()
    {
        // Skips saving before initialisation, when there is no chest array to write.
        if (playerChests == null)
        {
            return;
        }
        // Chest slots and free-chest values are written first, then the current clock time with
        // the sale state and remaining sale time, which getLogoutTimeSpan and readSaleTimeData use
        // at the next start.
        MyPrefsControl.writePlayerChsets();
        MyPrefsControl.writeLogOutTime();
    }

    public static void addCup(int cup0)
    {
        // Clamps at zero: with cup 20, addCup(-50) leaves 0 rather than -30.
        if ((cup + cup0) <= 0)
        {
            cup = 0;
        }
        else
        {
            cup += cup0;
        }
        setStageByCups();
    }

    public static void setStageByCups()
    {
        // Stage bands: 0..299 cups gives 0, 300..899 gives 1, and 900 or more gives 2.
        if ((cup < 300) && cup >= 0)
        {
            stage = 0;
        }
        else if (cup < 900)
        {
            stage = 1;
        }
        else
        {
            stage = 2;
        }
    }

    public static int getBoxStageByCups()
    {
        int result = 0;
        // Below 300 cups, one step per 50 cups (0..5); from 300, one step per 100 cups starting at
        // 6; from 900, one step per 100 cups starting at 13, capped at 20. So 250 gives 5, 450
        // gives 7, 1200 gives 16, and 2000 gives 24, capped to 20.
        if (cup < 300 && cup >= 0)
        {
            result = cup / 50;
        }
        else if (cup < 900)
        {
            result = 6 + (cup - 300) / 100;

        }
        else
        {
            result = 13 + (cup - 900) / 100;

            if (result > 20)
            {
                result = 20;
            }
        }

        return result;

    }

    public static void initGame()
    {
        UnityEngine.Debug.Log("initGame=========================================================");
        isInit = true;
        screenScale.x = UnityEngine.Screen.width / Doodle.DConsts.STANDARD_SCREEN_WIDTH;
        screenScale.y = UnityEngine.Screen.height / Doodle.DConsts.STANDARD_SCREEN_HEIGHT;
		//test
		for(int i = 0;i<6;i++)
		{
			// With the outer loop this rolls and logs 18 values of 0 or 1, and nothing else reads
			// them.
			for(int j = 0;j<3;j++)
			{
				int yao = UnityEngine.Random.Range(0,2);
				UnityEngine.Debug.Log("yao: "+yao);
			}
			UnityEngine.Debug.Log("======");
		}
        // A screen narrower than 321 or shorter than 241 sets isgalaxyY and clears isGoodPhone;
        // any other size does the reverse.
        if (UnityEngine.Screen.width < 321 || UnityEngine.Screen.height < 241)
        {
            isgalaxyY = true;
        }
        else
        {
            isgalaxyY = false;
        }

        if (isgalaxyY == true)
        {
            isGoodPhone = false;
        }
        else
        {
            isGoodPhone = true;
        }
        // isSmallPhone comes from Platform first, and then two specific model strings force
        // isSmallPhone or isMoto to true.
        string model = Platform.GetPhoneModel();
        UnityEngine.Debug.Log("model: " + model);
        isSmallPhone = Platform.isSmallPhone;
		
		if(model.Equals("P023"))
		{
			isSmallPhone = true;
			UnityEngine.Debug.Log("model: " + model);
		}
		
		if(model.Equals("MZ606"))
		{
			isMoto = true;
			UnityEngine.Debug.Log("model: " + model);
		}

        // Tables and blueprints load before the item manager exists, and the manager exists before
        // saved player data is read into it.
        getBaseData();
        playerItemManager = new PlayerItemManager();
        initPlayerDatas();
    }

    private static void initPlayerDatas()
    {
        MyPrefsControl.readNewPlayerGuide();   
        MyPrefsControl.readGameInfo();
        UnityEngine.Debug.Log("" + numberOfTimesOfInter);
        // numberOfTimesOfInter counts past starts; 0, the default in readGameInfo, means a first
        // run, which seeds items instead of reading them.
        if (numberOfTimesOfInter == 0)//第一次进入游戏
        {
            UnityEngine.Debug.Log("第一次进入游戏");
            playerItemManager.initTest();
        }
        else
        {
            UnityEngine.Debug.Log("第" + (numberOfTimesOfInter + 1) + "次进入游戏");
            MyPrefsControl.readPlayerItemData();
            // The logout span must be read before readSaleTimeData here and readPlayerChests
            // below, because both subtract it.
            MyPrefsControl.getLogoutTimeSpan();
            MyPrefsControl.readSaleTimeData();
        }
        // A first run gets four empty chests with 10 s, 3600 s, 7200 s and 28800 s timers plus one
        // chest ready to open, and one free chest is available at once.
        playerChests = new Chest[5];
        if (numberOfTimesOfInter == 0)//第一次进入游戏//宝箱信息初始化
        {
            UnityEngine.Debug.Log("第一次进入游戏，初始化宝箱");
            playerChests[0] = new Chest(1,
                10f,
                BoxState.empty);
            playerChests[1] = new Chest(2,
                3600f,
                BoxState.empty);
            playerChests[2] = new Chest(3,
                7200f,
                BoxState.empty);
            playerChests[3] = new Chest(4,
                28800f,
                BoxState.empty);
            playerChests[4] = new Chest(0,
                0f,
                BoxState.canBeOpened);
            isNewFreeBoxReaward = true;
            freeChestNum = 1;
            freeChestTime = FREEBOXTIME;
            
            MyPrefsControl.writePlayerChsets();
            
        }
        else
        {
            MyPrefsControl.readPlayerChests();
        }

        // The counter is raised and saved on every start, so the next start takes the saved-data
        // branch.
        numberOfTimesOfInter++;
        MyPrefsControl.writeNumberOfTimesOfInter();

    }

    private static void getBaseData()
    {
        readData("data/model", ref totalCompData);
        readData("data/chest", ref totalChestData);
        readData("data/upgrade", ref totalUpgradeData);
        readData("data/itemData/tyre", ref totalWheelItemData);
        readData("data/itemData/parts", ref totalFittingItemData);
        readData("data/level", ref totalLevelData);
        readData("data/itemData/car_body", ref totalBodyItemData);
        readData("data/itemData/weapons", ref totalWeaponItemData);
        BluePrintControl.init();
    }

    /// <summary>
    /// Loads a text resource by path, splits it into rows on '\r' and each row into cells on ',';
    /// if the resource is missing, binAsset is null and reading its text throws.
    /// </summary>
    public static void readData(string path, ref string[][] data)
    {
        string[] txtdata;
        UnityEngine.TextAsset binAsset = UnityEngine.Resources.Load(path, typeof(UnityEngine.TextAsset)) as UnityEngine.TextAsset;
        txtdata = binAsset.text.Split(new char[] { '\r' });
        data = new string[txtdata.Length][];
        for (int i = 0; i < txtdata.Length; i++)
        {
            data[i] = txtdata[i].Split(new char[] { ',' });
        }
    }

    /// <summary>
    /// Uses typeID directly as a row index into the model table and returns cell 1, so typeID must
    /// match a row in data/model.
    /// </summary>
    public static string getFileNameByTyoeId(int typeID)
    {
        return totalCompData[typeID][1];
    }

    public static string getKindByTyoeId(int typeID)
    {
        return totalCompData[typeID][2];
    }

    public static string getShowNameByTyoeId(int typeID)
    {
        return totalCompData[typeID][3];
    }
	
	/// <summary>
	/// Overwritten in initGame from Platform and the model check; readGameInfo, which runs after
	/// that, uses it to choose the sound defaults.
	/// </summary>
	public static bool isSmallPhone = false; //set by platform

	public static bool isgalaxyY = false;
    public static bool isGoodPhone = true;

	public static bool isMoto = false;
}
