/*
 * Measures per-frame time from the real clock. Update must be called once per frame. Pause
 * excludes the paused span from the next delta.
 */
using UnityEngine;

public static class RealTime
{
	private static float _StartTime;
	private static float _RealTime;

    private static float _TimePaused;

    public static float DeltaTime;
	
	public static void Pause(bool paused)
	{
        if (paused)
        {
            _TimePaused = Time.realtimeSinceStartup;
        }
        else
        {
            // Shifts the last frame time forward by the paused span. For example, take a last
            // update at 9.98 s, a pause at 10 s and a resume at 15 s. _StartTime becomes 14.98, so
            // an update at 15.01 gives 0.03.
            float diffSeconds = Time.realtimeSinceStartup - _TimePaused;

            _StartTime += diffSeconds;
        }
	}
		
	public static void Update()
	{
		_RealTime = Time.realtimeSinceStartup;
				
		DeltaTime = _RealTime - _StartTime;
			
		_StartTime = _RealTime;
		
		// Caps any delta, including the first one measured from startup, at about one tenth of a
		// second.
		DeltaTime = Mathf.Min(DeltaTime, 0.16667f);
	}
}
