/*
 * Runs one gameplay scene: it wires the hero's win and loss callbacks, the level's bonus star and
 * pointer taps, times the play, and routes every scene change through Transition. Navigation
 * actions show the transition and set Transition.OnEnded, so the LoadLevel happens in the matching
 * _Transition handler once the transition ends. Time.timeScale is shared state: Pause sets it to 0
 * or 1, and the main-menu and choose-level handlers reset it to 1 before loading. Progress is
 * saved on quit and whenever the application is paused.
 */
using UnityEngine;
using System.Collections;

public class GameAPI : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it refers to the last GameAPI that woke.
    /// </summary>
    public static GameAPI Instance;

    /// <summary>
    /// Slot 0 is the HUD, 1 the pause dialog and 2 the win dialog; the properties below cast by
    /// these slots and give null on a type mismatch.
    /// </summary>
    public GameDialog[]   Dialogs;

    public AchievementDlg AchievementDlg;
    public GameDlg        GameDlg
    {
        get
        {
            return Dialogs[0] as GameDlg;
        }
    }
    public WinDlg         WinDlg
    {
        get
        {
            return Dialogs[2] as WinDlg;
        }
    }
    public PauseDlg       PauseDlg
    {
        get
        {
            return Dialogs[1] as PauseDlg;
        }
    }

    public Transition     Transition;

    [HideInInspector]
    public Hero             Hero;
    [HideInInspector]
    public HeroBody         HeroBody;

    private Object[] _PauseObjects;

    /// <summary>
    /// Set by OnNext and read once the transition ends; -1 means there is no next level, so
    /// LoadMenu runs instead.
    /// </summary>
    private int      _NextLevelToPlay;
    private bool     _GamePlaying;
    /// <summary>
    /// Play time in seconds; it adds scaled delta time, so a paused game (timeScale 0) adds
    /// nothing.
    /// </summary>
    private float    _Time;

    private bool _BonusTaken;

    private void OnLevelWasLoaded(int level)
    {
        Music.Play(MusicName.World);
    }

    private void OnApplicationQuit()
    {
        Save();
    }

    private void OnApplicationPause(bool pause)
    {
        // Going to the background saves; coming back while the HUD is up pauses the game and shows
        // the pause dialog a frame later.
        if (pause)
        {
            Save();
        }

        else if (GameDlg.Visible)
        {
            Pause(true);
            GameDlg.Hide();
            StartCoroutine(OnPause_Coroutine());
        }

        RealTime.Pause(pause);
    }

    private void Save()
    {
        Achievements.Save();
        Profiles.Save();
        PlayerPrefs.Save();
    }

    private IEnumerator OnPause_Coroutine()
    {
        yield return null;
        PauseDlg.Show();
    }

    private void Awake()
    {
        Instance = this;

        // Scene navigation
        SceneNavigation.Init();
        SceneNavigation.SetLastPlayed();

        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
            Application.targetFrameRate = 60;

        _Camera = Camera.mainCamera;

        Hero = FindObjectOfType(typeof(Hero)) as Hero;
        HeroBody = FindObjectOfType(typeof(HeroBody)) as HeroBody;
        _PauseObjects = FindObjectsOfType(typeof(Fan));
    }

    //Use this for initialization
    private void Start()
    {
        Time.timeScale = 1;

        // The standalone win and pause dialogs replace slots 2 and 1, and the inspector-assigned
        // ones are deactivated, before the loop below initializes and hides all dialogs.
        GameDialog winDlg = (GameDialog)GameObject.Find("Game/StandaloneWinDlg").GetComponent(typeof(GameDialog));
        GameDialog pauseDlg = (GameDialog)GameObject.Find("Game/StandalonePauseDlg").GetComponent(typeof(GameDialog));
        Dialogs[2].gameObject.SetActiveRecursively(false);
        Dialogs[1].gameObject.SetActiveRecursively(false);
        Dialogs[2] = winDlg;
        Dialogs[1] = pauseDlg;

        // Pointer events go to PointerDelegate; the hero body's win and the hero's fall below the
        // bottom limit come back as OnWin and OnLost.
        UIManager.instance.AddMouseTouchPtrListener(PointerDelegate);
        HeroBody.OnWin = OnWin;
        Hero.OnLost = OnLost;

        // Achievements
        AchievementDlg.Initialize();
        global::AchievementDlg.Init();

        for (int iDlg = 0; iDlg < Dialogs.Length; iDlg++)
        {
            Dialogs[iDlg].Initialize();
            Dialogs[iDlg].Hide();
        }

        GameDlg.Show();

        InitBonus();

        // The play timer starts only when this opening transition ends.
        Transition.Hide();
        Transition.OnEnded = Transition_OnGamePlaying;
    }

    private void Transition_OnGamePlaying()
    {
        _GamePlaying = true;
    }

    /// <summary>
    /// BonusType.Count means the level has no bonus. Otherwise the object named Bonus must carry a
    /// Star, which is set up to show that bonus and report its pickup; a mismatch between
    /// configuration and scene is only logged.
    /// </summary>
    private void InitBonus()
    {
        Profile profile = Profiles.Active;

        LevelInfo        levelDesc = LevelDescription.Get(profile.LastPlayedWorld, profile.LastPlayedLevel);
        BonusType        bonus = levelDesc.Bonus;

        GameObject go = GameObject.Find("Bonus");
        if (bonus != BonusType.Count)
        {
            if (go == null)
            {
                Debug.Log("Error: NO BONUS");
            }

            else
            {
                Star star = (Star)go.GetComponent(typeof(Star));
                star.Setup(bonus);
                star.OnTaken = OnStarTaken;
            }
        }

        else if (go != null)
        {
            Debug.Log("Error: BONUS FOUND");
        }
    }

    private void OnStarTaken()
    {
        _BonusTaken = true;
    }

    public void OnMainMenu()
    {
        Sound.Play(SoundName.Click);
        Transition.Show();
        Transition.OnEnded = OnMainMenu_Transition;
    }

    private void OnMainMenu_Transition()
    {
        Time.timeScale = 1;
        Options.DefaultDialog = DialogName.MainMenu;
        Application.LoadLevel(SceneNavigation.MenuScene);
    }

    /// <summary>
    /// The first time the completion check passes, the flag is set and the menu opens on the
    /// game-completed dialog; otherwise it opens on level selection, or on the collection for the
    /// bonus world.
    /// </summary>
    public void OnChooseLevelWin()
    {
        Profiles.Active.UnlockNext();

        Sound.Play(SoundName.Click);
        Transition.Show();

        Profile profile = Profiles.Active;
        if (profile.IsGameCompleted() && !profile.GameCompleted)
        {
            Options.DefaultDialog = DialogName.GameCompleted;
            profile.GameCompleted = true;
            Transition.OnEnded = OnChooseLevelWin_Transition;
        }
        
        else
        {
            Transition.OnEnded = OnChooseLevel_Transition;
        }
    }

    private void OnChooseLevelWin_Transition()
    {
        Time.timeScale = 1;
        Application.LoadLevel(SceneNavigation.MenuScene);
    }

    public void OnChooseLevel()
    {
        Sound.Play(SoundName.Click);
        Transition.Show();
        Transition.OnEnded = OnChooseLevel_Transition;
    }

    private void OnChooseLevel_Transition()
    {
        Time.timeScale = 1;

        Profile profile = Profiles.Active;

        profile.LastPlayedWorld = profile.SelectedWorld;
        Options.DefaultDialog = (profile.SelectedWorld == WorldType.Bonus ? DialogName.Collection : DialogName.SelectLevel);

        Application.LoadLevel(SceneNavigation.MenuScene);
    }

    /// <summary>
    /// Reached when OnNext finds no next level. On the last level of a world in the full version,
    /// enough total stars move the selection on: finishing world 2 with totalStars &gt;=
    /// RequiredStarsPerWorld[3] selects world 3 and opens world selection, while fewer stars keep
    /// level selection. World 4 always moves to the bonus world, and outside the full version the
    /// purchase dialog opens. A newly completed game overrides all of this.
    /// </summary>
    private void LoadMenu()
    {
        Profile profile = Profiles.Active;

        profile.LastPlayedWorld = profile.SelectedWorld;
        Options.DefaultDialog = (profile.SelectedWorld == WorldType.Bonus ? DialogName.Collection : DialogName.SelectLevel);

        // Go to the next world
        if (WorldDesc.IsLastLevel(profile.LastPlayedWorld, profile.LastPlayedLevel))
        {
            if (Options.FullVersion)
            {
                int totalStars = Profiles.Active.Table.GetTotalStars();

                if (profile.SelectedWorld == WorldType._1)
                {
                    if (totalStars >= WorldDesc.RequiredStarsPerWorld[2])
                    {
                        profile.SelectedWorld = WorldType._2;
                        Options.DefaultDialog = DialogName.SelectWorld;
                    }
                }

                else if (profile.SelectedWorld == WorldType._2)
                {
                    if (totalStars >= WorldDesc.RequiredStarsPerWorld[3])
                    {
                        profile.SelectedWorld = WorldType._3;
                        Options.DefaultDialog = DialogName.SelectWorld;
                    }
                }

                else if (profile.SelectedWorld == WorldType._3)
                {
                    if (totalStars >= WorldDesc.RequiredStarsPerWorld[4])
                    {
                        profile.SelectedWorld = WorldType._4;
                        Options.DefaultDialog = DialogName.SelectWorld;
                    }
                }

                else if (profile.SelectedWorld == WorldType._4)
                {
                    profile.SelectedWorld = WorldType.Bonus;
                    Options.DefaultDialog = DialogName.SelectWorld;
                }
            }

            else
            {
                Options.DefaultDialog = DialogName.Purchase;
            }
        }

        if (profile.IsGameCompleted() && !profile.GameCompleted)
        {
            Options.DefaultDialog = DialogName.GameCompleted;
            profile.GameCompleted = true;
        }
        
        Application.LoadLevel(SceneNavigation.MenuScene);
    }

    /// <summary>
    /// true freezes scaled time and every fan found in Awake; false resumes both.
    /// </summary>
    public void Pause(bool value)
    {
        Time.timeScale = value ? 0 : 1;

        if (_PauseObjects != null)
        {
            for (int iObject = 0; iObject < _PauseObjects.Length; iObject++)
            {
                Fan fan = _PauseObjects[iObject] as Fan;
                fan.Pause(value);
            }
        }
    }

    private void OnMenu()
    {
        Sound.Play(SoundName.Click);

        Pause(true);

        GameDlg.Hide();
        PauseDlg.Show();
    }

    private void OnRestart()
    {
        Sound.Play(SoundName.Click);
        PerformRestart();
    }

    private void PerformRestart()
    {
        Transition.Show();
        Transition.OnEnded = OnRestart_Transition;
    }

    private void OnRestart_Transition()
    {
        Application.LoadLevel(Application.loadedLevel);
    }

    public void OnNext()
    {
        Sound.Play(SoundName.Click);

        _NextLevelToPlay = SceneNavigation.GetNextBuildLevel();
        Transition.OnEnded = OnNext_Transition;
        Transition.Show();
    }

    private void OnNext_Transition()
    {
        if (_NextLevelToPlay == -1)
        {
            LoadMenu();
        }

        else
        {
            Application.LoadLevel(_NextLevelToPlay);
        }
    }

    /// <summary>
    /// Won: input is blocked and the timer stopped before the win dialog gets the elapsed time and
    /// whether the bonus was taken.
    /// </summary>
    private void OnWin()
    {
        Music.LowerVolume();
        Sound.Play(SoundName.GetHead);

        UIManager.instance.blockInput = true;
        _GamePlaying = false;

        GameDlg.Hide();
        Hero.Win();
        WinDlg.Show(_Time, _BonusTaken);
    }

    /// <summary>
    /// A loss counts for achievements and simply restarts the level.
    /// </summary>
    private void OnLost()
    {
        Sound.Play(SoundName.LostHead);
        Achievements.Trigger_Lost();
        PerformRestart();
    }

    // Update is called once per frame
    private void Update()
    {
        // Achievement time also counts only during play.
        if (_GamePlaying)
        {
            _Time += Time.deltaTime;

            Achievements.Trigger_Time(Time.deltaTime);
        }

        RealTime.Update();
    }

    /// <summary>
    /// Only presses are handled; each one also stops the hero body's bomb animation.
    /// </summary>
    private void PointerDelegate(POINTER_INFO ptr)
    {
        switch (ptr.evt)
        {
            case POINTER_INFO.INPUT_EVENT.PRESS:
                OnTap(ptr.devicePos);
                HeroBody.DisableBombAnimation();
                break;
        }
    }

    /// <summary>
    /// A hit collider tagged ui is taken as a child of an Entity, and the parent's OnTap runs.
    /// </summary>
    private void OnTap(Vector2 touchPos)
    {
        Ray ray = _Camera.ScreenPointToRay(touchPos);

        // If an object is tapped
        if (Physics.Raycast(ray, out _RaycastHit))
        {
            GameObject go = _RaycastHit.collider.gameObject;

            // Call to its own function
            if (go.tag == "ui")
            {
                GameObject parent = go.transform.parent.gameObject;

                Entity entity = (Entity)parent.GetComponent(typeof(Entity));
                entity.OnTap();
            }
        }
    }

    /// <summary>
    /// Searches the scene on every call.
    /// </summary>
    public void HideMarks()
    {
        Object[] marks = FindObjectsOfType(typeof(Mark));

        if (marks != null)
        {
            for (int iMark = 0; iMark < marks.Length; iMark++)
            {
                Mark mark = (marks[iMark] as Mark);
                mark.Hide();
            }
        }
    }

    //
    // Generic Stuff
    //
    private Camera          _Camera;
    private RaycastHit      _RaycastHit;
}
