// Stand-in for UnityEngine.Application and Debug: the current scene, Quit (a flag the
// host reads), the device language from UNITY_LANGUAGE (default Korean), and Debug.Log as one
// line of standard output.
using System;

namespace UnityEngine
{
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
	}

	public static class Application
	{
		public static string loadedLevelName { get { return Engine.s_sceneName; } }
		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
		public static void Quit() { Engine.s_quit = true; }
		public static SystemLanguage systemLanguage
		{
			get { return Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_LANGUAGE"), true, out SystemLanguage l) ? l : SystemLanguage.Korean; }
		}
	}

	public static class Debug
	{
		static void Write(string line)
		{
			Console.Out.WriteLine(line.Replace("\r", "").Replace("\n", " | "));
			Console.Out.Flush();
		}
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }

		public static void Log(object message) { Write(Text(message)); }
		public static void LogError(object message) { Write("Error: " + Text(message)); }
		// The exception and its stack down to the game's code (the engine's reflection frames left out).
		public static void LogException(Exception exception)
		{
			Write(string.Join("\n", Array.FindAll(exception.ToString().Split('\n'), l => !l.Contains(" System.Reflection.")
				&& !l.Contains("InvokeStub_") && !l.Contains(" UnityEngine.Messages.") && !l.Contains(" UnityEngine.Engine.") && !l.Contains(" UnityEngine.Coroutines."))));
		}
	}
}
