/*
 * Displays a localized congratulations message with an OK button. OK plays a click and starts the
 * shared transition, and its end callback swaps this dialog for world selection before hiding the
 * transition.
 */
using UnityEngine;

public class GameCompletedDlg : Dialog
{
	/*============================== CONST/DATA ==============================*/
    public  SpriteText  Message;
    public  SpriteText  Ok;

	/*============================= FUNCTIONS ================================*/
    public GameCompletedDlg()
    {
    }

    public override void Initialize()
    {
        base.Initialize();

        _DialogName = DialogName.GameCompleted;
    }

    public override void Show()
    {
        base.Show();

        ApplyLanguage();
    }

    public override void ApplyLanguage()
    {
        Message.Text    = Strings.Get( StringName.Congratulations );
        Ok.Text         = Strings.Get( StringName.OK );
    }

    void OnOK()
    {
        Sound.Play( SoundName.Click );

        _MenuAPI.Transition.Show();
        // Plain assignment replaces whatever callback another dialog left on the shared
        // transition.
        _MenuAPI.Transition.OnEnded = OnTransition_OnOK;
    }

    void OnTransition_OnOK()
    {
        _MenuAPI.HideDialog( _DialogName );
        _MenuAPI.ShowDialog( DialogName.SelectWorld );

        _MenuAPI.Transition.Hide();
    }
}
