// Stand-in for the Unity engine (not Unity itself): the player loop. The host (example/) calls
// Frame or Run to advance simulated time by a fixed step, and hands scene names to SceneBuilder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float Step = 0.02f;

		// Where the screen lines and the log go.
		public static TextWriter Out = Console.Out;

		// Builds the named scene's objects; called by LoadScene at the end of a frame.
		public static Action<string> SceneBuilder;

		public static string SceneName { get; private set; }

		public static bool QuitRequested { get; internal set; }

		public static int FrameCount { get; private set; }

		// The objects of the loaded scene, shown or hidden.
		public static IEnumerable<GameObject> SceneObjects { get { return objects.Where(o => !o.destroyed && !o.isAsset); } }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Timer> timers = new List<Timer>();
		static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static double now;
		static int building;
		static string pendingScene;

		internal class Timer
		{
			internal MonoBehaviour owner;
			internal string method;
			internal double due;
			internal float repeat;

			internal Timer(MonoBehaviour owner, string method, float delay, float repeat)
			{
				this.owner = owner;
				this.method = method;
				due = now + delay;
				this.repeat = repeat;
			}
		}

		internal static void Print(string line) { Out.WriteLine(line); }

		internal static bool Live(GameObject o) { return !ReferenceEquals(o, null) && !o.destroyed && !o.isAsset && o.activeInHierarchy; }

		static bool Running(Behaviour b) { return b.on && !b.destroyed && Live(b.go); }

		internal static void Show(GameObject o, string what)
		{
			if (building == 0 && !o.isAsset) Print(o.name + " " + what);
		}

		// --- resources and scenes ---

		// Registers an asset under a Resources path; a registered game object leaves the scene.
		public static void Register(string path, Object asset)
		{
			if (asset is GameObject g) MarkAsset(g);
			resources[path] = asset;
		}

		internal static void MarkAsset(GameObject g)
		{
			foreach (GameObject o in Tree(g)) o.isAsset = true;
		}

		internal static Object Resource(string path)
		{
			Object asset;
			return resources.TryGetValue(path, out asset) ? asset : null;
		}

		// Creates objects with their Awake held back until build returns, as a scene load does.
		public static void Build(Action build)
		{
			building++;
			try { build(); }
			finally { building--; }
			if (building == 0) AwakeAll(components.ToList());
		}

		// Destroys these objects and drops every pending coroutine, invoke, destroy and contact.
		static void Unload(IEnumerable<GameObject> gone)
		{
			foreach (GameObject o in gone.ToList()) Kill(o);
			coroutines.Clear();
			timers.Clear();
			doomed.Clear();
			Physics.Forget();
			Prune();
		}

		public static void LoadScene(string name)
		{
			Unload(objects.Where(o => !o.isAsset));
			SceneName = name;
			Print("scene " + name + " loaded");
			Build(() => SceneBuilder?.Invoke(name));
		}

		internal static void RequestScene(string name) { pendingScene = name; }

		// Clears everything, for a fresh start (tests).
		public static void Reset()
		{
			Unload(objects);
			resources.Clear();
			PlayerPrefs.Clear();
			pendingScene = null;
			SceneName = null;
			QuitRequested = false;
			FrameCount = 0;
			now = 0;
			Time.time = 0;
			Time.timeScale = 1f;
		}

		// --- the frame ---

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / Step);
			for (int i = 0; i < frames && !QuitRequested; i++) Frame();
		}

		public static void Frame()
		{
			FrameCount++;
			// Each frame is exactly Step (0.02 s) of unscaled time, so deltaTime is 0.02 at
			// timeScale 1 and 0 at timeScale 0, where Unity measures real frame time.
			Time.deltaTime = Step * Time.timeScale;
			now += Time.deltaTime;
			Time.time = (float)now;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
			{
				if (!b.started && b.awoken && Running(b))
				{
					b.started = true;
					// The result is dropped, so a Start written as an IEnumerator never runs its
					// body, where Unity starts it as a coroutine.
					Call(b, "Start", null);
				}
			}
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
			{
				if (b.started && Running(b)) Call(b, "Update", null);
			}
			foreach (Component c in components.ToList())
			{
				if (!c.destroyed && Live(c.go) && (!(c is Behaviour b) || b.on)) c.Tick(Time.deltaTime);
			}
			foreach (Timer t in timers.ToList())
			{
				if (t.due > now + 1e-6 || !timers.Contains(t) || !Live(t.owner.go)) continue;
				if (t.repeat < 0) timers.Remove(t);
				else t.due += Math.Max(t.repeat, Step);
				Call(t.owner, t.method, null);
			}
			foreach (Coroutine c in coroutines.ToList())
			{
				if (coroutines.Contains(c) && c.resumeFrame <= FrameCount && c.resumeAt <= now + 1e-6) Resume(c);
			}
			// No FixedUpdate or LateUpdate is ever called, and contact messages come after Update,
			// invokes and coroutines, where Unity runs physics in its fixed step before Update.
			Physics.Simulate();
			foreach (KeyValuePair<Object, double> d in doomed.ToList())
			{
				if (d.Value <= now + 1e-6)
				{
					doomed.Remove(d);
					Kill(d.Key);
				}
			}
			Prune();
			PlayerPrefs.Flush();
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				LoadScene(name);
			}
		}

		// --- messages ---

		static MethodInfo Method(Type type, string name)
		{
			MethodInfo m;
			if (methods.TryGetValue((type, name), out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
			{
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1)
					.OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
			}
			methods[(type, name)] = m;
			return m;
		}

		// Calls a message by name, private or public, as Unity does; an exception is logged, not thrown.
		internal static object Call(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { arg ?? (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) };
			try
			{
				return m.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				Print("Exception in " + b.GetType().Name + "." + name + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
				return null;
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			if (routine == null) return c;
			coroutines.Add(c);
			Resume(c);
			return c;
		}

		static void Resume(Coroutine c)
		{
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Print("Exception in " + c.owner.GetType().Name + " coroutine: " + e.GetType().Name + ": " + e.Message);
				more = false;
			}
			if (!more)
			{
				coroutines.Remove(c);
				return;
			}
			// Any yield other than WaitForSeconds, a yielded Coroutine included, waits just one
			// frame here, where Unity waits for a yielded coroutine to finish.
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.resumeAt = wait != null ? now + wait.seconds : now;
			c.resumeFrame = FrameCount + 1;
		}

		// --- life cycle ---

		internal static void Added(Component c)
		{
			components.Add(c);
			if (building == 0) AwakeAll(new List<Component> { c });
		}

		static void AwakeAll(List<Component> list)
		{
			foreach (MonoBehaviour b in list.OfType<MonoBehaviour>())
			{
				if (b.awoken || b.destroyed || !Live(b.go)) continue;
				b.awoken = true;
				Call(b, "Awake", null);
				if (Running(b)) Call(b, "OnEnable", null);
			}
		}

		static IEnumerable<GameObject> Tree(GameObject root)
		{
			yield return root;
			foreach (Transform child in root.tr.children.ToList())
			{
				foreach (GameObject o in Tree(child.go)) yield return o;
			}
		}

		// Runs a change to activity (SetActive, a new parent) and the messages that follow it.
		internal static void ChangeActivity(GameObject root, Action change)
		{
			List<GameObject> tree = Tree(root).ToList();
			List<bool> before = tree.Select(Live).ToList();
			change();
			if (building > 0) return;
			for (int i = 0; i < tree.Count; i++)
			{
				bool after = Live(tree[i]);
				if (after == before[i]) continue;
				foreach (MonoBehaviour b in tree[i].components.OfType<MonoBehaviour>().ToList())
				{
					if (after)
					{
						if (!b.awoken) AwakeAll(new List<Component> { b });
						else if (b.on) Call(b, "OnEnable", null);
					}
					else
					{
						coroutines.RemoveAll(c => c.owner == b);
						if (b.on && b.awoken) Call(b, "OnDisable", null);
					}
				}
			}
		}

		internal static void EnabledChanged(Behaviour b, bool wasRunning)
		{
			MonoBehaviour m = b as MonoBehaviour;
			if (m == null || building > 0 || !m.awoken) return;
			if (!wasRunning && Running(b)) Call(m, "OnEnable", null);
			else if (wasRunning && !Running(b)) Call(m, "OnDisable", null);
		}

		// --- finding and destroying ---

		internal static IEnumerable<Component> Find(Type type)
		{
			return components.Where(c => !c.destroyed && type.IsInstanceOfType(c) && Live(c.go));
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			if (!ReferenceEquals(obj, null)) doomed.Add(new KeyValuePair<Object, double>(obj, now + delay));
		}

		/// <summary>
		/// No OnDisable or OnDestroy message is sent here, unlike Unity's Destroy.
		/// </summary>
		static void Kill(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject g)
			{
				Transform parent = g.tr.parentTransform;
				if (parent != null) parent.children.Remove(g.tr);
				foreach (GameObject o in Tree(g).ToList())
				{
					o.destroyed = true;
					foreach (Component c in o.components) c.destroyed = true;
				}
			}
			else
			{
				obj.destroyed = true;
			}
			coroutines.RemoveAll(c => c.owner.destroyed);
			timers.RemoveAll(t => t.owner.destroyed);
		}

		static void Prune()
		{
			objects.RemoveAll(o => o.destroyed);
			components.RemoveAll(c => c.destroyed);
			foreach (GameObject o in objects) o.components.RemoveAll(c => c.destroyed);
		}

		// --- Instantiate ---

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.go;
			// Any other Object comes back as itself, uncopied, where Unity's Instantiate makes a
			// copy.
			if (source == null) return original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> made = new List<Component>();
			building++;
			GameObject copy = CloneTree(source, map, made);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			}
			if (position.HasValue) copy.tr.position = position.Value;
			if (rotation.HasValue) copy.tr.rotation = rotation.Value;
			building--;
			if (building == 0) AwakeAll(made);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<Component> made)
		{
			GameObject copy = source.tr is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.active = source.active;
			map[source] = copy;
			map[source.tr] = copy.tr;
			copy.tr.localPosition = source.tr.localPosition;
			copy.tr.localRotation = source.tr.localRotation;
			copy.tr.localScale = source.tr.localScale;
			if (source.tr is RectTransform r) ((RectTransform)copy.tr).sizeDelta = r.sizeDelta;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = copy;
				copy.components.Add(n);
				components.Add(n);
				made.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.tr.children)
			{
				GameObject childCopy = CloneTree(child.go, map, made);
				childCopy.tr.parentTransform = copy.tr;
				copy.tr.children.Add(childCopy.tr);
			}
			return copy;
		}

		// Copies what Unity would serialize: the engine's own fields, and a script's public or
		// [SerializeField] ones; references inside the original point at the clone's counterparts.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b) ((Behaviour)to).on = b.on;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool engineType = t.Assembly == typeof(Engine).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null))
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			if (value is Array a)
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			// Other values are passed on as they are, so a [Serializable] class instance or a
			// dictionary ends up shared with the original, where Unity gives the clone its own.
			return value;
		}
	}
}
