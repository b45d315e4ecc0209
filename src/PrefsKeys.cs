/*
 * Holds string key constants whose text matches each constant's own name.
 */
using UnityEngine;

public static class PrefsKeys
{
    public const string FullVersion = "FullVersion";
    public const string Rated = "Rated";
    public const string UnlockBonusLevels = "UnlockBonusLevels";
    public const string RestoredInApps = "RestoredInApps";
    public const string FullScreen = "FullScreen";
}
