// Stand-in of the Unity player's host side: the scene table, scene loading, one frame of the loop, and typed input.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class EngineHost
	{
		// Index = Application.loadedLevel.
		public static List<string> sceneNames = new List<string>();
		// Creates the named scene's GameObjects (tags, parents, AddComponent); Awake runs after it returns.
		public static Action<string> sceneBuilder;
		// Set by Application.Quit.
		public static bool quitRequested;

		// Now: destroys all but DontDestroyOnLoad objects, builds the scene, Awake on the new scripts, OnLevelWasLoaded(level).
		public static void LoadScene(string name) { Engine.LoadScene(name); }
		// One frame: input, Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate, OnGUI, then a pending Application.LoadLevel.
		public static void Frame() { Engine.Frame(); }

		// GUI coordinates (origin top-left): mouse down next frame, up the frame after.
		public static void Click(float x, float y)
		{
			Input.steps.Enqueue(() => { Input.mousePosition = new Vector3(x, Screen.height - y, 0f); Input.Press(0, true); });
			Input.steps.Enqueue(() => Input.Press(0, false));
		}
		// GUI coordinates: mouse down at the first point next frame, held while it moves to the second over ten frames, up there the frame after.
		public static void Drag(float x1, float y1, float x2, float y2)
		{
			Input.steps.Enqueue(() => { Input.mousePosition = new Vector3(x1, Screen.height - y1, 0f); Input.Press(0, true); });
			for (int i = 1; i <= 10; i++)
			{
				float t = i / 10f;
				Input.steps.Enqueue(() => Input.mousePosition = new Vector3(x1 + (x2 - x1) * t, Screen.height - (y1 + (y2 - y1) * t), 0f));
			}
			Input.steps.Enqueue(() => Input.Press(0, false));
		}
		// Input.inputString for the next frame.
		public static void Type(string text) { Input.steps.Enqueue(() => Input.inputString = text); }
		// A KeyCode name: down next frame, up the frame after.
		public static void Key(string name)
		{
			KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
			Input.steps.Enqueue(() => Input.PressKey(key, true));
			Input.steps.Enqueue(() => Input.PressKey(key, false));
		}
	}
}
