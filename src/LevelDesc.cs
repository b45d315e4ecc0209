/*
 * Holds the per-level timing table, turns a completion time into a score and a star count, and
 * maps each bonus to the world and level that hold it. LevelInfo keeps descending time thresholds
 * with a matching score per threshold; GetScore interpolates between neighbouring scores, while
 * GetStars only reports which interval the time fell in. LevelDescription.Init must run before
 * GetBonusPlace: it builds BonusPlaces once by scanning every entry in Infos. Get reads Infos
 * directly and needs no setup.
 */
using UnityEngine;

/// <summary>
/// World Bonus with Level -1 is the "not found" state that Init reports for any bonus no level
/// claims.
/// </summary>
public class BonusPlace
{
    public WorldType World;
    public int Level;

	public BonusPlace()
    {
        World = WorldType.Bonus;
        Level = -1;
	}
}

public class LevelInfo
{
	/// <summary>
	/// Thresholds run from largest to smallest and each array in Infos ends at 0; Scores needs at
	/// least as many entries as Timers.
	/// </summary>
	public float[] Timers;
	public int[] Scores;
	public BonusType Bonus;

    public LevelInfo(float[] timers, int[] scores, BonusType bonusType)
	{
		Timers = timers;
		Scores = scores;
		Bonus = bonusType;
	}

    /// <summary>
    /// BonusType.Count is used as the marker for a level without a bonus, which Init skips.
    /// </summary>
    public LevelInfo(float[] timers, int[] scores)
    {
        Timers = timers;
        Scores = scores;
        Bonus = BonusType.Count;
    }

    /// <summary>
    /// Times at or above the first threshold get Scores[0]; otherwise the interval holding the time
    /// is found and its two scores are blended.
    /// </summary>
    public int GetScore(float time)
    {
        if (time >= Timers[0]) {
            return Scores[0];
        }

        for (int i = 0; i < Timers.Length - 1; i++) {
            float a = Timers[i];
            float b = Timers[i + 1];

            if (time < a && time >= b) {
                // delta grows from 0 at the upper threshold to 1 at the lower one. With timers
                // {24, 22, 21, 0} and time 23, delta is 1 - 1/2 = 0.5, giving 1500; time 10 gives
                // delta 1 - 10/21, about 0.524, and a score of 6667; time 0 gives 10000.
                float delta = Mathf.Clamp01(1 - (time - b)/(a - b));
                return Mathf.RoundToInt(Mathf.Lerp(Scores[i], Scores[i + 1], delta));
            }
        }

        // Reached only when the time is below the last threshold, such as a negative time, or is
        // NaN; it logs and scores 0.
        Debug.Log("Error::GetScore " + time);
        return 0;
    }

    /// <summary>
    /// The result is the number of thresholds the time is below, so four thresholds give 0 to 3;
    /// with {24, 22, 21, 0}, time 23 gives 1, 21.5 gives 2 and 10 gives 3.
    /// </summary>
    public int GetStars(float time)
    {
        if (time >= Timers[0]) {
            return 0;
        }

        for (int i = 0; i < Timers.Length - 1; i++) {
            float a = Timers[i];
            float b = Timers[i + 1];

            if (time < a && time >= b) {                
                return i + 1;
            }
        }

        Debug.Log("Error::GetStars " + time);
        return 0;
    }
}


public static class LevelDescription
{
    static bool Initialized = false;

    /// <summary>
    /// Guarded by Initialized, so repeated calls do nothing and the table is built once.
    /// </summary>
    public static void Init()
    {
        if (Initialized) {
            return;
        }
        Initialized = true;

        BonusPlaces = new BonusPlace[(int)BonusType.Count];
        for (int i = 0; i < BonusPlaces.Length; i++) {
            BonusPlaces[i] = new BonusPlace();
        }

        for (int worldIndex = 0; worldIndex < Infos.Length; worldIndex++) {
            for (int levelIndex = 0; levelIndex < Infos[worldIndex].Length; levelIndex++) {
                LevelInfo levelInfo = Infos[worldIndex][levelIndex];
                if (levelInfo.Bonus != BonusType.Count) {
                    // The outer index of Infos is cast to WorldType, so world order in Infos must
                    // match that enum. If two levels name the same bonus, the one scanned later
                    // wins.
                    BonusPlaces[(int)levelInfo.Bonus].World = (WorldType)worldIndex;
                    BonusPlaces[(int)levelInfo.Bonus].Level = levelIndex;
                }
            }
        }

        for (int bonusIndex = 0; bonusIndex < BonusPlaces.Length; bonusIndex++) {
            // Only logs; the unclaimed bonus keeps Level -1, so callers of GetBonusPlace must
            // check for it.
            if (BonusPlaces[bonusIndex].Level == -1) {
                Debug.Log("Bonus not found " + ((BonusType)bonusIndex).ToString());
            }
        }
    }

    /// <summary>
    /// No range check: an unknown world or level index throws IndexOutOfRangeException.
    /// </summary>
    public static LevelInfo Get(WorldType worldType, int level)
    {
        return Infos[(int)worldType][level];
    }

    /// <summary>
    /// BonusPlaces is null until Init runs, so calling this earlier throws NullReferenceException.
    /// </summary>
    public static BonusPlace GetBonusPlace(BonusType bonus)
    {
        return BonusPlaces[(int)bonus];
    }

    static BonusPlace[] BonusPlaces;

    /// <summary>
    /// Outer array is worlds, inner array is levels in play order. Every entry shares the scores
    /// {1000, 2000, 3000, 10000} and four timers ending at 0, so only the thresholds and the
    /// optional bonus differ.
    /// </summary>
    static LevelInfo[][] Infos = new LevelInfo[][] { 
        new LevelInfo[] {
            new LevelInfo(new float[] { 24, 22, 21, 0 }, new int[] { 1000, 2000, 3000, 10000 }),
            new LevelInfo(new float[] { 20, 18, 17, 0 }, new int[] { 1000, 2000, 3000, 10000 }, BonusType._24),
            new LevelInfo(new float[] { 20, 19, 18, 0 }, new int[] { 1000, 2000, 3000, 10000 }),
            new LevelInfo(new float[] { 20, 18, 17, 0 }, new int[] { 1000, 2000, 3000, 10000 }),
            new LevelInfo(new float[] { 16, 14, 12, 0 }, new int[] { 1000, 2000, 3000, 10000 }, BonusType._18),
            new LevelInfo(new float[] { 100, 80, 60, 0 }, new int[] { 1000, 2000, 3000, 10000 }, BonusType._26),
            new LevelInfo(new float[] { 60, 42, 39, 0 }, new int[] { 1000, 2000, 3000, 10000 }, BonusType._27),
            new LevelInfo(new float[] { 24, 22, 20, 0 }, new int[] { 1000, 2000, 3000, 10000 }),
            new LevelInfo(new float[] { 15, 10, 9, 0 }, new int[] { 1000, 2000, 3000, 10000 }),
            new LevelInfo(new float[] { 22, 20, 18, 0 }, new int[] { 1000, 2000, 3000, 10000 }, BonusType._36),
            new LevelInfo(new float[] { 12, 10, 9, 0 }, new int[] { 1000, 2000, 3000, 10000 }),
            new LevelInfo(new float[] { 22, 20, 19, 0 }, new int[] { 1000, 2000, 3000, 10000 })
        },
        new LevelInfo[] {
            new LevelInfo(new float[] { 6, 5, 4, 0 }, new int[] { 1000, 2000, 3000, 10000 }),
            new LevelInfo(new float[] { 8, 7, 6, 0 }, new int[] { 1000, 2000, 3000, 10000 }),
            new LevelInfo(new float[] { 8, 7, 6, 0 }, new int[] { 1000, 2000, 3000, 10000 }),
            new LevelInfo(new float[] { 6, 5, 4, 0 }, new int[] { 1000, 2000, 3000, 10000 }, BonusType._1),
            new LevelInfo(new float[] { 12, 11, 10, 0 }, new int[] { 1000, 2000, 3000, 10000 }),
            new LevelInfo(new float[] { 5, 4.5f, 4, 0 }, new int[] { 1000, 2000, 3000, 10000 }, BonusType._2),
            new LevelInfo(new float[] { 10, 7, 6, 0 }, new int[] { 1000, 2000, 3000, 10000 }, BonusType._3),
            new LevelInfo(new float[] { 10, 6, 4, 0 }, new int[] { 1000, 2000, 3000, 10000 }, BonusType._13),
            new LevelInfo(new float[] { 10, 7, 6, 0 }, new int[] { 1000, 2000, 3000, 10000 }, BonusType._5),
            new LevelInfo(new float[] { 15, 13, 10, 0 }, new int[] { 1000, 2000, 3000, 10000 }, BonusType._6),
            new LevelInfo(new float[] { 12, 11, 10, 0 }, new int[] { 1000, 2000, 3000, 10000 }, BonusType._7),
            new LevelInfo(new float[] { 15, 12, 9, 0 }, new int[] { 1000, 2000, 3000, 10000 }, BonusType._8),
            new LevelInfo(new float[] { 18, 15, 14, 0 }, new int[] { 1000, 2000, 3000, 10000 }, BonusType._14),
            new LevelInfo(new float[] { 10, 8, 7, 0 }, new int[] { 1000, 2000, 3000, 10000 }, BonusType._10),
            new LevelInfo(new float[] { 14, 9, 8, 0 }, new int[] { 1000, 2000, 3000, 10000 }, BonusType._11)
        },
        new LevelInfo[] {
            new LevelInfo(new float[] { 6, 5, 4, 0 }, new int[] { 1000, 2000, 3000, 10000 }),
            new LevelInfo(new float[] { 18, 14, 10, 0 }, new int[] { 1000, 2000, 3000, 10000 }),
            new LevelInfo(new float[] { 17, 13, 12, 0 }, new int[] { 1000, 2000, 3000, 10000 }),
            new LevelInfo(new float[] { 18, 16, 14, 0 }, new int[] { 1000, 2000, 3000, 10000 }, BonusType._4),
            new LevelInfo(new float[] { 14, 12, 11, 0 }, new int[] { 1000, 2000, 3000, 10000 }, BonusType._9),
            new LevelInfo(new float[] { 20, 14, 13, 0 }, new int[] { 1000, 2000, 3000, 10000 }, BonusType._20),
            new LevelInfo(new float[] { 18, 15, 11, 0 }, new int[] { 1000, 2000, 3000, 10000 }, BonusType._15),    
            new LevelInfo(new float[] { 17, 15, 14, 0 }, new int[] { 1000, 2000, 3000, 10000 }, BonusType._12),
            new LevelInfo(new float[] { 15, 12, 8, 0 }, new int[] { 1000, 2000, 3000, 10000 }, BonusType._25),
            new LevelInfo(new float[] { 14, 10, 9, 0 }, new int[] { 1000, 2000, 3000, 10000 }),
            new LevelInfo(new float[] { 16, 12, 11, 0 }, new int[] { 1000, 2000, 3000, 10000 }),
            new LevelInfo(new float[] { 12, 10, 9, 0 }, new int[] { 1000, 2000, 3000, 10000 }, BonusType._17),
            new LevelInfo(new float[] { 10, 8, 7, 0 }, new int[] { 1000, 2000, 3000, 10000 }),
            new LevelInfo(new float[] { 20, 15, 14, 0 }, new int[] { 1000, 2000, 3000, 10000 }, BonusType._19),
            new LevelInfo(new float[] { 20, 15, 14, 0 }, new int[] { 1000, 2000, 3000, 10000 }, BonusType._16)
        },
        new LevelInfo[] {
            new LevelInfo(new float[] { 20, 10, 8, 0 }, new int[] { 1000, 2000, 3000, 10000 }),
            new LevelInfo(new float[] { 14, 6, 5, 0 }, new int[] { 1000, 2000, 3000, 10000 }),
            new LevelInfo(new float[] { 12, 10, 9, 0 }, new int[] { 1000, 2000, 3000, 10000 }),
            new LevelInfo(new float[] { 20, 14, 12, 0 }, new int[] { 1000, 2000, 3000, 10000 }, BonusType._22),
            new LevelInfo(new float[] { 20, 13, 12, 0 }, new int[] { 1000, 2000, 3000, 10000 }, BonusType._23),
            new LevelInfo(new float[] { 15, 10, 9, 0 }, new int[] { 1000, 2000, 3000, 10000 }),
            new LevelInfo(new float[] { 6, 5, 4, 0 }, new int[] { 1000, 2000, 3000, 10000 }),
            new LevelInfo(new float[] { 15, 9, 8, 0 }, new int[] { 1000, 2000, 3000, 10000 }, BonusType._21),
            new LevelInfo(new float[] { 10, 7, 6, 0 }, new int[] { 1000, 2000, 3000, 10000 }),
            new LevelInfo(new float[] { 25, 20, 18, 0 }, new int[] { 1000, 2000, 3000, 10000 }),
            new LevelInfo(new float[] { 18, 14, 12, 0 }, new int[] { 1000, 2000, 3000, 10000 }),
            new LevelInfo(new float[] { 20, 13, 12, 0 }, new int[] { 1000, 2000, 3000, 10000 }),
            new LevelInfo(new float[] { 16, 13, 11, 0 }, new int[] { 1000, 2000, 3000, 10000 }),
            new LevelInfo(new float[] { 15, 10, 7, 0 }, new int[] { 1000, 2000, 3000, 10000 }),
            new LevelInfo(new float[] { 20, 15, 13, 0 }, new int[] { 1000, 2000, 3000, 10000 })
        },
        new LevelInfo[] {
            new LevelInfo(new float[] { 60, 50, 47, 0 }, new int[] { 1000, 2000, 3000, 10000 }),
            new LevelInfo(new float[] { 60, 50, 45, 0 }, new int[] { 1000, 2000, 3000, 10000 }, BonusType._28),
            new LevelInfo(new float[] { 17, 15, 13, 0 }, new int[] { 1000, 2000, 3000, 10000 }, BonusType._29),
            new LevelInfo(new float[] { 40, 23, 22, 0 }, new int[] { 1000, 2000, 3000, 10000 }),
            new LevelInfo(new float[] { 15, 14, 13, 0 }, new int[] { 1000, 2000, 3000, 10000 }, BonusType._30),
            new LevelInfo(new float[] { 15, 10, 9, 0 }, new int[] { 1000, 2000, 3000, 10000 }),
            new LevelInfo(new float[] { 30, 23, 18, 0 }, new int[] { 1000, 2000, 3000, 10000 }, BonusType._31),
            new LevelInfo(new float[] { 15, 14, 13, 0 }, new int[] { 1000, 2000, 3000, 10000 }),
            new LevelInfo(new float[] { 26, 20, 16, 0 }, new int[] { 1000, 2000, 3000, 10000 }, BonusType._32),    
            new LevelInfo(new float[] { 25, 20, 19, 0 }, new int[] { 1000, 2000, 3000, 10000 }),
            new LevelInfo(new float[] { 30, 25, 24, 0 }, new int[] { 1000, 2000, 3000, 10000 }, BonusType._33),
            new LevelInfo(new float[] { 22, 20, 18, 0 }, new int[] { 1000, 2000, 3000, 10000 }, BonusType._34),
            new LevelInfo(new float[] { 8, 7, 6, 0 }, new int[] { 1000, 2000, 3000, 10000 }),
            new LevelInfo(new float[] { 18, 15, 14, 0 }, new int[] { 1000, 2000, 3000, 10000 }),
            new LevelInfo(new float[] { 22, 20, 19, 0 }, new int[] { 1000, 2000, 3000, 10000 }, BonusType._35)
        }
    };
    
}
