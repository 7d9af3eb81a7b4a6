using UnityEngine;

/// <summary>
/// This scripts has been created to store a value of an On-Site advertising object.
/// </summary>
public class IASOne {
	public string ID;
	public string LinkAndroid;
    public string LinkIos;
    public string ImagePub;
    public string ImageIcon;
	public string txt1;
	public string txt2;
    public string txt3;

	/// <summary>
	/// Joins every field with " - " into one line; a null field becomes empty text in the
	/// concatenation.
	/// </summary>
	public string showString(){
		return (ID+" - " + LinkAndroid +" - "+LinkIos+" - "+ImagePub+" - "+ImageIcon+" - "+txt1 +" - "+txt2 + " - "+txt3);
	}
}

/// <summary>
/// This script is to be placed on a perso panel for On-Site Advertising
/// </summary>
public class IASPerso : MonoBehaviour {

}

public class ITSWheelSize : MonoBehaviour {

	/// <summary>
	/// Draws the wheel collider's radius in the editor; the object needs a WheelCollider, or
	/// reading the radius fails.
	/// </summary>
	void OnDrawGizmos(){
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireSphere (transform.position, transform.GetComponent<WheelCollider>().radius);
	}
}
