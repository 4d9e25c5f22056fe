// A plain stand-in for the game engine, not the engine itself: only the members that the scripts
// in src/ and the host in example/ call, with a small frame loop. No physics and no renderer.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum Space { World, Self }

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);

		public Quaternion(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);

		static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

		/// <summary>
		/// Rotates v by this unit quaternion.
		/// </summary>
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var axis = new Vector3(q.x, q.y, q.z);
			var t = Cross(axis, v) * 2;
			return v + t * q.w + Cross(axis, t);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) => (this.x, this.y, this.width, this.height) = (x, y, width, height);
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// Clones the original's whole GameObject into the scene and returns the clone's counterpart
		/// of the original.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = original as GameObject ?? ((Component) original).gameObject;
			var clone = new GameObject(source.name + "(Clone)");
			clone.components.Clear();
			foreach (var component in source.components)
			{
				clone.Attach((Component) component.MemberwiseClone());
			}
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return original == source ? clone : clone.components[source.components.IndexOf((Component) original)];
		}

		public static void Destroy(Object obj) => Engine.scene.Remove(obj as GameObject);
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public Transform transform => GetComponent<Transform>();
		public Animation animation => GetComponent<Animation>();
		public T AddComponent<T>() where T : Component, new() => Attach(new T());
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		internal T Attach<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		/// <summary>
		/// Calls the named method on every component that has it, with value where it takes one.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var component in components.ToList())
			{
				var method = component.GetType().GetMethod(methodName);
				method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
		public Collider collider => gameObject.GetComponent<Collider>();
	}

	public class Transform : Component
	{
		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.identity;
		public Transform parent;

		public void Translate(Vector3 translation, Space relativeTo) => position = position + (relativeTo == Space.World ? translation : rotation * translation);
		public Vector3 TransformDirection(float x, float y, float z) => rotation * new Vector3(x, y, z);
	}

	public class MonoBehaviour : Component
	{
		/// <summary>
		/// Runs the routine up to its first yield, and each later part once its WaitForSeconds is over.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				Engine.After(((WaitForSeconds) routine.Current).seconds, () => StartCoroutine(routine));
			}
		}

		public void Invoke(string methodName, float time) => Engine.After(time, () => GetType().GetMethod(methodName).Invoke(this, null));
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity;
	}

	public class Collider : Component
	{
		public PhysicMaterial material { get; set; } = new PhysicMaterial();
	}

	public class PhysicMaterial : Object
	{
		public float bouncyness;
	}

	public class AudioSource : Component
	{
		public float volume = 1;

		public void PlayOneShot(AudioClip clip) => Engine.events.Add(gameObject.name + " plays " + clip.name);
	}

	public class Animation : Component
	{
		public void PlayQueued(string animation) => Engine.events.Add(gameObject.name + " queues " + animation);
	}

	public class AudioClip : Object
	{
	}

	public class GUISkin : Object
	{
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Time
	{
		public static float deltaTime, timeSinceLevelLoad;
	}

	public static class Input
	{
		public static bool GetButtonDown(string buttonName) => buttonName == Engine.down;
		public static bool GetButtonUp(string buttonName) => buttonName == Engine.up;
	}

	public static class Screen
	{
		public const int width = 960, height = 600;
	}

	public static class Application
	{
		public static int loadedLevel;

		public static void LoadLevel(int index) => LoadLevel(Engine.levels[index]);
		public static void LoadLevel(string name) => Engine.next = name;
		public static void OpenURL(string url) => Engine.events.Add("opened " + url);

		public static void Quit()
		{
			Engine.quit = true;
			Engine.events.Add("quit");
		}
	}

	/// <summary>
	/// Draws each control as a line of text, where its top-left corner falls inside the current group.
	/// </summary>
	public static class GUI
	{
		static readonly Rect screen = new Rect(0, 0, Screen.width, Screen.height);
		static Rect group = screen;
		public static GUISkin skin;

		public static void BeginGroup(Rect position) => group = position;
		public static void EndGroup() => group = screen;
		public static void Box(Rect position, string text) => Draw(position, "== " + text + " ==");
		public static void Label(Rect position, string text) => Draw(position, text);
		public static bool Button(Rect position, string text) => Draw(position, "[" + text + "]") && text == Engine.click;

		static bool Draw(Rect position, string line)
		{
			var shown = position.x >= 0 && position.y >= 0 && position.x < group.width && position.y < group.height;
			if (shown)
			{
				Engine.drawn.Add(line);
			}
			return shown;
		}
	}

	/// <summary>
	/// The host's part, not an engine member: the scene, the frame loop and scene loading.
	/// </summary>
	public static class Engine
	{
		public static string[] levels;
		public static System.Action<string> builder;
		public static readonly List<GameObject> scene = new();
		public static readonly List<string> events = new(), drawn = new();
		public static bool quit;
		internal static string down, up, click, next;
		static readonly List<(float due, System.Action resume)> waits = new();
		static readonly HashSet<MonoBehaviour> awoken = new(), started = new();

		internal static void After(float seconds, System.Action resume) => waits.Add((Time.timeSinceLevelLoad + seconds, resume));
		static List<MonoBehaviour> Behaviours() => scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
		static void Call(MonoBehaviour behaviour, string method) => behaviour.GetType().GetMethod(method)?.Invoke(behaviour, null);

		/// <summary>
		/// Empties the scene, drops what waits, and has the host's builder fill the named scene.
		/// </summary>
		public static void Load(string name)
		{
			scene.Clear();
			waits.Clear();
			awoken.Clear();
			started.Clear();
			next = null;
			Time.timeSinceLevelLoad = 0;
			Application.loadedLevel = System.Array.IndexOf(levels, name);
			events.Add("loaded " + name);
			builder(name);
		}

		/// <summary>
		/// One frame of dt seconds; the button pressed, released or clicked holds for this frame only.
		/// </summary>
		public static void Frame(float dt, string down = null, string up = null, string click = null)
		{
			(Engine.down, Engine.up, Engine.click) = (down, up, click);
			Time.deltaTime = dt;
			Time.timeSinceLevelLoad += dt;
			Behaviours().Where(awoken.Add).ToList().ForEach(behaviour => Call(behaviour, "Awake"));
			Behaviours().Where(started.Add).ToList().ForEach(behaviour => Call(behaviour, "Start"));
			Behaviours().ForEach(behaviour => Call(behaviour, "Update"));
			var due = waits.Where(wait => wait.due <= Time.timeSinceLevelLoad).ToList();
			waits.RemoveAll(due.Contains);
			due.ForEach(wait => wait.resume());
			drawn.Clear();
			Behaviours().ForEach(behaviour => Call(behaviour, "OnGUI"));
			if (next != null)
			{
				Load(next);
			}
		}
	}
}
