/*
 * A collectible star: when a collider on layer 8 enters its trigger, it hides itself and reports
 * to the RescueHeli on its parent.
 */
using UnityEngine;

public class RescueHeliStar : MonoBehaviour {

    RescueHeli myMission;
    // Use this for initialization
    void Start() {
        myMission = (RescueHeli)transform.parent.GetComponent(typeof(RescueHeli));
    }

   
    void OnTriggerEnter(Collider check) {
        if (check.gameObject.layer == 8) {
            gameObject.SetActive(false);
            myMission.getStar();
            
        }
    }

}
