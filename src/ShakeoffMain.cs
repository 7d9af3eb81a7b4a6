using UnityEngine;

/// <summary>
/// Shake-off mission: the chasing AI car damages the player's car for as long as it touches it
/// (AICarController.OnCollisionStay calls GetCarDamage every step of contact).
/// </summary>
public class ShakeoffMain : MonoBehaviour
{
	public bool isFinnished = false;
	public float DamagePerSecond = 0.2f;

	Write myWrite;
	ManageMission manageMission;

	void Awake ()
	{
		myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
		manageMission = GameObject.Find("Missions").GetComponent<ManageMission>();
	}

	void OnEnable ()
	{
		Config.CarDamage = 1f;
		Config.ShowCarDamage = true;
	}

	void OnDisable ()
	{
		Config.ShowCarDamage = false;
	}

	public void GetCarDamage ()
	{
		if (Config.Step == 1 && !isFinnished)
		{
			// With 0.2 per second, five seconds of contact in all wreck the car.
			Config.CarDamage -= Time.deltaTime * DamagePerSecond;
			if (Config.CarDamage <= 0)
			{
				Config.CarDamage = 0;
				isFinnished = true;
				myWrite.hasFailedExplication = true;
				myWrite.failedExplication = "Your car is badly damaged...";
				manageMission.LostMission();
			}
		}
	}
}
