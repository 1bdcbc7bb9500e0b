// Stand-in for Unity's assets and saved data: Resources.Load (files under Assets/Resources, prefabs
// the host registered, blank placeholders for art and sound), TextAsset, Sprite, ScriptableObject,
// and PlayerPrefs kept in a plain text file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] _bytes;

		internal TextAsset(byte[] bytes) => _bytes = bytes;
		public byte[] bytes => (byte[])_bytes.Clone();
		public string text => Encoding.UTF8.GetString(_bytes).TrimStart('\uFEFF');
	}

	/// <summary>
	/// Has no texture, rect or pivot here, unlike Unity's Sprite.
	/// </summary>
	public class Sprite : Object
	{
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();

		internal static void Register(string path, GameObject prefab) => _assets["GameObject:" + path.Trim('/')] = prefab;

		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

		// A registered prefab (or a component of it), else the file Assets/Resources/path.* as a TextAsset,
		// else a blank placeholder GameObject, Sprite or AudioClip (the same one for the same path).
		public static Object Load(string path, Type type)
		{
			path = path.Replace('\\', '/').Trim('/');
			if (_assets.TryGetValue("GameObject:" + path, out Object found) && found is GameObject prefab && (type.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(type)))
				return type.IsAssignableFrom(typeof(GameObject)) ? prefab : prefab.GetComponent(type);
			string full = Path.Combine(Directory.GetCurrentDirectory(), "Assets", "Resources", path), dir = Path.GetDirectoryName(full);
			string file = !type.IsAssignableFrom(typeof(TextAsset)) || !Directory.Exists(dir) ? null : Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
				.FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(full) && Path.GetExtension(f) != ".meta");
			if (file != null)
				return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
			// For a missing asset Unity's Resources.Load returns null, but this stub makes an
			// empty prefab here, or a blank Sprite or AudioClip below.
			if (type == typeof(GameObject))
			{
				Debug.Log("Resources.Load: no prefab at '" + path + "', using an empty one");
				return Host.CreatePrefab(path);
			}
			if (type != typeof(Sprite) && type != typeof(AudioClip))
				return null;
			if (!_assets.TryGetValue(type.Name + ":" + path, out Object asset))
			{
				asset = _assets[type.Name + ":" + path] = (Object)Activator.CreateInstance(type, true);
				asset.name = path.Substring(path.LastIndexOf('/') + 1);
			}
			return asset;
		}
	}

	// Saved in a text file: PLAYERPREFS_PATH, else LocalApplicationData/unity-player/PlayerPrefs.txt;
	// written on each change. Setting FilePath (re)reads from that file.
	public static class PlayerPrefs
	{
		static string _path;
		static Dictionary<string, string> _values;

		public static string FilePath
		{
			get
			{
				string env = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
				string dir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
				if (dir == "")
					dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share");
				return !string.IsNullOrEmpty(_path) ? _path : !string.IsNullOrEmpty(env) ? env : Path.Combine(dir, "unity-player", "PlayerPrefs.txt");
			}
			set
			{
				_path = value;
				_values = null;
			}
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (_values != null)
					return _values;
				_values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (string[] p in File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(p => p.Length == 3))
						_values[Uri.UnescapeDataString(p[1])] = p[0] + Uri.UnescapeDataString(p[2]);
				return _values;
			}
		}

		static string Get(string key, char type) => Values.TryGetValue(key, out string v) && v[0] == type ? v.Substring(1) : null;
		static void Set(string key, char type, string value)
		{
			Values[key] = type + value;
			Save();
		}

		public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i') is string v ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));

		public static void Save()
		{
			string file = FilePath;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
			File.WriteAllText(file + ".tmp", string.Concat(Values.Select(kv => kv.Value[0] + "\t" + Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value.Substring(1)) + "\n")));
			File.Move(file + ".tmp", file, true);
		}
	}
}
