// Stand-in for the Unity engine (UnityEngine), Unity 4 API as this project's scripts call it:
// Debug (standard output), Random (one System.Random), Screen and SystemInfo (from environment settings),
// Input (no device: nothing is down unless Host.PressKey said so), Physics (no simulation: rays hit nothing),
// Application (scene loading through Host, platform = LinuxPlayer so the scripts take their plain non-device path),
// GUI, QualitySettings, Graphics, StaticBatchingUtility, AndroidJavaClass/Object (calls do nothing), attributes, enums.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public sealed class Debug
	{
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
		public static void Log(object message) { if (!Host.Quiet) Console.Out.WriteLine(Text(message)); }
		public static void LogWarning(object message) { if (!Host.Quiet) Console.Out.WriteLine("Warning: " + Text(message)); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + Text(message)); }
		public static void LogException(Exception exception) { Console.Error.WriteLine(exception); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
	}

	public sealed class Random
	{
		static System.Random rng = new System.Random();
		static int m_Seed;
		/// <summary>Setting the seed restarts the sequence (deterministic runs).</summary>
		public static int seed { get { return m_Seed; } set { m_Seed = value; lock (typeof(Random)) rng = new System.Random(value); } }
		// max exclusive; when max <= min gives min
		public static int Range(int min, int max)
		{
			if (max <= min) return min;
			lock (typeof(Random)) return rng.Next(min, max);
		}
		// both ends inclusive
		public static float Range(float min, float max)
		{
			double d;
			lock (typeof(Random)) d = rng.Next(0, 16777217) / 16777216.0;
			return (float)(min + (max - min) * d);
		}
		public static float value { get { return Range(0f, 1f); } }
	}

	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

	public sealed class Screen
	{
		internal static int Env(string name, int def)
		{
			int v;
			string s = Environment.GetEnvironmentVariable(name);
			return s != null && int.TryParse(s.Trim(), out v) ? v : def;
		}
		public static int width { get { return Env("UNITY_SCREEN_WIDTH", 800); } }
		public static int height { get { return Env("UNITY_SCREEN_HEIGHT", 480); } }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
	}

	// Values from env UNITY_SYSTEMMEMORY (MB, default 2048), UNITY_GRAPHICSMEMORY (MB, default 512),
	// UNITY_SUPPORTS_IMAGE_EFFECTS ("0"/"false" → false; default true), UNITY_SUPPORTS_RENDERTEXTURE (same, default true).
	public sealed class SystemInfo
	{
		static bool Flag(string name, bool def)
		{
			string s = Environment.GetEnvironmentVariable(name);
			if (string.IsNullOrEmpty(s)) return def;
			s = s.Trim().ToLowerInvariant();
			return !(s == "0" || s == "false" || s == "no");
		}
		public static int systemMemorySize { get { return Screen.Env("UNITY_SYSTEMMEMORY", 2048); } }
		public static int graphicsMemorySize { get { return Screen.Env("UNITY_GRAPHICSMEMORY", 512); } }
		public static bool supportsImageEffects { get { return Flag("UNITY_SUPPORTS_IMAGE_EFFECTS", true); } }
		public static bool SupportsRenderTextureFormat(RenderTextureFormat format) { return Flag("UNITY_SUPPORTS_RENDERTEXTURE", true); }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Menu = 319,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
	}

	// A key given to Host.PressKey is down, pressed and released during the next frame only.
	public sealed class Input
	{
		static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> current = new HashSet<KeyCode>();
		internal static void Press(KeyCode k) { pending.Add(k); }
		internal static void BeginFrame() { current.Clear(); current.UnionWith(pending); pending.Clear(); }
		internal static void EndFrame() { current.Clear(); }
		internal static void Reset() { pending.Clear(); current.Clear(); }
		public static bool GetKey(KeyCode key) { return current.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return current.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return current.Contains(key); }
		public static Vector3 mousePosition { get { return Host.MousePosition; } }
		public static int touchCount { get { return 0; } }
	}

	// No physics world: rays hit nothing.
	public class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
		public static bool Raycast(Ray ray, float distance) { return false; }
		public static bool Raycast(Ray ray, float distance, int layerMask) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = default(RaycastHit);
			return false;
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
	}

	public sealed class Application
	{
		public static void LoadLevel(string name) { Host.LoadLevel(name); }
		public static AsyncOperation LoadLevelAsync(string levelName) { Host.LoadLevel(levelName); return new AsyncOperation(); }
		// Calls OnApplicationQuit on the live scripts and sets Host.QuitRequested; the program goes on (the host decides).
		public static void Quit() { Host.QuitRequested = true; Host.Quit(); }
		// LinuxPlayer: neither Android nor IPhonePlayer, so FileUtils uses dataPath + "/DownloadFiles/".
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		// A folder "persistent" beside the PlayerPrefs file.
		public static string persistentDataPath
		{
			get
			{
				string dir = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(PlayerPrefs.FilePath)), "persistent");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
	}

	// Immediate-mode GUI: nothing is drawn and no button is ever clicked.
	public class GUI
	{
		public static GUISkin skin { get; set; } = new GUISkin();
		public static bool Button(Rect position, string text) { return false; }
		public static void Label(Rect position, string text) { }
	}

	public sealed class QualitySettings : Object
	{
		public static int antiAliasing { get; set; }
		public static int pixelLightCount { get; set; } = 1;
	}
	public sealed class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
	}
	public sealed class StaticBatchingUtility
	{
		public static void Combine(GameObject staticBatchRoot) { }
	}

	public enum PrimitiveType { Sphere = 0, Capsule = 1, Cylinder = 2, Cube = 3, Plane = 4, Quad = 5 }

	// ---- Android bridge: the publisher's SDK is not here; every call does nothing and returns default (a do-nothing object for AndroidJavaObject) ----
	public delegate void AndroidJavaRunnable();
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		internal AndroidJavaObject() { }
		public void Call(string methodName, params object[] args) { }
		public ReturnType Call<ReturnType>(string methodName, params object[] args) { return Result<ReturnType>(); }
		public void CallStatic(string methodName, params object[] args) { }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return Result<ReturnType>(); }
		public FieldType GetStatic<FieldType>(string fieldName) { return Result<FieldType>(); }
		// a Java object asked for is a stand-in whose calls also do nothing (chained calls such as a toast do not fail)
		static T Result<T>() { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject() : default(T); }
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
	}

	// ---- attributes ----
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
	}
}
