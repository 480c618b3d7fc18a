/*
 * Describes a car build as a body plus one item id per hole on that body. A blueprint is created
 * either from a CarBodyInfo, with every hole empty, or from a comma-separated string. makeString
 * writes it back to that same string form. Hole count, positions, types and rotations are taken
 * from the body info. setItemID derives each hole's type id from the player item lists.
 */
using UnityEngine;

public class BluePrint
{
    private CarBodyInfo carBodyInfo; // info of the car body
    private int bodyTypeID;
    private int holoNum = 0;// 零件总孔数
    Vector3[] localPos;  // 零件位置
    public int[] weaponTypeID;
    public int[] weaponItemID;
    private int[] holoType;  //孔的类型 ,对应到forceCenter的点序号 //为car firt pass先声明使用
    Vector3[] localRotation; //零件旋转
    //holo 与 localpos 对应,都以车身零件的id作为索引
    public string bluePrintDataString;
    /// <summary>
    /// Starts true, so a blueprint counts as empty unless a constructor fills it. Only the "empty"
    /// data string leaves it true, and then no arrays are allocated.
    /// </summary>
    public bool isEmpty = true;
    int bodyItemID = -1;// info of the car body
    /// <summary>
    /// Builds a blueprint with every hole empty. Each hole gets item id -1, which setItemID also
    /// turns into type id -1. No player item list is read for these holes.
    /// </summary>
    public BluePrint(CarBodyInfo carBodyinfo0)
    {
        isEmpty = false;
        Debug.Log("carBodyinfo0.getBodyTtypeID(): "+carBodyinfo0.getBodyTtypeID());
        Debug.Log("carBodyinfo0.getBodyItemID(): " + carBodyinfo0.getBodyItemID());
        carBodyInfo = carBodyinfo0;
        bodyTypeID = carBodyinfo0.getBodyTtypeID();// 车身的种类，在player装备配件列表里的索引
        bodyItemID = carBodyinfo0.getBodyItemID();
        holoNum = carBodyinfo0.getHoleNum();
        localPos = carBodyinfo0.getAllholoPos();
        holoType = carBodyInfo.getAllholoType();
        localRotation = carBodyInfo.getAllholoRotation();
        weaponTypeID = new int[holoNum];
        weaponItemID = new int[holoNum];

        for (int i = 0; i < holoNum; i++)
        {
            //setitemid 会自动设置weapontypeid
            setItemID(i, -1);

        }
        setBodyItemID(carBodyinfo0.getBodyItemID());
        Debug.Log("getBodyItemID(): " + getBodyItemID());

    }
    /// <summary>
    /// Parses the form that makeString writes. Field 0 is the body's index in the player's body
    /// list, and field i+1 is the item id for hole i. For "3,-1,5" on a two-hole body, body 3 is
    /// looked up, hole 0 stays empty and hole 1 gets item 5.
    /// </summary>
    public BluePrint(string dataStr)
    {
        if (dataStr == "empty")
        {
            isEmpty = true;
        }
        else
        {
            isEmpty = false;
            string[] dataArr = dataStr.Split(',');
            bodyItemID = int.Parse(dataArr[0]);
            CarBodyInfo bodyinfo0 = MyGameData.playerItemManager.playerCarBodyInfoList[bodyItemID];
            // carBodyInfo must be assigned before the loop below, because setItemID reads its hole
            // counts.
            carBodyInfo = bodyinfo0;
            bodyTypeID = bodyinfo0.getBodyTtypeID();// 车身的种类，在player装备配件列表里的索引
            holoNum = bodyinfo0.getHoleNum();
            localPos = bodyinfo0.getAllholoPos();
            holoType = carBodyInfo.getAllholoType();
            localRotation = carBodyInfo.getAllholoRotation();

            weaponTypeID = new int[holoNum];
            weaponItemID = new int[holoNum];


            for (int i = 0; i < holoNum; i++)
            {
                //setitemid 会自动设置weapontypeid
                setItemID(i, int.Parse(dataArr[i + 1]));

            }
            // The stored body item id is taken from the looked-up body info and replaces the
            // parsed index.
            setBodyItemID(bodyinfo0.getBodyItemID());

        }

       
    }

    /// <summary>
    /// Writes the body item id, then each hole's item id, separated by commas with no trailing
    /// comma. For example, body 3 with holes -1, 5 and 2 gives "3,-1,5,2". The result is also kept
    /// in bluePrintDataString.
    /// </summary>
    public string makeString()
    {
        bluePrintDataString = string.Empty;
        bluePrintDataString += bodyItemID;
        bluePrintDataString += ",";
        for (int i = 0; i < holoNum; i++)
        {
            bluePrintDataString += getItemID(i);
            if (i != holoNum - 1)
            {
                bluePrintDataString += ",";

            }
        }
        Debug.Log("!$! ####################################################################");
        Debug.Log("!$! makeString: "+bluePrintDataString);
        return bluePrintDataString;

    }

    public void printSelf()
    {

        Debug.Log("  ============BluePrint_printSelf============");

        Debug.Log("bodyID: " + bodyTypeID);
        Debug.Log("holoNum: " + holoNum);
        for (int i = 0; i < holoNum; i++)
        {
            Debug.Log( "holo_:" + i);
            Debug.Log("weapon_id:" + weaponTypeID[i]);
            Debug.Log("localPos:" + localPos[i]);
            Debug.Log("holoType:" + holoType[i]);



        }
        Debug.Log("  ============== printSelf End==============");

    }


    public Vector3 getLocalPos(int index)
    {
        return localPos[index];
    }
    public void setLocalPos(int index, Vector3 v)
    {
         localPos[index] = v;

    }

    public Vector3 getLocalRotation(int index)
    {
        return localRotation[index];
    }
    public void setLocalRotation(int index, Vector3 q)
    {
        localRotation[index] = q;

    }

    public int getWeaponTypeID(int index)
    {
        return weaponTypeID[index];
    }
    public void setWeaponTypeID(int index, int id)
    {
        weaponTypeID[index] = id;

    }
    public int getItemID(int index)
    {
        return weaponItemID[index];
    }
    /// <summary>
    /// Stores the item id and looks up the hole's type id from it. Holes are grouped by index:
    /// wheels first, then fittings, then weapons. With 4 wheel holes and 2 fitting holes, indexes
    /// 0–3 read the wheel list, 4–5 the fitting list, and 6 onward the weapon list. The id is used
    /// as an index into that list.
    /// </summary>
    public void setItemID(int index, int id)
    {
        weaponItemID[index] = id;
        if (id == -1)
        {
            //empty
            setWeaponTypeID(index, -1);
        }
        else
        {
            //detect which kind of type
            if( index < carBodyInfo.getHoleNumOfWheel() )
            {
                //wheel
                setWeaponTypeID(index, MyGameData.playerItemManager.playerWheelInfoList[id].typeId);
            }
            else if (index < carBodyInfo.getHoleNumOfFitting() + carBodyInfo.getHoleNumOfWheel())
            {
                //fitting
                setWeaponTypeID(index, MyGameData.playerItemManager.playerFittingInfoList[id].typeId);


            }
            else
            {
                //weapon
                setWeaponTypeID(index, MyGameData.playerItemManager.playerWeaponInfoList[id].typeId);
            }
        }
    }

    public int getHoloType(int index)
    {
        return holoType[index];
    }
    public void setHoloType(int index, int id)
    {
        holoType[index] = id;

    }

    public int getBodyTypeID()
    {
        return bodyTypeID;

    }
    public void setBodyTypeID(int id)
    {
        bodyTypeID = id;

    }

    public int getBodyItemID()
    {
        return bodyItemID;
    }
    public void setBodyItemID(int id)
    {
        bodyItemID = id;

    }

    public CarBodyInfo getCarBodyInfo()
    {
        return carBodyInfo;
    }
    /// <summary>
    /// Replaces only the body info reference. The hole count, positions, types and stored ids keep
    /// their current values.
    /// </summary>
    public void setBodyID(CarBodyInfo carBodyInfo0)
    {
            carBodyInfo = carBodyInfo0;

    }
    public int getHoleNum()
    {
        return holoNum;
    }


}
