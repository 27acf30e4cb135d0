// Plain stand-in for Unity's input device API that the game calls. Nothing is read from a real keyboard or
// mouse: the player program sets which keys and mouse button are held (SetKey, SetMouse) and calls NextFrame
// after each frame, and the game reads them back the way Unity reports them (held, went down, went up).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None,
		Backspace, Tab, Return, Escape, Space,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow,
		LeftShift, RightShift, LeftControl, RightControl,
		F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		Mouse0
	}

	public static class Input
	{
		// The left mouse button is held as KeyCode.Mouse0, as Unity reports it.
		private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; private set; }

		// A mouse click is the touch of this device.
		public static bool touchSupported { get { return true; } }

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return held.Contains(key) && !heldBefore.Contains(key);
		}

		public static bool anyKeyDown
		{
			get
			{
				foreach (KeyCode key in held)
				{
					if (!heldBefore.Contains(key))
						return true;
				}
				return false;
			}
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && GetKeyDown(KeyCode.Mouse0);
		}

		public static void SetKey(KeyCode key, bool isHeld)
		{
			if (isHeld)
				held.Add(key);
			else
				held.Remove(key);
		}

		// Screen pixels, y from the top.
		public static void SetMouse(float x, float y, bool isHeld)
		{
			mousePosition = new Vector3(x, y, 0f);
			SetKey(KeyCode.Mouse0, isHeld);
		}

		public static void NextFrame()
		{
			heldBefore.Clear();
			heldBefore.UnionWith(held);
		}
	}
}
