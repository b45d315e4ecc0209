/*
 * Simple message dialog whose text a caller fills with Setup, from either a string id or raw text.
 * The click closes it only while ButtonEnable is true, and every Show resets that flag to true.
 */
using UnityEngine;

public class MessageBoxDlg : Dialog
{
    public  SpriteText  Text;
	/*============================== CONST/DATA ==============================*/
    private bool        _ButtonEnabled;
	/*============================= FUNCTIONS ================================*/
    public MessageBoxDlg()
    {
    }

    public override void Initialize()
    {
        base.Initialize();

        _DialogName = DialogName.MessageBox;
    }

    public override void Show()
    {
        base.Show();

        _ButtonEnabled = true;
    }

    public void Setup( StringName id )
    {
        Text.Text = Strings.Get( id );
    }

    public void Setup( string text )
    {
        Text.Text = text;
    }

    public bool ButtonEnable
    {
        set { _ButtonEnabled = value; }
        get { return _ButtonEnabled; }
    }

    void OnClick()
    {
        // A click while disabled is ignored completely, with no sound.
        if ( _ButtonEnabled )
        {
            Sound.Play( SoundName.Click );
            _MenuAPI.HideDialog( _DialogName );
        }
    }
}
