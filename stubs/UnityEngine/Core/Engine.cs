// Stand-in for Unity's player loop (Unity 4 engine): scene, life cycle, messages, coroutines, Invoke, Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityStandIn;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static int prefabDepth;   // > 0 while a prefab is being filled: new objects stay out of the scene
		internal static int buildDepth;    // > 0 while a scene builder runs: Awake/OnEnable wait until it returns
		internal static bool hasQuit;
		internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<MonoBehaviour> deferred = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invoked> invokes = new List<Invoked>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		internal static double time, realTime;

		class Invoked { internal MonoBehaviour script; internal string name; internal double due; internal float rate; }

		internal static void ResetState()
		{
			foreach (GameObject go in sceneObjects) go.destroyed = true;
			sceneObjects.Clear(); behaviours.Clear(); deferred.Clear(); coroutines.Clear(); invokes.Clear();
			pendingDestroy.Clear(); builders.Clear();
			prefabDepth = buildDepth = 0;
			hasQuit = false;
			time = realTime = 0;
			Time.scaledTime = Time.unscaledTime = Time.delta = 0f;
			Time.scale = 1f;
			Time.frames = 0;
			Application.levelName = "";
			Application.pendingLevel = null;
			Application.targetFrameRate = 0;
			Application.currentPlatform = RuntimePlatform.WindowsPlayer;
		}

		// ---- logging ----
		internal static void Say(string line) { Host.Say(line); }
		internal static void LogError(string line) { Host.Say(line); }
		internal static void Report(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Host.Errors.Add(e);
			Host.Say(e.GetType().Name + ": " + e.Message);
		}

		// ---- components and life cycle ----
		internal static Component AttachComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.ownerObject = go;
			go.components.Add(c);
			if (go.inScene && c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
			return c;
		}

		internal static void Wake(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) RefreshBehaviour(mb);
		}

		// Brings one behaviour's Awake/OnEnable/OnDisable state in line with its object and enabled flag.
		internal static void RefreshBehaviour(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || mb.destroyed || !mb.ownerObject.inScene || mb.ownerObject.destroyed) return;
			bool active = mb.ownerObject.activeInHierarchy;
			if (active && !mb.awoken)
			{
				if (buildDepth > 0) { if (!deferred.Contains(mb)) deferred.Add(mb); return; }
				mb.awoken = true;
				Callback(mb, "Awake", null, false);
				if (mb.destroyed || mb.ownerObject.destroyed) return;
				active = mb.ownerObject.activeInHierarchy;
			}
			bool on = active && mb.awoken && mb.enabledFlag;
			if (on && !mb.onEnableCalled) { mb.onEnableCalled = true; Callback(mb, "OnEnable", null, false); }
			else if (!on && mb.onEnableCalled) { mb.onEnableCalled = false; Callback(mb, "OnDisable", null, false); }
			if (!active) StopCoroutines(mb);
		}

		// After an object's active state or parent changes: the object and everything below it.
		internal static void Refresh(GameObject go)
		{
			List<GameObject> tree = new List<GameObject>();
			Collect(go, tree);
			foreach (GameObject g in tree)
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour) RefreshBehaviour((MonoBehaviour)c);
		}

		static void Collect(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform t in go.transform.children) Collect(t.gameObject, into);
		}

		internal static void Build(Action build)
		{
			buildDepth++;
			try { build(); }
			finally
			{
				if (--buildDepth == 0)
				{
					MonoBehaviour[] wake = deferred.ToArray();
					deferred.Clear();
					foreach (MonoBehaviour mb in wake) RefreshBehaviour(mb);
				}
			}
		}

		static bool Live(MonoBehaviour mb) { return !mb.destroyed && !mb.ownerObject.destroyed && mb.ownerObject.activeInHierarchy; }

		// One frame, in Unity's order.
		internal static void Frame()
		{
			Time.frames++;
			// Every frame advances by the same Host.FrameStep. In Unity, deltaTime is the measured
			// length of the previous frame. With FrameStep 0.02 and scale 0.5, each frame adds
			// 0.01 to scaled time and 0.02 to real time.
			Time.delta = Host.FrameStep * Time.scale;
			time += Time.delta;
			realTime += Host.FrameStep;
			Time.scaledTime = (float)time;
			Time.unscaledTime = (float)realTime;

			RunStarts();
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.started && mb.enabledFlag && Live(mb)) Callback(mb, "Update", null, false);
			RunInvokes();
			RunCoroutines();
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.started && mb.enabledFlag && Live(mb)) Callback(mb, "LateUpdate", null, false);
			// Physics and trigger messages run once a frame after LateUpdate, and FixedUpdate is
			// never called. Unity steps physics on its fixed timestep before Update.
			Physics.Step();
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.started && mb.enabledFlag && Live(mb)) Callback(mb, "OnGUI", null, false);
			Renderer.StepVisibility();
			EndOfFrame();
			Input.EndFrame();
			GUI.EndFrame();
		}

		// Start runs once, before a component's first Update (also for those that other Starts make).
		static void RunStarts()
		{
			for (int pass = 0; pass < 100; pass++)
			{
				List<MonoBehaviour> due = new List<MonoBehaviour>();
				foreach (MonoBehaviour mb in behaviours)
					if (!mb.started && mb.awoken && mb.enabledFlag && Live(mb)) due.Add(mb);
				if (due.Count == 0) return;
				foreach (MonoBehaviour mb in due)
					if (!mb.started && mb.enabledFlag && Live(mb)) { mb.started = true; Callback(mb, "Start", null, false); }
			}
		}

		static void EndOfFrame()
		{
			for (int pass = 0; pass < 100 && pendingDestroy.Count > 0; pass++)
			{
				Object[] due = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object o in due) DestroyNow(o);
			}
			if (Application.pendingLevel != null)
			{
				string level = Application.pendingLevel;
				Application.pendingLevel = null;
				LoadScene(level);
			}
		}

		internal static void LoadScene(string name)
		{
			foreach (GameObject go in sceneObjects.ToArray())
				if (!go.destroyed && go.transform.parentTransform == null && !go.keepOnLoad) DestroyNow(go);
			Application.levelName = name;
			Action build;
			if (builders.TryGetValue(name, out build)) Build(build);
			else
			{
				Host.MissingScene = name;
				// The old scene's root objects are already destroyed at this point. Unity instead
				// logs an error for a level missing from the build and leaves the current scene in
				// place.
				Say("Scene '" + name + "' has no builder here: an empty scene is loaded.");
			}
		}

		internal static void Quit()
		{
			if (hasQuit) return;
			hasQuit = true;
			// Only this message is sent, and nothing is torn down after it, so OnDisable and
			// OnDestroy do not follow quitting. Unity then disables and destroys the scene's
			// objects.
			SendToAll("OnApplicationQuit", null, false);
		}

		internal static void SendToAll(string method, object value, bool hasValue)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.awoken && Live(mb)) Callback(mb, method, value, hasValue);
		}

		// ---- destruction ----
		internal static void ScheduleDestroy(Object obj) { if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null)
			{
				List<GameObject> tree = new List<GameObject>();
				Collect(go, tree);
				List<MonoBehaviour> scripts = new List<MonoBehaviour>();
				foreach (GameObject g in tree) foreach (Component c in g.components) if (c is MonoBehaviour) scripts.Add((MonoBehaviour)c);
				foreach (MonoBehaviour mb in scripts)
					if (mb.onEnableCalled && !mb.destroyed) { mb.onEnableCalled = false; Callback(mb, "OnDisable", null, false); }
				foreach (MonoBehaviour mb in scripts)
					if (mb.awoken && !mb.destroyed) { mb.awoken = false; Callback(mb, "OnDestroy", null, false); }
				if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.components) Forget(c);
					g.destroyed = true;
					sceneObjects.Remove(g);
				}
			}
			else if (comp != null)
			{
				if (comp is Transform) { LogError("Destroying the transform component is not allowed."); return; }
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null && mb.onEnableCalled) { mb.onEnableCalled = false; Callback(mb, "OnDisable", null, false); }
				if (mb != null && mb.awoken) { mb.awoken = false; Callback(mb, "OnDestroy", null, false); }
				Forget(comp);
				comp.ownerObject.components.Remove(comp);
			}
			else obj.destroyed = true;
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			behaviours.Remove(mb);
			deferred.Remove(mb);
			StopCoroutines(mb);
			CancelInvoke(mb, null);
		}

		// ---- finding ----
		internal static List<GameObject> ActiveSceneObjects()
		{
			List<GameObject> r = new List<GameObject>();
			foreach (GameObject go in sceneObjects) if (!go.destroyed && go.activeInHierarchy) r.Add(go);
			return r;
		}

		internal static List<Object> FindObjects(Type type)
		{
			List<Object> r = new List<Object>();
			foreach (GameObject go in ActiveSceneObjects())
			{
				if (type.IsInstanceOfType(go)) r.Add(go);
				else foreach (Component c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) r.Add(c);
			}
			return r;
		}

		static readonly Dictionary<string, Type> typesByName = new Dictionary<string, Type>();
		internal static Type FindType(string name)
		{
			Type found;
			if (typesByName.TryGetValue(name, out found)) return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types)
					if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t)) { found = t; break; }
				if (found != null) break;
			}
			if (found != null) typesByName[name] = found;
			return found;
		}

		// ---- calling scripts by name ----
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

		// The method of that name (any access, 0 or 1 parameter) declared by the script or its base classes.
		static MethodInfo FindMethod(Type type, string name, bool hasValue)
		{
			var key = (type, name, hasValue);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			MethodInfo zero = null, one = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n == 0 && zero == null) zero = m;
					if (n == 1 && one == null) one = m;
				}
			found = hasValue ? (one ?? zero) : (zero ?? one);
			methods[key] = found;
			return found;
		}

		// Calls the method; returns what it returned (null when missing or when it threw).
		static object CallByName(MonoBehaviour mb, string name, object value, bool hasValue, out bool found)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, hasValue);
			found = m != null;
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { ConvertArg(value, ps[0].ParameterType) };
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
			catch (ArgumentException e) { Report(e); }
			return null;
		}

		static object ConvertArg(object value, Type type)
		{
			if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(value)) return value;
			try
			{
				if (type.IsEnum) return Enum.ToObject(type, value);
				if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type)) return Convert.ChangeType(value, type);
			}
			catch (Exception) { }
			return value;
		}

		// A callback or message: an IEnumerator result runs as a coroutine on that component.
		internal static bool Callback(MonoBehaviour mb, string name, object value, bool hasValue)
		{
			bool found;
			object result = CallByName(mb, name, value, hasValue, out found);
			IEnumerator routine = result as IEnumerator;
			if (routine != null) StartCoroutine(mb, routine);
			return found;
		}

		// ---- messages ----
		internal static void SendMessage(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			if (!go.destroyed && go.inScene && go.activeInHierarchy)
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.destroyed && Callback(mb, name, value, hasValue)) received = true;
				}
			if (!received && options == SendMessageOptions.RequireReceiver)
				LogError("SendMessage " + name + " has no receiver!");
		}

		internal static void BroadcastMessage(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			List<GameObject> tree = new List<GameObject>();
			Collect(go, tree);
			bool received = false;
			foreach (GameObject g in tree)
			{
				if (g.destroyed || !g.inScene || !g.activeInHierarchy) continue;
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.destroyed && Callback(mb, name, value, hasValue)) received = true;
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				LogError("BroadcastMessage " + name + " has no receiver!");
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null) return null;
			if (mb.destroyed || !mb.ownerObject.inScene || !mb.ownerObject.activeInHierarchy)
			{
				LogError("Coroutine couldn't be started because the the game object '" + mb.ownerObject.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.script = mb;
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		// Runs the coroutine until it yields something to wait on (a nested IEnumerator runs inside it).
		static void Step(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Report(e); co.done = true; break; }
				if (co.done) break;
				if (!moved)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				co.waitingOn = y;
				co.yieldFrame = Time.frames;
				if (y is WaitForSeconds) co.resumeAt = (float)(time + ((WaitForSeconds)y).seconds);
				return;
			}
			coroutines.Remove(co);
			// Whoever yielded this coroutine goes on at once.
			foreach (Coroutine w in coroutines.ToArray())
				if (!w.done && w.waitingOn == co && w.yieldFrame < Time.frames && Live(w.script)) Step(w);
		}

		static bool Ready(Coroutine co)
		{
			if (Time.frames <= co.yieldFrame) return false;
			object w = co.waitingOn;
			if (w is WaitForSeconds) return time >= co.resumeAt - 1e-5;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is IYieldWait) return !((IYieldWait)w).KeepWaiting;
			return true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (!Live(co.script)) { co.done = true; coroutines.Remove(co); continue; }
				if (Ready(co)) Step(co);
			}
		}

		internal static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (co.script == (object)mb)
				{
					co.done = true;
					coroutines.Remove(co);
				}
		}

		// ---- Invoke ----
		internal static void AddInvoke(MonoBehaviour mb, string name, float delay, float rate)
		{
			Invoked i = new Invoked();
			i.script = mb; i.name = name; i.due = time + delay; i.rate = rate;
			invokes.Add(i);
		}

		static void RunInvokes()
		{
			foreach (Invoked i in invokes.ToArray())
			{
				if (!invokes.Contains(i)) continue;
				if (i.script.destroyed) { invokes.Remove(i); continue; }
				if (!i.script.ownerObject.inScene || time < i.due - 1e-6) continue;
				if (i.rate < 0f) invokes.Remove(i); else i.due += i.rate;
				if (!Callback(i.script, i.name, null, false))
					LogError("Trying to Invoke method: " + i.script.GetType().Name + "." + i.name + " couldn't be called.");
			}
		}

		internal static void CancelInvoke(MonoBehaviour mb, string name)
		{
			invokes.RemoveAll(i => i.script == (object)mb && (name == null || i.name == name));
		}

		// ---- Instantiate ----
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The thing you want to instantiate is null.");
			GameObject src = original is Component ? ((Component)original).gameObject : original as GameObject;
			if (src == null) throw new ArgumentException("Instantiate here copies GameObjects and Components only.");
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CloneTree(src, null, map, pairs);
			root.name = src.name + "(Clone)";
			Transform rt = root.transform;
			rt.localPosition = position ?? src.transform.position;
			rt.localEulerAngles = rotation.HasValue ? rotation.Value.eulerAngles : src.transform.eulerAngles;
			foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
			if (root.inScene) foreach (KeyValuePair<Component, Component> p in pairs) if (!p.Value.destroyed) Wake(p.Value);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, GameObject parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject go = new GameObject(src.name, prefabDepth == 0, src.activeSelf);
			go.tag = src.tag;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localEulerAngles = src.transform.localEulerAngles;
			go.transform.localScale = src.transform.localScale;
			if (parent != null)
			{
				go.transform.parentTransform = parent.transform;
				parent.transform.children.Add(go.transform);
			}
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = AttachComponent(go, c.GetType());
				if (c is Behaviour) ((Behaviour)copy).enabledFlag = ((Behaviour)c).enabledFlag;
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in src.transform.children) CloneTree(child.gameObject, go, map, pairs);
			return go;
		}

		// The script's serialized fields (public or [SerializeField], not [NonSerialized]); a stand-in's whole state
		// but for its [NonSerialized] fields (run-time state such as an instanced material or visibility).
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				bool standIn = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (standIn ? f.IsDefined(typeof(NonSerializedAttribute), false) : !Serialized(f)) continue;
					object copy;
					if (CopyValue(f.GetValue(src), standIn, map, 0, out copy)) f.SetValue(dst, copy);
				}
			}
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			if (f.IsPublic) return true;
			foreach (object a in f.GetCustomAttributes(true)) if (a.GetType().Name == "SerializeField") return true;
			return false;
		}

		static bool CopyValue(object v, bool standIn, Dictionary<Object, Object> map, int depth, out object copy)
		{
			copy = v;
			// Any struct is copied here, even one without [Serializable]. Unity leaves such a
			// struct out of serialization, so a Unity clone would keep its default value instead.
			if (v == null || v is string || v.GetType().IsValueType) return true;
			Object o = v as Object;
			if (!ReferenceEquals(o, null)) { Object m; if (map.TryGetValue(o, out m)) copy = m; return true; }
			Type type = v.GetType();
			if (v is Array)
			{
				Array a = (Array)v;
				// A multi-dimensional array is copied shallowly here, while Unity does not
				// serialize such arrays at all.
				if (a.Rank != 1) { copy = a.Clone(); return true; }
				Array c = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { object e; if (CopyValue(a.GetValue(i), standIn, map, depth + 1, out e)) c.SetValue(e, i); }
				copy = c;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)v) { object e; CopyValue(item, standIn, map, depth + 1, out e); l.Add(e); }
				copy = l;
				return true;
			}
			bool userSerializable = type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly && !type.IsSubclassOf(typeof(Delegate))
				&& (type.Namespace == null || !type.Namespace.StartsWith("System"));
			if (userSerializable && depth < 7)
			{
				object c = RuntimeHelpers.GetUninitializedObject(type);
				if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
					c = Activator.CreateInstance(type, true);
				CopyFields(v, c, map);
				copy = c;
				return true;
			}
			return standIn;   // a stand-in keeps sharing other objects; a script's unserialized ones are not copied
		}
	}
}
