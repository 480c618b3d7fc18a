// Stand-in for the Unity engine (UnityEngine), Unity 4 API as this project's scripts call it:
// the object model - Object, GameObject, Component, Transform, Behaviour, MonoBehaviour - as a real object tree
// (names, parent/children, local/world transforms, components, active states, clone, destroy).
// The frame loop that drives it is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }

	public class Object
	{
		static int nextId;
		internal int m_InstanceID;
		internal bool m_Destroyed, m_Dying;
		string m_Name = "";

		public Object() { m_InstanceID = System.Threading.Interlocked.Increment(ref nextId); }

		// A component's name is its GameObject's name.
		public string name { get { return GetName(); } set { SetName(value); } }
		internal virtual string GetName() { return m_Name; }
		internal virtual void SetName(string v) { m_Name = v ?? ""; }
		public HideFlags hideFlags { get; set; }
		public int GetInstanceID() { return m_InstanceID; }

		internal virtual bool IsAlive { get { return !m_Destroyed; } }
		static bool Dead(Object o) { return ReferenceEquals(o, null) || !o.IsAlive; }

		public static bool operator ==(Object x, Object y)
		{
			bool xn = Dead(x), yn = Dead(y);
			if (xn || yn) return xn && yn;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object exists) { return !Dead(exists); }
		public override bool Equals(object other)
		{
			if (other == null) return Dead(this);
			Object o = other as Object;
			return !ReferenceEquals(o, null) && this == o;
		}
		public override int GetHashCode() { return m_InstanceID; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		internal Object RawClone()
		{
			Object c = (Object)MemberwiseClone();
			c.m_InstanceID = System.Threading.Interlocked.Increment(ref nextId);
			c.m_Destroyed = false;
			return c;
		}

		// ---- statics ----
		public static Object Instantiate(Object original) { return Host.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Host.Instantiate(original, position, rotation);
		}
		public static void Destroy(Object obj) { Host.Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Host.Destroy(obj, t); }
		public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj, true); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (ReferenceEquals(go, null) && target is Component) go = ((Component)target).gameObject;
			if (Dead(go)) return;
			go.transform.root.gameObject.m_DontDestroy = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_IsTemplate;     // a prefab from Resources: not in the scene, never updated
		internal bool m_DontDestroy;
		string m_Tag = "Untagged";
		int m_Layer;

		public GameObject() : this("New Game Object", false) { }
		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool template)
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			m_IsTemplate = template;
			if (!template) Host.Register(this);
		}

		internal override bool IsAlive { get { return !m_Destroyed; } }
		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_Transform; } }
		/// <summary>
		/// Any string is accepted as a tag here, and null becomes "Untagged"; Unity throws for a
		/// tag that is not defined in its tag manager.
		/// </summary>
		public string tag { get { return m_Tag; } set { m_Tag = value ?? "Untagged"; } }
		/// <summary>
		/// Any int is stored as the layer in this stub; Unity accepts only layers 0 to 31 and logs
		/// an error for other values.
		/// </summary>
		public int layer { get { return m_Layer; } set { m_Layer = value; } }

		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (m_IsTemplate || m_Destroyed) return false;
				return ActiveChain;
			}
		}
		internal bool ActiveChain
		{
			get
			{
				for (Transform t = m_Transform; t != null; t = t.m_Parent)
					if (!t.m_GameObject.m_ActiveSelf) return false;
				return true;
			}
		}
		// Unity 4 `active`: reads whether the object is active in the hierarchy; writing is SetActive.
		public bool active
		{
			get { return m_IsTemplate ? ActiveChain : activeInHierarchy; }
			set { SetActive(value); }
		}
		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			m_ActiveSelf = value;
			Host.RefreshTree(this);
		}
		public void SetActiveRecursively(bool state)
		{
			foreach (Transform t in m_Transform.Subtree()) t.m_GameObject.m_ActiveSelf = state;
			Host.RefreshTree(this);
		}

		// ---- components ----
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className)
		{
			Type t = Host.FindType(className);
			if (t == null || !typeof(Component).IsAssignableFrom(t))
			{
				Debug.LogError("AddComponent: no component class named '" + className + "'");
				return null;
			}
			return AddComponent(t);
		}
		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform)) return m_Transform;
			foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type req in new[] { rc.m_Type0, rc.m_Type1 })
					if (req != null && GetComponent(req) == null && !req.IsAbstract) AddComponent(req);
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			if (!m_IsTemplate) Host.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in m_Components)
			{
				if (c.m_Destroyed) continue;
				for (Type t = c.GetType(); t != null; t = t.BaseType)
					if (t.Name == type) return c;
			}
			return null;
		}
		public T GetComponentInChildren<T>()
		{
			foreach (Transform t in m_Transform.Subtree())
			{
				if (!t.m_GameObject.ActiveChain) continue;
				object c = t.m_GameObject.GetComponent(typeof(T));
				if (c != null) return (T)c;
			}
			return default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			foreach (Transform t in m_Transform.Subtree())
			{
				if (!includeInactive && !t.m_GameObject.ActiveChain) continue;
				foreach (Component c in t.m_GameObject.m_Components)
					if (!c.m_Destroyed && c is T) list.Add((T)(object)c);
			}
			return list.ToArray();
		}
		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in m_Components) if (!c.m_Destroyed && c is T) list.Add((T)(object)c);
			return list.ToArray();
		}

		// Unity 4 typed shortcuts
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public static GameObject Find(string name) { return Host.FindGameObject(name); }

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			// Only a Renderer and a collider are added here; Unity's primitives also carry a
			// MeshFilter holding the primitive's mesh.
			go.AddComponent<Renderer>();
			switch (type)
			{
				case PrimitiveType.Sphere: go.AddComponent<SphereCollider>(); break;
				case PrimitiveType.Capsule: go.AddComponent<CapsuleCollider>(); break;
				case PrimitiveType.Plane:
				case PrimitiveType.Quad:
				// A cylinder gets a MeshCollider in this stub, unlike Unity, which gives its
				// cylinder primitive a CapsuleCollider.
				case PrimitiveType.Cylinder: go.AddComponent<MeshCollider>(); break;
				default: go.AddComponent<BoxCollider>(); break;
			}
			return go;
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		internal override bool IsAlive
		{
			get { return !m_Destroyed && (ReferenceEquals(m_GameObject, null) || !m_GameObject.m_Destroyed); }
		}
		internal override string GetName() { return ReferenceEquals(m_GameObject, null) ? base.GetName() : m_GameObject.name; }
		internal override void SetName(string v) { if (ReferenceEquals(m_GameObject, null)) base.SetName(v); else m_GameObject.name = v; }

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return ReferenceEquals(m_GameObject, null) ? null : m_GameObject.m_Transform; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
		public bool active { get { return m_GameObject.active; } set { m_GameObject.active = value; } }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public Component GetComponent(string type) { return m_GameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }

		public Rigidbody rigidbody { get { return m_GameObject.rigidbody; } }
		public Renderer renderer { get { return m_GameObject.renderer; } }
		public Collider collider { get { return m_GameObject.collider; } }
		public Animation animation { get { return m_GameObject.animation; } }
		public ParticleSystem particleSystem { get { return m_GameObject.particleSystem; } }
		public Camera camera { get { return m_GameObject.camera; } }
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;
		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null) Host.Refresh(mb);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Started, m_OnEnabled, m_Registered;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		public void StopCoroutine(Coroutine routine) { if (routine != null && routine.m_Owner == this) routine.m_Done = true; }
		public void StopCoroutine(IEnumerator routine) { Host.StopCoroutine(this, routine); }
		public void StopAllCoroutines() { Host.StopAllCoroutines(this); }
		public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Host.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Host.CancelInvoke(this, methodName); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		Vector3 m_LocalPosition = Vector3.zero;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;

		internal Transform() { }

		// ---- local ----
		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
		public Vector3 localEulerAngles
		{
			get { return m_LocalRotation.eulerAngles; }
			set { m_LocalRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		// ---- world ----
		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}
		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}
		public Vector3 lossyScale
		{
			get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
		}
		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}
		public Vector3 up
		{
			get { return rotation * Vector3.up; }
			set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
		}
		public Vector3 right
		{
			get { return rotation * Vector3.right; }
			set { rotation = Quaternion.FromToRotation(Vector3.right, value); }
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
			return m_Parent == null ? v : m_Parent.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = m_Parent == null ? p : m_Parent.InverseTransformPoint(p);
			v = Quaternion.Inverse(m_LocalRotation) * (v - m_LocalPosition);
			return new Vector3(Div(v.x, m_LocalScale.x), Div(v.y, m_LocalScale.y), Div(v.z, m_LocalScale.z));
		}
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

		// ---- moving ----
		public void Translate(Vector3 translation) { position = position + TransformDirection(translation); }
		public void Rotate(Vector3 eulerAngles)
		{
			m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
		}
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		// The Unity 4 obsolete forms take the angle in radians: RotateAround about a world axis through the object,
		// RotateAroundLocal about a local axis.
		public void RotateAround(Vector3 axis, float angle)
		{
			rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation;
		}
		public void RotateAroundLocal(Vector3 axis, float angle)
		{
			m_LocalRotation = m_LocalRotation * Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis);
		}
		public void LookAt(Transform target) { if (target != null) LookAt(target.position); }
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, Vector3.up);
		}

		// ---- hierarchy ----
		public Transform parent
		{
			get { return m_Parent; }
			set { SetParentInternal(value, true); }
		}
		internal void SetParentInternal(Transform p, bool keepWorld)
		{
			if (p == this || (p != null && p.IsChildOf(this))) { Debug.LogError("Cannot parent a transform to itself or its child"); return; }
			if (ReferenceEquals(p, m_Parent)) return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (m_Parent != null) m_Parent.m_Children.Remove(this);
			m_Parent = p;
			if (p != null) p.m_Children.Add(this);
			if (keepWorld)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			if (!gameObject.m_IsTemplate) Host.RefreshTree(gameObject);
		}
		public Transform root { get { Transform t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
		public int childCount { get { return m_Children.Count; } }
		public int GetChildCount() { return m_Children.Count; }
		public Transform GetChild(int index) { return m_Children[index]; }
		public bool IsChildOf(Transform parent)
		{
			for (Transform t = this; t != null; t = t.m_Parent) if (t == parent) return true;
			return false;
		}
		public void DetachChildren()
		{
			foreach (Transform c in m_Children.ToArray()) c.parent = null;
		}
		public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }

		// Find/FindChild: a name, or an "a/b" path, each step among the direct children;
		// when a single name is not a direct child, the deeper descendants are searched (breadth first).
		public Transform Find(string name)
		{
			if (name == null) return null;
			if (name.Length == 0) return this;
			string[] parts = name.Split('/');
			Transform cur = this;
			foreach (string part in parts)
			{
				if (part.Length == 0) continue;
				if (part == "..") { cur = cur.m_Parent; if (cur == null) return null; continue; }
				Transform next = null;
				foreach (Transform c in cur.m_Children) if (!c.gameObject.m_Destroyed && c.name == part) { next = c; break; }
				// When a one-part name is not a direct child, this stub searches all descendants
				// breadth first; Unity's Transform.Find looks only among direct children and
				// returns null there.
				if (next == null) { if (parts.Length == 1) return FindDeep(name); return null; }
				cur = next;
			}
			return cur;
		}
		public Transform FindChild(string name) { return Find(name); }
		Transform FindDeep(string name)
		{
			Queue<Transform> q = new Queue<Transform>(m_Children);
			while (q.Count > 0)
			{
				Transform t = q.Dequeue();
				if (t.gameObject.m_Destroyed) continue;
				if (t.name == name) return t;
				foreach (Transform c in t.m_Children) q.Enqueue(c);
			}
			return null;
		}

		// this and all descendants, depth first, parent before children
		internal List<Transform> Subtree()
		{
			List<Transform> list = new List<Transform>();
			AddSubtree(list);
			return list;
		}
		void AddSubtree(List<Transform> list)
		{
			list.Add(this);
			foreach (Transform c in m_Children) c.AddSubtree(list);
		}
		internal void CopyLocal(Transform src)
		{
			m_LocalPosition = src.m_LocalPosition; m_LocalRotation = src.m_LocalRotation; m_LocalScale = src.m_LocalScale;
		}
	}

	// ---- coroutine / yield types ----
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal bool m_Done;
		internal int m_NextFrame;          // resume at this frame (null / unknown yields)
		internal float m_WaitUntil = -1f;  // WaitForSeconds (game time)
		internal int m_EndOfFrame = -1;    // WaitForEndOfFrame: the frame whose end resumes it
		internal Coroutine m_WaitFor;
		internal AsyncOperation m_WaitOp;
		internal Coroutine() { }
	}
	public class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// An operation here is finished from the moment it is made, so isDone is true and progress
		/// is 1 at once; Unity's reports progress below 1 until the load completes.
		/// </summary>
		internal bool m_Done = true;
		public bool isDone { get { return m_Done; } }
		public float progress { get { return m_Done ? 1f : 0f; } }
	}
}
