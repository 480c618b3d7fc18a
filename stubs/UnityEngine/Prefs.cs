// Stand-in for the Unity engine (UnityEngine), Unity 4 API as this project's scripts call it:
// PlayerPrefs, a real store of int / float / string kept in a text file, so a later run sees an earlier run's saves.
// File: env UNITY_PLAYERPREFS, default ~/.battlecar/playerprefs.txt; read at first use, written on every change.
// One line a key: <i|f|s> TAB <key> TAB <value>, with \\, \t, \n, \r escaped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public sealed class PlayerPrefs
	{
		static Dictionary<string, object> store;
		static string path;
		static readonly object sync = new object();

		internal static string FilePath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
				if (string.IsNullOrEmpty(p))
					p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".battlecar", "playerprefs.txt");
				return p;
			}
		}

		/// <summary>Drops what is in memory; the next use reads the file again (its path taken again from UNITY_PLAYERPREFS).</summary>
		public static void ReloadFromFile() { lock (sync) { store = null; path = null; } }

		static Dictionary<string, object> Store
		{
			get
			{
				if (store != null) return store;
				path = FilePath;
				store = new Dictionary<string, object>();
				if (File.Exists(path))
				{
					foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
					{
						string[] p = line.Split('\t');
						if (p.Length != 3) continue;
						string key = Unescape(p[1]), val = Unescape(p[2]);
						switch (p[0])
						{
							case "i": int i; if (int.TryParse(val, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) store[key] = i; break;
							case "f": float f; if (float.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) store[key] = f; break;
							case "s": store[key] = val; break;
						}
					}
				}
				return store;
			}
		}

		static void Write()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in store)
			{
				object v = kv.Value;
				string type = v is int ? "i" : v is float ? "f" : "s";
				string val = v is float ? ((float)v).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture);
				sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(val)).Append('\n');
			}
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			string tmp = path + ".tmp";
			File.WriteAllText(tmp, sb.ToString(), new UTF8Encoding(false));
			File.Move(tmp, path, true);
		}
		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}
		static string Unescape(string s)
		{
			if (s.IndexOf('\\') < 0) return s;
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else sb.Append(c);
			}
			return sb.ToString();
		}

		static void Set(string key, object value)
		{
			if (key == null) throw new ArgumentNullException("key");
			lock (sync) { Store[key] = value; Write(); }
		}
		static object Get(string key)
		{
			if (key == null) return null;
			lock (sync) { object v; return Store.TryGetValue(key, out v) ? v : null; }
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		// A key holding another type gives the default, as in Unity.
		public static int GetInt(string key, int defaultValue) { object v = Get(key); return v is int ? (int)v : defaultValue; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static float GetFloat(string key, float defaultValue) { object v = Get(key); return v is float ? (float)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static string GetString(string key, string defaultValue) { object v = Get(key); return v is string ? (string)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static bool HasKey(string key) { return Get(key) != null; }
		public static void DeleteKey(string key)
		{
			lock (sync) { if (key != null && Store.Remove(key)) Write(); }
		}
		public static void DeleteAll() { lock (sync) { Store.Clear(); Write(); } }
		public static void Save() { lock (sync) { if (Store != null) Write(); } }
	}
}
