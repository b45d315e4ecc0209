/*
 * Plays a sequence of splash images read from PNG files, then loads the menu scene. Awake reads
 * the splash options and Start loads the first image and picks a language. Update is a timed state
 * machine: each image fades in from black, holds, fades back to black, and pauses on black. The
 * length of each stage comes from SplashOptions.StateTime, indexed by the current state. A left or
 * right mouse press jumps the current image straight to its fade-out.
 */
using UnityEngine;

public class Loader : MonoBehaviour {
    /// <summary>
    /// The order of the values matters, because GetAlpha uses (int)_State as the index into
    /// StateTime.
    /// </summary>
    private enum State
    {
        FadeIn,
        Show,
        FadeOut,
        Black,

        None
    }

    public GUITexture Splash;

    private State _State;

    /// <summary>
    /// Seconds since the current state began. Every state change resets it to zero, except when a
    /// click arrives during an existing fade-out.
    /// </summary>
    private float _Timer;

    private SplashOptions _SplashOptions;
    private int _SplashCount;

    /// <summary>
    /// Set by a click so that further clicks do nothing until SetNextSplash clears it for the next
    /// image.
    /// </summary>
    private bool _RequestLoad;

    void Awake()
    {
        _SplashOptions = SplashOptions.Load();
		
		_State = State.FadeIn;
    }

    void Start()
    {
        Version.Init();

        SetupSplash();

        SetupLanguage();
    }

    void Update()
    {
        _Timer += Time.deltaTime;

        if (!_RequestLoad)
        {
            if (Input.GetMouseButton(0) || Input.GetMouseButton(1))
            {
                _RequestLoad = true;

                // If the image is already fading out, the timer is left alone so the fade
                // continues from where it is.
                if (_State != State.FadeOut)
                {
                    _State = State.FadeOut;

                    _Timer = 0;
                }
            }
        }

        // Progress through the current state, from 0 to 1. For example, with a 2 s stage and 1 s
        // elapsed, alpha is 0.5 and delta is 0.25.
        float alpha = GetAlpha();

        // The brightness peaks at a grey of 0.5 rather than 1.
        float delta = 0.5f * alpha;

        switch (_State)
        {
            case State.FadeIn:
                Splash.color = new Color(delta, delta, delta, 1);

                // An exact comparison works here because Mathf.Clamp01 returns exactly 1 once the
                // timer reaches the stage length.
                if (alpha == 1)
                {
                    _State = State.Show;

                    _Timer = 0;
                }
                break;

            case State.Show:
                if (alpha == 1)
                {
                    _State = State.FadeOut;

                    _Timer = 0;
                }
                break;

            case State.FadeOut:
                // This mirrors the fade-in, from grey 0.5 down to 0.
                Splash.color = new Color(0.5f - delta, 0.5f - delta, 0.5f - delta, 1);

                if (alpha == 1)
                {
                    Splash.color = Color.black;

                    _State = State.Black;

                    _Timer = 0;
                }
                break;

            case State.Black:
                if (alpha == 1)
                {
                    if (SetNextSplash())
                    {
                        _State = State.FadeIn;

                        _Timer = 0;
                    }
                    else
                    {
                        // After this point no switch case matches, so Update changes nothing while
                        // the menu scene loads.
                        _State = State.None;
                    }
                }
                break;
        }
    }
   
    /// <summary>
    /// Moves to the next image and returns true, or loads the menu and returns false once every
    /// splash has been shown.
    /// </summary>
    private bool SetNextSplash()
    {
        _SplashCount++;

        _RequestLoad = false;

        if (_SplashCount >= _SplashOptions.Count)
        {
            Application.LoadLevel(SceneNavigation.MenuScene);

            return false;
        }

        Splash.texture = LoadPNG(_SplashOptions.GetName(_SplashCount));
        Splash.color = Color.black;

        return true;
    }

    private float GetAlpha()
    {
        return Mathf.Clamp01(_Timer / _SplashOptions.StateTime[(int)_State]);
    }

    /// <summary>
    /// Reads the whole file at the given path. LoadImage replaces the texture's initial 1024x768
    /// size with the size of the decoded image.
    /// </summary>
    private Texture2D LoadPNG(string name)
    {
		System.IO.FileStream fileStream = new System.IO.FileStream( name, System.IO.FileMode.Open,
			                                                        System.IO.FileAccess.Read );

        byte[] data = new byte[fileStream.Length];

        fileStream.Read(data, 0, (int)fileStream.Length);
        fileStream.Close();

        Texture2D texture = new Texture2D(1024, 768);

        texture.LoadImage(data);

        return texture;
    }

    private void SetupSplash()
    {
        Splash.texture = LoadPNG(_SplashOptions.GetName(_SplashCount));
        Splash.color = Color.black;

        // Fits a 4:3 area to the screen height and centres it horizontally. On a 1920x1080 screen,
        // width is 1440 and offset is 240, so the inset spans -720 to 720 around the texture's
        // position.
        int width = 4 * Screen.height / 3;
        int offset = (Screen.width - width) / 2;

        Rect splashRect = new Rect(-Screen.width / 2 + offset, -Screen.height / 2, width, Screen.height);
        Splash.pixelInset = splashRect;
    }

    private void SetupLanguage()
    {
        // HasLanguage stores the current language when no key exists yet, so the system language
        // below is applied only on a first run.
        if (Strings.HasLanguage())
        {
            return;
        }

        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            Strings.Language = LanguageType.Russian;
        }
        else if (Application.systemLanguage == SystemLanguage.German)
        {
            Strings.Language = LanguageType.German;
        }
        else if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            Strings.Language = LanguageType.Spanish;
        }
        else if (Application.systemLanguage == SystemLanguage.French)
        {
            Strings.Language = LanguageType.French;
        }
        else if (Application.systemLanguage == SystemLanguage.Italian)
        {
            Strings.Language = LanguageType.Italian;
        }
        else if (Application.systemLanguage == SystemLanguage.Dutch)
        {
            Strings.Language = LanguageType.Dutch;
        }
        else
        {
            Strings.Language = LanguageType.English;
        }
    }

    /// <summary>
    /// Returns the LanguageType at the position of the first locale code found in the string, so
    /// the Locale order must follow the enum order. For example, "de-DE" matches "de" at index 2.
    /// If nothing matches, it returns English.
    /// </summary>
    private static LanguageType FindLanguage(string lang)
    {
        lang = lang.ToLower();

        string[] Locale = { "en", "ru", "de", "es", "fr", "it", "nl" };

        for (int i = 0; i < Locale.Length; i++)
        {
            if (lang.Contains(Locale[i]))
            {
                return (LanguageType)i;
            }
        }

        return LanguageType.English;
    }
}
