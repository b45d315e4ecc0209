/*
 * On start, shows tutorial string Tutorial_1 + Id in the attached SpriteText.
 */
using UnityEngine;

public class TutorialLocalization : MonoBehaviour
{
	public TutorialStringName Id;
		
	void Start()
	{
		SpriteText text = gameObject.GetComponent(typeof(SpriteText)) as SpriteText;
			
		int stringIndex = (int)StringName.Tutorial_1 + (int)Id;
		text.Text = Strings.Get((StringName)stringIndex);
	}
}
