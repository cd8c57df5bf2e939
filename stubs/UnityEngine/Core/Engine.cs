// Part of the engine stand-in: the object registry, the lifecycle calls, Instantiate and Destroy, and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
	internal sealed class BuildContext
	{
		internal bool asAsset;
		internal readonly List<Component> created = new List<Component>();
		internal readonly Dictionary<GameObject, int> depth = new Dictionary<GameObject, int>();
	}

	internal static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<KeyValuePair<Object, float>> delayedDestroy = new List<KeyValuePair<Object, float>>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		internal static BuildContext building;
		internal static string pendingLoad;
		internal static bool pendingAdditive;
		internal static AsyncOperation pendingOperation;

		sealed class InvokeEntry
		{
			internal MonoBehaviour target;
			internal string method;
			internal float time;
			internal float repeat;
		}

		internal static void Reset()
		{
			// As Unity does on quit, the scene's scripts get OnDisable and OnDestroy (so static events
			// let go of them) before the objects go.
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parentTransform == null)
				{
					try
					{
						DestroyNow(go);
					}
					catch (Exception)
					{
					}
				}
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			objects.Clear();
			destroyQueue.Clear();
			delayedDestroy.Clear();
			invokes.Clear();
			Coroutines.running.Clear();
			building = null;
			pendingLoad = null;
			pendingOperation = null;
		}

		internal static void Register(GameObject go)
		{
			if (!go.isAsset)
				objects.Add(go);
		}

		internal static List<GameObject> SceneObjects()
		{
			objects.RemoveAll(g => g.destroyed);
			return new List<GameObject>(objects);
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name, false);
				if (t != null && typeof(Component).IsAssignableFrom(t))
					return t;
			}
			return null;
		}

		// --- lifecycle ---

		internal static Component AddComponentRaw(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = go;
			go.components.Add(c);
			if (building != null)
				building.created.Add(c);
			return c;
		}

		internal static void ComponentAdded(Component c)
		{
			if (building != null || !c.owner.activeInHierarchy)
				return;
			Wake(c);
		}

		static void Call(Component c, string method)
		{
			if (c is MonoBehaviour && !c.destroyed)
				Messages.Invoke(c, method, null, false);
		}

		// Awake once, then OnEnable when enabled: what Unity does when a script becomes active.
		static void Wake(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake");
			}
			Behaviour b = c as Behaviour;
			if (b != null && b.enabledState && b.owner.activeInHierarchy && !b.destroyed)
				Call(c, "OnEnable");
		}

		// Objects below go whose own active chain up to go is on: they follow go's state.
		static List<GameObject> Affected(GameObject go)
		{
			List<GameObject> list = new List<GameObject>();
			Walk(go, list);
			return list;
		}

		static void Walk(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelfState)
					Walk(child.gameObject, list);
		}

		internal static void ActiveChanged(GameObject go, bool before)
		{
			if (building != null || go.isAsset)
				return;
			bool after = go.activeInHierarchy;
			if (before == after)
				return;
			foreach (GameObject g in Affected(go))
			{
				foreach (Component c in g.components.ToArray())
				{
					if (after)
						Wake(c);
					else if (c is Behaviour && ((Behaviour)c).enabledState)
						Call(c, "OnDisable");
				}
				if (!after)
					Coroutines.StopAll(g);
			}
		}

		internal static void EnabledChanged(Behaviour b, bool before)
		{
			if (building != null || b.owner == null || b.owner.isAsset)
				return;
			bool after = b.isActiveAndEnabled;
			if (before == after)
				return;
			if (after)
				Wake(b);
			else
				Call(b, "OnDisable");
		}

		// --- building scenes and prefabs ---

		internal static void Build(Action build, bool asAsset)
		{
			BuildContext previous = building;
			BuildContext ctx = new BuildContext { asAsset = asAsset };
			building = ctx;
			try
			{
				build();
				for (int i = 0; i < ctx.created.Count; i++)
					Serialization.ApplyDefaults(ctx.created[i], ctx);
			}
			finally
			{
				building = previous;
			}
			if (!asAsset)
				Activate(ctx.created);
		}

		static void Activate(List<Component> created)
		{
			foreach (Component c in created.ToArray())
				if (!c.destroyed && c.owner.activeInHierarchy)
					Wake(c);
		}

		// --- Instantiate and Destroy ---

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
				return original.CloneShallow();
			BuildContext previous = building;
			BuildContext ctx = new BuildContext { asAsset = false };
			building = ctx;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy;
			try
			{
				copy = CloneHierarchy(source, null, map);
				copy.name = source.name + "(Clone)";
				copy.transform.localPosition = position ?? source.transform.position;
				copy.transform.localRotation = rotation ?? source.transform.rotation;
				foreach (KeyValuePair<Object, Object> pair in map.ToArray())
					if (pair.Key is Component && !(pair.Key is Transform))
						Serialization.CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			finally
			{
				building = previous;
			}
			if (previous != null)
				previous.created.AddRange(ctx.created);
			else
				Activate(ctx.created);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CloneHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.layer = source.layer;
			copy.tag = source.tag;
			copy.activeSelfState = source.activeSelfState;
			map[source] = copy;
			Transform st = source.transform, ct = copy.transform;
			map[st] = ct;
			ct.localPosition = st.localPosition;
			ct.localRotation = st.localRotation;
			ct.localScale = st.localScale;
			if (parent != null)
			{
				ct.parentTransform = parent;
				parent.children.Add(ct);
			}
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed)
					continue;
				Component cc = AddComponentRaw(copy, c.GetType());
				if (c is Behaviour)
					((Behaviour)cc).enabledState = ((Behaviour)c).enabledState;
				map[c] = cc;
			}
			foreach (Transform child in st.children.ToArray())
				CloneHierarchy(child.gameObject, ct, map);
			return copy;
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (obj == null)
				return;
			if (delay > 0f)
				delayedDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
			else if (!destroyQueue.Contains(obj))
				destroyQueue.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null)
			{
				bool wasActive = go.activeInHierarchy;
				foreach (Transform child in go.transform.children.ToArray())
					DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray())
					Teardown(c, wasActive);
				Coroutines.StopAll(go);
				CancelInvokes(go);
				if (go.transform.parentTransform != null)
					go.transform.parentTransform.children.Remove(go.transform);
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (comp != null)
			{
				// Destroying a Transform is silently ignored here; Unity refuses it too, but logs
				// an error saying to destroy the GameObject instead.
				if (comp is Transform)
					return;
				Teardown(comp, comp.owner.activeInHierarchy);
				comp.owner.components.Remove(comp);
			}
			else
				obj.destroyed = true;
		}

		static void Teardown(Component c, bool wasActive)
		{
			if (wasActive && c is Behaviour && ((Behaviour)c).enabledState && c.awoken)
				Call(c, "OnDisable");
			if (c.awoken)
				Call(c, "OnDestroy");
			if (c is MonoBehaviour)
			{
				Coroutines.Stop((MonoBehaviour)c, x => true);
				CancelInvoke((MonoBehaviour)c, null);
			}
			c.destroyed = true;
		}

		static void FlushDestroyQueue()
		{
			for (int i = delayedDestroy.Count - 1; i >= 0; i--)
				if (delayedDestroy[i].Value <= Time.time)
				{
					Object o = delayedDestroy[i].Key;
					delayedDestroy.RemoveAt(i);
					Destroy(o, 0f);
				}
			while (destroyQueue.Count > 0)
			{
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				DestroyNow(o);
			}
		}

		// --- Invoke ---

		internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
		{
			invokes.Add(new InvokeEntry { target = target, method = method, time = Time.time + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			invokes.RemoveAll(e => ReferenceEquals(e.target, target) && (method == null || e.method == method));
		}

		static void CancelInvokes(GameObject go)
		{
			invokes.RemoveAll(e => ReferenceEquals(e.target.owner, go));
		}

		internal static bool IsInvoking(MonoBehaviour target, string method)
		{
			return invokes.Any(e => ReferenceEquals(e.target, target) && (method == null || e.method == method));
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				if (e.time > Time.time || !invokes.Contains(e))
					continue;
				if (e.repeat > 0f)
					e.time += e.repeat;
				else
					invokes.Remove(e);
				if (!e.target.destroyed && e.target.isActiveAndEnabled)
					Messages.Invoke(e.target, e.method, null, false);
			}
		}

		// --- scenes ---

		internal static void RequestLoad(string name, bool additive, AsyncOperation operation)
		{
			pendingLoad = name;
			pendingAdditive = additive;
			pendingOperation = operation;
		}

		internal static void LoadNow(string name, bool additive)
		{
			Action build;
			if (!Host.Scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it is not in the host's scene table.");
				return;
			}
			if (!additive)
			{
				foreach (GameObject go in SceneObjects())
					if (go.transform.parentTransform == null && !go.transform.root.gameObject.keepOnLoad)
						DestroyNow(go);
				Application.loadedLevelName = name;
				Time.levelLoadTime = Time.time;
			}
			Build(build, false);
		}

		// --- the frame ---

		static IEnumerable<MonoBehaviour> Running()
		{
			foreach (GameObject go in SceneObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && !b.destroyed && b.enabledState && b.owner.activeInHierarchy)
						yield return b;
				}
			}
		}

		static void CallAll(string method, bool startedOnly)
		{
			foreach (MonoBehaviour b in Running().ToList())
			{
				if (startedOnly && !b.started)
					continue;
				if (!b.destroyed && b.isActiveAndEnabled && Messages.Find(b.GetType(), method, false) != null)
					Call(b, method);
			}
		}

		static void StartPending()
		{
			for (int round = 0; round < 10; round++)
			{
				List<MonoBehaviour> pending = Running().Where(b => b.awoken && !b.started).ToList();
				if (pending.Count == 0)
					return;
				foreach (MonoBehaviour b in pending)
				{
					if (b.started || !b.isActiveAndEnabled)
						continue;
					b.started = true;
					Call(b, "Start");
				}
			}
		}

		internal static void WaitPending()
		{
			lock (Host.PendingWork)
			{
				Task[] tasks = Host.PendingWork.ToArray();
				if (tasks.Length > 0)
					Task.WaitAll(tasks, TimeSpan.FromSeconds(30));
				Host.PendingWork.RemoveAll(t => t.IsCompleted);
			}
		}

		internal static void Frame()
		{
			WaitPending();
			if (pendingLoad != null)
			{
				string name = pendingLoad;
				AsyncOperation op = pendingOperation;
				pendingLoad = null;
				pendingOperation = null;
				// The scene is built whole at the start of this frame, and op is marked done right
				// away; Unity's async loads run in the background and may take several frames.
				LoadNow(name, pendingAdditive);
				if (op != null)
					op.done = true;
			}
			Time.Advance();
			StartPending();
			// Runs FixedUpdate exactly once per frame, unlike Unity, which runs it on a fixed
			// timestep, so zero or several times in a frame.
			CallAll("FixedUpdate", true);
			Physics2D.StepContacts();
			CallAll("Update", true);
			Animator.StepAll();
			RunInvokes();
			Coroutines.Resume(false);
			StartPending();
			CallAll("LateUpdate", true);
			Coroutines.Resume(true);
			FlushDestroyQueue();
			Input.EndFrame();
		}

		internal static void SendToAll(string method, object arg)
		{
			foreach (MonoBehaviour b in Running().ToList())
				if (Messages.Find(b.GetType(), method, arg != null) != null)
					Messages.Invoke(b, method, arg, false);
		}
	}
}
