/*
 * Unlock prompt with localized Yes and No labels. Both answers return to world selection through
 * the shared transition. Only the OK path then tells the world dialog about the full version.
 */
using UnityEngine;

public class PurchaseDlg : Dialog
{
    public  SpriteText  Message;
    public  SpriteText  Yes;
    public  SpriteText  No;

    public PurchaseDlg()
    {
    }

    public override void Initialize()
    {
        base.Initialize();

        _DialogName = DialogName.Purchase;
    }

    public override void Show()
    {
        base.Show();

        ApplyLanguage();
    }

    public override void ApplyLanguage()
    {
        Message.Text    = Strings.Get( StringName.UnlockCaption );
        Yes.Text        = Strings.Get( StringName.Yes );
        No.Text         = Strings.Get( StringName.No );
    }

    void OnCancel()
    {
        Sound.Play( SoundName.Click );

        _MenuAPI.Transition.Show();
        _MenuAPI.Transition.OnEnded = OnTransition_OnCancel;
    }

    void OnTransition_OnCancel()
    {
        _MenuAPI.HideDialog( _DialogName );
        _MenuAPI.ShowDialog( DialogName.SelectWorld );

        _MenuAPI.Transition.Hide();
    }

    void OnOK()
    {
        Sound.Play( SoundName.Click );

        _MenuAPI.Transition.Show();
        _MenuAPI.Transition.OnEnded = OnTransition_OnOK;
    }

    void OnTransition_OnOK()
    {
        _MenuAPI.HideDialog( _DialogName );
        _MenuAPI.ShowDialog( DialogName.SelectWorld );

        _MenuAPI.Transition.Hide();

        // This runs after the world dialog has been shown and the transition hide has started, so
        // the world dialog receives it while visible.
        _MenuAPI.SelectWorldDlg.OnFullVersion();
    }
}
