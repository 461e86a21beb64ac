// Stand-in for the Unity engine (a host that cannot be had here): objects, components and their messages.
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Copies only the object's own components, shallowly and without children or transform, so
		/// the clone sits at the origin; Unity clones the whole hierarchy in place. A copied script
		/// keeps the source's awake flag, so Awake reaches it only if the source never woke.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			foreach (Component component in source.components)
			{
				copy.Attach(component.Copy());
			}
			return copy;
		}

		/// <summary>
		/// Destroys at once and without OnDisable, where Unity waits until the end of the frame; a
		/// Component given here stays, unlike Unity, which removes it.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject go)
			{
				go.transform.SetParent(null);
				foreach (GameObject child in go.Tree())
				{
					GameObject.all.Remove(child);
					Frames.waiting.RemoveAll(w => w.owner.gameObject == child);
					child.components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Send("OnDestroy"));
				}
			}
		}

		public static T[] FindObjectsOfType<T>() where T : Object => GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			all.Add(this);
		}

		/// <summary>
		/// A name with slashes is matched whole, not read as a path as Unity does.
		/// </summary>
		public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		public static GameObject[] FindGameObjectsWithTag(string tag) => all.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type componentType) => Attach((Component)Activator.CreateInstance(componentType));

		internal Component Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			if (activeInHierarchy && component is MonoBehaviour behaviour)
			{
				behaviour.Wake();
			}
			return component;
		}

		internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this).ToList();

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy)
			{
				Propagate(value);
			}
		}

		void Propagate(bool active)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
			{
				if (active)
				{
					behaviour.Wake();
				}
				else if (behaviour.enabled)
				{
					behaviour.Send("OnDisable");
					behaviour.StopAllCoroutines();
				}
			}
			transform.children.Where(c => c.gameObject.activeSelf).ToList().ForEach(c => c.gameObject.Propagate(active));
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		internal Component Copy() => (Component)MemberwiseClone();

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

		public T[] GetComponentsInChildren<T>() => gameObject.Tree().SelectMany(g => g.components.OfType<T>()).ToArray();
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour
	{
		bool awake;
		internal bool started;

		internal void Wake()
		{
			if (!awake)
			{
				awake = true;
				Send("Awake");
			}
			if (enabled)
			{
				Send("OnEnable");
			}
		}

		internal void Send(string message) => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DoNotWrapExceptions, Type.EmptyTypes)?.Invoke(this, null);

		public void StartCoroutine(System.Collections.IEnumerator routine) => Frames.Resume(new Frames.Waiting { owner = this, routine = routine });

		public void StopAllCoroutines() => Frames.waiting.RemoveAll(w => w.owner == this && w.routine != null);

		public void Invoke(string methodName, float time) => Frames.waiting.Add(new Frames.Waiting { owner = this, method = methodName, time = Time.time + time });
	}

	public class Transform : Component
	{
		Vector3 place;
		Vector3 angles;
		internal readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localScale = new Vector3(1, 1, 1);
		public int childCount => children.Count;

		public Vector3 position
		{
			get => place;
			set
			{
				foreach (Transform child in children)
				{
					child.position += value - place;
				}
				place = value;
			}
		}

		// Only turns about z move the children: the game is flat.
		public Vector3 eulerAngles
		{
			get => angles;
			set
			{
				float turn = (value.z - angles.z) * Mathf.Deg2Rad;
				angles = new Vector3(value.x, value.y, (value.z % 360 + 360) % 360);
				foreach (Transform child in children)
				{
					Vector3 offset = child.position - place;
					child.position = place + new Vector3(offset.x * MathF.Cos(turn) - offset.y * MathF.Sin(turn), offset.x * MathF.Sin(turn) + offset.y * MathF.Cos(turn), offset.z);
					child.eulerAngles += new Vector3(0, 0, turn * Mathf.Rad2Deg);
				}
			}
		}

		public void Rotate(Vector3 eulers) => eulerAngles += eulers;

		public void SetParent(Transform newParent)
		{
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
		}

		public Transform GetChild(int index) => children[index];
	}
}
