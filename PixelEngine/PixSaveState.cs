using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace PixelEngine
{
	/// <summary>
	/// Saved progress: bool, int and string values by key, kept in memory and written to one text file,
	/// CandySave.txt in Application.persistentDataPath. Each line of the file is "type TAB key TAB value"
	/// (type bool, int or string); backslashes, tabs and line breaks in keys and values are escaped.
	/// </summary>
	public static class PixSaveState
	{
		const string FileName = "CandySave.txt";

		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		static string FilePath
		{
			get { return Path.Combine(UnityEngine.Application.persistentDataPath, FileName); }
		}

		/// <summary>
		/// Replaces the values in memory by those in the file (none if there is no file).
		/// </summary>
		public static void Load()
		{
			values.Clear();
			if (!File.Exists(FilePath))
				return;

			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3)
					continue;
				string key = Unescape(parts[1]);
				string value = Unescape(parts[2]);
				switch (parts[0])
				{
					case "bool": values[key] = bool.Parse(value); break;
					case "int": values[key] = int.Parse(value, CultureInfo.InvariantCulture); break;
					case "string": values[key] = value; break;
				}
			}
		}

		public static void Save()
		{
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in values)
			{
				string type = pair.Value is bool ? "bool" : pair.Value is int ? "int" : "string";
				text.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(Convert.ToString(pair.Value, CultureInfo.InvariantCulture))).Append('\n');
			}
			Directory.CreateDirectory(UnityEngine.Application.persistentDataPath);
			File.WriteAllText(FilePath, text.ToString());
		}

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			values.Remove(key);
		}

		/// <summary>
		/// The bool stored under the key; false if there is none.
		/// </summary>
		public static bool GetBool(string key)
		{
			bool value = false;
			TryGetBool(key, ref value);
			return value;
		}

		public static void SetBool(string key, bool value)
		{
			values[key] = value;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void SetString(string key, string value)
		{
			values[key] = value ?? "";
		}

		/// <summary>
		/// If a bool is stored under the key, sets value to it and returns true.
		/// </summary>
		public static bool TryGetBool(string key, ref bool value)
		{
			return TryGet(key, ref value);
		}

		public static bool TryGetInt(string key, ref int value)
		{
			return TryGet(key, ref value);
		}

		public static bool TryGetString(string key, ref string value)
		{
			return TryGet(key, ref value);
		}

		static bool TryGet<T>(string key, ref T value)
		{
			object stored;
			if (!values.TryGetValue(key, out stored) || !(stored is T))
				return false;
			value = (T)stored;
			return true;
		}

		static string Escape(string text)
		{
			return text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");
		}

		static string Unescape(string text)
		{
			StringBuilder result = new StringBuilder();
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (c == '\\' && i + 1 < text.Length)
				{
					char next = text[++i];
					result.Append(next == 't' ? '\t' : next == 'r' ? '\r' : next == 'n' ? '\n' : next);
				}
				else
				{
					result.Append(c);
				}
			}
			return result.ToString();
		}
	}
}
