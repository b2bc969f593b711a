// Stand-in for the Unity engine: not Unity, only the members that the game's scripts (and the
// example and tests, to build scenes and read results) call, with the frame loop (Host) that a
// player build runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString () => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
	}

	public struct Quaternion {
		public Vector3 eulerAngles;
		/// <summary>
		/// Keeps the given angles as they are. Unity stores a quaternion, so its eulerAngles come
		/// back between 0 and 360 and need not match the input.
		/// </summary>
		public static Quaternion Euler (float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		internal static int frameCount;
	}

	public class Object {
		public string name;

		/// <summary>Copies the original's GameObject with all its components into the scene.</summary>
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Component {
			GameObject source = original.gameObject;
			// The copy starts active even when the source is inactive; in Unity the copy keeps the
			// source's active state.
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in source.components) {
				var clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				if (clone is MonoBehaviour m)
					m.started = false;
				copy.components.Add(clone);
			}
			return (T)copy.components[source.components.IndexOf(original)];
		}

		/// <summary>Removes the GameObject from the scene at the end of the frame t seconds on.</summary>
		public static void Destroy (Object obj, float t = 0) {
			// Any Object other than a GameObject fails this cast; Unity's Destroy on a component
			// removes just that component.
			Host.destroys.Add((Time.time + t, (GameObject)obj));
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Host.objects.Add(this);
		}

		public void SetActive (bool value) { activeSelf = value; }

		public T AddComponent<T> () where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T> () => components.OfType<T>().FirstOrDefault();

		static IEnumerable<GameObject> Active => Host.objects.Where(o => o.activeSelf);
		public static GameObject Find (string name) => Active.FirstOrDefault(o => o.name == name);
		/// <summary>
		/// Any tag is accepted, giving null here or an empty array below when nothing matches;
		/// Unity throws for a tag not defined in the project.
		/// </summary>
		public static GameObject FindWithTag (string tag) => Active.FirstOrDefault(o => o.tag == tag);
		public static GameObject[] FindGameObjectsWithTag (string tag) => Active.Where(o => o.tag == tag).ToArray();
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T>();
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		/// <summary>Finds the method of that name, private ones too, as Unity's messages do.</summary>
		MethodInfo Method (string name) => GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

		internal bool Send (string method, params object[] args) {
			MethodInfo m = Method(method);
			// A script's exception leaves this call and ends the frame; Unity logs it and carries
			// on.
			m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
			return m != null;
		}

		public void Invoke (string methodName, float time) {
			Host.invokes.Add((Time.time + time, this, methodName));
		}

		/// <summary>Runs the named coroutine to its first yield; each later step comes a frame on.</summary>
		public void StartCoroutine (string methodName) {
			var routine = (IEnumerator)Method(methodName).Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
			// What the routine yields is ignored, so each step waits one frame, even after a
			// WaitForSeconds.
			if (routine.MoveNext())
				Host.coroutines.Add((Time.frameCount, this, routine));
		}
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public void SetBool (string name, bool value) { parameters[name] = value; }
		public void SetFloat (string name, float value) { parameters[name] = value; }
		public bool GetBool (string name) => parameters.TryGetValue(name, out object v) && (bool)v;
		public float GetFloat (string name) => parameters.TryGetValue(name, out object v) ? (float)v : 0;
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		Vector2 force;
		public void AddForce (Vector2 f) { force.x += f.x; force.y += f.y; }

		/// <summary>Mass 1, no gravity: the force of this frame changes the velocity, which moves the body.</summary>
		internal void Step (float dt) {
			velocity.x += force.x * dt;
			velocity.y += force.y * dt;
			force = new Vector2();
			Vector3 p = transform.position;
			transform.position = new Vector3(p.x + velocity.x * dt, p.y + velocity.y * dt, p.z);
		}
	}

	/// <summary>A unit box around the object's position.</summary>
	public class Collider2D : Behaviour {
		public bool isTrigger;

		internal bool Overlaps (Collider2D other) {
			Vector3 a = transform.position, b = other.transform.position;
			return Math.Abs(a.x - b.x) < 1 && Math.Abs(a.y - b.y) < 1;
		}
	}

	public class Collision2D {
		public GameObject gameObject;
	}

	public static class PlayerPrefs {
		/// <summary>The file that Save writes in the working directory and the next run reads.</summary>
		public const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values => values ??= File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();

		public static int GetInt (string key) => int.TryParse(GetString(key), out int v) ? v : 0;
		public static void SetInt (string key, int value) { Values[key] = value.ToString(); }
		public static string GetString (string key) => Values.TryGetValue(key, out string v) ? v : "";
		public static void SetString (string key, string value) { Values[key] = value; }
		public static void DeleteAll () { Values.Clear(); }
		public static void Save () { File.WriteAllLines(file, Values.Select(p => p.Key + "\t" + p.Value)); }
	}

	/// <summary>The frame loop that the engine runs; the example and tests drive it.</summary>
	public static class Host {
		public const float step = 1 / 60f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(float due, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)>();
		internal static readonly List<(int frame, MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(int, MonoBehaviour, IEnumerator)>();
		internal static readonly List<(float due, GameObject target)> destroys = new List<(float, GameObject)>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		/// <summary>Unloads the scene: its objects and their pending calls are gone.</summary>
		internal static void Clear () {
			objects.Clear();
			invokes.Clear();
			coroutines.Clear();
			destroys.Clear();
			touching.Clear();
		}

		static bool Live (Component c) => objects.Contains(c.gameObject) && c.gameObject.activeSelf && !(c is Behaviour b && !b.enabled);

		static List<T> All<T> () => objects.SelectMany(o => o.components.OfType<T>()).ToList();

		public static void Run (float seconds) {
			float end = Time.time + seconds - step / 2;
			while (Time.time < end)
				Frame();
		}

		public static void Frame () {
			Time.deltaTime = step;
			Time.time += step;
			Time.frameCount++;
			foreach (MonoBehaviour b in All<MonoBehaviour>())
				if (!b.started && Live(b)) {
					b.started = true;
					// This stub sends no Awake or OnEnable message, as Unity does.
					b.Send("Start");
				}
			Physics();
			foreach (MonoBehaviour b in All<MonoBehaviour>())
				if (b.started && Live(b))
					b.Send("Update");
			foreach (var call in invokes.Where(i => i.due <= Time.time).ToList()) {
				invokes.Remove(call);
				if (objects.Contains(call.target.gameObject) && !call.target.Send(call.method))
					Console.WriteLine($"Trying to Invoke method: {call.target.GetType().Name}.{call.method} couldn't be called.");
			}
			foreach (var c in coroutines.Where(c => c.frame < Time.frameCount).ToList())
				if (coroutines.Remove(c) && objects.Contains(c.owner.gameObject) && c.routine.MoveNext())
					coroutines.Add(c);
			foreach (var d in destroys.Where(d => d.due <= Time.time).ToList()) {
				destroys.Remove(d);
				objects.Remove(d.target);
			}
		}

		/// <summary>Moves the bodies, then sends the enter messages for each pair of colliders that
		/// began to overlap; a pair of solid colliders stops their bodies.</summary>
		static void Physics () {
			foreach (Rigidbody2D body in All<Rigidbody2D>())
				if (Live(body))
					body.Step(Time.deltaTime);
			List<Collider2D> colliders = All<Collider2D>().Where(Live).ToList();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					if (!a.Overlaps(b))
						continue;
					now.Add((a, b));
					if (touching.Contains((a, b)))
						continue;
					// Trigger messages go out with no Rigidbody2D on either object; Unity needs
					// one on at least one of the two.
					if (a.isTrigger || b.isTrigger) {
						Message(a, "OnTriggerEnter2D", b);
						Message(b, "OnTriggerEnter2D", a);
						continue;
					}
					foreach (Collider2D c in new[] { a, b })
						if (c.GetComponent<Rigidbody2D>() is Rigidbody2D body)
							body.velocity = new Vector2();
					Message(a, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
					Message(b, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
				}
			touching = now;
		}

		static void Message (Collider2D to, string method, object arg) {
			foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToList())
				if (objects.Contains(b.gameObject))
					b.Send(method, arg);
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
		public int buildIndex;
	}

	public static class SceneManager {
		/// <summary>The build's scene list, shipped beside the program: line n is build index n.</summary>
		static readonly List<string> scenes = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "scenes.txt")).ToList();
		static Scene active = new Scene { name = scenes[0], buildIndex = 0 };

		public static Scene GetActiveScene () => active;

		public static void LoadScene (string name) {
			int index = scenes.IndexOf(name);
			if (index < 0) {
				Console.WriteLine($"Scene '{name}' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			// The switch is immediate and only empties the object list; Unity finishes loading on
			// the next frame.
			Host.Clear();
			active = new Scene { name = name, buildIndex = index };
		}
	}
}
