/*
 * Sizes the camera's pixel rectangle to a centred 4:3 area in full screen, or to the whole window
 * otherwise. It also keeps Options.FullScreen in sync with the real screen state. ApplyScreenMode
 * sets the resolution. When called with dynamic true, it sets Progress and recomputes the
 * rectangle one frame later through a coroutine, so Screen.width and Screen.height already hold
 * the new resolution. Progress stops Update from reapplying the mode while that recompute is
 * pending.
 */
using UnityEngine;
using System.Collections;

public class Camera2D : MonoBehaviour 
{
	public Camera GameCamera;
		
	public static Vector3 Center = new Vector3(480, 320, -50);
	
	private static bool Progress;
	
	public static Vector3 Translate;

	private void Awake()
	{	
		GameCamera.clearFlags = CameraClearFlags.Nothing;
	}
	
    /// <summary>
    /// A desktop of 1024x768 or smaller forces full screen, because windowed mode is fixed at
    /// 1024x768.
    /// </summary>
    public static void ApplyScreenMode(bool dynamic) {
        if (!Options.IsWindowedAllowed()) {
            Options.FullScreen = true;
        }

        if (Options.FullScreen) {
            Screen.SetResolution(Options.DesktopWidth, Options.DesktopHeight, true);
        } else {
            Screen.SetResolution(1024, 768, false);
        }

		if (dynamic)
		{
			Progress = true;
			Camera2D camera2D = (Camera2D)(Camera.mainCamera.GetComponent(typeof(Camera2D)));
			camera2D.StartCoroutine(camera2D.SetupStandaloneCoroutine());
		}
    }

	void Start()
	{		
		Setup();	
	}
	
	private void Setup()
	{		
        SetupStandalone();
	}

	/// <summary>
	/// Catches full-screen toggles made outside ApplyScreenMode, saves the new state and reapplies
	/// the mode.
	/// </summary>
	private void Update()
	{
		if (!Progress)
		{
			if (Options.FullScreen != Screen.fullScreen)
			{
				Options.FullScreen = Screen.fullScreen;

				ApplyScreenMode(true);
			}
		}
	}
	
	IEnumerator SetupStandaloneCoroutine()
	{
		yield return null;
		
		SetupStandalone();
	}
		
	private void SetupStandalone()
	{
		Translate = Vector3.zero;
		
		if (Options.FullScreen)
		{
			// Keeps a 4:3 area and letterboxes the rest, using integer division. At 1920x1080 the
			// ratio is about 1.78, so width = 1440 and Translate.x = 240. At 1280x1024 the ratio
			// is 1.25, so height = 960 and Translate.y = 32.
			int width = Screen.width;
			int height = Screen.height;
			
			float rf = (float)width / height;
			
			if (rf >= 4.0f/3)
			{
				width = 4 * Screen.height / 3;
				
				Translate.x = (Screen.width - width) / 2;
			}
			else
			{
				height = 3 * Screen.width / 4;
				
				Translate.y = (Screen.height - height) / 2;			
			}

			Rect newPixelRect = new Rect(Translate.x, Translate.y, width, height);	
			
			GameCamera.pixelRect = newPixelRect;
		}
		else 
		{
			Rect newPixelRect = new Rect(0, 0, Screen.width, Screen.height);	
			
			GameCamera.pixelRect = newPixelRect;
		}
		
		Progress = false;
	}
}
