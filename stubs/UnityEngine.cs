// A stand-in for the Unity engine: what the scripts call, and a frame loop; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public record struct Vector2(float x, float y);
	/// <summary>
	/// Only x and y exist, unlike Unity's Vector3, which also has z.
	/// </summary>
	public record struct Vector3(float x, float y) {
		public static readonly Vector3 up = new(0, 1), down = new(0, -1), left = new(-1, 0), right = new(1, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + -1 * b;
		public static Vector3 operator *(float f, Vector3 a) => new(f * a.x, f * a.y);
		public static Vector3 operator *(Vector3 a, float f) => f * a;
		public static implicit operator Vector2(Vector3 a) => new(a.x, a.y);
	}
	public enum Quaternion { identity }
	public static class Mathf {
		public static float Abs(float f) => Math.Abs(f);
		public static float Sqrt(float f) => MathF.Sqrt(f);
		public static float Clamp01(float f) => Math.Clamp(f, 0, 1);
	}
	public static class Random {
		public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
		public static float value => System.Random.Shared.NextSingle();
	}
	public static class Time { public static float time, deltaTime; }
	public static class Screen { public static int width, height; }
	public static class Physics2D { public static Vector2 gravity = new(0, -9.81f); }
	/// <summary>
	/// Only the index is recorded here; Unity would load that level.
	/// </summary>
	public static class Application { public static int loadedLevel; public static void LoadLevel(int index) => loadedLevel = index; }
	/// <summary>
	/// The button argument is ignored, unlike Unity, which reports only the given button.
	/// </summary>
	public static class Input { public static Vector3 mousePosition; public static bool leftButtonDown; public static bool GetMouseButtonDown(int button) => leftButtonDown; }
	public class SerializeField : Attribute;

	public class GameObject {
		public string name;
		internal List<Component> components = new();
		internal float? destroyTime;
		/// <summary>
		/// Unlike Unity, where a new GameObject joins the active scene, it is not added to
		/// Engine.scene here, so it gets no frames until Instantiate copies it.
		/// </summary>
		public GameObject(string name) { this.name = name; AddComponent<Transform>(); }
		public Transform transform => GetComponent<Transform>();
		public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		internal GameObject Copy() {
			var copy = (GameObject)MemberwiseClone();
			copy.components = components.Select(c => c.Copy(copy)).ToList();
			copy.transform.children = new();
			Engine.scene.Add(copy);
			foreach (var child in transform.children) child.gameObject.Copy().transform.parent = copy.transform;
			return copy;
		}
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		internal Component Copy(GameObject owner) { var c = (Component)MemberwiseClone(); c.gameObject = owner; return c; }
	}

	public class MonoBehaviour : Component {
		/// <summary>
		/// Rotation is ignored, and Awake waits for the next Engine.Frame, whereas Unity runs Awake
		/// inside Instantiate.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3? position = null, Quaternion rotation = 0) {
			var copy = original.Copy();
			copy.transform.position = position ?? copy.transform.position;
			return copy;
		}
		public static void Destroy(GameObject obj, float seconds = 0) => obj.destroyTime = Time.time + seconds;
	}

	public class Transform : Component {
		Vector3 worldPosition;
		Transform parentTransform;
		internal List<Transform> children = new();
		public Vector3 position { get => worldPosition; set { foreach (var child in children) child.position += value - worldPosition; worldPosition = value; } }
		public Transform parent { set { parentTransform?.children.Remove(this); (parentTransform = value)?.children.Add(this); } }
		public Transform GetChild(int index) => children[index];
	}

	// Orthographic, size 5.
	public class Camera : Component {
		public static Camera main;
		public Vector3 ScreenToWorldPoint(Vector3 point) => 10f / Screen.height * (point - new Vector3(Screen.width / 2f, Screen.height / 2f));
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		void FixedUpdate() {
			float t = Time.deltaTime, g = Physics2D.gravity.y;
			transform.position += t * new Vector3(velocity.x, velocity.y + g * t / 2);
			velocity.y += g * t;
		}
	}

	public class CanvasGroup : Component { public float alpha = 1; }
	public class TrailRenderer : Component { public float time; }
	public class Animator : Component { public string state; public void Play(string state, int layer, float normalizedTime) => this.state = state; }

	public static class Engine {
		public static List<GameObject> scene = new();
		static HashSet<GameObject> started = new();
		public static void Frame(float seconds) {
			Time.time += Time.deltaTime = seconds;
			var objects = scene.ToList();
			var fresh = objects.Where(started.Add).ToList();
			foreach (var message in "Awake Start FixedUpdate Update LateUpdate".Split())
				foreach (var c in (message is "Awake" or "Start" ? fresh : objects).SelectMany(g => g.components))
					c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(c, null);
			scene.RemoveAll(g => g.destroyTime <= Time.time);
			started.IntersectWith(scene);
			Input.leftButtonDown = false;
		}
	}
}

namespace UnityEngine.UI {
	public class Slider : Component { public float value, maxValue; }
}
