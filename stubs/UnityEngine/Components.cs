// Stand-in of the engine's plain components and assets (Camera, AudioSource, Animation, Renderer, Material, ParticleEmitter, Collider ...): keep what is set, render and play nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float fov { get { return fieldOfView; } set { fieldOfView = value; } }
		public Rect rect = new Rect(0, 0, 1, 1);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public float nearClipPlane = 0.3f;
		public float near { get { return nearClipPlane; } set { nearClipPlane = value; } }

		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }

		// Plain perspective math: screen point in pixels (origin bottom-left), z = depth in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Quaternion r = transform.rotation;
			Vector3 p = new Quaternion(-r.x, -r.y, -r.z, r.w) * (position - transform.position);
			Rect px = pixelRect;
			float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * p.z, w = h * px.width / px.height;
			return new Vector3(px.x + (p.x / w + 1) * 0.5f * px.width, px.y + (p.y / h + 1) * 0.5f * px.height, p.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Rect px = pixelRect;
			float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), w = h * px.width / px.height;
			Vector3 d = new Vector3(((position.x - px.x) / px.width * 2 - 1) * w, ((position.y - px.y) / px.height * 2 - 1) * h, 1);
			// The ray starts at the camera itself; Unity starts it on the near clip plane,
			// nearClipPlane out along the same direction.
			return new Ray(transform.position, transform.rotation * d);
		}

		// The enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (Camera c in allCameras)
					if (c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}

		// The enabled cameras.
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> list = new List<Camera>();
				foreach (Object o in FindObjectsOfType(typeof(Camera)))
					if (((Camera)o).enabled) list.Add((Camera)o);
				return list.ToArray();
			}
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public void Play() { }
		public void PlayOneShot(AudioClip clip) { }
		public void Stop() { }
	}

	public class AnimationClip : Object
	{
		// A placeholder clip (no art) lasts this long.
		public float length = 1;
	}

	// Nothing is animated: a state's time runs with Time.time and its speed; it stops at its length (clips play once).
	public class AnimationState
	{
		public string name;
		public float length = 1;
		internal bool m_enabled;
		internal float m_time, m_stamp, m_speed = 1;

		public float time { get { return m_time + (m_enabled ? (Time.time - m_stamp) * m_speed : 0); } set { m_time = value; m_stamp = Time.time; } }
		public float speed { get { return m_speed; } set { m_time = time; m_stamp = Time.time; m_speed = value; } }
	}

	public class Animation : Behaviour
	{
		List<AnimationState> m_states = new List<AnimationState>();
		List<AnimationState> m_queue = new List<AnimationState>();

		// A clip the placeholder model lacks is made on first use.
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s = m_states.Find(x => x.name == name);
				if (s == null) m_states.Add(s = new AnimationState { name = name });
				return s;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			this[newName].length = clip.length;
		}

		// Ends the states that ran past their length and starts the queued ones at that moment.
		void Advance()
		{
			foreach (AnimationState s in m_states)
			{
				if (!s.m_enabled || s.m_speed <= 0 || s.time < s.length) continue;
				float end = s.m_stamp + (s.length - s.m_time) / s.m_speed;
				s.m_time = s.length;
				s.m_enabled = false;
				if (m_queue.Count > 0 && !m_states.Exists(x => x.m_enabled))
				{
					AnimationState next = m_queue[0];
					m_queue.RemoveAt(0);
					Start(next, end);
					Advance();
				}
				return;
			}
		}

		static void Start(AnimationState s, float stamp) { s.m_enabled = true; s.m_time = 0; s.m_stamp = stamp; }

		// The default clip: the first one the animation has.
		public bool Play() { return m_states.Count > 0 && Play(m_states[0].name); }
		/// <summary>
		/// Always true, as a missing clip is made on the spot; Unity returns false when it has no
		/// clip of that name.
		/// </summary>
		public bool Play(string animation)
		{
			Stop();
			Start(this[animation], Time.time);
			return true;
		}
		public void CrossFade(string animation) { Play(animation); }
		/// <summary>
		/// Switches at once and ignores fadeLength, where Unity blends the two clips over it.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		// Plays once the others have completed.
		public AnimationState CrossFadeQueued(string animation, float fadeLength)
		{
			AnimationState s = this[animation];
			if (isPlaying) m_queue.Add(s); else Play(animation);
			return s;
		}
		public bool isPlaying { get { Advance(); return m_states.Exists(s => s.m_enabled); } }
		public bool IsPlaying(string name) { Advance(); AnimationState s = this[name]; return s.m_enabled; }
		public void Stop()
		{
			m_queue.Clear();
			foreach (AnimationState s in m_states) { s.m_time = s.time; s.m_enabled = false; }
		}
	}

	public class Material : Object
	{
		Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();
		Dictionary<string, Color> m_colors = new Dictionary<string, Color>();

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		// Missing art: a texture the placeholder material lacks is a blank placeholder named by the property.
		public Texture GetTexture(string propertyName)
		{
			Texture t;
			if (!m_textures.TryGetValue(propertyName, out t)) m_textures[propertyName] = t = new Texture2D { name = propertyName };
			return t;
		}
		public void SetTexture(string propertyName, Texture texture) { m_textures[propertyName] = texture; }
		/// <summary>
		/// Drops the offset, which Unity keeps on the material for the texture of that property.
		/// </summary>
		public void SetTextureOffset(string propertyName, Vector2 offset) { }
		public Color GetColor(string propertyName) { Color c; return m_colors.TryGetValue(propertyName, out c) ? c : Color.white; }
		public void SetColor(string propertyName, Color color) { m_colors[propertyName] = color; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material m_material;
		public Material material { get { if (m_material == null) m_material = new Material(); return m_material; } set { m_material = value; } }
		/// <summary>
		/// The same object as material; in Unity, reading material gives the renderer its own copy
		/// of the shared one.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { material = value; } }
		/// <summary>
		/// Holds one material: a set keeps only the first and a get returns a one-element array,
		/// where Unity keeps one per submesh.
		/// </summary>
		public Material[] materials { get { return new Material[] { material }; } set { if (value.Length > 0) material = value[0]; } }
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
		public bool enabled = true;
		public float minEmission, maxEmission;
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public class Skybox : Behaviour
	{
		public Material material;
	}

	public class PhysicMaterial : Object
	{
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public PhysicMaterial material;
	}

	public class MeshCollider : Collider
	{
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public bool freezeRotation;
		/// <summary>
		/// Applies nothing, unlike Unity, which pushes the body.
		/// </summary>
		public void AddForce(float x, float y, float z) { }
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	// No physics world: rays hit nothing.
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { hitInfo = new RaycastHit(); return false; }
	}
}
