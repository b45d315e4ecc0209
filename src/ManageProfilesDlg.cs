/*
 * A profile list with five fixed slots. Setup shows one name and background per profile and
 * highlights the active one. It also hides the unused slots, enables New below five profiles and
 * enables Delete above one. While the dialog is shown it subscribes to Profiles.OnActiveChanged so
 * the list is rebuilt on each change, and Hide unsubscribes before calling base.Hide. New and
 * Delete open the create and delete dialogs. OnPlayer_1 to OnPlayer_5 select a slot by its 1-based
 * number.
 */
using UnityEngine;

public class ManageProfilesDlg : Dialog 
{
	public	Transition				BlackTransition;
	public	UIBistateInteractivePanel	Panel;

	public	SpriteText				ChoosePlayer;
	public	SpriteText[]			PlayerNames;
	public	PackedSprite[]			PlayerBacks;

	public	UIButton				NewBtn;
	public	UIButton				DeleteBtn;
	public	UIButton				OkBtn;

	public override void Initialize ()
	{
		base.Initialize ();

		_DialogName	= DialogName.ManageProfiles;
	}

	public override void Show ()
	{
		base.Show ();

		ApplyLanguage();

		Panel.Reveal();
		BlackTransition.Show();

		Setup();

		Profiles.OnActiveChanged	+= OnActiveChanged;
	}

	public override void Hide ()
	{
		Profiles.OnActiveChanged	-= OnActiveChanged;

		base.Hide ();
	}

	void OnActiveChanged()
	{
		Setup();
	}

	void Setup()
	{
		// Slots are indexed by profile index, so PlayerNames and PlayerBacks need at least five
		// entries.
		for ( int i = 0; i < Profiles.Count; ++i )
		{
			bool active		= i == Profiles.ActiveIndex;
			Profile prof	= Profiles.Get( i );

			PlayerNames[i].Text	= prof.Name;
			PlayerNames[i].SetColor( active ? Options.ProfileColor : Color.white );

			PlayerBacks[i].Hide( false );
			PlayerBacks[i].SetCurFrame( active ? 1 : 0 );
		}

		// Blanks the remaining slots up to index 4; e.g. with 3 profiles, slots 3 and 4 are
		// cleared and hidden.
		for ( int i = Profiles.Count; i < 5; ++i )
		{
			PlayerNames[i].Text	= string.Empty;
			PlayerBacks[i].Hide( true );
		}

		NewBtn.controlIsEnabled		= Profiles.Count < 5;
		DeleteBtn.controlIsEnabled	= Profiles.Count > 1;
	}

	public override void ApplyLanguage ()
	{
		ChoosePlayer.Text			= Strings.Get( StringName.ChoosePlayer );

		NewBtn.spriteText.Text		= Strings.Get( StringName.New );
		DeleteBtn.spriteText.Text	= Strings.Get( StringName.Delete );
		OkBtn.spriteText.Text		= Strings.Get( StringName.OK );
	}

	void OnDelete()
	{
		Sound.Play( SoundName.Click );

		_MenuAPI.ShowDialog( DialogName.DeleteProfile );
	}

	void OnNew()
	{
		Sound.Play( SoundName.Click );

		_MenuAPI.ShowDialog( DialogName.CreateProfile );
	}

	void OnOK()
	{
		Sound.Play( SoundName.Click );

		Panel.Hide();
		BlackTransition.Hide();
		BlackTransition.OnEnded	= OnTransition_OnOK;
	}

	void OnTransition_OnOK()
	{
		Hide();
	}

	void OnPlayer( int index )
	{
		// Converts the 1-based slot number to a profile index; clicks on empty slots or on the
		// already active slot change nothing.
		--index;

		if ( index < Profiles.Count && index != Profiles.ActiveIndex )
		{
			// The old active slot is reset before ActiveIndex changes, because afterwards its
			// index is no longer known here.
			PlayerBacks[Profiles.ActiveIndex].PlayAnim( 0 );
			PlayerBacks[Profiles.ActiveIndex].SetCurFrame( 0 );
			PlayerNames[Profiles.ActiveIndex].SetColor( Color.white );

			Profiles.ActiveIndex	= index;

			PlayerBacks[index].PlayAnim( 0 );
			PlayerBacks[index].SetCurFrame( 1 );
			PlayerNames[index].SetColor( Options.ProfileColor );
		}
	}

	void OnPlayer_1()
	{
		OnPlayer( 1 );
	}

	void OnPlayer_2()
	{
		OnPlayer( 2 );
	}

	void OnPlayer_3()
	{
		OnPlayer( 3 );
	}

	void OnPlayer_4()
	{
		OnPlayer( 4 );
	}

	void OnPlayer_5()
	{
		OnPlayer( 5 );
	}
}
