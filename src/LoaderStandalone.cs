/*
 * Runs startup for the standalone build. It loads the saved full-screen flag and records the
 * desktop size before any resolution change. It then creates the data folder, quits if another
 * instance is running, and otherwise applies the screen mode and loads the "Loader" scene.
 */
using UnityEngine;
using System;
using System.IO;

public class LoaderStandalone : MonoBehaviour
{
    void Awake()
    {
        Application.targetFrameRate = 60;

        Options.InitFullScreen();

        // This must be read before SetResolution runs, because IsWindowedAllowed compares it
        // against 1024x768.
        Options.DesktopWidth = Screen.currentResolution.width;
        Options.DesktopHeight = Screen.currentResolution.height;

        // Setting RootPath here means Version.Init keeps this path instead of its default.
        Version.RootPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify) + "/DalvetraEntertainment/LostHead/";
        if (!Directory.Exists(Version.RootPath)) {
            Directory.CreateDirectory(Version.RootPath);
        }
		
		Options.FullVersion = true;
		
		if (ApplicationRunningHelper.AlreadyRunning()) {

			Application.Quit();

			// Application.Quit does not stop this method, so the return is what prevents Load from
			// running.
			return;
		}

        Load();
    }

    private void Load()
    {
        Camera2D.ApplyScreenMode(false);

        Application.LoadLevel("Loader");
    }
}
