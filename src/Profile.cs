/*
 * Holds one player's saved progress: name, world selection, the last played world and level, a
 * per-world score table, achievement progress and a completion flag. SetCurrentScore is the main
 * write path. It records a result in the table, unlocks bonus levels and the next level, and then
 * saves all profiles.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Profile
{
	public 	string				Name;
	public	WorldType			SelectedWorld;
	public	WorldType			LastPlayedWorld;
	public	int					LastPlayedLevel;
	public	ProfileRecord		Table;
	public	float[]				AchievementsProgress;
	public	bool				GameCompleted;	

	public Profile(){}

	public Profile( string name )
	{
		Name		= name;

		SelectedWorld	= WorldType._1;
		
		LastPlayedWorld	= WorldType._1;
		LastPlayedLevel	= -1;
		
		Table			= new ProfileRecord( true );
		
		AchievementsProgress	= new float[(int)AchievementName.Count];		
		GameCompleted			= false;
	}
	
	public void ResetGameProgress()
	{
		SelectedWorld	= WorldType._1;
		
		LastPlayedWorld	= WorldType._1;
		LastPlayedLevel	= -1;
		
		Table.Reset();		

		GameCompleted	= false;
		
		for ( int i = 0; i < AchievementsProgress.Length; ++i )
		{
			AchievementsProgress[i] = 0.0f;
		}
	}

	public void UnlockAll()
	{
		GameCompleted			= false;
		
		Table.UnlockAll();

		Table.WorldRecords[(int)WorldType._1].Records[0].Reset();
	}

	public void UnlockFirstLevel()
	{
		if ( SelectedWorld != WorldType.Bonus )
		{
			Table.UnlockFirstLevel( ( int )SelectedWorld );
		}
	}

	public bool HasBonus( BonusType bonus )
	{
		BonusPlace place	= LevelDescription.GetBonusPlace( bonus );

		return Table.HasBonus( place.World, place.Level );
	}

	public WorldRecord GetSelectedWorldRecord()
	{
		return Table[(int)SelectedWorld];
	}
	
	public bool IsGameCompleted()
	{
		return Table.IsGameCompleted();
	}
	
	public bool SetCurrentScore( int stars, int score, bool bonus )
	{
		// The score is recorded first so the bonus and unlock steps below see the new result.
		bool added	= Table.SetCurrentScore( LastPlayedWorld, LastPlayedLevel, stars, score, bonus );
		
		if ( bonus )
		{
			UnlockBonusLevels();
		}
		
		if ( LastPlayedLevel != 0 )
		{
			UnlockNext();
		}
		
		Profiles.Save();
		
		return added;
	}
	
	public bool UnlockNext()
	{
		if ( WorldDesc.IsLastLevel( LastPlayedWorld, LastPlayedLevel ) )
		{
			return false;
		}

		if ( LastPlayedWorld != WorldType.Bonus )
		{
			ScoreRecord rec	= Table[(int)LastPlayedWorld][LastPlayedLevel + 1];
			
			// Only a record still at -1 stars is moved to 0, so an already played level keeps its
			// stars and the method returns false.
			if ( rec.Stars == -1 )
			{
				rec.Stars	= 0;
				
				return true;
			}
		}

		return false;
	}

	void UnlockBonusLevels()
	{		
		// Snapshot of which bonuses are collected, one flag per BonusType, read from the level
		// record that each bonus is placed in.
		bool[] levels	= new bool[(int)BonusType.Count];
		for ( int i = 0; i < (int)BonusType.Count; ++i )
		{
			BonusPlace place	= LevelDescription.GetBonusPlace( (BonusType)i );
			levels[i]			= Table.Get( place.World )[place.Level].Bonus;
		}
		
		int bonusCount	= WorldDesc.LevelsPerWorld[(int)WorldType.Bonus];
		for ( int i = 0; i < bonusCount; ++i )
		{
			// Bonus level i needs bonuses i*3 through i*3+2; for example, level 1 opens only when
			// bonuses 3, 4 and 5 are all held.
			int index	= i * 3;
			
			bool unlocked	= true;
			for ( int j = index; j < index + 3; ++j )
			{
				unlocked	&= levels[j];
			}

			if ( unlocked )
			{
				var curRec	= Table[(int)WorldType.Bonus][ i ];
				
				if ( curRec.Stars == -1 )
				{
					curRec.Stars = 0;
				}
			}
		}
	}
}
