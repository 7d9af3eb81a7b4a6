/*
 * Inspector data for one sub-mission: fixed configuration fields, followed by fields filled at run
 * time such as earned coins, the car and profile to arrest, time left, and the Titre911, objective
 * and Message911 texts.
 */
using UnityEngine;

public class OneRMission : MonoBehaviour
{
    [Header("CONFIG")]
    public int ID;
    public Config.MissionType Type;
    public int DefaultCoin;
    public bool Traffic;
    public float Speed;
    public int PrefabID;

    [Header("REALTIME")]
    public int EarnCoin;

    public Config.ProfileType ArrestProfile;
    public TSSimpleCar ArrestCar;


    public float Timeleft;

    public string Titre911 = string.Empty;
    public string DefaultObjectif = string.Empty;
    public string SecondObjectif = string.Empty;
    public string Message911 = string.Empty;

}
