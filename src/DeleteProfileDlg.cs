/*
 * A confirmation dialog for deleting the active profile. Show fills in the captions and the active
 * profile's name, then reveals the panel over a black transition. OnOK removes the active profile
 * and fades out the same way OnCancel does. Both paths hide the dialog through OnTransition_OnBack
 * when the transition ends.
 */
using UnityEngine;

public class DeleteProfileDlg : Dialog 
{
	public	Transition				BlackTransition;
	public	UIBistateInteractivePanel	Panel;

	public	SpriteText				Caption;
	public	SpriteText				Question;
	public	SpriteText				PlayerName;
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

		PlayerName.Text	= Profiles.Active.Name;

		Panel.Reveal();
		BlackTransition.Show();
	}

	public override void ApplyLanguage ()
	{
		Caption.Text		= Strings.Get( StringName.DeletePlayerCaption );
		Question.Text		= Strings.Get( StringName.DeletePlayerText );
		PlayerName.Text		= Profiles.Active.Name;

		Yes.Text			= Strings.Get( StringName.Yes );
		No.Text				= Strings.Get( StringName.No );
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
		// Removal happens before the sound and fade start.
		Profiles.RemoveActive();

		Sound.Play( SoundName.Click );

		Panel.Hide();
		BlackTransition.Hide();
		BlackTransition.OnEnded	= OnTransition_OnBack;
	}
}
