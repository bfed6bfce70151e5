/*
 * Runs a scene from standard input. Main sends engine output to the console, registers the build
 * list, and loads the first argument as a build index when it parses as a whole number, otherwise
 * by name, then steps once. Each non-empty line goes to Run. Show prints the drawn items only when
 * their text differs from the last printed list, which is carried from one command to the next. A
 * FormatException from a command prints the usage line and the loop goes on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: loads a scene of the build list (scene 0 when none is given) and plays it from
/// commands read one a line, printing what is on screen whenever it changed.
/// </summary>
public static class Program
{
	const string Usage = "commands: frames N | tap NAME | hold NAME N | key NAME | tilt X Y Z | look NAME | quit";

	public static void Main(string[] args)
	{
		Engine.echo = Console.WriteLine;
		Scenes.Register();
		string scene = args.Length > 0 ? args[0] : "0";
		if (int.TryParse(scene, out int index))
			Engine.Load(index);
		else
			Engine.Load(scene);
		Engine.Step(1);
		List<string> shown = Show(new List<string>());
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			if (words[0] == "quit")
				break;
			// Words are rejoined with single spaces so multi-word names survive: "tap  PLAY  GAME"
			// gives rest "PLAY GAME".
			string rest = string.Join(" ", words.Skip(1));
			try
			{
				Run(words, rest);
			}
			catch (FormatException)
			{
				Console.WriteLine(Usage);
			}
			shown = Show(shown);
		}
	}

	static void Run(string[] words, string rest)
	{
		switch (words[0])
		{
			case "frames":
				Engine.Step(int.Parse(rest));
				break;
			case "tap":
				if (!Engine.Tap(rest))
					Console.WriteLine("nothing is drawn as " + rest);
				break;
			case "hold":
				// The last word is the frame count and the words between are the name, so "hold UP
				// 30" holds UP for 30. A bare "hold" parses "hold" itself as the count and ends in
				// the usage path.
				string name = string.Join(" ", words.Skip(1).Take(words.Length - 2));
				if (!Engine.Hold(name, int.Parse(words[words.Length - 1])))
					Console.WriteLine("nothing is drawn as " + name);
				break;
			case "key":
				if (!Enum.TryParse(rest, out KeyCode key))
					throw new FormatException();
				Engine.Key(key);
				break;
			case "tilt":
				float[] a = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
				if (a.Length != 3)
					throw new FormatException();
				Engine.acceleration = new Vector3(a[0], a[1], a[2]);
				break;
			case "look":
				GameObject go = Engine.Find(rest);
				Transform parent = go ? go.transform.parent : null;
				Console.WriteLine(go ? rest + ": " + (go.activeInHierarchy ? "active" : "inactive") + ", position " + go.transform.position
					+ ", rotation " + go.transform.rotation.eulerAngles + ", parent " + (parent ? parent.name : "none") : "no object " + rest);
				break;
			default:
				Console.WriteLine(Usage);
				break;
		}
	}

	static List<string> Show(List<string> shown)
	{
		List<string> now = Engine.drawn.Select(d => d.ToString()).ToList();
		if (!now.SequenceEqual(shown))
		{
			Console.WriteLine("screen:");
			foreach (string item in now)
				Console.WriteLine("  " + item);
		}
		return now;
	}
}
