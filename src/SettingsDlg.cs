/*
 * Drives the settings screen. Show localizes the captions and loads the current sound and music
 * volumes, screen mode and restore button state, and the On handlers react to its controls.
 * Leaving for the main menu or the credits first shows the shared Transition and sets its OnEnded
 * callback. That callback then swaps the dialogs and hides the transition again.
 */
using UnityEngine;

public class SettingsDlg : Dialog 
{
	public	SpriteText			SoundCaption;
	public	SpriteText			MusicCaption;
	public	SpriteText			LanguageCaption;
	public	SpriteText			ResetCaption;
	public	SpriteText			Credits;
	public	SpriteText			MuteCaption;
	public	SpriteText			SettingsCaption;

	public	UISlider			SoundSlider;
	public	UISlider			MusicSlider;

	public	UIStateToggleBtn	FullScreenBtn;
	public	SpriteText			FullscreenCaption;
	public	SpriteText			WindowedCaption;

	public	UIButton			RestoreBtn;
	public	SpriteText			RestoreCaption;

	public override void Initialize ()
	{
		base.Initialize ();

		_DialogName	= DialogName.Settings;
	}

	public override void Show ()
	{
		base.Show ();

		ApplyLanguage();

		SoundSlider.Value	= Sound.GetVolume();
		MusicSlider.Value	= Music.GetVolume();

		WindowedCaption.Hide( true );
		// Toggle state 0 stands for full screen and 1 for windowed, matching how OnFullScreen
		// reads StateNum.
		FullScreenBtn.SetToggleState( Options.FullScreen ? 0 : 1 );

		RestoreBtn.gameObject.SetActiveRecursively( false );
	}

	public override void Hide ()
	{
		StoreKit.OnRestoreFinished	-= OnRestore;

		base.Hide ();
	}

	void OnRestoreFinished()
	{
		RestoreBtn.gameObject.SetActiveRecursively( false );

		Options.RestoredInApps	= true;
	}

	public override void ApplyLanguage ()
	{
		SoundCaption.Text		= Strings.Get( StringName.Sound );
		MusicCaption.Text		= Strings.Get( StringName.Music );
		MuteCaption.Text		= Strings.Get( StringName.Mute );
		FullscreenCaption.Text	= Strings.Get( StringName.Fullscreen );
		WindowedCaption.Text	= Strings.Get( StringName.NoWindowedMode );
		LanguageCaption.Text	= Strings.Get( StringName.LanguageName );
		ResetCaption.Text		= Strings.Get( StringName.ResetGame );
		Credits.Text			= Strings.Get( StringName.Credits );
		SettingsCaption.Text	= Strings.Get( StringName.Settings );
		RestoreCaption.Text		= Strings.Get( StringName.Restore );
	}

	void OnBack()
	{
		Sound.Play( SoundName.Click );

		_MenuAPI.Transition.Show();
		_MenuAPI.Transition.OnEnded	= OnTransition_OnBack;
	}

	void OnTransition_OnBack()
	{
		_MenuAPI.HideDialog( _DialogName );
		_MenuAPI.ShowDialog( DialogName.MainMenu );

		_MenuAPI.Transition.Hide();
	}

	void OnSound()
	{
		Sound.Play( SoundName.Click );

		Sound.Volume		= !Sound.Volume;
		// The caption is replaced with an on or off string until ApplyLanguage sets it back to the
		// plain label.
		SoundCaption.Text	= Sound.Volume ? Strings.Get( StringName.SoundOn ) : Strings.Get( StringName.SoundOff );
	}

	void OnMusic()
	{
		Sound.Play( SoundName.Click );

		Music.Volume		= !Music.Volume;
		MusicCaption.Text	= Music.Volume ? Strings.Get( StringName.MusicOn ) : Strings.Get( StringName.MusicOff );
	}

	void OnLanguage()
	{
		Sound.Play( SoundName.Click );

		int lang	= (int)Strings.Language;
		++lang;

		// Wraps past the last language; with three languages, index 2 becomes 3 and then resets to
		// 0.
		if ( lang >= (int)LanguageType.Count )
		{
			lang	= 0;
		}

		Strings.Language	= (LanguageType)lang;

		// Reapplied at once so every caption switches to the new language.
		ApplyLanguage();
	}

	void OnReset()
	{
		Sound.Play( SoundName.Click );

		_MenuAPI.ResetGameDlg.Show();
	}

	void OnCredits()
	{
		Sound.Play( SoundName.Click );

		_MenuAPI.Transition.Show();
		_MenuAPI.Transition.OnEnded	= OnTransition_OnCredits;
	}

	void OnTransition_OnCredits()
	{
		_MenuAPI.HideDialog( _DialogName );
		_MenuAPI.ShowDialog( DialogName.Credits );

		_MenuAPI.Transition.Hide();
	}

	void OnFullScreen()
	{
		Sound.Play( SoundName.Click );

		// When windowed mode is not allowed, the toggle is set back to match Options.FullScreen
		// and the explanatory caption is shown instead.
		if ( !Options.IsWindowedAllowed() )
		{
			FullScreenBtn.SetToggleState( Options.FullScreen ? 0 : 1 );
			WindowedCaption.Hide( false );

			return;
		}

		Options.FullScreen	= FullScreenBtn.StateNum == 0;
		Camera2D.ApplyScreenMode( true );
	}

	void OnMusicChanged()
	{
		// Slider values go straight to the volume setters on every change, separately from the on
		// and off toggles above.
		Music.SetVolume( MusicSlider.Value );
	}

	void OnSoundChanged()
	{
		Sound.SetVolume( SoundSlider.Value );
	}

	void OnRestore()
	{
		Sound.Play( SoundName.Click );

		if ( CheckInternet() )
		{
			StoreKit.Restore();
		}
	}
}
