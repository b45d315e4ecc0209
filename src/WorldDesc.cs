/*
 * Holds per-world tables indexed by the WorldType value, giving required stars and level counts,
 * plus a check whether a level index is a world's last.
 */
using UnityEngine;

public static class WorldDesc
{
    public const int StarsPerLevel = 3;

    public static int[] RequiredStarsPerWorld = new int[] {
        0,
        0,
        30,
        60,
        90
    };

    public static int[] LevelsPerWorld = new int[] {
        12,
        15,
        15,
        15,
        15
    };

    public static bool IsLastLevel(WorldType worldType, int level)
    {
        int levelsCount = WorldDesc.LevelsPerWorld[(int)worldType];
        // Levels are zero-based: world 0 has 12 levels, so level 11 is the last.
        if (levelsCount == level + 1) {
            return true;
        }
        return false;
    }
}
