/*
 * Bonus star collectible: Setup picks the sprite frame from the bonus type, Update wobbles it
 * while untaken, and the hero's trigger contact takes it once, notifying OnTaken and destroying
 * the object.
 */
using UnityEngine;

public class Star : Entity
{
    public delegate void Action();

    public PackedSprite SpriteGlow;

    [HideInInspector]
    public BonusType Bonus;

    public Action    OnTaken;

    private bool _Taken;

    private void Awake()
    {
    }

    // Use this for initialization
    protected override void Start()
    {
        base.Start();

        Init();
    }

    public override void Init()
    {
        _Taken = false;
    }

    public void Setup(BonusType bonusType)
    {
        Bonus = bonusType;

        Sprite.PlayAnim(0);
        Sprite.SetCurFrame((int)Bonus);
        SpriteShadow.PlayAnim(0);
        SpriteShadow.SetCurFrame((int)Bonus);
    }

    // Update is called once per frame
    private void Update()
    {
        if (!_Taken)
        {
            // Rotation swings between -10 and 10 degrees and the glow scale between 0.8 and 1.2,
            // on the same sine.
            transform.localEulerAngles = new Vector3(0, 0, 10 * Mathf.Sin(5 * Time.time));
            UpdateShadow(false);

            float scale = 1 + 0.2f * Mathf.Sin(5 * Time.time);
            SpriteGlow.transform.localScale = new Vector3(scale, scale, 1);
        }
    }

    private void Take()
    {
        // The _Taken guard makes the callback and sound happen only once.
        if (!_Taken)
        {
            _Taken = true;

            if (OnTaken != null)
            {
                OnTaken();
            }

            // Destroy takes effect at the end of the frame, so the sound below still plays.
            Destroy(gameObject);

            int index = Random.Range(0, 2);
            SoundName sound = (SoundName)((int)SoundName.Star1 + index);
            Sound.Play(sound);
        }
    }

    public override void OnTriggerEnter(Collider other)
    {
        if (!_Taken && other.gameObject.tag == "hero")
        {
            Take();
        }
    }
}
