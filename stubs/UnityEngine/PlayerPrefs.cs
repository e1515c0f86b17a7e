// Stand-in for UnityEngine.PlayerPrefs: kept in the file UNITY_PLAYERPREFS names (default
// playerprefs.txt in the current directory), one "key<TAB>type<TAB>value" line each, written on
// every change and on Save.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_data;
		static string s_path;

		static Dictionary<string, object> Data
		{
			get
			{
				string env = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
				string path = Path.GetFullPath(string.IsNullOrEmpty(env) ? "playerprefs.txt" : env);
				if (s_data == null || path != s_path)
				{
					s_path = path;
					s_data = new Dictionary<string, object>();
					if (File.Exists(path))
						foreach (string line in File.ReadAllLines(path))
						{
							string[] f = line.Split('\t');
							if (f.Length != 3) continue;
							string v = Unescape(f[2]);
							s_data[Unescape(f[0])] = f[1] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
								: f[1] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
						}
				}
				return s_data;
			}
		}

		public static int GetInt(string key, int defaultValue) { return Data.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key, string defaultValue) { return Data.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		/// <summary>
		/// Every set rewrites the whole file at once in this stub, while Unity keeps changes in
		/// memory until Save is called or the application quits.
		/// </summary>
		static void Set(string key, object value) { Data[key] = value; Save(); }

		public static void Save()
		{
			var sb = new StringBuilder();
			foreach (KeyValuePair<string, object> e in Data)
			{
				string type = e.Value is int ? "i" : e.Value is float ? "f" : "s";
				string v = e.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(e.Value, CultureInfo.InvariantCulture);
				sb.Append(Escape(e.Key)).Append('\t').Append(type).Append('\t').Append(Escape(v)).Append('\n');
			}
			File.WriteAllText(s_path, sb.ToString());
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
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
	}
}
