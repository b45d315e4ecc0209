/*
 * A world selection screen built around a snapping scroll list with five page dots. Initialize
 * calls InitGUI once to find the list, dots, world buttons, lock overlays and the full-version
 * panel by scene path. Show jumps to the active profile's SelectedWorld, and Setup unlocks worlds
 * 2 to 4 from the profile's total stars. Prev and Next step SelectedWorld and animate the scroll;
 * OnItemSnapped re-enables them and updates the dots and the purchase panel once the list settles.
 * Choosing a page records SelectedWorld and, behind the shared menu transition, swaps this dialog
 * for the collection or the level select.
 */
using UnityEngine;

public class SelectWorldDlg : Dialog 
{
	const float ScrollTime = 0.6f;

	public SpriteText TotalCaption;
	public SpriteText CollectionCaption;

	public SpriteText World1;
	public SpriteText World2;
	public SpriteText World3;
	public SpriteText World4;

	public SpriteText FullVersionCaption;

	public UIButton PrevBtn;
	public UIButton NextBtn;

	UIScrollList	_ScrollList;
	PackedSprite[]	_PageDots;
	UIBistateInteractivePanel _FullVersionPanel;

	UIButton		_World2;
	GameObject		_World2Lock;
	UIButton		_World3;
	GameObject		_World3Lock;
	UIButton		_World4;
	GameObject		_World4Lock;

	public override void Initialize ()
	{
		base.Initialize ();

		_DialogName	= DialogName.SelectWorld;

		InitGUI();
	}

	void OnDisable()
	{
	}


	/// <summary>
	/// Once the full version is owned, this moves the profile to WorldType._2, jumps there without
	/// animation, refreshes the locks and hides the purchase panel.
	/// </summary>
	void OnGetFullVersion( ProductName name )
	{
		if ( Options.FullVersion )
		{
			Profile prof	= Profiles.Active;

			prof.SelectedWorld	= WorldType._2;
			_ScrollList.ScrollToItem( (int)prof.SelectedWorld, 0.0f );

			Setup();
			_FullVersionPanel.Hide();
		}
	}

	public override void Show()
	{
		base.Show ();

		// Pages change only through the ScrollToItem calls in this dialog.
		_ScrollList.controlIsEnabled	= false;

		Profile prof	= Profiles.Active;

		// A duration of 0 jumps straight to the saved world's page.
		_ScrollList.ScrollToItem( (int)prof.SelectedWorld, 0.0f );
		
		Setup();

		SetupNextPrev();
	}
	
	void Rate()
	{
		_MenuAPI.ShowDialog( DialogName.Rate );
	}	
	
	/// <summary>
	/// The game is marked as rated only when the clicked label equals the localized RateOK string.
	/// </summary>
	void AlertButtonClicked( string btn )
	{
		if ( btn == Strings.Get( StringName.RateOK ) )
		{
			Options.Rated	= true;
		}
	}

	/// <summary>
	/// Each world unlocks when the total stars reach its RequiredStarsPerWorld entry; e.g. with a
	/// requirement of 20, 19 stars leaves the button disabled and its lock shown.
	/// </summary>
	void Setup()
	{
		int stars	= Profiles.Active.Table.GetTotalStars();
		
		bool unlocked	= stars >= WorldDesc.RequiredStarsPerWorld[(int)WorldType._2];		
		_World2.controlIsEnabled	= unlocked;
		_World2Lock.SetActiveRecursively( !unlocked );

		unlocked	= stars >= WorldDesc.RequiredStarsPerWorld[(int)WorldType._3];		
		_World3.controlIsEnabled	= unlocked;
		_World3Lock.SetActiveRecursively( !unlocked );

		unlocked	= stars >= WorldDesc.RequiredStarsPerWorld[(int)WorldType._4];		
		_World4.controlIsEnabled	= unlocked;
		_World4Lock.SetActiveRecursively( !unlocked );

		// Refreshes the captions so the displayed star total is current.
		ApplyLanguage();
	}

	public override void ApplyLanguage ()
	{
		int stars	= Profiles.Active.Table.GetTotalStars();
		
		TotalCaption.Text		= Strings.Get( StringName.Total ) + stars.ToString();
		CollectionCaption.Text	= Strings.Get( StringName.Collection );
		
		World1.Text			= Strings.Get( StringName.World1 );
		World2.Text			= Strings.Get( StringName.World2 );
		World3.Text			= Strings.Get( StringName.World3 );
		World4.Text			= Strings.Get( StringName.World4 );
		FullVersionCaption.Text	= Strings.Get( StringName.FullVersion );
	}

	/// <summary>
	/// index is cast straight to WorldType, so each button's number must match the enum value of
	/// its world.
	/// </summary>
	void OnWorld( int index )
	{
		Profiles.Active.SelectedWorld	= (WorldType)index;
		
		Sound.Play( SoundName.Click );
		
		_MenuAPI.Transition.Show();		
		_MenuAPI.Transition.OnEnded	= OnTransition_OnWorld;		
	}

	/// <summary>
	/// The callback is cleared first so later uses of the shared transition do not re-enter this
	/// handler.
	/// </summary>
	void OnTransition_OnWorld()
	{		
		_MenuAPI.Transition.OnEnded	= null;

		_MenuAPI.HideDialog( _DialogName );		
		
		WorldType world	= Profiles.Active.SelectedWorld;
		// WorldType.Bonus leads to the collection dialog; every other world leads to level select.
		_MenuAPI.ShowDialog( (world == WorldType.Bonus) ? DialogName.Collection : DialogName.SelectLevel );

		_MenuAPI.Transition.Hide();
	}

	public void OnFullVersion()
	{
		Sound.Play( SoundName.Click );

		StoreKit.Buy( ProductName.FullVersion );
	}

	void OnCollection()
	{
		OnWorld( 0 );
	}

	void OnWorld_1()
	{
		OnWorld( 1 );
	}

	void OnWorld_2()
	{
		OnWorld( 2 );
	}

	void OnWorld_3()
	{
		OnWorld( 3 );
	}

	void OnWorld_4()
	{
		OnWorld( 4 );
	}

	void OnBack()
	{
		Sound.Play( SoundName.Click );

		_MenuAPI.Transition.Show();		
		_MenuAPI.Transition.OnEnded	= OnTransition_OnBack;
		
		// The purchase panel hides immediately, while the dialog switch waits for the transition.
		_FullVersionPanel.Hide();
	}

	void OnTransition_OnBack()
	{		
		_MenuAPI.Transition.OnEnded	= null;
		
		_MenuAPI.HideDialog( _DialogName );
		_MenuAPI.ShowDialog( DialogName.MainMenu );
		
		_MenuAPI.Transition.Hide();
	}

	/// <summary>
	/// Both buttons stay disabled until OnItemSnapped re-evaluates them, so each scroll finishes
	/// before the next step.
	/// </summary>
	void OnNext()
	{
		Sound.Play( SoundName.Click );
		
		PrevBtn.controlIsEnabled	= false;
		NextBtn.controlIsEnabled	= false;

		Profile prof	= Profiles.Active;
		// SelectedWorld stays in range because SetupNextPrev disables Next on the last page and
		// Prev on the first.
		prof.SelectedWorld++;

		_ScrollList.ScrollToItem( (int)prof.SelectedWorld, ScrollTime );		
	}

	void OnPrev()
	{
		Sound.Play( SoundName.Click );
		
		PrevBtn.controlIsEnabled	= false;
		NextBtn.controlIsEnabled	= false;

		Profile prof	= Profiles.Active;
		prof.SelectedWorld--;

		_ScrollList.ScrollToItem( (int)prof.SelectedWorld, ScrollTime );		
	}

	void SetupNextPrev()
	{
		// The page dot count serves as the page count, so Prev is off at index 0 and Next at index
		// 4.
		PrevBtn.controlIsEnabled	= !( _ScrollList.SnappedItem.Index == 0 );
		NextBtn.controlIsEnabled	= !( _ScrollList.SnappedItem.Index == _PageDots.Length - 1 );
	}

	void OnItemSnapped( IUIListObject item )
	{
		SetupNextPrev();

		for ( int i = 0; i < _PageDots.Length; ++i )
		{
			// Frame 0 marks the current page's dot; frame 1 marks the others.
			_PageDots[i].SetCurFrame( i == item.Index ? 0 : 1 );
		}
		
		// Without the full version, the purchase panel is hidden on page 1 and revealed on every
		// other page.
		if ( !Options.FullVersion )
		{
			if ( item.Index == 1 )
			{
				_FullVersionPanel.Hide();
			}
			else
			{
				_FullVersionPanel.Reveal();
			}
		}
	}

	/// <summary>
	/// These are fixed scene paths; world buttons 2 to 4 sit on Page_3 to Page_5.
	/// </summary>
	void InitGUI()
	{
		string path	= "MenuAPI/SelectWorldDlg/";

		_ScrollList	= (UIScrollList)GameObject.Find( path + "ScrollList" ).GetComponent( typeof( UIScrollList ) );
		_ScrollList.AddItemSnappedDelegate( OnItemSnapped );
		_PageDots	= new PackedSprite[ 5 ];
		
		for ( int i = 0; i < _PageDots.Length; ++i )
		{
			_PageDots[i]	= (PackedSprite)GameObject.Find( path + "Dot_" + ( i + 1 ) ).GetComponent( typeof( PackedSprite ) );
		}
		
		_World2			= (UIButton)GameObject.Find( path + "Page_3/WorldBtn" ).GetComponent( typeof( UIButton ) );
		_World2Lock		= GameObject.Find( path + "Page_3/WorldBtn/Locked" );
		_World3			= (UIButton)GameObject.Find( path + "Page_4/WorldBtn" ).GetComponent( typeof( UIButton ) );
		_World3Lock		= GameObject.Find( path + "Page_4/WorldBtn/Locked" );	
		_World4			= (UIButton)GameObject.Find( path + "Page_5/WorldBtn" ).GetComponent( typeof( UIButton ) );
		_World4Lock		= GameObject.Find( path + "Page_5/WorldBtn/Locked" );
		_FullVersionPanel	= (UIBistateInteractivePanel)GameObject.Find( path + "FullVersionPanel" ).GetComponent( typeof( UIBistateInteractivePanel ) );
	}
}
