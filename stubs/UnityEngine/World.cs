// Stand-in for the Unity player loop: the live objects, the frame (Start, physics, Update,
// Invoke, coroutines, OnGUI, Destroy, level loads), Instantiate and message dispatch by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	internal static class World {
		internal class Invocation { public MonoBehaviour owner; public string method; public float due, repeat; }
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public float until; public AsyncOperation operation; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static List<AsyncOperation> loading = new List<AsyncOperation>();
		internal static Dictionary<int, Action> levels = new Dictionary<int, Action>();
		internal static int pendingLevel = -1;
		internal static bool building;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static List<GameObject> Roots() { return objects.FindAll(o => o.transform.parent == null); }

		// The object and its active descendants, depth first.
		internal static List<GameObject> Tree(GameObject go) {
			List<GameObject> list = new List<GameObject>();
			if (!go.activeInHierarchy) return list;
			list.Add(go);
			foreach (Transform c in go.transform.children.ToArray()) list.AddRange(Tree(c.gameObject));
			return list;
		}

		internal static MethodInfo Method(Type type, string name) {
			string key = type.FullName + "." + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
				}
			}
			methods[key] = found;
			return found;
		}

		// Calls a method by name as Unity does for messages; an IEnumerator one runs as a coroutine.
		// An exception is logged and the frame goes on, as in Unity.
		internal static bool Call(MonoBehaviour b, string name, object value) {
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object arg = ps.Length == 0 ? null : value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null);
			object result;
			try {
				result = m.Invoke(b, ps.Length == 0 ? null : new object[] { arg });
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
				return true;
			}
			if (result is IEnumerator) b.StartCoroutine((IEnumerator)result);
			return true;
		}

		internal static void Send(List<GameObject> targets, string name, object value, SendMessageOptions options) {
			bool received = false;
			foreach (GameObject go in targets) {
				foreach (Component c in go.components.ToArray()) {
					if (c is MonoBehaviour && !c.destroyed && Call((MonoBehaviour)c, name, value)) received = true;
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static void Wake(MonoBehaviour b) {
			if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable", null);
		}

		// Awake and OnEnable for the behaviours that the object's activation has woken.
		internal static void Activate(GameObject go) {
			if (building) return;
			foreach (GameObject o in Tree(go)) {
				foreach (Component c in o.components.ToArray()) {
					if (c is MonoBehaviour && !c.destroyed && o.activeInHierarchy) Wake((MonoBehaviour)c);
				}
			}
		}

		static bool Running(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		internal static Object Clone(Object original, Vector3? position, Quaternion rotation) {
			GameObject source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasBuilding = building;
			building = true;
			GameObject copy = CopyTree(source, map);
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			copy.transform.localPosition = position ?? source.transform.position;
			copy.transform.localRotation = position.HasValue ? rotation : source.transform.rotation;
			copy.name = source.name + "(Clone)";
			building = wasBuilding;
			if (copy.activeInHierarchy) Activate(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(source.name);
			if (!source.activeSelf) copy.SetActive(false);
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components) {
				if (!(c is Transform) && !c.destroyed) map[c] = copy.Add((Component)Activator.CreateInstance(c.GetType(), true));
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, map).transform.SetParent(copy.transform);
			return copy;
		}

		// Copies the public fields, as Unity serializes them; references inside the copied
		// hierarchy point at the copy, arrays are copied.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
			for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType) {
				// Only public fields are copied. Unity also copies private fields marked
				// SerializeField, and it copies serialized List<T> contents, which are shared by
				// reference here.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					object v = f.GetValue(from);
					if (v is Array) {
						Array a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++) if (a.GetValue(i) is Object) a.SetValue(Remap((Object)a.GetValue(i), map), i);
						v = a;
					} else if (v is Object) {
						v = Remap((Object)v, map);
					}
					f.SetValue(to, v);
				}
			}
			to.gameObject.tag = from.gameObject.tag;
			to.gameObject.layer = from.gameObject.layer;
			to.CopyFrom(from);
		}

		static Object Remap(Object o, Dictionary<Object, Object> map) {
			Object copy;
			return (object)o != null && map.TryGetValue(o, out copy) ? copy : o;
		}

		internal static bool Resume(Routine r) {
			try {
				if (!r.body.MoveNext()) return false;
			} catch (Exception e) {
				Debug.LogError(e);
				return false;
			}
			r.frame = Time.frameCount;
			object wait = r.body.Current;
			r.until = wait is WaitForSeconds ? Time.time + ((WaitForSeconds)wait).seconds : 0;
			r.operation = wait as AsyncOperation;
			return true;
		}

		/// <summary>
		/// No OnDestroy or OnDisable is called on the removed behaviours, unlike Unity.
		/// </summary>
		internal static void DestroyNow(Object o) {
			if (o.destroyed) return;
			GameObject go = o as GameObject;
			if (go != null) {
				foreach (Transform c in go.transform.children.ToArray()) DestroyNow(c.gameObject);
				foreach (Component c in go.components) c.destroyed = true;
				go.transform.SetParent(null);
				objects.Remove(go);
			} else if (!(o is Transform)) {
				((Component)o).gameObject.components.Remove((Component)o);
			} else {
				return;
			}
			o.destroyed = true;
		}

		internal static void Frame(float deltaTime) {
			Time.frameCount++;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			for (bool again = true; again; ) {
				again = false;
				foreach (MonoBehaviour b in behaviours.ToArray()) {
					if (!b.started && b.awoken && Running(b)) { b.started = true; again = true; Call(b, "Start", null); }
				}
			}
			Physics.Step();
			// Unity also calls FixedUpdate with physics and LateUpdate after Update; this loop
			// calls neither.
			foreach (MonoBehaviour b in behaviours.ToArray()) if (b.started && Running(b)) Call(b, "Update", null);
			foreach (Invocation i in invokes.ToArray()) {
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (Time.time < i.due || !invokes.Contains(i)) continue;
				if (i.repeat < 0) invokes.Remove(i); else i.due += i.repeat;
				Call(i.owner, i.method, null);
			}
			foreach (Routine r in routines.ToArray()) {
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
				if (r.frame == Time.frameCount || Time.time < r.until || (r.operation != null && !r.operation.isDone)) continue;
				if (!Resume(r)) routines.Remove(r);
			}
			Host.Labels.Clear();
			// OnGUI is called once per frame here, while Unity calls it once per GUI event,
			// usually several times a frame.
			foreach (MonoBehaviour b in behaviours.ToArray()) if (Running(b)) Call(b, "OnGUI", null);
			EndFrame();
		}

		static void EndFrame() {
			foreach (KeyValuePair<Object, float> d in destroys.ToArray()) {
				if (d.Value <= Time.time) { destroys.Remove(d); DestroyNow(d.Key); }
			}
			behaviours.RemoveAll(b => b.destroyed);
			foreach (AsyncOperation op in loading.ToArray()) {
				if (op.progress >= 0.9f) { loading.Remove(op); pendingLevel = op.level; op.isDone = true; op.progress = 1; }
				else op.progress += 0.3f;
			}
			if (pendingLevel < 0) return;
			int level = pendingLevel;
			pendingLevel = -1;
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			behaviours.Clear();
			invokes.Clear();
			routines.Clear();
			destroys.Clear();
			Application.loadedLevel = level;
			building = true;
			levels[level]();
			building = false;
			foreach (GameObject root in Roots()) Activate(root);
		}
	}

	/// <summary>
	/// The host's side, which Unity's player does: register level builders, run frames, set the
	/// input axes, list the root objects, read what GUI.Label showed in the last frame and whether
	/// Application.Quit ran.
	/// </summary>
	public static class Host {
		public static List<string> Labels = new List<string>();
		public static bool Quitting;
		public static void AddLevel(int index, Action build) { World.levels[index] = build; }
		public static void Frame(float deltaTime) { World.Frame(deltaTime); }
		public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }
		public static List<GameObject> Roots() { return World.Roots(); }
	}
}
