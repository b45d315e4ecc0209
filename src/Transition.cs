/*
 * Fades a full-screen black sprite in or out using real time, so the fade is not affected by
 * Time.timeScale. Show darkens the screen and Hide clears it. Calls made while a fade is running
 * are ignored. When a fade finishes, OnEnded is called once and then cleared.
 */
using UnityEngine;
using System.Collections;

public class Transition : MonoBehaviour
{
	private enum State
	{
		None,
		Animating,
		Ended
	}
	
	public delegate void TransitionDelegate();
	
	public SimpleSprite Black;
    /// <summary>
    /// Fade length in seconds.
    /// </summary>
    public float BlackTime = 0.3f;
    /// <summary>
    /// Extra time to stay fully black after a fade to black, before OnEnded runs.
    /// </summary>
    public float BlackWaitTime = 0.05f;
	
	public TransitionDelegate OnEnded;
	
	public Color EmptyColor = new Color(0, 0, 0, 0);
	public Color BlackColor = new Color(0, 0, 0, 1);


	private bool _OpenedBlack;
	
	private float _BlackTimer;
	
	private float _RealTime;
	
	private State _State;
		
	public void Awake()
	{
		CommonUtils.ResetLocalPosition(gameObject);
		
		_OpenedBlack = true;
		
		_State = State.None;
	}

	public bool Active
	{
		set
		{
			Black.gameObject.active = value;
		}
	}
	
	public void Show()
	{
		Black.gameObject.active = true;
		
		_OpenedBlack = true;
		
		Change();
	}
	
	public void Hide()
	{
		Black.gameObject.active = true;
		
		_OpenedBlack = false;
		
		Change();
	}
	
	private void Change()
	{
		if (_State != State.None)
		{
			return; 
		}
		
		if (_OpenedBlack)
		{
			_OpenedBlack = false;
			
			_State = State.Animating;

            // Resets the baseline so the first CalcDeltaTime does not include time spent before
            // the fade began.
            _RealTime = Time.realtimeSinceStartup;
		    StartCoroutine(FadeIn());		                    
		}
		else
		{
			_OpenedBlack = true;
			
			_State = State.Animating;

            _RealTime = Time.realtimeSinceStartup;
		    StartCoroutine(FadeOut());			
		}
	}	
	
    IEnumerator FadeIn()
    {
        Black.gameObject.active = true;
					
		_BlackTimer = 0f;
		
		// The loop ends only after the timer passes BlackTime, so the last color set is fully
		// black.
		while (_BlackTimer <= BlackTime)
		{
		    _BlackTimer += CalcDeltaTime();

		    float t = Mathf.Clamp01(_BlackTimer / BlackTime);

            Color color = Color.Lerp(EmptyColor, BlackColor, t);
			Black.SetColor(color);
			
			yield return null;
		}

        float wait = BlackWaitTime;
        while (wait > 0)
        {
            wait -= CalcDeltaTime();

            yield return null;
        }
		
		EndAnimation();	
    }

    IEnumerator FadeOut()
    {
		_BlackTimer = 0f;
		
		while (_BlackTimer <= BlackTime)
		{
            _BlackTimer += CalcDeltaTime();

            // Reversed progress: the sprite goes from black to transparent.
            float t = 1 - Mathf.Clamp01(_BlackTimer / BlackTime);

            Color color = Color.Lerp(EmptyColor, BlackColor, t);
			Black.SetColor(color);
			
			yield return null;
		}

        // Once fully clear, the sprite is disabled so it no longer covers the scene.
        Black.gameObject.active = false;
				
		EndAnimation();	
    }
	
	private void EndAnimation()
	{
		_State = State.None;
		
		if (OnEnded != null)
		{
			OnEnded();
			
			// Each handler runs once, so a new OnEnded must be assigned for each transition.
			OnEnded = null;
		}
	}	
	
	/// <summary>
	/// Returns the real seconds since the previous call, or since the fade started.
	/// </summary>
	private float CalcDeltaTime()
	{
        float currentRealTime = Time.realtimeSinceStartup;

        float diff = currentRealTime - _RealTime;

        _RealTime = currentRealTime;

        return diff;
	}
	
}
