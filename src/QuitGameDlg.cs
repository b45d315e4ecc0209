/*
 * A quit confirmation dialog: Show reveals the panel with localized captions, and OnCancel fades
 * out and hides the dialog when the transition ends. OnOK quits the application directly, with no
 * sound or transition.
 */
using UnityEngine;

public class QuitGameDlg : Dialog 
{
	public	Transition				BlackTransition;
	public	UIBistateInteractivePanel	Panel;

	public	SpriteText				Caption;
	public	SpriteText				Question;
	public	SpriteText				Yes;
	public	SpriteText				No;

	public override void Initialize ()
	{
		base.Initialize ();

		_DialogName	= DialogName.QuitGame;
	}

	public override void Show ()
	{
		base.Show ();

		ApplyLanguage();

		Panel.Reveal();
		BlackTransition.Show();
	}

	public override void ApplyLanguage ()
	{
		Caption.Text	= Strings.Get( StringName.QuitGameCaption );
		Question.Text	= Strings.Get( StringName.QuitGameQuestion );

		Yes.Text		= Strings.Get( StringName.Yes );
		No.Text			= Strings.Get( StringName.No );
	}

	void OnCancel()
	{
		Sound.Play( SoundName.Click );

		Panel.Hide();
		BlackTransition.Hide();
		BlackTransition.OnEnded	= OnTransition_OnBack;
	}

	void OnTransition_OnBack()
	{
		Hide();
	}

	void OnOK()
	{
		Application.Quit();
	}
}
