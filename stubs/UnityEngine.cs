// A plain stand-in for the Unity engine: only what src/ calls, and a small loop (Engine) that runs the scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public float magnitude => (float)Math.Sqrt(x * x + y * y);
		public Vector2 normalized => magnitude > 0 ? this * (1 / magnitude) : zero;
		public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Quaternion { public static readonly Quaternion identity; }

	public struct Color {
		public float r, g, b;
		public static readonly Color white = new Color { r = 1, g = 1, b = 1 }, red = new Color { r = 1 };
		public static Color Lerp(Color a, Color b, float t) {
			t = Math.Clamp(t, 0, 1);
			return new Color { r = a.r + (b.r - a.r) * t, g = a.g + (b.g - a.g) * t, b = a.b + (b.b - a.b) * t };
		}
	}

	public static class Mathf {
		public const float PI = (float)Math.PI, Epsilon = float.Epsilon;
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
		public static float Round(float f) => (float)Math.Round(f);
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	public class Object {
		public string name;

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			var prefab = original as GameObject;
			var copy = new GameObject { tag = prefab.tag };
			copy.transform.position = position;
			// Components are shallow copies, so a clone's Renderer shares the prefab's Material
			// object. In Unity, renderer.material gives each renderer its own material.
			foreach (var c in prefab.components) copy.Add((Component)c.MemberwiseClone());
			Engine.Objects.Add(copy);
			Engine.Send(copy, "Awake");
			return copy as T;
		}

		/// <summary>
		/// Only a GameObject is removed. A component passed in gives a null entry that removes
		/// nothing, unlike Unity, where Destroy removes that component.
		/// </summary>
		public static void Destroy(Object obj, float t = 0) => Engine.Destroys.Add((obj as GameObject, Engine.Time + t));
	}

	public class GameObject : Object {
		public string tag;
		public readonly Transform transform = new();
		internal List<Component> components = new();

		public bool CompareTag(string t) => tag == t;
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
		internal Component Add(Component c) {
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public static GameObject FindWithTag(string t) => FindGameObjectsWithTag(t).FirstOrDefault();
		public static GameObject[] FindGameObjectsWithTag(string t) => Engine.Objects.Where(o => o.tag == t).ToArray();
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Transform : Component { public Vector3 position; }

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) {
			var c = new Coroutine { owner = this, routine = routine };
			Engine.Coroutines.Add(c);
			c.Next();
			return c;
		}

		public void StopCoroutine(Coroutine c) => Engine.Coroutines.Remove(c);
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float at;

		internal void Next() {
			if (routine.MoveNext()) {
				at = Engine.Time + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
			} else {
				Engine.Coroutines.Remove(this);
			}
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Material { public Color color = Color.white; }

	public class Renderer : Behaviour { public Material material = new(); }

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float drag;
		internal Vector2 force;
		public void AddForce(Vector2 f) => force = force + f;
	}

	public class Collider2D : Behaviour { public bool isTrigger; }

	public class CircleCollider2D : Collider2D { public float radius; }

	public class Animator : Component {
		readonly Dictionary<string, int> ints = new();
		public void SetInteger(string name, int value) => ints[name] = value;
		public int GetInteger(string name) => ints.GetValueOrDefault(name);
	}

	public class AudioSource : Component {
		public bool isPlaying;
		/// <summary>
		/// isPlaying stays true once set, unlike Unity, where it turns false when the clip ends.
		/// </summary>
		public void Play() => isPlaying = true;
	}

	public class Texture2D : Object { }

	public enum CursorMode { Auto }

	public static class Cursor {
		public static Texture2D texture;
		public static void SetCursor(Texture2D t, Vector2 hotspot, CursorMode mode) => texture = t;
	}

	public class Camera : Component {
		public static Camera main => GameObject.FindWithTag("MainCamera").GetComponent<Camera>();

		// Orthographic, 5 units from centre to top of an 800 x 600 screen: 60 pixels a unit.
		public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(transform.position.x + (p.x - 400) / 60, transform.position.y + (p.y - 300) / 60, 0);
	}

	public static class Input {
		public static readonly HashSet<string> down = new();
		public static readonly Dictionary<string, float> axes = new();
		public static Vector3 mousePosition;
		public static bool GetButtonDown(string name) => down.Contains(name);
		/// <summary>
		/// Returns the raw value in axes, unlike Unity's GetAxis, which smooths keyboard axes
		/// toward their target.
		/// </summary>
		public static float GetAxis(string name) => axes.GetValueOrDefault(name);
	}

	// The engine's loop: scene builders by build index, the scene's objects, and frames of 1/50 s.
	public static class Engine {
		public const float dt = 0.02f;
		public static int Frames;
		public static float Time => Frames * dt;
		public static Action[] Scenes;
		public static readonly List<GameObject> Objects = new();
		internal static readonly List<Coroutine> Coroutines = new();
		internal static readonly List<(GameObject obj, float at)> Destroys = new();
		internal static int pending = -1;
		static HashSet<(Collider2D, Collider2D)> touching = new();

		public static void Load(int index) {
			Objects.Clear();
			Coroutines.Clear();
			Destroys.Clear();
			touching.Clear();
			pending = -1;
			Scenes[index]();
			foreach (var o in Objects.ToList()) Send(o, "Awake");
		}

		static void Call(MonoBehaviour b, string message, object[] args) => b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);

		internal static void Send(GameObject o, string message, params object[] args) {
			foreach (var b in o.components.OfType<MonoBehaviour>().ToList()) Call(b, message, args);
		}

		static void Tick(string message) {
			foreach (var b in Objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList()) {
				if (!b.enabled) continue;
				if (!b.started) {
					b.started = true;
					Call(b, "Start", null);
				}
				Call(b, message, null);
			}
		}

		public static void Step() {
			Frames++;
			Tick("FixedUpdate");
			Physics();
			Tick("Update");
			float due = Time + 1e-4f;
			foreach (var c in Coroutines.ToList()) {
				if (Coroutines.Contains(c) && c.at <= due) c.Next();
			}
			foreach (var d in Destroys.ToList()) {
				if (d.at > due) continue;
				Destroys.Remove(d);
				Objects.Remove(d.obj);
				Coroutines.RemoveAll(c => c.owner.gameObject == d.obj);
			}
			if (pending >= 0) Load(pending);
		}

		static void Physics() {
			foreach (var rb in Objects.Select(o => o.GetComponent<Rigidbody2D>()).Where(rb => rb != null)) {
				rb.velocity = (rb.velocity + rb.force * dt) * (1 - rb.drag * dt);
				rb.force = Vector2.zero;
				rb.transform.position = (Vector2)rb.transform.position + rb.velocity * dt;
			}
			// Only pairs with at least one trigger are checked, nothing is pushed apart, and no
			// Rigidbody2D is needed. Unity resolves solid contacts and sends trigger messages only
			// when one of the pair has a Rigidbody2D.
			var colliders = Objects.SelectMany(o => o.components.OfType<CircleCollider2D>()).Where(c => c.enabled).ToList();
			HashSet<(Collider2D, Collider2D)> now = new();
			for (int i = 0; i < colliders.Count; i++) {
				var a = colliders[i];
				foreach (var b in colliders.Skip(i + 1).Where(c => (a.isTrigger || c.isTrigger) && c.gameObject != a.gameObject)) {
					float dx = a.transform.position.x - b.transform.position.x, dy = a.transform.position.y - b.transform.position.y;
					if (dx * dx + dy * dy >= (a.radius + b.radius) * (a.radius + b.radius)) continue;
					now.Add((a, b));
					string message = touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
					Send(a.gameObject, message, b);
					Send(b.gameObject, message, a);
				}
			}
			foreach (var (a, b) in touching.Except(now)) {
				Send(a.gameObject, "OnTriggerExit2D", b);
				Send(b.gameObject, "OnTriggerExit2D", a);
			}
			touching = now;
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour { public string text; }
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene(int sceneBuildIndex) => Engine.pending = sceneBuildIndex;
	}
}
