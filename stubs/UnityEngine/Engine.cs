// Stand-in for the Unity engine (a host that cannot be had here): frames, time, coroutines, input,
// saved keys, resources, scene loading and the small maths the scripts use.
using System.Collections;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	// The stand-in's own call for a host: the engine runs its frames by itself.
	public static class Frames
	{
		internal class Waiting
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public string method;
			public float time;
			public int frame;
		}

		internal static readonly List<Waiting> waiting = new List<Waiting>();
		static int count;

		internal static void Resume(Waiting entry)
		{
			if (entry.routine.MoveNext())
			{
				entry.time = Time.time + (entry.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
				entry.frame = count;
				waiting.Add(entry);
			}
		}

		public static void Run()
		{
			count++;
			// Every frame is a fixed 0.02 s scaled by timeScale, where Unity measures the real
			// time each frame took.
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> behaviours = GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
			{
				behaviour.started = true;
				behaviour.Send("Start");
			}
			foreach (MonoBehaviour behaviour in behaviours.Where(b => GameObject.all.Contains(b.gameObject) && b.gameObject.activeInHierarchy))
			{
				behaviour.Send("Update");
			}
			foreach (Waiting entry in waiting.Where(w => w.frame < count && w.time <= Time.time).ToList())
			{
				if (waiting.Remove(entry))
				{
					if (entry.routine == null)
					{
						entry.owner.Send(entry.method);
					}
					else
					{
						Resume(entry);
					}
				}
			}
			Input.keyDown = null;
			SceneManager.Finish();
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float time;
		public static float deltaTime;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public enum KeyCode { G }

	public static class Input
	{
		// The stand-in's own: the key a host presses for this frame.
		public static KeyCode? keyDown;

		public static bool GetKeyDown(KeyCode key) => keyDown == key;
	}

	public static class Application
	{
		public static event Action quitting;

		/// <summary>
		/// Only raises quitting and the process keeps running, while a built Unity player closes on
		/// Quit.
		/// </summary>
		public static void Quit() => quitting?.Invoke();
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180;
		public const float Rad2Deg = 180 / MathF.PI;

		/// <summary>
		/// For negative t this leaves the range: t -1 with length 2 gives -1, where Unity gives 1.
		/// </summary>
		public static float PingPong(float t, float length) => length - Math.Abs(t % (length * 2) - length);
	}

	// Keeps the keys in a file in the working folder, so that they are there at the next start.
	public static class PlayerPrefs
	{
		const string File = "PlayerPrefs.json";
		static readonly Dictionary<string, string> keys = System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, string>();

		public static string GetString(string key) => keys.GetValueOrDefault(key, "");

		public static int GetInt(string key) => int.TryParse(GetString(key), out int value) ? value : 0;

		public static void SetString(string key, string value)
		{
			keys[key] = value;
			// The whole file is rewritten on each set; Unity holds changes in memory until
			// PlayerPrefs.Save or quitting.
			System.IO.File.WriteAllText(File, JsonSerializer.Serialize(keys));
		}

		public static void SetInt(string key, int value) => SetString(key, value.ToString());

		public static void DeleteAll()
		{
			keys.Clear();
			System.IO.File.Delete(File);
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		// The stand-in's own: what the host ships under a path. A prefab is in no scene.
		public static void Register(string path, GameObject prefab)
		{
			GameObject.all.Remove(prefab);
			prefabs[path] = prefab;
		}

		/// <summary>
		/// An unknown path throws KeyNotFoundException; Unity's Resources.Load returns null.
		/// </summary>
		public static Object Load(string path) => prefabs[path];
	}

	public class SerializeField : Attribute { }
	public class MultilineAttribute : Attribute { }
	public class ExecuteInEditMode : Attribute { }
	public class HeaderAttribute(string header) : Attribute { }
	public class RequireComponent(Type type) : Attribute { }

	public struct Vector2(float x, float y)
	{
		public float x = x, y = y;

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public override string ToString() => $"({x:0.##}, {y:0.##})";
	}

	public struct Vector3(float x, float y, float z)
	{
		public float x = x, y = y, z = z;
		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		public static readonly Vector3 up = new Vector3(0, 1, 0);

		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : zero;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Color(float r, float g, float b, float a = 1)
	{
		public float r = r, g = g, b = b, a = a;
		public static readonly Color white = new Color(1, 1, 1);

		public static Color HSVToRGB(float h, float s, float v)
		{
			float sector = h * 6 % 6;
			float f = sector - MathF.Floor(sector);
			float p = v * (1 - s), q = v * (1 - s * f), t = v * (1 - s * (1 - f));
			switch ((int)sector)
			{
				case 0: return new Color(v, t, p);
				case 1: return new Color(q, v, p);
				case 2: return new Color(p, v, t);
				case 3: return new Color(p, q, v);
				case 4: return new Color(t, p, v);
				default: return new Color(v, p, q);
			}
		}

		public override string ToString() => $"RGBA({r:0.00}, {g:0.00}, {b:0.00}, {a:0.00})";
	}

	public struct Rect(float x, float y, float width, float height) { }
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single }

	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		static Scene active;
		static string next;
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() => active;

		public static void LoadScene(string sceneName) => next = sceneName;

		// At the end of the frame: the old scene goes, and the host builds the new one.
		internal static void Finish()
		{
			if (next != null)
			{
				GameObject.all.Where(g => g.transform.parent == null).ToList().ForEach(Object.Destroy);
				active = new Scene { name = next };
				next = null;
				sceneLoaded?.Invoke(active, LoadSceneMode.Single);
			}
		}
	}
}
