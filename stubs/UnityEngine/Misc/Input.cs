// Stand-in for Unity's Input: no input unless the host presses a key or taps the screen, each lasting one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static bool mouseDown;
		static bool mouseUp;
		static bool mouseHeld;
		static Touch[] currentTouches = new Touch[0];
		static Touch? endingTouch;

		public static Vector3 mousePosition { get; private set; }

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		public static bool GetKey(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouseDown;
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && mouseHeld;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && mouseUp;
		}

		public static int touchCount { get { return currentTouches.Length; } }

		public static Touch[] touches { get { return (Touch[])currentTouches.Clone(); } }

		public static Touch GetTouch(int index)
		{
			return currentTouches[index];
		}

		// The key reads as pressed (down and held) during the next frame only.
		public static void SetKeyDownForOneFrame(KeyCode key)
		{
			keysDown.Add(key);
		}

		// A tap at a screen point: pressed during the next frame, released the frame after.
		public static void TapForOneFrame(Vector2 screenPosition)
		{
			mousePosition = screenPosition;
			mouseDown = true;
			mouseHeld = true;
			mouseUp = false;
			Touch t = new Touch();
			t.position = screenPosition;
			t.phase = TouchPhase.Began;
			t.tapCount = 1;
			currentTouches = new[] { t };
			t.phase = TouchPhase.Ended;
			endingTouch = t;
		}

		// Called by the frame loop after each frame.
		internal static void EndFrame()
		{
			keysDown.Clear();
			mouseUp = mouseHeld;
			mouseDown = false;
			mouseHeld = false;
			if (endingTouch.HasValue)
			{
				currentTouches = new[] { endingTouch.Value };
				endingTouch = null;
			}
			else
				currentTouches = new Touch[0];
		}

		internal static void Reset()
		{
			keysDown.Clear();
			mouseDown = mouseUp = mouseHeld = false;
			mousePosition = Vector3.zero;
			currentTouches = new Touch[0];
			endingTouch = null;
		}
	}
}
