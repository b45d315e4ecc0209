/*
 * Maps between build scene indices and pairs of world and level. Init runs once: it starts the
 * other subsystems, then builds StartLevels, the first build index of each world. SetLastPlayed
 * turns the loaded scene back into a world and level on the active profile. GetNextBuildLevel uses
 * that information to choose the next scene.
 */
using UnityEngine;

public static class SceneNavigation
{
	public const int FirstLevel = 3;


	private static bool _Initialized;
    public static int MenuScene = 2;

	public static int[] StartLevels;

    public static void Init()
    {
        if (_Initialized)
        {
            return;
        }
        _Initialized = true;

        if (Application.isEditor)
        {
            // Loader.Start also calls Version.Init. Here the call runs only in the editor.
            Version.Init();
        }

        Strings.Init();

		Options.Init();

		Achievements.Init();

		LevelDescription.Init();

        Profiles.Init();

		StartLevels = new int[(int)WorldType.Count];
		StartLevels[0] = FirstLevel;
		// These are running totals. If LevelsPerWorld[0] is 10, StartLevels[1] is 3 + 10 = 13.
		for (int i = 1; i < (int)WorldType.Count; i++)
		{
			StartLevels[i] = StartLevels[i - 1] + WorldDesc.LevelsPerWorld[i - 1];
		}
    }

    public static int GetBuildLevelIndex(WorldType worldType, int level)
    {
        return StartLevels[(int)worldType] + level;
    } 

    public static void SetLastPlayed()
    {
        int buildLevel = Application.loadedLevel;

        // Bonus is the world whose block starts at StartLevels[0], as the bonus lookups below
        // show.
        WorldType worldType = WorldType.Bonus;
        int level = 0;
        bool found = false;

        // Finds the first world that starts after the loaded scene; the scene belongs to the world
        // before it. With StartLevels {3, 13, 25}, build index 15 gives world 1, level 2.
        for (int i = 1; i < (int)WorldType.Count; i++)
        {
            if (buildLevel < StartLevels[i])
            {
                level = buildLevel - StartLevels[i - 1];
                worldType = (WorldType)(i - 1);

                found = true;

                break;
            }
        }

        if (!found)
        {
            worldType = WorldType._4;
            level = buildLevel - StartLevels[(int)worldType];
        }

        Profile profile = Profiles.Active;
        
        profile.SelectedWorld    = worldType;
        profile.LastPlayedWorld  = worldType;
        profile.LastPlayedLevel  = level;
    }

    public static int GetNextBuildLevel()
    {
        Profile profile = Profiles.Active;

        if (profile.LastPlayedWorld == WorldType.Bonus)
        {
            WorldRecord record = profile.Table.Get(WorldType.Bonus);
            
            // Returns the first bonus level without stars after the last one played. If there is
            // none, the search wraps to the levels before it. If every level has stars, the result
            // is -1.
            for (int level = profile.LastPlayedLevel + 1, count = WorldDesc.LevelsPerWorld[0]; level < count; level++)
            {
                ScoreRecord levelRecord = record[level];

                if (levelRecord.Stars == 0)
                {
                    return level + StartLevels[0];
                }
            }

            for (int level = 0; level < profile.LastPlayedLevel; level++)
            {
                ScoreRecord levelRecord = record[level];

                if (levelRecord.Stars == 0)
                {
                    return level + StartLevels[0];
                }
            }
            
            return -1;
        }
        else
        {
			if (WorldDesc.IsLastLevel(profile.LastPlayedWorld, profile.LastPlayedLevel))
			{			
				return -1;
			}
			else
			{				
				if (profile.UnlockNext())
				{
					Profiles.Save();
				}				
			
				// Within a world, levels sit at consecutive build indices.
				return Application.loadedLevel + 1;
			}
        }
    }    
}
