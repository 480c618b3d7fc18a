/*
 * Holds one chest's saved state (its table key, countdown time and BoxState) and turns it into
 * rewards when opened. readChest and makeString convert to and from comma-separated
 * "key,time,state" text. decreaseTime counts down while unlocking and switches the state to
 * canBeOpened at zero. openBox reads the chest's row of MyGameData.totalChestData, rolls gold,
 * diamonds and items into the shared MyGameData and player item manager, then saves through
 * MyPrefsControl.
 */
using System.Globalization;
using UnityEngine;

public class Chest
{
    public BoxState boxState;

    public bool isReady;  //can be opened...
    
    public int key;  //total chest data key

    public int gold;  //gold count
    public int diamond;   //diamond count

    //--------------------------

    private string boxTypeID;
    private string name;
    private int quality;
    private float cost;
    private int stage;

    private int gold_min;
    private int gold_max;
    private int num_min;
    private int num_max;
    private int star_min;
    private int star_max;

    private int diamond_min;
    private int diamond_max;

    private int item_stage_min;
    private int item_stage_max;

    private int num;

    public float currentTime;  //unlocking time
    public Chest(int id, float currentTime, BoxState boxState0)
    {
        // The key must be set first, because the cost lookup below indexes totalChestData by it.
        setBoxKey(id);

        cost = float.Parse(MyGameData.totalChestData[key][3]);

        setBoxTime(currentTime);
        setBoxState(boxState0);
    }

    public static Chest readChest(string pref)
    {
        string[] temp = pref.Split(',');
        int tempLen = temp.Length;
        int[] tempInt = new int[tempLen];

        for (int i = 0; i < tempLen; i++)
        {
        }

        // Reverses makeString: for "3,42.5,2" the key is 3, the time is 42.5 and the state is the
        // BoxState with value 2. Only the time uses the invariant culture, matching how makeString
        // writes it, so the decimal point reads back the same on any locale.
        int key = int.Parse(temp[0]);
        float time0 = float.Parse(temp[1], CultureInfo.InvariantCulture);

        BoxState boxState0 = (BoxState)int.Parse(temp[2]);

        return new Chest(key, time0, boxState0);
    }
    public string makeString()
    {
        return string.Empty + key + "," +
        currentTime.ToString(CultureInfo.InvariantCulture) + "," +
        (int)boxState;
    }

    public void setBoxTime(float time0)
    {
        currentTime = time0;
    }

    public void setBoxState(BoxState boxState0)
    {
        boxState = boxState0;
    }

    public void setBoxKey(int key0)
    {
        key = key0;
    }
    
    
    public void decreaseTime(float deltaTime)
    {
        if (boxState == BoxState.unlocking)
        {
            // Time counts only while unlocking and above zero. An overshoot is clamped: 0.5 left
            // minus a 0.8 frame gives -0.3, which is stored as 0, and the global unlocking slot is
            // cleared.
            if (currentTime > 0)
            {
                currentTime -= deltaTime;
                if (currentTime <= 0)
                {
                    currentTime = 0;
                    boxState = BoxState.canBeOpened;

                    MyGameData.unLockingBox = null;
                    Debug.Log("decreaseTime End ");
                    Debug.Log("MyGameData.unLockingBox = null");
                }
            }
        }
    }
    
    public void openBox()
    {
        Debug.Log("openBox");
        Debug.Log("key:" + key);

        // Columns of a chest row: 0 type, 1 name, 2 quality, 3 cost, 4 stage, 5-6 diamonds, 7-8
        // gold, 9-10 item count, 11-12 item level.
        boxTypeID = MyGameData.totalChestData[key][0];
        name = MyGameData.totalChestData[key][1];
        quality = int.Parse(MyGameData.totalChestData[key][2]);
        cost = float.Parse(MyGameData.totalChestData[key][3]);
        stage = int.Parse(MyGameData.totalChestData[key][4]);

        diamond_min = int.Parse(MyGameData.totalChestData[key][5]);
        diamond_max = int.Parse(MyGameData.totalChestData[key][6]);

        gold_min = int.Parse(MyGameData.totalChestData[key][7]);
        gold_max = int.Parse(MyGameData.totalChestData[key][8]);

        num_min  = int.Parse(MyGameData.totalChestData[key][9]);
        num_max = int.Parse(MyGameData.totalChestData[key][10]);

        star_min = int.Parse(MyGameData.totalChestData[key][9]);
        star_max = int.Parse(MyGameData.totalChestData[key][10]);

        item_stage_min = int.Parse(MyGameData.totalChestData[key][11]);
        item_stage_max = int.Parse(MyGameData.totalChestData[key][12]);

        // Integer Random.Range excludes its upper bound, hence the +1: a gold range of 10 to 20
        // yields any value from 10 to 20 inclusive.
        num = Random.Range(num_min, num_max + 1);
        Debug.Log("num: " + num);
        gold = Random.Range(gold_min, gold_max + 1);
        diamond = Random.Range(diamond_min, diamond_max + 1);

        MyGameData.diamond += diamond;
        MyGameData.money += gold;
        MyGameData.currentBoxItemList.Clear();
        MyGameData.currentBoxItemQueue.Clear();

        // During the guide's chest step the count is fixed at 4, and below, the first item is
        // forced to type 1. Clearing the flag makes this happen once.
        if (NewPlayerGuide.guideChest) {
            num = 4;

        }
        for (int i = 0; i < num; i++)
        {
            int tempStar = Random.Range(star_min, star_max + 1);
            // Picks one of 28 component types, 0 to 27; on small phones 22 becomes 17 and 14
            // becomes 27.
            int typeId = Random.Range(0, 28);
            if (MyGameData.isSmallPhone)
            {
                if (typeId == 22) {
                    typeId = 17;
                }
                if (typeId == 14)
                {
                    typeId = 27;
                }
            }

            if (NewPlayerGuide.guideChest && i == 0)
            {
                Debug.Log("qiangzhisonggecheshen");
                typeId = 1;
                NewPlayerGuide.guideChest = false;
            }
            
            int kind = int.Parse(MyGameData.totalCompData[typeId][2]);
            int level = Random.Range(item_stage_min, item_stage_max + 1);
            Debug.Log("box_stage: " + stage);
            PlayerItemData playerItemData = new PlayerItemData(0, typeId, level);
            // The id is the count of this kind before adding, so the ids of each kind run 0, 1, 2
            // in order.
            playerItemData.item_id = MyGameData.playerItemManager.getDataListByType(kind).Count;
            MyGameData.currentBoxItemList.Add(playerItemData);
            MyGameData.currentBoxItemQueue.Enqueue(playerItemData);

            MyGameData.playerItemManager.addPlayerItemDataToList(ref playerItemData, kind);
			// Kind 0 items also get a car body record with 1 to 3 holes; its fourth argument grows
			// with them, so 2 holes give 5.
			if (kind==0) {
				int holeNum = Random.Range(1,4);
				int[] holeID = BluePrintControl.setBodyHoleID(typeId,holeNum);
				CarBodyInfo carBodyInfo = BluePrintControl.createCarBodyInfo(MyGameData.playerItemManager.playerCarBodyInfoList.Count, typeId, level, 3+holeNum, 2, 1, holeNum, holeID);
				MyGameData.playerItemManager.addPlayerCarBodyInfoToList(ref carBodyInfo);
			}
            setBoxState(BoxState.empty);
        }
        Debug.Log("MyGameData.currentBoxItemQueue.Count: " + MyGameData.currentBoxItemQueue.Count);
        MyPrefsControl.writePlayerItemData();
        MyPrefsControl.writePlayerInfo();
    }
    public void printSelf()
    {
        Debug.Log("typeID: " + boxTypeID);
        Debug.Log("name: " + name);
        Debug.Log("cost: " + cost);
        Debug.Log("stage: " + stage);
        Debug.Log("gold_min: " + gold_min);
        Debug.Log("gold_max: " + gold_max);
        Debug.Log("num_min: " + num_min);
        Debug.Log("num_max: " + num_max);
        Debug.Log("num: " + num);
    }
}
