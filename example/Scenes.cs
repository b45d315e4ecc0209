// The host's part of Unity: the game's scenes, built from the project's own classes with the objects,
// paths and fields that a scene holds, registered by build index and name.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Number of level scenes; Register gives them build indices SceneNavigation.FirstLevel through
	/// FirstLevel + 71, each named Level_ with its index.
	/// </summary>
	public const int Levels = 72;

	public static void Register()
	{
		// Set once, before any scene is built, so every level loaded later runs with this gravity.
		Physics.gravity = new Vector3(0, -1000, 0);

		// Engine.Start loads index 0 first; this scene holds nothing but a LoaderStandalone
		// object.
		Engine.RegisterScene(0, "Start", () => new GameObject("LoaderStandalone").AddComponent<LoaderStandalone>());
		Engine.RegisterScene(1, "Loader", BuildLoader);
		Engine.RegisterScene(2, "Menu", BuildMenu);
		for (int i = 0; i < Levels; i++)
		{
			// A fresh local on each pass: the lambda captures it, whereas capturing i would leave
			// every level builder reading i after the loop ends, which is Levels.
			int index = SceneNavigation.FirstLevel + i;
			Engine.RegisterScene(index, "Level_" + index, () => BuildLevel(index));
		}
	}

	// Music is kept from here on (DontDestroyOnLoad), so it is made once, in the scene loaded once
	static void BuildLoader()
	{
		Fill(new GameObject("Loader").AddComponent<Loader>());
		Audio<Music>("Music", typeof(MusicName));
	}

	static void BuildMenu()
	{
		// A fresh Sound player in each menu and level scene, with one named AudioClip per
		// SoundName, unlike the Music player made once in the loader.
		Audio<Sound>("Sound", typeof(SoundName));
		Camera();

		// Every menu dialog is a child of this object; Fill(menu) runs last, so a MenuAPI field
		// named like one of those dialog objects gets the dialog already built there instead of a
		// new one.
		MenuAPI menu = new GameObject("MenuAPI").AddComponent<MenuAPI>();
		Dialog<MainMenuDlg>(menu, "PlayBtn=OnPlay OptionsBtn=OnOptions MoreGamesBtn=OnMoreGames LeaderboardBtn=OnLeaderboard AchievementsBtn=OnAchievements QuitBtn=OnQuit ChangePlayerBtn=OnChangePlayer");
		Dialog<OptionsDlg>(menu, "BackBtn=OnBack SoundBtn=OnSound MusicBtn=OnMusic LanguageBtn=OnLanguage ResetBtn=OnReset CreditsBtn=OnCredits");
		// Tokens are read in three passes (see Dialog): ':' objects first, then bare paths such as
		// Page_3/WorldBtn/Locked, then buttons, so Page_3/WorldBtn already exists when its button
		// comes and only a UIButton is put on it; a button path with '/' matches no field and
		// stays a plain UIButton.
		Dialog<SelectWorldDlg>(menu, "ScrollList:UIScrollList Dot_1:PackedSprite Dot_2:PackedSprite Dot_3:PackedSprite Dot_4:PackedSprite Dot_5:PackedSprite "
			+ "Page_1/WorldBtn=OnCollection Page_2/WorldBtn=OnWorld_1 Page_3/WorldBtn=OnWorld_2 Page_4/WorldBtn=OnWorld_3 Page_5/WorldBtn=OnWorld_4 "
			+ "Page_3/WorldBtn/Locked Page_4/WorldBtn/Locked Page_5/WorldBtn/Locked FullVersionPanel:UIBistateInteractivePanel "
			+ "FullVersionPanel/BuyBtn=OnFullVersion RateBtn=Rate BackBtn=OnBack PrevBtn=OnPrev NextBtn=OnNext");
		// Range(1, 15) yields Level_1:LevelButton through Level_15:LevelButton; Dialog points each
		// one's Btn at this dialog.
		Dialog<SelectLevelDlg>(menu, "BackBtn=OnBack " + string.Join(" ", Enumerable.Range(1, 15).Select(i => "Level_" + i + ":LevelButton")));
		// Twelve shelves, three per page: i / 3 + 1 picks the page and i % 3 + 1 the shelf, so i =
		// 0 gives Page_1/Shelf_1, i = 5 Page_2/Shelf_3 and i = 11 Page_4/Shelf_3; each shelf gets
		// three BigItem sprites and a LevelBtn.
		string shelves = string.Join(" ", Enumerable.Range(0, 12).Select(i => "Page_" + (i / 3 + 1) + "/Shelf_" + (i % 3 + 1)).Select(s =>
			s + "/BigItem_1:PackedSprite " + s + "/BigItem_2:PackedSprite " + s + "/BigItem_3:PackedSprite " + s + "/LevelBtn:LevelButton"));
		Dialog<CollectionDlg>(menu, "BackBtn=OnBack PrevBtn=OnPrev NextBtn=OnNext BuyBtn=OnBuy ScrollList:UIScrollList "
			+ "Dot_1:PackedSprite Dot_2:PackedSprite Dot_3:PackedSprite Dot_4:PackedSprite " + shelves);
		Dialog<CreditsDlg>(menu, "BackBtn=OnBack TwitterBtn=OnTwitter FacebookBtn=OnFacebook");
		Dialog<ResetGameDlg>(menu, "YesBtn=OnOK NoBtn=OnCancel");
		Dialog<MessageBoxDlg>(menu, "OkBtn=OnClick");
		Dialog<PurchaseDlg>(menu, "YesBtn=OnOK NoBtn=OnCancel");
		Dialog<MoreGamesDlg>(menu, "BackBtn=OnBack MoreGamesBtn=OnMoreGames SubscribeBtn=OnSubscribe InviteBtn=OnInvite TwitterBtn=OnTwitter FacebookBtn=OnFacebook");
		Dialog<GameCompletedDlg>(menu, "OkBtn=OnOK");
		Dialog<QuitGameDlg>(menu, "YesBtn=OnOK NoBtn=OnCancel");
		Dialog<CreateProfileDlg>(menu, "CancelBtn=OnCancel OKBtn=OnOK");
		Dialog<ManageProfilesDlg>(menu, "NewBtn=OnNew DeleteBtn=OnDelete OkBtn=OnOK " + string.Join(" ", Enumerable.Range(1, 5).Select(i => "Player_" + i + "=OnPlayer_" + i)));
		Dialog<DeleteProfileDlg>(menu, "YesBtn=OnOK NoBtn=OnCancel");
		Dialog<SettingsDlg>(menu, "BackBtn=OnBack SoundSlider=OnSoundChanged MusicSlider=OnMusicChanged SoundBtn=OnSound MusicBtn=OnMusic "
			+ "LanguageBtn=OnLanguage ResetBtn=OnReset CreditsBtn=OnCredits FullScreenBtn=OnFullScreen RestoreBtn=OnRestore");
		Dialog<RateDlg>(menu, "YesBtn=OnOK NoBtn=OnCancel");
		Fill(menu);
	}

	// A level: the head above its body, the bonus item on its way where the level has one,
	// a sponge and a springboard beside it, a fan, ropes and a tutorial caption
	static void BuildLevel(int buildIndex)
	{
		Audio<Sound>("Sound", typeof(SoundName));
		Camera();

		// These three sit under the Game object; GameDlg sends its buttons to GameAPI, while the
		// pause and win entries get no buttons from their spec.
		GameAPI game = new GameObject("Game").AddComponent<GameAPI>();
		game.Dialogs = new GameDialog[] {
			Dialog<GameDlg>(game, "MenuBtn=OnMenu RestartBtn=OnRestart", "GameDlg", game),
			Dialog<PauseDlg>(game, "", "PauseDlg"),
			Dialog<WinDlg>(game, "", "WinDlg") };
		// A second PauseDlg and WinDlg under other names, so Add does not reuse the ones above;
		// Continue goes to PauseDlg itself, the win buttons to GameAPI.
		Dialog<PauseDlg>(game, "ContinueBtn=OnContinue", "StandalonePauseDlg");
		Dialog<WinDlg>(game, "NextBtn=OnNext ChooseLevelBtn=OnChooseLevelWin RestartBtn=OnRestart", "StandaloneWinDlg", game);
		// Restart, main menu and choose level on the standalone pause dialog call GameAPI; Buttons
		// looks their names up as GameAPI fields, not PauseDlg ones.
		Buttons(Find(game.gameObject, "StandalonePauseDlg"), game, "RestartBtn=OnRestart MainMenuBtn=OnMainMenu ChooseLevelBtn=OnChooseLevel");
		// Runs after the dialogs exist, so GameAPI fields named like those objects reuse them;
		// Dialogs is already set and is skipped.
		Fill(game);

		// Its Rigidbody is not kinematic, so Entity.Dynamic is true for the hero; the head starts
		// 520 above its body, at y 640 against 120.
		Hero hero = Entity<Hero>("Hero", 512, 640, 40, 40);
		hero.gameObject.tag = "hero";
		hero.gameObject.AddComponent<Rigidbody>();
		HeroBody body = Entity<HeroBody>("HeroBody", 512, 120, 100, 100);
		body.collider.isTrigger = true;
		// An inactive object with no parent and only a Transform; copies made from it by
		// Object.Instantiate start active.
		body.BoomPrefab = new GameObject("Boom");
		body.BoomPrefab.active = false;

		SceneNavigation.Init();
		// World is how many start indices are at or below buildIndex, less one, and level the
		// offset from that start: with starts 3 and 21, build index 22 gives world 1, level 1.
		// StartLevels must ascend and its first entry be at or below every level index.
		int world = SceneNavigation.StartLevels.Count(start => buildIndex >= start) - 1;
		int level = buildIndex - SceneNavigation.StartLevels[world];
		// BonusType.Count stands for no bonus; any other value puts a trigger Star at y 400,
		// between head and body.
		if (LevelDescription.Get((WorldType)world, level).Bonus != BonusType.Count)
		{
			Entity<Star>("Bonus", 512, 400, 40, 40).collider.isTrigger = true;
		}

		// Width 0 adds no Collider; Fill instead makes Colliders an array of one child,
		// Colliders_1, which is tagged and sized below.
		SizeableEntity sponge = Entity<SizeableEntity>("Sponge", 250, 300, 0, 0);
		sponge.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		sponge.Colliders[0].gameObject.tag = "ui";
		sponge.Colliders[0].size = new Vector3(120, 60, 1);

		Entity<Springboard>("Springboard", 800, 300, 120, 20).transform.localEulerAngles = new Vector3(0, 0, -30);
		// The fan gets no collider; its clip is named after SoundName.FanWorking, like the clips
		// of the Sound player.
		Entity<Fan>("Fan", 150, 600, 0, 0).gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = SoundName.FanWorking.ToString() };

		// Fill has made the rope's Spline and Joint1, and the connection's Spline, Joint1 and
		// Joint2, as child objects, so they can be set right away.
		Rope rope = Fill(new GameObject("Rope").AddComponent<Rope>());
		rope.Spline.SetPoint(1, new Vector3(880, 760));
		RopeConnection connection = Fill(new GameObject("RopeConnection").AddComponent<RopeConnection>());
		connection.Spline.SetPoint(1, new Vector3(620, 700));
		connection.Spline.SetPoint(2, new Vector3(700, 700));
		// Each joint gets a kinematic Rigidbody, anchor (0, 20) and limit 40, and stands at y 700:
		// x 880 for the rope's joint, 620 and 700 for the connection's first and second.
		foreach (ConfigurableJoint joint in new[] { rope.Joint1, connection.Joint1, connection.Joint2 })
		{
			joint.gameObject.AddComponent<Rigidbody>().isKinematic = true;
			joint.anchor = new Vector3(0, 20);
			joint.linearLimit.limit = 40;
			joint.transform.localPosition = new Vector3(joint == connection.Joint2 ? 700 : joint == rope.Joint1 ? 880 : 620, 700);
		}

		// Only levels 0 to 11 of world _1, which map straight onto TutorialStringName's twelve
		// members, Tutorial_1 to Tutorial_12.
		if (world == (int)WorldType._1 && level < 12)
		{
			GameObject tutorial = new GameObject("Tutorial");
			tutorial.AddComponent<SpriteText>();
			tutorial.AddComponent<TutorialLocalization>().Id = (TutorialStringName)level;
		}
	}

	/// <summary>
	/// Builds a level object at (x, y); a Collider of width by height by 1 is added only for a
	/// positive width, and Fill runs last so the entity's own fields get child objects.
	/// </summary>
	static T Entity<T>(string name, float x, float y, float width, float height) where T : Entity, new()
	{
		T entity = new GameObject(name).AddComponent<T>();
		entity.transform.localPosition = new Vector3(x, y);
		if (width > 0) entity.gameObject.AddComponent<Collider>().size = new Vector3(width, height, 1);
		return Fill(entity);
	}

	/// <summary>
	/// T needs a public field named Clips that takes an AudioClip array; it gets one clip per name
	/// of the clips enum, in value order, while Engine.Building still holds Awake back, so the
	/// player has its clips when the scene wakes.
	/// </summary>
	static void Audio<T>(string name, Type clips) where T : MonoBehaviour, new()
	{
		GameObject go = new GameObject(name);
		go.AddComponent<AudioSource>();
		T player = go.AddComponent<T>();
		player.GetType().GetField("Clips").SetValue(player, Enum.GetNames(clips).Select(n => new AudioClip { name = n }).ToArray());
	}

	static void Camera()
	{
		GameObject go = new GameObject("Camera");
		go.tag = "MainCamera";
		go.transform.localPosition = new Vector3(512, 384, -50);
		go.AddComponent<Camera2D>().GameCamera = go.AddComponent<Camera>();
	}

	// A dialog under its root, its objects ("path:Type") and buttons ("path=Method"), its fields filled
	static T Dialog<T>(MonoBehaviour root, string spec, string name = null, MonoBehaviour target = null) where T : MonoBehaviour, new()
	{
		// Named after the dialog type unless a name is given; two dialogs of one type under one
		// root need distinct names, or Add hands back the first one.
		T dialog = Add<T>(root.gameObject, name ?? typeof(T).Name);
		// For path:Type tokens the type is looked up by name in Dialog's assembly, then in
		// UIButton's; it must be a MonoBehaviour, and its own fields are filled.
		foreach (string[] parts in spec.Split(' ').Where(s => s.Contains(':')).Select(s => s.Split(':')))
		{
			Component item = Fill((MonoBehaviour)Add(dialog.gameObject, parts[0], typeof(Dialog).Assembly.GetType(parts[1]) ?? typeof(UIButton).Assembly.GetType(parts[1])));
			// A LevelButton's inner button calls methods on the dialog, not on the LevelButton.
			if (item is LevelButton) ((LevelButton)item).Btn.scriptWithMethodToInvoke = dialog;
		}
		// Tokens with '/' but no ':' or '=' only make the objects on their path.
		foreach (string path in spec.Split(' ').Where(s => s.Contains('/') && !s.Contains(':') && !s.Contains('='))) Add(dialog.gameObject, path, null);
		// Buttons call target when one is given, else the dialog itself; Fill then runs last, so
		// dialog fields named like the objects above pick them up.
		Buttons(dialog.gameObject, target ?? dialog, spec);
		Fill(dialog);
		return dialog;
	}

	static void Buttons(GameObject parent, MonoBehaviour target, string spec)
	{
		foreach (string[] parts in spec.Split(' ').Where(s => s.Contains('=')).Select(s => s.Split('=')))
		{
			FieldInfo field = target.GetType().GetField(parts[0]);
			// The button takes the type of a target field of the same name when that field holds a
			// UIButton or a subtype, else a plain UIButton; the field is then set to it.
			Type type = field != null && typeof(UIButton).IsAssignableFrom(field.FieldType) ? field.FieldType : typeof(UIButton);
			UIButton button = (UIButton)Add(parent, parts[0], type);
			button.scriptWithMethodToInvoke = target;
			button.methodToInvoke = parts[1];
			// Each button gets a SpriteText child named Caption for its text.
			button.spriteText = Add<SpriteText>(button.gameObject, "Caption");
			if (field != null) field.SetValue(target, button);
		}
	}

	// Sets each empty public field that a scene would hold (components, arrays of them) to a child
	// object of the field's name, whose own fields are filled the same way
	static T Fill<T>(T behaviour) where T : MonoBehaviour
	{
		foreach (FieldInfo field in behaviour.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
			// Skipped: non-components, abstract types, fields already set, fields marked
			// HideInInspector and Camera fields, which stay null.
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || field.GetValue(behaviour) != null
				|| field.IsDefined(typeof(HideInInspector)) || type == typeof(Camera))
			{
				continue;
			}
			object value;
			if (field.FieldType.IsArray)
			{
				// Five elements for names starting with Player, one for Colliders, three
				// otherwise; they are children named field_1, field_2 and on, so a field Stars
				// gets Stars_1 to Stars_3, and an existing child of that name is reused.
				Array items = Array.CreateInstance(type, field.Name.StartsWith("Player") ? 5 : field.Name == "Colliders" ? 1 : 3);
				for (int i = 0; i < items.Length; i++) items.SetValue(Add(behaviour.gameObject, field.Name + "_" + (i + 1), type), i);
				value = items;
			}
			else
			{
				value = Add(behaviour.gameObject, field.Name, type);
			}
			field.SetValue(behaviour, value);
			// Recurses into each new MonoBehaviour so its own empty fields are filled too.
			foreach (object item in field.FieldType.IsArray ? (Array)value : new[] { value })
			{
				if (item is MonoBehaviour) Fill((MonoBehaviour)item);
			}
		}
		return behaviour;
	}

	static T Add<T>(GameObject parent, string path) where T : Component, new() { return (T)Add(parent, path, typeof(T)); }

	// The object at path under parent, made where missing, with a component of type
	static Component Add(GameObject parent, string path, Type type)
	{
		// Walks path one name at a time, reusing a child of that name or making it:
		// Page_1/WorldBtn gives Page_1 under parent, then WorldBtn under Page_1.
		GameObject go = parent;
		foreach (string name in path.Split('/'))
		{
			GameObject child = Find(go, name);
			if (child == null)
			{
				child = new GameObject(name);
				child.transform.parent = go.transform;
			}
			go = child;
		}
		// A null type asks only for the object; its Transform is returned.
		if (type == null) return go.transform;
		Component existing = go.GetComponent(type);
		// Reuses a component of the type already there; otherwise AddComponent<T> is called
		// through reflection, since the type is only known at run time.
		return existing ?? (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
	}

	static GameObject Find(GameObject parent, string name)
	{
		// Direct children only; the first one with the name wins.
		foreach (Transform child in parent.transform)
		{
			if (child.name == name) return child.gameObject;
		}
		return null;
	}
}
