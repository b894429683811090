// A plain stand-in for the Unity engine, with only the members the game's scripts call: no
// physics, no rendering, no sound. The example does the engine's part of loading a level and
// running frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {
	public class Object {
		/// <summary>
		/// Only a null reference is false in this stub; Unity also treats destroyed objects as
		/// false.
		/// </summary>
		public static implicit operator bool(Object o) => (object)o != null;
	}

	public class GameObject : Object {
		// The loaded scene.
		public static List<GameObject> scene = new List<GameObject>();
		public string tag;
		public Transform transform;
		List<Component> components = new List<Component>();

		/// <summary>
		/// The name is ignored in this stub; Unity keeps it as the object's name.
		/// </summary>
		public GameObject(string name) {
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();

		/// <summary>
		/// A component without the method is skipped silently in this stub. Unity's default
		/// requires a receiver and logs an error when no component has the method.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (Component c in components.ToArray()) {
				MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			}
		}

		/// <summary>
		/// Any tag is accepted in this stub, and an unknown one gives null; Unity throws for a tag
		/// that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => scene.Find(g => g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => scene.FindAll(g => g.tag == tag).ToArray();
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
	}

	public class MonoBehaviour : Component { }

	public class Transform : Component {
		Transform _parent;
		Vector3 local;
		Quaternion localRotation = Quaternion.identity;

		public Vector3 position {
			get => _parent ? _parent.TransformPoint(local.x, local.y, local.z) : local;
			set => local = _parent ? Quaternion.Inverse(_parent.rotation) * (value - _parent.position) : value;
		}

		public Quaternion rotation {
			get => _parent ? _parent.rotation * localRotation : localRotation;
			set => localRotation = _parent ? Quaternion.Inverse(_parent.rotation) * value : value;
		}

		public Transform parent {
			get => _parent;
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				_parent = value;
				position = p;
				rotation = r;
			}
		}

		public Vector3 up => rotation * Vector3.up;
		public Vector3 TransformPoint(float x, float y, float z) => position + rotation * new Vector3(x, y, z);
		public void LookAt(Transform target, Vector3 worldUp) => rotation = Quaternion.LookRotation(target.position - position, worldUp);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		internal float[] axes => new[] { x, y, z };
		public static Vector3 up => new Vector3(0, 1, 0);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
		public static Vector3 operator -(Vector3 a) => a * -1;
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
		public override string ToString() => FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})");
	}

	public struct Quaternion {
		N.Quaternion q;
		Quaternion(N.Quaternion q) { this.q = q; }
		static N.Vector3 In(Vector3 v) => new N.Vector3(v.x, v.y, v.z);

		public static Quaternion identity => new Quaternion(N.Quaternion.Identity);
		// Degrees, applied about z, then x, then y.
		public static Quaternion Euler(float x, float y, float z) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180));
		public static Quaternion LookRotation(Vector3 forward, Vector3 up) => new Quaternion(N.Quaternion.CreateFromRotationMatrix(N.Matrix4x4.CreateWorld(N.Vector3.Zero, -In(forward), In(up))));
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.q, b.q, t));
		public static Quaternion Inverse(Quaternion a) => new Quaternion(N.Quaternion.Inverse(a.q));
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
		public static Vector3 operator *(Quaternion a, Vector3 v) {
			N.Vector3 w = N.Vector3.Transform(In(v), a.q);
			return new Vector3(w.X, w.Y, w.Z);
		}
	}

	public struct Bounds {
		internal float[] min, max;
		public Bounds(Vector3 center, Vector3 size) {
			min = (center - size * 0.5f).axes;
			max = (center + size * 0.5f).axes;
		}
		public bool Contains(Vector3 point) {
			float[] p = point.axes, lo = min, hi = max;
			return Enumerable.Range(0, 3).All(i => p[i] >= lo[i] && p[i] <= hi[i]);
		}
	}

	public class Collider : Component { public Bounds bounds; }
	public class Rigidbody : Component { public Vector3 velocity, centerOfMass; public bool isKinematic; }
	public class AudioSource : Component { public float pitch; }
	public struct WheelHit { public float forwardSlip; }
	public struct RaycastHit { public Vector3 point; }
	public class Collision { public GameObject gameObject; }

	public class WheelCollider : Component {
		public float motorTorque, brakeTorque, steerAngle, radius, suspensionDistance, rpm;
		public bool GetGroundHit(out WheelHit hit) {
			hit = new WheelHit();
			// Ground contact is never reported in this stub; Unity returns true while the wheel
			// touches the ground.
			return false;
		}
	}

	public static class Physics {
		// The nearest collider whose bounds the ray enters within maxDistance; a box it starts inside is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) {
			float[] o = origin.axes, d = direction.axes;
			float nearest = float.PositiveInfinity;
			foreach (GameObject g in GameObject.scene.Where(g => g.collider)) {
				float enter = 0, exit = maxDistance;
				for (int i = 0; i < 3; i++) {
					float a = (g.collider.bounds.min[i] - o[i]) / d[i], b = (g.collider.bounds.max[i] - o[i]) / d[i];
					enter = Math.Max(enter, Math.Min(a, b));
					exit = Math.Min(exit, Math.Max(a, b));
				}
				if (enter > 0 && enter <= exit) nearest = Math.Min(nearest, enter);
			}
			hit = new RaycastHit { point = origin + direction * nearest };
			return nearest <= maxDistance;
		}
	}

	/// <summary>
	/// The step is fixed in this stub; Unity's deltaTime varies from frame to frame.
	/// </summary>
	public static class Time { public static float deltaTime = 0.02f; }
	public static class Application { public static bool isEditor; }
	public static class Screen { public static int width = 800, height = 480; }
	public enum KeyCode { Space }

	public static class Input {
		// Axes and keys by name, and the pointer in screen coordinates (bottom-left origin), as the example sets them.
		public static Dictionary<string, float> values = new Dictionary<string, float>();
		public static Vector3 mousePosition;
		public static bool mouseHeld, mouseDown;
		public static float GetAxis(string name) => values.GetValueOrDefault(name);
		public static bool GetKey(KeyCode key) => GetAxis(key.ToString()) == 1;
		/// <summary>
		/// The button number is ignored in this stub.
		/// </summary>
		public static bool GetMouseButton(int button) => mouseHeld;
		public static bool GetMouseButtonDown(int button) => mouseDown;
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	// Nothing is drawn: the controls hit-test the pointer, in GUI coordinates (top-left origin).
	public static class GUI {
		// What this frame's OnGUI pass showed.
		public static List<string> shown = new List<string>();

		// Where the held pointer lies in the rectangle, 0..1 across and down; null when it is not held in it.
		static float[] Pointer(Rect r) {
			float u = (Input.mousePosition.x - r.x) / r.width, v = (Screen.height - Input.mousePosition.y - r.y) / r.height;
			return Input.GetMouseButton(0) && u >= 0 && u <= 1 && v >= 0 && v <= 1 ? new[] { u, v } : null;
		}

		public static void Label(Rect position, string text) => shown.Add(text);
		public static bool Button(Rect position, string text) => RepeatButton(position, text) && Input.GetMouseButtonDown(0);
		public static bool RepeatButton(Rect position, string text) {
			shown.Add(text);
			return Pointer(position) != null;
		}
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) {
			float[] p = Pointer(position);
			return p == null ? value : leftValue + (rightValue - leftValue) * p[0];
		}
		public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue) {
			float[] p = Pointer(position);
			return p == null ? value : topValue + (bottomValue - topValue) * p[1];
		}
	}
}
