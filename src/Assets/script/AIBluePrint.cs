/*
 * Builds an AI car blueprint from a text resource: a body type line, a hole count line, then one
 * comma-separated line per hole giving its part type id, local position and local Euler angles.
 * Stage, atk and hp are taken directly from the caller.
 */
using UnityEngine;
using System;


public class AiBluePrint
{
	public int stage;
	public float atk;
	public float hp;
	public int bodyType;
	
	public  int holeNum;
	
	public  int[]  holeTypeId;
	
	public  int [] holeStage;
	
	public  Vector3[] 	localPos;
	
	public  Vector3[] 	localEuler;
	
	public AiBluePrint(int stage0,float atk0,float hp0,string path)
	{
		stage=stage0;
		atk=atk0;
		hp=hp0;
		Debug.Log("AiBluePrint.atk" +atk);
		TextAsset textAsset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
		// Lines are split on carriage return only, and each hole line needs at least seven fields:
		// "12,0.5,0,1,0,90,0" gives type 12 at (0.5,0,1) with Euler angles (0,90,0).
		string[] lines = textAsset.text.Split(("\r")[0]);
		string[][] str=new string[lines.Length][];
		for(int i=0;i<lines.Length;i++)
		{
			str[i]=lines[i].Split(',');
		}
		bodyType=System.Int32.Parse(lines[0]);
		holeNum=System.Int32.Parse(lines[1]);
		holeTypeId=new int[holeNum];
		localPos=new Vector3[holeNum];
		localEuler=new Vector3[holeNum];
		for(int i=0;i<holeNum;i++)
		{
			holeTypeId[i]=System.Int32.Parse(str[i+2][0]);
			
			// On small phones, two specific type ids are swapped for others before the position
			// and rotation are read.
			if(MyGameData.isSmallPhone)
			{
				if(holeTypeId[i]==22)
				{
					holeTypeId[i]=17;
				}
				if(holeTypeId[i]==14)
				{
					holeTypeId[i]=27;
				}
			}
			localPos[i]=new Vector3(System.Single.Parse(str[i+2][1]),System.Single.Parse(str[i+2][2]),System.Single.Parse(str[i+2][3]));
				localEuler[i]=new Vector3(System.Single.Parse(str[i+2][4]),System.Single.Parse(str[i+2][5]),System.Single.Parse(str[i+2][6]));
		}
	}
	public void ssetHoleTypeId(int index, int typeid0)
	{
	
	}
}
