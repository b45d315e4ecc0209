/*
 * Drives the hero's idle face animations and detects a loss. Each frame it either hands the win
 * over to HeroBody or plays a random animation every two to four seconds, with a blink triggered
 * right away by a fresh collision; falling below Options.BottomY while in play fires OnLost once.
 */
using UnityEngine;

public class Hero : Entity
{
    private enum State
    {
        None,

        Win,
        Lost,
    }

    private enum AnimName
    {
        Blink,
        Haha,
        RightHaha,
    }

    private const float AnimIntervalMin = 2f;
    private const float AnimIntervalMax = 4f;

    // Events
    public delegate void OnLostDelegate();
    public OnLostDelegate OnLost;


    private HeroBody _HeroBody;

    private State    _State;

    // Animations
    private float[] AnimProbability = new float[] { .3f, .6f, 1 };
    private float    _NextTimer;
    private bool     _PlayingAnimation;
    private AnimName _NextAnim;
    private AnimName _CurrentAnim;

    private bool _OnCollision;

    private void Awake()
    {
        _HeroBody = (HeroBody)GameObject.Find("HeroBody").GetComponent(typeof(HeroBody));

        // No anim is playing yet! generate the next one
        GenerateNext();
    }
    
    // Update is called once per frame
    private void Update()
    {
        UpdateShadow(false);

        if (_State == State.Win)
        {
            UpdateWinAnimation();
        }

        else
        {
            UpdateAnimation();
        }

        if (_State == State.None)
        {
            if (transform.position.y < Options.BottomY)
            {
                // Switching state first keeps OnLost from firing again on later frames.
                _State = State.Lost;

                if (OnLost != null)
                {
                    OnLost();
                }
            }
        }
    }

    /// <summary>
    /// Each frame in the win state hides the hero object and lets HeroBody play the win.
    /// </summary>
    private void UpdateWinAnimation()
    {
        gameObject.SetActiveRecursively(false);
        _HeroBody.PlayWin();
    }

    private void UpdateAnimation()
    {
        // Was the animation played to the end?
        if (_PlayingAnimation)
        {
            UVAnimation anim = Sprite.GetAnim((int)_CurrentAnim);
            // The animation counts as playing until its current frame reaches the last one, frame
            // count minus one.
            _PlayingAnimation = (anim.GetCurPosition() < anim.GetFrameCount() - 1);
        }

        // do we have to play an animation?
        if (!_PlayingAnimation)
        {
            // Wait please!
            if (_OnCollision)
            {
                // A collision since the last frame interrupts the wait with an immediate blink and
                // a new timer.
                _CurrentAnim = AnimName.Blink;
                _PlayingAnimation = true;

                Sprite.PlayAnim((int)_CurrentAnim);
                SpriteShadow.PlayAnim((int)_CurrentAnim);

                GenerateNext();
            }

            // Time to play an animation!
            else
            {
                _NextTimer -= Time.deltaTime;

                if (_NextTimer <= 0)
                {
                    _CurrentAnim = _NextAnim;
                    _PlayingAnimation = true;

                    Sprite.PlayAnim((int)_CurrentAnim);
                    SpriteShadow.PlayAnim((int)_CurrentAnim);

                    GenerateNext();
                }
            }
        }

        // Cleared each frame, so only collisions reported since the previous Update count.
        _OnCollision = false;
    }

    public void Win()
    {
        _State = State.Win;
        // Kinematic means physics stops moving the hero once it has won.
        rigidbody.isKinematic = true;
    }

    public void PlayCryAnimation()
    {
        _CurrentAnim = AnimName.Haha;

        Sprite.PlayAnim((int)_CurrentAnim);
        SpriteShadow.PlayAnim((int)_CurrentAnim);

        _PlayingAnimation = true;
    }

    private void OnCollisionEnter(Collision collision)
    {
        _OnCollision = true;
    }

    private void GenerateNext()
    {
        // Time that takes for the next anim
        _NextTimer = Random.Range(AnimIntervalMin, AnimIntervalMax);

        float rnd = Random.Range(0, 1f);

        // Cumulative thresholds: a roll up to 0.3 blinks, up to 0.6 plays Haha, anything higher
        // RightHaha; a roll of 0.45, for example, gives Haha.
        if (rnd <= AnimProbability[0])
        {
            _NextAnim = AnimName.Blink;
        }
        else if (rnd <= AnimProbability[1])
        {
            _NextAnim = AnimName.Haha;
        }
        else
        {
            _NextAnim = AnimName.RightHaha;
        }
    }
}
