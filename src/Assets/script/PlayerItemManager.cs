/*
 * Keeps the player's inventory as four lists indexed by item type (0 body, 1 wheel, 2 fitting, 3
 * weapon), plus a separate list of car body infos. Items enter at the tail or at the head. A head
 * insert also renumbers weapons, shifts the item ids stored in AssembleCenter's blueprints and
 * then saves the blueprints. initTest seeds a starter inventory and writes both blueprints and
 * items through MyPrefsControl.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerItemManager
{
    // 玩家拥有的物品列表
    public List<PlayerItemData> playerBodyInfoList = new List<PlayerItemData>();
    public List<PlayerItemData> playerWheelInfoList = new List<PlayerItemData>();
    public List<PlayerItemData> playerFittingInfoList = new List<PlayerItemData>();
    public List<PlayerItemData> playerWeaponInfoList = new List<PlayerItemData>();

   // 玩家拥有的底盘列表（可能将废弃）
   public List<CarBodyInfo> playerCarBodyInfoList = new List<CarBodyInfo>();

    public PlayerItemManager()
    {

    }

	// 将玩家物品添加到玩家拥有列表
	public void addPlayerItemDataToList(ref PlayerItemData playerItemData, int type)
    {
        // Type values outside 0 to 3 add nothing.
        switch(type)
        {
            case 0:
                playerBodyInfoList.Add(playerItemData);
                break;

            case 1:
                playerWheelInfoList.Add(playerItemData);
                break;

            case 2:
                playerFittingInfoList.Add(playerItemData);
                break;

            case 3:
                playerWeaponInfoList.Add(playerItemData);
                break;
        }
    }

    public void addPlayerItemDataToListFromHead(ref PlayerItemData playerItemData, int type)
    {
        switch (type)
        {
            case 0:
                playerBodyInfoList.Insert(0, playerItemData);
                break;

            case 1:
                playerWheelInfoList.Insert(0, playerItemData);
                break;

            case 2:
                playerFittingInfoList.Insert(0, playerItemData);
                break;

            case 3:
                playerWeaponInfoList.Insert(0, playerItemData);
                break;
        }
        //这个地方要更改新id
        Debug.Log("count: "+playerWeaponInfoList.Count);
        // Every weapon's item_id is reset to its list index, whichever list received the insert.
        for (int j = 0; j < playerWeaponInfoList.Count; j++)
        {
            playerWeaponInfoList[j].item_id = j;
        }
        // Inserting at the head moves each existing item of that type one position down. So each
        // hole of that type in the first three blueprints with a non-negative stored id has that
        // id raised by one, and negative ids are left alone. bluePrint must hold at least three
        // entries.
        for(int i = 0; i < 3; i++)
        {
            int HoleNum = AssembleCenter.bluePrint[i].getHoleNum();
            for(int j = 0; j < HoleNum; j++)
            {
                if (type == AssembleCenter.bluePrint[i].getHoloType(j))
                {
                    Debug.Log("blueprint_update");
                    Debug.Log(string.Empty + type);
                    if(AssembleCenter.bluePrint[i].getItemID(j) >= 0)
                    {
                        AssembleCenter.bluePrint[i].setItemID(j, AssembleCenter.bluePrint[i].getItemID(j) + 1);
                    }
                }
            }
        }
        // Refreshes currentBluePrint from the array after the edits, then persists all blueprints.
        AssembleCenter.currentBluePrint = AssembleCenter.bluePrint[AssembleCenter.currentBluePrintNum];
        MyPrefsControl.writeBluePrint();
    }

    public void addPlayerCarBodyInfoToList(ref CarBodyInfo carBodyInfo)
    {
        playerCarBodyInfoList.Add(carBodyInfo);
    }

    /// <summary>
    /// Returns the live list, so changes made by the caller alter the inventory; returns null for
    /// any other type.
    /// </summary>
    public List<PlayerItemData> getDataListByType(int type)
    {
        switch(type)
        {
            case 0:
                return playerBodyInfoList;
            case 1:
                return playerWheelInfoList;
            case 2:
                return playerFittingInfoList;
            case 3:
                return playerWeaponInfoList;
            default:
                return null;
        }
    }

    /// <summary>
    /// Order matters: BluePrintControl.init runs first, the item lists and car body are filled
    /// next, and only then are the sample blueprints built and everything saved.
    /// </summary>
    public void initTest()
    {
        BluePrintControl.init();

        int len = MyGameData.totalCompData.Length;
        Debug.Log("len :" + len);

        int id0 = 17;
        int id1 = 26;
        int id2 = 25;

        if (MyGameData.isSmallPhone)
        {
            id0 = 17;
            id1 = 26;
            id2 = 25;
        }
        else
        {
            id0 = 22;
            id1 = 25;
            id2 = 26;
        }

        // Weapon ids 0 to 2 and wheel ids 0 and 1 match their positions in their lists. Each item
        // goes to the list named by the second argument of the add call, not to the list for the
        // type the constructor derived.
        PlayerItemData playerWeaponData0 = new PlayerItemData(0, id0, 0);

        PlayerItemData playerWeaponData1 = new PlayerItemData(1, id1, 0);
        PlayerItemData playerWeaponData2 = new PlayerItemData(2, id2, 0);

        // Overrides the random weight rolled by the constructor.
        playerWeaponData0.power = 1;
        playerWeaponData1.power = 1;
        playerWeaponData2.power = 1;

        addPlayerItemDataToList(ref playerWeaponData0, 3);
        addPlayerItemDataToList(ref playerWeaponData1, 3);
        addPlayerItemDataToList(ref playerWeaponData2, 3);

        PlayerItemData playerBodyData1 = new PlayerItemData(0, 0, 0);
        addPlayerItemDataToList(ref playerBodyData1, 0);

        int holoNum = 3;
        // The list holds this same object, so changing power after the add still shows in the
        // inventory.
        playerBodyData1.power = 6;
        int[] HoloTypeList = { 0, 3, 8 };

        PlayerItemData playerWheelData10 = new PlayerItemData(0, 5, 0);
        addPlayerItemDataToList(ref playerWheelData10, 1);
        PlayerItemData playerWheelData11 = new PlayerItemData(1, 28, 0);
        addPlayerItemDataToList(ref playerWheelData11, 1);

        playerWheelData10.power = 0;
        playerWheelData11.power = 0;

        // The new car body's id is the current count of the car body list on
        // MyGameData.playerItemManager; it is built with holoNum + 3 and holoNum alongside the
        // three hole types listed above.
        CarBodyInfo carBodyInfo0 = BluePrintControl.createCarBodyInfo(MyGameData.playerItemManager.playerCarBodyInfoList.Count, 0, 0, holoNum + 3, 2, 1, holoNum, HoloTypeList);
        addPlayerCarBodyInfoToList(ref carBodyInfo0);

        BluePrintControl.initbluePrintSample();
        MyPrefsControl.writeBluePrint();
        MyPrefsControl.writePlayerItemData();
    }
}
