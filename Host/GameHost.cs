// The start: the host's part that Unity plays. Builds each scene from scenes.txt, runs the engine stand-in's frames at about 30 a second, applies typed commands.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

public static class GameHost
{
	const double FrameSeconds = 1.0 / 30;
	static readonly Dictionary<string, List<string>> scenes = new Dictionary<string, List<string>>();
	static readonly Stopwatch clock = Stopwatch.StartNew();
	static double nextFrame, waitUntil;

	public static void Main()
	{
		Start();
		var commands = new ConcurrentQueue<string>();
		new Thread(() => { string line; while ((line = Console.ReadLine()) != null) commands.Enqueue(line); }) { IsBackground = true }.Start();
		string next;
		while (!EngineHost.quitRequested)
		{
			if (clock.Elapsed.TotalSeconds >= waitUntil && commands.TryDequeue(out next) && !Command(next))
				break;
			Frame();
		}
		// the game's network threads must not keep the process alive
		Environment.Exit(0);
	}

	// Settings, the scene table, then the first scene.
	public static void Start()
	{
		string root = FindRepo();
		if (Environment.GetEnvironmentVariable("GAME_WWW_ROOT") == null)
			Environment.SetEnvironmentVariable("GAME_WWW_ROOT", Path.Combine(root, "stubs", "www"));
		if (Environment.GetEnvironmentVariable("GAME_DATA_PATH") == null)
			Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-data"));

		// the script assemblies, where AddComponent(string) finds the classes; the sign-in service stand-in answers the Java calls
		Assembly.Load("Assembly-CSharp");
		Assembly.Load("Plugins");
		CircleDomService.Install();

		List<string> scene = null;
		foreach (string raw in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "scenes.txt")))
		{
			string line = raw.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			if (line.StartsWith("scene "))
			{
				scenes[line.Substring(6).Trim()] = scene = new List<string>();
				EngineHost.sceneNames.Add(line.Substring(6).Trim());
			}
			else
				scene.Add(line);
		}
		EngineHost.sceneBuilder = Build;
		EngineHost.LoadScene(EngineHost.sceneNames[0]);
	}

	// One object a line: "path [tag] : components"; a path "A/B" puts B under A; "field=path" sets the last script's field.
	static void Build(string name)
	{
		var made = new Dictionary<string, GameObject>();
		foreach (string line in scenes[name])
		{
			int colon = line.IndexOf(':');
			string path = line.Substring(0, colon).Trim();
			string tag = null;
			int bracket = path.IndexOf('[');
			if (bracket >= 0)
			{
				tag = path.Substring(bracket + 1, path.IndexOf(']') - bracket - 1);
				path = path.Substring(0, bracket).Trim();
			}
			int slash = path.LastIndexOf('/');
			var go = new GameObject(path.Substring(slash + 1));
			if (tag != null)
				go.tag = tag;
			if (slash >= 0)
				go.transform.parent = made[path.Substring(0, slash)].transform;
			made[path] = go;
			Component last = null;
			foreach (string component in line.Substring(colon + 1).Split(' ', StringSplitOptions.RemoveEmptyEntries))
			{
				// "field=path": the inspector reference of the script before it to an object listed above
				int eq = component.IndexOf('=');
				if (eq < 0)
					last = go.AddComponent(component);
				else
					last.GetType().GetField(component.Substring(0, eq)).SetValue(last, made[component.Substring(eq + 1)]);
			}
		}
	}

	// One frame of the engine, paced to the real clock.
	public static void Frame()
	{
		double now = clock.Elapsed.TotalSeconds;
		if (nextFrame > now)
			Thread.Sleep(TimeSpan.FromSeconds(nextFrame - now));
		nextFrame = Math.Max(nextFrame, now) + FrameSeconds;
		EngineHost.Frame();
	}

	// Frames until done() or the time is up; true if done.
	public static bool RunUntil(Func<bool> done, double seconds)
	{
		double end = clock.Elapsed.TotalSeconds + seconds;
		while (!done())
		{
			if (clock.Elapsed.TotalSeconds > end)
				return false;
			Frame();
		}
		return true;
	}

	// A typed command; false for quit.
	public static bool Command(string line)
	{
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string arg = words.Length > 1 ? words[1] : "";
		string[] args = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.Length > 0 ? words[0] : "")
		{
			case "":
				break;
			case "click":
				float x, y;
				if (args.Length == 2 && float.TryParse(args[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(args[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
					EngineHost.Click(x, y);
				else
					Console.WriteLine("usage: click X Y");
				break;
			case "drag":
				float[] p = Array.ConvertAll(args, a => float.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out x) ? x : float.NaN);
				if (p.Length == 4 && !Array.Exists(p, float.IsNaN))
					EngineHost.Drag(p[0], p[1], p[2], p[3]);
				else
					Console.WriteLine("usage: drag X1 Y1 X2 Y2");
				break;
			case "type":
				EngineHost.Type(arg);
				break;
			case "key":
				KeyCode key;
				if (Enum.TryParse(arg.Trim(), true, out key))
					EngineHost.Key(arg.Trim());
				else
					Console.WriteLine("usage: key NAME (a KeyCode name, e.g. Escape)");
				break;
			case "screen":
				Console.Write(Screen());
				break;
			case "wait":
				double s;
				if (double.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out s))
					waitUntil = clock.Elapsed.TotalSeconds + s;
				else
					Console.WriteLine("usage: wait SECONDS");
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("commands: click X Y, drag X1 Y1 X2 Y2, type TEXT, key NAME, screen, wait SECONDS, quit");
				break;
		}
		return true;
	}

	// What the last frame drew, a line each: kind, rect x y width height (GUI coordinates, origin top-left), texture name, "text".
	public static string Screen()
	{
		var sb = new StringBuilder();
		foreach (GUIDrawRecord d in GUI.draws)
			sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0} {1:0.#} {2:0.#} {3:0.#} {4:0.#}{5}{6}", d.kind, d.rect.x, d.rect.y, d.rect.width, d.rect.height,
				d.texture == null ? "" : " " + d.texture, d.text == null ? "" : " \"" + d.text.Replace("\n", "\\n") + "\""));
		return sb.ToString();
	}

	static string FindRepo()
	{
		foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
				if (Directory.Exists(Path.Combine(dir.FullName, "stubs", "www")))
					return dir.FullName;
		return Directory.GetCurrentDirectory();
	}
}
