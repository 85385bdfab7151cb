// A plain stand-in for the Unity 4 engine, not the engine: the members that the game's scripts call, and what a host needs to build a scene and run its frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public override string ToString () => "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ", " + z.ToString("0.##") + ")";
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static Quaternion identity => new Quaternion { w = 1 };
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public override string ToString () => "(" + x + ", " + y + ", " + width + ", " + height + ")";
	}

	public struct Ray {
		public Vector3 origin;		// it goes along +z, as the camera looks
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public enum KeyCode { None, Escape }

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePositionZ = 4, FreezeRotation = 8, FreezeAll = 15 }

	public class Object {
		public virtual string name { get; set; }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			return ((GameObject)original).Copy(position, rotation);
		}

		/// <summary>
		/// Only GameObjects can be destroyed here: a component makes the cast throw, while Unity's
		/// Destroy also takes components.
		/// </summary>
		public static void Destroy (Object obj, float t) {
			Application.destroys[(GameObject)obj] = t;
		}
	}

	public class Texture2D : Object {
		public int width, height;
		public Texture2D (int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object {
		public Color color = new Color(1, 1, 1, 1);
		public Vector2 mainTextureOffset;
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool active = true;
		public Transform transform;
		List<Component> components = new List<Component>();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Application.objects.Add(this);
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public Component GetComponent (Type type) => components.Find(type.IsInstanceOfType);
		public T GetComponent<T> () where T : Component => (T)GetComponent(typeof(T));
		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Camera camera => GetComponent<Camera>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();

		public static GameObject Find (string name) => Application.objects.Find(o => o.active && o.name == name);

		public void SetActiveRecursively (bool state) {
			active = state;
			foreach (GameObject child in Application.objects.FindAll(o => o.transform.parent == transform))
				child.SetActiveRecursively(state);
		}

		internal MonoBehaviour[] Scripts () => components.OfType<MonoBehaviour>().ToArray();

		internal void Send (string message, object arg) {
			foreach (MonoBehaviour script in Scripts())
				Application.Call(script, message, arg);
		}

		internal GameObject Copy (Vector3 position, Quaternion rotation) {
			GameObject copy = new GameObject(name + "(Clone)");
			copy.tag = tag;
			copy.active = active;
			copy.transform.localScale = transform.localScale;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component component in components) {
				if (component == transform) continue;
				Component clone = component.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public override string name => gameObject.name;
		public string tag => gameObject.tag;
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public AudioSource audio => gameObject.audio;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Camera camera => gameObject.camera;
		public Component GetComponent (Type type) => gameObject.GetComponent(type);
		internal Component Clone () => (Component)MemberwiseClone();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public static void print (object message) { Console.WriteLine(message); }
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
	}

	public class Renderer : Component {
		public Material material;
	}

	public class ParticleEmitter : Component {
		public bool emit;
	}

	public class AudioSource : Behaviour {
		public bool isPlaying;
		/// <summary>
		/// Prints the object's name, and isPlaying stays true until Stop is called; in Unity it
		/// turns false when the clip ends.
		/// </summary>
		public void Play () { isPlaying = true; Console.WriteLine("sound " + name); }
		public void Stop () { isPlaying = false; }
	}

	public class Collider : Behaviour {
		public bool isTrigger;
	}

	public class Collision {
		public Collider collider;
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public RigidbodyConstraints constraints;

		public void AddForce (float x, float y, float z) {
			// Mass is ignored, so the push equals that of Unity's default force mode on a body of
			// mass 1.
			velocity += new Vector3(x, y, z) * Time.deltaTime;
		}
	}

	public class Camera : Behaviour {
		// orthographic, looking along +z, its view 10 units high
		public Ray ScreenPointToRay (Vector3 point) {
			float unit = 10f / Screen.height;
			Vector3 eye = transform.position;
			return new Ray { origin = new Vector3(eye.x + (point.x - Screen.width / 2f) * unit, eye.y + (point.y - Screen.height / 2f) * unit, eye.z) };
		}
	}

	public static class Physics {
		internal static HashSet<(Rigidbody, Collider)> entered = new HashSet<(Rigidbody, Collider)>();

		/// <summary>
		/// Colliders are treated as axis-aligned boxes from position and localScale, and the ray
		/// only runs along +z; Unity uses the collider's real shape and any ray direction.
		/// </summary>
		public static bool Raycast (Ray ray, out RaycastHit hit, float distance) {
			hit = new RaycastHit();
			foreach (Collider collider in Active<Collider>()) {
				Vector3 p = collider.transform.position, s = collider.transform.localScale;
				float near = p.z - s.z / 2 - ray.origin.z;
				if (collider.enabled && Mathf.Abs(ray.origin.x - p.x) * 2 <= s.x && Mathf.Abs(ray.origin.y - p.y) * 2 <= s.y && near >= 0 && near <= distance) {
					distance = near;
					hit.collider = collider;
				}
			}
			return hit.collider != null;
		}

		static List<T> Active<T> () where T : Component {
			return Application.objects.Where(o => o.active).Select(o => o.GetComponent<T>()).Where(c => c != null).ToList();
		}

		static bool Overlap (Transform a, Transform b) {
			Vector3 d = a.position - b.position, s = a.localScale + b.localScale;
			return Mathf.Abs(d.x) * 2 < s.x && Mathf.Abs(d.y) * 2 < s.y && Mathf.Abs(d.z) * 2 < s.z;
		}

		internal static void Step () {
			foreach (Rigidbody body in Active<Rigidbody>()) {
				RigidbodyConstraints frozen = body.constraints;
				if ((frozen & RigidbodyConstraints.FreezePositionY) == 0) body.velocity.y -= 9.81f * Time.deltaTime;
				Vector3 p = body.transform.position;
				if ((frozen & RigidbodyConstraints.FreezePositionX) == 0) p.x += body.velocity.x * Time.deltaTime;
				if ((frozen & RigidbodyConstraints.FreezePositionY) == 0) p.y += body.velocity.y * Time.deltaTime;
				if ((frozen & RigidbodyConstraints.FreezePositionZ) == 0) p.z += body.velocity.z * Time.deltaTime;
				body.transform.position = p;
				Collider own = body.gameObject.GetComponent<Collider>();
				foreach (Collider other in Active<Collider>()) {
					if (other == own) continue;
					if (!other.enabled || !other.gameObject.active || !Overlap(own.transform, other.transform)) {
						entered.Remove((body, other));
					} else if (entered.Add((body, other))) {
						if (other.isTrigger) {
							body.gameObject.Send("OnTriggerEnter", other);
							other.gameObject.Send("OnTriggerEnter", own);
						} else {
							// A solid contact only zeroes the velocity; the bodies are not pushed
							// apart as they are in Unity.
							body.velocity = Vector3.zero;
							body.gameObject.Send("OnCollisionEnter", new Collision { collider = other });
							other.gameObject.Send("OnCollisionEnter", new Collision { collider = own });
						}
					}
				}
			}
		}
	}

	public static class Application {
		public static int loadedLevel;
		public static bool running = true;
		public static Action<int> builder;		// the host's: makes the objects of scene n
		public static List<GameObject> objects = new List<GameObject>();
		internal static Dictionary<GameObject, float> destroys = new Dictionary<GameObject, float>();
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static int pending = -1;

		public static void LoadLevel (int level) { pending = level; }

		public static void Quit () {
			running = false;
			Console.WriteLine("quit");
		}

		// drops every object and has the host build scene n
		public static void Load (int level) {
			objects.Clear();
			destroys.Clear();
			started.Clear();
			Physics.entered.Clear();
			pending = -1;
			builder(level);
			loadedLevel = level;
			Console.WriteLine("load " + level);
		}

		public static void Frame () {
			Run("Start");
			Physics.Step();
			Run("Update");
			GUI.drawn.Clear();
			Run("OnGUI");
			foreach (GameObject o in destroys.Keys.ToList()) {
				if ((destroys[o] -= Time.deltaTime) > 0) continue;
				destroys.Remove(o);
				objects.Remove(o);
			}
			Input.Next();
			if (pending >= 0) Load(pending);
		}

		static void Run (string message) {
			foreach (GameObject o in objects.ToArray())
				foreach (MonoBehaviour script in o.Scripts())
					if (o.active && (message == "Start" ? started.Add(script) : started.Contains(script)))
						Call(script, message, null);
		}

		internal static void Call (MonoBehaviour script, string message, object arg) {
			var method = script.GetType().GetMethod(message);
			// GetMethod finds only public methods, so a private Start or Update is never called
			// here, though Unity calls them.
			if (method != null) method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { arg });
		}
	}

	public static class Input {
		public static Vector3 mousePosition;	// pixels from the bottom left, set by the host
		public static bool held;				// Fire1, set by the host
		public static KeyCode key;				// pressed this frame, set by the host
		static bool wasHeld;

		/// <summary>
		/// The button name is ignored: every button reads as the one state the host sets.
		/// </summary>
		public static bool GetButton (string button) => held;
		public static bool GetButtonUp (string button) => wasHeld && !held;
		public static bool GetKeyDown (KeyCode code) => key == code;

		internal static void Next () {
			wasHeld = held;
			key = KeyCode.None;
		}
	}

	public static class Screen {
		public static int width = 800, height = 480;
	}

	public static class Time {
		/// <summary>
		/// A fixed 0.02 seconds per frame, where Unity measures each frame.
		/// </summary>
		public const float deltaTime = 0.02f;
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		/// <summary>
		/// Values live only in memory for this run; Unity keeps them on disk between runs.
		/// </summary>
		public static int GetInt (string key, int defaultValue) => ints.TryGetValue(key, out int value) ? value : defaultValue;
		public static void SetInt (string key, int value) { ints[key] = value; }
		public static void DeleteAll () { ints.Clear(); }
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range (int min, int max) => random.Next(min, max);
	}

	public static class Mathf {
		public static float Round (float f) => (float)Math.Round(f);
		public static float Abs (float f) => Math.Abs(f);
	}

	public static class GUI {
		public static List<(Texture2D texture, Rect rect)> drawn = new List<(Texture2D, Rect)>();	// the last frame's, for the host
		public static void DrawTexture (Rect position, Texture2D image) { drawn.Add((image, position)); }
	}
}
