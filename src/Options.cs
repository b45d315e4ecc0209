/*
 * Holds global settings. Some are plain static values; others are booleans stored in PlayerPrefs
 * as 1 or 0.
 */
using UnityEngine;
using System.Xml.Serialization;

public static class Options
{
	private static bool Initialized = false;


	public static int DesktopWidth = 1024;
	public static int DesktopHeight = 768;

    public static DialogName DefaultDialog = DialogName.MainMenu;

    /// <summary>
    /// RGB 24, 107, 142 on the 0 to 255 scale.
    /// </summary>
    public static Color ProfileColor = new Color(24.0f / 255, 107.0f / 255, 142.0f / 255);

    public static float BottomY = -200;

    public static float ShadowAngle = -30.0f;
    public static float ShadowDistance = 10.0f;
    public static float ShadowZ = 10.0f;

    public static Color ShadowColor = new Color(0, 0, 0, 0.18f);

    private static bool _FullScreen;

    public static bool FullVersion 
	{ 
		get
		{			
			return true;
		}
		
		set
		{
			PlayerPrefs.SetInt("FullVersion", value ? 1 : 0);
		}
	}
	
	public static bool UnlockBonusLevels
	{ 
		get
		{
			return PlayerPrefs.GetInt("UnlockBonusLevels", 0) == 1;
		}
		
		set
		{
			PlayerPrefs.SetInt("UnlockBonusLevels", value ? 1 : 0);	
		}
	}

    public static bool Rated
    {
        get
        {
            return PlayerPrefs.GetInt("Rated", 0) == 1;
        }

        set
        {
            PlayerPrefs.SetInt("Rated", value ? 1 : 0);
        }
    }

    public static bool RestoredInApps
    {
        get
        {
            return PlayerPrefs.GetInt("RestoredInApps", 0) == 1;
        }

        set
        {
            PlayerPrefs.SetInt("RestoredInApps", value ? 1 : 0);
        }
    }

    /// <summary>
    /// The value is cached in _FullScreen, and the setter also persists it. InitFullScreen must run
    /// first, or the getter returns false.
    /// </summary>
    public static bool FullScreen
    {
        get
        {
            return _FullScreen;
        }

        set
        {
            _FullScreen = value;

            PlayerPrefs.SetInt("FullScreen", value ? 1 : 0);
        }
    }

    public static void InitFullScreen()
    {
        // Defaults to 1, so a first run starts in full screen.
        _FullScreen = PlayerPrefs.GetInt("FullScreen", 1) == 1;
    }


    public static bool IsWindowedAllowed() {
        return DesktopWidth > 1024 && DesktopHeight > 768;
    }

	public static void Init()
	{
        if (Initialized)
        {
            return;
        }
        Initialized = true;
	}


}
