// Stand-in of Unity's asset loading: Resources, AssetBundle and WWW. Assets are blank placeholders named by their path; WWW reads local files.
// A bundle's listing line may give an asset's size after its name (NAME WIDTH HEIGHT): that placeholder texture has that size.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		// The scripts' untyped loads are all textures.
		public static Object Load(string path) { return Load(path, typeof(Texture2D)); }
		public static Object Load(string path, Type systemTypeInstance) { return Placeholder(systemTypeInstance, path); }
		public static void UnloadUnusedAssets() { }

		internal static Object Placeholder(Type type, string name)
		{
			// A blank model carries an empty Animation, as the scripts play clips on the models they load.
			if (type == typeof(GameObject)) { GameObject go = new GameObject(name, false); go.AddComponent(typeof(Animation)); return go; }
			Object o;
			try { o = (Object)Activator.CreateInstance(type, true); }
			catch (MissingMethodException) { o = (Object)RuntimeHelpers.GetUninitializedObject(type); }
			o.name = name;
			return o;
		}
	}

	// A placeholder bundle file may list its asset names, one a line: LoadAll gives those, in that order.
	public sealed class AssetBundle : Object
	{
		readonly List<string> m_names = new List<string>();
		readonly Dictionary<string, int[]> m_sizes = new Dictionary<string, int[]>();
		readonly Dictionary<string, Object> m_loaded = new Dictionary<string, Object>();

		internal AssetBundle(byte[] bytes)
		{
			foreach (string line in new StreamReader(new MemoryStream(bytes)).ReadToEnd().Split('\n'))
			{
				string[] f = line.Trim('\0', ' ', '\t', '\r').Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (f.Length == 0) continue;
				m_names.Add(f[0]);
				if (f.Length == 3) m_sizes[f[0]] = new[] { int.Parse(f[1]), int.Parse(f[2]) };
			}
		}

		// The scripts' untyped loads are all textures.
		public Object Load(string name) { return Load(name, typeof(Texture2D)); }
		public Object Load(string name, Type type)
		{
			string key = type.FullName + ":" + name;
			if (!m_loaded.TryGetValue(key, out Object o))
			{
				m_loaded[key] = o = Resources.Placeholder(type, name);
				if (o is Texture t && m_sizes.TryGetValue(name, out int[] size)) { t.width = size[0]; t.height = size[1]; }
			}
			return o;
		}
		public Object[] LoadAll(Type type) { return m_names.ConvertAll(n => Load(n, type)).ToArray(); }
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects) foreach (Object o in m_loaded.Values) o.m_destroyed = true;
			m_loaded.Clear();
			m_destroyed = true;
		}
	}

	// file://path reads the file; http(s)://host/path reads <GAME_WWW_ROOT>/host/path. Done from the next frame on.
	public sealed class WWW : IDisposable
	{
		readonly string m_url, m_error;
		readonly byte[] m_bytes = new byte[0];
		readonly int m_frame = Time.frameCount;
		AssetBundle m_bundle;

		public WWW(string url)
		{
			m_url = url;
			string path;
			if (url.StartsWith("file://")) path = url.Substring(7);
			else
			{
				Uri uri = new Uri(url);
				string root = Environment.GetEnvironmentVariable("GAME_WWW_ROOT") ?? Path.Combine(Environment.CurrentDirectory, "stubs", "www");
				path = Path.Combine(root, uri.Host, Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/'));
			}
			if (File.Exists(path)) m_bytes = File.ReadAllBytes(path);
			else m_error = url.StartsWith("file://") ? "Couldn't open file " + path : "404 Not Found";
		}

		public bool isDone { get { return Time.frameCount > m_frame; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get { return isDone ? m_error : null; } }
		public byte[] bytes { get { return m_bytes; } }
		public string data { get { return new StreamReader(new MemoryStream(m_bytes), Encoding.UTF8).ReadToEnd(); } }
		public Texture2D texture { get { return (Texture2D)Resources.Placeholder(typeof(Texture2D), m_url); } }
		public AssetBundle assetBundle { get { return m_error != null ? null : m_bundle ?? (m_bundle = new AssetBundle(m_bytes)); } }
		public void LoadImageIntoTexture(Texture2D tex) { }
		public void Dispose() { }
	}
}
