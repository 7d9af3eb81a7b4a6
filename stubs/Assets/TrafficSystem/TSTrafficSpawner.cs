// Replacement for the traffic-system asset's spawner: keeps `amount` traffic cars on the lanes around the player.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cars are instances of the prefabs in `cars`, made as children of this object. Surplus cars are
/// parked (deactivated) rather than destroyed, so trafficCars may hold inactive cars. A car in an
/// arrest is never parked or moved.
/// </summary>
public class TSTrafficSpawner : MonoBehaviour
{
	public GameObject[] cars = new GameObject[0];
	public int amount = 10;
	public float closerRange = 20f;
	// Cars are placed within this distance of the player, and moved ahead once this far behind.
	public float maxDistance = 150f;
	public float spacing = 12f;
	public float checkInterval = 0.5f;
	public TSTrafficAI[] trafficCars = new TSTrafficAI[0];

	TSMainManager manager;
	float checkTime;

	void Start()
	{
		manager = FindObjectOfType<TSMainManager>();
	}

	void Update()
	{
		Transform player = Player();
		if (manager == null || player == null)
			return;

		int active = 0;
		foreach (TSTrafficAI car in trafficCars)
		{
			if (car.gameObject.activeSelf)
				active++;
		}
		for (int i = trafficCars.Length - 1; i >= 0 && active > amount; i--)
		{
			if (trafficCars[i].gameObject.activeSelf && IsFree(trafficCars[i]))
			{
				trafficCars[i].gameObject.SetActive(false);
				active--;
			}
		}
		for (int i = 0; i < trafficCars.Length && active < amount; i++)
		{
			if (!trafficCars[i].gameObject.activeSelf && Place(trafficCars[i], player, false))
				active++;
		}
		// New cars only while every car made so far is on the lanes: a parked car that found no
		// place means there is none for another.
		while (active < amount && active == trafficCars.Length && cars.Length > 0)
		{
			GameObject car = (GameObject)Instantiate(cars[UnityEngine.Random.Range(0, cars.Length)], transform);
			TSTrafficAI ai = car.GetComponent<TSTrafficAI>();
			ai.ID = trafficCars.Length;
			ai.spawner = this;
			Array.Resize(ref trafficCars, trafficCars.Length + 1);
			trafficCars[trafficCars.Length - 1] = ai;
			if (!Place(ai, player, false))
			{
				car.SetActive(false);
				break;
			}
			active++;
		}

		checkTime += Time.deltaTime;
		if (checkTime < checkInterval)
			return;
		checkTime = 0f;
		foreach (TSTrafficAI car in trafficCars)
		{
			if (!car.gameObject.activeSelf || !IsFree(car))
				continue;
			Vector3 offset = car.transform.position - player.position;
			offset.y = 0f;
			if (offset.magnitude > maxDistance && Vector3.Dot(offset, player.forward) < 0f)
				Place(car, player, true);
		}
	}

	bool IsFree(TSTrafficAI car)
	{
		return car.mySimpleCar == null || car.mySimpleCar.GetArrestStatus() == Config.ArrestStatusType.None;
	}

	/// <summary>
	/// Puts the car, restarted, on a random free lane point (not a sidewalk) between closerRange
	/// and maxDistance from the player (ahead of the player when `ahead`), at least `spacing` from any other car.
	/// </summary>
	bool Place(TSTrafficAI car, Transform player, bool ahead)
	{
		List<int> candidateLanes = new List<int>();
		List<int> candidatePoints = new List<int>();
		for (int l = 0; l < manager.lanes.Length; l++)
		{
			if (manager.lanes[l].vehicleType == TSLaneInfo.VehicleType.Pedestrians)
				continue;
			TSPoints[] points = manager.lanes[l].points;
			for (int i = 0; i < points.Length; i++)
			{
				Vector3 offset = points[i].point - player.position;
				offset.y = 0f;
				if (offset.magnitude < closerRange || offset.magnitude > maxDistance)
					continue;
				if (ahead && Vector3.Dot(offset, player.forward) <= 0f)
					continue;
				if (IsTaken(points[i]) || IsNearCar(points[i].point))
					continue;
				candidateLanes.Add(l);
				candidatePoints.Add(i);
			}
		}
		if (candidateLanes.Count == 0)
			return false;

		int pick = UnityEngine.Random.Range(0, candidateLanes.Count);
		TSPoints[] lane = manager.lanes[candidateLanes[pick]].points;
		int index = candidatePoints[pick];
		Vector3 direction = index + 1 < lane.Length ? lane[index + 1].point - lane[index].point : lane[index].point - lane[Mathf.Max(index - 1, 0)].point;
		direction.y = 0f;

		car.gameObject.SetActive(false);
		car.transform.position = lane[index].point;
		if (direction != Vector3.zero)
			car.transform.rotation = Quaternion.LookRotation(direction);
		Rigidbody body = car.GetComponent<Rigidbody>();
		if (body != null)
		{
			body.velocity = Vector3.zero;
			body.angularVelocity = Vector3.zero;
		}
		lane[index].carwhoReserved = car;
		car.gameObject.SetActive(true);
		return true;
	}

	static bool IsTaken(TSPoints point)
	{
		return point.carwhoReserved != null && point.carwhoReserved.Holds(point);
	}

	bool IsNearCar(Vector3 point)
	{
		foreach (TSTrafficAI car in trafficCars)
		{
			if (car.gameObject.activeSelf && (car.transform.position - point).sqrMagnitude < spacing * spacing)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Config.MyPlayer, or else the object tagged "Player".
	/// </summary>
	public static Transform Player()
	{
		if (Config.MyPlayer != null)
			return Config.MyPlayer.transform;
		GameObject player = GameObject.FindWithTag("Player");
		return player != null ? player.transform : null;
	}
}
