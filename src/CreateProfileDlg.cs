/*
 * A dialog for typing a new profile name. Show resets the entry and positions the buttons. OnGUI
 * draws an IMGUI text field every frame, strips characters listed in the ForbidenChars resource,
 * caps the length and re-runs OnEditChanged whenever the text changes. OnEditChanged enables OK
 * only for a non-empty, unused name. Pressing Enter on a valid name calls OnOK, which adds the
 * profile and starts the fade-out. The dialog hides itself when the transition's OnEnded callback
 * fires.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class CreateProfileDlg : Dialog 
{
	public	Transition				BlackTransition;
	public	UIBistateInteractivePanel	Panel;
	
	public	SpriteText				NewPlayer;
	public	SpriteText				NewPlayerLength;
	
	public	UIButton				CancelBtn;
	public	SpriteText				Cancel;
	
	public	UIButton				OKBtn;
	public	SpriteText				OK;

	public	GUISkin					CustomSkin;

	string							_EditString			= string.Empty;

	public override void Initialize ()
	{
		base.Initialize ();

		_DialogName	= DialogName.CreateProfile;

		// If parsing throws, the exception is only logged and not rethrown, so Initialize still
		// completes.
		TextAsset file	= Resources.Load( "ForbidenChars" ) as TextAsset;
		byte[] bytes	= file.bytes;

		try
		{
			ForbidenChars	= XML.Parse<List<char>>( bytes );
		}
		catch ( Exception e )
		{
			Debug.Log( e.ToString() );
		}
	}

	public override void Show ()
	{
		base.Show ();

		ApplyLanguage();

		Panel.Reveal();
		BlackTransition.Show();
		
		// Clearing _Ok re-arms Enter submission for this showing.
		_Ok				= false;
		_EditString		= string.Empty;
		// Validating the empty string starts the dialog with OK disabled and the length hint
		// shown.
		_EditValid		= OnEditChanged();

		// With no profiles yet, Cancel is hidden and OK is centred at x = 0; otherwise OK sits at
		// x = 120 beside Cancel.
		if ( Profiles.Count == 0 )
		{
			CancelBtn.gameObject.SetActiveRecursively( false );

			Vector3 pos		= OKBtn.transform.localPosition;
			pos.x			= 0.0f;
			OKBtn.transform.localPosition	= pos;
		}
		else 
		{
			Vector3 pos		= OKBtn.transform.localPosition;
			pos.x			= 120.0f;
			OKBtn.transform.localPosition	= pos;
		}
	}

	void OnGUI()
	{		
		// Scales the GUI from the 1024x768 layout by the smaller axis ratio; e.g. 1024x600 gives
		// min(1, 0.78125) = 0.78125.
		float ratio			= Mathf.Min( Screen.width / 1024.0f, Screen.height / 768.0f );
		GUI.matrix			= Matrix4x4.TRS( Camera2D.Translate, Quaternion.identity, new Vector3( ratio, ratio, ratio ) );
		
		// Converts the panel's local y into a GUI top coordinate, offset by 360.
		float height		= 768.0f - Panel.transform.localPosition.y - 360.0f;
		
		GUI.skin			= CustomSkin;

		// The text from before this frame's edit, compared below to decide whether to revalidate.
		string s	= _EditString;

		GUI.SetNextControlName( "Edit" );
        _EditString	= GUI.TextField( new Rect( 312.0f, height, 400.0f, 50.0f ), _EditString, _MaxNameLength );
		GUI.FocusControl( "Edit" );

		// Removes forbidden characters; --i rechecks the same index, which now holds the next
		// character.
		for ( int i = 0; i < _EditString.Length; ++i )
		{
			if ( ForbidenChars.Contains( _EditString[i] ) )
			{
				_EditString	= _EditString.Remove( i, 1 );
				--i; 
			}
		}

		// The field accepts 11 characters, and reaching 11 drops the last one, so names hold at
		// most 10.
		if ( _EditString.Length == _MaxNameLength )
		{
			_EditString = _EditString.Remove( _MaxNameLength - 1, 1 );
		}

		// After Enter has been accepted, validation and submission are skipped so OnOK runs only
		// once per Show.
		if ( _Ok )
		{
			return;
		}

		if ( s != _EditString )
		{
			_EditValid	= OnEditChanged();
		}
		
		// Enter submits only a valid name, and only the first character of this frame's input is
		// checked.
		if ( _EditValid && !string.IsNullOrEmpty( Input.inputString ) )
		{
			if ( Input.inputString[0] == '\n' )
			{
				_Ok		= true;
				OnOK();
			}
		}
	}

	/// <summary>
	/// Returns whether the name is non-empty and not already a profile, and sets the OK button
	/// state and hint text to match.
	/// </summary>
	bool OnEditChanged()
	{
		if ( string.IsNullOrEmpty( _EditString ) )
		{
			OKBtn.controlIsEnabled	= false;
			NewPlayerLength.Text	=  Strings.Get( StringName.NewPlayerLength );
			
			return false;
		}

		if ( Profiles.Exists( _EditString ) )
		{
			OKBtn.controlIsEnabled	= false;
			NewPlayerLength.Text	=  Strings.Get( StringName.PlayerExists );
			
			return false;
		}

		OKBtn.controlIsEnabled	= true;
		NewPlayerLength.Text	=  Strings.Get( StringName.NewPlayerLength );

		return true;
	}

	public override void ApplyLanguage ()
	{
		NewPlayer.Text          =  Strings.Get( StringName.NewPlayer );
		NewPlayerLength.Text	=  Strings.Get( StringName.NewPlayerLength );
		
		Cancel.Text				= Strings.Get( StringName.Cancel ); 
		OK.Text					= Strings.Get( StringName.OK );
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
		Sound.Play( SoundName.Click );
		
		Panel.Hide();
		BlackTransition.Hide();
		BlackTransition.OnEnded	= OnTransition_OnOK;
		
		// The profile is added at once; only hiding the dialog waits for the transition to end.
		Profiles.AddProfile( _EditString );
	}
	
	void OnTransition_OnOK()
	{
		Hide();	
	}
	
	List<char>				ForbidenChars;
	bool					_EditValid			= false;
	bool					_Ok					= false;

	const int MaxName       = 30;
	/// <summary>
	/// 30 / 3 + 1 = 11, passed to the text field as its maximum length.
	/// </summary>
	const int _MaxNameLength    = MaxName / 3 + 1;
}
