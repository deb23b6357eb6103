/*
 * The host's side of the engine stand-in: what the Unity player does around the scripts. It runs
 * frames of 1/60 s (Awake, Start, the pointer, Update, due invokes, coroutines, then destroys and
 * scene unloads), presses keys, drives the pointer, and keeps one log of all that is printed.
 * Not a Unity type: tests and the example call it to play the player's part.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class Pending { public MonoBehaviour target; public string method; public double due; public long order; }
		internal class Routine { public MonoBehaviour owner; public string name; public Stack<IEnumerator> stack = new Stack<IEnumerator>(); public double resume; }

		/// <summary>Everything printed: logs, scene loads, URLs, quit, analytics and ads.</summary>
		public static readonly List<string> Log = new List<string>();
		/// <summary>Remote settings as the service would give them.</summary>
		public static readonly Dictionary<string, int> Remote = new Dictionary<string, int>();
		/// <summary>Address prefixes that WWW replaces, for example a server's with a folder's.</summary>
		public static readonly Dictionary<string, string> UrlMap = new Dictionary<string, string>();
		/// <summary>While set, the ads service answers every load with no fill.</summary>
		public static bool NoFill;
		public static int Frames { get; private set; }
		public static double Now => Frames / 60.0;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static readonly List<Routine> coroutines = new List<Routine>();
		internal static readonly List<Action> nextFrame = new List<Action>();
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysPressed = new HashSet<KeyCode>();
		internal static long order;
		static GameObject held;
		static bool unloadScene;

		/// <summary>Starts an empty world: every object is destroyed and every setting cleared.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects) MarkDestroyed(g);
			objects.Clear(); behaviours.Clear(); destroyQueue.Clear(); invokes.Clear(); coroutines.Clear(); nextFrame.Clear();
			Log.Clear(); Remote.Clear(); UrlMap.Clear(); PlayerPrefs.ints.Clear(); keysDown.Clear(); keysPressed.Clear();
			NoFill = false; Frames = 0; held = null; unloadScene = false;
			Random.source = new System.Random(1);
			Input.mousePosition = Vector3.zero;
			Application.identifier = "com.example.doctorgame";
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Application.loadedLevel = 0;
			Screen.orientation = ScreenOrientation.LandscapeLeft;
			GoogleMobileAds.Api.RewardBasedVideoAd.instance = null;
		}

		public static void Print(string line)
		{
			Console.WriteLine(line);
			Log.Add(line);
		}

		/// <summary>Runs as many frames as the seconds take.</summary>
		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Frame();
		}

		public static void Frame()
		{
			Frames++;
			keysDown = keysPressed;
			keysPressed = new HashSet<KeyCode>();
			Action[] answers = nextFrame.ToArray();
			nextFrame.Clear();
			foreach (Action a in answers) a();
			for (int i = 0; i < behaviours.Count; i++)
			{
				MonoBehaviour b = behaviours[i];
				if (!b.awoke && !b.destroyed && b.gameObject.activeInHierarchy) { b.awoke = true; Call(b, "Awake"); }
			}
			MonoBehaviour[] running = behaviours.Where(Ready).ToArray();
			foreach (MonoBehaviour b in running)
				if (!b.started && Ready(b)) { b.started = true; Call(b, "Start"); }
			if (held) Send(held, "OnMouseDrag");
			foreach (MonoBehaviour b in running)
				if (b.started && Ready(b)) Call(b, "Update");
			foreach (Pending p in invokes.Where(p => p.due <= Now + 1e-6).OrderBy(p => p.due).ThenBy(p => p.order).ToArray())
			{
				invokes.Remove(p);
				if (p.target) Call(p.target, p.method);
			}
			foreach (Routine r in coroutines.ToArray())
			{
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) coroutines.Remove(r);
				else if (r.resume <= Now + 1e-6 && coroutines.Contains(r)) Step(r);
			}
			EndFrame();
		}

		static bool Ready(MonoBehaviour b) => b.awoke && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

		static void EndFrame()
		{
			foreach (Object o in destroyQueue.ToArray())
			{
				if (o is GameObject g) { g.transform.parent = null; MarkDestroyed(g); }
				else if (o is Component c) { c.gameObject.components.Remove(c); c.destroyed = true; }
			}
			destroyQueue.Clear();
			if (unloadScene)
			{
				unloadScene = false;
				foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keep).ToArray()) MarkDestroyed(g);
			}
			objects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
		}

		static void MarkDestroyed(GameObject g)
		{
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
			foreach (Transform t in g.transform.children) MarkDestroyed(t.gameObject);
		}

		internal static void LoadScene(object scene)
		{
			Print("LoadScene " + scene);
			unloadScene = true;
		}

		/// <summary>Presses the pointer where the point is, on the nearest object whose box holds it.</summary>
		public static void Press(Vector3 point)
		{
			Input.mousePosition = point;
			held = Active
				.Select(g => g.GetComponent<BoxCollider>()).Where(c => c != null && c.enabled && Holds(c.bounds, point))
				.OrderBy(c => c.bounds.center.z).FirstOrDefault()?.gameObject;
			if (held) Send(held, "OnMouseDown");
		}

		static bool Holds(Bounds b, Vector3 p) => p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y;

		public static void Move(Vector3 point) => Input.mousePosition = point;

		public static void Release()
		{
			if (held) Send(held, "OnMouseUp");
			held = null;
		}

		/// <summary>The key reads as pressed down in the next frame.</summary>
		public static void PressKey(KeyCode key) => keysPressed.Add(key);

		/// <summary>The live objects that are active in the hierarchy, in the order they were made.</summary>
		internal static IEnumerable<GameObject> Active => objects.Where(g => !g.destroyed && g.activeInHierarchy);

		internal static IEnumerable<Object> Live(Type t) => Active.SelectMany(g => g.components).Where(c => !c.destroyed && t.IsInstanceOfType(c));

		internal static void Send(GameObject g, string method)
		{
			if (!g || !g.activeInHierarchy) return;
			MonoBehaviour[] receivers = g.components.OfType<MonoBehaviour>().Where(b => !b.destroyed && Find(b, method) != null).ToArray();
			if (receivers.Length == 0 && !method.StartsWith("OnMouse")) Print("SendMessage " + method + " has no receiver!");
			foreach (MonoBehaviour b in receivers) Call(b, method);
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		static MethodInfo Find(MonoBehaviour b, string method)
		{
			if (methods.TryGetValue((b.GetType(), method), out MethodInfo found)) return found;
			for (Type t = b.GetType(); t != null && found == null; t = t.BaseType)
				found = t.GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			return methods[(b.GetType(), method)] = found;
		}

		/// <summary>Calls a message on a behaviour, as the player does; what it throws is logged.</summary>
		internal static object Call(MonoBehaviour b, string method)
		{
			try
			{
				return Find(b, method)?.Invoke(b, null);
			}
			catch (TargetInvocationException e)
			{
				Print("Exception " + e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + b.GetType().Name + "." + method + "\n" + e.InnerException.StackTrace);
				return null;
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) return;
			Routine r = new Routine { owner = owner, name = name };
			r.stack.Push(routine);
			coroutines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			while (r.stack.Count > 0)
			{
				bool more;
				try { more = r.stack.Peek().MoveNext(); }
				catch (Exception e) { Print("Exception " + e.GetType().Name + ": " + e.Message + " in " + r.owner.GetType().Name + " coroutine\n" + e.StackTrace); more = false; r.stack.Clear(); }
				if (!more) { if (r.stack.Count > 0) r.stack.Pop(); continue; }
				object y = r.stack.Peek().Current;
				if (y is IEnumerator inner) { r.stack.Push(inner); continue; }
				r.resume = Now + (y is WaitForSeconds w ? w.seconds : 1e-3);
				return;
			}
			coroutines.Remove(r);
		}
	}
}
