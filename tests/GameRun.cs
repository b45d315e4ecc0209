using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

// Starts the game as the README does (the example host), for a user whose home is a new empty
// folder (no .config in it yet), with typed lines for input; returns what it printed
public class GameRun
{
	/// <summary>
	/// Each script extends the one before it. ToMenu waits 5 seconds to get past the splash.
	/// NewPlayer types a name and then Enter, as the literal \n the host turns into Enter. ToWorld1
	/// opens world page 2.
	/// </summary>
	public const string ToMenu = "wait 5\n";
	public const string NewPlayer = ToMenu + "type Ann\\n\nwait 1\n";
	public const string ToWorld1 = NewPlayer + "press MenuAPI/MainMenuDlg/PlayBtn\nwait 1\npress MenuAPI/SelectWorldDlg/Page_2/WorldBtn\nwait 1\n";

	/// <summary>
	/// Every instance gets a fresh home folder, so settings and players start empty.
	/// </summary>
	public readonly string Home = Path.Combine(Path.GetTempPath(), "losthead-" + Guid.NewGuid().ToString("N"));

	public string Language = "C";

	public GameRun()
	{
		Directory.CreateDirectory(Home);
	}

	// What the user's application-data folder is for a home with no XDG_CONFIG_HOME
	public string Config { get { return Path.Combine(Home, ".config"); } }

	public string Folder { get { return Path.Combine(Config, "DalvetraEntertainment", "LostHead") + "/"; } }

	public string Prefs { get { return File.ReadAllText(Path.Combine(Config, "unity3d", "DalvetraEntertainment", "LostHead", "prefs")); } }

	// On a 1024x768 desktop unless args say otherwise
	public string Run(string script, params string[] args)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
		start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
		foreach (string arg in new[] { "--desktop", "1024x768" }.Concat(args)) start.ArgumentList.Add(arg);
		// With HOME set and XDG_CONFIG_HOME removed, the game's folders fall under Home/.config.
		// LANG picks the system language the game sees.
		start.Environment["HOME"] = Home;
		start.Environment.Remove("XDG_CONFIG_HOME");
		start.Environment["LANG"] = Language;
		using (Process game = Process.Start(start))
		{
			game.StandardInput.Write(script);
			// Closing input ends the host's read loop, and the host then quits. Without this,
			// ReadToEnd would wait for ever.
			game.StandardInput.Close();
			string output = game.StandardOutput.ReadToEnd();
			game.WaitForExit();
			return output;
		}
	}

	// The players as the game saved them
	public Profiles.Data Saved()
	{
		return XML.Load<Profiles.Data>(Folder + "Profiles.xml");
	}

	public void Save(params Profile[] players)
	{
		Directory.CreateDirectory(Folder);
		// Active 0 makes the first player given the current one.
		Profiles.Data data = new Profiles.Data { Active = 0 };
		data.Items.AddRange(players);
		XML.Save(Folder + "Profiles.xml", data);
	}
}
