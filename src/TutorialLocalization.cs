using UnityEngine;

public class TutorialLocalization : MonoBehaviour
{
	public TutorialStringName Id;
		
	void Start()
	{
		SpriteText text = gameObject.GetComponent(typeof(SpriteText)) as SpriteText;
			
		int buildIndex = (int)StringName.TutorialBegin + (int)Id;
		text.Text = Strings.Get((StringName)buildIndex);
	}
}
