// Stand-in for the Unity engine (UnityEngine), Unity 4 API as this project's scripts call it:
// the engine's frame loop (Host.Step), the script lifecycle (Awake/OnEnable/Start/FixedUpdate/Update/LateUpdate/
// OnDisable/OnDestroy called by reflection), coroutines, Invoke, Destroy at the end of the frame, Time,
// scene loading (Application.LoadLevel records the scene; the host builds it) and Instantiate (tree clone).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Time
	{
		internal static double m_Time, m_Realtime;
		internal static float m_DeltaTime = 0.02f;
		static float m_TimeScale = 1f;
		public static float time { get { return (float)m_Time; } }
		public static float deltaTime { get { return m_DeltaTime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		/// <summary>
		/// Here this clock advances by FrameSeconds on each simulated frame and stands still
		/// between Step calls, unlike Unity, where realtimeSinceStartup follows the wall clock.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)m_Realtime; } }
		public static float timeScale { get { return m_TimeScale; } set { m_TimeScale = value < 0f ? 0f : value; } }
		public static int frameCount { get; internal set; }
		internal static void Reset()
		{
			m_Time = 0; m_Realtime = 0; m_DeltaTime = Host.FrameSeconds; m_TimeScale = 1f;
			fixedDeltaTime = 0.02f; frameCount = 0;
		}
	}

	public static class Host
	{
		/// <summary>Real seconds per frame (Time.deltaTime = FrameSeconds * Time.timeScale).</summary>
		public static float FrameSeconds = 0.02f;
		/// <summary>Last scene name passed to Application.LoadLevel/LoadLevelAsync (null after Reset).</summary>
		public static string RequestedLevel;
		/// <summary>Number of LoadLevel/LoadLevelAsync calls since Reset.</summary>
		public static int LoadCount;
		/// <summary>Suppresses Debug.Log / LogWarning / print output.</summary>
		public static bool Quiet;
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested;
		/// <summary>Exceptions thrown by script messages (Update, Awake, a coroutine...): as Unity does, each is logged to
		/// stderr and the frame goes on; they are kept here.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		/// <summary>Makes Input.GetKey/GetKeyDown/GetKeyUp(k) true during the next frame only.</summary>
		public static void PressKey(KeyCode k) { Input.Press(k); }
		/// <summary>Where the mouse (touch) is, read by Input.mousePosition (zero after Reset).</summary>
		public static Vector3 MousePosition;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
		static string pendingLevel;
		static bool inStep, inEndPhase;
		static double fixedAccumulator;

		class InvokeEntry { public MonoBehaviour owner; public string name; public double due; public float rate; public bool cancelled; }

		// ================= frames =================
		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) StepOne();
		}
		public static void RunFor(float seconds)
		{
			double end = Time.m_Time + seconds - 1e-6;
			int guard = 0;
			while (Time.m_Time < end)
			{
				if (FrameSeconds * Time.timeScale <= 0f) throw new InvalidOperationException("RunFor: game time does not advance (timeScale 0)");
				StepOne();
				if (++guard > 10000000) break;
			}
		}

		static void StepOne()
		{
			if (inStep) throw new InvalidOperationException("Host.Step called from inside a frame");
			inStep = true;
			try
			{
				EndOfFrame();
				Input.BeginFrame();
				// Each frame's deltaTime is the fixed FrameSeconds scaled by timeScale, unlike
				// Unity, which uses the measured duration of the previous frame. The clock
				// therefore advances identically on every run.
				Time.m_DeltaTime = FrameSeconds * Time.timeScale;
				Time.m_Time += Time.m_DeltaTime;
				Time.m_Realtime += FrameSeconds;
				Time.frameCount++;
				Compact();

				foreach (MonoBehaviour mb in behaviours.ToArray())
					if (Effective(mb) && !mb.m_Started) DoStart(mb);

				fixedAccumulator += Time.m_DeltaTime;
				float dt = Time.m_DeltaTime;
				int n = 0;
				while (Time.fixedDeltaTime > 0f && fixedAccumulator >= Time.fixedDeltaTime - 1e-6)
				{
					fixedAccumulator -= Time.fixedDeltaTime;
					// After ten FixedUpdate steps in one frame, the remaining accumulated time is
					// discarded. Unity instead limits catch-up through Time.maximumDeltaTime,
					// which with the default settings can allow more steps per frame.
					if (++n > 10) { fixedAccumulator = 0; break; }
					Time.m_DeltaTime = Time.fixedDeltaTime;
					RunMessage("FixedUpdate");
				}
				Time.m_DeltaTime = dt;

				RunMessage("Update");
				RunCoroutines(false);
				RunInvokes();
				RunMessage("LateUpdate");
				inEndPhase = true;
				RunCoroutines(true);
				EndOfFrame();
			}
			finally
			{
				inStep = false; inEndPhase = false;
				Input.EndFrame();
			}
		}

		static void RunMessage(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (!Effective(mb)) continue;
				if (!mb.m_Started) { DoStart(mb); if (!Effective(mb)) continue; }
				Call(mb, message);
			}
		}
		static bool Effective(MonoBehaviour mb)
		{
			return mb.IsAlive && mb.m_Awoken && mb.m_Enabled && mb.m_GameObject.activeInHierarchy;
		}
		static void DoStart(MonoBehaviour mb)
		{
			mb.m_Started = true;
			IEnumerator e = Call(mb, "Start") as IEnumerator;
			if (e != null) StartCoroutine(mb, e);
		}

		/// <summary>Destroys every live object (without calling their scripts), clears coroutines, invokes, pending destroys,
		/// Time, Input, RequestedLevel, LoadCount, Errors and the Resources cache. PlayerPrefs are not touched.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				foreach (Transform t in go.m_Transform.Subtree())
				{
					t.m_GameObject.m_Destroyed = true;
					foreach (Component c in t.m_GameObject.m_Components) c.m_Destroyed = true;
				}
			}
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear();
			pendingLevel = null; fixedAccumulator = 0;
			Time.Reset(); Input.Reset();
			RequestedLevel = null; LoadCount = 0; QuitRequested = false; Errors.Clear();
			MousePosition = Vector3.zero;
			Resources.ClearCache();
			Physics.gravity = new Vector3(0f, -9.81f, 0f);
		}

		// ================= registry and lifecycle =================
		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			if (!mb.m_Registered) { mb.m_Registered = true; behaviours.Add(mb); }
			Refresh(mb);
		}

		// Brings a behaviour's state in line with its object's: Awake on first activation, OnEnable/OnDisable on changes.
		internal static void Refresh(MonoBehaviour mb)
		{
			if (!mb.IsAlive || mb.m_Dying || ReferenceEquals(mb.m_GameObject, null) || mb.m_GameObject.m_IsTemplate || !mb.m_Registered) return;
			GameObject go = mb.m_GameObject;
			if (!mb.m_Awoken && go.activeInHierarchy)
			{
				mb.m_Awoken = true;
				Call(mb, "Awake");
			}
			bool act = mb.IsAlive && go.activeInHierarchy;
			bool want = act && mb.m_Enabled && mb.m_Awoken;
			if (want && !mb.m_OnEnabled) { mb.m_OnEnabled = true; Call(mb, "OnEnable"); }
			else if (!want && mb.m_OnEnabled) { mb.m_OnEnabled = false; Call(mb, "OnDisable"); }
			if (!act) StopAllCoroutines(mb);
		}
		internal static void RefreshTree(GameObject go)
		{
			if (go.m_IsTemplate || go.m_Destroyed) return;
			foreach (Transform t in go.m_Transform.Subtree())
				foreach (Component c in t.m_GameObject.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null) Refresh(mb);
				}
		}

		static void Compact()
		{
			objects.RemoveAll(o => o.m_Destroyed);
			behaviours.RemoveAll(b => !b.IsAlive);
		}

		// ================= messages by reflection =================
		static readonly Dictionary<(Type, string, Type), MethodInfo> methodCache = new Dictionary<(Type, string, Type), MethodInfo>();
		internal static MethodInfo FindMethod(Type type, string name, Type argType)
		{
			var key = (type, name, argType);
			MethodInfo m;
			lock (methodCache)
			{
				if (methodCache.TryGetValue(key, out m)) return m;
				Type[] sig = argType == null ? Type.EmptyTypes : new[] { argType };
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, sig, null);
					if (m != null) break;
				}
				methodCache[key] = m;
				return m;
			}
		}
		internal static object Call(MonoBehaviour mb, string name) { return Call(mb, name, null, null); }
		internal static object Call(MonoBehaviour mb, string name, Type argType, object arg)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, argType);
			if (m == null) return null;
			try { return m.Invoke(mb, argType == null ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Report(e.InnerException ?? e, mb, name); return null; }
		}
		static void Report(Exception e, Object where, string what)
		{
			Errors.Add(e);
			Console.Error.WriteLine("Exception in " + (ReferenceEquals(where, null) ? "?" : where.GetType().Name) + "." + what + ": " + e);
		}

		static IEnumerable<MonoBehaviour> LiveBehaviours()
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.IsAlive && mb.m_Awoken && mb.m_GameObject.activeInHierarchy) yield return mb;
		}
		/// <summary>Calls OnApplicationQuit on every live behaviour.</summary>
		public static void Quit() { foreach (MonoBehaviour mb in LiveBehaviours()) Call(mb, "OnApplicationQuit"); }
		/// <summary>Calls OnApplicationPause(paused) on every live behaviour.</summary>
		public static void Pause(bool paused) { foreach (MonoBehaviour mb in LiveBehaviours()) Call(mb, "OnApplicationPause", typeof(bool), paused); }

		/// <summary>Calls OnTrigger{phase}(Collider) on both objects' scripts, each with the other's collider.</summary>
		public static void Trigger(GameObject a, GameObject b, string phase = "Enter")
		{
			Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
			SendTyped(a, "OnTrigger" + phase, typeof(Collider), cb);
			SendTyped(b, "OnTrigger" + phase, typeof(Collider), ca);
		}
		static void SendTyped(GameObject go, string method, Type t, object arg)
		{
			if (go == null || !go.activeInHierarchy) return;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.IsAlive) Call(mb, method, t, arg);
			}
		}

		// ================= coroutines =================
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
			if (ReferenceEquals(mb.m_GameObject, null) || !mb.m_GameObject.activeInHierarchy || !mb.IsAlive)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.m_Owner = mb;
			co.m_Stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}
		static void Advance(Coroutine co)
		{
			co.m_WaitFor = null; co.m_WaitOp = null; co.m_WaitUntil = -1f; co.m_EndOfFrame = -1;
			while (true)
			{
				if (co.m_Done) return;
				MonoBehaviour o = co.m_Owner;
				if (!o.IsAlive || !o.m_GameObject.activeInHierarchy) { co.m_Done = true; return; }
				IEnumerator top = co.m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { co.m_Done = true; Report(e, o, "coroutine"); return; }
				if (!more)
				{
					co.m_Stack.Pop();
					if (co.m_Stack.Count == 0)
					{
						co.m_Done = true;
						// whoever waits on this coroutine goes on at once
						foreach (Coroutine w in coroutines.ToArray())
							if (w.m_WaitFor == co && !w.m_Done) Advance(w);
						return;
					}
					continue;
				}
				object y = top.Current;
				int next = Time.frameCount + 1;
				if (y is IEnumerator) { co.m_Stack.Push((IEnumerator)y); continue; }
				if (y is Coroutine)
				{
					Coroutine other = (Coroutine)y;
					if (other.m_Done) continue;
					co.m_WaitFor = other; return;
				}
				if (y is WaitForSeconds) { co.m_WaitUntil = (float)(Time.m_Time + ((WaitForSeconds)y).m_Seconds); co.m_NextFrame = next; return; }
				if (y is WaitForEndOfFrame) { co.m_EndOfFrame = (inStep && !inEndPhase) ? Time.frameCount : next; return; }
				if (y is AsyncOperation) { co.m_WaitOp = (AsyncOperation)y; co.m_NextFrame = next; return; }
				co.m_NextFrame = next;   // null or anything else: the next frame
				return;
			}
		}
		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.m_Done) continue;
				MonoBehaviour o = co.m_Owner;
				if (!o.IsAlive || !o.m_GameObject.activeInHierarchy) { co.m_Done = true; continue; }
				bool ready;
				if (endOfFrame) ready = co.m_EndOfFrame >= 0 && Time.frameCount >= co.m_EndOfFrame;
				else if (co.m_EndOfFrame >= 0) ready = false;
				else if (co.m_WaitFor != null) ready = co.m_WaitFor.m_Done;
				else if (co.m_WaitOp != null) ready = co.m_WaitOp.isDone && Time.frameCount >= co.m_NextFrame;
				else ready = Time.frameCount >= co.m_NextFrame && (co.m_WaitUntil < 0f || Time.m_Time + 1e-4 >= co.m_WaitUntil);
				if (ready) Advance(co);
			}
			coroutines.RemoveAll(c => c.m_Done);
		}
		internal static void StopAllCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine co in coroutines) if (co.m_Owner == (object)mb) co.m_Done = true;
		}
		internal static void StopCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			foreach (Coroutine co in coroutines)
				if (co.m_Owner == (object)mb && co.m_Stack.Contains(routine)) co.m_Done = true;
		}

		// ================= Invoke =================
		internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate)
		{
			invokes.Add(new InvokeEntry { owner = mb, name = name, due = Time.m_Time + Math.Max(0f, time), rate = rate });
		}
		internal static void CancelInvoke(MonoBehaviour mb, string name)
		{
			foreach (InvokeEntry e in invokes)
				if (e.owner == (object)mb && (name == null || e.name == name)) e.cancelled = true;
		}
		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				if (e.cancelled) continue;
				if (!e.owner.IsAlive) { e.cancelled = true; continue; }
				if (Time.m_Time + 1e-4 < e.due) continue;
				if (e.rate > 0f) e.due += e.rate; else e.cancelled = true;
				if (FindMethod(e.owner.GetType(), e.name, null) == null)
					Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.name + " couldn't be called.");
				else Call(e.owner, e.name);
			}
			invokes.RemoveAll(e => e.cancelled);
		}

		// ================= Destroy =================
		internal static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			pendingDestroy.Add(new KeyValuePair<Object, double>(obj, Time.m_Time + Math.Max(0f, t)));
		}
		// what Unity does at the end of a frame: the destroys and the level load asked for during it
		// (asked for between frames, by a host or a test: at the start of the next one)
		static void EndOfFrame()
		{
			ProcessDestroys();
			if (pendingLevel != null) { string l = pendingLevel; pendingLevel = null; DoLoadLevel(l); }
		}
		static void ProcessDestroys()
		{
			for (int round = 0; round < 10 && pendingDestroy.Count > 0; round++)
			{
				List<Object> due = new List<Object>();
				for (int i = pendingDestroy.Count - 1; i >= 0; i--)
					if (pendingDestroy[i].Value <= Time.m_Time + 1e-4) { due.Add(pendingDestroy[i].Key); pendingDestroy.RemoveAt(i); }
				if (due.Count == 0) break;
				due.Reverse();
				foreach (Object o in due) DestroyNow(o, true);
			}
		}
		internal static void DestroyNow(Object obj, bool callbacks)
		{
			if (obj == null || obj.m_Dying) return;
			GameObject go = obj as GameObject;
			if (go != null) { DestroyGameObject(go, callbacks); return; }
			Component c = obj as Component;
			if (c != null)
			{
				if (c is Transform) { Debug.LogError("Destroying the Transform component is not allowed; destroy the GameObject instead."); return; }
				if (!ReferenceEquals(c.m_GameObject, null) && c.m_GameObject.m_IsTemplate) return;
				c.m_Dying = true;
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && callbacks)
				{
					if (mb.m_OnEnabled) { mb.m_OnEnabled = false; Call(mb, "OnDisable"); }
					if (mb.m_Awoken) Call(mb, "OnDestroy");
				}
				c.m_Destroyed = true;
				if (!ReferenceEquals(c.m_GameObject, null)) c.m_GameObject.m_Components.Remove(c);
				return;
			}
			obj.m_Destroyed = true;
		}
		static void DestroyGameObject(GameObject go, bool callbacks)
		{
			if (go.m_IsTemplate) { Debug.LogWarning("Destroying assets is not permitted: " + go.name); return; }
			List<Transform> sub = go.m_Transform.Subtree();
			foreach (Transform t in sub) t.m_GameObject.m_Dying = true;
			if (callbacks)
			{
				foreach (Transform t in sub)
					foreach (Component c in t.m_GameObject.m_Components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && mb.m_OnEnabled && !mb.m_Destroyed) { mb.m_OnEnabled = false; Call(mb, "OnDisable"); }
					}
				foreach (Transform t in sub)
					foreach (Component c in t.m_GameObject.m_Components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && mb.m_Awoken && !mb.m_Destroyed) Call(mb, "OnDestroy");
					}
			}
			Transform tr = go.m_Transform;
			if (tr.m_Parent != null) { tr.m_Parent.m_Children.Remove(tr); tr.m_Parent = null; }
			foreach (Transform t in sub)
			{
				t.m_GameObject.m_Destroyed = true;
				foreach (Component c in t.m_GameObject.m_Components) c.m_Destroyed = true;
			}
		}

		// ================= scenes =================
		internal static void LoadLevel(string name)
		{
			// Any name is accepted and recorded without a check, unlike Unity, which logs an error
			// and loads nothing for a scene that is not in the build settings.
			RequestedLevel = name;
			LoadCount++;
			pendingLevel = name;
		}
		static void DoLoadLevel(string name)
		{
			// Only root objects not flagged DontDestroy are torn down, each with
			// OnDisable/OnDestroy. No object of the named scene is created, whereas Unity would
			// load the scene's contents at this point.
			foreach (GameObject go in objects.ToArray())
				if (!go.m_Destroyed && go.m_Transform.m_Parent == null && !go.m_DontDestroy) DestroyNow(go, true);
			Compact();
		}

		internal static GameObject FindGameObject(string name)
		{
			if (name == null) return null;
			Compact();
			if (name.IndexOf('/') >= 0)
			{
				bool rooted = name.StartsWith("/");
				string p = name.Trim('/');
				int slash = p.IndexOf('/');
				string first = slash < 0 ? p : p.Substring(0, slash), rest = slash < 0 ? "" : p.Substring(slash + 1);
				foreach (GameObject go in objects)
				{
					if (go.m_Destroyed || go.name != first || (rooted && go.m_Transform.m_Parent != null)) continue;
					Transform t = rest.Length == 0 ? go.m_Transform : go.m_Transform.Find(rest);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			foreach (GameObject go in objects)
				if (!go.m_Destroyed && go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		// ================= types by name =================
		static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
		internal static Type FindType(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			lock (typeCache)
			{
				Type t;
				if (typeCache.TryGetValue(name, out t)) return t;
				Assembly[] asms = AppDomain.CurrentDomain.GetAssemblies();
				foreach (string full in new[] { name, "UnityEngine." + name })
				{
					foreach (Assembly a in asms)
					{
						try { t = a.GetType(full, false); } catch { t = null; }
						if (t != null) break;
					}
					if (t != null) break;
				}
				typeCache[name] = t;
				return t;
			}
		}

		// ================= Instantiate =================
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp == null)
			{
				Object c = original.RawClone();
				c.name = original.name + "(Clone)";
				return c;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject src = go ?? comp.m_GameObject;
			GameObject root = CloneTree(src, null, map);
			foreach (KeyValuePair<Object, Object> kv in map)
				if (kv.Key is Component && !(kv.Key is Transform)) CopyFields((Component)kv.Key, (Component)kv.Value, map);
			root.name = src.name + "(Clone)";
			Transform rt = root.m_Transform;
			rt.localPosition = position ?? src.m_Transform.position;
			rt.localRotation = rotation ?? src.m_Transform.rotation;
			List<Transform> sub = rt.Subtree();
			foreach (Transform t in sub)
			{
				t.m_GameObject.m_IsTemplate = false;
				Register(t.m_GameObject);
				foreach (Component c in t.m_GameObject.m_Components)
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.m_Registered) { mb.m_Registered = true; behaviours.Add(mb); }
				}
			}
			RefreshTree(root);
			return go != null ? (Object)root : map[comp];
		}
		static GameObject CloneTree(GameObject src, GameObject parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name, true);
			g.tag = src.tag; g.layer = src.layer; g.m_ActiveSelf = src.m_ActiveSelf; g.hideFlags = src.hideFlags;
			map[src] = g;
			map[src.m_Transform] = g.m_Transform;
			g.m_Transform.CopyLocal(src.m_Transform);
			if (parent != null) { g.m_Transform.m_Parent = parent.m_Transform; parent.m_Transform.m_Children.Add(g.m_Transform); }
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.m_GameObject = g;
				g.m_Components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform ch in src.m_Transform.m_Children)
				if (!ch.m_GameObject.m_Destroyed) CloneTree(ch.m_GameObject, g, map);
			return g;
		}
		// Copies a component's fields into its clone: values as they are, arrays and List<> as new copies; references to
		// objects inside the cloned tree are pointed at their counterparts. Delegates and other collections (dictionaries,
		// sets...) are not copied: the clone keeps what its constructor made (Unity does not serialize them either).
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			// Every instance field is copied, private ones without [SerializeField] included,
			// unlike Unity's Instantiate, which copies only serialized fields and leaves the
			// others at their initializer values.
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					Type ft = f.FieldType;
					if (typeof(Delegate).IsAssignableFrom(ft)) continue;
					object v = f.GetValue(src);
					if (v == null) { f.SetValue(dst, null); continue; }
					Type vt = v.GetType();
					if (vt.IsArray)
					{
						Array copy = (Array)((Array)v).Clone();
						if (!vt.GetElementType().IsValueType && copy.Rank == 1)
							for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
						f.SetValue(dst, copy);
					}
					else if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
					{
						IList copy = (IList)Activator.CreateInstance(vt, v);
						if (!vt.GetGenericArguments()[0].IsValueType)
							for (int i = 0; i < copy.Count; i++) copy[i] = Remap(copy[i], map);
						f.SetValue(dst, copy);
					}
					else if (!vt.IsValueType && (v is ICollection || vt.IsGenericType && v is IEnumerable && !(v is string))) continue;
					else f.SetValue(dst, Remap(v, map));
				}
			}
			Behaviour sb = src as Behaviour;
			if (sb != null) ((Behaviour)dst).m_Enabled = sb.m_Enabled;
			dst.hideFlags = src.hideFlags;
		}
		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			Object r;
			if (!ReferenceEquals(o, null) && map.TryGetValue(o, out r)) return r;
			return v;
		}
	}
}
