// Stand-in for the Unity engine's player loop (not Unity's code, and Host is not Unity's API):
// the host side that builds scenes, steps frames, holds input, and sends the scripts' messages
// (Awake, Start, Update, LateUpdate, OnGUI, OnTriggerEnter) in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> s_Objects = new List<GameObject>();
		internal static List<MonoBehaviour> s_AwakeOrder = new List<MonoBehaviour>();
		internal static List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
		internal static int s_Serial;
		static int s_Holding;
		static string s_PendingLevel;
		static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

		/// <summary>The length of one frame in seconds, before Time.timeScale.</summary>
		public static float FrameStep = 1f / 30f;
		/// <summary>Where the stand-ins' prints go (logs, SDK calls, URLs).</summary>
		public static Action<string> Output = Console.WriteLine;
		/// <summary>Every line printed since the last Reset.</summary>
		public static readonly List<string> Printed = new List<string>();

		public static void Print(string line)
		{
			Printed.Add(line);
			Output?.Invoke(line);
		}

		static bool s_CodePages;
		internal static void EnableCodePages()
		{
			if (s_CodePages) return;
			s_CodePages = true;
			System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
		}

		public static void RegisterScene(string name, Action build) { s_Builders[name] = build; }

		/// <summary>A prefab: an object outside the scene, never awoken, for Instantiate.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject g = new GameObject(name);
			g.m_IsPrefab = true;
			return g;
		}

		/// <summary>Forgets every object, scene, input and time: a fresh engine for each test.</summary>
		public static void Reset()
		{
			s_Objects.Clear(); s_AwakeOrder.Clear(); s_Coroutines.Clear(); s_Destroys.Clear(); s_Builders.Clear();
			s_PendingLevel = null; s_Holding = 0; Printed.Clear();
			Time.Reset(); Input.Reset(); GUI.s_Clicked.Clear(); GUI.s_Pending.Clear();
			Application.s_LoadedLevelName = "";
			Time.timeScale = 1f;
		}

		internal static bool InScene(GameObject g)
		{
			return !g.m_Destroyed && !g.transform.root.gameObject.m_IsPrefab;
		}
		internal static IEnumerable<GameObject> SceneObjects() { return s_Objects.Where(InScene).ToArray(); }

		// ---- messages -------------------------------------------------------------------

		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			string key = type.FullName + ":" + name + ":" + args;
			MethodInfo m;
			if (s_Methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(mi => mi.Name == name && (args < 0 ? mi.GetParameters().Length <= 1 : mi.GetParameters().Length == args));
			return s_Methods[key] = m;
		}

		// Calls a script's message; an exception is logged and ends that call alone.
		internal static bool Invoke(MonoBehaviour b, string name, object arg, bool anyArgs)
		{
			MethodInfo m = FindMethod(b.GetType(), name, anyArgs ? -1 : (arg == null ? 0 : 1));
			if (m == null) return false;
			try
			{
				object r = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg ?? DefaultOf(m.GetParameters()[0]) });
				if (r is IEnumerator && (name == "Start" || anyArgs)) StartCoroutine(b, (IEnumerator)r);
			}
			catch (TargetInvocationException e) { LogException(e.InnerException); }
			return true;
		}

		static object DefaultOf(ParameterInfo p)
		{
			if (p.HasDefaultValue) return p.DefaultValue;
			return p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null;
		}

		internal static void LogException(Exception e)
		{
			string at = (e.StackTrace ?? "").Split('\n').FirstOrDefault(l => l.Trim().Length > 0) ?? "";
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n  " + at.Trim());
		}

		static bool Alive(MonoBehaviour b) { return !b.m_Destroyed && b.gameObject != null && InScene(b.gameObject); }

		// Awake for every script below g that is active and not yet awoken, in creation order.
		internal static void AwakeTree(GameObject g)
		{
			if (s_Holding > 0 || !InScene(g) || !g.activeInHierarchy) return;
			foreach (MonoBehaviour b in g.GetComponentsInChildren<MonoBehaviour>(false).OrderBy(c => c.m_Serial))
				AwakeOne(b);
		}

		static void AwakeOne(MonoBehaviour b)
		{
			if (b.m_Awoken || !Alive(b) || !b.gameObject.activeInHierarchy) return;
			b.m_Awoken = true;
			s_AwakeOrder.Add(b);
			// Only Awake is sent at this point; unlike Unity, this host never sends OnEnable,
			// OnDisable or OnDestroy to scripts.
			Invoke(b, "Awake", null, false);
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in s_AwakeOrder.ToArray())
				if (b.m_Started && b.enabled && Alive(b) && b.gameObject.activeInHierarchy)
					Invoke(b, message, null, false);
		}

		// ---- coroutines -----------------------------------------------------------------

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { m_Owner = owner, m_Root = routine };
			c.m_Stack.Push(routine);
			s_Coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			c.m_LastFrame = Time.frameCount;
			while (true)
			{
				if (c.m_Wait is WaitForSeconds && Time.time < c.m_Until) return;
				if (c.m_Wait is WWW) ((WWW)c.m_Wait).WaitDone();
				if (c.m_Wait is Coroutine && !((Coroutine)c.m_Wait).m_Done) return;
				c.m_Wait = null;
				IEnumerator top = c.m_Stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { LogException(e); Finish(c); return; }
				if (!moved)
				{
					c.m_Stack.Pop();
					if (c.m_Stack.Count == 0) { Finish(c); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { c.m_Stack.Push((IEnumerator)y); continue; }
				if (y is WaitForSeconds) c.m_Until = Time.time + ((WaitForSeconds)y).m_Seconds;
				if (y is WaitForSeconds || y is WWW || y is Coroutine) c.m_Wait = y;
				return;
			}
		}

		static void Finish(Coroutine c) { c.m_Done = true; s_Coroutines.Remove(c); }

		static void StepCoroutines()
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Done || c.m_LastFrame == Time.frameCount || !s_Coroutines.Contains(c)) continue;
				if (!Alive(c.m_Owner) || !c.m_Owner.gameObject.activeInHierarchy) { Finish(c); continue; }
				Advance(c);
			}
		}

		// ---- objects --------------------------------------------------------------------

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			s_Holding++;
			GameObject dst;
			try
			{
				dst = CloneTree(src, map);
				dst.name = src.name + "(Clone)";
				dst.transform.m_LocalPosition = position ?? src.transform.position;
				dst.transform.m_LocalRotation = rotation ?? src.transform.rotation;
				foreach (KeyValuePair<Object, Object> pair in map.ToArray())
					if (pair.Key is Component && !(pair.Key is Transform))
						Serializer.CopyFields(pair.Key, pair.Value, map);
			}
			finally { s_Holding--; }
			AwakeTree(dst);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject dst = new GameObject(src.name);
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.m_ActiveSelf = src.m_ActiveSelf;
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.transform.m_LocalPosition = src.transform.m_LocalPosition;
			dst.transform.m_LocalRotation = src.transform.m_LocalRotation;
			dst.transform.m_LocalScale = src.transform.m_LocalScale;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				dst.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.m_Children)
			{
				GameObject d = CloneTree(child.gameObject, map);
				d.transform.m_Parent = dst.transform;
				dst.transform.m_Children.Add(d.transform);
			}
			return dst;
		}

		internal static void Destroy(Object obj, float t)
		{
			if (Object.IsNull(obj)) return;
			s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj)) return;
			GameObject g = obj as GameObject;
			if (g == null)
			{
				Component c = (Component)obj;
				c.m_Destroyed = true;
				c.gameObject.m_Components.Remove(c);
				return;
			}
			foreach (Transform child in g.transform.m_Children.ToArray()) DestroyNow(child.gameObject);
			if (g.transform.m_Parent != null) g.transform.m_Parent.m_Children.Remove(g.transform);
			foreach (Component c in g.m_Components) c.m_Destroyed = true;
			g.m_Destroyed = true;
			s_Objects.Remove(g);
		}

		internal static void KeepOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? ((Component)target).gameObject;
			// A child passed here keeps its whole root in this stub, whereas Unity keeps only root
			// objects and warns when given a child.
			g.transform.root.gameObject.m_DontDestroy = true;
		}

		// ---- scenes and frames ----------------------------------------------------------

		internal static void RequestLevel(string name) { s_PendingLevel = name; }

		/// <summary>Loads a scene now: what DontDestroyOnLoad kept stays, the builder makes the rest.</summary>
		public static void LoadScene(string name)
		{
			s_PendingLevel = null;
			foreach (GameObject g in s_Objects.ToArray())
			{
				if (g.m_Destroyed || g.transform.m_Parent != null) continue;
				if (g.m_IsPrefab) s_Objects.RemoveAll(o => o.transform.root.gameObject == g);
				else if (!g.m_DontDestroy) DestroyNow(g);
			}
			s_Destroys.Clear();
			s_AwakeOrder.RemoveAll(b => b.m_Destroyed);
			Application.s_LoadedLevelName = name;
			Action build;
			s_Holding++;
			try { if (s_Builders.TryGetValue(name, out build)) build(); }
			finally { s_Holding--; }
			foreach (MonoBehaviour b in SceneObjects().SelectMany(g => g.m_Components).OfType<MonoBehaviour>().OrderBy(c => c.m_Serial).ToArray())
				AwakeOne(b);
		}

		/// <summary>One frame: Start, Update, coroutines, LateUpdate, triggers, OnGUI, destroys, level load.</summary>
		public static void Step()
		{
			Time.Advance(FrameStep);
			Input.BeginFrame();
			GUI.BeginFrame();
			foreach (MonoBehaviour b in s_AwakeOrder.ToArray())
			{
				if (b.m_Started || !b.enabled || !Alive(b) || !b.gameObject.activeInHierarchy) continue;
				b.m_Started = true;
				Invoke(b, "Start", null, false);
			}
			// No FixedUpdate is ever sent in this stub; Unity calls it on a fixed timestep before
			// Update.
			Broadcast("Update");
			StepCoroutines();
			Broadcast("LateUpdate");
			// Triggers are checked after LateUpdate in this stub, whereas Unity runs its physics
			// step, and OnTriggerEnter with it, before that frame's Update.
			Physics.CheckTriggers();
			// OnGUI runs once a frame in this stub; Unity calls it once per GUI event, so at least
			// twice a frame, for layout and for repaint.
			Broadcast("OnGUI");
			foreach (KeyValuePair<Object, float> d in s_Destroys.ToArray())
				if (d.Value <= Time.time) { s_Destroys.Remove(d); DestroyNow(d.Key); }
			s_AwakeOrder.RemoveAll(b => b.m_Destroyed);
			if (s_PendingLevel != null) LoadScene(s_PendingLevel);
		}

		public static void Step(int frames) { for (int i = 0; i < frames; i++) Step(); }

		/// <summary>A key goes down for the next frame.</summary>
		public static void PressKey(KeyCode key) { Input.s_PendingKeys.Add(key); }
		/// <summary>A touch, and the pointer, at a screen point for the next frame.</summary>
		public static void Touch(TouchPhase phase, float x, float y) { Input.s_PendingTouch = new Touch { phase = phase, position = new Vector2(x, y) }; }
		/// <summary>Clicks the OnGUI button with that text in the next frame.</summary>
		public static void ClickGui(string text) { GUI.s_Pending.Add(text); }
	}

	// Copies a component's serialized fields into its clone, redirecting references into the clone.
	static class Serializer
	{
		internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			bool engine = src.GetType().Assembly == typeof(Object).Assembly;
			for (Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					object v = f.GetValue(src);
					if (Serializable(f.FieldType, engine)) f.SetValue(dst, Convert(v, map));
				}
		}

		static bool Serializable(Type t, bool engine)
		{
			// Any struct counts as serializable in this stub, whereas Unity copies only its own
			// structs and those marked Serializable.
			if (engine || t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsValueType) return true;
			if (t.IsArray) return Serializable(t.GetElementType(), engine);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0], engine);
			return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t);
		}

		static object Convert(object v, Dictionary<Object, Object> map)
		{
			// A null field stays null in the clone in this stub, whereas Unity's serializer gives
			// a null field of a serializable class a fresh instance.
			if (v == null || v is string || v.GetType().IsValueType) return v;
			Object o = v as Object;
			if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Array a = v as Array;
			if (a != null)
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Convert(a.GetValue(i), map), i);
				return copy;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) list.Add(Convert(e, map));
				return list;
			}
			if (t.IsSerializable && !(v is Delegate) && !(v is IEnumerable))
			{
				object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				CopyFields(v, copy, map);
				return copy;
			}
			return v;
		}
	}
}
