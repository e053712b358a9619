// Stand-in of the Unity engine (UnityEngine) for running the game's scripts outside Unity: the world, frames, scenes, prefabs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's handle on the stand-in (reset, scenes, prefabs, frames, log sink), and the life cycle behind it.</summary>
	public static class EngineHost
	{
		/// <summary>
		/// Every frame advances time by this fixed step, scaled by Time.timeScale. In Unity,
		/// deltaTime is the measured length of the last frame.
		/// </summary>
		internal const double StepLength = 1.0 / 30;
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		internal static readonly List<Transform> roots = new List<Transform>(), assets = new List<Transform>();
		static readonly List<Behaviour> behaviours = new List<Behaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
		static bool building;
		static string pendingLoad;
		internal static int frameCount, loadedLevel = -1;
		internal static string loadedLevelName = "";
		internal static double time, unscaled;

		public static Action<string> Log = Console.WriteLine;
		public static string PlayerPrefsPath { get; set; } = Environment.GetEnvironmentVariable("GAME_PLAYERPREFS") ?? Path.GetFullPath("game.prefs");
		public static string ResourcesRoot { get; set; } = Environment.GetEnvironmentVariable("GAME_RESOURCES") ?? Up("src/Resources");
		public static string ServerRoot { get; set; } = Environment.GetEnvironmentVariable("GAME_SERVER") ?? Up("stubs/server");
		public static bool QuitRequested { get; internal set; }
		public static IEnumerable<GameObject> AllObjects { get { return Hierarchy().ToList(); } }

		static EngineHost() { CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture; }

		static string Up(string rel)
		{
			foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
					if (Directory.Exists(Path.Combine(d.FullName, rel))) return Path.Combine(d.FullName, rel);
			return Path.GetFullPath(rel);
		}

		public static void Reset()
		{
			building = false;
			for (int pass = 0; pass < 3 && roots.Count > 0; pass++)
				foreach (Transform r in roots.ToArray()) DestroyNow(r.go);
			foreach (Transform r in roots.Concat(assets).ToArray()) Mark(r.go);
			roots.Clear(); assets.Clear(); behaviours.Clear(); coroutines.Clear(); doomed.Clear(); scenes.Clear(); prefabs.Clear();
			pendingLoad = null; QuitRequested = false;
			frameCount = 0; time = unscaled = 0; loadedLevel = -1; loadedLevelName = "";
			Time.timeScale = 1f; Time.deltaTime = (float)StepLength;
			Input.Clear(); Social.Clear(); Resources.cache.Clear();
			EventSystems.EventSystem.current = null;
			Random.InitState(Environment.TickCount);
			PlayerPrefs.Load();
		}

		public static void AddScene(string name, Action build) { scenes.Add((name, build)); }
		public static void AddPrefab(string path, Object asset) { prefabs[path] = asset; }
		internal static Object Prefab(string path) { Object o; return prefabs.TryGetValue(path, out o) ? o : null; }
		internal static string SceneName(int index) { return index >= 0 && index < scenes.Count ? scenes[index].name : null; }
		internal static void RequestLoad(string name) { pendingLoad = name; }

		public static GameObject CreatePrefab(string name)
		{
			GameObject g = new GameObject(name, true);
			assets.Add(g.transform);
			return g;
		}

		public static void LoadScene(string name)
		{
			int index = scenes.FindIndex(s => s.name == name);
			if (index < 0) { Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings."); return; }
			foreach (Transform r in roots.ToArray()) if (!r.go.keep) DestroyNow(r.go);
			loadedLevel = index;
			loadedLevelName = name;
			building = true;
			try { scenes[index].build(); }
			catch (Exception e) { Debug.LogException(e); }
			finally { building = false; }
			foreach (Transform r in roots.ToArray()) Wake(r.go);
		}

		public static void Step()
		{
			frameCount++;
			unscaled += StepLength;
			Time.deltaTime = (float)(StepLength * Time.timeScale);
			time += StepLength * Time.timeScale;
			Input.BeginFrame();
			for (int pass = 0; pass < 10 && Monos().Any(b => b.live && !b.started); pass++)
				foreach (MonoBehaviour b in Monos()) if (b.live && !b.started) { b.started = true; Call(b, "Start"); }
			// Only Start, Update and LateUpdate run each frame, so FixedUpdate is never called
			// here as it is in Unity.
			foreach (MonoBehaviour b in Monos()) if (b.live && b.started) Call(b, "Update");
			RunCoroutines(false);
			foreach (Animator a in behaviours.OfType<Animator>().ToList()) if (a.live) a.Tick();
			foreach (MonoBehaviour b in Monos()) if (b.live && b.started) Call(b, "LateUpdate");
			RunCoroutines(true);
			Object[] due = doomed.ToArray();
			doomed.Clear();
			foreach (Object o in due) DestroyNow(o);
			behaviours.RemoveAll(b => b.destroyed);
			string load = pendingLoad;
			pendingLoad = null;
			if (load != null) LoadScene(load);
			Input.EndFrame();
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / StepLength); i > 0 && !QuitRequested; i--) Step();
		}

		static List<MonoBehaviour> Monos() { return behaviours.OfType<MonoBehaviour>().ToList(); }

		internal static IEnumerable<GameObject> Hierarchy() { return roots.ToArray().SelectMany(r => Tree(r.go)); }
		static IEnumerable<GameObject> Tree(GameObject g) { return g.destroyed ? Enumerable.Empty<GameObject>() : new[] { g }.Concat(g.transform.children.ToArray().SelectMany(c => Tree(c.go))); }

		internal static IEnumerable<Object> Find(Type type)
		{
			foreach (GameObject g in Hierarchy().Where(x => x.activeInHierarchy))
			{
				if (type.IsInstanceOfType(g)) yield return g;
				foreach (Component c in g.components.ToArray()) if (type.IsInstanceOfType(c)) yield return c;
			}
		}


		internal static void Call(Behaviour b, string name)
		{
			MethodInfo m = null;
			if (b is MonoBehaviour && !methods.TryGetValue((b.GetType(), name), out m))
			{
				for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType) m = t.GetMethod(name, Any, null, Type.EmptyTypes, null);
				methods[(b.GetType(), name)] = m;
			}
			if (m == null) return;
			try
			{
				IEnumerator e = m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null) as IEnumerator;
				if (e != null) ((MonoBehaviour)b).StartCoroutine(e);
			}
			catch (Exception e) { Debug.LogException(e); }
		}

		internal static void Wake(GameObject g)
		{
			if (building || !g.Running) return;
			foreach (Component c in g.components.ToArray())
				if (c is Behaviour && !c.destroyed && g.Running) WakeOne((Behaviour)c);
			foreach (Transform t in g.transform.children.ToArray()) Wake(t.go);
		}

		static void WakeOne(Behaviour b)
		{
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b._enabled && !b.live && !b.destroyed && b.go.Running) { b.live = true; b.Live(true); Call(b, "OnEnable"); }
		}

		internal static void Sleep(GameObject g)
		{
			foreach (Component c in g.components.ToArray())
			{
				if (c is Behaviour && ((Behaviour)c).live) SleepOne((Behaviour)c);
				if (c is MonoBehaviour) StopCo((MonoBehaviour)c);
			}
			foreach (Transform t in g.transform.children.ToArray()) Sleep(t.go);
		}

		static void SleepOne(Behaviour b) { b.live = false; b.Live(false); Call(b, "OnDisable"); }

		internal static void Toggled(Behaviour b)
		{
			if (!b._enabled && b.live) SleepOne(b);
			else if (b._enabled && b.awoken && !building) WakeOne(b);
		}

		internal static Component Add(GameObject g, Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
				return type == typeof(RectTransform) && !(g.transform is RectTransform) ? ToRect(g) : null;
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (g.GetComponent(r.type) == null) Add(g, r.type);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = g;
			g.components.Add(c);
			if (c is Behaviour)
			{
				behaviours.Add((Behaviour)c);
				if (!building && g.Running) WakeOne((Behaviour)c);
			}
			return c;
		}

		static RectTransform ToRect(GameObject g)
		{
			Transform old = g.transform;
			RectTransform rt = new RectTransform { go = g, _parent = old._parent, children = old.children, lp = old.lp, lr = old.lr, ls = old.ls };
			List<Transform> sib = old.Siblings;
			sib[sib.FindIndex(x => ReferenceEquals(x, old))] = rt;
			foreach (Transform c in rt.children) c._parent = rt;
			g.components[0] = g.transform = rt;
			old.destroyed = true;
			return rt;
		}

		internal static void Reparent(Transform t, Transform p, bool stay)
		{
			if (p == null) p = null;
			if (ReferenceEquals(p, t._parent) || (p != null && p.IsChildOf(t))) return;
			GameObject g = t.go;
			bool was = g.Running;
			Vector3 wp = t.position, ws = t.lossyScale;
			Quaternion wr = t.rotation;
			RemoveRef(t.Siblings, t);
			t._parent = p;
			if (p != null && p.go.asset != g.asset) SetAsset(g, p.go.asset);
			t.Siblings.Add(t);
			if (stay)
			{
				t.position = wp;
				t.rotation = wr;
				t.ls = Transform.Unscale(ws, p == null ? Vector3.one : p.lossyScale);
			}
			if (g.Running && !was) Wake(g); else if (was && !g.Running) Sleep(g);
		}

		static void SetAsset(GameObject g, bool asset)
		{
			g.asset = asset;
			foreach (Transform c in g.transform.children) SetAsset(c.go, asset);
		}

		static void RemoveRef<T>(List<T> list, T item) where T : class
		{
			int i = list.FindIndex(x => ReferenceEquals(x, item));
			if (i >= 0) list.RemoveAt(i);
		}

		internal static void Keep(Object target)
		{
			GameObject g = target is Component ? ((Component)target).go : (GameObject)target;
			if (g.transform._parent != null) Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
			else g.keep = true;
		}

		internal static void QueueDestroy(Object o) { if (o) doomed.Add(o); }

		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			GameObject g = o as GameObject;
			Component c = o as Component;
			if (g != null)
			{
				if (g.Running) Sleep(g);
				Farewell(g);
				RemoveRef(g.transform.Siblings, g.transform);
				Mark(g);
			}
			else
			{
				Behaviour b = c as Behaviour;
				if (b != null && b.live) SleepOne(b);
				if (b != null && b.awoken) Call(b, "OnDestroy");
				if (c is MonoBehaviour) StopCo((MonoBehaviour)c);
				RemoveRef(c.go.components, c);
				c.destroyed = true;
			}
		}

		static void Farewell(GameObject g)
		{
			foreach (Component c in g.components.ToArray()) if (c is Behaviour && ((Behaviour)c).awoken) Call((Behaviour)c, "OnDestroy");
			foreach (Transform t in g.transform.children.ToArray()) Farewell(t.go);
		}

		static void Mark(GameObject g)
		{
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
			foreach (Transform t in g.transform.children) Mark(t.go);
		}


		internal static Coroutine StartCo(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null || Inactive(mb)) return null;
			Coroutine co = new Coroutine { owner = mb, routine = routine };
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static bool Inactive(MonoBehaviour mb)
		{
			if (mb.go.Running) return false;
			Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
			return true;
		}

		internal static Coroutine StartCo(MonoBehaviour mb, string method, object value)
		{
			MethodInfo m = null;
			for (Type t = mb.GetType(); m == null && t != null; t = t.BaseType)
				m = t.GetMethods(Any).FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (value == null ? 0 : 1));
			if (m == null) { Debug.LogError("Coroutine '" + method + "' couldn't be started!"); return null; }
			if (Inactive(mb)) return null;
			try { return StartCo(mb, m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, value == null ? null : new[] { value }, null) as IEnumerator); }
			catch (Exception ex) { Debug.LogException(ex); return null; }
		}

		static void Advance(Coroutine co)
		{
			object cur;
			try
			{
				if (!co.routine.MoveNext()) { Finish(co); return; }
				cur = co.routine.Current;
			}
			catch (Exception e) { Debug.LogException(e); Finish(co); return; }
			if (co.done) return;
			co.frame = frameCount;
			co.eof = cur is WaitForEndOfFrame;
			co.wait = cur is IEnumerator ? StartCo(co.owner, (IEnumerator)cur) : cur;
			if (cur is WaitForSeconds) co.until = time + ((WaitForSeconds)cur).seconds;
		}

		static void Finish(Coroutine co)
		{
			Stop(co);
			foreach (Coroutine p in coroutines.Where(x => x.wait == co && !x.done).ToList()) if (Alive(p)) Advance(p);
		}

		static void Stop(Coroutine co) { co.done = true; coroutines.Remove(co); }
		static bool Alive(Coroutine co) { return !co.owner.destroyed && co.owner.go.Running; }

		internal static void StopCo(MonoBehaviour mb)
		{
			foreach (Coroutine c in coroutines.Where(c => ReferenceEquals(c.owner, mb)).ToList()) Stop(c);
		}

		static void RunCoroutines(bool eof)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (!Alive(co)) Stop(co);
				else if (co.eof == eof && (eof || (co.frame < frameCount && Ready(co)))) Advance(co);
			}
		}

		static bool Ready(Coroutine co)
		{
			if (co.wait is WaitForSeconds) return time + 1e-6 >= co.until;
			if (co.wait is Coroutine) return ((Coroutine)co.wait).done;
			return !(co.wait is WWW) || ((WWW)co.wait).isDone;
		}


		internal static GameObject Clone(Object original, Vector3 pos, Quaternion rot)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = (GameObject)original;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = Shell(src, map);
			foreach (var pair in map.ToList()) if (pair.Key is Component) Fill(pair.Key, pair.Value, map);
			root.name = src.name + "(Clone)";
			Transform rt = root.transform;
			rt.Siblings.Add(rt);
			rt.position = pos;
			rt.rotation = rot;
			foreach (Component c in map.Values.OfType<Component>())
			{
				Behaviour b = c as Behaviour;
				if (b != null) { b.awoken = b.live = b.started = false; behaviours.Add(b); }
				c.Cloned();
			}
			Wake(root);
			return root;
		}

		static GameObject Shell(GameObject src, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(src.name, false) { active = src.active, tag = src.tag };
			if (src.transform is RectTransform) g.components[0] = g.transform = new RectTransform { go = g };
			map[src] = g;
			map[src.transform] = g.transform;
			foreach (Component c in src.components.Skip(1))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (Transform t in src.transform.children) Shell(t.go, map);
			return g;
		}

		internal static Object Copy(Object o, Dictionary<object, object> map)
		{
			Object n = (Object)Activator.CreateInstance(o.GetType(), true);
			Fill(o, n, map);
			n.name = o.name;
			return n;
		}

		static void Fill(object src, object dst, Dictionary<object, object> map)
		{
			FieldInfo[] fs;
			Type type = src.GetType();
			if (!fields.TryGetValue(type, out fs))
			{
				var all = new List<FieldInfo>();
				for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType) all.AddRange(t.GetFields(Any));
				fields[type] = fs = all.ToArray();
			}
			object r;
			// Every instance field of every access level is copied. Unity's Instantiate copies
			// only serialized fields, so here private and NonSerialized state also carries over to
			// clones and to behaviour copies.
			foreach (FieldInfo f in fs) if (Remap(f.GetValue(src), map, out r)) f.SetValue(dst, r);
		}

		static bool Remap(object v, Dictionary<object, object> map, out object r)
		{
			r = v;
			if (v == null || v is string || v.GetType().IsValueType) return true;
			if (v is Object) { if (map != null && map.ContainsKey(v)) r = map[v]; return true; }
			Type t = v.GetType();
			object e;
			// Event fields become new, empty instances, so clones and copies lose all their
			// listeners. Unity keeps the persistent listeners stored with the event.
			if (v is Events.UnityEventBase) r = Activator.CreateInstance(t, true);
			else if (v is Array)
			{
				Array a = (Array)((Array)v).Clone();
				for (int i = 0; i < a.Length && !t.GetElementType().IsValueType; i++) { Remap(a.GetValue(i), map, out e); a.SetValue(e, i); }
				r = a;
			}
			else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)Activator.CreateInstance(t);
				foreach (object x in (IList)v) { Remap(x, map, out e); l.Add(e); }
				r = l;
			}
			else if (t.IsDefined(typeof(SerializableAttribute), false) && !(v is Delegate) && !t.FullName.StartsWith("System."))
			{
				r = Activator.CreateInstance(t, true);
				Fill(v, r, map);
			}
			else return false;
			return true;
		}
	}
}
