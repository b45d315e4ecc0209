// Prints what the screen shows: the open dialogs with their texts and controls, the level's objects,
// the screen mode and what plays.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Show
{
	public static void Screen()
	{
		// The camera part stays blank when there is no main camera, through the null-conditional.
		Console.WriteLine("-- scene " + Application.loadedLevel + ", screen " + UnityEngine.Screen.width + "x" + UnityEngine.Screen.height
			+ (UnityEngine.Screen.fullScreen ? " full screen" : " windowed") + ", camera " + Camera.mainCamera?.pixelRect);
		// A snapshot of objects whose own active flag is on; one under an inactive parent still
		// prints if its own flag is set.
		foreach (GameObject go in Engine.AllObjects.Where(o => o.active).ToArray())
		{
			string path = Path(go.transform);
			// The first matching branch wins for each component, so WinDlg is tested ahead of
			// Dialog, which it derives from through GameDialog.
			foreach (Component c in go.GetComponents(typeof(Component)))
			{
				if (c is WinDlg) Console.WriteLine("dialog " + path + ", stars " + ((WinDlg)c).Stars.Count(s => !s.IsHidden()));
				else if (c is Dialog) Console.WriteLine("dialog " + path);
				else if (c is SpriteText && !((SpriteText)c).IsHidden() && ((SpriteText)c).Text != "") Console.WriteLine("  " + path + ": " + ((SpriteText)c).Text);
				else if (c is LevelButton) Console.WriteLine("  " + Level((LevelButton)c, path));
				else if (c is UIButton) Console.WriteLine("  [" + path + "]" + (((UIButton)c).controlIsEnabled ? "" : " disabled"));
				else if (c is AchievementDlg) Console.WriteLine("achievement shown");
				else if (c is Entity) Console.WriteLine(path + " at " + go.transform.position + (c is SizeableEntity ? " " + ((SizeableEntity)c).State : ""));
				else if (c is ConfigurableJoint) Console.WriteLine(path + " at " + go.transform.position);
				else if (c is RageSpline) Console.WriteLine(path + " from " + ((RageSpline)c).GetPointPos(0));
				else if (c is AudioSource) Console.WriteLine(path + ": volume " + ((AudioSource)c).volume.ToString("0.00", CultureInfo.InvariantCulture)
					+ Playing((AudioSource)c));
			}
		}
	}

	static string Level(LevelButton button, string path)
	{
		// Stars counts visible star sprites; a disabled button reads locked, and the item's frame
		// is printed only while it shows.
		int stars = button.Stars.Count(s => !s.IsHidden());
		return "level " + path + " " + button.Caption.Text + (button.Btn.controlIsEnabled ? " stars " + stars : " locked")
			+ (button.Item.IsHidden() ? "" : " item " + button.Item.CurrentFrame);
	}

	static string Playing(AudioSource source)
	{
		// lastOneShot is tested through Object's bool conversion, false when absent or destroyed.
		return (source.isPlaying ? ", playing " + source.clip.name : "") + (source.lastOneShot ? ", last sound " + source.lastOneShot.name : "");
	}

	static string Path(Transform t)
	{
		// Joins names from the root down, as in Game/WinDlg/Stars_1.
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}
}
