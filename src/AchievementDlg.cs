/*
 * Shows a popup for each achievement reached: Init points Achievements.OnAchieved at Show, which
 * needs Initialize to have stored the single instance first; Show activates it, sets both captions
 * and a three-second timer that Update counts down in real time before hiding it again.
 */
using UnityEngine;

// Shows "Achievement" and the achievement's name for a moment
public class AchievementDlg : MonoBehaviour
{
	private const float ShowTime = 3.0f;

	public SpriteText	Caption;
	public SpriteText	Name;

	private static AchievementDlg	_Instance;

	private float	_Timer;

	public void Initialize()
	{
		_Instance	= this;

		gameObject.SetActiveRecursively( false );
	}

	public static void Init()
	{
		Achievements.OnAchieved	= Show;
	}

	private static void Show( AchievementName name )
	{
		_Instance.gameObject.SetActiveRecursively( true );

		_Instance.Caption.Text	= Strings.Get( StringName.Achievement );
		_Instance.Name.Text		= StringsHelper.GetAchievementName( name );
		_Instance._Timer		= ShowTime;
	}

	void Update()
	{
		_Timer	-= RealTime.DeltaTime;

		if ( _Timer <= 0 )
		{
			gameObject.SetActiveRecursively( false );
		}
	}
}
