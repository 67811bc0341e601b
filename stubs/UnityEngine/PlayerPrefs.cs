// Stand-in for Unity's PlayerPrefs: kept in memory and saved for real to a file under
// Application.persistentDataPath, read back from it at the next start.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> _values;
		private static string _path;

		private static Dictionary<string, object> values
		{
			get
			{
				string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
				// Unity keeps prefs apart from persistentDataPath; here a new path reads that
				// folder's file.
				if (_values == null || _path != path)
				{
					_path = path;
					_values = File.Exists(path)
						? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(path))
						: new Dictionary<string, object>();
				}
				return _values;
			}
		}

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static string GetString(string key, string defaultValue = "")
		{
			object value;
			return values.TryGetValue(key, out value) ? value.ToString() : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			object value;
			return values.TryGetValue(key, out value) ? System.Convert.ToInt32(value) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void DeleteAll()
		{
			values.Clear();
		}

		public static void Save()
		{
			string json = JsonConvert.SerializeObject(values);
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(_path, json);
		}

		// What a new start of the program sees: the prefs as last saved.
		public static void Reload()
		{
			_values = null;
		}
	}
}
