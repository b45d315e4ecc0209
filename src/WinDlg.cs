using UnityEngine;

// The level's result: next, choose level and restart call GameAPI's OnNext, OnChooseLevelWin, OnRestart
public class WinDlg : GameDialog
{
	public SpriteText		Caption;
	public SpriteText		TimeText;
	public SpriteText		ScoreText;
	public PackedSprite[]	Stars;

	public void Show( float time, bool bonus )
	{
		Show();

		Profile profile	= Profiles.Active;
		LevelInfo info	= LevelDescription.Get( profile.LastPlayedWorld, profile.LastPlayedLevel );
		int stars		= info.GetStars( time );
		int score		= info.GetScore( time );

		profile.SetCurrentScore( stars, score, bonus );

		Caption.Text	= Strings.Get( StringName.LevelCompleted );
		TimeText.Text	= Strings.Get( StringName.TimeText ) + time.ToString( "0.0" );
		ScoreText.Text	= Strings.Get( StringName.ScoreText ) + score;

		for ( int i = 0; i < Stars.Length; ++i )
		{
			Stars[i].Hide( i >= stars );
		}

		Sound.Play( SoundName.LevelCompleted );

		// GameAPI blocked the level's input on the win: this dialog's buttons take it now
		UIManager.instance.blockInput	= false;
	}
}
