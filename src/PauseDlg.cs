// Continue un-pauses; restart, main menu and choose level call GameAPI's OnRestart, OnMainMenu, OnChooseLevel
public class PauseDlg : GameDialog
{
	public SpriteText	ContinueCaption;
	public SpriteText	ChooseCaption;
	public SpriteText	MainMenuCaption;

	public override void Show()
	{
		base.Show();

		ApplyLanguage();
	}

	public override void ApplyLanguage()
	{
		ContinueCaption.Text	= Strings.Get( StringName.Continue );
		ChooseCaption.Text		= Strings.Get( StringName.Choose );
		MainMenuCaption.Text	= Strings.Get( StringName.MainMenu );
	}

	void OnContinue()
	{
		Sound.Play( SoundName.Click );

		_GameAPI.Pause( false );

		Hide();
		_GameAPI.GameDlg.Show();
	}
}
