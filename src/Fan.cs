using UnityEngine;

// A level's fan: its working sound and animation stop while the game is paused
public class Fan : Entity
{
	/// <summary>
	/// The working sound and animation 0 start with the fan.
	/// </summary>
	protected override void Start()
	{
		base.Start();

		audio.Play();
		Sprite.PlayAnim( 0 );
	}

	public void Pause( bool paused )
	{
		if ( paused )
		{
			audio.Pause();
			Sprite.PauseAnim();
		}
		else
		{
			audio.Play();
			Sprite.UnpauseAnim();
		}
	}
}
