/*
 * Keeps its texture references alive across scene loads.
 */
using UnityEngine;

public class ResourceCash : MonoBehaviour
{
	public Texture2D[] Textures;
	
	void Awake()
	{
		DontDestroyOnLoad(this);
	}
}
