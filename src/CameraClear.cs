/*
 * Keeps this object alive across scene loads.
 */
using UnityEngine;

public class CameraClear : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(this);
	}
}
