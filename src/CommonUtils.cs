/*
 * Moves an object to its parent's origin, or the world's without one.
 */
using UnityEngine;

public static class CommonUtils
{
	public static void ResetLocalPosition( GameObject go )
	{
		go.transform.localPosition = Vector3.zero;
	}
}
