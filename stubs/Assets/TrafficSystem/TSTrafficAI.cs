// Replacement for the traffic-system asset's AI: steers along the lane points of its TSNavigation and reports steering, brake and throttle.
using UnityEngine;

/// <summary>
/// The AI only decides; the car (TSSimpleCar) or the pedestrian (PedestrianController) moves
/// itself from OnUpdateAI. A car holds the point it heads for (TSPoints.carwhoReserved) and brakes
/// for a point ahead held by another car, or for a dead end.
/// </summary>
[RequireComponent(typeof(TSNavigation))]
public class TSTrafficAI : MonoBehaviour
{
	public delegate void OnUpdateAIDelegate(float steering, float brake, float throttle, bool isUpSideDown);
	public delegate void GetCarSpeedDelegate(out float carSpeed);
	public delegate void OnCloserRangeDelegate();
	public delegate void OnFarRangeDelegate();

	public OnUpdateAIDelegate OnUpdateAI;
	public GetCarSpeedDelegate UpdateCarSpeed;
	public OnCloserRangeDelegate OnCloserRange;
	public OnFarRangeDelegate OnFarRange;

	public int ID;
	public bool crashed;
	public TSSimpleCar mySimpleCar;
	// Set by the spawner that made this car; its closerRange applies.
	public TSTrafficSpawner spawner;

	const float reachDistance = 3f;
	const int maxLookAhead = 8;

	TSNavigation nav;
	TSPoints target;
	bool needsJoin = true;
	bool isClose;

	void Awake()
	{
		nav = GetComponent<TSNavigation>();
		mySimpleCar = GetComponent<TSSimpleCar>();
	}

	void OnEnable()
	{
		crashed = false;
		isClose = false;
		needsJoin = true;
	}

	void FixedUpdate()
	{
		if (needsJoin && !JoinNearestPoint())
			return;
		Vector3 position = transform.position;
		float distance = FlatDistance(target.point, position);
		if (distance < reachDistance)
		{
			TSPoints next = nav.GetPoint(1);
			if (next != null && !IsHeldByOther(next))
			{
				nav.Advance();
				Reserve(next);
				distance = FlatDistance(target.point, position);
			}
		}

		float speed = 0f;
		if (UpdateCarSpeed != null)
			UpdateCarSpeed(out speed);

		// Brakes for a held point or a dead end within 8 units plus 1.5 s of travel.
		float lookDistance = 8f + Mathf.Abs(speed) * 1.5f;
		bool blocked = false;
		TSPoints last = target;
		for (int k = 1; k <= maxLookAhead; k++)
		{
			TSPoints p = nav.GetPoint(k);
			if (p == null)
			{
				blocked = FlatDistance(last.point, position) < lookDistance;
				break;
			}
			if (FlatDistance(p.point, position) > lookDistance)
				break;
			if (IsHeldByOther(p))
			{
				blocked = true;
				break;
			}
			last = p;
		}

		float steering = 0f;
		if (distance >= reachDistance)
		{
			Vector3 local = transform.InverseTransformPoint(target.point);
			steering = Mathf.Clamp(Mathf.Atan2(local.x, local.z) * Mathf.Rad2Deg / 45f, -1f, 1f);
		}
		float brake = blocked ? 1f : 0f;
		// The lane's limit is in km/h.
		float throttle = blocked || speed * 3.6f >= nav.currentMaxSpeed ? 0f : 1f;
		if (OnUpdateAI != null)
			OnUpdateAI(steering, brake, throttle, transform.up.y < 0f);

		if (spawner != null)
			CheckRange(position);
	}

	void CheckRange(Vector3 position)
	{
		Transform player = TSTrafficSpawner.Player();
		if (player == null)
			return;
		bool close = FlatDistance(player.position, position) < spawner.closerRange;
		if (close == isClose)
			return;
		isClose = close;
		if (close)
		{
			if (OnCloserRange != null)
				OnCloserRange();
		}
		else if (OnFarRange != null)
			OnFarRange();
	}

	/// <summary>
	/// Puts the AI on the lane point nearest to it, or the one after if that lies behind.
	/// </summary>
	bool JoinNearestPoint()
	{
		TSMainManager manager = nav.manager != null ? nav.manager : FindObjectOfType<TSMainManager>();
		if (manager == null)
			return false;
		Vector3 position = transform.position;
		int bestLane = -1;
		int bestPoint = 0;
		float best = float.MaxValue;
		for (int l = 0; l < manager.lanes.Length; l++)
		{
			TSPoints[] points = manager.lanes[l].points;
			for (int i = 0; i < points.Length; i++)
			{
				float d = FlatDistance(points[i].point, position);
				if (d < best)
				{
					best = d;
					bestLane = l;
					bestPoint = i;
				}
			}
		}
		if (bestLane < 0)
			return false;
		nav.SetPlace(manager, bestLane, bestPoint);
		if (Vector3.Dot(transform.forward, nav.GetPoint(0).point - position) < -0.5f && nav.GetPoint(1) != null)
			nav.Advance();
		Reserve(nav.GetPoint(0));
		needsJoin = false;
		return true;
	}

	void Reserve(TSPoints point)
	{
		if (target != null && target.carwhoReserved == this)
			target.carwhoReserved = null;
		target = point;
		target.carwhoReserved = this;
	}

	/// <summary>
	/// A reservation counts while its car is active and driving, or stopped with its AI off (as
	/// by an event trigger) within 10 units of the point. A car taken off the lanes (an arrest
	/// run) or parked by the spawner no longer holds it.
	/// </summary>
	public bool Holds(TSPoints point)
	{
		return point.carwhoReserved == this && gameObject.activeInHierarchy
			&& (enabled || FlatDistance(point.point, transform.position) < 10f);
	}

	bool IsHeldByOther(TSPoints point)
	{
		TSTrafficAI other = point.carwhoReserved;
		return other != null && other != this && other.Holds(point);
	}

	static float FlatDistance(Vector3 a, Vector3 b)
	{
		a.y = 0f;
		b.y = 0f;
		return Vector3.Distance(a, b);
	}
}
