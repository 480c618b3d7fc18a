/*
 * Computes screen scaling factors and a device quality tier once, on the first read of
 * CurrentQuality. The tier starts from system memory, drops when graphics memory rates lower, and
 * is forced to Worst for a few listed phone model strings. SetQualityByScreenWidth overwrites the
 * tier from screen width alone but leaves hasInit false, so a later first read of CurrentQuality
 * still runs detection and replaces it.
 */
using System;
using UnityEngine;

public class QualityManager
{
	public const float STANDARD_SCREEN_WIDTH = 800;
	public const float STANDARD_SCREEN_HEIGHT = 480;

	public static Vector2 screenScale = new Vector2(1, 1);
    
	public static float screenRatioWidth;

	public static float screenWHRatio;

	public static float screenWidthFit;


	private static Quality currentQuality = Quality.Low;

	public static bool hasInit = false;

	public static Quality  CurrentQuality
	{
		get
		{
			if (!hasInit)
				DetectQuality();

			return currentQuality;
		}
	}

	private static void DetectQuality()
	{
		hasInit = true;

		//置基础缩放值
		screenScale.x = Screen.width / STANDARD_SCREEN_WIDTH;
		// For example, a 1280x720 screen gives scale (1.6, 1.5), a ratio of 1.778, a width of
		// 853.3 at height 480, and a fit of 1.067.
		screenScale.y = Screen.height / STANDARD_SCREEN_HEIGHT;
        
        screenWHRatio = (float)Screen.width / (float)Screen.height;
      
        screenRatioWidth = STANDARD_SCREEN_HEIGHT * screenWHRatio;
        screenWidthFit = screenRatioWidth / STANDARD_SCREEN_WIDTH;
		
		//通过内存粗略判断手机档次
		Quality sizeQuality =GetMemoryQuality();

		Quality gmemoeryQuality = GetGMemoryQuality();

		// When graphics memory rates lower, the tier becomes the memory tier's underlying value
		// minus 100.
		if (gmemoeryQuality < sizeQuality)
			currentQuality = (Quality)(sizeQuality - 100);
		else
			currentQuality = sizeQuality;

		string s = Platform.GetPhoneModel();

		if (s != null)
		{
			if (s.Equals("Galaxy Nexus") || s.Equals("GT-P5110") || s.Equals("XT910") || s.Equals("GT-P3110"))
			{
				currentQuality = Quality.Worst;
			}
		}

		Debug.Log(currentQuality.ToString());
		Debug.Log("Quality :" + currentQuality);
		Debug.Log("Mem: " + SystemInfo.systemMemorySize);
		Debug.Log("Graphic Mem :" + SystemInfo.graphicsMemorySize);
	}


	public static Quality GetMemoryQuality()
	{
		int memory = SystemInfo.systemMemorySize;
		if (memory < 300)
			return Quality.Worst;
		else if (memory < 500)
			return Quality.Low;
		else if (memory < 900)
			return Quality.Medium;
		else
			return Quality.High;
	}
	public static Quality GetGMemoryQuality()
	{
		int memory = SystemInfo.graphicsMemorySize;
		// Thresholds are in megabytes: for example, 256 MB of graphics memory rates Medium, and
		// only 128 or 129 rates Low.
		if (memory < 128)
			return Quality.Worst;
		else if (memory < 130)
			return Quality.Low;
		else if (memory < 300)
			return Quality.Medium;
		else
			return Quality.High;
	}

    public static void SetQualityByScreenWidth()
    {
        // Width alone decides: under 800 pixels Low, under 1000 Medium, otherwise High.
        if (Screen.width < STANDARD_SCREEN_WIDTH)
        {
            currentQuality = Quality.Low;
        }
        else if (Screen.width < 1000)
        {
            currentQuality = Quality.Medium;
        }
        else
        {
            currentQuality = Quality.High;
        }

        Debug.Log("[Set Quality] " + currentQuality.ToString());
    }
}
