// Stand-in for Unity's input (not Unity's code): the touches and keys are whatever the host feeds
// through EngineHost for the frame; the on-screen keyboard's text and done are set by the host.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Escape = 27, Space = 32, UpArrow = 273, DownArrow = 274
	}

	public static class Input
	{
		internal static Touch[] next = new Touch[0];
		static Touch[] current = new Touch[0];
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
		static HashSet<KeyCode> before = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>();

		internal static void Reset()
		{
			next = current = new Touch[0];
			held = new HashSet<KeyCode>();
			before = new HashSet<KeyCode>();
			down = new HashSet<KeyCode>();
		}

		internal static void BeginFrame()
		{
			current = next;
			next = new Touch[0];
			down = new HashSet<KeyCode>(held.Except(before));
			before = new HashSet<KeyCode>(held);
		}

		public static int touchCount { get { return current.Length; } }
		public static Touch GetTouch(int index) { return current[index]; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
	}

	public class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard last;

		public string text { get; set; }
		public bool done { get; set; }

		public static TouchScreenKeyboard Open(string text)
		{
			last = new TouchScreenKeyboard { text = text };
			return last;
		}

		/// <summary>
		/// Here visible only means the last opened keyboard is not done, while Unity reports
		/// whether the system keyboard is on screen.
		/// </summary>
		public static bool visible { get { return last != null && !last.done; } }
	}
}
