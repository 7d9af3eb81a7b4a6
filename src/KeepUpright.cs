using UnityEngine;

/// <summary>
/// This scripts has been created to allow the containers for ADs not to move with the camera
/// </summary>
public class KeepUpright : MonoBehaviour {
    private Quaternion WantedRot;   // Fixed world rotation to keep
    public Vector3 KeepRot = new Vector3(0f,180f,90f);

	/// <summary>
	/// KeepRot is read only here, so changing it at runtime has no effect.
	/// </summary>
	private void Awake () {
        WantedRot = Quaternion.Euler(KeepRot); 
    }
	
    // Reapply the fixed world rotation every frame.
	void LateUpdate () 
    {
        // LateUpdate runs after Update, so this overrides any rotation set this frame, including
        // rotation inherited from a moving parent.
        transform.rotation = WantedRot;
	}
}
