using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test for each thing a player does, each starting the game as the README does
public class JobTests
{
	const string Level1 = GameRun.ToWorld1 + "press MenuAPI/SelectLevelDlg/Level_1/Btn\nwait 0.4\n";

	readonly GameRun _Game = new GameRun();

	// A player whose first levels of world 1 are open, with stars where given
	static Profile Player(string name, int openLevels, int stars = 0)
	{
		Profile profile = new Profile(name);
		// Table[1] is the world that ToWorld1 opens, and level indices start at 0. For example,
		// openLevels 2 sets levels 1 and 2. Stars 0 marks a level open but unplayed; the reset
		// test expects -1 afterwards.
		for (int level = 0; level < openLevels; level++) profile.Table[1][level].Stars = stars;
		return profile;
	}

	static string Position(string output, string name)
	{
		// Returns the text inside the brackets after "NAME at (", or "" if there is none. For
		// example, "Hero at (512.0, 300.0, 0.0)" gives "512.0, 300.0, 0.0".
		return Regex.Match(output, name + @" at \((.*?)\)").Groups[1].Value;
	}

	[Fact]
	public void Start_CreatesSettingsFolderAppliesScreenModeAndLoadsLoader()
	{
		Assert.False(Directory.Exists(_Game.Config));
		string output = _Game.Run("show\n");

		Assert.True(Directory.Exists(_Game.Folder));
		// The first show's header gives the scene, the screen size and the screen mode.
		Assert.StartsWith("-- scene 1, screen 1024x768 full screen", output);
	}

	[Fact]
	public void Start_RefusesASecondCopy()
	{
		Directory.CreateDirectory(_Game.Folder);
		// While this handle holds the lock unshared, the second copy must print nothing at all.
		using (new FileStream(_Game.Folder + "running.lock", FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None))
		{
			Assert.Equal("", _Game.Run("show\n"));
		}
	}

	[Fact]
	public void Splash_ShowsBothPicturesSkipsOnPressAndPicksSystemLanguage()
	{
		// Deleting the options file checks that the splash writes it again.
		File.Delete(Path.Combine(AppContext.BaseDirectory, "Custom", "SplashOptions.xml"));
		_Game.Language = "fr_FR.UTF-8";

		Assert.Contains("-- scene 1", _Game.Run("wait 4.4\nshow\n"));
		Assert.True(File.Exists(Path.Combine(AppContext.BaseDirectory, "Custom", "SplashOptions.xml")));
		string output = _Game.Run("tap 1 1\nwait 3.5\nshow\n");
		Assert.Contains("-- scene 2", output);
		Assert.Contains("NewPlayer: Nouveau joueur", output);
	}

	[Fact]
	public void MainMenu_PlaysMusicAndOpensCreatePlayerWithNoPlayer()
	{
		string output = _Game.Run(GameRun.ToMenu + "show\n");

		Assert.Contains("Music: volume 0.40, playing Menu", output);
		Assert.Contains("dialog MenuAPI/CreateProfileDlg", output);
	}

	[Fact]
	public void CreatePlayer_DropsForbiddenCharactersLimitsLengthAndEnterAdds()
	{
		// The characters <, / and : are dropped, and the name is cut to 10 characters.
		// "A<n/n:Maximilianus" becomes "AnnMaximil".
		string output = _Game.Run(GameRun.ToMenu + "type A<n/n:Maximilianus\\n\nwait 1\nshow\n");

		Assert.Contains("PlayerName: Welcome, AnnMaximil", output);
		Assert.DoesNotContain("dialog MenuAPI/CreateProfileDlg", output);
		Assert.Equal("AnnMaximil", _Game.Saved().Items[0].Name);
	}

	[Fact]
	public void CreatePlayer_EmptyOrExistingNameKeepsOkDisabledAndCancelNeedsAnotherPlayer()
	{
		string output = _Game.Run(GameRun.ToMenu + "press MenuAPI/CreateProfileDlg/CancelBtn\n" + "type Ann\\n\nwait 1\n"
			+ "press MenuAPI/MainMenuDlg/ChangePlayerBtn\nwait 1\npress MenuAPI/ManageProfilesDlg/NewBtn\nwait 1\nshow\ntype Ann\nshow\n"
			+ "press MenuAPI/CreateProfileDlg/CancelBtn\nwait 1\nshow\n");
		// Output split on "-- scene": shows[0] is what came before the first show, and shows[n] is
		// the nth show.
		string[] shows = output.Split("-- scene");

		// With no player yet, Cancel is refused, so a name must be entered.
		Assert.Contains("press refused: MenuAPI/CreateProfileDlg/CancelBtn", shows[0]);
		Assert.Contains("[MenuAPI/CreateProfileDlg/OKBtn] disabled", shows[1]);
		Assert.Contains("NewPlayerLength: Type a name", shows[1]);
		Assert.Contains("[MenuAPI/CreateProfileDlg/OKBtn] disabled", shows[2]);
		Assert.Contains("NewPlayerLength: This player already exists", shows[2]);
		Assert.DoesNotContain("CreateProfileDlg", shows[3]);
		Assert.Single(_Game.Saved().Items);
	}

	[Fact]
	public void ManagePlayers_PicksAnotherAddsAndDeletesTheActive()
	{
		string output = _Game.Run(GameRun.NewPlayer + "press MenuAPI/MainMenuDlg/ChangePlayerBtn\nwait 1\npress MenuAPI/ManageProfilesDlg/NewBtn\nwait 1\n"
			+ "type Bob\\n\nwait 1\nshow\npress MenuAPI/ManageProfilesDlg/Player_1\nshow\n"
			+ "press MenuAPI/ManageProfilesDlg/DeleteBtn\nwait 1\npress MenuAPI/DeleteProfileDlg/YesBtn\nwait 1\npress MenuAPI/ManageProfilesDlg/OkBtn\nwait 1\nshow\n");
		string[] shows = output.Split("-- scene");

		Assert.Contains("PlayerName: Welcome, Bob", shows[1]);
		Assert.Contains("PlayerNames_2: Bob", shows[1]);
		Assert.Contains("PlayerName: Welcome, Ann", shows[2]);
		Assert.Contains("PlayerName: Welcome, Bob", shows[3]);
		Assert.DoesNotContain("ManageProfilesDlg", shows[3]);
		Assert.Equal("Bob", Assert.Single(_Game.Saved().Items).Name);
	}

	[Fact]
	public void Settings_VolumesLanguageWindowedResetAndCredits()
	{
		_Game.Save(Player("Ann", 2, 3));
		string output = _Game.Run(GameRun.ToMenu + "press MenuAPI/MainMenuDlg/OptionsBtn\nwait 1\n"
			+ "press MenuAPI/SettingsDlg/SoundSlider 0.3\npress MenuAPI/SettingsDlg/MusicSlider 0.7\npress MenuAPI/SettingsDlg/LanguageBtn\n"
			+ "press MenuAPI/SettingsDlg/FullScreenBtn\nwait 0.1\nshow\npress MenuAPI/SettingsDlg/ResetBtn\nwait 1\npress MenuAPI/ResetGameDlg/YesBtn\nwait 1\n"
			+ "press MenuAPI/SettingsDlg/CreditsBtn\nwait 1\nshow\npress MenuAPI/CreditsDlg/BackBtn\nwait 1\npress MenuAPI/SettingsDlg/BackBtn\nwait 1\nshow\nquit\n",
			"--desktop", "1920x1080");
		string[] shows = output.Split("-- scene");

		Assert.DoesNotContain(" is null", output);
		Assert.Contains("Sound: volume 0.30", shows[1]);
		Assert.Contains("Music: volume 0.70", shows[1]);
		Assert.Contains("SettingsCaption: Настройки", shows[1]);
		Assert.Contains("screen 1024x768 windowed", shows[1]);
		Assert.Contains("Credits: Lost Head от Dalvetra", shows[2]);
		Assert.Contains("PlayerName: Привет, Ann", shows[3]);
		// After a reset, every level record reads -1 stars.
		Assert.Equal(-1, _Game.Saved().Items[0].Table[1][0].Stars);
		Assert.Contains("SoundVolume=0.3", _Game.Prefs);
	}

	[Fact]
	public void Settings_SoundAndMusicTurnedOffBeforeARestartComeBackOnTheirButtons()
	{
		// This runs twice. The first run turns both off; the second starts with them off and turns
		// them back on at 1.00 and 0.40.
		const string Toggle = GameRun.ToMenu + "press MenuAPI/MainMenuDlg/OptionsBtn\nwait 1\npress MenuAPI/SettingsDlg/SoundBtn\npress MenuAPI/SettingsDlg/MusicBtn\nshow\nquit\n";
		Assert.Contains("Sound: volume 0.00", _Game.Run(Toggle));
		string output = _Game.Run(Toggle);

		Assert.Contains("Sound: volume 1.00", output);
		Assert.Contains("Music: volume 0.40", output);
		Assert.Contains("SoundCaption: Sound: on", output);
	}

	[Fact]
	public void Settings_WindowedRefusedOnASmallDesktop()
	{
		// On the default 1024x768 desktop there is no room for a window.
		string output = _Game.Run(GameRun.NewPlayer + "press MenuAPI/MainMenuDlg/OptionsBtn\nwait 1\npress MenuAPI/SettingsDlg/FullScreenBtn\nshow\n");

		Assert.Contains("screen 1024x768 full screen", output);
		Assert.Contains("WindowedCaption: Windowed mode needs a desktop larger than 1024x768", output);
	}

	[Fact]
	public void SelectWorld_LocksWorldsByStarsAndOpensLevelsOrCollection()
	{
		// Ten levels at 3 stars make a total of 30, enough for Page_3 but not Page_4.
		_Game.Save(Player("Ann", 10, 3));
		string output = _Game.Run(GameRun.ToMenu + "press MenuAPI/MainMenuDlg/PlayBtn\nwait 1\nshow\npress MenuAPI/SelectWorldDlg/Page_4/WorldBtn\n"
			+ "press MenuAPI/SelectWorldDlg/Page_3/WorldBtn\nwait 1\nshow\npress MenuAPI/SelectLevelDlg/BackBtn\nwait 1\n"
			+ "press MenuAPI/SelectWorldDlg/Page_1/WorldBtn\nwait 1\nshow\n");
		string[] shows = output.Split("-- scene");

		Assert.Contains("TotalCaption: Total: 30", shows[1]);
		Assert.Contains("[MenuAPI/SelectWorldDlg/Page_3/WorldBtn]\n", shows[1]);
		Assert.Contains("[MenuAPI/SelectWorldDlg/Page_4/WorldBtn] disabled", shows[1]);
		Assert.Contains("press refused: MenuAPI/SelectWorldDlg/Page_4/WorldBtn", output);
		Assert.Contains("dialog MenuAPI/SelectLevelDlg", shows[2]);
		Assert.Contains("dialog MenuAPI/CollectionDlg", shows[3]);
	}

	[Fact]
	public void SelectLevel_ShowsStarsLocksAndLoadsTheLevel()
	{
		_Game.Save(Player("Ann", 2, 2));
		string output = _Game.Run(GameRun.ToMenu + "press MenuAPI/MainMenuDlg/PlayBtn\nwait 1\npress MenuAPI/SelectWorldDlg/Page_2/WorldBtn\nwait 1\nshow\n"
			+ "press MenuAPI/SelectLevelDlg/Level_3/Btn\npress MenuAPI/SelectLevelDlg/Level_2/Btn\nwait 0.5\nshow\n");
		string[] shows = output.Split("-- scene");

		Assert.Contains("level MenuAPI/SelectLevelDlg/Level_2 2 stars 2", shows[1]);
		Assert.Contains("level MenuAPI/SelectLevelDlg/Level_3 3 locked", shows[1]);
		Assert.Contains("level MenuAPI/SelectLevelDlg/Level_15 15 locked", shows[1]);
		Assert.Contains("press refused: MenuAPI/SelectLevelDlg/Level_3/Btn", output);
		// The show after a level loads starts with scene 16.
		Assert.StartsWith(" 16,", shows[2]);
	}

	[Fact]
	public void Collection_OpensABonusLevelWhenItsThreeItemsAreTakenAndBuyIsNotShown()
	{
		Profile profile = Player("Ann", 7);
		// Bonuses for levels 4 and 6 are already taken; level 7's bonus makes the three the name
		// refers to.
		profile.Table[1][3].Bonus = profile.Table[1][5].Bonus = true;
		_Game.Save(profile);
		string output = _Game.Run(GameRun.ToWorld1 + "press MenuAPI/SelectLevelDlg/Level_7/Btn\nwait 3\npress Game/StandaloneWinDlg/ChooseLevelBtn\nwait 1\n"
			+ "press MenuAPI/SelectLevelDlg/BackBtn\nwait 1\npress MenuAPI/SelectWorldDlg/Page_1/WorldBtn\nwait 1\nshow\n"
			+ "press MenuAPI/CollectionDlg/BackBtn\nwait 1\nshow\n");
		string[] shows = output.Split("-- scene");

		Assert.Contains("level MenuAPI/CollectionDlg/Page_1/Shelf_1/LevelBtn 1 stars 0", shows[1]);
		Assert.Contains("level MenuAPI/CollectionDlg/Page_1/Shelf_2/LevelBtn 2 locked", shows[1]);
		Assert.DoesNotContain("[MenuAPI/CollectionDlg/BuyBtn]", shows[1]);
		Assert.Contains("dialog MenuAPI/SelectWorldDlg", shows[2]);
	}

	[Fact]
	public void PlayLevel_TapResizesTheSpongeTheBonusIsTakenAndTheHeadReachesItsBody()
	{
		_Game.Save(Player("Ann", 4));
		// Taps land at desktop coordinates, which are unscaled on the 1024x768 default. The first
		// tap makes the sponge Big, and the second makes it Normal again.
		string output = _Game.Run(GameRun.ToWorld1 + "press MenuAPI/SelectLevelDlg/Level_4/Btn\nwait 0.4\nshow\ntap 250 300\nwait 0.4\nshow\ntap 250 300\nwait 1.5\nshow\n");
		string[] shows = output.Split("-- scene");

		Assert.Contains("Bonus at", shows[1]);
		Assert.Contains("Sponge at (250.0, 300.0, 0.0) Big", shows[2]);
		Assert.True(float.Parse(Position(shows[2], "Hero").Split(',')[1]) < float.Parse(Position(shows[1], "Hero").Split(',')[1]));
		Assert.DoesNotContain("Bonus at", shows[3]);
		Assert.Contains("Sponge at (250.0, 300.0, 0.0) Normal", shows[3]);
		Assert.Contains("dialog Game/StandaloneWinDlg", shows[3]);
		Assert.True(_Game.Saved().Items[0].Table[1][3].Bonus);
	}

	[Fact]
	public void PlayLevel_ASpringboardBouncesAndAHeadFallingBelowTheBottomIsLostAndTheLevelRestarts()
	{
		// Moved to (800, 640), the hero meets the springboard and then falls below the bottom.
		// After the restart it starts again at x 512.
		string output = _Game.Run(Level1 + "move Hero 800 640\nwait 1.5\nshow\nwait 1\nshow\nquit\n");
		string[] shows = output.Split("-- scene");

		Assert.Contains("last sound LostHead", shows[1]);
		Assert.Contains("Hero at (512.0,", shows[2]);
		float[] progress = _Game.Saved().Items[0].AchievementsProgress;
		Assert.Equal(1, progress[(int)AchievementName.Persistence]);
		Assert.Equal(1, progress[(int)AchievementName.Jumper]);
	}

	[Fact]
	public void Pause_StopsTimeAndFansThenContinuesRestartsOrLeaves()
	{
		string pause = "press Game/GameDlg/MenuBtn\n";
		string output = _Game.Run(Level1 + pause + "show\nwait 1\nshow\npress Game/StandalonePauseDlg/ContinueBtn\nwait 0.2\nshow\n"
			+ pause + "press Game/StandalonePauseDlg/RestartBtn\nwait 0.5\nshow\n" + pause + "press Game/StandalonePauseDlg/ChooseLevelBtn\nwait 1\nshow\n"
			+ "press MenuAPI/SelectLevelDlg/Level_1/Btn\nwait 0.5\npause\nresume\nwait 0.1\nshow\npress Game/StandalonePauseDlg/MainMenuBtn\nwait 1\nshow\n");
		string[] shows = output.Split("-- scene");

		Assert.Contains("dialog Game/StandalonePauseDlg", shows[1]);
		Assert.Contains("Fan: volume 1.00\n", shows[1]);
		// While paused, the hero stays still for a full second.
		Assert.Equal(Position(shows[1], "Hero"), Position(shows[2], "Hero"));
		Assert.Contains("Fan: volume 1.00, playing FanWorking", shows[3]);
		Assert.NotEqual(Position(shows[2], "Hero"), Position(shows[3], "Hero"));
		Assert.Contains("dialog Game/GameDlg", shows[4]);
		Assert.True(float.Parse(Position(shows[4], "Hero").Split(',')[1]) > float.Parse(Position(shows[3], "Hero").Split(',')[1]));
		Assert.Contains("dialog MenuAPI/SelectLevelDlg", shows[5]);
		Assert.Contains("dialog Game/StandalonePauseDlg", shows[6]);
		Assert.Contains("dialog MenuAPI/MainMenuDlg", shows[7]);
	}

	[Fact]
	public void Win_ScoresFromTheTableKeepsTheBestAndOpensTheNextLevel()
	{
		Profile profile = Player("Ann", 1);
		// The new score matches 8000-9999, so the stored 9900 stays the best.
		profile.Table[1][0].Score = 9900;
		_Game.Save(profile);
		string output = _Game.Run(GameRun.ToWorld1 + "press MenuAPI/SelectLevelDlg/Level_1/Btn\nwait 2.5\nshow\n"
			+ "press Game/StandaloneWinDlg/RestartBtn\nwait 3\npress Game/StandaloneWinDlg/NextBtn\nwait 0.5\nshow\nquit\n");
		string[] shows = output.Split("-- scene");

		Assert.Contains("dialog Game/StandaloneWinDlg, stars 3", shows[1]);
		Assert.Matches(@"TimeText: Time: 0\.\d\n", shows[1]);
		Assert.Matches(@"ScoreText: Score: [89]\d\d\d\n", shows[1]);
		Assert.StartsWith(" 16,", shows[2]);
		ScoreRecord record = _Game.Saved().Items[0].Table[1][0];
		Assert.Equal(3, record.Stars);
		Assert.Equal(9900, record.Score);
		// Winning level 1 opens level 2 with 0 stars.
		Assert.Equal(0, _Game.Saved().Items[0].Table[1][1].Stars);
	}

	[Fact]
	public void Win_TheLastLevelOfAWorldGoesToTheWorldList()
	{
		_Game.Save(Player("Ann", 15, 3));
		string output = _Game.Run(GameRun.ToWorld1 + "press MenuAPI/SelectLevelDlg/Level_15/Btn\nwait 2.5\npress Game/StandaloneWinDlg/NextBtn\nwait 1\nshow\n");

		Assert.Contains("dialog MenuAPI/SelectWorldDlg", output);
		Assert.Contains("[MenuAPI/SelectWorldDlg/Page_3/WorldBtn]\n", output);
		Assert.Equal(WorldType._2, _Game.Saved().Items[0].SelectedWorld);
	}

	[Fact]
	public void GameCompleted_ShowsCongratulationsOnceThenTheWorldList()
	{
		Profile profile = new Profile("Ann");
		// Worlds 1 to 4 have 15 levels each, all given 3 stars except Table[4][14]. That is level
		// 15 on Page_5, whose win completes the game.
		for (int world = 1; world <= 4; world++) foreach (ScoreRecord record in profile.Table[world].Records) record.Stars = 3;
		profile.Table[4][14].Stars = 0;
		_Game.Save(profile);
		string win = "press MenuAPI/MainMenuDlg/PlayBtn\nwait 1\npress MenuAPI/SelectWorldDlg/Page_5/WorldBtn\nwait 1\n"
			+ "press MenuAPI/SelectLevelDlg/Level_15/Btn\nwait 2.5\npress Game/StandaloneWinDlg/NextBtn\nwait 1\nshow\n";
		// The same win runs twice. Only the first run may show the congratulations.
		string output = _Game.Run(GameRun.ToMenu + win + "press MenuAPI/GameCompletedDlg/OkBtn\nwait 1\nshow\npress MenuAPI/SelectWorldDlg/BackBtn\nwait 1\n" + win);
		string[] shows = output.Split("-- scene");

		Assert.Contains("Message: Congratulations!", shows[1]);
		Assert.Contains("dialog MenuAPI/SelectWorldDlg", shows[2]);
		Assert.DoesNotContain("GameCompletedDlg", shows[3]);
		Assert.True(_Game.Saved().Items[0].GameCompleted);
	}

	[Fact]
	public void Achievements_AReachedGoalShowsItsNameAndProgressIsKeptPerPlayer()
	{
		Profile ann = new Profile("Ann");
		// Jumper stands at 9, so one bounce reaches 10. Bob's progress must stay 0.
		ann.AchievementsProgress[(int)AchievementName.Jumper] = 9;
		_Game.Save(ann, new Profile("Bob"));
		string output = _Game.Run(Level1 + "move Hero 800 640\nwait 1\nshow\nquit\n");

		Assert.Contains("achievement shown", output);
		Assert.Contains("AchievementDlg/Name: Jumper", output);
		Assert.Equal(10, _Game.Saved().Items[0].AchievementsProgress[(int)AchievementName.Jumper]);
		Assert.Equal(0, _Game.Saved().Items[1].AchievementsProgress[(int)AchievementName.Jumper]);
		Assert.True(_Game.Saved().Items[0].AchievementsProgress[(int)AchievementName.Fan] > 0);
	}

	[Fact]
	public void MoreGames_AsksThePlugInOnlyWithANetworkAndRateOpensTheAddress()
	{
		string buttons = "press MenuAPI/MainMenuDlg/MoreGamesBtn\nwait 1\npress MenuAPI/MoreGamesDlg/MoreGamesBtn\npress MenuAPI/MoreGamesDlg/SubscribeBtn\n"
			+ "press MenuAPI/MoreGamesDlg/InviteBtn\npress MenuAPI/MoreGamesDlg/TwitterBtn\npress MenuAPI/MoreGamesDlg/FacebookBtn\nshow\n";
		string online = _Game.Run(GameRun.NewPlayer + buttons + "press MenuAPI/MoreGamesDlg/BackBtn\nwait 1\npress MenuAPI/MainMenuDlg/PlayBtn\nwait 1\n"
			+ "press MenuAPI/SelectWorldDlg/RateBtn\nwait 1\npress MenuAPI/RateDlg/YesBtn\nquit\n", "--online");

		Assert.Contains("DalvetraPlagins: more games page asked for\nDalvetraPlagins: newsletter page asked for\n-- scene", online);
		Assert.Contains("last sound Click", online);
		Assert.Contains("OpenURL: http://rate.example/LostHeadPC", online);
		Assert.Contains("Rated=1", _Game.Prefs);
		// Offline, the plug-in is never asked.
		Assert.DoesNotContain("DalvetraPlagins", _Game.Run(GameRun.ToMenu + buttons, "--offline"));
	}

	[Fact]
	public void Quit_NoClosesTheQuestionYesQuits()
	{
		string output = _Game.Run(GameRun.NewPlayer + "press MenuAPI/MainMenuDlg/QuitBtn\nwait 1\npress MenuAPI/QuitGameDlg/NoBtn\nwait 1\nshow\n"
			+ "press MenuAPI/MainMenuDlg/QuitBtn\nwait 1\npress MenuAPI/QuitGameDlg/YesBtn\nshow\n");
		string[] shows = output.Split("-- scene");

		// Yes quits before the last show, so only shows[0] and shows[1] exist.
		Assert.Equal(2, shows.Length);
		Assert.DoesNotContain("QuitGameDlg", shows[1]);
		Assert.Contains("LanguageType=0", _Game.Prefs);
	}

	[Fact]
	public void Saving_PlayersProgressAndSettingsAreThereAtTheNextStart()
	{
		_Game.Run(Level1 + "wait 2\npress Game/StandaloneWinDlg/ChooseLevelBtn\nwait 1\npress MenuAPI/SelectLevelDlg/BackBtn\nwait 1\n"
			+ "press MenuAPI/SelectWorldDlg/BackBtn\nwait 1\npress MenuAPI/MainMenuDlg/OptionsBtn\nwait 1\npress MenuAPI/SettingsDlg/MusicSlider 0.2\nquit\n");
		string output = _Game.Run(GameRun.ToMenu + "show\npress MenuAPI/MainMenuDlg/PlayBtn\nwait 1\npress MenuAPI/SelectWorldDlg/Page_2/WorldBtn\nwait 1\nshow\n");

		Assert.Contains("PlayerName: Welcome, Ann", output);
		Assert.Contains("Music: volume 0.20", output);
		Assert.Contains("level MenuAPI/SelectLevelDlg/Level_1 1 stars 3", output);
		Assert.Contains("level MenuAPI/SelectLevelDlg/Level_2 2 stars 0", output);
	}

	[Fact]
	public void Screen_LetterboxesFullScreenToFourThirdsAndTapsFollow()
	{
		_Game.Save(Player("Ann", 1));
		string output = _Game.Run(GameRun.ToWorld1 + "press MenuAPI/SelectLevelDlg/Level_1/Btn\nwait 0.4\ntap 591.6 421.9\nwait 0.5\nshow\n", "--desktop", "1920x1080");

		// The 1920x1080 desktop is fitted to 4:3 as 1440x1080, offset (1920-1440)/2 = 240. The tap
		// maps as (591.6-240)*1024/1440 = 250 and 421.9*768/1080 = 300.
		Assert.Contains("screen 1920x1080 full screen, camera (240, 0, 1440, 1080)", output);
		Assert.Contains("Sponge at (250.0, 300.0, 0.0) Big", output);
	}

	[Fact]
	public void LevelFurniture_TutorialInTheLanguageRopesOnTheirJointsSoundsByName()
	{
		_Game.Language = "de_DE.UTF-8";
		string output = _Game.Run(Level1 + "show\n");

		Assert.Contains("Tutorial: Tippe auf den Schwamm", output);
		// Each rope's spline must start where its first joint is.
		Assert.Contains("Rope/Spline from (" + Position(output, "Rope/Joint1") + ")", output);
		Assert.Contains("RopeConnection/Spline from (" + Position(output, "RopeConnection/Joint1") + ")", output);
		Assert.Contains("Music: volume 0.40, playing World", output);
		Assert.Contains("Fan: volume 1.00, playing FanWorking", output);
	}
}
