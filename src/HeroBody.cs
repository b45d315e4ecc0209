/*
 * Drives the sprite animation of a character that loops through idle, gag and sitting clips until
 * a collider tagged "hero" enters its trigger. Update sends each frame either to UpdateAnimation,
 * which waits for the current clip to reach its last frame and then asks GenerateNext for the
 * following one, or, once the win latch is set, to UpdateWinAnimation. Every clip is played on
 * both Sprite and SpriteShadow with the same index so the two stay in step. A one-off Boom clip
 * may replace a random pick after enough real time, spawning BoomPrefab partway through.
 */
using UnityEngine;

public class HeroBody : Entity
{
    public GameObject BoomPrefab;
    
    public delegate void OnWinDelegate();
    /// <summary>
    /// Invoked at most once, on the first qualifying trigger entry, because _Win is latched before
    /// the call.
    /// </summary>
    public OnWinDelegate OnWin;

    /// <summary>
    /// Once set, UpdateWinAnimation returns at its top, so the Up clip it started is left to run
    /// without further picks.
    /// </summary>
    bool _WaitWinAnimation = false;
    bool _Win = false;

    enum AnimName {
        Idle,
        Gag1,
        Gag2,
        Gag3,
        Down,
        SitIdle,
        Up,
        TakeHead,
        SitIdle2,
        SitIdle3,
        Boom,
    }

    bool _PlayingAnimation = false;
    /// <summary>
    /// Starts on a sitting pose with nothing playing, so the first Update makes GenerateNext choose
    /// Up.
    /// </summary>
    AnimName _CurrentAnim = AnimName.SitIdle;
    bool _BombEnabled = false;
    bool _BombPlayed = false;
    /// <summary>
    /// Seconds of real time accumulated before the win while the bomb is enabled and not yet
    /// played; GenerateAnyAnim compares it with 8.
    /// </summary>
    float _BombAnimTimer = 0;
    bool _BoomEffect = false;

    protected override void Start()
    {
        base.Start();

        Profile profile = Profiles.Active;

        // The bomb stays off in world _1 while the last played level is below 10, and is on
        // everywhere else.
        if (profile.SelectedWorld == WorldType._1 && profile.LastPlayedLevel < 10) {
            _BombEnabled = false;
        } else {
            _BombEnabled = true;
        }
    }

    void Update()
    {
        if (_Win) {
            UpdateWinAnimation();
        } else {
            if (_BombEnabled && !_BombPlayed) {
                _BombAnimTimer += RealTime.DeltaTime;
            }
            UpdateAnimation();
        }
    }

    void UpdateWinAnimation()
    {
        if (_WaitWinAnimation) {
            return;
        }

        if (_PlayingAnimation) {
            UVAnimation anim = Sprite.GetAnim((int)_CurrentAnim);
            // A clip counts as finished once its position reaches the last frame index, frame
            // count minus one.
            _PlayingAnimation = anim.GetCurPosition() < anim.GetFrameCount() - 1;
        }

        if (!_PlayingAnimation) {
            // Only sitting poses or Down get the Up clip; a standing clip that finishes is left as
            // it is.
            if (_CurrentAnim == AnimName.SitIdle || 
                _CurrentAnim == AnimName.SitIdle2 ||
                _CurrentAnim == AnimName.SitIdle3 ||
                _CurrentAnim == AnimName.Down) {

                _WaitWinAnimation = true;
                _CurrentAnim = AnimName.Up;
                Sprite.PlayAnim((int)_CurrentAnim);
                SpriteShadow.PlayAnim((int)_CurrentAnim);
            } 
        }
    }

    void UpdateAnimation()
    {
        if (_PlayingAnimation) {
            UVAnimation anim = Sprite.GetAnim((int)_CurrentAnim);
            _PlayingAnimation = anim.GetCurPosition() < anim.GetFrameCount() - 1;

            if (_CurrentAnim == AnimName.Boom) {
                // Exact frame match, 31 before the end, together with _BoomEffect makes the effect
                // and sound fire once, 40 units above the body at a slightly smaller z.
                if (!_BoomEffect && anim.GetCurPosition() == anim.GetFrameCount() - 31) {
                    _BoomEffect = true;

                    Vector3 pos = transform.position;
                    pos.y += 40;
                    pos.z -= 0.1f;

                    Instantiate(BoomPrefab, pos, Quaternion.identity);
                    Sound.Play(SoundName.Boom);
                }
            }
        }

        if (!_PlayingAnimation) {

            GenerateNext();

            _PlayingAnimation = true;
            Sprite.PlayAnim((int)_CurrentAnim);
            SpriteShadow.PlayAnim((int)_CurrentAnim);
        }
    }

    public override void OnTriggerEnter(Collider collider)
    {
        if (!_Win && collider.gameObject.tag == "hero") {
            _Win = true;
            if (OnWin != null) {
                OnWin();
            }            
        }
    }

    public void PlayWin()
    {
        Sprite.PlayAnim((int)AnimName.TakeHead);
        SpriteShadow.PlayAnim((int)AnimName.TakeHead);
    }

    void GenerateNext()
    {
        // Down leads to SitIdle3 with chance 0.5, SitIdle 0.25 and SitIdle2 0.25; every sitting
        // pose then leads to Up, so the cycle is Down, sit, Up, then a fresh random pick.
        if (_CurrentAnim == AnimName.Down) {
            float randVal = Random.Range(0, 1f);

            if (randVal <= 0.5f) {
                _CurrentAnim = AnimName.SitIdle3;
            } else if (randVal <= 0.75f) {
                _CurrentAnim = AnimName.SitIdle;
            } else {
                _CurrentAnim = AnimName.SitIdle2;
            }
        } else if (_CurrentAnim == AnimName.SitIdle ||
                   _CurrentAnim == AnimName.SitIdle2 ||
                   _CurrentAnim == AnimName.SitIdle3) {


            _CurrentAnim = AnimName.Up;
        } else {
            GenerateAnyAnim();
        }
    }

    void GenerateAnyAnim()
    {
        float randVal = Random.Range(0, 1f);

        // Idle 60%, each gag 10%, Down 10%; for example 0.85 gives Gag3.
        if (randVal <= 0.6f) {
            _CurrentAnim = AnimName.Idle;
        } else if (randVal <= 0.7f) {
            _CurrentAnim = AnimName.Gag1;
        } else if (randVal <= 0.8f) {
            _CurrentAnim = AnimName.Gag2;
        } else if (randVal <= 0.9f) {
            _CurrentAnim = AnimName.Gag3;
        } else {
            _CurrentAnim = AnimName.Down;
        }

        // After more than 8 seconds the random pick is replaced by Boom, and _BombPlayed keeps
        // this to a single time.
        if (!_BombPlayed) {
            if (_BombAnimTimer > 8) {
                _CurrentAnim = AnimName.Boom;
                _BombPlayed = true;
            }
        }
    }

    public void DisableBombAnimation()
    {
        _BombEnabled = false;
    }
}
