// Stand-in for the Unity engine: input, fed by the host each frame, and the key codes the game's scripts name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None, A, B, D, N, S, W, Plus, Minus,
		Joystick1Button0, Joystick1Button1, Joystick1Button6, Joystick1Button7
	}

	public static class Input
	{
		internal static ICollection<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static IDictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		// Only the axes of the input settings exist; Unity throws for any other name.
		public static float GetAxis(string axisName)
		{
			if (axisName != "Horizontal" && axisName != "Vertical")
			{
				throw new ArgumentException("Input Axis " + axisName + " is not setup.");
			}
			return axes.TryGetValue(axisName, out float value) ? value : 0f;
		}
	}
}
