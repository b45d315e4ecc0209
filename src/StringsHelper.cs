using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// Maps enum values to localized strings by offset from a first StringName entry.
/// </summary>
public static class StringsHelper 
{
	public static string GetWorldName(WorldType worldType)
	{
		// This relies on the world names being consecutive in StringName: a world type of value 2
		// reads World1 + 2.
		StringName stringName = StringName.World1 + (int)worldType;
			
		return Strings.Get(stringName);
	}

	public static string GetAchievementName(AchievementName achievementName)
	{			
		// This needs the achievement names to be consecutive from Inception.
		StringName stringName = StringName.Inception + (int)achievementName;
			
		return Strings.Get(stringName);
	}
}
