/*
 * Holds game-wide static settings and device data. SetBegin loads the audio, speed-smoke,
 * inverted-axis and control-type flags once, from PlayerPrefs and the CurrentQuality tier. That
 * tier is detected on first access from screen size and memory, and detection also sets
 * Shader.globalMaximumLOD. The two screen ratios are fixed by static initializers from the screen
 * size when the class is first used.
 */
using UnityEngine;

public class GlobalInf : MonoBehaviour
{
	public static bool gameover = false;//游戏结束，不再计算一些东西
	public static int CurrentLevel = 0;
	public static int chanllengeid = 8;
	public static int chanllenge_mode = 0;
	public static bool loading_over;

	public static bool menuuifirst = false;
	public static bool gamefirst = false;
	public static bool isInternalInjury = false;
	public static bool ismusic = true;// 音乐是否开启
	public static bool issfx = true;//音效是否开启
	public static bool isinverty = false;//倒置
	public static PLANECTRLTYPE PlaneCtrlType;
	public static bool ishavespeedsmoke = false;//是否使用尾气特效
	public static float screenRatioWidth = Doodle.DConsts.STANDARD_SCREEN_HEIGHT * Screen.width / Screen.height;//屏幕描绘宽度（固定高度为480）
	/// <summary>
	/// Screen pixels per UI unit; Joystick divides touch positions by this value to get UI
	/// coordinates.
	/// </summary>
	public static float ratioReltoUI = Screen.height / Doodle.DConsts.STANDARD_SCREEN_HEIGHT;
	private static bool issetbegin = true;

	public static int width;
	public static int height;
	public static int memory;
	public static int graphicMemory;

	public static Vector3 centerpoint;

	public static int flyrange_AI = 4000;
	public static int flyrange = 8000;

	public static string[] ai_names = { "Bengal", "Patel", "Nicky", "Mike", "McGuire", "Caesar", "Grace", "Hope", "Diana", "Zoe", "Lisa", "Mary", "Nicole", "Odin", "Paula", "Queen", "Rita", "Bonnie", "Terry", "Lol" };
	
	public static string[] fri_names = { "James", "Eva", "Doolittle", "DaoPing", "Edward", "Felix", "Gary", "Hugo", "Carl", "Zac", "Leo", "Mirical", "Notail", "Otto", "Paul", "Qwer", "Rotk", "Sama", "BurNing", "Dotaer" };


	public static string[] tips =
	{
		"There is an aiming point before every enemy. Control your crosshair aim it.",
		"Missiles can't hit the target 100 percent. Find a right nameCount.",
		"Sometimes it's easier to win in the dog fight when you pull away from enemy.",
		"When you feel hard to shoot enemy down, try to upgrade your equipments",
		"Aircraft carrier will produce enemy fights unceasingly, destroy it first.",
		"Slow down when you cross the canyon, it will easier.",
		"Slow down and find a right angle, you can even land on the runway.",
		"You can gain diamonds in challenge mode, don't miss it."
	};

	public static void SetBegin()
	{
		// The body runs only once; the flag is cleared at the end, so later calls keep the first
		// loaded values even if PlayerPrefs changes.
		if (issetbegin)
		{
			// Below Medium, music, sound effects and speed smoke are forced off whatever is saved.
			// Reading CurrentQuality here also runs detection, which fills the graphicMemory value
			// used below.
			if (CurrentQuality < Quality.Medium)
			{
				ismusic = false;
				issfx = false;
				ishavespeedsmoke = false;

			}
			else
			{
				// A missing key defaults to 1, so music and effects start on.
				if (PlayerPrefs.GetInt("ismusic", 1) == 1)
					ismusic = true;
				else ismusic = false;

				if (PlayerPrefs.GetInt("issfx", 1) == 1)
					issfx = true;
				else issfx = false;


				// Speed smoke needs at least 100 MB of graphics memory.
				if (graphicMemory < 100)
					ishavespeedsmoke = false;
				else
					ishavespeedsmoke = true;

			}

			if (PlayerPrefs.GetInt("isinverty", 0) == 0)
				isinverty = false;
			else isinverty = true;

			// Any saved control type other than 0 selects gravity control.
			if (PlayerPrefs.GetInt("controltype", 0) == 0)
				PlaneCtrlType = PLANECTRLTYPE.BUTTON;
			else
				PlaneCtrlType = PLANECTRLTYPE.GRAVITY;
            issetbegin = false;
		}
	}

	/// <summary>
	/// Public, so setting it back to false makes the next CurrentQuality read detect again.
	/// </summary>
	public static bool hasInit = false;

	private static Quality currentQuality = Quality.Low;

	public static Quality CurrentQuality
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
		// The tier comes from screen size first, then memory in megabytes. For example, a 1280x720
		// screen with 2048 MB RAM and 512 MB graphics memory reaches the last branch with a sum of
		// 2560, so High.
		width = Screen.width;
		height = Screen.height;
		memory = SystemInfo.systemMemorySize;
		graphicMemory = SystemInfo.graphicsMemorySize;

		hasInit = true;

		// Screens up to 320x240 can only be Worst or Low, decided by either memory figure being
		// small.
		if (width < 321 && height < 241)
		{
			//low ppi device

			if (memory < 350 || graphicMemory < 140)
			{
				//if ipod , all devices below
				currentQuality = Quality.Worst;
			}
			else
			{
				currentQuality = Quality.Low;
			}
		}
		else if (width <= 481 && height < 321)
		{//中低

			if (graphicMemory < 65)
			{
				currentQuality = Quality.Worst;
			}
			else if ((graphicMemory + memory) <= 512)
			{
				currentQuality = Quality.Low;
			}
			else
			{
				currentQuality = Quality.Medium;
				//medium
			}
		}
		else
		{

			if ((graphicMemory + memory) < 257)
			{
				currentQuality = Quality.Worst;
			}
			else if ((graphicMemory + memory) <= 512)
			{
				currentQuality = Quality.Low;
			}
			else if ((graphicMemory + memory) <= 1500)
			{
				currentQuality = Quality.Medium;

			}
			else
			{
				//high
				currentQuality = Quality.High;
			}

		}

		// Every tier above Worst allows shader LOD up to 301; Worst caps it at 201, so subshaders
		// with a higher LOD are skipped.
		if(currentQuality > Quality.Worst)
			Shader.globalMaximumLOD = 301;
		else
			Shader.globalMaximumLOD = 201;

	}

}
