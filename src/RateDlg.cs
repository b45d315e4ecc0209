/*
 * Rating prompt that uses its own panel and black fade instead of the shared menu transition. Show
 * fills four localized labels, reveals the panel and starts the fade. Either answer hides both and
 * closes the dialog from the fade's end callback; OK first opens the rating page and sets
 * Options.Rated.
 */
using UnityEngine;

public class RateDlg : Dialog
{
    public  Transition      BlackTransition;
    public  UIBistateInteractivePanel   Panel;
    public  SpriteText      Caption;
    public  SpriteText      Question;
    public  SpriteText      Yes;
    public  SpriteText      No;

    public RateDlg()
    {
    }

    public override void Initialize()
    {
        base.Initialize();

        _DialogName = DialogName.ResetGame;
    }

    public override void Show()
    {
        base.Show();

        ApplyLanguage();

        // Show
        Panel.Reveal();
        BlackTransition.Show();
    }

    public override void ApplyLanguage()
    {
        Caption.Text    = Strings.Get( StringName.RateCaption );
        Question.Text   = Strings.Get( StringName.RateMessage );
        Yes.Text        = Strings.Get( StringName.RateOK );
        No.Text         = Strings.Get( StringName.RateCancel );
    }

    #region Cancel
    private void OnCancel()
    {
        Sound.Play( SoundName.Click );

        // Hide
        Panel.Hide();
        BlackTransition.Hide();

        // The callback is set after the fade-out starts, so this depends on the end event firing
        // later than this line; the dialog's own Hide then closes it.
        BlackTransition.OnEnded = OnTransition_OnBack;
    }

    private void OnTransition_OnBack()
    {
        Hide();
    }
    #endregion

    #region OK
    private void OnOK()
    {
        Application.OpenURL( "http://rate.example/LostHeadPC" );
        // The rated flag is set right after the page-open request, whatever the player does on
        // that page.
        Options.Rated = true;

        Sound.Play( SoundName.Click );
        // Hide
        Panel.Hide();
        BlackTransition.Hide();

        BlackTransition.OnEnded = OnTransition_OnBack;
    }
    #endregion
}
