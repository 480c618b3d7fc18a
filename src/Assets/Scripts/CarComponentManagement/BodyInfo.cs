/*
 * Describes a car body's mounting holes: a total hole count, counts per kind, and for each hole a
 * local position, local rotation, type and key. The full constructor fills the per-hole arrays and
 * labels each hole by kind from the counts. It also fetches hole string data from BluePrintControl
 * by body type and writes everything into four comma-separated strings. createCarBodyInfo parses
 * those strings back into the same constructor arguments, so both sides must keep the same field
 * order.
 */
using System;
using System.Globalization;
using UnityEngine;


/// <summary>
/// Holds a hole count and its own copy of the first holoNum ids; id0 needs at least holoNum entries
/// or the copy loop throws.
/// </summary>
public class CarComponentInfo
{
    int holoNum;
    int[] id;


    public CarComponentInfo(int holoNum0,int[] id0)
    {
        holoNum = holoNum0;
        id = new int[holoNum];
        for (int i=0;i<holoNum;i++)
        {
            id[i] = id0[i];
        }
    }
}

/// <summary>
/// 底盘的信息
/// </summary>
public class CarBodyInfo
{
    /// <summary>
    /// Total hole count, then the wheel, fitting and weapon counts returned by getHoleNumOfWheel,
    /// getHoleNumOfFitting and getHoleNumOfWeapon.
    /// </summary>
    int holoNum0;
    int holoNum1;
    int holoNum2;
    int holoNum3;

    string name;
    //底盘父类型id
    int bodyTypeID;
    //3号table的id
    int bodyItemID;

    /// <summary>
    /// Per-hole arrays, indexed 0 to holoNum0-1 when built by the full constructor; the default
    /// constructor leaves them null.
    /// </summary>
    int[] holoType;
    Vector3[] localPos;
    Vector3[] localRotation;
    int[] holoKey;
    string[][] holesStringData;
    /// <summary>
    /// Four serialized lines: header, positions, rotations and keys, in the layout
    /// createCarBodyInfo reads back.
    /// </summary>
    public string[] dataInString=new string[4];
    public CarBodyInfo()
    {
 
    }
    public CarBodyInfo(int body_item_id,int body_type_id, string name0, int holoNum, int holoNum1, int holoNum2, int holoNum3, Vector3[] pos0, Vector3[] localRotation0, int[] key0)
    {
        bodyItemID = body_item_id;
        bodyTypeID = body_type_id;
        name = name0;
        this.holoNum0 = holoNum;
        this.holoNum1 = holoNum1;
        this.holoNum2 = holoNum2;
        this.holoNum3 = holoNum3;
        localPos = new Vector3[holoNum];
        localRotation = new Vector3[holoNum];
        holoType = new int[holoNum];
        holoKey = new int[holoNum];
        holoKey = key0;
        // pos0, localRotation0 and key0 each need at least holoNum entries, or the setters here
        // and the string loop below throw.
        setAllHoloType(holoNum, holoNum1, holoNum2, holoNum3);
        setAllHolePos(pos0, holoNum);
        setAllHoloRotation(localRotation0, holoNum);
        // Shared table indexed by body type; it must already hold an entry for bodyTypeID when
        // this runs.
        holesStringData = BluePrintControl.totalHolesStringData[bodyTypeID];
        
        dataInString = new string[4];
        // Header is item id, type id, name, then total, wheel, fitting and weapon counts; a comma
        // inside the name would shift every later field when parsed back.
        dataInString[0] = "" + body_item_id + "," + body_type_id + "," + name0 + "," + holoNum + "," + holoNum1 + "," + holoNum2 + "," + holoNum3;
        // Flattens three numbers per hole using the invariant culture, so decimals use a point
        // that cannot clash with the comma separator. Example: holes at (1,2,3) and (0.5,0,0) give
        // "1,2,3,0.5,0,0".
        for (int i = 0; i < holoNum; i++)
        {
            dataInString[1] += pos0[i].x.ToString(CultureInfo.InvariantCulture) + "," + pos0[i].y.ToString(CultureInfo.InvariantCulture) + "," + pos0[i].z.ToString(CultureInfo.InvariantCulture);
            dataInString[2] += localRotation0[i].x.ToString(CultureInfo.InvariantCulture) + "," + localRotation0[i].y.ToString(CultureInfo.InvariantCulture) + "," + localRotation0[i].z.ToString(CultureInfo.InvariantCulture);
            dataInString[3] += key0[i];
            if (i != holoNum - 1)
            {
                dataInString[1] += ",";
                dataInString[2] += ",";
                dataInString[3] += ",";
            }
        }
    }
    public static CarBodyInfo createCarBodyInfo(string[] data)
    {
        // Inverse of the constructor's serialization: field k of hole i sits at index 3*i+k, so
        // hole 1's y is at index 4. data needs four entries, and a malformed number throws
        // FormatException.
        string[] sInfos = data[0].Split(',');
        int body_item_id = int.Parse(sInfos[0]);
        int body_type_id = int.Parse(sInfos[1]);
        string name = sInfos[2];
        int hN0 = int.Parse(sInfos[3]);
        int hN1 = int.Parse(sInfos[4]);
        int hN2 = int.Parse(sInfos[5]);
        int hN3 = int.Parse(sInfos[6]);
        string[] smoves = data[1].Split(',');
        string[] srots=data[2].Split(',');
        string[] sKeys = data[3].Split(',');
        Vector3[] v0 = new Vector3[hN0];
        Vector3[] q0 = new Vector3[hN0];
        int[] k0 = new int[hN0];
        for (int i = 0; i < hN0; i++)
        {
            v0[i] = new Vector3(float.Parse(smoves[3*i+0], CultureInfo.InvariantCulture), float.Parse(smoves[3*i+1], CultureInfo.InvariantCulture), float.Parse(smoves[3*i+2], CultureInfo.InvariantCulture));
            q0[i] = new Vector3(float.Parse(srots[3 * i + 0], CultureInfo.InvariantCulture), float.Parse(srots[3 * i + 1], CultureInfo.InvariantCulture), float.Parse(srots[3 * i +2], CultureInfo.InvariantCulture));
            k0[i] = int.Parse((sKeys[i]));
        }
        return new CarBodyInfo(body_item_id,body_type_id,name, hN0, hN1, hN2, hN3, v0, q0, k0);
    }

    public void makeStrings()
    {

    }
    public string[][] getHolesStringData()
    {
        return holesStringData;
    }
    public void setAllHoloRotation(Vector3[] q, int length)
    {
        for (int i = 0; i < length; i++)
        {
            setLocalRotation(i, q[i]);
        }
    }
    public void setAllHolePos(Vector3[] v, int length)
    {
        for (int i = 0; i < length; i++)
        {
            setLocalPos(i, v[i]);
        }
    }
    /// <summary>
    /// Holes are labelled in order: the first holoNum1 get type 1, the next holoNum2 get type 2,
    /// and every later hole gets type 3. Example: holoNum 6, holoNum1 4, holoNum2 1 gives
    /// 1,1,1,1,2,3.
    /// </summary>
    public void setAllHoloType(int holoNum,int holoNum1,int holoNum2,int holoNum3)
    {
        for (int i = 0; i < holoNum; i++)
        {
            if (i < holoNum1)
            {
                setHoloType(i,1);
            }
            else if ((i >= holoNum1) && ((i < holoNum1 + holoNum2)))
            {
                setHoloType(i, 2);
            }
            else
            {
                setHoloType(i, 3);
            }
        }
    }
    public string getName()
    {
        return name;
    }
    public void setName(string str)
    {
        name = str;
    }
    public int getHoleNum()
    {
        return holoNum0;
    }
    public int getHoleNumOfWheel()
    {
        return holoNum1;
    }
    public int getHoleNumOfFitting()
    {
        return holoNum2;
    }
    public int getHoleNumOfWeapon()
    {
        return holoNum3;
    }
    public int getBodyTtypeID()
    {
        return bodyTypeID;
    }
    public void setBodyItemID(int id)
    {
        this.bodyItemID = id;
    }
    public int getBodyItemID()
    {
        return bodyItemID;
    }
    public void setBodyTypeID(int id)
    {
        this.bodyTypeID = id;
    }
    /// <summary>
    /// Returns the internal array itself, so a caller's writes change this body; the two getters
    /// below behave the same way.
    /// </summary>
    public int[] getAllholoType()
    {
        return holoType;
    }
    public Vector3[] getAllholoPos()
    {
        return localPos;
    }
    public Vector3[] getAllholoRotation()
    {
        return localRotation;
    }
    public int getHoloType(int index)
    {
        return holoType[index];
    }
    public int getHoloKey(int index)
    {
        return holoKey[index];
    }
    public void setHoloType(int index, int id)
    {
        holoType[index] = id;
    }
    public void setHoloKey(int index, int key)
    {
        holoKey[index] = key;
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
}
