using UnityEngine;

// A level object with a sprite and its shadow, which falls the same way whatever the object's angle
public class Entity : MonoBehaviour
{
	public PackedSprite	Sprite;
	public PackedSprite	SpriteShadow;

	private float	_ShadowAngle;

	protected virtual void Start()
	{
		SpriteShadow.SetColor( Options.ShadowColor );

		UpdateShadow( true );
	}

	public virtual void Init()
	{
	}

	public virtual void OnTap()
	{
	}

	public virtual void OnTriggerEnter( Collider other )
	{
	}

	public bool Dynamic
	{
		get { return rigidbody != null && !rigidbody.isKinematic; }
	}

	// Moves the shadow when the object has turned, or always when forced
	public void UpdateShadow( bool force )
	{
		float angle	= transform.localEulerAngles.z;

		if ( force || angle != _ShadowAngle )
		{
			_ShadowAngle	= angle;

			SpriteShadow.transform.localPosition	= GetShadowOffset( angle );
		}
	}

	// The shadow's offset in the frame of an object turned by angle degrees
	public static Vector3 GetShadowOffset( float angle )
	{
		float radians	= ( Options.ShadowAngle - angle ) * Mathf.Deg2Rad;

		return new Vector3( Options.ShadowDistance * Mathf.Cos( radians ), Options.ShadowDistance * Mathf.Sin( radians ), Options.ShadowZ );
	}
}
