/*
 * Stores splash-screen settings in an XML file under the data folder's Custom directory. If that
 * file is missing, Load creates it from the defaults.
 */
using System;
using System.IO;

using UnityEngine;

[Serializable]
public class SplashOptions 
{
    public int Count;
    public float[] StateTime;

	private static string RootFolder = "/Custom";

    public SplashOptions()
    {
        Initialize();
    }

    private void Initialize()
    {
        Count = 2;

        // The defaults are 2 splashes and four state durations in seconds.
        StateTime = new float[] { 0.5f, 1.0f, 0.5f, 0.3f };
    }

    public string GetName(int number)
    {
        // Splash numbers are one-based on disk, so GetName(0) yields ".../Custom/Splash_1.png".
        return Application.dataPath + RootFolder + "/Splash_" + (number + 1) + ".png";
    }

    public static SplashOptions Load()
    {
        string fileName = Application.dataPath + RootFolder + "/SplashOptions.xml";

        if (File.Exists(fileName))
        {
            return XML.Load<SplashOptions>(fileName);
        }
        else
        {
            SplashOptions splashOptions = new SplashOptions();

            XML.Save(fileName, splashOptions);

            return splashOptions;
        }
    }
}
