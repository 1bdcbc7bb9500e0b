// Stand-in for Unity's asset and save-data side: Resources.Load (files under Assets/Resources, prefabs
// the host registered, blank placeholders for art and sound), TextAsset, Sprite, ScriptableObject
// and PlayerPrefs (kept in a plain text file).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] _bytes;

		public TextAsset() : this("") { }
		public TextAsset(string text) { _bytes = Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(byte[] bytes) { _bytes = bytes; }
		public byte[] bytes { get { return (byte[])_bytes.Clone(); } }
		public string text { get { return Encoding.UTF8.GetString(_bytes).TrimStart('\uFEFF'); } }
		public override string ToString() { return text; }
	}

	public class Sprite : Object
	{
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
	}

	public static class Resources
	{
		static readonly Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, Object> _placeholders = new Dictionary<string, Object>();

		static string Clean(string path) { return (path ?? "").Replace('\\', '/').Trim('/'); }
		internal static void Register(string path, GameObject prefab) { _prefabs[Clean(path)] = prefab; }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		/// <summary>A registered prefab (or a component on it), else Assets/Resources/path.* as a TextAsset, else a blank placeholder for GameObject, Sprite and AudioClip.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			path = Clean(path);
			Type type = systemTypeInstance;
			if (_prefabs.TryGetValue(path, out GameObject prefab) && Object.Alive(prefab))
			{
				if (type.IsAssignableFrom(typeof(GameObject)))
				{
					return prefab;
				}
				if (typeof(Component).IsAssignableFrom(type))
				{
					return prefab.GetComponent(type);
				}
			}
			if (type.IsAssignableFrom(typeof(TextAsset)))
			{
				string file = FindFile(path);
				if (file != null)
				{
					return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
				}
			}
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(GameObject))
			{
				Debug.Log("Resources.Load: no prefab at '" + path + "', using an empty one");
				return Host.CreatePrefab(path);
			}
			if (type == typeof(Sprite) || type == typeof(AudioClip))
			{
				string key = type.Name + ":" + path;
				if (!_placeholders.TryGetValue(key, out Object asset))
				{
					asset = (Object)Activator.CreateInstance(type, true);
					asset.name = name;
					_placeholders[key] = asset;
				}
				return asset;
			}
			return null;
		}

		static string FindFile(string path)
		{
			string full = Path.Combine(Directory.GetCurrentDirectory(), "Assets", "Resources", path);
			string dir = Path.GetDirectoryName(full), name = Path.GetFileName(full);
			if (!Directory.Exists(dir))
			{
				return null;
			}
			string[] files = Directory.GetFiles(dir);
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string f in files)
			{
				if (Path.GetFileNameWithoutExtension(f) == name && Path.GetExtension(f) != ".meta" && Path.GetExtension(f) != "")
				{
					return f;
				}
			}
			return null;
		}
	}

	/// <summary>Saved settings in a text file (PLAYERPREFS_PATH, else LocalApplicationData/unity-player/PlayerPrefs.txt), written on each change.</summary>
	public static class PlayerPrefs
	{
		static string _path;
		static Dictionary<string, string> _values;

		public static string FilePath
		{
			get
			{
				if (!string.IsNullOrEmpty(_path))
				{
					return _path;
				}
				string env = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
				if (!string.IsNullOrEmpty(env))
				{
					return env;
				}
				string dir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
				if (string.IsNullOrEmpty(dir))
				{
					dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share");
				}
				return Path.Combine(dir, "unity-player", "PlayerPrefs.txt");
			}
			set
			{
				_path = value;
				_values = null;
			}
		}

		// Each line: type letter (i, f, s), key and value, tab-separated, with \\ \t \n \r escaped.
		static Dictionary<string, string> Values
		{
			get
			{
				if (_values == null)
				{
					_values = new Dictionary<string, string>();
					string file = FilePath;
					if (File.Exists(file))
					{
						foreach (string line in File.ReadAllLines(file))
						{
							string[] parts = line.Split('\t');
							if (parts.Length == 3)
							{
								_values[Unescape(parts[1])] = parts[0] + Unescape(parts[2]);
							}
						}
					}
				}
				return _values;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					c = s[++i];
					c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				sb.Append(c);
			}
			return sb.ToString();
		}

		static bool TryGet(string key, char type, out string value)
		{
			value = null;
			if (Values.TryGetValue(key, out string stored) && stored[0] == type)
			{
				value = stored.Substring(1);
				return true;
			}
			return false;
		}
		static void Set(string key, char type, string value)
		{
			Values[key] = type + value;
			Save();
		}

		public static int GetInt(string key, int defaultValue = 0) { return TryGet(key, 'i', out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
		public static float GetFloat(string key, float defaultValue = 0f) { return TryGet(key, 'f', out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
		public static string GetString(string key, string defaultValue = "") { return TryGet(key, 's', out string v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key)
		{
			if (Values.Remove(key))
			{
				Save();
			}
		}
		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		public static void Save()
		{
			string file = FilePath;
			string dir = Path.GetDirectoryName(Path.GetFullPath(file));
			Directory.CreateDirectory(dir);
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, string> kv in Values)
			{
				sb.Append(kv.Value[0]).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value.Substring(1))).Append('\n');
			}
			string temp = file + ".tmp";
			File.WriteAllText(temp, sb.ToString());
			File.Move(temp, file, true);
		}
	}
}
