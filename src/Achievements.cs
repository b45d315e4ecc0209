// Progress is kept in the active profile's AchievementsProgress; a goal reached is shown by AchievementDlg
public static class Achievements
{
	public delegate void Action( AchievementName name );

	public static Action	OnAchieved;

	/// <summary>
	/// One goal per AchievementName, set by Init; a name given no goal keeps 0, and Add then never
	/// counts or reports it.
	/// </summary>
	private static float[]	_Goals;

	public static void Init()
	{
		_Goals	= new float[(int)AchievementName.Count];

		_Goals[(int)AchievementName.Persistence]	= 10;		// heads lost
		_Goals[(int)AchievementName.Fan]			= 3600;		// seconds played
		_Goals[(int)AchievementName.Jumper]			= 10;		// springboard bounces
	}

	public static void Save()
	{
		Profiles.Save();
	}

	public static void Trigger_Lost()
	{
		Add( AchievementName.Persistence, 1 );
	}

	public static void Trigger_Time( float seconds )
	{
		Add( AchievementName.Fan, seconds );
	}

	public static void Trigger_Bounce()
	{
		Add( AchievementName.Jumper, 1 );
	}

	/// <summary>
	/// Counts only while below the goal and reports OnAchieved once, on crossing: Persistence at 9
	/// plus 1 reaches 10 and fires, later losses are ignored. Needs Init and an active profile.
	/// </summary>
	private static void Add( AchievementName name, float value )
	{
		float[] progress	= Profiles.Active.AchievementsProgress;
		float goal			= _Goals[(int)name];

		if ( progress[(int)name] < goal )
		{
			progress[(int)name]	+= value;

			if ( progress[(int)name] >= goal && OnAchieved != null )
			{
				OnAchieved( name );
			}
		}
	}
}
