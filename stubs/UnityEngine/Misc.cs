// Stand-in for the Unity engine: logging, resources, sound and the inspector's attributes.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine("Error: " + message);
		}
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			return Engine.Prefabs.TryGetValue(path, out Object asset) ? asset as T : null;
		}
	}

	// Playing is recorded under the object's name, so the host can say which sound played.
	public class AudioSource : Component
	{
		public void Play()
		{
			Engine.SoundsPlayed.Add(gameObject.name);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		/// <summary>
		/// Ignores the header, which Unity shows in the inspector.
		/// </summary>
		public HeaderAttribute(string header)
		{
		}
	}
}
