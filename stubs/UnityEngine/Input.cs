// Stand-in for UnityEngine.Input: key presses the host sends (Engine.PressKey) hold for one frame;
// no mouse button or touch is ever down.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Ended = 3 }

	public struct Touch
	{
		public Vector2 position { get; }
		public Vector2 deltaPosition { get; }
		public TouchPhase phase { get; }
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> s_pending = new HashSet<KeyCode>(), s_keys = new HashSet<KeyCode>();
		static readonly Touch[] s_touches = new Touch[0];

		public static bool GetKeyDown(KeyCode key) { return s_keys.Contains(key); }
		/// <summary>
		/// Here a key reads as up on the same frame it reads as down; Unity reports GetKeyUp on the
		/// frame the key is released.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) { return s_keys.Contains(key); }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static int touchCount { get { return s_touches.Length; } }
		public static Touch GetTouch(int index) { return s_touches[index]; }

		internal static void BeginFrame()
		{
			s_keys.Clear();
			s_keys.UnionWith(s_pending);
			s_pending.Clear();
		}
		internal static void EndFrame() { s_keys.Clear(); }
	}

	public enum KeyCode { Escape = 27, F2 = 283, F3 = 284 }
}
