/*
 * Hosts the menu scene. On Awake it publishes itself through the static Instance, initializes
 * scene navigation, and builds a table of dialog components found under the MenuAPI object,
 * indexed by their DialogName values. Start then hides every dialog and shows the one named by
 * Options.DefaultDialog, so InitGUI must have run first. Other dialogs switch screens through
 * ShowDialog and HideDialog and reach specific dialogs through the typed properties. Achievements,
 * profiles and PlayerPrefs are written out when the app quits or is paused, and RealTime is ticked
 * every frame and told about pauses.
 */
using UnityEngine;

public class MenuAPI : MonoBehaviour 
{	
	public static MenuAPI Instance;

	public Transition Transition;
	public AchievementDlg AchievementDlg;

	/// <summary>
	/// One slot per DialogName value below Count, filled in InitGUI; a slot stays null if the found
	/// object has no component of the requested type.
	/// </summary>
	Dialog[] _Dialogs;
		
	void OnLevelWasLoaded( int level )
	{
		Music.Play( MusicName.Menu );
	}

	void OnApplicationQuit() 
	{
		Save();
	}

	void OnApplicationPause( bool pause )
	{
		// Saving happens only on the way into a pause, before RealTime is paused; resuming just
		// forwards the flag.
		if ( pause )
		{
			Save();
		}

		RealTime.Pause( pause );
	}
	
	void Save()
	{
		Achievements.Save();
		Profiles.Save();

		PlayerPrefs.Save();
	}
	
	void Awake()
	{
		Instance	= this;
		SceneNavigation.Init();

		InitGUI();
	}
	
	void Update()
	{
		RealTime.Update();
	}

	void Start()
	{
		AchievementDlg.Initialize();
		AchievementDlg.Init();
		
		Transition.Hide();
		SetupDialogs();
	}
		
	void SetupDialogs()
	{
		for ( int i = 0; i < _Dialogs.Length; ++i )
		{
			if ( _Dialogs[i] != null )
			{
				_Dialogs[i].Hide();
			}
		}
		
		// Runs after the hiding loop so the default dialog ends up as the only one visible.
		ShowDialog( Options.DefaultDialog );
	}
	
	public void ShowDialog( DialogName dlg )
	{
		_Dialogs[(int)dlg].Show();
	}
	
	public void HideDialog( DialogName dlg )
	{
		_Dialogs[(int)dlg].Hide();
	}
	
	void InitGUI()
	{
		// Sized by DialogName.Count, so every enum value before Count has a slot even if no line
		// below fills it.
		_Dialogs	= new Dialog[(int)DialogName.Count];
		
		_Dialogs[ (int)DialogName.MainMenu ]	= (MainMenuDlg)GameObject.Find( "MenuAPI/MainMenuDlg" ).GetComponent( typeof( MainMenuDlg ) );
		
		_Dialogs[ (int)DialogName.Options ]	= (OptionsDlg)GameObject.Find( "MenuAPI/OptionsDlg" ).GetComponent( typeof( OptionsDlg ) );
		
		_Dialogs[ (int)DialogName.SelectWorld ]	= (SelectWorldDlg)GameObject.Find( "MenuAPI/SelectWorldDlg" ).GetComponent( typeof( SelectWorldDlg ) );
		
		_Dialogs[ (int)DialogName.SelectLevel ]	= (SelectLevelDlg)GameObject.Find( "MenuAPI/SelectLevelDlg" ).GetComponent( typeof( SelectLevelDlg ) );
		
		_Dialogs[ (int)DialogName.Collection ]	= (CollectionDlg)GameObject.Find( "MenuAPI/CollectionDlg" ).GetComponent( typeof( CollectionDlg ) );
		
		_Dialogs[ (int)DialogName.Credits ]	= (CreditsDlg)GameObject.Find("MenuAPI/CreditsDlg").GetComponent( typeof( CreditsDlg ) );
		
		_Dialogs[ (int)DialogName.ResetGame ]	= (ResetGameDlg)GameObject.Find( "MenuAPI/ResetGameDlg" ).GetComponent( typeof( ResetGameDlg ) );
		
		_Dialogs[ (int)DialogName.MessageBox ]	= (MessageBoxDlg)GameObject.Find( "MenuAPI/MessageBoxDlg" ).GetComponent( typeof( MessageBoxDlg ) );
		
		_Dialogs[ (int)DialogName.Purchase ]	= (PurchaseDlg)GameObject.Find( "MenuAPI/PurchaseDlg" ).GetComponent( typeof( PurchaseDlg ) );
		
		_Dialogs[ (int)DialogName.MoreGames ]	= (MoreGamesDlg)GameObject.Find( "MenuAPI/MoreGamesDlg" ).GetComponent( typeof( MoreGamesDlg ) );
		
		_Dialogs[ (int)DialogName.GameCompleted ]	= (GameCompletedDlg)GameObject.Find( "MenuAPI/GameCompletedDlg" ).GetComponent( typeof( GameCompletedDlg ) );
		
		_Dialogs[ (int)DialogName.QuitGame ]	= (QuitGameDlg)GameObject.Find( "MenuAPI/QuitGameDlg" ).GetComponent( typeof( QuitGameDlg ) );
		
		_Dialogs[ (int)DialogName.CreateProfile ]	= (CreateProfileDlg)GameObject.Find( "MenuAPI/CreateProfileDlg" ).GetComponent( typeof( CreateProfileDlg ) );
		
		_Dialogs[ (int)DialogName.ManageProfiles ]	= (ManageProfilesDlg)GameObject.Find( "MenuAPI/ManageProfilesDlg" ).GetComponent( typeof( ManageProfilesDlg ) );
	
		_Dialogs[ (int)DialogName.DeleteProfile ]	= (DeleteProfileDlg)GameObject.Find( "MenuAPI/DeleteProfileDlg" ).GetComponent( typeof( DeleteProfileDlg ) );
		
		_Dialogs[ (int)DialogName.Settings ]	= (SettingsDlg)GameObject.Find( "MenuAPI/SettingsDlg" ).GetComponent( typeof( SettingsDlg ) );
		
		_Dialogs[ (int)DialogName.Rate ]	= (RateDlg)GameObject.Find( "MenuAPI/RateDlg" ).GetComponent( typeof( RateDlg ) );
		
		// Initializes each found dialog once, before Start's hide and show pass; missing ones are
		// only logged.
		for ( int i = 0; i < _Dialogs.Length; ++i )
		{						
			if ( _Dialogs[i] != null )
			{
				_Dialogs[i].Initialize();
			}
			else 
			{
				Debug.Log( "" + (DialogName)i + " is null" );
			}
		}
	}
	
	public ResetGameDlg ResetGameDlg
	{
		// The as cast yields null if the slot is empty or holds a different dialog type.
		get { return _Dialogs[(int)DialogName.ResetGame] as ResetGameDlg; }
	}
	
	public MessageBoxDlg MessageBoxDlg
	{
		get { return _Dialogs[(int)DialogName.MessageBox] as MessageBoxDlg; }
	}
	
	public SelectWorldDlg SelectWorldDlg
	{
		get { return _Dialogs[(int)DialogName.SelectWorld] as SelectWorldDlg; }
	}
}
