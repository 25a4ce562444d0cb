// Stand-in of UnityEngine.Input: mouse, keys and typed text, fed one step a frame by EngineHost (no touches; the device lies flat).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Escape = 27, Space = 32, Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, C = 99, E = 101, F = 102, P = 112, Q = 113, W = 119, X = 120, Z = 122,
		F1 = 282, F2, F4 = 285, F5, F6, F8 = 289, F9, F10, Menu = 319
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
	}

	public static class Input
	{
		static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
		static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		internal static readonly Queue<Action> steps = new Queue<Action>();

		// Origin bottom-left, as in Unity.
		public static Vector3 mousePosition { get; internal set; }
		public static string inputString { get; internal set; } = "";
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }
		public static Vector3 acceleration { get { return new Vector3(0f, 0f, -1f); } }

		public static bool GetMouseButton(int button) { return held[button]; }
		public static bool GetMouseButtonDown(int button) { return down[button]; }
		public static bool GetMouseButtonUp(int button) { return up[button]; }
		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		// Unity's key names: "a" .. "z", "0" .. "9".
		public static bool GetKey(string name) { return GetKey(KeyOf(name)); }
		public static bool GetKeyDown(string name) { return GetKeyDown(KeyOf(name)); }
		static KeyCode KeyOf(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), char.IsDigit(name[0]) ? "Alpha" + name : name, true); }

		public static void ResetInputAxes()
		{
			Array.Clear(held, 0, 3); Array.Clear(down, 0, 3); Array.Clear(up, 0, 3);
			keysHeld.Clear(); keysDown.Clear(); keysUp.Clear();
		}

		internal static void NextFrame()
		{
			Array.Clear(down, 0, 3); Array.Clear(up, 0, 3);
			keysDown.Clear(); keysUp.Clear();
			inputString = "";
			if (steps.Count > 0) steps.Dequeue()();
		}
		internal static void Press(int button, bool pressed)
		{
			held[button] = pressed;
			(pressed ? down : up)[button] = true;
		}
		internal static void PressKey(KeyCode key, bool pressed)
		{
			if (pressed) { keysHeld.Add(key); keysDown.Add(key); }
			else { keysHeld.Remove(key); keysUp.Add(key); }
		}
	}
}
