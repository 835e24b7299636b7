// Stand-in for Unity's UI (UnityEngine.UI): Text, Button and InputField keep what they are given.
// onClick and onEndEdit are what the scene wires a tap or an edit to, as the inspector does in Unity.
using System;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Button : Behaviour
	{
		public Action onClick;
	}

	public class InputField : Behaviour
	{
		public string text = "";
		public Action onEndEdit;
	}
}
