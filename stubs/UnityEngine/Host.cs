// The stand-in's own driver, the part the Unity player plays around the scripts: the host program
// registers scenes and prefabs, loads a scene and runs frames with their input. Scripts' messages
// (Awake, Start, Update, OnDestroy, the 2D trigger and collision messages) are called by reflection
// in Unity's order; an exception in one is printed and the frame goes on, as in Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static TextWriter Out = Console.Out;
		public static bool quit { get; internal set; }
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<GameObject> pendingDestroy = new List<GameObject>();
		internal static string pendingScene;
		internal static bool buildingAsset;
		internal static int hold;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		// Ends what ran before and opens the PlayerPrefs kept in prefsFile.
		public static void Reset(string prefsFile)
		{
			foreach (GameObject o in objects.ToList()) DestroyNow(o);
			pendingDestroy.Clear();
			scenes.Clear();
			Resources.prefabs.Clear();
			pendingScene = null;
			quit = false;
			Time.time = Time.unscaledTime = 0;
			Time.timeScale = 1;
			Input.acceleration = default;
			PlayerPrefs.Open(prefsFile);
		}

		public static void AddScene(string name, Action build) => scenes[name] = build;

		// A prefab's objects stand outside the scene until Instantiate copies them.
		public static GameObject Prefab(Func<GameObject> build)
		{
			buildingAsset = true;
			try { return build(); }
			finally { buildingAsset = false; }
		}

		public static GameObject Prefab(string resourcePath, Func<GameObject> build) => Resources.prefabs[resourcePath] = Prefab(build);

		public static void LoadScene(string name)
		{
			if (!scenes.TryGetValue(name, out Action build))
			{
				Out.WriteLine("error: no scene named " + name);
				return;
			}
			foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.keep).ToList()) DestroyNow(o);
			Application.loadedLevelName = name;
			Out.WriteLine("scene: " + name);
			hold++;
			build();
			hold--;
			AwakePending();
		}

		public static void Frame(float step, Touch[] touches = null, params KeyCode[] keys)
		{
			Input.touches = touches ?? new Touch[0];
			Input.keysDown = keys;
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.unscaledTime += step;
			List<MonoBehaviour> running = behaviours.ToList();
			foreach (MonoBehaviour b in running)
			{
				if (b.awoken && !b.started && Runs(b))
				{
					b.started = true;
					Send(b, "Start");
				}
			}
			// Physics steps once per frame with the frame's scaled delta time, whereas Unity steps
			// it at its own fixed timestep; a longer frame here moves bodies in one larger step.
			StepPhysics(Time.deltaTime);
			foreach (MonoBehaviour b in running)
				if (b.started && Runs(b)) Send(b, "Update");
			foreach (GameObject o in pendingDestroy.ToList()) DestroyNow(o);
			pendingDestroy.Clear();
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				LoadScene(name);
			}
		}

		internal static IEnumerable<GameObject> Live() => objects.Where(o => !o.destroyed && o.activeInHierarchy);

		public static IEnumerable<GameObject> ActiveObjects() => Live().ToList();

		public static IEnumerable<string> Prefs() => PlayerPrefs.Lines();

		static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

		internal static void AwakePending()
		{
			if (hold > 0) return;
			foreach (MonoBehaviour b in behaviours.ToList())
			{
				if (b.awoken || b.destroyed || !b.gameObject.activeInHierarchy) continue;
				b.awoken = true;
				Send(b, "Awake");
			}
		}

		static void DestroyNow(GameObject o)
		{
			if (o.destroyed) return;
			foreach (Transform child in o.transform.children.ToList()) DestroyNow(child.gameObject);
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>())
				if (b.awoken) Send(b, "OnDestroy");
			o.destroyed = true;
			o.components.ForEach(c => c.destroyed = true);
			o.transform.SetParent(null);
			objects.Remove(o);
			behaviours.RemoveAll(b => b.gameObject == o);
		}

		static void Send(MonoBehaviour b, string message, object argument = null)
		{
			var key = (b.GetType(), message);
			if (!methods.TryGetValue(key, out MethodInfo method))
				methods[key] = method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return;
			try
			{
				method.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { argument });
			}
			catch (TargetInvocationException e)
			{
				Out.WriteLine($"error: {e.InnerException.GetType().Name} in {b.GetType().Name}.{message}: {e.InnerException.Message}");
			}
		}

		static void SendAll(GameObject o, string message, object argument)
		{
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList()) Send(b, message, argument);
		}

		// Plain 2D physics: gravity, forces and area effectors move the bodies; a body whose solid collider
		// overlaps a solid one with no body of its own rests there, bodies pass through each other, and
		// overlaps that begin or go on send the trigger and collision messages to both objects.
		static void StepPhysics(float dt)
		{
			List<GameObject> live = Live().ToList();
			List<Collider2D> colliders = live.SelectMany(o => o.components.OfType<Collider2D>()).ToList();
			Rigidbody2D[] bodies = colliders.Select(c => c.GetComponent<Rigidbody2D>()).ToArray();
			List<Collider2D> statics = colliders.Where((c, i) => bodies[i] == null && !c.isTrigger).ToList();
			foreach (AreaEffector2D effector in live.SelectMany(o => o.components.OfType<AreaEffector2D>()).Where(e => e.enabled))
			{
				Collider2D area = effector.GetComponent<Collider2D>();
				for (int i = 0; i < colliders.Count; i++)
					if (bodies[i] != null && area != null && colliders[i].gameObject != effector.gameObject && area.Overlaps(colliders[i]))
						bodies[i].AddForce(new Vector2(effector.forceMagnitude, 0));
			}
			foreach (Rigidbody2D body in live.SelectMany(o => o.components.OfType<Rigidbody2D>()))
			{
				body.velocity += (new Vector2(0, -9.81f * body.gravityScale) + body.force * (1 / body.mass)) * dt;
				body.angularVelocity += body.torque / body.mass * dt;
				body.force = default;
				body.torque = 0;
				if (body.gameObject.components.OfType<Collider2D>().Any(own => !own.isTrigger && statics.Any(own.Overlaps)))
				{
					body.velocity = new Vector2(0, 0);
					continue;
				}
				body.transform.position += (Vector3)(body.velocity * dt);
				body.transform.localRotation *= Quaternion.Euler(0, 0, body.angularVelocity * dt);
			}
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				if (bodies[i] == null) continue;
				for (int j = 0; j < colliders.Count; j++)
				{
					Collider2D a = colliders[Math.Min(i, j)], b = colliders[Math.Max(i, j)];
					if (i == j || (bodies[j] != null && j < i) || a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
					now.Add((a, b));
					bool began = !touching.Contains((a, b));
					// Unlike Unity, this stub never sends OnTriggerExit2D, OnCollisionStay2D or
					// OnCollisionExit2D; a pair that stops overlapping is simply left out of
					// touching.
					if (a.isTrigger || b.isTrigger)
					{
						string message = began ? "OnTriggerEnter2D" : "OnTriggerStay2D";
						SendAll(a.gameObject, message, b);
						SendAll(b.gameObject, message, a);
					}
					else if (began)
					{
						SendAll(a.gameObject, "OnCollisionEnter2D", new Collision2D(b.gameObject));
						SendAll(b.gameObject, "OnCollisionEnter2D", new Collision2D(a.gameObject));
					}
				}
			}
			touching = now;
		}
	}
}
