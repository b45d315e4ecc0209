/*
 * Confirmation for wiping progress, built like the rating prompt. Show reveals its own panel and
 * black fade, and either answer hides them and closes the dialog when the fade ends. Only OK
 * resets the active profile's progress, and it does so at click time, before the fade starts.
 */
using UnityEngine;

public class ResetGameDlg : Dialog
{
	/*============================== CONST/DATA ==============================*/
    public  Transition      BlackTransition;
    public  UIBistateInteractivePanel   Panel;
    public  SpriteText      Caption;
    public  SpriteText      Question;
    public  SpriteText      Yes;
    public  SpriteText      No;
	/*============================= FUNCTIONS ================================*/
    public ResetGameDlg()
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
        Caption.Text   = Strings.Get( StringName.ResetGame );
        Question.Text   = Strings.Get(StringName.ResetQuestion);
        Yes.Text        = Strings.Get( StringName.Yes );
        No.Text         = Strings.Get( StringName.No );
    }

    #region Cancel
    private void OnCancel()
    {
        Sound.Play( SoundName.Click );

        // Hide
        Panel.Hide();
        BlackTransition.Hide();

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
        // The reset happens immediately, so anything reading the profile during the closing fade
        // already sees the cleared state.
        Profiles.Active.ResetGameProgress();

        Sound.Play( SoundName.Click );
        // Hide
        Panel.Hide();
        BlackTransition.Hide();

        // As in Cancel, the dialog closes only from the fade's end callback, not here.
        BlackTransition.OnEnded = OnTransition_OnBack;
    }
    #endregion
}
