// Stand-in for the Unity engine, written for this game's scripts.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	// The running world: objects, lifecycle messages, coroutines, invokes, frames and scenes.
	internal static class Engine
	{
		internal static readonly object NoArg = new object();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static int frame;
		internal static int loadedLevel;
		internal static string loadedLevelName = "";
		internal static bool quitRequested;

		const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		static readonly Dictionary<(System.Type, string, int), MethodInfo> methods = new Dictionary<(System.Type, string, int), MethodInfo>();
		static readonly Dictionary<System.Type, List<FieldInfo>> refFields = new Dictionary<System.Type, List<FieldInfo>>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<int, System.Action>> posts = new List<KeyValuePair<int, System.Action>>();
		static readonly List<KeyValuePair<string, System.Action>> scenes = new List<KeyValuePair<string, System.Action>>();
		internal static readonly Dictionary<string, System.Action<GameObject>> assets = new Dictionary<string, System.Action<GameObject>>();

		// While hold > 0 (a scene builder or an Instantiate runs) Awake/OnEnable wait in pending.
		static int hold;
		static List<MonoBehaviour> pending = new List<MonoBehaviour>();
		static List<GameObject> builtObjects;
		static List<Component> builtComponents;

		static int pendingLoad = -1;
		static bool pendingAdditive;
		static AsyncOperation pendingOperation;

		sealed class Invocation
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float due;
			internal int frame;
		}

		// ---- objects and components ----

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			if (builtObjects is not null) builtObjects.Add(go);
		}

		internal static Component AddComponent(GameObject go, System.Type type)
		{
			if (type is null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform) || go.destroyed)
			{
				Debug.LogError("AddComponent: cannot add " + type + " to " + go.name);
				return null;
			}
			Component c = (Component)System.Activator.CreateInstance(type, true);
			c.go = go;
			go.components.Add(c);
			if (go.isAsset) return c;
			if (builtComponents is not null) builtComponents.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b is not null)
			{
				behaviours.Add(b);
				if (hold > 0) pending.Add(b);
				else if (go.activeInHierarchy) { Awake(b); Refresh(b); }
			}
			return c;
		}

		static List<GameObject> Subtree(GameObject go)
		{
			List<GameObject> list = new List<GameObject>();
			Collect(go, list);
			return list;
		}

		static void Collect(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform c in go.transformComponent.children) Collect(c.go, list);
		}

		static List<MonoBehaviour> Behaviours(GameObject go)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (Component c in go.components)
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b is not null && !b.destroyed) list.Add(b);
			}
			return list;
		}

		internal static Object FindObject(System.Type type)
		{
			foreach (Object o in FindObjects(type)) return o;
			return null;
		}

		// Active objects and their components (enabled or not), in creation order.
		internal static IEnumerable<Object> FindObjects(System.Type type)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) yield return go;
				foreach (Component c in go.components.ToArray())
					if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
			}
		}

		// ---- lifecycle ----

		static void Awake(MonoBehaviour b)
		{
			b.awoken = true;
			Call(b, "Awake");
		}

		// Sends OnEnable or OnDisable when the behaviour's live state changes.
		internal static void Refresh(MonoBehaviour b)
		{
			bool should = b.awoken && !b.destroyed && b.enabledFlag && b.go.activeInHierarchy;
			if (should == b.live) return;
			b.live = should;
			Call(b, should ? "OnEnable" : "OnDisable");
		}

		// Runs a change of active state or parent and sends the messages it causes.
		internal static void ChangeHierarchy(GameObject go, System.Action change)
		{
			List<GameObject> nodes = Subtree(go);
			bool[] was = new bool[nodes.Count];
			for (int i = 0; i < nodes.Count; i++) was[i] = nodes[i].activeInHierarchy;
			change();
			if (go.isAsset) return;
			for (int i = 0; i < nodes.Count; i++)
			{
				bool now = nodes[i].activeInHierarchy;
				if (now == was[i]) continue;
				foreach (MonoBehaviour b in Behaviours(nodes[i]))
				{
					if (now)
					{
						if (hold > 0) { pending.Add(b); continue; }
						if (!b.awoken) Awake(b);
						Refresh(b);
					}
					else
					{
						Refresh(b);
						Stop(b);
					}
				}
			}
		}

		static void ReleasePending()
		{
			List<MonoBehaviour> list = pending;
			pending = new List<MonoBehaviour>();
			foreach (MonoBehaviour b in list)
			{
				if (b.destroyed || !b.go.activeInHierarchy) continue;
				if (!b.awoken) Awake(b);
				Refresh(b);
			}
		}

		internal static void Destroy(Object obj)
		{
			if (obj is null || obj.destroyed) return;
			destroyQueue.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go is not null)
			{
				List<GameObject> nodes = Subtree(go);
				foreach (GameObject n in nodes)
					foreach (MonoBehaviour b in Behaviours(n))
						if (b.live) { b.live = false; Call(b, "OnDisable"); }
				foreach (GameObject n in nodes)
					foreach (MonoBehaviour b in Behaviours(n))
						if (b.awoken) Call(b, "OnDestroy");
				Transform p = go.transformComponent.parentTransform;
				if (p is not null) p.children.Remove(go.transformComponent);
				foreach (GameObject n in nodes)
				{
					foreach (Component c in n.components)
					{
						c.destroyed = true;
						if (c is MonoBehaviour) Stop((MonoBehaviour)c);
					}
					n.destroyed = true;
				}
			}
			else if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
				return;
			}
			else if (obj is Component)
			{
				Component c = (Component)obj;
				MonoBehaviour b = c as MonoBehaviour;
				if (b is not null)
				{
					if (b.live) { b.live = false; Call(b, "OnDisable"); }
					if (b.awoken) Call(b, "OnDestroy");
					Stop(b);
				}
				c.destroyed = true;
				c.go.components.Remove(c);
			}
			else obj.destroyed = true;
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
		}

		static void Stop(MonoBehaviour b)
		{
			StopCoroutines(b);
			invokes.RemoveAll(v => ReferenceEquals(v.owner, b));
		}

		// ---- messages ----

		// The most derived method of that name and parameter count, any access, declared below MonoBehaviour.
		static MethodInfo FindMethod(System.Type type, string name, int argc)
		{
			var key = (type, name, argc);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (System.Type t = type; t is not null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(Declared))
				{
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argc) { found = m; break; }
				}
				if (found is not null) break;
			}
			methods[key] = found;
			return found;
		}

		// Calls a message; an IEnumerator result runs as a coroutine. Exceptions are logged, as Unity does.
		static void Run(MonoBehaviour b, MethodInfo m, object[] args)
		{
			object result;
			try { result = m.Invoke(b, args); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return; }
			IEnumerator routine = result as IEnumerator;
			if (routine is not null) StartCoroutine(b, routine);
		}

		internal static bool Call(MonoBehaviour b, string name)
		{
			MethodInfo m = FindMethod(b.GetType(), name, 0);
			if (m is null) return false;
			Run(b, m, null);
			return true;
		}

		internal static bool Call(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = FindMethod(b.GetType(), name, 1);
			if (m is null) return false;
			Run(b, m, new[] { arg });
			return true;
		}

		internal static bool SendMessage(GameObject go, string name, object arg)
		{
			bool any = false;
			foreach (MonoBehaviour b in Behaviours(go))
			{
				if (b.destroyed) continue;
				MethodInfo m = null;
				if (arg != NoArg) m = FindMethod(b.GetType(), name, 1);
				if (m is null) m = FindMethod(b.GetType(), name, 0);
				if (m is null) continue;
				any = true;
				Run(b, m, m.GetParameters().Length == 1 ? new[] { arg } : null);
			}
			if (!any) Debug.LogError("SendMessage " + name + " has no receiver!");
			return any;
		}

		internal static void Broadcast(string name, object arg)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.destroyed || !b.awoken) continue;
				if (arg == NoArg) Call(b, name);
				else Call(b, name, arg);
			}
		}

		// ---- coroutines, invokes, later-frame calls ----

		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
		{
			if (routine is null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
			if (b.destroyed || !b.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + b.go.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(b, routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour b, string methodName)
		{
			MethodInfo m = FindMethod(b.GetType(), methodName, 0);
			if (m is null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator routine;
			try { routine = (IEnumerator)m.Invoke(b, null); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
			return StartCoroutine(b, routine);
		}

		internal static void StopCoroutines(MonoBehaviour b)
		{
			foreach (Coroutine c in coroutines)
				if (ReferenceEquals(c.owner, b)) Finish(c);
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			c.stack.Clear();
		}

		// Runs the coroutine to its next yield and records what it waits for.
		static void Advance(Coroutine c)
		{
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (System.Exception e) { Debug.LogError(e); Finish(c); return; }
				if (c.done) return;
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) Finish(c);
					continue;
				}
				object y = top.Current;
				c.yieldFrame = frame;
				c.waitFor = null;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				if (y is WaitForSeconds) { c.wait = Coroutine.Wait.Seconds; c.until = Time.time + ((WaitForSeconds)y).seconds; }
				else if (y is WaitForEndOfFrame) c.wait = Coroutine.Wait.EndOfFrame;
				else if (y is Coroutine)
				{
					if (((Coroutine)y).done) continue;
					c.wait = Coroutine.Wait.Routine;
					c.waitFor = (Coroutine)y;
				}
				else c.wait = Coroutine.Wait.NextFrame;
				return;
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { Finish(c); continue; }
				bool ready;
				switch (c.wait)
				{
					case Coroutine.Wait.EndOfFrame: ready = endOfFrame; break;
					case Coroutine.Wait.Seconds: ready = !endOfFrame && c.yieldFrame < frame && Time.time >= c.until; break;
					case Coroutine.Wait.Routine: ready = !endOfFrame && c.waitFor.done; break;
					default: ready = !endOfFrame && c.yieldFrame < frame; break;
				}
				if (ready) Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void Invoke(MonoBehaviour b, string methodName, float time)
		{
			invokes.Add(new Invocation { owner = b, method = methodName, due = Time.time + time, frame = frame });
		}

		internal static void CancelInvoke(MonoBehaviour b, string methodName)
		{
			invokes.RemoveAll(v => ReferenceEquals(v.owner, b) && v.method == methodName);
		}

		static void RunInvokes()
		{
			foreach (Invocation v in invokes.ToArray())
			{
				if (v.frame >= frame || Time.time < v.due || !invokes.Contains(v)) continue;
				invokes.Remove(v);
				MonoBehaviour b = v.owner;
				if (b.destroyed || !b.go.activeInHierarchy) continue;
				MethodInfo m = FindMethod(b.GetType(), v.method, 0);
				if (m is null) Debug.LogError("Trying to Invoke method: " + b.GetType().Name + "." + v.method + " couldn't be called.");
				else Run(b, m, null);
			}
		}

		// Runs an action during a later frame (the stand-ins' callbacks).
		internal static void Post(System.Action action)
		{
			posts.Add(new KeyValuePair<int, System.Action>(frame, action));
		}

		static void RunPosts()
		{
			foreach (KeyValuePair<int, System.Action> p in posts.ToArray())
			{
				if (p.Key >= frame) continue;
				posts.Remove(p);
				try { p.Value(); }
				catch (System.Exception e) { Debug.LogError(e); }
			}
		}

		// ---- Instantiate ----

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original is null || original.destroyed) throw new System.ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject;
			if (source is null && original is Component) source = ((Component)original).go;
			if (source is null) return original.CloneAsset();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root;
			hold++;
			try
			{
				root = CloneTree(source, null, map);
				root.name = source.name + "(Clone)";
				root.transformComponent.lp = position ?? (source.isAsset ? source.transformComponent.lp : source.transformComponent.position);
				root.transformComponent.lr = rotation ?? (source.isAsset ? source.transformComponent.lr : source.transformComponent.rotation);
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			finally { hold--; }
			if (hold == 0) ReleasePending();
			return original is Component ? map[original] : root;
		}

		static GameObject CloneTree(GameObject o, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(o.name);
			go.tag = o.tag;
			go.active = o.active;
			Transform t = go.transformComponent, ot = o.transformComponent;
			t.lp = ot.lp;
			t.lr = ot.lr;
			t.ls = ot.ls;
			if (parent is not null) { t.parentTransform = parent; parent.children.Add(t); }
			map[o] = go;
			map[ot] = t;
			foreach (Component c in o.components.ToArray())
				if (!(c is Transform) && !c.destroyed) map[c] = AddComponent(go, c.GetType());
			foreach (Transform child in ot.children.ToArray()) CloneTree(child.go, t, map);
			return go;
		}

		// Copies every instance field declared below MonoBehaviour/Behaviour/Component (events excepted),
		// re-pointing references into the cloned hierarchy.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			// Every declared field is copied here, private and non-serialized ones too; Unity
			// copies only serialized fields, so other fields keep their initial values in a Unity
			// clone.
			for (System.Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Declared))
					if (!typeof(System.Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(to, Remap(f.GetValue(from), map));
			}
			if (from is Behaviour) ((Behaviour)to).enabledFlag = ((Behaviour)from).enabledFlag;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (o is not null)
			{
				Object clone;
				return map.TryGetValue(o, out clone) ? clone : o;
			}
			System.Array array = value as System.Array;
			if (array is not null)
			{
				System.Array copy = (System.Array)array.Clone();
				if (array.Rank == 1)
					for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			if (value is not null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)System.Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value) list.Add(Remap(item, map));
				return list;
			}
			// A dictionary (an Animator's parameters) is copied, so that each clone has its own.
			if (value is not null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(Dictionary<,>))
				return System.Activator.CreateInstance(value.GetType(), value);
			return value;
		}

		// ---- frames ----

		internal static void Step(float deltaTime)
		{
			frame++;
			Time.Advance(deltaTime);
			Input.BeginFrame();
			for (int i = 0; i < behaviours.Count; i++)
			{
				MonoBehaviour b = behaviours[i];
				if (b.live && !b.started) { b.started = true; Call(b, "Start"); }
			}
			int count = behaviours.Count;
			for (int i = 0; i < count && i < behaviours.Count; i++)
			{
				MonoBehaviour b = behaviours[i];
				// Only Start and Update are sent each frame here; Unity also sends FixedUpdate and
				// LateUpdate, which never run in this stub.
				if (b.live && b.started) Call(b, "Update");
			}
			RunCoroutines(false);
			RunInvokes();
			RunPosts();
			RunCoroutines(true);
			while (destroyQueue.Count > 0)
			{
				Object[] list = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in list) DestroyNow(o);
			}
			if (pendingLoad >= 0)
			{
				int index = pendingLoad;
				AsyncOperation operation = pendingOperation;
				pendingLoad = -1;
				pendingOperation = null;
				LoadNow(index, pendingAdditive);
				operation.isDone = true;
			}
		}

		// ---- scenes ----

		internal static void RegisterScene(string name, System.Action build)
		{
			scenes.Add(new KeyValuePair<string, System.Action>(name, build));
		}

		internal static int SceneIndex(string name)
		{
			int index = scenes.FindIndex(s => s.Key == name);
			if (index < 0) Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
			return index;
		}

		internal static AsyncOperation RequestLoad(int index, bool additive)
		{
			if (index < 0) return null;
			if (index >= scenes.Count)
			{
				Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			pendingLoad = index;
			pendingAdditive = additive;
			pendingOperation = new AsyncOperation();
			return pendingOperation;
		}

		internal static void LoadNow(int index, bool additive)
		{
			if (!additive)
			{
				foreach (GameObject go in objects.ToArray())
					if (!go.destroyed && go.transformComponent.parentTransform is null && !go.dontDestroy) DestroyNow(go);
			}
			loadedLevel = index;
			loadedLevelName = scenes[index].Key;
			builtObjects = new List<GameObject>();
			builtComponents = new List<Component>();
			hold++;
			try
			{
				scenes[index].Value();
				Bind(builtObjects.ToArray(), builtComponents.ToArray());
			}
			finally
			{
				hold--;
				builtObjects = null;
				builtComponents = null;
			}
			if (hold == 0) ReleasePending();
			Broadcast("OnLevelWasLoaded", index);
		}

		// Binds the serialized GameObject/Component fields the builder left null.
		static void Bind(GameObject[] built, Component[] components)
		{
			List<Component> blanks = new List<Component>();
			Queue<KeyValuePair<Component, bool>> queue = new Queue<KeyValuePair<Component, bool>>();
			foreach (Component c in components)
				if (c is MonoBehaviour) queue.Enqueue(new KeyValuePair<Component, bool>(c, false));
			while (queue.Count > 0)
			{
				KeyValuePair<Component, bool> item = queue.Dequeue();
				foreach (FieldInfo f in RefFields(item.Key.GetType()))
				{
					if (f.GetValue(item.Key) is not null) continue;
					System.Type type = f.FieldType;
					if (type == typeof(GameObject))
					{
						// Unity leaves an unassigned GameObject field null. Here it gets the only
						// built object when the scene built exactly one, otherwise a new empty
						// object named after the field.
						f.SetValue(item.Key, built.Length == 1 ? built[0] : new GameObject(f.Name));
						continue;
					}
					Component match = null;
					int matches = 0;
					foreach (Component c in components)
						if (type.IsInstanceOfType(c) && !c.destroyed) { match = c; matches++; }
					// Unity leaves an unassigned component field null. With no single match here,
					// a blank's own field reuses an earlier blank of that type. Otherwise a new
					// object named after the field gets a new component of that type, and that
					// component is bound in turn if it is a MonoBehaviour.
					if (matches != 1)
					{
						match = item.Value ? blanks.Find(c => type.IsInstanceOfType(c)) : null;
						if (match is null)
						{
							if (type.IsAbstract || type.ContainsGenericParameters) continue;
							GameObject go = new GameObject(f.Name);
							match = type == typeof(Transform) ? go.transformComponent : go.AddComponent(type);
							if (match is null) continue;
							blanks.Add(match);
							if (match is MonoBehaviour) queue.Enqueue(new KeyValuePair<Component, bool>(match, true));
						}
					}
					f.SetValue(item.Key, match);
				}
			}
		}

		// Public or [SerializeField] instance fields of type GameObject or a Component type, declared below MonoBehaviour.
		static List<FieldInfo> RefFields(System.Type type)
		{
			List<FieldInfo> list;
			if (refFields.TryGetValue(type, out list)) return list;
			list = new List<FieldInfo>();
			for (System.Type t = type; t is not null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Declared))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(System.NonSerializedAttribute), false)) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() is null) continue;
					if (f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType)) list.Add(f);
				}
			}
			refFields[type] = list;
			return list;
		}

		// ---- reset ----

		internal static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transformComponent.parentTransform is null) DestroyNow(go);
			foreach (GameObject go in objects)
			{
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
			}
			foreach (Coroutine c in coroutines) Finish(c);
			objects.Clear();
			behaviours.Clear();
			pending.Clear();
			hold = 0;
			builtObjects = null;
			builtComponents = null;
			destroyQueue.Clear();
			coroutines.Clear();
			invokes.Clear();
			posts.Clear();
			scenes.Clear();
			assets.Clear();
			pendingLoad = -1;
			pendingOperation = null;
			frame = 0;
			loadedLevel = 0;
			loadedLevelName = "";
			quitRequested = false;
		}
	}
}
