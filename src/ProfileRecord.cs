/*
 * Keeps a player's best results per level in serializable records: a ProfileRecord holds one
 * WorldRecord per WorldType, each an array of ScoreRecords sized from WorldDesc.LevelsPerWorld
 * when Reset builds them. Unlocking, scoring and totals all work on Stars, which rises from -1
 * (locked) to 0 (open) and then to the stars won.
 */
using System;

// One level's best: Stars -1 locked, 0 open, 1-3 won; Score 0 until won; Bonus when its item is taken
[Serializable]
public class ScoreRecord
{
	public int	Stars;
	public int	Score;
	public bool	Bonus;

	public ScoreRecord()
	{
		Reset();
	}

	public void Reset()
	{
		Stars	= -1;
		Score	= 0;
		Bonus	= false;
	}
}

[Serializable]
public class WorldRecord
{
	public ScoreRecord[]	Records;

	public WorldRecord() {}

	public WorldRecord( int levels )
	{
		Records	= new ScoreRecord[levels];

		for ( int i = 0; i < levels; ++i )
		{
			Records[i]	= new ScoreRecord();
		}
	}

	public ScoreRecord this[int level]
	{
		get { return Records[level]; }
	}
}

[Serializable]
public class ProfileRecord
{
	public WorldRecord[]	WorldRecords;

	public ProfileRecord() {}

	/// <summary>
	/// With reset false WorldRecords stays null until filled, as with the parameterless
	/// constructor.
	/// </summary>
	public ProfileRecord( bool reset )
	{
		if ( reset )
		{
			Reset();
		}
	}

	public WorldRecord this[int world]
	{
		get { return WorldRecords[world]; }
	}

	public WorldRecord Get( WorldType world )
	{
		return WorldRecords[(int)world];
	}

	public void Reset()
	{
		WorldRecords	= new WorldRecord[(int)WorldType.Count];

		for ( int i = 0; i < WorldRecords.Length; ++i )
		{
			WorldRecords[i]	= new WorldRecord( WorldDesc.LevelsPerWorld[i] );
		}
	}

	public void UnlockAll()
	{
		foreach ( WorldRecord world in WorldRecords )
		{
			foreach ( ScoreRecord record in world.Records )
			{
				// Opens locked levels and leaves won ones as they are.
				record.Stars	= Math.Max( record.Stars, 0 );
			}
		}
	}

	public void UnlockFirstLevel( int world )
	{
		ScoreRecord record	= WorldRecords[world][0];

		if ( record.Stars == -1 )
		{
			record.Stars	= 0;
		}
	}

	public bool HasBonus( WorldType world, int level )
	{
		return Get( world )[level].Bonus;
	}

	// Every level of the four worlds won
	public bool IsGameCompleted()
	{
		// Starts at WorldType._1, so any world before it in the enum is not checked; a locked or
		// unwon level, Stars 0 or less, fails.
		for ( int world = (int)WorldType._1; world < WorldRecords.Length; ++world )
		{
			foreach ( ScoreRecord record in WorldRecords[world].Records )
			{
				if ( record.Stars <= 0 )
				{
					return false;
				}
			}
		}

		return true;
	}

	// Keeps the best result; true when it improved
	public bool SetCurrentScore( WorldType world, int level, int stars, int score, bool bonus )
	{
		ScoreRecord record	= Get( world )[level];
		// Improved if either value rose, and each is kept at its best on its own: a record of 2
		// stars and 500 given 1 and 600 returns true and holds 2 and 600.
		bool improved		= stars > record.Stars || score > record.Score;

		record.Stars	= Math.Max( record.Stars, stars );
		record.Score	= Math.Max( record.Score, score );
		record.Bonus	|= bonus;

		return improved;
	}

	public int GetTotalStars()
	{
		int stars	= 0;

		foreach ( WorldRecord world in WorldRecords )
		{
			foreach ( ScoreRecord record in world.Records )
			{
				// Locked levels, at -1, count as none.
				stars	+= Math.Max( record.Stars, 0 );
			}
		}

		return stars;
	}
}
