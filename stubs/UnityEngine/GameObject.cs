// Stand-in of UnityEngine.GameObject: components, tag, active state, Find by name/path/tag, AddComponent, SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> m_components = new List<Component>();
		internal bool m_active = true, m_keep;
		Transform m_transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		// A loaded asset (prefab placeholder) is not part of the scene.
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			if (inScene) Engine.objects.Add(this);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get; set; } = "Untagged";

		// Unity 3 semantics: active is per object; inactive objects get no callbacks and their coroutines stop.
		public bool active
		{
			get { return m_active; }
			set
			{
				if (m_active == value) return;
				m_active = value;
				foreach (Component c in m_components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null) continue;
					if (!value) foreach (Coroutine co in Engine.coroutines.ToArray()) { if (co.owner == mb) Engine.StopCoroutine(co); }
					else if (!mb.m_awoken && !Engine.loading) Engine.Awake(mb);
				}
			}
		}
		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in m_transform.m_children.ToArray()) child.gameObject.SetActiveRecursively(state);
		}

		public Camera camera { get { return GetComponent(typeof(Camera)) as Camera; } }
		public AudioSource audio { get { return GetComponent(typeof(AudioSource)) as AudioSource; } }
		public Animation animation { get { return GetComponent(typeof(Animation)) as Animation; } }
		public Renderer renderer { get { return GetComponent(typeof(Renderer)) as Renderer; } }
		public ParticleEmitter particleEmitter { get { return GetComponent(typeof(ParticleEmitter)) as ParticleEmitter; } }
		public Collider collider { get { return GetComponent(typeof(Collider)) as Collider; } }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			foreach (Component c in m_components) if (c.GetType().Name == type) return c;
			return null;
		}
		public Component GetComponentInChildren(Type type)
		{
			Component[] all = GetComponentsInChildren(type);
			return all.Length > 0 ? all[0] : null;
		}
		public Component[] GetComponentsInChildren(Type type)
		{
			List<Component> found = new List<Component>();
			CollectInChildren(type, found);
			Component[] result = (Component[])Array.CreateInstance(type, found.Count);
			found.CopyTo(result);
			return result;
		}
		void CollectInChildren(Type type, List<Component> found)
		{
			if (!m_active) return;
			foreach (Component c in m_components) if (type.IsInstanceOfType(c)) found.Add(c);
			foreach (Transform child in m_transform.m_children) child.gameObject.CollectInChildren(type, found);
		}

		public Component AddComponent(Type componentType)
		{
			Component c;
			try { c = (Component)Activator.CreateInstance(componentType, true); }
			catch (Exception e) { Engine.LogException(e); return null; }
			c.m_gameObject = this;
			m_components.Add(c);
			if (c is MonoBehaviour mb) { Engine.Serialize(mb, 0); Engine.Awake(mb); }
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className)
		{
			Type t = Engine.FindType(className);
			if (t == null) { Debug.LogError("AddComponent: script class '" + className + "' not found"); return null; }
			return AddComponent(t);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (m_active)
			{
				foreach (Component c in m_components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (!mb) continue;
					StartIfRoutine(mb, Engine.CallMessage(mb, methodName, value, out bool found));
					received |= found;
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		static void StartIfRoutine(MonoBehaviour mb, object result)
		{
			if (result is System.Collections.IEnumerator routine) Engine.StartCoroutine(mb, routine);
		}

		public static GameObject Find(string name)
		{
			string[] parts = name.Split('/');
			bool fromRoot = name.StartsWith("/");
			foreach (GameObject go in Engine.objects)
			{
				if (!go.m_active || go.name != parts[parts.Length - 1]) continue;
				Transform t = go.transform;
				int i = parts.Length - 2;
				for (; i >= 0 && parts[i] != ""; i--)
				{
					t = t.parent;
					if (t == null || t.name != parts[i]) break;
				}
				if (i >= 0 && parts[i] != "") continue;
				if (fromRoot && t.parent != null) continue;
				return go;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in Engine.objects) if (go.m_active && go.tag == tag) return go;
			return null;
		}
	}
}
