// The start: Unity would load scene 0_SnLogo and run its player loop. This does that part:
// it registers the scene and prefab builders (Scenes.cs), runs frames with a fixed step and
// reads one command a line from a script file or standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Seconds passed to every Engine.Frame call, so script waits are rounded up to whole steps.
	/// For example, "wait 0.25" steps t through 0, 0.1 and 0.2, which runs 3 frames, or 0.3
	/// seconds.
	/// </summary>
	public const float FRAME_STEP = 0.1f;

	public static int Main(string[] args)
	{
		// A first argument is read as a script path; with no arguments, commands come from
		// standard input.
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		Scenes.Register();
		Engine.LoadSceneNow("0_SnLogo");
		// One frame runs before any command is read, so the logo scene has started before the
		// script acts on it.
		Engine.Frame(FRAME_STEP);
		string line;
		// Reading stops at end of input, when Engine.IsQuit is set by the "quit" command or by
		// scene code, or when Run returns false.
		while (!Engine.IsQuit && (line = input.ReadLine()) != null)
		{
			line = line.Trim();
			// Blank lines and lines starting with # are neither echoed nor run, and they advance
			// no frames.
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			// Each command is echoed with "> " so that its output follows it in the transcript.
			Console.WriteLine("> " + line);
			try
			{
				if (!Run(line))
					break;
			}
			catch (Exception e)
			{
				// A failing command only prints its message and the script goes on. Because the
				// exception leaves Run early, the frame that normally follows the command does not
				// run.
				Console.WriteLine("! " + e.Message);
			}
		}
		return 0;
	}

	/// <summary>Runs one command; false ends the run.</summary>
	public static bool Run(string line)
	{
		// The line is already trimmed and non-empty, so words[0] always exists. Everything after
		// the first run of spaces stays together in rest.
		string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string rest = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			// wait and screen return before the shared Frame call at the end: wait runs its own
			// frames and screen only prints. Every other command is followed by exactly one frame.
			case "wait":
				Wait(float.Parse(rest, CultureInfo.InvariantCulture));
				return true;
			case "click":
				Engine.Click(Find(rest));
				break;
			case "toggle":
			{
				// Format is "toggle NAME on|off"; any word other than "on" sets false. If the
				// state word is missing, indexing throws and Main prints the error.
				string[] parts = rest.Split(' ');
				Find(parts[0]).GetComponent<UIToggle>().value = parts[1] == "on";
				break;
			}
			case "type":
			{
				// The text after the object name keeps its inner spaces. "type NAME" with no text
				// clears the input.
				string[] parts = rest.Split(' ', 2);
				Find(parts[0]).GetComponent<UIInput>().value = parts.Length > 1 ? parts[1] : "";
				break;
			}
			case "key":
				// The key name is matched ignoring case, so "key escape" gives KeyCode.Escape.
				Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
				break;
			case "focus":
				Engine.SetFocus(rest == "on");
				break;
			case "call":
				Call(rest);
				break;
			case "load":
				Engine.LoadSceneNow(rest);
				break;
			case "screen":
				Screen(rest);
				return true;
			case "quit":
				Engine.Quit();
				return false;
			default:
				throw new Exception("unknown command: " + words[0]);
		}
		Engine.Frame(FRAME_STEP);
		return true;
	}

	public static void Wait(float seconds)
	{
		// Time is counted in FRAME_STEP increments and checked against IsQuit, so a quit during a
		// long wait ends it early.
		for (float t = 0; t < seconds && !Engine.IsQuit; t += FRAME_STEP)
			Engine.Frame(FRAME_STEP);
	}

	/// <summary>Active objects in hierarchy order.</summary>
	public static IEnumerable<GameObject> Active(GameObject go)
	{
		// An object that is inactive in the hierarchy cuts off its whole subtree. The walk is
		// depth-first: parent first, then children in index order.
		if (!go.activeInHierarchy)
			yield break;
		yield return go;
		for (int i = 0; i < go.transform.childCount; i++)
			foreach (GameObject child in Active(go.transform.GetChild(i).gameObject))
				yield return child;
	}

	public static IEnumerable<GameObject> AllActive()
	{
		// The roots are copied into a list before the walk starts. Children are still read lazily
		// while the caller enumerates.
		return Engine.Roots().ToList().SelectMany(Active);
	}

	/// <summary>NAME or NAME#N: the N-th (from 1) active object of that name.</summary>
	public static GameObject Find(string spec)
	{
		// "Btn#2" skips one match and returns the second active object named Btn in depth-first
		// order. "#0" gives Skip(-1), which skips nothing, so it returns the first match.
		string[] parts = spec.Split('#');
		int n = parts.Length > 1 ? int.Parse(parts[1]) : 1;
		GameObject go = AllActive().Where(g => g.name == parts[0]).Skip(n - 1).FirstOrDefault();
		if (go == null)
			throw new Exception("no active object " + spec);
		return go;
	}

	static void Call(string rest)
	{
		string[] parts = rest.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		// The spec must contain a dot; without one, Substring gets length -1 and throws. The type
		// is matched by short class name on the first active component found anywhere.
		int dot = parts[0].LastIndexOf('.');
		string typeName = parts[0].Substring(0, dot), methodName = parts[0].Substring(dot + 1);
		string[] args = parts.Length > 1 ? parts[1].Split(' ', StringSplitOptions.RemoveEmptyEntries) : new string[0];
		Component target = AllActive().SelectMany(g => g.GetComponents<Component>())
			.FirstOrDefault(c => c.GetType().Name == typeName);
		if (target == null)
			throw new Exception("no active " + typeName);
		MethodInfo method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
			.First(m => m.Name == methodName && m.GetParameters().Length == args.Length);
		// Each word is converted to its parameter type: GameObject parameters are resolved with
		// Find, enums by member name with case kept, and everything else with invariant-culture
		// conversion.
		object[] values = method.GetParameters()
			.Select((p, i) => p.ParameterType == typeof(GameObject) ? Find(args[i])
				: p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, args[i])
				: Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture))
			.ToArray();
		method.Invoke(target, values);
	}

	static void Screen(string name)
	{
		// With a name, only that object's subtree is printed; otherwise every root that is active
		// in the hierarchy is printed.
		IEnumerable<GameObject> tops = name.Length > 0 ? new[] { Find(name) } : Engine.Roots().Where(g => g.activeInHierarchy).ToList();
		foreach (GameObject top in tops)
			Print(top, 0);
	}

	static void Print(GameObject go, int depth)
	{
		// Children switched off themselves are skipped together with their subtrees, so the
		// printout shows only what the Active walk would reach.
		if (!go.activeSelf)
			return;
		string text = go.name;
		UILabel label = go.GetComponent<UILabel>();
		if (label != null && !string.IsNullOrEmpty(label.text))
			text += " \"" + label.text.Replace("\n", "\\n") + "\"";
		UISprite sprite = go.GetComponent<UISprite>();
		if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
			text += " [" + sprite.spriteName + "]";
		Console.WriteLine(new string(' ', depth * 2) + text);
		for (int i = 0; i < go.transform.childCount; i++)
			Print(go.transform.GetChild(i).gameObject, depth + 1);
	}
}
