/*
 * Runs the options screen, with toggles for sound and music, cycling through languages and a reset
 * prompt, and returns to the main menu or moves to the credits through the shared transition.
 * ApplyLanguage rewrites every caption from the current settings, so Show and a language change
 * both refresh all text, while each toggle updates only its own caption.
 */
using UnityEngine;

public class OptionsDlg : Dialog
{
	/*============================== CONST/DATA ==============================*/
    public  SpriteText      SoundCaption;
    public  SpriteText      MusicCaption;
    public  SpriteText      LanguageCaption;
    public  SpriteText      ResetCaption;
    public  SpriteText      Credits;
	/*============================= FUNCTIONS ================================*/
    public OptionsDlg()
    {
    }

    public override void Initialize()
    {
        base.Initialize();

        _DialogName = DialogName.Options;
    }

    public override void Show()
    {
        base.Show();

        ApplyLanguage();
    }

    public override void ApplyLanguage()
    {
        // The caption reflects the current state, so when the volume is on it shows the on string.
        SoundCaption.Text       = Sound.Volume ? Strings.Get( StringName.SoundOn ) : Strings.Get( StringName.SoundOff );
        MusicCaption.Text       = Music.Volume ? Strings.Get( StringName.MusicOn ) : Strings.Get( StringName.MusicOff );
        LanguageCaption.Text    = Strings.Get( StringName.LanguageName );
        ResetCaption.Text       = Strings.Get( StringName.ResetGame );
        Credits.Text            = Strings.Get( StringName.Credits );
    }

    #region BackTransition
    void OnBack()
    {
        Sound.Play( SoundName.Click );

        _MenuAPI.Transition.Show();
        _MenuAPI.Transition.OnEnded = OnTransition_OnBack;
    }

    void OnTransition_OnBack()
    {
        _MenuAPI.HideDialog( _DialogName );
        _MenuAPI.ShowDialog( DialogName.MainMenu );

        _MenuAPI.Transition.Hide();
    }
    #endregion

    #region Setup
    void OnSound()
    {
        Sound.Play( SoundName.Click );

        // Volume is a bool here, so each press flips between on and off.
        Sound.Volume = !Sound.Volume;

        SoundCaption.Text = Sound.Volume ?
            Strings.Get( StringName.SoundOn ) : Strings.Get( StringName.SoundOff );
    }

    void OnMusic()
    {
        Sound.Play( SoundName.Click );

        Music.Volume = !Music.Volume;

        MusicCaption.Text = Music.Volume ?
            Strings.Get( StringName.MusicOn ) : Strings.Get( StringName.MusicOff );
    }

    void OnLanguage()
    {
        Sound.Play( SoundName.Click );

        int lang = (int)Strings.Language;
        ++lang;

        // Wraps past the last language; e.g. with three languages, index 2 steps to 3 and returns
        // to 0.
        if ( lang >= (int)LanguageType.Count )
            lang = 0;

        Strings.Language = (LanguageType)lang;

        ApplyLanguage();
    }
    #endregion

    void OnReset()
    {
        Sound.Play( SoundName.Click );

        // Shows the reset prompt over this dialog without a transition and without hiding it.
        _MenuAPI.ResetGameDlg.Show();
    }

    #region Credits
    void OnCredits()
    {
        Sound.Play( SoundName.Click );

        _MenuAPI.Transition.Show();
        // The credits appear only after the transition finishes and calls OnTransition_OnCredits.
        _MenuAPI.Transition.OnEnded = OnTransition_OnCredits;
    }

    void OnTransition_OnCredits()
    {
        _MenuAPI.HideDialog( _DialogName );
        _MenuAPI.ShowDialog( DialogName.Credits );

        _MenuAPI.Transition.Hide();
    }
    #endregion
}
