/*
 * Each frame while Config.refreshObjectQuality is set, enables or disables tagged objects by their
 * distance to "Main Camera". DistanceObject uses Config.ObjectDistance, DistanceObjectMini a third
 * of it (300 gives 100), and DistanceObjectTrack each object's own DistanceMax.
 * DistanceObjectMission is only updated outside missions, so its objects keep their state while
 * MissionStep is nonzero.
 */
using UnityEngine;

public class ManageObject : MonoBehaviour {

	Transform mainCamera;
	DistanceObject[] allObjects;
	DistanceObjectTrack[] allObjectsTrack;
	DistanceObjectMini[] allObjectsMini;
	DistanceObjectMission[] allObjectsMission;


	void Awake(){
		// FindObjectsOfType returns only active objects, so an object inactive at Awake is never
		// managed. The lists are built once, so later-spawned objects are not added either.
		allObjects = FindObjectsOfType<DistanceObject> ();
		allObjectsMini = FindObjectsOfType<DistanceObjectMini> ();
		allObjectsTrack = FindObjectsOfType<DistanceObjectTrack> ();
		allObjectsMission = FindObjectsOfType<DistanceObjectMission> ();
		mainCamera = GameObject.Find ("Main Camera").transform;
	}

	void Update () {

		if(!Config.refreshObjectQuality)
			return;

		foreach (DistanceObject allObject in allObjects) {
			// Destroyed entries compare equal to null in Unity and are skipped.
			if (allObject == null)
				continue;

			float dist = Utils.DistanceFast (allObject.transform.position, mainCamera.position);
			if (dist > Config.ObjectDistance) {
				allObject.gameObject.SetActive (false);
			} else {
				allObject.gameObject.SetActive (true);
			}
		}

		foreach (DistanceObjectMini allObject in allObjectsMini) {
			float dist = Utils.DistanceFast (allObject.transform.position, mainCamera.position);
			if (dist > Config.ObjectDistance/3) {
				allObject.gameObject.SetActive (false);
			} else {
				allObject.gameObject.SetActive (true);
			}
		}

		foreach (DistanceObjectTrack allObject in allObjectsTrack) {



			float dist = Utils.DistanceFast (allObject.transform.position, mainCamera.position);
			if (dist > allObject.DistanceMax) {
				allObject.gameObject.SetActive (false);
			} else {
				allObject.gameObject.SetActive (true);
			}
		}



		if (Config.MissionStep == 0) {
			foreach (DistanceObjectMission allObject in allObjectsMission) {
			
				float dist = Utils.DistanceFast (allObject.transform.position, mainCamera.position);
				if (dist > Config.ObjectDistance) {
					allObject.gameObject.SetActive (false);
				} else {
					allObject.gameObject.SetActive (true);
				}
			}
		}


	}
}
