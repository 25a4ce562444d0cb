// Stand-in of UnityEngine.Application and SystemInfo: an Android player; LoadLevel at the end of the frame; data paths from GAME_DATA_PATH.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, IPhonePlayer = 8, Android = 11 }
	public enum SystemLanguage { English = 10, Korean = 23 }

	public static class Application
	{
		internal static int s_loadedLevel = -1;
		internal static string s_loadedLevelName = "";
		static string s_dataPath;

		public static int loadedLevel { get { return s_loadedLevel; } }
		public static string loadedLevelName { get { return s_loadedLevelName; } }
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void Quit() { EngineHost.quitRequested = true; }
		/// <summary>
		/// Only logs the address; Unity opens it in the device's browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		public static bool isEditor { get { return false; } }
		public static bool isWebPlayer { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool runInBackground { get; set; }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		/// <summary>
		/// Fixed, where Unity reports the device's language.
		/// </summary>
		public static SystemLanguage systemLanguage { get { return SystemLanguage.Korean; } }

		public static string dataPath
		{
			get
			{
				if (s_dataPath == null)
				{
					s_dataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
					if (string.IsNullOrEmpty(s_dataPath)) s_dataPath = Path.Combine(Path.GetTempPath(), "game-data");
					Directory.CreateDirectory(s_dataPath);
				}
				return s_dataPath;
			}
		}
		/// <summary>
		/// Both are the data path here, unlike Unity, where they are separate folders.
		/// </summary>
		public static string persistentDataPath { get { return dataPath; } }
		public static string temporaryCachePath { get { return dataPath; } }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return "0000000000000000000000000000000000000001"; } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20); } }
	}
}
