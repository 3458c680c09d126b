// Stand-in for the Unity engine: the player loop that loads scenes and runs their frames, as Unity orders them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;

		// Builders for each scene, by the name the scripts load; prefabs for Resources.Load, by path.
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static readonly Dictionary<string, Object> Prefabs = new Dictionary<string, Object>();

		public static readonly List<GameObject> Objects = new List<GameObject>();
		public static readonly List<string> SoundsPlayed = new List<string>();
		public static string SceneName { get; private set; }
		public static int FrameCount { get; private set; }

		internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
		internal static bool Loading;
		internal static string PendingScene;
		private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

		public static void Load(string name)
		{
			Objects.Clear();
			Coroutines.Clear();
			started.Clear();
			PendingScene = null;
			SceneName = name;
			Loading = true;
			Scenes[name]();
			Loading = false;
			// Awake runs here only for behaviours that are active at load; unlike Unity, which
			// calls Awake when an inactive object is first activated, this stub never calls it
			// later.
			Behaviours().ForEach(b => Call(b, "Awake"));
		}

		// One frame: the host's input holds, Start then Update on active behaviours, then due coroutines, then a pending scene load.
		public static void Frame(ICollection<KeyCode> keys, IDictionary<string, float> axes)
		{
			Input.keysDown = keys;
			Input.axes = axes;
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => started.Add(b)))
			{
				Call(behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				if (behaviour.gameObject.activeInHierarchy)
				{
					Call(behaviour, "Update");
				}
			}
			foreach (Coroutine coroutine in Coroutines.ToList())
			{
				if (!coroutine.owner.gameObject.activeInHierarchy || (coroutine.resumeFrame <= FrameCount && !coroutine.Step()))
				{
					Coroutines.Remove(coroutine);
				}
			}
			FrameCount++;
			if (PendingScene != null)
			{
				Load(PendingScene);
			}
		}

		internal static void Call(MonoBehaviour behaviour, string method)
		{
			for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
				if (info != null)
				{
					try
					{
						info.Invoke(behaviour, null);
					}
					catch (TargetInvocationException e)
					{
						Debug.LogError(e.InnerException);
					}
					return;
				}
			}
		}

		private static List<MonoBehaviour> Behaviours()
		{
			return Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Engine.PendingScene = sceneName;
		}
	}
}
