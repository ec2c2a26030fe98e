// Plain stand-in for the Unity engine, not rebuilt: the members that the scripts and the host call,
// and Unity's frame loop (Engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> Scene = new List<GameObject>();

		public static List<string> Drawn = new List<string>();

		public static KeyCode? Key;

		public static Vector2? Click;

		public static string Level;

		private static Dictionary<IEnumerator, float> coroutines = new Dictionary<IEnumerator, float>();

		public static void Reset()
		{
			Scene.Clear();
			coroutines.Clear();
			PlayerPrefs.Ints.Clear();
			Time.time = 0;
			Key = null;
			Click = null;
			Level = null;
			Screen.width = 1280;
			Screen.height = 800;
		}

		// One frame: Start once before the first Update, Update, due coroutines, then OnGUI.
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			var behaviours = Scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			foreach (var b in behaviours.Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (var b in behaviours)
			{
				Call(b, "Update");
			}
			foreach (var routine in coroutines.Where(c => c.Value <= Time.time).Select(c => c.Key).ToList())
			{
				coroutines.Remove(routine);
				Resume(routine);
			}
			foreach (var type in Enum.GetValues<EventType>())
			{
				Event.current.type = type;
				Drawn.Clear();
				foreach (var b in behaviours)
				{
					GUI.color = new Color { a = 1 };
					GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
					Call(b, "OnGUI");
				}
			}
			Key = null;
			Click = null;
		}

		internal static void Resume(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				coroutines[routine] = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
			}
		}

		private static void Call(MonoBehaviour behaviour, string method) => behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
	}

	public class Object
	{
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var clone = new GameObject(source.name + "(Clone)") { tag = source.tag };
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (var component in source.components.Skip(1))
			{
				var copy = (Component)component.MemberwiseClone();
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			return clone;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";

		public Transform transform;

		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Scene.Add(this);
		}

		public Rigidbody rigidbody => GetComponent<Rigidbody>();

		public AudioSource audio => GetComponent<AudioSource>();

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Scene.Where(g => g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;

		public Rigidbody rigidbody => gameObject.rigidbody;

		public Renderer renderer => gameObject.GetComponent<Renderer>();

		public AudioSource audio => gameObject.audio;
	}

	public class Transform : Component
	{
		public Vector3 position;

		/// <summary>
		/// This is a field here, unlike Unity's Transform.rotation property, so code such as the
		/// host can assign rotation.eulerAngles in place.
		/// </summary>
		public Quaternion rotation;

		public Vector3 forward
		{
			get
			{
				var x = rotation.eulerAngles.x * Math.PI / 180;
				var y = rotation.eulerAngles.y * Math.PI / 180;
				return new Vector3((float)(Math.Sin(y) * Math.Cos(x)), (float)-Math.Sin(x), (float)(Math.Cos(y) * Math.Cos(x)));
			}
		}

		public void Rotate(float x, float y, float z) => rotation.eulerAngles += new Vector3(x, y, z);
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);

		public static void print(object message) => Console.WriteLine(message);
	}

	public class Rigidbody : Component
	{
		public Vector3 force;

		public void AddForce(Vector3 force) => this.force += force;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Material
	{
		public Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

		public void SetTextureOffset(string name, Vector2 offset) => offsets[name] = offset;

		public void SetTextureScale(string name, Vector2 scale) => scales[name] = scale;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;

		public void Play() => Console.WriteLine("sound: " + clip.name);
	}

	public class AudioClip : Object
	{
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class GUIStyle
	{
		public string name;
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public record struct Vector2(float x, float y)
	{
		public override string ToString() => $"({x:0.###}, {y:0.###})";
	}

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 zero => new Vector3();

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public override string ToString() => $"({x:0.###}, {y:0.###}, {z:0.###})";
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity => new Quaternion();
	}

	public struct Matrix4x4
	{
		internal Vector3 scale;

		/// <summary>
		/// Only the scale is kept, which is all GUI.Button uses to map a click back; Unity's TRS
		/// builds the full matrix.
		/// </summary>
		public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale) => new Matrix4x4 { scale = scale };
	}

	public record struct Rect(float x, float y, float width, float height);

	public struct Color
	{
		public float a;
	}

	public static class GUI
	{
		public static Color color;

		public static Matrix4x4 matrix;

		// The first button that holds this frame's click, mapped back through the matrix, uses it up.
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Engine.Drawn.Add($"button {style.name} at ({position.x}, {position.y}, {position.width}, {position.height})");
			var x = Engine.Click?.x / matrix.scale.x;
			var y = Engine.Click?.y / matrix.scale.y;
			if (x >= position.x && y >= position.y && x < position.x + position.width && y < position.y + position.height)
			{
				Engine.Click = null;
				return true;
			}
			return false;
		}

		public static void Label(Rect position, string text, GUIStyle style) => Engine.Drawn.Add("label " + text);

		public static void DrawTexture(Rect position, Texture image) => Engine.Drawn.Add($"texture {image.name} alpha {color.a:0.##}");
	}

	public class Event
	{
		public static Event current = new Event();

		public EventType type;
	}

	public enum EventType
	{
		Layout,
		Repaint
	}

	public static class Screen
	{
		public static int width = 1280, height = 800;
	}

	public static class Time
	{
		public static float time, deltaTime;
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Engine.Key == key;

		/// <summary>
		/// This is true on the same frame as GetKeyDown, unlike Unity, where a key's up comes on
		/// the frame it is released.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) => Engine.Key == key;
	}

	public static class PlayerPrefs
	{
		public static Dictionary<string, int> Ints = new Dictionary<string, int>();

		/// <summary>
		/// Values live only in this dictionary, which Engine.Reset clears, whereas Unity stores
		/// them across runs.
		/// </summary>
		public static int GetInt(string key, int defaultValue = 0) => Ints.TryGetValue(key, out var value) ? value : defaultValue;

		public static void SetInt(string key, int value) => Ints[key] = value;
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Application
	{
		public static void LoadLevelAsync(string name)
		{
			Console.WriteLine("load level: " + name);
			// The stub only prints and records the name for tests, whereas Unity starts loading
			// the scene in the background.
			Engine.Level = name;
		}
	}
}
