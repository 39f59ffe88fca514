// Stand-in for Unity's player loop (not Unity's code). Engine keeps the scene's objects and runs
// their lifecycle; EngineHost is the host's side: one call runs one frame with a given step, the
// input feed, the platform, focus changes, prefabs (assets that live outside the scene) and a reset
// between runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static readonly List<string> log = new List<string>();
		public static readonly List<Exception> errors = new List<Exception>();
		public static bool echoLog = true;
		public static bool quitRequested { get; internal set; }

		/// <summary>A new run of the game: no objects, no scene, fresh time, input and prefs read from the folder.</summary>
		public static void Reset(string persistentDataPath)
		{
			// As when the process ends: files the last run left open are closed.
			GC.Collect();
			GC.WaitForPendingFinalizers();
			foreach (GameObject go in Engine.all)
			{
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
			}
			Engine.all.Clear();
			Engine.ClearQueues();
			Time.Reset();
			Input.Reset();
			Shader.Reset();
			SceneManagement.SceneManager.Reset();
			RenderSettings.fog = false;
			RenderSettings.skybox = null;
			AudioListener.volume = 1f;
			TouchScreenKeyboard.last = null;
			log.Clear();
			errors.Clear();
			quitRequested = false;
			Directory.CreateDirectory(persistentDataPath);
			Application.dataFolder = persistentDataPath;
			Application.platform = RuntimePlatform.LinuxPlayer;
			PlayerPrefs.Reload();
		}

		public static void Frame(float step = 1f / 60f) { Engine.Frame(step); }

		/// <summary>Frames of the given step until the seconds have passed or the game quits.</summary>
		public static void Run(float seconds, float step = 1f / 60f)
		{
			for (float t = 0f; t < seconds && !quitRequested; t += step) Engine.Frame(step);
		}

		/// <summary>The touches of the next frame only.</summary>
		public static void SetTouches(params Touch[] touches) { Input.next = touches; }

		/// <summary>The keys held from the next frame on; a key is "down" in the first frame it is held.</summary>
		public static void SetKeys(params KeyCode[] held) { Input.held = new HashSet<KeyCode>(held); }

		public static void SetPlatform(RuntimePlatform platform) { Application.platform = platform; }

		public static void Focus(bool focused) { Engine.Broadcast("OnApplicationFocus", focused); }

		/// <summary>A prefab: an asset outside the scene; its children are made with Child.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.isAsset = true;
			return go;
		}

		public static GameObject Child(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent.transform, false);
			return go;
		}

		/// <summary>Builds objects as a scene file would: Awake and OnEnable run once the whole block has run.</summary>
		public static void Build(Action build)
		{
			Engine.deferDepth++;
			try { build(); }
			finally { Engine.deferDepth--; }
			Engine.FlushDeferred();
		}

		public static void AddShader(string name) { Shader.Add(name); }
	}

	internal static class Engine
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal static int deferDepth;
		static readonly List<MonoBehaviour> deferred = new List<MonoBehaviour>();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator it;
			public Coroutine handle;
			public int frame;
			public float time;
			public Coroutine waitFor;
		}

		class Pending
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
		}

		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Pending> invokes = new List<Pending>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		internal static void ClearQueues()
		{
			routines.Clear();
			invokes.Clear();
			doomed.Clear();
			deferred.Clear();
			deferDepth = 0;
		}

		internal static IEnumerable<GameObject> LiveObjects()
		{
			for (int i = 0; i < all.Count; i++)
				if (all[i].IsLive) yield return all[i];
		}

		/// <summary>The components of active scene objects, as FindObjectOfType sees them.</summary>
		internal static IEnumerable<T> ActiveComponents<T>()
		{
			foreach (GameObject go in LiveObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T t && !c.destroyed) yield return t;
		}

		static List<MonoBehaviour> Behaviours() { return new List<MonoBehaviour>(ActiveComponents<MonoBehaviour>()); }

		static bool Runnable(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.awoken && mb.enabled && mb.go.IsLive && mb.go.activeInHierarchy;
		}

		internal static void Frame(float step)
		{
			if (EngineHost.quitRequested) return;
			Time.Advance(step);
			Input.BeginFrame();
			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour mb in live)
				if (Runnable(mb) && !mb.started)
				{
					mb.started = true;
					Call(mb, "Start");
				}
			// FixedUpdate runs exactly once per frame whatever the step, unlike Unity, which runs
			// it zero or more times a frame on its own fixed timestep; with a step of 0.1 and
			// Unity's default timestep of 0.02, Unity would make five calls in that frame where
			// this makes one.
			foreach (MonoBehaviour mb in live) if (Runnable(mb) && mb.started) Call(mb, "FixedUpdate");
			foreach (MonoBehaviour mb in live) if (Runnable(mb) && mb.started) Call(mb, "Update");
			RunRoutines();
			RunInvokes();
			foreach (MonoBehaviour mb in live) if (Runnable(mb) && mb.started) Call(mb, "LateUpdate");
			// Animators advance after LateUpdate here, while Unity evaluates animation between
			// Update and LateUpdate, so LateUpdate code in this stub sees the pose from before
			// this frame's advance.
			foreach (Animator a in ActiveComponents<Animator>()) if (a.enabled) a.Advance(Time.deltaTime);
			for (int i = 0; i < doomed.Count; i++)
				if (doomed[i].Value <= Time.time)
				{
					Object o = doomed[i].Key;
					doomed.RemoveAt(i--);
					DestroyNow(o);
				}
			SceneManagement.SceneManager.LoadPending();
		}

		internal static MethodInfo Find(Type type, string name, int args)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name + "/" + args);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == args) { found = m; break; }
			methods[key] = found;
			return found;
		}

		internal static void Call(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = Find(mb.GetType(), name, args.Length);
			if (m == null) return;
			try
			{
				object result = m.Invoke(mb, args.Length == 0 ? null : args);
				if (name == "Start" && result is IEnumerator e) StartCoroutine(mb, e);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
		}

		internal static void Report(Exception e)
		{
			EngineHost.errors.Add(e);
			Debug.LogException(e);
		}

		internal static void Broadcast(string name, params object[] args)
		{
			foreach (MonoBehaviour mb in Behaviours()) if (Runnable(mb)) Call(mb, name, args);
		}

		internal static void Awaken(MonoBehaviour mb)
		{
			if (deferDepth > 0)
			{
				if (!deferred.Contains(mb)) deferred.Add(mb);
				return;
			}
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
			}
			if (mb.enabled && !mb.destroyed && mb.go.activeInHierarchy) Enable(mb);
		}

		internal static void FlushDeferred()
		{
			while (deferred.Count > 0 && deferDepth == 0)
			{
				MonoBehaviour mb = deferred[0];
				deferred.RemoveAt(0);
				if (!mb.destroyed && mb.go.IsLive && mb.go.activeInHierarchy) Awaken(mb);
			}
		}

		internal static void Enable(MonoBehaviour mb)
		{
			if (mb.enableCalled) return;
			mb.enableCalled = true;
			Call(mb, "OnEnable");
		}

		internal static void Disable(MonoBehaviour mb)
		{
			if (!mb.enableCalled) return;
			mb.enableCalled = false;
			Call(mb, "OnDisable");
		}

		internal static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !c.destroyed && go.activeInHierarchy) Awaken(mb);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelfField && go.activeInHierarchy) Activate(child.gameObject);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelfField) Deactivate(child.gameObject);
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb)
				{
					Disable(mb);
					StopCoroutines(mb);
				}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator it)
		{
			Coroutine handle = new Coroutine { routine = it };
			if (!owner.go.IsLive || !owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				handle.done = true;
				return handle;
			}
			Routine r = new Routine { owner = owner, it = it, handle = handle };
			if (Step(r)) routines.Add(r);
			return handle;
		}

		static bool Step(Routine r)
		{
			bool more;
			try { more = r.it.MoveNext(); }
			catch (Exception e) { Report(e); more = false; }
			if (!more)
			{
				r.handle.done = true;
				return false;
			}
			object y = r.it.Current;
			r.frame = Time.frameCount + 1;
			r.time = 0f;
			r.waitFor = null;
			if (y is WaitForSeconds w) r.time = Time.time + w.seconds;
			else if (y is Coroutine c) r.waitFor = c;
			else if (y is IEnumerator nested) r.waitFor = StartCoroutine(r.owner, nested);
			return true;
		}

		static void RunRoutines()
		{
			foreach (Routine r in routines.ToArray())
			{
				if (!routines.Contains(r)) continue;
				if (r.owner.destroyed || !r.owner.go.activeInHierarchy)
				{
					routines.Remove(r);
					continue;
				}
				if (Time.frameCount < r.frame || Time.time < r.time || (r.waitFor != null && !r.waitFor.done)) continue;
				if (!Step(r)) routines.Remove(r);
			}
		}

		internal static void StopCoroutine(MonoBehaviour owner, IEnumerator it)
		{
			routines.RemoveAll(r => r.owner == owner && r.it == it);
		}

		internal static void StopCoroutines(MonoBehaviour owner) { routines.RemoveAll(r => ReferenceEquals(r.owner, owner)); }

		internal static void Invoke(MonoBehaviour owner, string method, float time)
		{
			invokes.Add(new Pending { owner = owner, method = method, time = Time.time + time });
		}

		internal static void CancelInvoke(MonoBehaviour owner) { invokes.RemoveAll(p => ReferenceEquals(p.owner, owner)); }

		static void RunInvokes()
		{
			foreach (Pending p in invokes.ToArray())
				if (p.time <= Time.time && invokes.Remove(p) && !p.owner.destroyed && p.owner.go.activeInHierarchy)
					Call(p.owner, p.method);
		}

		internal static void QueueDestroy(Object obj, float t)
		{
			if (obj is null || obj.destroyed) return;
			doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is null || obj.destroyed) return;
			if (obj is GameObject go)
			{
				DestroyTree(go);
				if (go.transform._parent != null) go.transform._parent.children.Remove(go.transform);
			}
			else if (obj is Component c && !(c is Transform))
			{
				if (c is MonoBehaviour mb) Retire(mb);
				c.go.components.Remove(c);
				c.destroyed = true;
			}
			else if (!(obj is Transform)) obj.destroyed = true;
		}

		static void Retire(MonoBehaviour mb)
		{
			if (!mb.go.IsLive) return;
			Disable(mb);
			if (mb.awoken) Call(mb, "OnDestroy");
			StopCoroutines(mb);
			CancelInvoke(mb);
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour mb) Retire(mb);
				c.destroyed = true;
			}
			go.destroyed = true;
			all.Remove(go);
		}

		internal static void ReplaceTransform(GameObject go, Transform t)
		{
			Transform old = go.transform;
			t.go = go;
			t.lp = old.lp;
			t.lr = old.lr;
			t.ls = old.ls;
			t._parent = old._parent;
			if (old._parent != null) old._parent.children[old._parent.children.IndexOf(old)] = t;
			t.children = old.children;
			foreach (Transform c in t.children) c._parent = t;
			go.components[0] = t;
		}

		// Instantiate: a deep copy of the object's tree; fields are copied as Unity serializes them,
		// and references into the copied tree point at the copies.
		internal static Object Clone(Object original)
		{
			if (original is Material m) return new Material(m);
			if (!(original is GameObject) && !(original is Component))
				return (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CloneObject(src, null, map, pairs);
			root.name = src.name + "(Clone)";
			foreach (KeyValuePair<Component, Component> p in pairs) CopyInto(p.Key, p.Value, map);
			root.transform.lp = src.transform.position;
			root.transform.lr = src.transform.rotation;
			if (root.IsLive && root.activeInHierarchy) Activate(root);
			return (Object)map[original];
		}

		static GameObject CloneObject(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject dst = new GameObject(src.name);
			if (src.transform is RectTransform) ReplaceTransform(dst, new RectTransform());
			dst.activeSelfField = src.activeSelfField;
			dst.tag = src.tag;
			map[src] = dst;
			map[src.transform] = dst.transform;
			pairs.Add(new KeyValuePair<Component, Component>(src.transform, dst.transform));
			if (parent != null)
			{
				dst.transform._parent = parent;
				parent.children.Add(dst.transform);
			}
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.go = dst;
				dst.components.Add(copy);
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in src.transform.children) CloneObject(child.gameObject, dst.transform, map, pairs);
			return dst;
		}

		static bool Serialized(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serialized(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(t.GetGenericArguments()[0]);
			if (t.Assembly == typeof(object).Assembly || typeof(Delegate).IsAssignableFrom(t)) return false;
			return t.IsSerializable;
		}

		static void CopyInto(object src, object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly || !Serialized(f.FieldType)) continue;
					if (t.Assembly != typeof(Engine).Assembly && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map));
				}
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			object mapped;
			if (v is Object o) return map.TryGetValue(o, out mapped) ? mapped : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || (t.IsValueType && t.Assembly == typeof(Engine).Assembly)) return v;
			if (v is Array a)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			if (v is IList list)
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			object box = Activator.CreateInstance(t, true);
			CopyInto(v, box, map);
			return box;
		}
	}
}
