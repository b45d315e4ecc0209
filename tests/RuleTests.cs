/*
 * Tests the game's rules by driving its own profile, record, level, scene, localization and menu
 * classes instead of mocks. The static constructor points the config folder and the game's root
 * path at a fresh GameRun home and sets up scene navigation once for the class. NewPlayer then
 * moves the root path to another fresh home before each test that uses it, so saved profiles never
 * leak between tests. The purchase test builds its own run from a saved profile and watches
 * console output, and Press steps the engine so that each click takes effect before the test
 * checks it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the jobs rest on, through the game's own classes
public class RuleTests
{
	/// <summary>
	/// Runs once before the first test, so every later test can assume that scene navigation is
	/// already initialised.
	/// </summary>
	static RuleTests()
	{
		GameRun run = new GameRun();
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", run.Home);
		Version.RootPath = run.Home + "/";
		SceneNavigation.Init();
	}

	static Profile NewPlayer()
	{
		// A new GameRun per call gives the profile store an empty folder, so Init starts with no
		// profiles and "Ann" is the only and active one.
		Version.RootPath = new GameRun().Home + "/";
		Profiles.Init();
		Profiles.AddProfile("Ann");
		return Profiles.Active;
	}

	[Fact]
	public void Profiles_AddExistsActiveChangeDeleteAndReload()
	{
		NewPlayer();
		int changes = 0;
		Profiles.Action counter = () => changes++;
		Profiles.OnActiveChanged += counter;
		Profiles.AddProfile("Bob");
		Profiles.AddProfile("Cid");
		Profiles.ActiveIndex = 1;
		Profiles.RemoveActive();
		Profiles.OnActiveChanged -= counter;

		// Adding Bob, adding Cid, selecting index 1 and removing it each raise OnActiveChanged
		// once, which makes four.
		Assert.Equal(4, changes);
		Assert.True(Profiles.Exists("Ann"));
		Assert.False(Profiles.Exists("Bob"));
		Assert.Equal("Cid", Profiles.Active.Name);
		// Reloading from disk checks that the removal and the active index were both saved.
		Profiles.Init();
		Assert.Equal(new[] { "Ann", "Cid" }, Enumerable.Range(0, Profiles.Count).Select(i => Profiles.Get(i).Name));
		Assert.Equal(1, Profiles.ActiveIndex);
		Profiles.ActiveIndex = 1;
		Profiles.RemoveActive();
		Assert.Equal("Ann", Profiles.Active.Name);
	}

	[Fact]
	public void Records_LevelsStartLockedTheFirstOpensAndAWinOpensTheNext()
	{
		Profile profile = NewPlayer();
		Assert.True(Enumerable.Range(0, (int)WorldType.Count).All(w => profile.Table[w].Records.All(r => r.Stars == -1 && r.Score == 0 && !r.Bonus)));

		profile.UnlockFirstLevel();
		profile.LastPlayedWorld = WorldType._1;
		profile.LastPlayedLevel = 1;
		profile.SetCurrentScore(2, 5000, false);

		// Stars of -1 mark a locked level and 0 an open one not yet won, so the win on level 1
		// opens level 2 but not level 3.
		Assert.Equal(0, profile.Table[1][0].Stars);
		Assert.Equal(2, profile.Table[1][1].Stars);
		Assert.Equal(0, profile.Table[1][2].Stars);
		Assert.Equal(-1, profile.Table[1][3].Stars);
		Assert.False(profile.UnlockNext());
	}

	[Fact]
	public void Records_KeepTheBestResultAndCountTheStars()
	{
		ProfileRecord table = new ProfileRecord(true);

		Assert.True(table.SetCurrentScore(WorldType._2, 0, 2, 5000, false));
		Assert.False(table.SetCurrentScore(WorldType._2, 0, 1, 4000, true));
		// A higher score counts as an improvement even with fewer stars, and stars and score each
		// keep their own best: 2 stars and 6000 points. The total is 2 + 3 = 5.
		Assert.True(table.SetCurrentScore(WorldType._2, 0, 1, 6000, false));
		table.SetCurrentScore(WorldType.Bonus, 3, 3, 1000, false);

		Assert.Equal(2, table[2][0].Stars);
		Assert.Equal(6000, table[2][0].Score);
		Assert.True(table.HasBonus(WorldType._2, 0));
		Assert.Equal(5, table.GetTotalStars());
	}

	[Fact]
	public void Records_TheGameIsCompletedWhenEveryLevelOfTheFourWorldsIsWon()
	{
		ProfileRecord table = new ProfileRecord(true);
		for (int world = 1; world <= 4; world++) foreach (ScoreRecord record in table[world].Records) record.Stars = 1;

		Assert.True(table.IsGameCompleted());
		// One open but unwon level among the four worlds is enough to stop completion.
		table[3][7].Stars = 0;
		Assert.False(table.IsGameCompleted());
	}

	[Fact]
	public void Records_ABonusLevelOpensOnceItsThreeItemsAreTaken()
	{
		Profile profile = NewPlayer();
		foreach (BonusType item in new[] { BonusType._4, BonusType._5 })
		{
			BonusPlace place = LevelDescription.GetBonusPlace(item);
			profile.Table[(int)place.World][place.Level].Bonus = true;
		}
		BonusPlace sixth = LevelDescription.GetBonusPlace(BonusType._6);
		profile.LastPlayedWorld = sixth.World;
		profile.LastPlayedLevel = sixth.Level;

		// Taking the sixth item only counts when the bonus flag is passed; only then does bonus
		// level 1 open, while level 0 stays locked.
		profile.SetCurrentScore(1, 1000, false);
		Assert.Equal(-1, profile.Table[0][1].Stars);
		profile.SetCurrentScore(1, 1000, true);
		Assert.Equal(0, profile.Table[0][1].Stars);
		Assert.Equal(-1, profile.Table[0][0].Stars);
		Assert.True(profile.HasBonus(BonusType._6));
	}

	[Fact]
	public void LevelInfo_StarsAndScoreFollowTheTimers()
	{
		LevelInfo info = LevelDescription.Get(WorldType._1, 0);

		// Faster times earn more stars and a higher score: 7 s gives 1000 points, 5.5 s gives 1
		// star and 1500, and 2 s gives 3 stars and 6500.
		Assert.Equal(0, info.GetStars(6));
		Assert.Equal(1000, info.GetScore(7));
		Assert.Equal(1, info.GetStars(5.5f));
		Assert.Equal(1500, info.GetScore(5.5f));
		Assert.Equal(3, info.GetStars(2));
		Assert.Equal(6500, info.GetScore(2));
		Assert.Equal(1000, LevelDescription.Get(WorldType._4, 5).GetScore(15));
	}

	// A rope joint turned a quarter away from its rest holds up nothing (cos 90° = 0), so the
	// first physics step leaves it falling straight down
	[Fact]
	public void RopeConnection_TheLiftFollowsTheCosineOfTheJointsTurn()
	{
		NewPlayer();
		Scenes.Register();
		Application.LoadLevel(15);
		Engine.Frame();
		// Build index 15 is world 1, level 0, as the navigation test shows.
		Rigidbody joint = ((RopeConnection)GameObject.Find("RopeConnection").GetComponent(typeof(RopeConnection))).Joint1.rigidbody;
		joint.transform.localEulerAngles = new Vector3(0, 0, 90);
		joint.isKinematic = false;
		while (joint.velocity.y == 0) Engine.Frame();

		// The loop waits for the first frame that moves the joint vertically, and the test fails
		// unless the sideways speed is still zero to three decimals.
		Assert.Equal(0, joint.velocity.x, 3);
	}

	[Fact]
	public void SceneNavigation_BuildIndicesOfWorldsAndLevelsBothWays()
	{
		Profile profile = NewPlayer();
		Scenes.Register();
		Application.LoadLevel(44);
		Engine.Frame();
		Assert.Equal(WorldType._2, profile.LastPlayedWorld);
		Assert.Equal(14, profile.LastPlayedLevel);

		// A world level's index is 15 × world + level, for example 15 × 2 + 14 = 44, while bonus
		// levels start at 3.
		Assert.Equal(3, SceneNavigation.GetBuildLevelIndex(WorldType.Bonus, 0));
		Assert.Equal(15, SceneNavigation.GetBuildLevelIndex(WorldType._1, 0));
		Assert.Equal(44, SceneNavigation.GetBuildLevelIndex(WorldType._2, 14));
		Assert.Equal(74, SceneNavigation.GetBuildLevelIndex(WorldType._4, 14));
	}

	[Fact]
	public void SceneNavigation_TheBonusWorldGoesOnToItsNextOpenUnplayedLevel()
	{
		Profile profile = NewPlayer();
		profile.LastPlayedWorld = WorldType.Bonus;
		profile.LastPlayedLevel = 4;
		profile.Table[0][1].Stars = 0;
		// The search starts after level 4 and wraps around. With only level 1 open it returns 3 +
		// 1 = 4, and once level 9 is open it finds that first and returns 12.
		Assert.Equal(4, SceneNavigation.GetNextBuildLevel());

		profile.Table[0][9].Stars = 0;
		Assert.Equal(12, SceneNavigation.GetNextBuildLevel());

		profile.Table[0][1].Stars = profile.Table[0][9].Stars = 2;
		// Won levels are passed over, so with nothing left to play the result is -1.
		Assert.Equal(-1, SceneNavigation.GetNextBuildLevel());
	}

	[Fact]
	public void Localization_EveryLanguageHoldsEveryStringInItsOwnWords()
	{
		string[] names = Enumerable.Range(0, (int)LanguageType.Count).Select(i =>
		{
			TextAsset file = (TextAsset)Resources.Load("Localization/" + (LanguageType)i);
			string[] strings = XML.Parse<ListKeyString>(file.bytes).GetAsEnumArray();
			Assert.Equal((int)StringName.Count, strings.Length);
			Assert.All(strings, s => Assert.False(string.IsNullOrEmpty(s)));
			return strings[(int)StringName.LanguageName];
		}).ToArray();

		// No two languages may share a display name.
		Assert.Equal(names.Length, names.Distinct().Count());
	}

	// The purchase dialog shows where a lite version ends a world; the PC version is full, so
	// the test opens it as the menu's default dialog
	[Fact]
	public void Purchase_OkAsksTheBillingStandInForTheFullVersionCancelGoesBack()
	{
		GameRun run = new GameRun();
		run.Save(new Profile("Ann"));
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", run.Config);
		Version.RootPath = run.Folder;
		Profiles.Init();
		Options.DefaultDialog = DialogName.Purchase;
		StringWriter output = new StringWriter();
		Console.SetOut(output);

		Scenes.Register();
		Engine.Start();
		Engine.Run(6);
		Dialog purchase = (Dialog)GameObject.Find("MenuAPI/PurchaseDlg").GetComponent(typeof(Dialog));
		Assert.True(purchase.Visible);
		Press("MenuAPI/PurchaseDlg/YesBtn");
		Assert.Contains("StoreKit: FullVersion not paid", output.ToString());
		Assert.False(purchase.Visible);

		MenuAPI.Instance.ShowDialog(DialogName.Purchase);
		Press("MenuAPI/PurchaseDlg/NoBtn");
		Assert.False(purchase.Visible);
		Assert.True(MenuAPI.Instance.SelectWorldDlg.Visible);
		// Only the Yes press reaches billing, so exactly one StoreKit line is printed.
		Assert.Single(output.ToString().Split('\n'), l => l.StartsWith("StoreKit"));
	}

	static void Press(string path)
	{
		Assert.True(((UIButton)GameObject.Find(path).GetComponent(typeof(UIButton))).Press());
		// One engine frame lets the button's action run before the caller checks its result.
		Engine.Run(1);
	}
}
