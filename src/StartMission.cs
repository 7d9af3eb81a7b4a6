/*
 * Inspector data for a mission start: objects to hide, speed, camera yaw, spawn transforms, ID and
 * description.
 */
using UnityEngine;

public class StartMission : MonoBehaviour {
	[Header("Config")]
	public GameObject[] HideObject_M;
	public float Speed_M;
	public float CamAngleY;

	[Header("Private")]
	public Transform ReSpawn;
	public Transform SpawnStart;

	[Header("ID")]
	public int ID = 1;
	public string Desc = string.Empty;
	
	void Awake () {
	}
}
