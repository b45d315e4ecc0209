/*
 * A marker that switches off its object and all its children.
 */
using UnityEngine;

public class Mark : MonoBehaviour
{
	public void Hide()
	{
		gameObject.SetActiveRecursively( false );
	}
}
