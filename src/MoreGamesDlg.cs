/*
 * Menu page with localized captions for more games, subscribe and invite, refreshed on every Show.
 * Back returns to the main menu through the shared transition. The more-games and subscribe
 * buttons call the platform plugin only when CheckInternet returns true.
 */
using UnityEngine;

public class MoreGamesDlg : Dialog
{
	/*============================== CONST/DATA ==============================*/
    public SpriteText MoreGamesCaption;
    public SpriteText SubscribeCaption;
    public SpriteText InviteCaption;

	/*============================= FUNCTIONS ================================*/
    public MoreGamesDlg()
    {
    }

    public override void Initialize()
    {
        base.Initialize();

        _DialogName = DialogName.MoreGames;
    }

    public override void Show()
    {
        base.Show();

        ApplyLanguage();
    }

    public override void ApplyLanguage()
    {
        MoreGamesCaption.Text   = Strings.Get( StringName.MoreGames );
        SubscribeCaption.Text   = Strings.Get( StringName.Subscribe );
        InviteCaption.Text      = Strings.Get( StringName.Invite );
    }

    #region Back
    void OnBack()
    {
        Sound.Play( SoundName.Click );

        _MenuAPI.Transition.Show();
        _MenuAPI.Transition.OnEnded = OnTransition_OnBack;
    }

    void OnTransition_OnBack()
    {
        _MenuAPI.HideDialog( _DialogName );
        // Back leads to the main menu here, whereas the credits dialog returns to settings.
        _MenuAPI.ShowDialog( DialogName.MainMenu );

        _MenuAPI.Transition.Hide();
    }
    #endregion

    #region Buttons
    void OnInvite()
    {
        Sound.Play( SoundName.Click );
    }

    void OnMoreGames()
    {
        Sound.Play( SoundName.Click );

        // The click sound plays before the check, so it is heard even when the check fails and
        // nothing opens.
        if ( CheckInternet() )
        {
            DalvetraPlagins.ShowMoreGames();
        }
    }

    void OnSubscribe()
    {
        Sound.Play( SoundName.Click );

        if ( CheckInternet() )
        {
            DalvetraPlagins.ShowNewsLetters();
        }
    }
    #endregion

    #region Social
    void OnTwitter()
    {
        Sound.Play( SoundName.Click );
    }

    void OnFacebook()
    {
        Sound.Play( SoundName.Click );
    }
    #endregion
}
