// Replacement for the RCC car-controller asset's customization helpers: tyre smoke colour and tyre models.
using UnityEngine;

public static class RCC_Customization
{
	/// <summary>
	/// There is one ground here, so the ground index is not used.
	/// </summary>
	public static void SetSmokeColor(RCC_CarControllerV3 car, int indexOfGroundMaterial, Color color)
	{
		foreach (ParticleSystem smoke in car.wheelSmokes)
		{
			var main = smoke.main;
			main.startColor = color;
		}
	}

	/// <summary>
	/// Puts the tyre "tire/Tire{n}" on every wheel, mirrored on x for wheels on the positive x side,
	/// as CamGarage.ChangeTire does.
	/// </summary>
	public static void ChangeWheelsFromRes(RCC_CarControllerV3 car, int wheelIndex)
	{
		foreach (Transform wheel in car.wheelModels)
		{
			for (int i = 0; i < wheel.childCount; i++)
				Object.Destroy(wheel.GetChild(i).gameObject);

			GameObject tire = Object.Instantiate(Resources.Load("tire/Tire" + wheelIndex), wheel) as GameObject;
			if (wheel.localPosition.x > 0)
			{
				Vector3 scale = tire.transform.localScale;
				tire.transform.localScale = new Vector3(-scale.x, scale.y, scale.z);
			}
		}
	}
}
