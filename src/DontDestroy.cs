/*
 * Keeps its GameObject alive across scene loads by calling DontDestroyOnLoad in Awake.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour {

	void Awake () 
	{
		DontDestroyOnLoad(transform.gameObject);
	}
	
}
