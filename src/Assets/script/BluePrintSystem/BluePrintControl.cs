/*
 * Builds CarBodyInfo records for each body type by laying out its holes: indexes 0 to 2 are fixed
 * positions and every later hole comes from createHole with a per-body position id. It also draws
 * random weapon hole ids, caches each body type's hole text data from Resources, and sets up the
 * three sample blueprints that AssembleCenter uses. init fills totalHolesStringData, and
 * initbluePrintSample needs at least one entry in the player's car body list.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class BluePrintControl{

	public static BluePrint[] bluePrintSample=new BluePrint[3];
	public static CarBodyInfo[] carBodyInfoSample=new CarBodyInfo[5];
	/// <summary>
	/// Keyed by body type id 0 to 4 and filled by init; each value holds one row per text line,
	/// split on '@'.
	/// </summary>
	public static Dictionary<int,string[][]> totalHolesStringData = new Dictionary<int,string[][]>();

	/// <summary>
	/// Fixed five-hole layout: holes 3 and 4 come from createHole with the two position ids, and
	/// the stage argument is not passed on, so "0" goes in its place.
	/// </summary>
	public static CarBodyInfo createCarBodyInfo(int bodyItemId0, int bodyType0,int stage, int bodyHolePosId1,int bodyHolePosId2){
		string[][] strs=readholesStringData(bodyType0);
		// Counts must add up to totalHoleNum: 2 wheels + 1 fitting + 2 weapons = 5.
		int totalHoleNum=5, wheelNum=2, fittingNum=1, weaponNum=2;
		Vector3[] totalHoles=new Vector3[totalHoleNum];
		
		totalHoles [0]=new Vector3(1.2f,0,1.1f);//左右后轮
		totalHoles [1]=new Vector3(1.2f,0,-1.1f);
		totalHoles [2]=new Vector3(0,0.3f,2.3f);//特殊零件
		
		Vector3[] externAngles=new Vector3[totalHoleNum];
		
		for(int i = 0; i < totalHoleNum; i++){
			externAngles[i]=new Vector3(0,0,0);
		}
		
		//整车零件
		
		int[] holetype=new int[totalHoleNum];
		
		createHole(bodyType0,out totalHoles[3],out externAngles[3],out holetype[3],bodyHolePosId1);
		createHole(bodyType0,out totalHoles[4],out externAngles[4],out holetype[4],bodyHolePosId2);
		
		return new CarBodyInfo(bodyItemId0,bodyType0,/*普通部件不用stage*/"0", totalHoleNum, wheelNum, fittingNum,weaponNum, totalHoles,externAngles,holetype);
		
	}
	/// <summary>
	/// General layout: every hole from index 3 up is filled from bodyHolePosId1[i-3], so that array
	/// needs at least totalHoleNum-3 entries and totalHoleNum must be at least 3. For example,
	/// totalHoleNum 6 reads three ids and reports three weapon holes.
	/// </summary>
	public static CarBodyInfo createCarBodyInfo(int bodyItemId0, int bodyType0,int stage, int totalHoleNum, int wheelNum,int fittingNum,int weaponNum,int[] bodyHolePosId1){
		string[][] strs=readholesStringData(bodyType0);
		
		Vector3[] totalHoles=new Vector3[totalHoleNum];
		Vector3[] externAngle=new Vector3[totalHoleNum];
		int[] holeType = new int[totalHoleNum];
		
		for(int i = 0; i < totalHoleNum; i++){
			totalHoles [i]=new Vector3(0,0,0);
			externAngle[i]=new Vector3(0,0,0);
			holeType[i] = 0;
		}
		totalHoles [0]=new Vector3(1.2f,0,1.1f);//左右后轮
		totalHoles [1]=new Vector3(1.2f,0,-1.1f);
		totalHoles [2]=new Vector3(0,0.3f,2.3f);//特殊零件
		
		//整车零件
		for(int i = 3; i < totalHoleNum; i++){
			createHole(bodyType0,out totalHoles[i],out externAngle[i],out holeType[i],bodyHolePosId1[i-3]);
		}
		
		return new CarBodyInfo(bodyItemId0,bodyType0,/*普通部件不用stage*/"0", totalHoleNum, 2, 1, totalHoleNum-3, totalHoles,externAngle,holeType);
		
	}

	/// <summary>
	/// holeID gives the sizes of three consecutive hole groups, and ids are drawn as flat indexes
	/// across them: group 0 is [0,h0), group 1 is [h0,h0+h1), group 2 is [h0+h1,total). For body 1
	/// (4,4,6) with weaponNum 3, this gives one id in 0–3, one in 4–7 and one in 8–13.
	/// </summary>
	public static int[] setBodyHoleID(int bodyTypeID, int weaponNum)
	{
		int[] weaponHolesID = new int[weaponNum];
		int holenum = 3;
		int[] holeID=new int[holenum];
		string holeType = "tanKe";

		// An unknown body type leaves holeID all zeros, so each draw becomes Random.Range(0,0),
		// which returns 0.
		switch(bodyTypeID)
		{
		case 0:
			holeType = "tanKe";
			holenum = 3;
			holeID = new int[holenum];
			holeID[0] = 3;
			holeID[1] = 5;
			holeID[2] = 5;
			break;
		case 1:
			holeType = "xieZi";
			holenum = 3;
			holeID = new int[holenum];			
			holeID[0] = 4;
			holeID[1] = 4;
			holeID[2] = 6;
			break;
		case 2:
			holeType = "chanChe";
			holenum = 3;
			holeID = new int[holenum];			
			holeID[0] = 7;
			holeID[1] = 6;
			holeID[2] = 6;
			break;
		case 3:
			holeType = "feiJi";
			holenum = 3;
			holeID = new int[holenum];			
			holeID[0] = 4;
			holeID[1] = 3;
			holeID[2] = 4;
			break;
		case 4:
			holeType = "taiTan";
			holenum = 3;
			holeID = new int[holenum];			
			holeID[0] = 4;
			holeID[1] = 3;
			holeID[2] = 4;
			break;
		}

		// A weaponNum other than 1, 2 or 3 leaves every entry of the returned array at 0.
		if(weaponNum == 1)
		{
			weaponHolesID[0] = Random.Range(0, holeID[0]+holeID[1]+holeID[2]);
		}
		else if(weaponNum == 2)
		{
			// Integer Random.Range excludes its upper bound, so temp is 0, 1 or 2, and each picks
			// a different pair of groups (0 and 2, 0 and 1, 1 and 2).
			int temp = Random.Range(0, 3);

			if(temp == 0)
			{
				weaponHolesID[0] = Random.Range(0, holeID[0]);
				weaponHolesID[1] = Random.Range(holeID[0]+holeID[1], holeID[0]+holeID[1]+holeID[2]);
			}
			else if(temp == 1)
			{
				weaponHolesID[0] = Random.Range(0, holeID[0]);
				weaponHolesID[1] = Random.Range(holeID[0], holeID[0]+holeID[1]);

			}
			else if(temp == 2)
			{
				weaponHolesID[0] = Random.Range(holeID[0], holeID[0]+holeID[1]);
				weaponHolesID[1] = Random.Range(holeID[0]+holeID[1], holeID[0]+holeID[1]+holeID[2]);
			}

		}
		else if(weaponNum == 3)
		{
			weaponHolesID[0] = Random.Range(0, holeID[0]);
			weaponHolesID[1] = Random.Range(holeID[0], holeID[0]+holeID[1]);
			weaponHolesID[2] = Random.Range(holeID[0]+holeID[1], holeID[0]+holeID[1]+holeID[2]);
		}
		
		for(int i = 0; i < weaponHolesID.Length; i++)
			Debug.Log(i + ": " + weaponHolesID[i]);

		return weaponHolesID;
	}

	public static BluePrint creatBluePrint(){
		return null;
	}

	/// <summary>
	/// Entries that are already cached are skipped, so a repeated call loads nothing new.
	/// </summary>
	public static void init(){
		for(int i=0;i<5;i++){
			if(!totalHolesStringData.ContainsKey(i)){
				totalHolesStringData.Add(i,readholesStringData(i));
			}
		}
	}

	/// <summary>
	/// Only sample 0 is built from real data, the player's first car body; samples 1 and 2 use the
	/// "empty" constructor. AssembleCenter.bluePrint needs at least three slots.
	/// </summary>
	public static void initbluePrintSample(){
		bluePrintSample[0]=new BluePrint(MyGameData.playerItemManager.playerCarBodyInfoList[0]);
		bluePrintSample[0].setItemID(0,0);
		bluePrintSample[0].setItemID(1,1);
		bluePrintSample[0].setItemID(3,0);
		bluePrintSample[0].setItemID(4,1);
		bluePrintSample[0].setItemID(5,2);
		bluePrintSample[1]=new BluePrint("empty");
		bluePrintSample[2]=new BluePrint("empty");
		for(int i=0;i<3;i++){
			AssembleCenter.bluePrint[i]=bluePrintSample[i];
		}
	}

	public static string[][] readholesStringData(int id){

		// An id outside 0 to 4 keeps this default and loads the same file as id 2.
		string bodyname="chanChe";
		switch (id) {
				case 2: 
						bodyname="chanChe";
						break;
				case 3:
						bodyname="feiJi";
						break;
				case 4:
						bodyname="taiTan";
						break;
				case 0:
						bodyname="tanKe";
						break;
				case 1:
						bodyname="xieZi";
						break;
				}
	
		// Resources.Load gives null when the asset is missing, and then reading .text throws.
		TextAsset bindata= Resources.Load("data/body/"+bodyname, typeof(TextAsset)) as TextAsset;
		// Rows are split on '\r' only, so with CRLF line endings each later row starts with the
		// '\n'.
		string[] strs1=bindata.text.Split('\r');
		
		// The last split piece is dropped: "a@b\rc@d\r" splits into 3 pieces, the last one empty,
		// which gives 2 rows. Text with no '\r' at all gives no rows.
		string[][] strs=new string[strs1.Length-1][];
		for(int i=0;i<strs1.Length-1;i++){
			strs[i]=strs1[i].Split('@');
		}
		
		for(int i=0;i<strs.Length-1;i++){
			for(int j=0;j<strs[i].Length;j++){
			}
		}
		return strs;
	}

}
