/*
 * Extends the base level button with an extra array of item sprites.
 */
using UnityEngine;


public class BonusLevelButton : BaseButton
{
	public PackedSprite[] Items;
}
