// Stand-in for the publisher's Android SDK front-end ("TargetSDK" Platform facade), as this project's scripts call it.
// The SDK's services (ads, billing, analytics, rating, notifications) are not rebuilt: those calls do nothing but log.
// Billing answers unpaid; a rewarded video counts as watched only when a test sets NextVideoWatched.
// Server time is this machine's clock; the daily-bonus bookkeeping the SDK keeps is kept in PlayerPrefs ("Platform_*" keys);
// device info comes from environment variables PLATFORM_PHONE_MODEL, PLATFORM_PHONE_MEMORY, PLATFORM_API_LEVEL, PLATFORM_SMALL_PHONE.
using System;
using System.Globalization;
using UnityEngine;

public class Platform : MonoBehaviour
{
	static Platform instance;

	// created on first use, kept across scenes, made again if it was destroyed
	public static Platform Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("Platform");
				instance = go.AddComponent<Platform>();
				DontDestroyOnLoad(go);
			}
			return instance;
		}
	}

	void Awake()
	{
		if (instance == null) instance = this;
	}

	static void Log(string msg)
	{
		Debug.Log("[Platform stand-in] " + msg);
	}

	#region test hooks
	// set by a test: the next WatchVideo completes (then it is cleared)
	public static bool NextVideoWatched = false;
	#endregion

	#region billing
	public static string[] coinSkus = {
		"coin_pack_01", "coin_pack_02", "coin_pack_03", "coin_pack_04", "coin_pack_05",
		"coin_pack_06", "coin_pack_07", "coin_pack_08", "coin_pack_09", "coin_pack_10",
		"coin_pack_11", "coin_pack_12", "sale_pack_01"
	};

	// no payment service: the purchase never completes, nothing is granted
	public static void Billing(string sku)
	{
		Log("Billing(" + sku + "): no payment service, not purchased");
	}
	#endregion

	#region rewarded video
	public void WatchVideo(Action onSuccess, string tag)
	{
		if (NextVideoWatched)
		{
			NextVideoWatched = false;
			Log("WatchVideo(" + tag + "): watched");
			if (onSuccess != null) onSuccess();
		}
		else
		{
			Log("WatchVideo(" + tag + "): no video watched");
		}
	}
	#endregion

	#region full screen exit listener
	OnFullSCreenExitClosedListener fullScreenExitClosedListener;

	public void RegisterFullScreenExitClosedListener(OnFullSCreenExitClosedListener l)
	{
		fullScreenExitClosedListener += l;
	}

	public void UnRegisterFullScreenExitClosedListener(OnFullSCreenExitClosedListener l)
	{
		fullScreenExitClosedListener -= l;
	}
	#endregion

	#region ads, feature view, more games, toasts, rating, notifications: nothing to show
	public static void ShowFeatureView() { Log("ShowFeatureView"); }
	public static void HideFeatureView() { Log("HideFeatureView"); }
	public static void ShowFullScreenSmall() { Log("ShowFullScreenSmall"); }
	public static void HideFullScreenSmall() { Log("HideFullScreenSmall"); }
	public static void ShowFullScreenExitSmall() { Log("ShowFullScreenExitSmall"); }
	public static bool IsFullScreenSmallShowing() { return false; }
	public static bool IsFullScreenSmallReady() { return false; }
	public static bool IsAdsFree() { return false; }
	public static void HideFakeLoading() { Log("HideFakeLoading"); }
	// seconds left of the SDK's fake loading screen: it is over
	public static int GetTimeLeft() { return -1; }
	public static void ShowMoreGames() { Log("ShowMoreGames"); }
	public static void ToastLong(string msg) { Log("Toast: " + msg); }
	public static void Rating() { Log("Rating"); }
	public static void SetNotificationAlarm() { Log("SetNotificationAlarm"); }
	#endregion

	#region analytics
	public static void Flurry_LevelFirstWin(int level) { Log("Flurry_LevelFirstWin " + level); }
	public static void Flurry_LevelTotalPlay(int level) { Log("Flurry_LevelTotalPlay " + level); }
	public static void Flurry_LevelWin(int level) { Log("Flurry_LevelWin " + level); }
	public static void Flurry_Levellose(int level) { Log("Flurry_Levellose " + level); }
	public static void Flurry_NewPlayerAssembleGuide(int step) { Log("Flurry_NewPlayerAssembleGuide " + step); }
	public static void Flurry_NewPlayerGuide(int step) { Log("Flurry_NewPlayerGuide " + step); }
	public static void Flurry_Quick_Game_Inter(int scene) { Log("Flurry_Quick_Game_Inter " + scene); }
	public static void Flurry_Quick_Game_Lose(int scene) { Log("Flurry_Quick_Game_Lose " + scene); }
	public static void Flurry_Quick_Game_Win(int scene) { Log("Flurry_Quick_Game_Win " + scene); }
	public static void Flurry_carComp_inter(PlayerItemData data) { Log("Flurry_carComp_inter"); }
	public static void Flurry_store_chest(int n) { Log("Flurry_store_chest " + n); }
	#endregion

	#region server time
	// this machine's clock, Unix seconds
	public static long GetServerTime()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}
	#endregion

	#region daily bonus
	// Platform_BonusClaims: number of days claimed so far (never reset);
	// Platform_BonusLastDate: date (yyyy-MM-dd, local) of the last claim.
	public const string BonusClaimsKey = "Platform_BonusClaims";
	public const string BonusLastDateKey = "Platform_BonusLastDate";

	static string Today()
	{
		return DateTime.Now.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
	}

	static bool ClaimedToday()
	{
		return PlayerPrefs.GetString(BonusLastDateKey, "") == Today();
	}

	// index (0..6) of the day to claim today, -1 when today's bonus is already claimed
	public static int GetBonusCount()
	{
		if (ClaimedToday()) return -1;
		return PlayerPrefs.GetInt(BonusClaimsKey, 0) % 7;
	}

	// running index of the last day claimed (-1 before any; 7 and more after the first week, callers take % 7)
	public static int GetBonusAlreadyGot()
	{
		return PlayerPrefs.GetInt(BonusClaimsKey, 0) - 1;
	}

	// records today's claim (once a day)
	public static void SetBonusCount()
	{
		if (ClaimedToday()) return;
		PlayerPrefs.SetInt(BonusClaimsKey, PlayerPrefs.GetInt(BonusClaimsKey, 0) + 1);
		PlayerPrefs.SetString(BonusLastDateKey, Today());
		PlayerPrefs.Save();
	}
	#endregion

	#region device info
	static string Env(string name)
	{
		string v = Environment.GetEnvironmentVariable(name);
		return string.IsNullOrEmpty(v) ? null : v.Trim();
	}

	public static string GetPhoneModel()
	{
		return Env("PLATFORM_PHONE_MODEL") ?? "Generic";
	}

	// MB
	public static long GetPhoneMemory()
	{
		long v;
		return long.TryParse(Env("PLATFORM_PHONE_MEMORY"), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 2048;
	}

	public static int GetAPILevel()
	{
		int v;
		return int.TryParse(Env("PLATFORM_API_LEVEL"), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 23;
	}

	public static bool isSmallPhone
	{
		get
		{
			string v = Env("PLATFORM_SMALL_PHONE");
			return v == "1" || string.Equals(v, "true", StringComparison.OrdinalIgnoreCase);
		}
	}
	#endregion
}
