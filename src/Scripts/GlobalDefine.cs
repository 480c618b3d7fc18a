/*
 * Lazily classifies the device into a performance level from screen size, model, a platform memory
 * figure and API level, then sets shader LOD, quality settings and QualityGrade from it. Each
 * accessor calls init(false) first, so the first query does the work and later ones reuse the
 * cached statics. GetEffectEnable checks an effect id against a minimum grade.
 */
using System;
using UnityEngine;

public class GlobalDefine {
	public static int QualityGrade_ONE = 0;
	private static int phoneLevel = 5;
	
	public static int QualityGrade = 4;
	public static int QualityGrade_TWO = 1;
	public static int QualityGrade_THREE = 2;
	public static int QualityGrade_FOUR = 3;
	
	public const int EFFECT_SkidSmoke = 1;
	public const int EFFECT_CarShadow = 2;
	public const int EFFECT_CarTailRender = 3;
	public const int EFFECT_SceneSmallObjs = 4;
	public const int EFFECT_SceneMediumObjs = 5;
	
	private static Vector2 screenScale;
	private static bool goodPhone;
	private static bool isgalaxyY;
	private static bool isInit;
	public static bool IsGoodPhone() {
		init (false);
		return goodPhone;
	}

	public static bool IsGalaxyY() {
		init (false);
		return isgalaxyY;
	}

	public static Vector2 GetScreenScale() {
		init (false);
		return screenScale;
	}
	
	public static void init (bool force)
	{
		if(isInit && !force)
		{
			return;

		}
		Debug.Log("screen size width="+Screen.width+"  height="+Screen.height+" ori="+Screen.orientation);
		Debug.LogWarning("if landscape, make sure you changed code in DConsts.cs");

		isInit = true;
		// Ratio to the 800x480 reference, e.g. a 1600-wide screen gives x = 2.
		screenScale.x = Screen.width / Doodle.DConsts.STANDARD_SCREEN_WIDTH;
		screenScale.y = Screen.height / Doodle.DConsts.STANDARD_SCREEN_HEIGHT;
		// Reset so a forced rerun does not keep the previous level.
		phoneLevel = 5;
		//is galaxy Y
		//320*480
		if(!Doodle.DConsts.isPortrait && Screen.width <321 && Screen.height <241 ||
		  Doodle.DConsts.isPortrait && Screen.width <241 && Screen.height <321){
			isgalaxyY = true;
			phoneLevel = 1;
			}
		else
			isgalaxyY = false;
		string model = Platform.GetPhoneModel();
		
		long memory;
		if(isgalaxyY || (model!=null && (model.Equals("SCH-I535") || model.Equals("MT25i") || model.Equals("U8800+") || model.Equals("GT-P3110")))) {
			goodPhone = false;
			phoneLevel = Mathf.Min(2, phoneLevel);
		} else {
			goodPhone = true;
			
			memory = Platform.GetPhoneMemory();
			Debug.Log("globaldefine memory: " + memory);
			
			if(memory < 150) {
				phoneLevel = 2;
			} else {
					// Only wide screens with ample memory stay at level 5, e.g. 1080 wide with
					// memory 400; otherwise level 3.
					if(memory > 300 && Screen.width >= 1080)
					phoneLevel = 5;
				else
					phoneLevel = 3;
			}
		}
		
		int apiLevel = Platform.GetAPILevel();
		Debug.Log("globaldefine api_level: " + apiLevel);
		// Runs after the memory checks so it overrides them: API 23 or higher lifts even a level-2
		// device to 4, giving QualityGrade_THREE.
		if (apiLevel <= 9) {
			phoneLevel = Mathf.Min(phoneLevel, 2);
		} else if (apiLevel >= 23) {
			phoneLevel = Mathf.Max(phoneLevel, 4);
		}

		Debug.Log("globaldefine goodPhone:" + goodPhone+" isgalaxyY: "+isgalaxyY+"  model:"+model+" phoneLevel:"+phoneLevel);
		// Levels 1-2 give QualityGrade_ONE with LOD 201 and no antialiasing or pixel lights, 3
		// gives QualityGrade_TWO, 4-5 give QualityGrade_THREE.
		if(phoneLevel <= 2)
		{
			Shader.globalMaximumLOD = 201;
			QualityGrade = QualityGrade_ONE;

			QualitySettings.antiAliasing = 0;
			QualitySettings.pixelLightCount = 0;
		}
		else if(phoneLevel == 3)
		{
			Shader.globalMaximumLOD = 301;
			QualityGrade = QualityGrade_TWO;
		}
		else
		{
			Shader.globalMaximumLOD = 301;
			QualityGrade = QualityGrade_THREE;
		}
	}
	
	
	
	public static int GetQualityGrade()
	{
		init(false);
		return QualityGrade;
	}
	
	/// <summary>
	/// Ids not in the switch return false.
	/// </summary>
	public static bool GetEffectEnable(int type)
	{
		init(false);
		bool result = false;
		
		switch(type)
		{
			case EFFECT_CarShadow:
				// True for every grade init assigns.
				result = (QualityGrade >= QualityGrade_ONE);
				break;
			
			case EFFECT_CarTailRender:
				result = (QualityGrade >= QualityGrade_TWO);
				break;
				
			case EFFECT_SceneMediumObjs:
				result = (QualityGrade >= QualityGrade_TWO);
				break;
				
			case EFFECT_SceneSmallObjs:
				result = (QualityGrade >= QualityGrade_THREE);
				break;
				
			case EFFECT_SkidSmoke:
				result = (QualityGrade >= QualityGrade_TWO);
				break;
			
		}
		
		return result;
	}
}
