/*
 * Drives the main menu. Show picks the logo frame by language and either opens profile creation
 * when there are no profiles or greets the active one. While shown, it listens for active-profile
 * changes so the greeting follows later switches. Most buttons route through the shared
 * transition, whose end callback swaps dialogs.
 */
using UnityEngine;

public class MainMenuDlg : Dialog
{
	/*============================== CONST/DATA ==============================*/
    public  SpriteText      PlayerName;
    public  SpriteText      ChangePlayer;
    public  PackedSprite    Logo;

	/*============================= FUNCTIONS ================================*/
    public MainMenuDlg()
    {
    }

    public override void Initialize()
    {
        base.Initialize();

        _DialogName = DialogName.MainMenu;
    }

    public override void Show()
    {
        base.Show();

        Logo.PlayAnim( 0 );
        // PlayAnim(0) selects the animation first. Frame 1 is then chosen for Russian and frame 0
        // for every other language.
        Logo.SetCurFrame( Strings.Language == LanguageType.Russian ? 1 : 0 );

        ChangePlayer.Text = Strings.Get( StringName.ChangePlayer );

        // show dialogs
        if ( Profiles.Count == 0 )
        {
            PlayerName.Text = string.Empty;
            // Profile creation opens over the menu without hiding it, and the name stays blank
            // because there is no active profile to read.
            _MenuAPI.ShowDialog( DialogName.CreateProfile );
        }
        else
        {
            OnActiveChanged();
        }

        // The handler is added on every Show, so Hide must remove it, or repeated shows would
        // stack duplicate handlers.
        Profiles.OnActiveChanged += OnActiveChanged;
    }

    public override void Hide()
    {
        Profiles.OnActiveChanged -= OnActiveChanged;

        base.Hide();
    }

    private void OnActiveChanged()
    {
        PlayerName.Text = Strings.Get( StringName.Welcome ) + Profiles.Active.Name;
    }

    void OnPlay()
    {
        Sound.Play( SoundName.Click );

        _MenuAPI.Transition.Show();
        _MenuAPI.Transition.OnEnded = OnTransition_OnPlay;
    }

    void OnTransition_OnPlay()
    {
        _MenuAPI.HideDialog( _DialogName );
        _MenuAPI.ShowDialog( DialogName.SelectWorld );

        _MenuAPI.Transition.Hide();
    }

    void OnOptions()
    {
        Sound.Play( SoundName.Click );

        _MenuAPI.Transition.Show();
        _MenuAPI.Transition.OnEnded = OnTransition_OnOptions;
    }

    void OnTransition_OnOptions()
    {
        _MenuAPI.HideDialog( _DialogName );
        _MenuAPI.ShowDialog( DialogName.Settings );

        _MenuAPI.Transition.Hide();
    }

    void OnMoreGames()
    {
        Sound.Play( SoundName.Click );

        _MenuAPI.Transition.Show();
        _MenuAPI.Transition.OnEnded = OnTransition_OnMoreGames;
    }

    void OnTransition_OnMoreGames()
    {
        _MenuAPI.HideDialog( _DialogName );
        _MenuAPI.ShowDialog( DialogName.MoreGames );

        _MenuAPI.Transition.Hide();
    }

    void OnLeaderboard()
    {
        Sound.Play( SoundName.Click );
    }

    void OnAchievements()
    {
        Sound.Play( SoundName.Click );
    }

    void OnQuit()
    {
        Sound.Play( SoundName.Click );
        // Quit and change-player open their dialogs on top directly, without the transition or
        // hiding the menu.
        _MenuAPI.ShowDialog( DialogName.QuitGame );
    }

    void OnChangePlayer()
    {
        Sound.Play( SoundName.Click );
        _MenuAPI.ShowDialog( DialogName.ManageProfiles );
    }
}
