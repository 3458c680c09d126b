// Stand-in for the Unity engine: the UI texts and buttons the game's scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Button : Component
	{
		public static Button selected { get; private set; }

		public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

		public void Select()
		{
			// Only remembers the button; Unity selects through its EventSystem.
			selected = this;
		}

		public class ButtonClickedEvent
		{
			private readonly List<Action> listeners = new List<Action>();

			public void AddListener(Action call)
			{
				listeners.Add(call);
			}

			public void Invoke()
			{
				listeners.ForEach(call => call());
			}
		}
	}
}
