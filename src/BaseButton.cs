/*
 * Configures a level-select button from a level index, an enabled flag and a star count. The
 * caption and the star sprites are hidden together when the button is disabled.
 */
using UnityEngine;

public class BaseButton : MonoBehaviour
{
	public UIButton Btn;
	
	public SpriteText Caption;
	
	public PackedSprite[] Stars;
	
	/// <summary>
	/// Level is zero-based, so level 0 is captioned "1". Stars shows the first `stars` sprites:
	/// with 3 sprites and stars = 2, sprites 0 and 1 show and sprite 2 hides. A negative count or a
	/// disabled button hides them all.
	/// </summary>
	protected void Setup(int level, bool enabled, int stars)
	{
		Btn.controlIsEnabled = enabled;
		
		Caption.Hide(!enabled);
		Caption.Text = (level + 1).ToString();
			
		for (int i = 0; i < Stars.Length; i++)
		{
			bool hide = !enabled || i >= stars;
			
			Stars[i].Hide(hide);
		}		
	}
}
