// Stand-in for the game engine: Time, Screen, Input (touches, mouse, keys) and KeyCode.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale = 1;
		public static float fixedDeltaTime = Player.FrameTime;
		/// <summary>
		/// A fixed step times timeScale, whereas Unity measures each frame's real duration.
		/// </summary>
		public static float deltaTime { get { return Player.FrameTime * timeScale; } }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 480 by 800 and writable here, while Unity reports the device's screen.
		/// </summary>
		public static int width = 480;
		public static int height = 800;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
		public int tapCount;
	}

	public static class Input
	{
		internal static List<Touch> touchList = new List<Touch>();
		internal static bool[] mouse = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
		internal static List<KeyCode> keys = new List<KeyCode>(), keysDown = new List<KeyCode>(), keysUp = new List<KeyCode>();
		public static Vector3 mousePosition;

		public static int touchCount { get { return touchList.Count; } }
		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static Touch GetTouch(int index) { return touchList[index]; }

		public static bool GetMouseButton(int button) { return mouse[button]; }
		public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
		public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

		internal static void Clear()
		{
			touchList.Clear();
			keys.Clear(); keysDown.Clear(); keysUp.Clear();
			for (int i = 0; i < 3; i++) mouse[i] = mouseDown[i] = mouseUp[i] = false;
		}

		internal static void SetTouch(Vector2 pos, Vector2 delta, TouchPhase phase)
		{
			Clear();
			Touch t = new Touch();
			t.position = pos;
			t.deltaPosition = delta;
			t.phase = phase;
			t.tapCount = 1;
			touchList.Add(t);
			mousePosition = pos;
			mouseDown[0] = phase == TouchPhase.Began;
			mouse[0] = phase != TouchPhase.Ended;
			mouseUp[0] = phase == TouchPhase.Ended;
		}
	}

	/// <summary>
	/// Only some of Unity's keys appear, at Unity's numbers.
	/// </summary>
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2
	}
}
