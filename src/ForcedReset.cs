/*
 * Reloads the active scene asynchronously whenever the cross-platform "ResetObject" button is
 * pressed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;


[RequireComponent(typeof (GUITexture))]
public class ForcedReset : MonoBehaviour
{
	private void Update ()
	{
		if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonDown ("ResetObject")) {
			SceneManager.LoadSceneAsync (SceneManager.GetActiveScene ().buildIndex);
		}
	}
}
