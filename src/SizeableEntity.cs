/*
 * Toggles an entity between a normal and a big size when tapped, animating over TransitionTime
 * seconds. _Time runs from 0 (normal) to TransitionTime (big), and UpdateScale derives the mass,
 * the collider and sprite scales and a crossfade from the normal sprite to the big sprite from it.
 */
using UnityEngine;

public class SizeableEntity : Entity
{
    public float   TransitionTime = .3f;
    public Vector2 Scale = new Vector2(1.25f, 1.25f);
    public float   Mass = 1f;
    public float   MassBig = 1f;

    public Collider[] Colliders;
    public PackedSprite SpriteBig;

    public SizeableEntityState State;

    private bool  _IsScaling;
    private float _Time;
    private float _TimeStartTransition;
    private float _TimeEndTransition;

    protected void Awake()
    {
    }

    protected override void Start()
    {
        base.Start();

        SpriteBig.Start();
        Initialize();
    }

    private void Update()
    {
        if (_IsScaling)
        {
            // Moves toward 0 when heading to normal and toward TransitionTime when heading to big;
            // the clamp lets the equality checks below detect the end.
            _Time += (State == SizeableEntityState.Normal ? -Time.deltaTime : Time.deltaTime);
            _Time = Mathf.Clamp(_Time, 0, TransitionTime);

            UpdateScale();

            if (_Time == 0 || _Time == TransitionTime)
            {
                UpdateShadow(false);
                _IsScaling = false;
            }

            else
            {
                // Keeps the body awake while its size and mass are still changing.
                rigidbody.WakeUp();
            }
        }

        if (Dynamic || _IsScaling)
        {
            UpdateShadow(false);
        }
    }

    public override void OnTap()
    {
        if (State == SizeableEntityState.Normal)
        {
            State = SizeableEntityState.Big;

            // Random.Range with ints excludes 3, so this picks one of the three sound values
            // starting at SpongeIn1.
            int   index = Random.Range(0, 3);
            SoundName sound = (SoundName)((int)SoundName.SpongeIn1 + index);
            Sound.Play(sound);
        }

        else
        {
            State = SizeableEntityState.Normal;

            int   index = Random.Range(0, 3);
            SoundName sound = (SoundName)((int)SoundName.SpongeOut1 + index);
            Sound.Play(sound);
        }

        if (rigidbody != null && !rigidbody.isKinematic)
        {
            rigidbody.WakeUp();
        }

        _IsScaling = true;
    }

    private void UpdateScale()
    {
        float percent = _Time / TransitionTime;
        rigidbody.mass = Mathf.Lerp(Mass, MassBig, percent);

        Vector3 scale = Vector3.one;
        scale.x = Mathf.Lerp(1, Scale.x, percent);
        scale.y = Mathf.Lerp(1, Scale.y, percent);

        // Example with Scale 1.25: at percent 0 the colliders and normal sprite have scale 1 and
        // the big sprite 1/(1+0.25) = 0.8; at percent 1 they are 1.25 and the big sprite 1, so it
        // shows at its own size when fully grown.
        Vector3 scaleSmall = Vector3.one;
        scaleSmall.x = 1 / (1 + (Scale.x - scale.x));
        scaleSmall.y = 1 / (1 + (Scale.y - scale.y));

        for (int iCollider = 0; iCollider < Colliders.Length; iCollider++)
        {
            Colliders[iCollider].transform.localScale = scale;
        }

        Sprite.transform.localScale = scale;
        SpriteShadow.transform.localScale = scale;
        SpriteBig.transform.localScale = scaleSmall;

        // Outside the crossfade window only one sprite shows; inside it both show and the normal
        // sprite fades with alpha 1 - percent.
        if (_Time <= _TimeStartTransition)
        {
            Sprite.Hide(false);
            Sprite.SetColor(Color.white);
            SpriteBig.Hide(true);
        }

        else if (_Time >= _TimeEndTransition)
        {
            Sprite.Hide(true);
            SpriteBig.Hide(false);
            SpriteBig.SetColor(Color.white);
        }

        else
        {
            Sprite.Hide(false);
            SpriteBig.Hide(false);
            Color color = Color.white;
            color.a = 1 - percent;
            Sprite.SetColor(color);
            SpriteBig.SetColor(Color.white);
        }
    }

    private void Initialize()
    {
        // Just for safe. This values CANT be <= 0
        if (TransitionTime <= 0)
        {
            TransitionTime = .3f;
        }

        if (Scale.x <= 1)
        {
            Scale.x = 1.25f;
        }

        if (Scale.y <= 1)
        {
            Scale.y = 1.25f;
        }

        // Starts at the end matching the inspector-set State, so no transition plays on load.
        if (State == SizeableEntityState.Normal)
        {
            _Time = 0;
        }

        else
        {
            _Time = TransitionTime;
        }

        // With the default 0.3 s the crossfade window runs from 0.15 - 0.036 = 0.114 s to 0.15 +
        // 0.036 = 0.186 s, centred on the halfway point.
        float delta = .5f * TransitionTime;
        float halfDelta = TransitionTime * .12f;

        _TimeStartTransition = delta - halfDelta;
        _TimeEndTransition = delta + halfDelta;

        UpdateScale();
        UpdateShadow(true);
    }

    private void OnCollisionStay(Collision collision)
    {
        Rigidbody body = collision.gameObject.rigidbody;

        // Wakes any non-kinematic body touching it, so bodies resting on it keep being simulated.
        if (body != null && !body.isKinematic)
        {
            body.WakeUp();
        }
    }
}
