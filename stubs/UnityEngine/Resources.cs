// Stand-in for the Unity engine (UnityEngine), Unity 4 API as this project's scripts call it:
// Resources.Load from the files shipped beside the program (<AppContext.BaseDirectory>/Resources):
//  - a TextAsset from <path>.txt;
//  - a prefab from <path>.prefab.txt, one line an object: "<path in the tree>: <Component> <Component> ...",
//    first line the root; components are classes looked up by name (global namespace first, then UnityEngine);
//    a path starting with '!' makes that object inactive (activeSelf false); blank lines and '#' lines are skipped.
//    null public fields of its scripts are bound by name (see BindReferences), as Unity keeps a prefab's references;
//    The prefab is an inactive template outside the scene (no Awake); Object.Instantiate clones it into the scene;
//  - a blank material for an untyped load where the blank placeholder <path>.mat is shipped;
//  - anything else (art, prefabs not shipped): a blank placeholder of the asked type named after the path's last part;
//    a missing text asset gives null.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal string m_Text = "";
		public string text { get { return m_Text; } }
		public override string ToString() { return m_Text; }
	}

	public sealed class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		internal static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }
		internal static void ClearCache() { lock (cache) cache.Clear(); }

		public static Object Load(string path) { return Load(path, null); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null) return null;
			path = path.Replace('\\', '/').Trim('/');
			Type t = systemTypeInstance;
			if (t == typeof(Object)) t = null;
			string key = path + "|" + (t == null ? "" : t.FullName);
			lock (cache)
			{
				Object o;
				if (cache.TryGetValue(key, out o) && o != null) return o;
				o = LoadUncached(path, t);
				if (o != null) cache[key] = o;
				return o;
			}
		}

		static Object LoadUncached(string path, Type t)
		{
			string file = Path.Combine(Root, path);
			string leaf = path.Substring(path.LastIndexOf('/') + 1);
			if (t == null && File.Exists(file + ".mat")) t = typeof(Material);
			if (t == null || t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
			{
				if (File.Exists(file + ".prefab.txt"))
				{
					GameObject g = BuildPrefab(file + ".prefab.txt", leaf);
					return t != null && typeof(Component).IsAssignableFrom(t) ? (Object)g.GetComponent(t) : g;
				}
				if (t == null && File.Exists(file + ".txt")) return MakeText(file + ".txt", leaf);
				GameObject ph = new GameObject(leaf, true);
				if (t != null && typeof(Component).IsAssignableFrom(t)) return t.IsAbstract ? null : ph.AddComponent(t);
				return ph;
			}
			if (t == typeof(TextAsset)) return File.Exists(file + ".txt") ? MakeText(file + ".txt", leaf) : null;
			if (t.IsAbstract || !typeof(Object).IsAssignableFrom(t)) return null;
			Object blank;
			try { blank = (Object)Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return null; }
			blank.name = leaf;
			return blank;
		}

		static TextAsset MakeText(string file, string name)
		{
			TextAsset ta = new TextAsset();
			ta.m_Text = File.ReadAllText(file);
			ta.name = name;
			return ta;
		}

		static GameObject BuildPrefab(string file, string leaf)
		{
			GameObject root = null;
			Dictionary<string, GameObject> byPath = new Dictionary<string, GameObject>();
			int lineNo = 0;
			foreach (string raw in File.ReadAllLines(file))
			{
				lineNo++;
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				int colon = line.IndexOf(':');
				string p = (colon < 0 ? line : line.Substring(0, colon)).Trim();
				string comps = colon < 0 ? "" : line.Substring(colon + 1);
				bool inactive = p.StartsWith("!");
				if (inactive) p = p.Substring(1).Trim();
				p = p.Trim('/');
				int slash = p.LastIndexOf('/');
				string name = slash < 0 ? p : p.Substring(slash + 1);
				GameObject go = new GameObject(name, true);
				if (root == null) root = go;
				else
				{
					string parentPath = slash < 0 ? null : p.Substring(0, slash);
					GameObject parent;
					if (parentPath == null || !byPath.TryGetValue(parentPath, out parent)) parent = root;
					go.m_Transform.m_Parent = parent.m_Transform;
					parent.m_Transform.m_Children.Add(go.m_Transform);
				}
				byPath[p] = go;
				if (inactive) go.m_ActiveSelf = false;
				foreach (string cn in comps.Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries))
				{
					if (cn == "Transform" || cn == "GameObject") continue;
					Type ct = Host.FindType(cn);
					if (ct == null || !typeof(Component).IsAssignableFrom(ct) || ct.IsAbstract)
					{
						Debug.LogWarning("Resources: " + file + ":" + lineNo + ": no component class '" + cn + "'");
						continue;
					}
					go.AddComponent(ct);
				}
			}
			if (root == null) return new GameObject(leaf, true);
			BindReferences(root, file.Substring(0, file.Length - leaf.Length - ".prefab.txt".Length));
			return root;
		}

		// The references Unity stores in a prefab: each null public field of a script (GameObject, Transform or a
		// component type) is set to the descendant named like the field (or its component of that type); a GameObject
		// field named "...Prefab" with no such descendant is the prefab of that name in the same folder, where one is shipped.
		static void BindReferences(GameObject root, string folder)
		{
			foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>(true))
			{
				Transform[] below = mb.gameObject.GetComponentsInChildren<Transform>(true);
				foreach (System.Reflection.FieldInfo f in mb.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
				{
					Type t = f.FieldType;
					if (!typeof(Object).IsAssignableFrom(t) || (f.GetValue(mb) as Object) != null) continue;
					Object value = null;
					foreach (Transform d in below)
					{
						if (d == mb.transform || d.name != f.Name) continue;
						value = t == typeof(GameObject) ? d.gameObject : t == typeof(Transform) ? d : (Object)d.GetComponent(t);
						break;
					}
					if (value == null && t == typeof(GameObject) && f.Name.EndsWith("Prefab") && File.Exists(Path.Combine(folder, f.Name + ".prefab.txt")))
						value = BuildPrefab(Path.Combine(folder, f.Name + ".prefab.txt"), f.Name);
					if (value != null) f.SetValue(mb, value);
				}
			}
		}
	}
}
