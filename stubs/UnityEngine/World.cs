// The engine stand-in's world: every object, the frame in Unity's order (Start, FixedUpdate and
// physics, Update, coroutines, Invoke, animation, LateUpdate, OnGUI, OnPostRender, end of frame,
// destroys, level loads) and the message calls by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class World
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		static List<Invocation> invokes = new List<Invocation>();
		static List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		internal static List<KeyValuePair<string, bool>> pendingLoads = new List<KeyValuePair<string, bool>>();
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static List<string> sceneOrder = new List<string>();
		internal static Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static HashSet<long> touching = new HashSet<long>();
		static List<GameObject> pendingActivation = new List<GameObject>();
		static int deferDepth, assetDepth;
		internal static bool inEndOfFrame;
		internal static string loadedScene = "";

		class Invocation { public MonoBehaviour owner; public string method; public float at; }

		internal static void Clear()
		{
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			foreach (GameObject g in prefabs.Values) g.destroyed = true;
			objects = new List<GameObject>(); routines = new List<Coroutine>(); invokes = new List<Invocation>();
			pendingDestroys = new List<KeyValuePair<Object, float>>(); pendingLoads = new List<KeyValuePair<string, bool>>();
			scenes = new Dictionary<string, Action>(); sceneOrder = new List<string>();
			prefabBuilders = new Dictionary<string, Func<GameObject>>(); prefabs = new Dictionary<string, GameObject>();
			touching = new HashSet<long>(); pendingActivation = new List<GameObject>();
			deferDepth = assetDepth = 0; inEndOfFrame = false; loadedScene = "";
		}

		internal static void Register(GameObject g)
		{
			if (assetDepth > 0) { g.isAsset = true; return; }
			objects.Add(g);
			if (deferDepth > 0) pendingActivation.Add(g);
		}

		internal static IEnumerable<GameObject> ActiveObjects() { return objects.Where(g => !g.destroyed && g.activeInHierarchy).ToList(); }

		internal static IEnumerable<Type> TypeChain(Type t)
		{
			for (; t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType) yield return t;
		}

		// ---- building: scenes, prefabs and instantiated copies wake only once they are complete ----

		internal static void Deferred(Action build)
		{
			deferDepth++;
			try { build(); }
			finally
			{
				if (--deferDepth == 0)
				{
					List<GameObject> woken = pendingActivation;
					pendingActivation = new List<GameObject>();
					foreach (GameObject g in woken) Sync(g);
				}
			}
		}

		internal static GameObject BuildAsset(Func<GameObject> build)
		{
			assetDepth++;
			try { return build(); } finally { assetDepth--; }
		}

		internal static Component AddComponent(GameObject g, Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new[] { r.m_Type0, r.m_Type1 })
					if (t != null && g.GetComponent(t) == null) AddComponent(g, t);
			Component c = Attach(g, type);
			if (deferDepth == 0 && !g.isAsset) Sync(g);
			return c;
		}

		static Component Attach(GameObject g, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			if (c is MonoBehaviour) InitSerialized(c, 0);
			c.go = g;
			g.components.Add(c);
			return c;
		}

		internal static void RefreshActive(GameObject g)
		{
			if (g.isAsset) return;
			if (deferDepth > 0) { pendingActivation.Add(g); return; }
			foreach (Transform t in g.transform.SelfAndDescendants().ToList()) Sync(t.go);
		}

		internal static void RefreshEnable(Behaviour b)
		{
			if (b.go.isAsset) return;
			if (deferDepth > 0) { pendingActivation.Add(b.go); return; }
			Sync(b.go);
		}

		// Brings each component's Awake/OnEnable/OnDisable state in line with its object's state.
		static void Sync(GameObject g)
		{
			if (g.destroyed || g.isAsset) return;
			foreach (Component c in g.components.ToList())
			{
				if (c.destroyed) continue;
				bool active = g.activeInHierarchy;
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null)
				{
					if (active && !(c is Transform)) c.EngineAwake();
					c.EngineEnable(active && c.EnabledForMessages);
					continue;
				}
				if (active)
				{
					if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
					if (mb.enabled && !mb.enableSent && !mb.destroyed && g.activeInHierarchy) { mb.enableSent = true; Call(mb, "OnEnable"); }
					else if (!mb.enabled && mb.enableSent) { mb.enableSent = false; Call(mb, "OnDisable"); }
				}
				else
				{
					foreach (Coroutine r in mb.coroutines) r.stopped = true;
					if (mb.enableSent) { mb.enableSent = false; Call(mb, "OnDisable"); }
				}
			}
		}

		// ---- messages ----

		static Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

		// The most derived method of that name with no parameter or one; with a value to pass, the
		// overload that takes one is preferred.
		internal static MethodInfo FindMethod(Type type, string name, bool withValue = false)
		{
			string key = type.FullName + ":" + name + ":" + withValue;
			MethodInfo m;
			if (methodCache.TryGetValue(key, out m)) return m;
			foreach (Type t in TypeChain(type))
			{
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length == (withValue ? 1 : 0) ? 0 : 1).FirstOrDefault();
				if (m != null) break;
			}
			methodCache[key] = m;
			return m;
		}

		internal static bool Call(MonoBehaviour mb, string name, object arg = null)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, arg != null);
			if (m == null) return false;
			Invoke(mb, m, arg);
			return true;
		}

		internal static object Invoke(MonoBehaviour mb, MethodInfo m, object arg)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[ps.Length];
			if (ps.Length == 1) args[0] = Convert(arg, ps[0].ParameterType);
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}

		static object Convert(object arg, Type t)
		{
			if (arg == null || t.IsInstanceOfType(arg)) return arg ?? (t.IsValueType ? Activator.CreateInstance(t) : null);
			if (arg is IConvertible && (t.IsPrimitive || t == typeof(string))) return System.Convert.ChangeType(arg, t, System.Globalization.CultureInfo.InvariantCulture);
			return t.IsValueType ? Activator.CreateInstance(t) : null;
		}

		internal static bool Send(GameObject g, string name, object arg, bool includeDisabled)
		{
			bool found = false;
			foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
			{
				if (mb.destroyed || (!includeDisabled && !mb.enabled)) continue;
				found |= Call(mb, name, arg);
			}
			return found;
		}

		static List<MonoBehaviour> Behaviours(bool started)
		{
			return objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>()
				.Where(mb => !mb.destroyed && mb.enabled && mb.awoken && mb.started == started).ToList();
		}

		static void Broadcast(string name)
		{
			foreach (MonoBehaviour mb in Behaviours(true))
				if (!mb.destroyed && mb.isActiveAndEnabled) Call(mb, name);
		}

		// ---- the frame ----

		internal static void Frame()
		{
			Time.BeginFrame();
			Input.BeginFrame();
			foreach (Component c in objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components).ToList())
				if (!c.destroyed && !(c is MonoBehaviour)) c.EngineFrame(Time.deltaTime, Time.unscaledDeltaTime);

			foreach (MonoBehaviour mb in Behaviours(false))
				if (!mb.destroyed && mb.isActiveAndEnabled && !mb.started) { mb.started = true; Call(mb, "Start"); }

			Time.fixedAccumulator += Time.deltaTime;
			while (Time.fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
			{
				Time.fixedAccumulator -= Time.fixedDeltaTime;
				Time.inFixedStep = true;
				Broadcast("FixedUpdate");
				foreach (Rigidbody rb in objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody>()).ToList())
					rb.Step(Time.fixedDeltaTime);
				Time.inFixedStep = false;
			}
			PhysicsPass();

			Broadcast("Update");
			ResumeRoutines(false);
			RunInvokes();
			foreach (Animation a in objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.GetComponents<Animation>()).ToList())
				if (a.enabled && !a.destroyed) a.Advance(Time.deltaTime);
			Broadcast("LateUpdate");
			GUI.BeginPass();
			Broadcast("OnGUI");
			GUI.EndPass();
			foreach (Camera cam in objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.GetComponents<Camera>()).ToList())
			{
				if (!cam.enabled || cam.destroyed) continue;
				Camera.current = cam;
				Send(cam.gameObject, "OnPostRender", null, false);
				Camera.current = null;
			}
			inEndOfFrame = true;
			ResumeRoutines(true);
			inEndOfFrame = false;
			// Scheduled destroys run here at the very end of the frame, after OnPostRender and the
			// end-of-frame coroutines, while Unity carries them out after the Update loop and
			// before rendering. So here an object passed to Destroy still answers in LateUpdate,
			// OnGUI and OnPostRender of that same frame.
			foreach (KeyValuePair<Object, float> d in pendingDestroys.ToList())
			{
				if (d.Value > Time.time + 1e-5f) continue;
				pendingDestroys.Remove(d);
				if (d.Key) DestroyNow(d.Key);
			}
			LoadPending();
			Input.EndFrame();
		}

		// ---- coroutines and invokes ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = name };
			owner.coroutines.Add(c);
			routines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			c.waitingFor = null;
			if (c.stopped || !c.owner) { Finish(c); return; }
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); Finish(c); return; }
			if (!more || c.stopped) { Finish(c); return; }
			object y = c.routine.Current;
			if (y is IEnumerator) y = StartCoroutine(c.owner, (IEnumerator)y, null);
			if (y is WaitForSeconds) c.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
			c.yieldFrame = Time.frameCount;
			c.waitingFor = y;
		}

		static void Finish(Coroutine c)
		{
			c.finished = true;
			routines.Remove(c);
			if (c.owner != null) c.owner.coroutines.Remove(c);
		}

		static void ResumeRoutines(bool endOfFrame)
		{
			foreach (Coroutine c in routines.ToList())
			{
				if (c.finished) continue;
				if (c.stopped || !c.owner || !c.owner.gameObject.activeInHierarchy) { Finish(c); continue; }
				object w = c.waitingFor;
				bool ready;
				if (w is WaitForEndOfFrame) ready = endOfFrame;
				else if (endOfFrame) ready = false;
				else if (w is WaitForSeconds) ready = Time.time >= c.resumeAt - 1e-5f && Time.frameCount > c.yieldFrame;
				else if (w is Coroutine) ready = ((Coroutine)w).finished;
				else ready = Time.frameCount > c.yieldFrame;
				if (ready) Step(c);
			}
		}

		internal static void AddInvoke(MonoBehaviour mb, string method, float time)
		{
			invokes.Add(new Invocation { owner = mb, method = method, at = Time.time + time });
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToList())
			{
				if (!i.owner) { invokes.Remove(i); continue; }
				if (Time.time < i.at - 1e-5f) continue;
				invokes.Remove(i);
				Call(i.owner, i.method);
			}
		}

		// ---- physics: overlapping bounds give trigger and collision messages ----

		static void PhysicsPass()
		{
			List<Collider> cols = objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>())
				.Where(c => c.enabled).ToList();
			HashSet<long> now = new HashSet<long>();
			var exits = new List<KeyValuePair<Collider, Collider>>();
			var enters = new List<KeyValuePair<Collider, Collider>>();
			Bounds[] bounds = cols.Select(c => c.bounds).ToArray();
			for (int i = 0; i < cols.Count; i++)
			{
				Rigidbody ri = cols[i].attachedRigidbody;
				for (int j = i + 1; j < cols.Count; j++)
				{
					Rigidbody rj = cols[j].attachedRigidbody;
					if ((ri == null && rj == null) || (ri != null && ri == rj)) continue;
					long key = PairKey(cols[i], cols[j]);
					// Contact is judged only by whether the two colliders' bounds boxes intersect,
					// whatever their shapes, so two shapes whose boxes overlap but which don't
					// touch still count as touching; Unity tests the real shapes.
					bool overlap = bounds[i].Intersects(bounds[j]);
					if (overlap) { now.Add(key); if (!touching.Contains(key)) enters.Add(new KeyValuePair<Collider, Collider>(cols[i], cols[j])); }
				}
			}
			Dictionary<int, Collider> byId = cols.ToDictionary(c => c.GetInstanceID());
			foreach (long key in touching)
			{
				if (now.Contains(key)) continue;
				Collider a, b;
				// A collider that was switched off or left the scene leaves silently, as in Unity.
				if (byId.TryGetValue((int)(key >> 32), out a) && byId.TryGetValue((int)(key & 0xffffffff), out b))
					exits.Add(new KeyValuePair<Collider, Collider>(a, b));
			}
			touching = now;
			// Only enter and exit messages are sent, once per frame after all fixed steps. Unity
			// also sends OnTriggerStay and OnCollisionStay on each physics step while a pair keeps
			// touching.
			foreach (var p in enters) Contact(p.Key, p.Value, true);
			foreach (var p in exits) Contact(p.Key, p.Value, false);
		}

		internal static void ForgetContacts(Collider c)
		{
			int id = c.GetInstanceID();
			touching.RemoveWhere(k => (int)(k >> 32) == id || (int)(k & 0xffffffff) == id);
		}

		static long PairKey(Collider a, Collider b)
		{
			int x = Math.Min(a.GetInstanceID(), b.GetInstanceID()), y = Math.Max(a.GetInstanceID(), b.GetInstanceID());
			return ((long)x << 32) | (uint)y;
		}

		static void Contact(Collider a, Collider b, bool enter)
		{
			if (a.isTrigger || b.isTrigger)
			{
				string msg = enter ? "OnTriggerEnter" : "OnTriggerExit";
				SendContact(a, msg, b);
				SendContact(b, msg, a);
			}
			else
			{
				string msg = enter ? "OnCollisionEnter" : "OnCollisionExit";
				SendContact(a, msg, new Collision(a, b));
				SendContact(b, msg, new Collision(b, a));
			}
		}

		static void SendContact(Collider c, string msg, object arg)
		{
			if (!c || !c.gameObject.activeInHierarchy) return;
			Send(c.gameObject, msg, arg, true);
			Rigidbody rb = c.attachedRigidbody;
			if (rb != null && rb.gameObject != c.gameObject) Send(rb.gameObject, msg, arg, true);
		}

		// ---- destroy ----

		internal static void ScheduleDestroy(Object o, float t) { pendingDestroys.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }

		internal static void DestroyNow(Object o)
		{
			GameObject g = o as GameObject;
			if (g != null)
			{
				List<Transform> all = g.transform.SelfAndDescendants().ToList();
				foreach (Transform t in all)
					foreach (MonoBehaviour mb in t.go.components.OfType<MonoBehaviour>().ToList())
						if (mb.enableSent) { mb.enableSent = false; Call(mb, "OnDisable"); }
				foreach (Transform t in all)
					foreach (MonoBehaviour mb in t.go.components.OfType<MonoBehaviour>().ToList())
						if (mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
				if (g.transform.parentTransform != null) g.transform.parentTransform.children.Remove(g.transform);
				foreach (Transform t in all)
				{
					t.go.destroyed = true;
					foreach (Component c in t.go.components) { c.destroyed = true; c.EngineEnable(false); StopRoutines(c); }
					objects.Remove(t.go);
				}
				return;
			}
			Component comp = o as Component;
			if (comp != null && !(comp is Transform))
			{
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null && mb.enableSent) { mb.enableSent = false; Call(mb, "OnDisable"); }
				if (mb != null && mb.awoken) Call(mb, "OnDestroy");
				comp.destroyed = true;
				comp.EngineEnable(false);
				StopRoutines(comp);
				comp.go.components.Remove(comp);
				return;
			}
			if (!(comp is Transform)) o.destroyed = true;
		}

		static void StopRoutines(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) foreach (Coroutine r in mb.coroutines) r.stopped = true;
		}

		// ---- scenes ----

		internal static void LoadPending()
		{
			while (pendingLoads.Count > 0)
			{
				KeyValuePair<string, bool> load = pendingLoads[0];
				pendingLoads.RemoveAt(0);
				LoadNow(load.Key, load.Value);
			}
			Application.loadingLevel = false;
		}

		internal static void LoadNow(string name, bool additive)
		{
			if (!additive)
				foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keepOnLoad && !g.destroyed).ToList())
					DestroyNow(g);
			loadedScene = name;
			Deferred(scenes[name]);
			Engine.RaiseSceneLoaded(name);
			if (!additive)
				foreach (GameObject g in ActiveObjects())
					Send(g, "OnLevelWasLoaded", sceneOrder.IndexOf(name), false);
		}

		// ---- Instantiate: a copy as Unity's serializer makes it ----

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (source == null)
			{
				Object copy = original.CloneAsset();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = null;
			Deferred(() =>
			{
				clone = CloneTree(source, map);
				foreach (var pair in map.ToList())
				{
					Component from = pair.Key as Component;
					if (from != null) ((Component)pair.Value).CopyFrom(from, map);
				}
				clone.name = source.name + "(Clone)";
				clone.transform.localPosition = position ?? source.transform.position;
				clone.transform.localRotation = rotation ?? source.transform.rotation;
			});
			return original is GameObject ? clone : map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(source.name);
			g.tag = source.tag; g.layer = source.layer; g.selfActive = source.selfActive;
			map[source] = g;
			map[source.transform] = g.transform;
			foreach (Component c in source.components)
				if (!(c is Transform) && !c.destroyed) map[c] = Attach(g, c.GetType());
			foreach (Transform child in source.transform.children)
			{
				GameObject cg = CloneTree(child.go, map);
				cg.transform.parentTransform = g.transform;
				g.transform.children.Add(cg.transform);
			}
			return g;
		}

		// Copies instance fields from one object to another of the same type; with serializedOnly,
		// only what Unity's serializer keeps (public or [SerializeField], of a serializable type).
		internal static void CopyFields(object from, object to, Dictionary<Object, Object> map, bool serializedOnly)
		{
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (serializedOnly && !IsSerialized(f)) continue;
					f.SetValue(to, serializedOnly ? CloneValue(f.GetValue(from), map, 0) : Remap(f.GetValue(from), map));
				}
			}
		}

		// As Unity's serializer leaves a new script: no serialized list, array, string or
		// serializable class field is null.
		static void InitSerialized(object o, int depth)
		{
			for (Type t = o.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!IsSerialized(f) || f.GetValue(o) != null) continue;
					Type ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(o, "");
					else if (ft.IsArray) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType) f.SetValue(o, Activator.CreateInstance(ft));
					else if (!typeof(Object).IsAssignableFrom(ft) && depth < 7 && ft.GetConstructor(Type.EmptyTypes) != null)
					{
						object v = Activator.CreateInstance(ft);
						InitSerialized(v, depth + 1);
						f.SetValue(o, v);
					}
				}
		}

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0) return false;
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) return false;
			return IsSerializableType(f.FieldType, 0);
		}

		static bool IsSerializableType(Type t, int depth)
		{
			if (t.IsArray) return depth == 0 && IsSerializableType(t.GetElementType(), 1);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return depth == 0 && IsSerializableType(t.GetGenericArguments()[0], 1);
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsGenericType || t.IsInterface || typeof(Delegate).IsAssignableFrom(t)) return false;
			if (t.IsValueType && t.Namespace == "UnityEngine") return true;
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			Object mapped;
			return (!ReferenceEquals(o, null) && map.TryGetValue(o, out mapped)) ? mapped : v;
		}

		static object CloneValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			if (v is Object) return Remap(v, map);
			Type t = v.GetType();
			if (t.IsArray)
			{
				Array a = (Array)v;
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CloneValue(a.GetValue(i), map, depth), i);
				return copy;
			}
			if (v is IList && t.IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)v) copy.Add(CloneValue(item, map, depth));
				return copy;
			}
			if (t.IsValueType && t.Namespace == "UnityEngine") return v;
			if (depth > 7) return null;
			object clone = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
				foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsStatic && (f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || f.IsDefined(typeof(SerializeField), true) || t.Namespace == "UnityEngine"))
						f.SetValue(clone, CloneValue(f.GetValue(v), map, depth + 1));
			return clone;
		}
	}
}
