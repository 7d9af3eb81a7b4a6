/*
 * Groups one mission type: Awake collects every OneRMission on this object and its children, and
 * Frequence is an inspector value from 0 to 100.
 */
using UnityEngine;

public class OneTypeMission : MonoBehaviour
{
    public OneRMission[] allSubMission;

    [Range(0, 100)]
    public int Frequence = 25;
    
    void Awake() {
        allSubMission = gameObject.GetComponentsInChildren<OneRMission>();
    }
}
