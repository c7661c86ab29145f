// Stand-in for the Unity player's frame loop (the Unity engine, which no registry serves). A step:
// Start before the first Update, FixedUpdate, the physics step (triggers), Update, coroutines,
// LateUpdate, clips and animations, end-of-frame coroutines, then a pending scene load. Messages
// are found by name on the class as Unity does (any access, the most derived declaration); an
// exception in one is printed and the loop goes on. Destroyed objects go at the end of each phase.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Builds scene n: what a scene file would hold (objects, components, inspector values).</summary>
		public static Action<int> sceneBuilder;
		/// <summary>Every exception that a message, a coroutine or a clip callback threw.</summary>
		public static readonly List<Exception> exceptions = new List<Exception>();
		public static int frameCount;
		public static int loadedLevel;
		internal static int? pendingLevel;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
		static bool loading;

		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		/// <summary>Takes a built object and its children out of the scene: a prefab.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			go.prefab = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
			return go;
		}

		public static void LoadLevel(int level)
		{
			EndScene();
			loadedLevel = level;
			loading = true;
			try { sceneBuilder(level); } finally { loading = false; }
			foreach (GameObject go in objects.ToArray()) AwakeTree(go);
			Flush();
		}

		/// <summary>Every scene object is destroyed (OnDestroy), with its coroutines and pending load.</summary>
		static void EndScene()
		{
			pendingLevel = null;
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			coroutines.Clear();
			destroyQueue.Clear();
		}

		/// <summary>Ends the scene and clears the engine's state: a fresh start.</summary>
		public static void Reset()
		{
			EndScene();
			exceptions.Clear();
			PlayerPrefs.All.Clear();
			Physics.Reset();
			Input.SetTouches();
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
		}

		public static void Step(float deltaTime)
		{
			frameCount++;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (Component c in Live(false))
				if (!c.started) {
					c.started = true;
					Invoke(c, "Start", null);
				}
			Phase("FixedUpdate");
			Physics.Step();
			Flush();
			Phase("Update");
			RunCoroutines(false);
			Phase("LateUpdate");
			foreach (Component c in Live(false)) Guard(() => c.Tick(Time.deltaTime));
			Flush();
			RunCoroutines(true);
			if (pendingLevel.HasValue) LoadLevel(pendingLevel.Value);
		}

		static List<Component> Live(bool started)
		{
			List<Component> live = new List<Component>();
			foreach (GameObject go in objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c.awoken && (!started || c.started) && !(c is Behaviour b && !b.enabled)) live.Add(c);
			return live;
		}

		static void Phase(string message)
		{
			foreach (Component c in Live(true))
				if (!c.destroyed && c.gameObject.activeInHierarchy) Invoke(c, message, null);
			Flush();
		}

		internal static void AwakeTree(GameObject go)
		{
			if (loading || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) Awake(c);
			foreach (Transform child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
		}

		internal static void Awake(Component c)
		{
			if (loading || c.awoken) return;
			c.awoken = true;
			Invoke(c, "Awake", null);
		}

		internal static MethodInfo FindMessage(Type type, string name)
		{
			string key = type.FullName + "." + name;
			if (messages.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) found = m;
			return messages[key] = found;
		}

		internal static void Invoke(Component c, string message, object argument)
		{
			MethodInfo m = FindMessage(c.GetType(), message);
			if (m != null) Guard(() => m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { argument }));
		}

		internal static void Guard(Action action)
		{
			try { action(); }
			catch (Exception e) {
				Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				exceptions.Add(inner);
				Debug.LogException(inner);
			}
		}

		static void Flush()
		{
			while (destroyQueue.Count > 0) {
				Object obj = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				if (obj is GameObject go) DestroyNow(go);
				else if (obj is Component c && !c.destroyed) {
					c.gameObject.components.Remove(c);
					DestroyComponent(c);
				}
			}
		}

		static void DestroyComponent(Component c)
		{
			c.destroyed = true;
			if (c.awoken) Invoke(c, "OnDestroy", null);
		}

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed) return;
			go.destroyed = true;
			objects.Remove(go);
			foreach (Component c in go.components) DestroyComponent(c);
			foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
			go.transform.SetParentLocal(null);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			co.lastFrame = frameCount;
			bool alive = false;
			Guard(() => alive = co.routine.MoveNext());
			co.done |= !alive;
			if (co.done) return;
			if (co.routine.Current is WaitForSeconds wait) co.resumeAt = Time.time + wait.seconds;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.done) continue;
				if (!co.owner || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
				object wait = co.routine.Current;
				if (endOfFrame != wait is WaitForEndOfFrame) continue;
				if (!endOfFrame && (co.lastFrame == frameCount || wait is WaitForSeconds && Time.time < co.resumeAt - 1e-6f)) continue;
				Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
			Flush();
		}
	}
}
