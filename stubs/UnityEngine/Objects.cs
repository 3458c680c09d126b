// Stand-in for the Unity engine: objects, components and behaviours, with only the members the game's scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public static Object Instantiate(Object original)
		{
			GameObject source = (GameObject)original;
			GameObject clone = new GameObject(source.name) { tag = source.tag };
			clone.transform.position = source.transform.position;
			foreach (Component component in source.components)
			{
				// Components are shallow-copied and the clone always starts active; Unity also
				// clones children, remaps references into the copy and keeps the original's active
				// state.
				Component copy = (Component)component.MemberwiseClone();
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			Engine.Objects.Add(clone);
			clone.components.OfType<MonoBehaviour>().ToList().ForEach(b => Engine.Call(b, "Awake"));
			return clone;
		}
	}

	public class GameObject : Object
	{
		public string name;
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		private bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			// Objects made outside a load never join Engine.Objects, so frames and searches ignore
			// them; in Unity every new GameObject joins the scene.
			if (Engine.Loading)
			{
				Engine.Objects.Add(this);
			}
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			active = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.Objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Transform parent;
	}

	public class Rigidbody2D : Component
	{
	}

	public class MonoBehaviour : Component
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine { owner = this, routine = routine };
			if (coroutine.Step())
			{
				Engine.Coroutines.Add(coroutine);
			}
			return coroutine;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int resumeFrame;

		// Runs the body up to its next yield; false once it has ended.
		internal bool Step()
		{
			if (!routine.MoveNext())
			{
				return false;
			}
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			resumeFrame = Engine.FrameCount + (wait == null ? 1 : (int)System.Math.Round(wait.seconds / Engine.FrameTime));
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
