/*
 * Adds a bonus item icon, its shadow and a rotating glow to a level button.
 */
using UnityEngine;

public class LevelButton : BaseButton
{
	public PackedSprite Item;
	
	public PackedSprite ItemShadow;
	
	public PackedSprite Glow;
	
	/// <summary>
	/// Selects the animation frame of the item and shadow sprites. Set it through Init before
	/// showing the item, or frame 0 is used.
	/// </summary>
	private BonusType _Bonus; 
	
	public void Init(BonusType bonusType)
	{
        _Bonus = bonusType;

        ShowItem(false);
	}
	
	public void Setup(int level, ScoreRecord record)
	{
		// A Stars value of -1 marks a locked level, which disables the button.
		Setup(level, record.Stars != -1, record.Stars);

        ShowItem(record.Bonus);
	}
	
	public void Setup(int level, bool enabled, int stars, bool bonus)
	{
		Setup(level, enabled, stars);

        ShowItem(bonus);
	}
	
	private void ShowItem(bool show)
	{
		if (show)
		{
			Item.Hide(false);
            ItemShadow.Hide(false);
            Glow.Hide(false);

			Item.PlayAnim(0);
			// The enum value of the bonus is used directly as a frame index.
			Item.SetCurFrame((int)_Bonus);

            ItemShadow.PlayAnim(0);
            ItemShadow.SetCurFrame((int)_Bonus);
		}
		else
		{
			Item.Hide(true);
            ItemShadow.Hide(true);
            Glow.Hide(true);
		}
	}

    void Update()
    {
        if (Glow.IsHidden() == false)
        {
            // Spins the visible glow at 10 degrees per second.
            Glow.transform.Rotate(0, 0, 10 * Time.deltaTime);
        }
    }
}
