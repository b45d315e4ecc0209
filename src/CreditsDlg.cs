/*
 * Shows the credits text in the current language and returns to the settings dialog through the
 * shared menu transition; Show refreshes the text on every opening.
 */
using UnityEngine;

public class CreditsDlg : Dialog
{
	/*============================== CONST/DATA ==============================*/
    public  SpriteText  Credits;

	/*============================= FUNCTIONS ================================*/
    public CreditsDlg()
    {
    }

    public override void Initialize()
    {
        base.Initialize();

        _DialogName = DialogName.Credits;
    }

    public override void Show()
    {
        base.Show();

        ApplyLanguage();
    }

    public override void ApplyLanguage()
    {
        Credits.Text    = Strings.Get( StringName.CreditsText );
    }

    void OnBack()
    {
        Sound.Play( SoundName.Click );

        _MenuAPI.Transition.Show();
        // The dialog swap waits for this callback, so it runs only after the transition's show
        // phase ends, not at click time.
        _MenuAPI.Transition.OnEnded = OnTransition_OnBack;
    }

    void OnTransition_OnBack()
    {
        _MenuAPI.HideDialog( _DialogName );
        _MenuAPI.ShowDialog( DialogName.Settings );

        _MenuAPI.Transition.Hide();
    }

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
