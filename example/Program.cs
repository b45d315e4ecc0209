// Starts Lost Head as Unity would: registers the scenes, loads scene 0 and runs the frames, reading
// the player's input from typed lines (see README). What the game logs goes to standard output.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--desktop")
			{
				// The value after "--desktop" is WIDTHxHEIGHT and is consumed here, so the loop
				// skips it. For example, "1920x1080" gives 1920 by 1080. A missing value, or one
				// without an x, throws.
				int[] size = args[++i].Split('x').Select(int.Parse).ToArray();
				Screen.currentResolution = new Resolution { width = size[0], height = size[1] };
			}
			else if (args[i] == "--offline" || args[i] == "--online")
			{
				Application.internetReachability = args[i] == "--online" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
			}
		}

		// Scenes are registered before Start loads scene 0. One frame then runs before the first
		// input line, so that line acts on a started scene.
		Scenes.Register();
		Engine.Start();
		Engine.Frame();

		string line;
		while (Engine.Running && (line = Console.ReadLine()) != null)
		{
			Command(line.Trim());
		}
		// Input can end while the game still runs. Quitting here gives the same shutdown as a
		// typed "quit".
		if (Engine.Running) Application.Quit();
	}

	static void Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		switch (words[0])
		{
			// The optional value is used only by sliders. Plain buttons ignore it, and it defaults
			// to 0.
			case "press": Press(words[1], words.Length > 2 ? Number(words[2]) : 0); break;
			case "type":
				// The text is everything after "type " on the trimmed line, inner spaces kept. A
				// literal \n becomes Enter and \b becomes Backspace. Each character gets its own
				// frame.
				foreach (char c in line.Substring(Math.Min(5, line.Length)).Replace("\\n", "\n").Replace("\\b", "\b"))
				{
					Input.Type(c);
					Engine.Frame();
				}
				break;
			case "tap":
				Input.Press(new Vector3(Number(words[1]), Number(words[2])));
				Engine.Frame();
				break;
			case "wait": Engine.Run(Number(words[1])); break;
			case "move":
				GameObject moved = GameObject.Find(words[1]);
				if (moved == null) Console.WriteLine("no object at " + words[1]);
				else moved.transform.position = new Vector3(Number(words[2]), Number(words[3]));
				break;
			case "pause":
			case "resume":
				// "pause" sends true and "resume" sends false to every OnApplicationPause.
				Engine.Broadcast("OnApplicationPause", words[0] == "pause");
				Engine.Frame();
				break;
			case "show": Show.Screen(); break;
			case "quit": Application.Quit(); break;
			default: Console.WriteLine("? press PATH [VALUE] | type TEXT | tap X Y | wait SECONDS | move PATH X Y | pause | resume | show | quit"); break;
		}
	}

	static void Press(string path, float value)
	{
		GameObject go = GameObject.Find(path);
		UIButton button = go == null ? null : (UIButton)go.GetComponent(typeof(UIButton));
		if (button == null)
		{
			Console.WriteLine("no control at " + path);
			return;
		}
		bool pressed = button is UISlider ? ((UISlider)button).Slide(value) : button.Press();
		if (!pressed) Console.WriteLine("press refused: " + path);
		Engine.Frame();
	}

	/// <summary>
	/// The invariant culture makes "0.4" parse the same whatever LANG the game runs under.
	/// </summary>
	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }
}
