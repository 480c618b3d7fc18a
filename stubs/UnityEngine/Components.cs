// Stand-in for the Unity engine (UnityEngine), Unity 4 API as this project's scripts call it:
// engine components and assets as plain holders of what is set (no physics, rendering, animation or sound runs):
// Rigidbody, colliders, Camera (with real screen/world projection), Renderer, Material, Shader, textures,
// Animation, ParticleSystem, Projector, joints, AudioClip/AudioSource, Collision/ContactPoint/RaycastHit.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CollisionDetectionMode { Discrete = 0, Continuous = 1, ContinuousDynamic = 2 }
	public enum RigidbodyInterpolation { None = 0, Interpolate = 1, Extrapolate = 2 }
	public enum PhysicMaterialCombine { Average = 0, Minimum = 2, Multiply = 1, Maximum = 3 }
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum RenderingPath { UsePlayerSettings = -1, VertexLit = 0, Forward = 1, DeferredLighting = 2 }
	public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, RGB565 = 4, ARGB4444 = 5, ARGB1555 = 6, Default = 7 }

	// ---- physics holders ----
	public sealed class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public Vector3 centerOfMass { get; set; }
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public CollisionDetectionMode collisionDetectionMode { get; set; }
		public RigidbodyInterpolation interpolation { get; set; }

		// Forces change the velocities as one physics step would (nothing moves the body: there is no simulation).
		float Step { get { return Time.fixedDeltaTime; } }
		/// <summary>
		/// Velocity changes at once by force × fixedDeltaTime / mass, and a kinematic body is left
		/// alone; Unity applies forces in the next physics step, so velocity read right after the
		/// call differs from Unity.
		/// </summary>
		public void AddForce(Vector3 force) { if (!isKinematic) velocity += force * (Step / Math.Max(mass, 1e-6f)); }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void AddTorque(Vector3 torque) { if (!isKinematic) angularVelocity += torque * (Step / Math.Max(mass, 1e-6f)); }
		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			AddForce(force);
			AddTorque(Vector3.Cross(position - WorldCenterOfMass, force));
		}
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 d = transform.position - explosionPosition;
			float dist = d.magnitude;
			if (explosionRadius > 0f && dist > explosionRadius) return;
			float k = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
			AddForce((dist > 1e-6f ? d / dist : Vector3.up) * explosionForce * k);
		}
		public Vector3 GetPointVelocity(Vector3 worldPoint)
		{
			return velocity + Vector3.Cross(angularVelocity, worldPoint - WorldCenterOfMass);
		}
		Vector3 WorldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }
		/// <summary>
		/// Sets transform.position at once in this stub; Unity moves the body during the next
		/// physics step.
		/// </summary>
		public void MovePosition(Vector3 position) { transform.position = position; }
	}

	public sealed class PhysicMaterial : Object
	{
		public PhysicMaterial() { }
		public float dynamicFriction { get; set; } = 0.6f;
		public float staticFriction { get; set; } = 0.6f;
		public float dynamicFriction2 { get; set; }
		public float staticFriction2 { get; set; }
		public Vector3 frictionDirection2 { get; set; }
		public float bounciness { get; set; }
		public PhysicMaterialCombine frictionCombine { get; set; }
		public PhysicMaterialCombine bounceCombine { get; set; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public PhysicMaterial material { get; set; }
		internal virtual Bounds LocalBounds { get { return new Bounds(Vector3.zero, Vector3.one); } }
		public Bounds bounds
		{
			get
			{
				Bounds b = LocalBounds;
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.TransformPoint(b.center),
					new Vector3(Math.Abs(b.size.x * s.x), Math.Abs(b.size.y * s.y), Math.Abs(b.size.z * s.z)));
			}
		}
		public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }
	}
	public sealed class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override Bounds LocalBounds { get { return new Bounds(center, size); } }
	}
	public sealed class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		internal override Bounds LocalBounds { get { return new Bounds(center, Vector3.one * (2f * radius)); } }
	}
	public sealed class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public int direction { get; set; } = 1;
		internal override Bounds LocalBounds
		{
			get
			{
				Vector3 s = Vector3.one * (2f * radius);
				float h = Math.Max(height, 2f * radius);
				if (direction == 0) s.x = h; else if (direction == 2) s.z = h; else s.y = h;
				return new Bounds(center, s);
			}
		}
	}
	public sealed class MeshCollider : Collider
	{
		public bool convex { get; set; }
	}

	public class Joint : Component { }
	public sealed class FixedJoint : Joint { }

	public struct ContactPoint
	{
		Vector3 m_Point, m_Normal;
		Collider m_This, m_Other;
		internal ContactPoint(Vector3 point, Vector3 normal, Collider thisCollider, Collider otherCollider)
		{
			m_Point = point; m_Normal = normal; m_This = thisCollider; m_Other = otherCollider;
		}
		public Vector3 point { get { return m_Point; } }
		public Vector3 normal { get { return m_Normal; } }
		public Collider thisCollider { get { return m_This; } }
		public Collider otherCollider { get { return m_Other; } }
	}

	public class Collision
	{
		GameObject m_Other;
		Collider m_Collider;
		ContactPoint[] m_Contacts;
		Vector3 m_RelativeVelocity;
		internal Collision(GameObject other, Collider collider, ContactPoint[] contacts, Vector3 relativeVelocity)
		{
			m_Other = other; m_Collider = collider; m_Contacts = contacts ?? new ContactPoint[0]; m_RelativeVelocity = relativeVelocity;
		}
		public Collider collider { get { return m_Collider; } }
		public GameObject gameObject { get { return m_Other; } }
		public Transform transform { get { return m_Other == null ? null : m_Other.transform; } }
		public Rigidbody rigidbody { get { return m_Other == null ? null : m_Other.GetComponent<Rigidbody>(); } }
		public ContactPoint[] contacts { get { return m_Contacts; } }
		public Vector3 relativeVelocity { get { return m_RelativeVelocity; } }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		/// <summary>
		/// Always null in this stub, unlike Unity, where it is the collider that was hit.
		/// </summary>
		public Collider collider { get { return null; } }
	}

	// ---- camera ----
	public sealed class Camera : Behaviour
	{
		static readonly List<Camera> all = new List<Camera>();
		public Camera() { lock (all) all.Add(this); }

		public static Camera main
		{
			get
			{
				lock (all)
				{
					all.RemoveAll(c => !c.IsAlive);
					foreach (Camera c in all)
						if (c.m_Enabled && c.m_GameObject != null && c.m_GameObject.activeInHierarchy && c.m_GameObject.tag == "MainCamera") return c;
				}
				return null;
			}
		}

		float m_Aspect = -1f;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float aspect
		{
			get { if (m_Aspect > 0f) return m_Aspect; Rect r = pixelRect; return r.height > 0f ? r.width / r.height : 1f; }
			set { m_Aspect = value; }
		}
		public Color backgroundColor { get; set; }
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public int cullingMask { get; set; } = -1;
		public float depth { get; set; }
		public RenderingPath renderingPath { get; set; } = RenderingPath.UsePlayerSettings;
		public RenderTexture targetTexture { get; set; }
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public Rect pixelRect
		{
			get
			{
				Rect r = rect;
				float w = Screen.width, h = Screen.height;
				return new Rect(r.x * w, r.y * h, r.width * w, r.height * h);
			}
		}
		internal Shader m_ReplacementShader;
		internal string m_ReplacementTag;
		public void SetReplacementShader(Shader shader, string replacementTag) { m_ReplacementShader = shader; m_ReplacementTag = replacementTag; }

		// Screen point: x, y in pixels (origin bottom left), z = distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Rect pr = pixelRect;
			float hx, hy;
			if (orthographic) { hy = orthographicSize; hx = hy * aspect; }
			else
			{
				float t = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
				float z = Math.Abs(l.z) < 1e-6f ? 1e-6f : l.z;
				hy = t * z; hx = hy * aspect;
			}
			return new Vector3(pr.x + (l.x / hx * 0.5f + 0.5f) * pr.width, pr.y + (l.y / hy * 0.5f + 0.5f) * pr.height, l.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Rect pr = pixelRect;
			float nx = pr.width > 0 ? ((position.x - pr.x) / pr.width - 0.5f) * 2f : 0f;
			float ny = pr.height > 0 ? ((position.y - pr.y) / pr.height - 0.5f) * 2f : 0f;
			float hx, hy;
			if (orthographic) { hy = orthographicSize; hx = hy * aspect; }
			else { hy = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * position.z; hx = hy * aspect; }
			Vector3 l = new Vector3(nx * hx, ny * hy, position.z);
			return transform.position + transform.rotation * l;
		}
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 far = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
			return new Ray(near, far - near);
		}
	}

	// ---- rendering holders ----
	public sealed class Shader : Object
	{
		internal Shader() { }
		public static int globalMaximumLOD { get; set; } = int.MaxValue;
		static readonly Dictionary<string, Color> globalColors = new Dictionary<string, Color>();
		public static void SetGlobalColor(string propertyName, Color color) { lock (globalColors) globalColors[propertyName] = color; }
		public static Color GetGlobalColor(string propertyName)
		{
			lock (globalColors) { Color c; return globalColors.TryGetValue(propertyName, out c) ? c : new Color(0, 0, 0, 0); }
		}
		/// <summary>
		/// Any name gives a new shader carrying that name; Unity returns null when no shader of
		/// that name exists.
		/// </summary>
		public static Shader Find(string name) { Shader s = new Shader(); s.name = name; return s; }
		/// <summary>
		/// Always true here; in Unity it depends on whether the hardware can run the shader.
		/// </summary>
		public bool isSupported { get { return true; } }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}
	public sealed class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
		public int depth { get; set; }
		public RenderTextureFormat format { get; set; }
		public bool useMipMap { get; set; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		internal Material() { shader = Shader.Find("Diffuse"); }
		public Material(string contents) { m_Contents = contents; shader = Shader.Find(ShaderName(contents)); }
		public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
		public Material(Material source)
		{
			shader = source.shader; color = source.color; mainTextureOffset = source.mainTextureOffset;
			m_Contents = source.m_Contents; name = source.name;
			foreach (KeyValuePair<string, Texture> kv in source.textures) textures[kv.Key] = kv.Value;
		}
		internal string m_Contents;
		static string ShaderName(string contents)
		{
			// `Shader "Name" { ... }`
			if (contents == null) return "";
			int q = contents.IndexOf('"');
			int q2 = q < 0 ? -1 : contents.IndexOf('"', q + 1);
			return q2 > q ? contents.Substring(q + 1, q2 - q - 1) : "";
		}
		public Shader shader { get; set; }
		public Color color { get; set; } = new Color(1, 1, 1, 1);
		public Vector2 mainTextureOffset { get; set; }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { Texture t; return textures.TryGetValue(propertyName, out t) ? t : null; }
	}

	public class Renderer : Component
	{
		Material[] m_Materials = { new Material() };
		public bool enabled { get; set; } = true;
		public Material[] materials
		{
			get { return (Material[])m_Materials.Clone(); }
			set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
		}
		public Material material
		{
			get { if (m_Materials.Length == 0) m_Materials = new[] { new Material() }; return m_Materials[0]; }
			set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; }
		}
		/// <summary>
		/// Reads and writes the same slot as material; in Unity, reading material first gives the
		/// renderer its own copy of the shared asset, a copy this stub never makes.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { material = value; } }
		/// <summary>
		/// Centred on the transform's position with its lossyScale as size, not fitted to a mesh as
		/// Unity's renderer bounds are.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}
	public sealed class TrailRenderer : Renderer { }
	public sealed class Font : Object { }

	public sealed class Projector : Behaviour
	{
		public float nearClipPlane { get; set; } = 0.1f;
		public float farClipPlane { get; set; } = 100f;
		public float fieldOfView { get; set; } = 60f;
		public float aspectRatio { get; set; } = 1f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 10f;
		public float orthoGraphicSize { get { return orthographicSize; } set { orthographicSize = value; } }
		public int ignoreLayers { get; set; }
		public Material material { get; set; }
	}

	// ---- animation / particles / sound: play state over game time ----
	public class TrackedReference { }
	public sealed class AnimationState : TrackedReference
	{
		internal AnimationState(string name) { this.name = name; }
		public string name { get; set; }
		public float speed { get; set; } = 1f;
		public float time { get; set; }
		public float length { get; set; } = Animation.DefaultClipLength;
		public bool enabled { get; set; }
		public float weight { get; set; }
	}
	public sealed class AnimationCurve { }

	// No clips exist here: every state lasts `length` (default 1 s) at its speed, then stops playing.
	public sealed class Animation : Behaviour, IEnumerable
	{
		public static float DefaultClipLength = 1f;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState playing;
		double startTime;

		public AnimationState this[string name]
		{
			get
			{
				if (name == null) return null;
				AnimationState s;
				// Any name gets a state made on first use; Unity's indexer gives null for a name
				// with no clip.
				if (!states.TryGetValue(name, out s)) { s = new AnimationState(name); states[name] = s; }
				return s;
			}
		}
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null) return false;
			if (playing != null) playing.enabled = false;
			playing = s; s.enabled = true; s.time = 0f; startTime = Time.m_Time;
			return true;
		}
		public bool Play() { return playing != null ? Play(playing.name) : false; }
		/// <summary>
		/// Switches to the new state at once, without the blend from the old one that Unity's
		/// CrossFade performs.
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }
		public void Stop() { if (playing != null) playing.enabled = false; playing = null; }
		public bool IsPlaying(string name) { return isPlaying && playing.name == name; }
		public bool isPlaying
		{
			get
			{
				if (playing == null) return false;
				float sp = Math.Abs(playing.speed);
				if ((Time.m_Time - startTime) * sp + playing.time < playing.length) return true;
				playing.enabled = false; playing = null;
				return false;
			}
		}
		public IEnumerator GetEnumerator() { return new List<AnimationState>(states.Values).GetEnumerator(); }
	}

	// A non-looping system plays for `duration` seconds (default 1 s); a looping one until Stop.
	public sealed class ParticleSystem : Component
	{
		bool m_Playing;
		double m_Start;
		public bool loop { get; set; } = true;
		public float duration { get; set; } = 1f;
		public bool playOnAwake { get; set; } = true;
		public void Play() { m_Playing = true; m_Start = Time.m_Time; }
		public void Stop() { m_Playing = false; }
		public bool isStopped { get { return !isPlaying; } }
		public bool isPlaying { get { return m_Playing && (loop || Time.m_Time - m_Start < duration); } }
	}
	public sealed class ParticleEmitter : Component { public bool emit { get; set; } }

	public sealed class AudioClip : Object
	{
		public float length { get; internal set; } = 1f;
	}
	// Plays nothing; a clip counts as playing for its length (or until Stop when looping).
	public sealed class AudioSource : Behaviour
	{
		bool m_Playing;
		double m_Start;
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public void Play() { m_Playing = clip != null; m_Start = Time.m_Time; }
		public void Stop() { m_Playing = false; }
		public bool isPlaying { get { return m_Playing && (loop || Time.m_Time - m_Start < (clip == null ? 0f : clip.length)); } }
	}

	public class ScriptableObject : Object { }
	public sealed class GUIStyle
	{
		public int fontSize { get; set; }
	}
	public sealed class GUISkin : ScriptableObject
	{
		public GUIStyle button { get; set; } = new GUIStyle();
		public GUIStyle label { get; set; } = new GUIStyle();
	}
}
