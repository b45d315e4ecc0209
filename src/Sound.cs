/*
 * Plays one-shot sound effects through a static facade. It uses the same on/off volume scheme as
 * Music, but with a default level of 1.0 and its own PlayerPrefs key. Losing application focus
 * stops any sound that is playing.
 */
using UnityEngine;

public class Sound : MonoBehaviour
{
	public AudioClip[] Clips;
	
	private static Sound Instance;
	
	private static float DefaultVolume = 1.0f;
	
	private static string PrefsKey = "SoundVolume";
	
	private static float _Volume;

    public static bool Volume
    {
        get
        {
            // True only when the current volume equals the "on" level.
            return _Volume == DefaultVolume;
        }

        set
        {
            _Volume = value ? DefaultVolume : 0;

            PlayerPrefs.SetFloat(PrefsKey, _Volume);

            Instance.AdjustVolume();
        }
    }
	
	public static void SetVolume(float value)
	{
		DefaultVolume = value;			

		Volume = true;
	}
	
	public static float GetVolume()
	{
		return DefaultVolume;
	}

    public static void Play(SoundName name)
    {
        Instance._Play(name);
    }

    void Awake()
    {
        Instance = this;

        _Volume = PlayerPrefs.GetFloat(PrefsKey, DefaultVolume);

        // A stored 0 means muted, so the default level is kept as the "on" level.
        if (_Volume > 0)
            DefaultVolume = _Volume;

        AdjustVolume();
    }

    void OnApplicationFocus(bool focus)
    {
        if (!focus)
        {
            audio.Stop();
        }
    }

    private void AdjustVolume()
    {
        audio.volume = _Volume;
    }

    private void _Play(SoundName name)
    {
        // PlayOneShot lets several effects overlap on the one audio source.
        audio.PlayOneShot(Clips[(int)name]);
    }
}
