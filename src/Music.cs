/*
 * Plays background music through one object that lasts across scene loads, with static methods
 * that route to it. The volume acts as an on/off switch: on means DefaultVolume, off means 0, and
 * the value is stored in PlayerPrefs. SetVolume changes the "on" level. Each scene load reads the
 * stored volume again, which cancels any LowerVolume.
 */
using UnityEngine;

public class Music : MonoBehaviour
{
	public AudioClip[] Clips;
	
	private static Music Instance;
	
	private static float DefaultVolume = 0.4f;
	
	private static string PrefsKey = "MusicVolume";
	
	private static float _Volume;

    public static bool Volume
    {
        get
        {
            // This reads false after LowerVolume, even though the music is still audible.
            return _Volume == DefaultVolume;
        }

        set
        {
            _Volume = value ? DefaultVolume : 0;

            PlayerPrefs.SetFloat(PrefsKey, _Volume);

            if (Instance != null)
            {
                Instance.AdjustVolume();
            }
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
	
	public static void Play(MusicName name)
    {
        if (Instance != null)
        {
            Instance._Play(name);
        }
    }

    public static void LowerVolume()
    {
        if (Instance != null)
        {
            // This value is not saved. For example, 0.4 becomes 0.12 until OnLevelWasLoaded
            // reloads the stored value.
            _Volume = 0.3f * _Volume;

            Instance.AdjustVolume();
        }
    }
	
	void Awake()
	{
		DontDestroyOnLoad(this);
		
		Instance = this;
				
		_Volume = PlayerPrefs.GetFloat(PrefsKey, DefaultVolume);
		
		// A stored 0 means muted, so the previous "on" level is kept for when sound is turned back
		// on.
		if (_Volume > 0)
			DefaultVolume = _Volume;
		
		AdjustVolume();
	}
		
	void OnApplicationFocus(bool focus)
	{
        if (focus)
        {
            audio.Play();
        }
        else
        {
            audio.Pause();
        }
	}
	
	void OnLevelWasLoaded(int level)
	{
		_Volume = PlayerPrefs.GetFloat(PrefsKey, DefaultVolume);
		
		AdjustVolume();
	}


	private void ResetVolume()
	{
		_Volume = DefaultVolume;

		PlayerPrefs.SetFloat(PrefsKey, _Volume);
	}
	
	private void AdjustVolume()
	{
		audio.volume = _Volume;
	}
	
	private void _Play(MusicName name)
	{
		
		// If the requested clip is already playing, it is not restarted from the beginning.
		if (audio.isPlaying && 
			audio.clip == Clips[(int)name])
		{
			return;
		}

		audio.Stop();
		
		audio.clip = Clips[(int)name];
		
		audio.Play();
	}
}
