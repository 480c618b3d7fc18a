/*
 * Sets up and runs one battle scene. Awake reads the current screen and challenge level from
 * MyGameData, then builds either a scripted challenge from a comma-separated level file or a quick
 * duel against one random boss. In both cases the car already assembled in AssembleCenter is the
 * player. Battle state lives in static fields so other scripts can read and reset it. FixedUpdate
 * moves the state from preStart to onGame after four seconds, counts down the time limit and calls
 * checkLoseOrWin, which starts the next prepared wave whenever ai_gameObjects empties and declares
 * a win after the last one.
 */
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

public class BattleControlCenter : MonoBehaviour
{
	/// <summary>
	/// Set and cleared only by pueseGame and restartGame, together with Time.timeScale.
	/// </summary>
	public static bool isPaused = false;
    public static bool isGameStarted = false;
    public enum GameState
    {
        preStart,
        onGame,
        paused,
        lose,
        win
    }
    public static GameObject player;
    public static GameObject boss;
    public static Vector3 playerInitPos = new Vector3(0f, 1f, -20f);
    public static int level = 0;
    public static ArrayList ai_cars;
    public static ArrayList ai_gameObjects;
    /// <summary>
    /// Static, so it survives scene loads; Awake replaces it with a new list before any car is
    /// added.
    /// </summary>
    public static ArrayList allCars = new ArrayList();
    public static string[] nameOfAICars;
    public static Vector3[] posOfAICars;
    public static Vector3[] rotationOfAICars;
    public static BluePrint[] bluePirntOfAICars;
    public static Transform pool;
    public car_hp myCarHps;
    public static int enemy_count = 3;
    public static float playerHp;
    public static float playerTotalHp;
    public static float totalTime = 0f;
    /// <summary>
    /// Time limit in seconds. It is counted down in FixedUpdate only while the state is onGame, and
    /// a value below zero loses the battle.
    /// </summary>
    public static float gameDaoJiShiTime = 120f;
    /// <summary>
    /// Large placeholder until checkLoseOrWin copies totalTime into it on a win or loss.
    /// </summary>
    public static float gameEndTime = 1e+08f;
    public static bool wudiMethod = false;
    public static int nameCount = 0;
    /// <summary>
    /// Static fields keep their values between battles, so Start resets the state and timers each
    /// time the scene loads.
    /// </summary>
    public static GameState myGameState = GameState.preStart;
    private string[][] levelData;
    private GameObject player_shadow;
    public static GameObject totalShadows = null;
    public static Transform shadowLight = null;
	public static MyCarControler myCarControler;
    /// <summary>
    /// One array of prebuilt, inactive cars per wave, filled by initGame and taken wave by wave in
    /// addNewWave; the quick game leaves it unset.
    /// </summary>
    private AiCar[][] totalAiCar;

    /// <summary>
    /// currentWave is a zero-based index once a game is set up; the battle is won when currentWave
    /// + 1 equals totalWave and no enemies remain.
    /// </summary>
    public int totalWave = 3;
    public int currentWave = 1;

    /// <summary>
    /// Boss ids for the quick game, picked by Random.Range(0, 24) over these 24 entries. During the
    /// guide, index 8 is forced, which selects id 11 and loads data/boss/boss_11.
    /// </summary>
    int[] boosIDList= new int[]{ 1,2,3,4,5,6,7,  10,11,12,13,14,15,16,
        	        20,21,22,23,24,25,
        	        30,31,32,33};

    public static void setGameStae(GameState state)
    {
        myGameState = state;
    }

    /// <summary>
    /// Runs before Start. If AssembleCenter has no player car, the main scene is loaded and nothing
    /// else is set up.
    /// </summary>
    void Awake()
    {
        pool = GameObject.Find("pool").transform;
        allCars = new ArrayList();
        if (AssembleCenter.player == null)
        {
            Debug.Log("AssembleCenter.player == null======================================================================");
            Application.LoadLevel("scene_main");
            return;
        }
        myCarHps = GameObject.Find("UI Root").GetComponent<car_hp>();

        Debug.Log("MyGameData.currentChallengeLevel: " + MyGameData.currentChallengeLevel);
        if (MyGameData.currentScreen == MyScreen.challenge)
        {
            Platform.Flurry_LevelTotalPlay(MyGameData.currentChallengeLevel);
        }
             

        // Challenge levels come in blocks of twenty per arena (0-19, 20-39 and 40-59), each
        // shifted to a zero-based level inside its folder. For example, level 23 loads level file
        // 4 of feichuan. Levels of 60 or more match no branch.
        if ((MyGameData.currentScreen == MyScreen.challenge) || (MyGameData.currentScreen == MyScreen.test))
        {
			if(MyGameData.currentChallengeLevel < 20){
				initGame(MyGameData.currentChallengeLevel, "leitai");
			}else if(MyGameData.currentChallengeLevel < 40){
				initGame(MyGameData.currentChallengeLevel - 20, "feichuan");
			}else if(MyGameData.currentChallengeLevel < 60){
				initGame(MyGameData.currentChallengeLevel - 40, "jingjichang");
			}
        }
        else if (MyGameData.currentScreen == MyScreen.quick)
        {
			initQuickGame();            
        }

        // Reports each equipped weapon. For every hole of the car body whose weapon type id is not
        // -1, the item kind is looked up from the type id and the item data is fetched by its
        // index in that kind's list.
        if ((MyGameData.currentScreen == MyScreen.challenge)
            || (MyGameData.currentScreen == MyScreen.quick))
        {
            int holeNum = AssembleCenter.currentBluePrint.getCarBodyInfo().getHoleNum();

            for (int i = 0; i < holeNum; i++)
               {
                int id = AssembleCenter.currentBluePrint.getWeaponTypeID(i);
                int itemId = AssembleCenter.currentBluePrint.getItemID(i);
                if (id != -1)
                {
                    int kind = int.Parse(MyGameData.getKindByTyoeId(id));
                    PlayerItemData data = MyGameData.playerItemManager.getDataListByType(kind)[itemId];

                    Platform.Flurry_carComp_inter(data);
               }
            }
        }
    }

    /// <summary>
    /// Builds a one-on-one match: the player at (0, 0, -25) facing +z and a single boss at (0, 1,
    /// 25) turned 180 degrees, so they start 50 units apart facing each other.
    /// </summary>
    void initQuickGame()
    {
		Vector3 pos = new Vector3(0f, 0f, -25f);
		Vector3 eluer = new Vector3(0f, 0f, 0f);
		
		player = AssembleCenter.player;
		allCars.Add(player);
		player.GetComponent<Rigidbody>().useGravity = true;
		player.transform.localRotation = new Quaternion(0, 0, 0, 0);
		AssembleCenter.car.transform.localPosition = new Vector3(0,0,0);
		AssembleCenter.car.transform.localRotation = new Quaternion(0, 0, 0, 0);
		
		// The controller and fight data are added at runtime to the car object handed over by
		// AssembleCenter.
		myCarControler = (MyCarControler)player.AddComponent("MyCarControler");
		
		player.transform.position = pos;
		player.transform.eulerAngles = eluer;

		CarFightData cfd = (CarFightData)player.AddComponent("CarFightData");
		cfd.setLayer(10);
		cfd.setTotalHp(AssembleCenter.currentCarHp);
		cfd.setHp(AssembleCenter.currentCarHp);
        playerHp = AssembleCenter.currentCarHp;
		Debug.Log("" + playerHp);
		playerTotalHp = AssembleCenter.currentCarHp;
        currentWave = 0;
		
		player_shadow = (GameObject)GameObject.Instantiate(Resources.Load("yingZi_1"));
		player_shadow.AddComponent<MyShadowControl>();
		player_shadow.transform.parent = player.transform;
		player_shadow.transform.localPosition = new Vector3(0f, 0f, 0f);
		player_shadow.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		player_shadow.name = "shadow";
		
		ai_cars = new ArrayList();
		ai_gameObjects = new ArrayList();

		Vector3 boss_pos = new Vector3(0f, 1f, 25f);
		Vector3 boss_eluer = new Vector3(0f, 180f, 0f);

        int bossIndex = UnityEngine.Random.Range(0, 24);
        Debug.Log("RANDOMNUM: " + bossIndex);

        if (NewPlayerGuide.isOnGuide)
            bossIndex = 8;

        int boss_id = boosIDList[bossIndex];

        // Boss strength follows the player's cup count, and the same stage also selects the HP row
        // read below.
        int boss_stage = setEnemyStageByCups(MyGameData.cup);
        Debug.Log("boss_id: " + boss_id);
        AiBluePrint blueprint = new AiBluePrint(boss_stage, 100f, 100f, "data/boss/boss_" + boss_id);
        AiCar ai_car = new AiCar(blueprint, boss_pos, boss_eluer, "AI_CARS_" + 0, false);
        boss = ai_car.car;
        ai_cars.Add(ai_car);
        ai_gameObjects.Add(boss);
        allCars.Add(boss);
        // The layer must be set before the shadow system is built, since setTotalShadow casts
        // shadows only from the player and enemy layers.
        setCarLayer(ref boss, LayerMask.NameToLayer("enemy"));

		// 加影子
		for(int i=0; i<ai_cars.Count; i++){
			GameObject shadowAi = (GameObject)GameObject.Instantiate(Resources.Load("yingZi_2"));
			shadowAi.AddComponent<MyShadowControl>();
			shadowAi.transform.parent = ai_car.car.transform;
			shadowAi.transform.localPosition = new Vector3(0f, 0f, 0f);
			shadowAi.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			shadowAi.name = "shadow";
		}

		boss.transform.position = boss_pos;
        boss.transform.eulerAngles = boss_eluer;
		
        CarFightData cfd2 = (CarFightData)boss.AddComponent("CarFightData");
        cfd2.setLayer(9);

        int bodyRow = 0 + boss_stage;

        // Enemy HP is column 7 of the body item row whose index equals the boss stage, which
        // setEnemyStageByCups keeps between 0 and 14.
        int enemyHp = int.Parse(MyGameData.totalBodyItemData[bodyRow][7]);

        Debug.Log("enemyHp: " + enemyHp);
        
        cfd2.setTotalHp(enemyHp);
        cfd2.setHp(enemyHp);
        
        // A single wave with index 0, so checkLoseOrWin declares a win as soon as ai_gameObjects
        // is empty.
        totalWave = 1;
        currentWave = 0;
        
        MyGameData.setStageByCups();

        Platform.Flurry_Quick_Game_Inter(MyGameData.stage);

		setCarLayer(ref player, LayerMask.NameToLayer("player"));
    }

    /// <summary>
    /// Puts every object under the car on the given layer. Objects carrying a ParticleSystem go to
    /// layer 0 instead, so masks built from the player and enemy layers do not catch them.
    /// </summary>
    void setCarLayer(ref GameObject car0, int layer0)
    {
        Transform[] list = car0.GetComponentsInChildren<Transform>();
        foreach (Transform trans0 in list)
        {
            if (trans0.GetComponent<ParticleSystem>() != null)
            {
                trans0.gameObject.layer = 0;
            }
            else
            {

                trans0.gameObject.layer = layer0;
            }
        }
    }

    /// <summary>
    /// Rebuilds the shared shadow setup. It destroys every shadow object and light component listed
    /// by CharacterShadowtest_TalvoTor, clears both lists, then creates one new totalShadows object
    /// whose component uses shadowLight. shadowLight must be assigned before this runs, because its
    /// transform is moved right away.
    /// </summary>
    public static void setTotalShadow()
    {
        Debug.Log("setTotalShadow");

        if (CharacterShadowtest_TalvoTor.shadowList == null)
            CharacterShadowtest_TalvoTor.shadowList = new ArrayList();
        if (CharacterShadowtest_TalvoTor.LightList == null)
            CharacterShadowtest_TalvoTor.LightList = new ArrayList();

        foreach (object item in CharacterShadowtest_TalvoTor.shadowList)
        {
            if (item != null)
                UnityEngine.GameObject.DestroyImmediate(((GameObject)item).gameObject);
        }

        foreach (object item in CharacterShadowtest_TalvoTor.LightList)
        {
            if (((CharacterShadowtest_TalvoTor)item) != null)
                UnityEngine.GameObject.DestroyImmediate(((CharacterShadowtest_TalvoTor)item).gameObject);
        }

        CharacterShadowtest_TalvoTor.shadowList.Clear();
        CharacterShadowtest_TalvoTor.LightList.Clear();

        totalShadows = new GameObject("totalShadows");
        totalShadows.transform.position = new Vector3(0, 20, 0);

        CharacterShadowtest_TalvoTor newShadowTest = (CharacterShadowtest_TalvoTor)totalShadows.AddComponent("CharacterShadowtest_TalvoTor");

        // 射灯赋值进去
        newShadowTest.lightTrans = shadowLight;
        newShadowTest.lightTrans.localPosition = new Vector3(0, 20, 0);
        newShadowTest.lightTrans.localEulerAngles = new Vector3(50, -30, 0);
        // Casters are the player and enemy layers, which is why setCarLayer moves cars onto them;
        // receivers are the land layer only.
        newShadowTest.shadowCasterLayer = 1 << LayerMask.NameToLayer("player") | 1 << LayerMask.NameToLayer("enemy");
        newShadowTest.shadowReceiverLayer = 1 << LayerMask.NameToLayer("land");
        newShadowTest.enabled = true;
        CharacterShadowtest_TalvoTor.LightList.Add(newShadowTest);
    }

    /// <summary>
    /// Maps cups to a stage. Below 300, every 60 cups is one stage, with a random -1, 0 or +1 above
    /// 100 cups. From 300 to 899 it is 5 plus one per 120 cups; from 900 it is 10 plus one per 120
    /// cups, capped at 14; both add the same random step. For example, 450 cups gives 5 + 150 / 120
    /// = 6, then 5 to 7, and 1500 cups is capped to 14. Results stay between 0 and 14.
    /// </summary>
    private int setEnemyStageByCups(int cup0)
    {
        int ret = 0;
        if (cup0 < 300)
        {
            Debug.Log("thisStage: " + ret);
            ret = cup0 / 60;

            if (cup0 > 100)
            {
                int randnum = UnityEngine.Random.Range(-1, 2);
                ret += randnum;
            }
        }
        else if (cup0 < 900)
        {
            ret = 5 + (cup0 - 300) / 120;
            int randnum = UnityEngine.Random.Range(-1, 2);
            ret += randnum;
        }
        else
        {
            ret = 10 + (cup0 - 900) / 120;
            int randnum = UnityEngine.Random.Range(-1, 2);
            ret += randnum;
            if (ret > 14)
                ret = 14;
        }
        return ret;
    }

    /// <summary>
    /// Reads the level file at data/levels/&lt;changjing&gt;/level_&lt;level + 1&gt; and splits it
    /// into rows on carriage returns and columns on commas. It then places the player from row 1
    /// and prebuilds every wave's enemy cars before activating the first wave.
    /// </summary>
    void initGame(int level, string changjing)
    {
        string file = "data/levels/" + changjing + "/level_" + (level + 1);
        Debug.Log("path: " + file); 
        TextAsset binAsset = Resources.Load(file, typeof(TextAsset)) as TextAsset;

        Debug.Log("binAsset: " + binAsset); 
        string[] lineArray = binAsset.text.Split("\r"[0]);
        levelData = new string[lineArray.Length][];
        for (int i = 0; i < lineArray.Length; i++)
        {
            levelData[i] = lineArray[i].Split(',');
        }
        // Row 1 holds the player position in columns 1-3 and its Euler angles in columns 4-6.
        // Invariant culture keeps '.' as the decimal separator whatever the device locale.
        Vector3 player_pos = new Vector3(float.Parse(levelData[1][1], CultureInfo.InvariantCulture), float.Parse(levelData[1][2], CultureInfo.InvariantCulture), float.Parse(levelData[1][3], CultureInfo.InvariantCulture));
        Vector3 player_eluer = new Vector3(float.Parse(levelData[1][4], CultureInfo.InvariantCulture), float.Parse(levelData[1][5], CultureInfo.InvariantCulture), float.Parse(levelData[1][6], CultureInfo.InvariantCulture));

        player = AssembleCenter.player;
        allCars.Add(player);
        player.GetComponent<Rigidbody>().useGravity = true;
        player.transform.localRotation = new Quaternion(0, 0, 0, 0);
        AssembleCenter.car.transform.localPosition = new Vector3(0, 0, 0);
        AssembleCenter.car.transform.localRotation = new Quaternion(0, 0, 0, 0);

        myCarControler = (MyCarControler)player.AddComponent("MyCarControler");

        player.transform.position = player_pos;
        player.transform.eulerAngles = player_eluer;
        setCarLayer(ref player, LayerMask.NameToLayer("player"));

        // Row 2 column 1 is the wave count; on devices where isGoodPhone is false, only the first
        // wave is played.
        totalWave = int.Parse(levelData[2][1]);
        if (!MyGameData.isGoodPhone)
        {
            totalWave = 1;
        }
        totalAiCar = new AiCar[totalWave][];
        // Base enemy stage per arena is 0, 5 or 10, the same base values as the cup-based stage
        // ranges.
        int boss_stage = 0;
        if (changjing.Equals("leitai"))
        {
            boss_stage = 0;
        }
        else if (changjing.Equals("feichuan"))
        {
            boss_stage = 5;
        }
        else if (changjing.Equals("jingjichang"))
        {
            boss_stage = 10;
        }
        for (int i = 0; i < totalWave; i++)
        {
            // Wave i is described by row i + 3. Column 1 holds the car count, then seven columns
            // per car: name, position x, y, z and rotation x, y, z. Car j's name is at 2 + j * 7,
            // so the second car's name is column 9.
            int index = i + 3;
            int carCount = int.Parse(levelData[index][1]);
            totalAiCar[i] = new AiCar[carCount];
            nameOfAICars = new string[carCount];

            for (int j = 0; j < carCount; j++)
            {
                nameOfAICars[j] = levelData[index][2 + j * 7];
                Debug.Log("nameOfAICars[j]: " + nameOfAICars[j]);
                Debug.Log("boss_stage: " + boss_stage);
                // Blueprint values are columns 3 and 2 of the MyGameData.totalLevelData row for
                // the challenge level; levelData supplies only the car's file name.
                AiBluePrint blueprint = new AiBluePrint(boss_stage, float.Parse(MyGameData.totalLevelData[MyGameData.currentChallengeLevel][3], CultureInfo.InvariantCulture), float.Parse(MyGameData.totalLevelData[MyGameData.currentChallengeLevel][2], CultureInfo.InvariantCulture), "data/boss/" + nameOfAICars[j]);
                // Each car is parked below the arena, 10 units further down per index, and
                // deactivated until addNewWave places and activates it.
                totalAiCar[i][j] = new AiCar(blueprint, new Vector3(0f,  -20 - j*10, 0f), new Vector3(0f, 0f, 0f), "AI_CARS_" + j, true);

                totalAiCar[i][j].car.SetActiveRecursively(false);
            }
        }

        CarFightData cfd = (CarFightData)player.AddComponent("CarFightData");
        cfd.setLayer(10);
        cfd.setTotalHp(AssembleCenter.currentCarHp);
        cfd.setHp(AssembleCenter.currentCarHp);
        playerHp = AssembleCenter.currentCarHp;
        playerTotalHp = AssembleCenter.currentCarHp;
        currentWave = 0;
        // Activates wave 0 now; later waves are started by checkLoseOrWin.
        addNewWave(ref currentWave, MyGameData.currentChallengeLevel);

        player_shadow = (GameObject)GameObject.Instantiate(Resources.Load("yingZi_1"));
        player_shadow.name = "shadow";
        player_shadow.AddComponent<MyShadowControl>();
        player_shadow.transform.parent = player.transform;
        player_shadow.transform.localPosition = new Vector3(0f, 0f, 0f);
        player_shadow.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
    }

    /// <summary>
    /// Activates the wave at currentWave, reading placement from levelData row currentWave + 3.
    /// Each prebuilt car gets fight data with HP from column 2 of the level's totalLevelData row
    /// and is put on the enemy layer. It is then registered in the fresh ai_cars and ai_gameObjects
    /// lists that checkLoseOrWin counts, while placement and activation are deferred through
    /// coroutines.
    /// </summary>
    void addNewWave(ref int wave, int level)
    {
        int index = wave + 3;
        int carCount = int.Parse(levelData[index][1]);
        // With isGoodPhone false, only the first car of the wave is used; the others built by
        // initGame stay inactive.
        if (!MyGameData.isGoodPhone)
        {
            carCount = 1;
        }
        nameOfAICars = new string[carCount];
        posOfAICars = new Vector3[carCount];
        rotationOfAICars = new Vector3[carCount];

        for (int i = 0; i < carCount; i++)
        {
            nameOfAICars[i] = levelData[index][2 + i * 7];
            float tempPosY = float.Parse(levelData[index][4 + i * 7], CultureInfo.InvariantCulture);
            // From level 40 on, the file's Y value is replaced with 0.5 for every enemy.
            if (MyGameData.currentChallengeLevel >= 40)
                tempPosY = 0.5f;
            posOfAICars[i] = new Vector3(float.Parse(levelData[index][3 + i * 7], CultureInfo.InvariantCulture), tempPosY, float.Parse(levelData[index][5 + i * 7], CultureInfo.InvariantCulture));
            rotationOfAICars[i] = new Vector3(float.Parse(levelData[index][6 + i * 7], CultureInfo.InvariantCulture), float.Parse(levelData[index][7 + i * 7], CultureInfo.InvariantCulture),
                float.Parse(levelData[index][8 + i * 7], CultureInfo.InvariantCulture));
        }

        ai_cars = new ArrayList();
        ai_gameObjects = new ArrayList();
        for (int j = 0; j < carCount; j++)
        {
            Debug.Log("" + j);
            // Copied into locals declared inside the loop body, so each deferred lambda captures
            // its own car's values.
            var pos = posOfAICars[j];
            var eluer = rotationOfAICars[j];
            // Indexed by the currentWave field; callers pass that same field as wave.
            AiCar ai_car = totalAiCar[currentWave][j];
            ai_cars.Add(ai_car);
            ai_gameObjects.Add(ai_car.car);
            allCars.Add(ai_car.car);
            CarFightData cfd2 = (CarFightData)ai_car.car.AddComponent("CarFightData");
            cfd2.setTotalHp(float.Parse(MyGameData.totalLevelData[level][2], CultureInfo.InvariantCulture));
            cfd2.setHp(float.Parse(MyGameData.totalLevelData[level][2], CultureInfo.InvariantCulture));
            cfd2.setLayer(9);

            setCarLayer(ref ai_car.car, LayerMask.NameToLayer("enemy"));

            // The first wave appears at once; later waves appear 0.15 s after being registered.
            float delayTime = 0;
            if (currentWave == 0)
                delayTime = 0.0f;
            else
                delayTime = 0.15f;

            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {
                ai_car.car.transform.localPosition = pos;
                ai_car.car.transform.localEulerAngles = eluer;
                ai_car.car.SetActiveRecursively(true);

                GameObject shadowAi = (GameObject)GameObject.Instantiate(Resources.Load("yingZi_2"));
                shadowAi.transform.position = new Vector3(0, -100, 0);
                shadowAi.name = "shadow";
                shadowAi.AddComponent<MyShadowControl>();
                shadowAi.transform.parent = ai_car.car.transform;
                shadowAi.transform.localPosition = new Vector3(0f, 0f, 0f);
                shadowAi.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            }, delayTime));
        }

        // The HP display is initialised 0.15 s per car after the wave starts, for example 0.45 s
        // for three cars.
        StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
        {
            myCarHps.init();
        }, 0.15f * carCount));
    }
    
    /// <summary>
    /// Runs after Awake, so these resets do not undo the cars built there. PreBattleCamera drives
    /// the opening camera until FixedUpdate replaces it at three seconds.
    /// </summary>
    void Start()
    {
        UI_battleButton.buttonIsPressed = false;
        isGameStarted = false;
        myGameState = GameState.preStart;
        totalTime = 0f;
        gameDaoJiShiTime = 120f;
        gameEndTime = 1e+08f;
        Camera.main.gameObject.AddComponent("PreBattleCamera");
        initAudio();
    }

    /// <summary>
    /// Music follows the same level blocks as Awake. In the quick game, quickSceneNum picks it, and
    /// any value other than 0, 1 or 2 loads scene_leiTai.
    /// </summary>
    void initAudio()
    {
        if ((MyGameData.currentScreen == MyScreen.challenge) || (MyGameData.currentScreen == MyScreen.test))
        {
            Debug.Log("MyGameData.currentChallengeLevel: " + MyGameData.currentChallengeLevel);
            if (MyGameData.currentChallengeLevel < 20)
            {
                AudioController.instance.play(AudioType.m_arena);
            }
            else if (MyGameData.currentChallengeLevel < 40)
            {
                AudioController.instance.play(AudioType.m_ship);
            }
            else if (MyGameData.currentChallengeLevel < 60)
            {
                AudioController.instance.play(AudioType.m_rome);
            }
        }
        else if (MyGameData.currentScreen == MyScreen.quick)
        {
            switch (AssembleCenter.quickSceneNum)
            {
                case 0:
                    AudioController.instance.play(AudioType.m_arena);
                    break;
                case 1:
                    AudioController.instance.play(AudioType.m_ship);
                    break;
                case 2:
                    AudioController.instance.play(AudioType.m_rome);
                    break;
                default:
                    Application.LoadLevel("scene_leiTai");
                    break;
            }
        }
    }

    /// <summary>
    /// Timers are saved when the app is sent to the background, and again on quit.
    /// </summary>
    void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            MyGameData.saveTimers();
        }
    }
    void OnApplicationQuit()
    {
        MyGameData.saveTimers();
    }

    /// <summary>
    /// totalTime grows with the scaled delta time, so it stops while Time.timeScale is 0.
    /// </summary>
    void Update()
    {
        MyGameData.updateTimers(Time.deltaTime);
        totalTime += Time.deltaTime;
        // The A key toggles the static wudiMethod flag.
        if (Input.GetKeyDown(KeyCode.A))
        {
            if (!wudiMethod)
            {
                Debug.Log("�\u07B5�ģʽ");
                wudiMethod = true;
            }
            else
            {
                Debug.Log("���\u07B5�ģʽ");
                wudiMethod = false;
            }
        }
    }

    /// <summary>
    /// Before the game starts, once totalTime reaches three seconds the opening camera is switched
    /// off and finger camera control is added. At four seconds the state becomes onGame, unless the
    /// new player guide is running.
    /// </summary>
    void FixedUpdate()
    {
        if (myGameState == GameState.onGame)
        {
            gameDaoJiShiTime -= Time.fixedDeltaTime;
            // During the guide the countdown stops at zero, and checkLoseOrWin also skips the
            // loss, so the guide cannot time out.
            if (NewPlayerGuide.isOnGuide && gameDaoJiShiTime <= 0f)
                gameDaoJiShiTime = 0f;
        }
        checkLoseOrWin();
        if (myGameState == GameState.preStart)
        {
            if (totalTime >= 3f && myGameState == GameState.preStart)
            {
                Camera.main.gameObject.GetComponent<PreBattleCamera>().enabled = false;
                if (Camera.main.gameObject.GetComponent<BattleCameraControlByFinger>() == null)
                    Camera.main.gameObject.AddComponent<BattleCameraControlByFinger>();
            }
            if (totalTime >= 4f && !NewPlayerGuide.isOnGuide)
                setGameStae(GameState.onGame);
        }
    }

    /// <summary>
    /// Runs every physics step and does nothing once the battle is won or lost. An empty
    /// ai_gameObjects list either ends the battle on the last wave or advances currentWave and
    /// activates the next wave; with totalWave 3, clearing wave index 2 wins. Otherwise a countdown
    /// below zero loses. Either ending copies totalTime into gameEndTime. ai_gameObjects must be
    /// set up during Awake before the first call.
    /// </summary>
    public void checkLoseOrWin()
    {
        if (myGameState == GameState.win || myGameState == GameState.lose)
            return;

        int count = ai_gameObjects.Count;
        if (myGameState != GameState.win && count == 0)
        {
            Debug.Log("totalWave: " + totalWave);
            Debug.Log("currentWave: " + currentWave);
            if (totalWave == currentWave + 1)
            {
                myGameState = GameState.win;
                gameEndTime = totalTime;
            }
            else
            {
                currentWave++;
                addNewWave(ref currentWave, MyGameData.currentChallengeLevel);
            }
        }
        else if (gameDaoJiShiTime < 0f && myGameState != GameState.lose && myGameState != GameState.win && !NewPlayerGuide.isOnGuide)
        {
            myGameState = GameState.lose;
            gameEndTime = totalTime;
        }
    }

    /// <summary>
    /// Setting Time.timeScale to 0 also stops FixedUpdate, freezing the countdown, and stops
    /// totalTime from growing.
    /// </summary>
    public static void pueseGame()
    {
        isPaused = true;
        Time.timeScale = 0f;
    }

    /// <summary>
    /// Restores the normal time scale, so FixedUpdate and both timers resume.
    /// </summary>
    public static void restartGame()
    {
        isPaused = false;
        Time.timeScale = 1f;
    }
}
