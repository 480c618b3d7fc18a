/*
 * Holds one owned item's stats, level and experience, plus its serialized form. The three-argument
 * constructor rolls a new item from the MyGameData config tables. It picks a table by the type
 * that getKindByTyoeId returns and a row by type id and stage, then adds a random weight and HP
 * spread. makeToString writes every field as a 17-field comma string, or "eaten" once setEaten has
 * run, and readItemData parses that back through the full constructor. eatFood adds another item's
 * affordExp and raises level, needExp, affordExp and the stats using cumulative totals in
 * totalUpgradeData.
 */
using System.Globalization;
using UnityEngine;

// 玩家拥有的槽内物品数据类

public class PlayerItemData
{
    public int item_id;                         // 物品的唯一ID
    public string name;							// 物品名称
    public int type;							// 物品类型
    public int typeId;							// 物品种类ID
    public int star;							// 当前星级
    public int stage;							// 当前阶段
    public int level;							// 物品的等级（0~10）
    public int needExp;						    // 从当前等级升到下一级需要的经验值
    public int currentExp;                      // 物品的当前经验值
    public int totalExp;                        // 物品的初始总经验值（作废）
    public int affordExp;                       // 物品可以提供给物品升级的经验值

    // 属性初始值
    public int power;							// 物品重量
    public float attack;						// 物品攻击力
    public float itemHP;						// 物品生命值
    /// <summary>
    /// A multiplier, not an addend: eatFood multiplies itemHP by this value raised to the number of
    /// levels gained, so 1 leaves HP unchanged.
    /// </summary>
    public float levelUp_hp;                    // 随着物品等级升级生命值的增长率
    public float levelUp_atk;                    // 随着物品等级升级攻击力的增长率

    // 状态
    public bool isLocked;                       // 是否上锁

    // 玩家本地存储相关
    public string stringData;

    public bool isEaten;                        // 是否被作为材料吃掉

    public PlayerItemData ()
    {

    }

    /// <summary>
    /// Each config table holds 15 rows per type id, one per stage, and the upgrade table holds 10
    /// rows per tier of 5 stages; e.g. stage 7 gives star 7 % 5 = 2 and upgrade row (7/5)*10 + 0 =
    /// 10.
    /// </summary>
    public PlayerItemData(int itemId0, int typeId0, int stage0)
    {
        // The type comes from the kind lookup, not from the caller; a value outside 0 to 3 matches
        // no case and leaves name and stats at their defaults.
        type = int.Parse(MyGameData.getKindByTyoeId(typeId0));									// 根据种类ID获取其类型

        stage = stage0;
        typeId = typeId0;
        int nItemNum = 15;                                          // 根据配置表实现
        item_id = itemId0;

        string[][] data;

        switch (type)
        {
            // ===================BodyBig================================
            case 0:
                data = MyGameData.totalBodyItemData;
                // E.g. typeId 0 at stage 0 reads row 0.
                int line = typeId * nItemNum + stage;
                int bh = int.Parse(data[line][7]);
                float v = float.Parse(data[line][8], CultureInfo.InvariantCulture);
                name = data[line][1];													// 获取物品名称
                star = stage % 5;														// 获取当前星级
                level = 0;																// 设置当前等级
                // Integer Random.Range excludes its upper bound, so the weight comes from column 3
                // or column 4 at random.
                power = int.Parse(data[line][UnityEngine.Random.Range(3, 5)]);			// 获取物品重量
                // Float Random.Range includes both ends: base 100 with spread 0.1 gives HP from 90
                // to 110.
                itemHP = bh + bh * UnityEngine.Random.Range(-v, v);						// 获取物品生命值
                levelUp_hp = float.Parse(data[line][6], CultureInfo.InvariantCulture);								// 获取随着物品等级升级生命值的增长率
                attack = 0;                                                             // 获取物品攻击力
                levelUp_atk = 1f;
                break;
            // ===================WheelBig================================
            case 1:
                data = MyGameData.totalWheelItemData;
                int line2 = 0;
                // Type ids 5 and 6 map to rows 0 to 29 (typeId 6, stage 2 gives row 17) and 28
                // maps to rows from 30; any other type id leaves line2 at 0 and reads the first
                // row.
                if (typeId == 5 || typeId == 6)
                {
                    line2 = (typeId - 5) * nItemNum + stage;
                }else if(typeId == 28){
                    line2 = 30 + stage;
                }

                float wh = float.Parse(data[line2][3], CultureInfo.InvariantCulture);
                float u = float.Parse(data[line2][4], CultureInfo.InvariantCulture);
                name = data[line2][1];												// 获取物品名称
                star = stage % 5;														// 获取当前星级
                level = 0;																// 设置当前等级
                power = 0;																// 获取物品重量
                itemHP = wh + wh * UnityEngine.Random.Range(-u, u);					// 获取物品生命值
                levelUp_hp = float.Parse(data[line2][5], CultureInfo.InvariantCulture);								// 获取随着物品等级升级生命值的增长率
                attack = 0;																// 获取物品攻击力
                levelUp_atk = 1f;
                break;
            // ===================FittingBig================================
            case 2:
                data = MyGameData.totalFittingItemData;
                int line3 = (typeId - 7) * nItemNum + stage;
                float ftn = float.Parse(data[line3][6], CultureInfo.InvariantCulture);
                float un = float.Parse(data[line3][7], CultureInfo.InvariantCulture);
                name = data[line3][1];													// 获取物品名称
                star = stage % 5;														// 获取当前星级
                level = 0;																// 设置当前等级
                // Adding 1 makes the column 4 maximum reachable, so the weight ranges over column
                // 3 to column 4 inclusive.
                power = UnityEngine.Random.Range(int.Parse(data[line3][3]), int.Parse(data[line3][4]) + 1); // 获取物品重量
                itemHP = ftn + ftn * UnityEngine.Random.Range(-un, un);						// 获取物品生命值
                levelUp_hp = float.Parse(data[line3][5], CultureInfo.InvariantCulture);									// 获取随着物品等级升级生命值的增长率
                attack = 0;																// 获取物品攻击力
                levelUp_atk = 1f;
                break;
            // ===================WpnBig================================
            case 3:
                data = MyGameData.totalWeaponItemData;
                int line4 = (typeId - 12) * nItemNum + stage;
                // Weapons take their name from the file-name lookup, not from column 1 of the
                // table.
                name = MyGameData.getFileNameByTyoeId(typeId);												// 获取物品名称
                star = stage % 5;														// 获取当前星级
                level = 0;																// 设置当前等级
                Debug.Log("data[line][3]" + data[line4][3]);
                Debug.Log("data[line][4]" + data[line4][4]);
                power = UnityEngine.Random.Range(int.Parse(data[line4][3]), int.Parse(data[line4][4]) + 1);	// 获取物品重量
                attack = float.Parse(data[line4][5], CultureInfo.InvariantCulture);									// 获取物品攻击力
                levelUp_atk = float.Parse(data[line4][8], CultureInfo.InvariantCulture);								// 获取随着物品等级升级攻击力的增长率
                // Weapons have no HP, and a levelUp_hp of 1 makes eatFood's HP multiplication a
                // no-op.
                itemHP = 0;																// 获取物品生命值
                levelUp_hp = 1;
                break;
        }

        // Both values come from the upgrade row for this stage tier at level 0.
        needExp = int.Parse(MyGameData.totalUpgradeData[(stage / 5) * 10 + level][2]);										// 设置从本级到下一级所需的升级经验
        currentExp = 0;														// 物品当前的经验值
        totalExp = 0;														// 物品的初始总经验值
        affordExp = int.Parse(MyGameData.totalUpgradeData[(stage / 5) * 10 + (level)][4]);									// 设置可以向物品升级提供的经验值
    }

    /// <summary>
    /// Copies every field as given; isEaten and stringData stay at their defaults. readItemData is
    /// the caller in this file.
    /// </summary>
    public PlayerItemData(int id0, string name0, int typeId0, int type0, int star0, int stage0, int level0, int needExp0, int currentExp0, int totalExp0, int affordExp0, float itemHP0, int power0, float attack0, float levelUp_hp0, float levelUp_atk0, bool islocked0)
    {
        item_id = id0;
        name = name0;
        typeId = typeId0;
        type = type0;
        star = star0;
        stage = stage0;
        level = level0;

        needExp = needExp0;
        currentExp = currentExp0;
        totalExp = totalExp0;
        affordExp = affordExp0;

        itemHP = itemHP0;
        power = power0;
        attack = attack0;
        levelUp_hp = levelUp_hp0;
        levelUp_atk = levelUp_atk0;

        isLocked = islocked0;
    }

    public void setLock(bool b)
    {
        isLocked = b;
    }

    /// <summary>
    /// Once set, makeToString writes only "eaten" for this item.
    /// </summary>
    public void setEaten()
    {
        isEaten = true;
    }

    public void setItem_id(int item_id0)
    {
        item_id = item_id0;
    }

    /// <summary>
    /// Reverses makeToString, with index 0 id, 1 name, 2 typeId, 3 type, 4 star, 5 stage, 6 level,
    /// 7 needExp, 8 currentExp, 9 totalExp, 10 affordExp, 11 itemHP, 12 power, 13 attack, 14
    /// levelUp_hp, 15 levelUp_atk and 16 isLocked. The name must hold no comma, or the split yields
    /// extra fields and every later index shifts.
    /// </summary>
    public static PlayerItemData readItemData(string pref)
    {
        if (pref == "eaten")
        {
            PlayerItemData playerItemData0 = new PlayerItemData();
            playerItemData0.isEaten = true;
            return playerItemData0;
        }

        string[] tempStrList = pref.Split(',');
        int len = tempStrList.Length;
        int[] data = new int[len];
        // Stops before the last field, the lock flag, and skips the name and float slots, so data
        // holds parsed ints only at the integer indexes and zero elsewhere.
        for (int i = 0; i < len - 1; i++)
        {
            // 其中第二位为字符串，需要单独讨论
            if (i == 1)
            {
                continue;
            }

            // 其中第13为float，需要单独讨论
            if (i ==  13)
            {
                continue;
            }

            if (i == 14 || i == 15 || i == 11)
            {
                continue;
            }

            data[i] = int.Parse(tempStrList[i]);
        }

        // bool.Parse accepts the "True" or "False" that string concatenation of a bool writes in
        // makeToString.
        bool isLocked = bool.Parse(tempStrList[16]);
        // Floats use the invariant culture on both write and read, so a "." decimal point
        // round-trips whatever the device locale.
        PlayerItemData tempItem = new PlayerItemData(data[0], tempStrList[1], data[2], data[3], data[4],
                                                     data[5], data[6], data[7], data[8], data[9], data[10],
                                                     float.Parse(tempStrList[11], CultureInfo.InvariantCulture), data[12], float.Parse(tempStrList[13], CultureInfo.InvariantCulture), float.Parse(tempStrList[14], CultureInfo.InvariantCulture), float.Parse(tempStrList[15], CultureInfo.InvariantCulture), isLocked);

        tempItem.stringData = pref;
        return tempItem;
    }

    public void beEated()
    {
    }

    public string makeToString()
    {
        string pref;

        // An eaten item serializes as the bare word and drops all its stats; readItemData turns it
        // back into an empty item flagged as eaten.
        if (isEaten)
        {
            pref = "eaten";
        }
        else
        {
            pref = item_id + "," + name + "," + typeId + "," + type + "," + star
                                      + "," + stage + "," + level + "," + needExp + "," + currentExp
                                      + "," + totalExp + "," + affordExp + "," + itemHP.ToString(CultureInfo.InvariantCulture)
                                      + "," + power + "," + attack.ToString(CultureInfo.InvariantCulture) + "," + levelUp_hp.ToString(CultureInfo.InvariantCulture) + "," + levelUp_atk.ToString(CultureInfo.InvariantCulture)
                                      + "," + isLocked;
        }
            
        stringData = pref;

        return pref;
    }

    // 吃掉材料获得升级经验（材料消耗）
    public void eatFood(PlayerItemData food)
    {
        int foodExp = food.affordExp;
        int totalCurrentExp = 0;

        // Converts the level-relative currentExp into a total since level 0 by adding the
        // cumulative column 3 of the previous level's row; at level 10 or above the total stays 0.
        if (level == 0)
        {
            // 如果当前等级为0级，则总经验值为当前经验值
            totalCurrentExp = currentExp;
        }
        else if(level >= 1 && level <= 9)
        {
            // 如果当前经验大于0级，则总经验值为“上一级总经验值” + “当前经验值”
            totalCurrentExp = int.Parse(MyGameData.totalUpgradeData[(stage / 5) * 10 + (level - 1)][3]) + currentExp;
        }

        // 打印log
        Debug.Log("===================eatFood=====================================");
        Debug.Log("level: "+ level);
        Debug.Log("foodExp: " + foodExp);
        Debug.Log("totalCurrentExp: " + totalCurrentExp);
        // 记录升级过程中level最终的大小
        int newLevel = level;
        bool isLevelUp = false;

        // 当前等级总经验 + 升级提供经验 = 下一级总经验 => level增加+1
        // 以此设想计算该物品在吃零件提供的升级经验后，最终将升至的等级
        for (int i= level;i<9;i++)
        {
            Debug.Log("i:" + i);
            int totalNeedExp = int.Parse(MyGameData.totalUpgradeData[(stage / 5) * 10 + (i)][3]);
            Debug.Log("totalNeedExp: " + totalNeedExp);
            if (totalCurrentExp + food.affordExp >= totalNeedExp)
            {
                isLevelUp = true;
                int totalNeedNextExp = int.Parse(MyGameData.totalUpgradeData[(stage / 5) * 10 + (i+1)][3]);
                Debug.Log("totalNeedNextExp: " + totalNeedNextExp);
                if (i != 8)
                {
                    // 如果当前等级提升所需经验不足10级总经验，说明能提升至本级
                    if (totalCurrentExp + food.affordExp < totalNeedNextExp)
                    {
                        newLevel = i + 1;
                        break;
                    }
                }
                else
                {
                    newLevel = i + 1;
                    break;
                }
            }
            else
            {
                // 当前等级总经验 + 升级提供经验 < 下一级总经验，则说明不会升级
                break;
            }
        }

        // 如果确定经验足够使物品提升一级
        if (isLevelUp)
        {
            Debug.Log("levelUp");
            Debug.Log("levelUp_origin: " + level);
            Debug.Log("levelUp_final: " + newLevel);
            // Leftover experience above the new level's cumulative threshold; in the example, 330
            // - 250 = 80.
            currentExp = totalCurrentExp + food.affordExp - int.Parse(MyGameData.totalUpgradeData[(stage / 5) * 10 + (newLevel - 1)][3]);
            needExp = int.Parse(MyGameData.totalUpgradeData[(stage / 5) * 10 + (newLevel)][2]);
            affordExp = int.Parse(MyGameData.totalUpgradeData[(stage / 5) * 10 + (newLevel)][4]);
            // Stats compound once per level gained: two levels with levelUp_atk 1.1 multiply
            // attack by 1.21.
            attack *= Mathf.Pow(levelUp_atk, newLevel-level);
            itemHP *= Mathf.Pow(levelUp_hp, newLevel - level);
            level = newLevel;
        }
        // 改变物品的当前经验，若无升级，则只增加当前经验
        else
        {
            Debug.Log("δ������ֻ���Ӿ���");
            // From level 9 upward the loop never runs, so currentExp keeps growing here without
            // any level change.
            currentExp += food.affordExp;
        }

        Debug.Log("levelUp_currentExp: " + currentExp);

        Debug.Log("===================eatFood_end=====================================");
    }

    /// <summary>
    /// Debug dump only; it omits type, isLocked, the growth rates and isEaten.
    /// </summary>
    public void printSelf()
    {
        Debug.Log("id: "+item_id);
        Debug.Log("name: " + name);
        Debug.Log("typeId: " + typeId);
        Debug.Log("star: " + star);
        Debug.Log("stage: " + stage);
        Debug.Log("level: " + level);
        Debug.Log("needExp: " + needExp);
        Debug.Log("currentExp: " + currentExp);
        Debug.Log("totalExp: " + totalExp);
        Debug.Log("affordExp: " + affordExp);
        Debug.Log("itemHP: " + itemHP);
        Debug.Log("power: " + power);
        Debug.Log("attack: " + attack);
    }
}
