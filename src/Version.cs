/*
 * Holds app identity constants and the data root path. Init falls back to the Custom folder under
 * the data path when no root was set, and marks the full version and rated flags.
 */
using UnityEngine;
using System;

public static class Version
{
    public const string AppName = "LostHead";

    public const string RateLink = "http://rate.example/game";

	public static string RootPath;

    public static void Init()
    {
        if (string.IsNullOrEmpty(RootPath))
        {
            RootPath = Application.dataPath + "/Custom/";
        }

		Options.FullVersion = true;
        Options.Rated = true;
		
		DetectDevice();
    }

    private static void DetectDevice() {

	}
}
