// Stand-in of Unity's player loop internals: the scene's objects, magic-method calls by reflection, coroutines, Invoke, Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal class PendingInvoke { internal MonoBehaviour owner; internal string methodName; internal float due, repeat; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<PendingInvoke> invokes = new List<PendingInvoke>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static bool loading;
		internal static string pendingLevel;
		static bool first = true;
		static List<MonoBehaviour> awakeQueue = new List<MonoBehaviour>();
		static Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
		static Dictionary<string, Type> typeCache = new Dictionary<string, Type>();

		internal static void LogException(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		// Methods named name on the script's class and its bases (public or not), most derived first, with at most one parameter.
		static MethodInfo[] Methods(Type type, string name)
		{
			var key = (type, name);
			if (methodCache.TryGetValue(key, out MethodInfo[] found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsAbstract && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1
						&& !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
						list.Add(m);
			return methodCache[key] = list.ToArray();
		}

		// A magic method (Awake, Start, Update, OnGUI ...); an IEnumerator result runs as a coroutine.
		internal static void Call(MonoBehaviour mb, string name, params object[] args)
		{
			foreach (MethodInfo m in Methods(mb.GetType(), name))
			{
				if (m.GetParameters().Length != args.Length) continue;
				object r;
				try { r = m.Invoke(mb, args); }
				catch (Exception e) { LogException(e); return; }
				if (r is IEnumerator routine) StartCoroutine(mb, routine);
				return;
			}
		}

		// SendMessage / Invoke: calls the method with or without the value; returns its result.
		internal static object CallMessage(MonoBehaviour mb, string name, object value, out bool found)
		{
			MethodInfo[] ms = Methods(mb.GetType(), name);
			found = ms.Length > 0;
			if (!found) return null;
			MethodInfo pick = null;
			foreach (MethodInfo m in ms)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) { pick = m; break; }
			}
			if (pick == null) pick = Array.Find(ms, m => m.GetParameters().Length == 0);
			if (pick == null)
			{
				Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + ": the function requires a " +
					ms[0].GetParameters()[0].ParameterType.Name + " parameter but was given " + (value == null ? "none" : value.GetType().Name) + ".");
				return null;
			}
			try { return pick.Invoke(mb, pick.GetParameters().Length == 1 ? new object[] { value } : null); }
			catch (Exception e) { LogException(e); return null; }
		}

		internal static Type FindType(string className)
		{
			if (typeCache.TryGetValue(className, out Type found)) return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types)
					if (t != null && t.Name == className && typeof(Component).IsAssignableFrom(t)) return typeCache[className] = t;
			}
			return null;
		}

		// What the engine's serializer gives a script's public fields left unset, in a scene or on AddComponent: "" for strings,
		// empty arrays, instances of the scripts' [Serializable] classes.
		internal static void Serialize(object o, int depth)
		{
			if (o == null || depth > 7)
				return;
			foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				Type t = f.FieldType;
				// List<T> fields stay null here, because generic types are never Custom; Unity's
				// serializer gives them an empty list.
				if (f.IsInitOnly || f.GetValue(o) != null)
					continue;
				if (t == typeof(string))
					f.SetValue(o, "");
				else if (t.IsArray && t.GetArrayRank() == 1 && (Custom(t.GetElementType()) || t.GetElementType() == typeof(string) || t.GetElementType().IsPrimitive || typeof(Object).IsAssignableFrom(t.GetElementType())))
					f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
				else if (Custom(t))
				{
					object v = Activator.CreateInstance(t);
					Serialize(v, depth + 1);
					f.SetValue(o, v);
				}
			}
		}

		static bool Custom(Type t)
		{
			return t.IsClass && t.IsSerializable && !t.IsAbstract && !t.IsGenericType && t.Assembly.GetName().Name == "Assembly-CSharp" && t.GetConstructor(Type.EmptyTypes) != null;
		}

		internal static void Awake(MonoBehaviour mb)
		{
			if (loading) { awakeQueue.Add(mb); return; }
			if (mb.m_awoken || !mb || !mb.gameObject.m_active) return;
			mb.m_awoken = true;
			Call(mb, "Awake");
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!owner.gameObject.m_active)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(co);
			Step(co);
			return co;
		}
		static void Step(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { LogException(e); more = false; }
			if (!more) { Finish(co); return; }
			object y = co.routine.Current;
			if (y is IEnumerator nested) y = StartCoroutine(co.owner, nested);
			co.wait = y;
			co.waitFrame = Time.frameCount;
			if (y is WaitForSeconds w) co.until = Time.time + w.m_Seconds;
		}
		static bool Ready(Coroutine co)
		{
			if (co.wait is Coroutine c) return c.done;
			if (co.wait is WaitForSeconds) return Time.time >= co.until;
			if (co.wait is WWW www) return www.isDone;
			// Any other yielded value resumes on the next frame; in Unity, WaitForEndOfFrame and
			// WaitForFixedUpdate resume at the end of the frame or after FixedUpdate.
			return Time.frameCount > co.waitFrame;
		}
		static void Finish(Coroutine co)
		{
			StopCoroutine(co);
			foreach (Coroutine waiter in coroutines.ToArray())
				if (waiter.wait == co && !waiter.done && waiter.owner) Step(waiter);
		}
		internal static void StopCoroutine(Coroutine co)
		{
			co.done = true;
			coroutines.Remove(co);
		}
		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				// Only a destroyed owner ends its coroutines; Unity also stops them when the
				// owner's object is deactivated.
				if (!co.owner) StopCoroutine(co);
				else if (Ready(co)) Step(co);
			}
		}
		static void RunInvokes()
		{
			foreach (PendingInvoke inv in invokes.ToArray())
			{
				if (!inv.owner) { invokes.Remove(inv); continue; }
				if (Time.time < inv.due) continue;
				if (inv.repeat > 0f) inv.due += inv.repeat; else invokes.Remove(inv);
				CallMessage(inv.owner, inv.methodName, null, out bool found);
			}
		}

		// ---- destroy ----
		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			if (o is GameObject go)
			{
				go.m_destroyed = true;
				foreach (Transform child in go.transform.m_children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.m_components.ToArray()) DestroyComponent(c);
				if (go.transform.parent != null) go.transform.parent.m_children.Remove(go.transform);
				objects.Remove(go);
			}
			else if (o is Transform) Debug.LogError("Can't destroy Transform component of '" + o.name + "'.");
			else if (o is Component comp) { DestroyComponent(comp); comp.gameObject.m_components.Remove(comp); }
			else o.m_destroyed = true;
		}
		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				foreach (Coroutine co in coroutines.ToArray()) if (co.owner == mb) StopCoroutine(co);
				// Only OnDestroy is sent; Unity calls OnDisable before it.
				if (mb.m_awoken) Call(mb, "OnDestroy");
			}
			c.m_destroyed = true;
		}
		static void FlushDestroys()
		{
			Object[] queued = destroyQueue.ToArray();
			destroyQueue.Clear();
			foreach (Object o in queued) DestroyNow(o);
		}

		// ---- instantiate ----
		internal static GameObject CloneTree(GameObject src, Action<Transform> place)
		{
			List<MonoBehaviour> made = new List<MonoBehaviour>();
			GameObject copy = CopyTree(src, null, made);
			copy.name = src.name + "(Clone)";
			place?.Invoke(copy.transform);
			foreach (MonoBehaviour mb in made) Awake(mb);
			return copy;
		}
		static GameObject CopyTree(GameObject src, Transform parent, List<MonoBehaviour> made)
		{
			GameObject copy = new GameObject(src.name) { tag = src.tag };
			copy.m_active = src.m_active;
			Transform t = copy.transform, st = src.transform;
			t.parent = parent;
			t.localPosition = st.localPosition;
			t.m_localRotation = st.m_localRotation;
			t.localScale = st.localScale;
			foreach (Component c in src.m_components)
			{
				if (c is Transform) continue;
				Component cc = (Component)c.CloneObject();
				cc.m_gameObject = copy;
				copy.m_components.Add(cc);
				if (cc is MonoBehaviour mb) { mb.m_awoken = mb.m_started = false; made.Add(mb); }
			}
			foreach (Transform child in st.m_children) CopyTree(child.gameObject, t, made);
			return copy;
		}

		// ---- scene and frame ----
		internal static void LoadScene(string name)
		{
			pendingLevel = null;
			foreach (GameObject go in objects.ToArray())
				if (go && go.transform.parent == null && !go.m_keep) DestroyNow(go);
			Application.s_loadedLevel = EngineHost.sceneNames.IndexOf(name);
			Application.s_loadedLevelName = name;
			loading = true;
			try { EngineHost.sceneBuilder?.Invoke(name); }
			catch (Exception e) { LogException(e); }
			finally { loading = false; }
			MonoBehaviour[] born = awakeQueue.ToArray();
			awakeQueue.Clear();
			foreach (MonoBehaviour mb in born) Awake(mb);
			if (first) first = false;	// Unity sends no OnLevelWasLoaded for the first scene
			else ForEachScript(mb => mb.m_awoken, "OnLevelWasLoaded", Application.s_loadedLevel);
		}

		static void ForEachScript(Predicate<MonoBehaviour> when, string method, params object[] args)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go || !go.m_active) continue;
				foreach (Component c in go.m_components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb && go.m_active && when(mb)) Call(mb, method, args);
				}
			}
		}

		internal static void Frame()
		{
			Time.Tick();
			Input.NextFrame();
			ForEachScript(mb => mb.m_awoken && !mb.m_started && mb.enabled && (mb.m_started = true), "Start");
			while (Time.s_fixedTime + Time.fixedDeltaTime <= Time.time)
			{
				Time.s_fixedTime += Time.fixedDeltaTime;
				ForEachScript(mb => mb.m_started && mb.enabled, "FixedUpdate");
			}
			ForEachScript(mb => mb.m_started && mb.enabled, "Update");
			FlushDestroys();
			RunInvokes();
			RunCoroutines();
			FlushDestroys();
			ForEachScript(mb => mb.m_started && mb.enabled, "LateUpdate");
			FlushDestroys();
			GUI.BeginFrame();
			// OnGUI runs once a frame here; Unity calls it once per GUI event, several times a
			// frame.
			ForEachScript(mb => mb.m_started && mb.enabled, "OnGUI");
			FlushDestroys();
			if (pendingLevel != null) LoadScene(pendingLevel);
		}
	}
}
