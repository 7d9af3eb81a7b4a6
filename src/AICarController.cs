/*
 * Drives an AI car by turning a target point into steer, gas and brake values that it writes into
 * a SimpleCarPhysic every frame. In FollowWaypoints mode the target is a randomly side-shifted
 * point at the current waypoint of a container, advanced when the car comes within a radius and
 * counted in laps; in ChasePlayer mode it is a point just ahead of targetChase. Update runs
 * Navigation, then raycast avoidance, then FeedRCC, then the stuck-reversal logic in Resetting.
 * Brake-zone triggers, player collisions and the optional ShakeoffMain and ArrestMain mission
 * components add braking, damage and crash state.
 */
using UnityEngine;

public class AICarController : MonoBehaviour
{
    public enum AIType
    {
        FollowWaypoints,
        ChasePlayer
    }
    [HeaderAttribute("CONFIG")]
    public AIType _AIType;
    public RCC_AIWaypointsContainer waypointsContainer;     // All waypoints will be stored in this variable. It will be assigned from editor.
    public LayerMask obstacleLayers = -1;       // LayerMask menu to detect raycasts.

    public int wideRayLength = 20;          // Wide angle raylength.
    public int tightRayLength = 20;         // Tight angle raylength.
    public int sideRayLength = 3;           // Side raylength.

    /// <summary>
    /// Base top speed in km/h; currentMaxSpeed is derived from it by factors of 0.5, 1.5 or 0.6 and
    /// reset back to it.
    /// </summary>
    public float originalMaxSpeed = 100f;       // Original maximum speed.
    public int nbLap = 1;
    [HeaderAttribute("WAYPOINT")]
    public int lap;
    public bool ignoreWaypointNow = false;  // Ignore waypoints if car detects obstacle.

    public int currentWaypoint = 0;     // Current waypoint.
    public float SteerATT = 1.5f;
    public float SteerACC = 0.3f;
    /// <summary>
    /// Width of the random lateral shift applied to each waypoint; the shift is centred, so 10
    /// gives roughly -5 to +5 along the waypoint's right axis.
    /// </summary>
    public int OffsetCheckpointPos = 10;
    public Transform targetChase;
    public bool CrashIfStoped = true;
    public bool AvoidObject = true;
    public bool canTroughObject = false;
    /// <summary>
    /// Seconds of chasing before IsGiveUp is set; counted down only in ChasePlayer mode.
    /// </summary>
    public float TimeBeforeGiveUp = 120;
    public bool WaitIfPlayerTooFar = false;

    public int nextWaypointPassRadius = 40;         // Distance to pass next waypoint. 
    public float currentMaxSpeed = 100f;                // Current max speed.
    [HeaderAttribute("REALTIME")]
    public float Speed;
    public float minSpdForCrash = 10f;
    public float BeginForward = 0f;

    /// <summary>
    /// Random factor from Utils.nbRandomSens that scales the small constant steer used while idle
    /// (x0.05) or crashed or finished (x0.02).
    /// </summary>
    float steerWhenFinish = 1;
    public Param2Point myParam2Point;
    public GameObject Gyrophare;
    SimpleCarPhysic carController;      // Main RCC script on car.

    float steerInput;           // Steer input that will be fed into RCC.
    float gasInput;             // Gas input that will be fed into RCC.
    float brakeInput;           // Brake input that will be fed into RCC.

    
    public bool IsCrashed;
    public bool IsFinnished,IsGiveUp,IsTransparent;

    // Crash
    [HeaderAttribute("CRASH")]
    public bool carCanCrash;
    public ParticleSystem crashedSmokes;

    float rayInput;             // Raycast inputs.

    bool raycasting;

    float resetTime;

    float countArreter;
    float countBegin = 0f;
    public float waitBegin;
    ShakeoffMain myShakeMain;
    ArrestMain myArrestMain;
    Transform myPlayer;
    public GameObject[] allCollider;
    /// <summary>
    /// Seconds of forced braking left; set by the chase checks, Resetting and player contact,
    /// counted down in FeedRCC.
    /// </summary>
    float ForceBrake;
    float ForceBrakeDelay;

    Rigidbody rigid;
    float maximumSpeedInBrakeZone;
    /// <summary>
    /// currentMaxSpeed converted to m/s; every change of currentMaxSpeed must recompute it, because
    /// Update clamps the rigidbody velocity with this value (100 km/h gives about 27.8 m/s).
    /// </summary>
    float maximumSpeedDiv36;
    bool inBrakeZone;

    void Awake()
    {
        myParam2Point = new Param2Point();
        carController = GetComponent<SimpleCarPhysic>();
        rigid = GetComponent<Rigidbody>();
        IsFinnished = false;
        IsCrashed = false;
        // The smoke system is prepared but hidden; GoingCrash activates it.
        crashedSmokes.EnableEmission(true);
        crashedSmokes.gameObject.SetActive(false);

        // Without an assigned target the car chases the player from Config.
        if (targetChase == null)
            targetChase = Config.MyPlayer.transform;
        steerWhenFinish = Utils.nbRandomSens();
        currentMaxSpeed = originalMaxSpeed;
        maximumSpeedDiv36 = currentMaxSpeed / 3.6f;
        myPlayer = Config.MyPlayer.transform;

    }
    void Start()
    {
        // A missing Mission object leaves both mission components null, and the collision handlers
        // check them before use.
        GameObject mission = GameObject.Find("Mission");
        myShakeMain = mission ? mission.GetComponent<ShakeoffMain>() : null;
        myArrestMain = mission ? mission.GetComponent<ArrestMain>() : null;

        if (_AIType == AIType.FollowWaypoints)
        {
            // Places the first checkpoint; FollowWaypoints mode needs waypointsContainer to hold
            // an entry at currentWaypoint. With OffsetCheckpointPos 10 the shift is
            // Utils.nbRandom(100)/10 minus 5.
            currentCheckpointPos = waypointsContainer.waypoints[currentWaypoint].position + waypointsContainer.waypoints[currentWaypoint].right * ((Utils.nbRandom(OffsetCheckpointPos * 10) / 10f) - OffsetCheckpointPos / 2f);
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Outside steps 1 and 9 the car just holds full brake with a slight steer; FeedRCC still
        // runs so the physics receives those values.
        if (Config.Step != 1 && Config.Step != 9)
        {
            steerInput = steerWhenFinish*0.05f;
            brakeInput = 1;
            gasInput = 0;
            FeedRCC();
            return;
        }

        // Rigidbody speed in m/s times 3.6 gives km/h, the unit of every speed threshold in this
        // class.
        Speed = rigid.velocity.magnitude * 3.6f;
        if (Speed > currentMaxSpeed)
        {
            // Hard cap: direction kept, magnitude set to the m/s limit, so the car never exceeds
            // currentMaxSpeed however the physics pushes it.
            rigid.velocity = rigid.velocity.normalized * maximumSpeedDiv36;
        }



        // Start delay: countBegin climbs to waitBegin and is snapped to it, after which this check
        // stays false and the AI runs.
        if (waitBegin != 0 && countBegin != waitBegin)
        {
            countBegin += Time.deltaTime;
            if (countBegin > waitBegin)
                countBegin = waitBegin;

            return;
        }
        // Time below 1 km/h accumulates across frames; past 9 seconds the car is crashed.
        if (Speed < 1f && !IsFinnished && CrashIfStoped)
        {
            countArreter += Time.deltaTime;
            if (countArreter > 9)
                GoingCrash();
        }
        // Navigation reads rayInput and ignoreWaypointNow before FixedRaycasts refreshes them, so
        // steering uses the previous frame's avoidance result.
        Navigation();

        // Raycasts are skipped while transparent; entering that state zeroes rayInput and
        // ignoreWaypointNow so no stale avoidance remains.
        if (!IsTransparent && AvoidObject)
            FixedRaycasts();
        FeedRCC();

        Resetting();
    }

    public Vector3 currentCheckpointPos = Vector3.zero;
    void Navigation()
    {
        // The physics script receives the km/h speed computed in Update.
        carController.speed = Speed;
        // A crashed or finished car coasts with low drag, full brake and no gas, skipping all
        // target logic.
        if (IsCrashed || IsFinnished)
        {
            rigid.drag = 0.3f;
            steerInput = steerWhenFinish * 0.02f;
            brakeInput = 1;
            gasInput = 0;
            return;
        }
        if (_AIType == AIType.FollowWaypoints)
        {
            // Fills myParam2Point's distanceXZ and angleXZ, which the steering and brake checks
            // below read.
            myParam2Point.calculParam(transform.position, currentCheckpointPos, transform.eulerAngles.y);
            if(WaitIfPlayerTooFar)
            {
                // When the player is over 90 units away the car drops to half speed and recovers
                // once the player is back within range.
                float myDist = Utils.DistanceFast(myPlayer.position, transform.position);
                if(myDist>90)
                {
                    // The equality checks make each speed change happen once per transition rather
                    // than every frame.
                    if (currentMaxSpeed == originalMaxSpeed)
                    {
                        currentMaxSpeed = originalMaxSpeed * 0.5f;
                        maximumSpeedDiv36 = currentMaxSpeed / 3.6f;
                    }
                }else
                {
                    if(currentMaxSpeed != originalMaxSpeed)
                    {
                        currentMaxSpeed = originalMaxSpeed;
                        maximumSpeedDiv36 = currentMaxSpeed / 3.6f;
                    }
                }
            }
        }
        else
        {
            // For BeginForward seconds the car aims 10 units ahead of itself instead of at the
            // target.
            if (BeginForward > 0)
            {
                BeginForward -= Time.deltaTime;
                myParam2Point.calculParam(transform.position, transform.position+transform.forward*10, transform.eulerAngles.y);
            }
            else
            {
                // Aims 3 units ahead of the target along its forward axis.
                myParam2Point.calculParam(transform.position, targetChase.position + targetChase.forward * 3f, transform.eulerAngles.y);
            }

            if (canTroughObject)
            {
                // Beyond 70 units on the ground plane the car goes transparent: 1.5x speed,
                // forward gear, reversal and avoidance state cleared, turned to face the target
                // and its colliders moved to layer 16; coming back within 70 restores speed and
                // layer 8. A car that has given up never turns transparent again.
                if (myParam2Point.distanceXZ > 70f && !IsTransparent && !IsGiveUp)
                {
                    IsTransparent = true;
                    currentMaxSpeed = originalMaxSpeed * 1.5f;
                    maximumSpeedDiv36 = currentMaxSpeed / 3.6f;
                    carController.direction = 1;
                    resetTime = 0f;
                    rayInput = 0;
                    ignoreWaypointNow = false;
                    transform.LookAt(targetChase.position);
                    for (int i = 0; i < allCollider.Length; i++)
                    {
                        allCollider[i].layer = 16;
                    }
                }else if(myParam2Point.distanceXZ < 70f && IsTransparent)
                {
                    IsTransparent = false;
                    currentMaxSpeed = originalMaxSpeed;
                    maximumSpeedDiv36 = currentMaxSpeed / 3.6f;
                    for (int i = 0; i < allCollider.Length; i++)
                    {
                        allCollider[i].layer = 8;
                    }
                }
            }

            if(!IsGiveUp)
            {
                // When the chase time runs out the base speed is cut permanently to 60%, e.g. 100
                // km/h becomes 60 km/h.
                TimeBeforeGiveUp -= Time.deltaTime;
                if(TimeBeforeGiveUp<0)
                {
                    IsGiveUp = true;
                    originalMaxSpeed *= 0.6f;
                    currentMaxSpeed = originalMaxSpeed;
                    maximumSpeedDiv36 = currentMaxSpeed / 3.6f;
                }
            }

            // Above 20 km/h with the target within 20 units and more than 25 degrees off-axis, a
            // 0.2 s forced brake pulse is queued.
            if (Speed > 20f && myParam2Point.distanceXZ < 20f && Mathf.Abs(myParam2Point.angleXZ) > 25f)
            {
                ForceBrake = 0.2f;
            }
            // Above 120 km/h, with no obstacle steering, the target within 30 units and a
            // noticeable steer, a longer 0.5 s brake pulse is queued.
            if(Speed>120 && rayInput == 0 && myParam2Point.distanceXZ < 30 && Mathf.Abs(steerInput) > 0.06f)
            {
                ForceBrake = 0.5f;
            }
        }
        // 55 degrees or more off-axis gives full lock; 27.5 degrees gives 0.5.
        float steerInputWaypoints = Mathf.Clamp(myParam2Point.angleXZ / 55f, -1f, 1f);

        // In reverse (direction -1) both waypoint and avoidance steering are inverted, and
        // avoidance never overrides the waypoint.
        if (carController.direction == 1)
        {
            // While an obstacle dominates, waypoint steering is dropped and only the raycast value
            // steers.
            if (!ignoreWaypointNow)
            {
                steerInput = Mathf.Clamp((steerInputWaypoints + rayInput), -1f, 1f);
            }
            else
            {
                steerInput = Mathf.Clamp((rayInput), -1f, 1f);
            }
        }
        else
        {
            steerInput = Mathf.Clamp((-steerInputWaypoints - rayInput), -1f, 1f);
        }
        if (!inBrakeZone)
        {
            // Cornering brake at 25 km/h or more: steer 1 gives 0.65, steer 0.5 gives 0.325;
            // lighter steering never brakes.
            if (Speed >= 25f && Mathf.Abs(steerInput) > 0.3f)
            {
                brakeInput = Mathf.Lerp(0f, .65f, Mathf.Abs(steerInput));
            }
            else
            {
                brakeInput = 0f;
            }
        }
        else
        {
            // Inside a brake zone brake rises with overspeed and Mathf.Lerp clamps it: target 50
            // km/h at 75 km/h gives 0.5, at 100 km/h or more gives 1, at or below 50 gives 0.
            brakeInput = Mathf.Lerp(0f, 1f, (Speed - maximumSpeedInBrakeZone) / maximumSpeedInBrakeZone);
        }

        if (!inBrakeZone)
        {
            gasInput = 1f;
        }
        else
        {
            // Gas fades linearly to zero as speed reaches the zone's target: at 25 of 50 km/h it
            // is 0.5.
            gasInput = Mathf.Lerp(1f, 0f, Speed / maximumSpeedInBrakeZone);
        }

        if (_AIType == AIType.FollowWaypoints)
        {
            // The checkpoint is moved to the car's height before the car-local distance is taken,
            // so only ground-plane distance counts against nextWaypointPassRadius.
            if ((transform.InverseTransformPoint(new Vector3(currentCheckpointPos.x, transform.position.y, currentCheckpointPos.z))).magnitude < nextWaypointPassRadius)
            {
                currentWaypoint++;

                // Wrapping past the last waypoint completes a lap; with nbLap 1 the first wrap
                // finishes the race and currentWaypoint is left past the end, which the
                // IsFinnished guard keeps from being indexed.
                if (currentWaypoint >= waypointsContainer.waypoints.Count)
                {
                    lap++;
                    if (lap >= nbLap)
                    {
                        IsFinnished = true;
                    }
                    else
                    {
                        currentWaypoint = 0;
                    }
                }
                // Assigning new waypoint.
                if (!IsFinnished)
                    currentCheckpointPos = waypointsContainer.waypoints[currentWaypoint].position+ waypointsContainer.waypoints[currentWaypoint].right* ((Utils.nbRandom(OffsetCheckpointPos*10) / 10f)-OffsetCheckpointPos/2f);

            }
        }

    }

    // Reversing if front of AI is blocked by obstacle.
    void Resetting()
    {
        // Stuck time grows only while nearly stopped and not moving forward; it is not cleared
        // until the car switches back to forward.
        if (Speed <= 5f)
        {
            if (transform.InverseTransformDirection(rigid.velocity).z < 1f)
            {
                resetTime += Time.deltaTime;
            }
        }

        // After 2 seconds stuck the car switches to reverse.
        if (resetTime >= 2f && carController.direction == 1)
        {
            carController.direction = -1;
        }

        // Reverse ends once stuck time reaches 4 seconds or speed reaches 20 km/h; then the car
        // goes forward again with a 0.2 s brake pulse and the timer restarts.
        if (resetTime >= 4f || Speed >= 20f)
        {
            if (carController.direction == -1)
            {
                carController.direction = 1;
                ForceBrake = 0.2f;
                resetTime = 0f;
            }
        }

    }

    void FixedRaycasts()
    {
        // Car's forward direction in world space; each ray rotates it about the car's up axis,
        // positive angles to the right.
        Vector3 raycastDirection = transform.TransformDirection(new Vector3(0f, 0f, 1f));
        // Rays start 0.8 units above the first front wheel.
        Vector3 raycastPoint = new Vector3(transform.localPosition.x, (carController.FrontWheels[0].transform.position.y + .8f), transform.localPosition.z);
        // Debug lines are drawn white every frame and redrawn red for each ray that hits.
        Debug.DrawRay(raycastPoint, (Quaternion.AngleAxis(25f, transform.up) * raycastDirection) * wideRayLength, Color.white);
        Debug.DrawRay(raycastPoint, (Quaternion.AngleAxis(-25f, transform.up) * raycastDirection) * wideRayLength, Color.white);
        Debug.DrawRay(raycastPoint, (Quaternion.AngleAxis(7f, transform.up) * raycastDirection) * tightRayLength, Color.white);
        Debug.DrawRay(raycastPoint, (Quaternion.AngleAxis(-7f, transform.up) * raycastDirection) * tightRayLength, Color.white);
        Debug.DrawRay(raycastPoint, (Quaternion.AngleAxis(90f, transform.up) * raycastDirection) * sideRayLength, Color.white);
        Debug.DrawRay(raycastPoint, (Quaternion.AngleAxis(-90f, transform.up) * raycastDirection) * sideRayLength, Color.white);

        RaycastHit hit;
        float wideRightRay;
        bool wideRightRayBool;

        // Hits on trigger colliders or on anything under this car's own root are ignored.
        if (Physics.Raycast(raycastPoint, Quaternion.AngleAxis(25f, transform.up) * raycastDirection, out hit, wideRayLength, obstacleLayers) && !hit.collider.isTrigger && hit.transform.root != transform)
        {
            Debug.DrawRay(raycastPoint, (Quaternion.AngleAxis(25f, transform.up) * raycastDirection) * wideRayLength, Color.red);

            // Right-side hits give negative values (steer left), scaled by closeness: a wide hit
            // at 5 of 20 units gives Lerp(-0.5, 0, 0.25) = -0.375, at full length 0.
            wideRightRay = Mathf.Lerp(-.5f, 0f, hit.distance / wideRayLength);
            wideRightRayBool = true;
        }
        else
        {
            wideRightRay = 0f;
            wideRightRayBool = false;
        }

        float wideLeftRay;
        bool wideLeftRayBool;
        if (Physics.Raycast(raycastPoint, Quaternion.AngleAxis(-25f, transform.up) * raycastDirection, out hit, wideRayLength, obstacleLayers) && !hit.collider.isTrigger && hit.transform.root != transform)
        {
            Debug.DrawRay(raycastPoint, (Quaternion.AngleAxis(-25f, transform.up) * raycastDirection) * wideRayLength, Color.red);

            // Left-side hits mirror the right side with positive values (steer right).
            wideLeftRay = Mathf.Lerp(.5f, 0f, hit.distance / wideRayLength);
            wideLeftRayBool = true;
        }
        else
        {
            wideLeftRay = 0f;
            wideLeftRayBool = false;
        }

        float tightRightRay;
        bool tightRightRayBool;
        if (Physics.Raycast(raycastPoint, Quaternion.AngleAxis(7f, transform.up) * raycastDirection, out hit, tightRayLength, obstacleLayers) && !hit.collider.isTrigger && hit.transform.root != transform)
        {
            Debug.DrawRay(raycastPoint, (Quaternion.AngleAxis(7f, transform.up) * raycastDirection) * tightRayLength, Color.red);

            // Tight rays weigh up to 1, double the wide rays, since they point nearly straight
            // ahead.
            tightRightRay = Mathf.Lerp(-1f, 0f, hit.distance / tightRayLength);
            tightRightRayBool = true;
        }
        else
        {
            tightRightRay = 0f;
            tightRightRayBool = false;
        }

        float tightLeftRay;
        bool tightLeftRayBool;
        if (Physics.Raycast(raycastPoint, Quaternion.AngleAxis(-7f, transform.up) * raycastDirection, out hit, tightRayLength, obstacleLayers) && !hit.collider.isTrigger && hit.transform.root != transform)
        {
            Debug.DrawRay(raycastPoint, (Quaternion.AngleAxis(-7f, transform.up) * raycastDirection) * tightRayLength, Color.red);

            tightLeftRay = Mathf.Lerp(1f, 0f, hit.distance / tightRayLength);
            tightLeftRayBool = true;
        }
        else
        {
            tightLeftRay = 0f;
            tightLeftRayBool = false;
        }

        float hardRightRay;
        bool hardRightRayBool;
        if (Physics.Raycast(raycastPoint, Quaternion.AngleAxis(90f, transform.up) * raycastDirection, out hit, sideRayLength, obstacleLayers) && !hit.collider.isTrigger && hit.transform.root != transform)
        {
            Debug.DrawRay(raycastPoint, (Quaternion.AngleAxis(90f, transform.up) * raycastDirection) * sideRayLength, Color.red);

            // Side rays are short but weigh up to 1 for obstacles alongside the car.
            hardRightRay = Mathf.Lerp(-1f, 0f, hit.distance / sideRayLength);
            hardRightRayBool = true;
        }
        else
        {
            hardRightRay = 0f;
            hardRightRayBool = false;
        }

        float hardLeftRay;
        bool hardLeftRayBool;
        if (Physics.Raycast(raycastPoint, Quaternion.AngleAxis(-90f, transform.up) * raycastDirection, out hit, sideRayLength, obstacleLayers) && !hit.collider.isTrigger && hit.transform.root != transform)
        {
            Debug.DrawRay(raycastPoint, (Quaternion.AngleAxis(-90f, transform.up) * raycastDirection) * sideRayLength, Color.red);

            hardLeftRay = Mathf.Lerp(1f, 0f, hit.distance / sideRayLength);
            hardLeftRayBool = true;
        }
        else
        {
            hardLeftRay = 0f;
            hardLeftRayBool = false;
        }

        // Any one of the six hits counts as raycasting.
        if (wideRightRayBool || wideLeftRayBool || tightRightRayBool || tightLeftRayBool || hardRightRayBool || hardLeftRayBool)
        {
            raycasting = true;
        }
        else
        {
            raycasting = false;
        }
        // Opposite sides cancel; one side alone sums to at most 2.5 in magnitude, and Navigation
        // clamps the total to -1..1.
        if (raycasting)
            rayInput = wideRightRay + tightLeftRay + tightRightRay + wideLeftRay + hardRightRay + hardLeftRay;
        else
            rayInput = 0f;

        // Only a net push above 0.1 makes Navigation drop waypoint steering.
        if (raycasting && Mathf.Abs(rayInput) > .1f)
        {
            ignoreWaypointNow = true;
        }
        else
        {
            ignoreWaypointNow = false;
        }

    }

    void FeedRCC()
    {
            // Gas is signed by direction and faded near top speed: Lerp(10, 0, t) clamped to 0..1
            // stays 1 up to 90% of currentMaxSpeed, e.g. 95 of 100 km/h gives 0.5, and reaches 0
            // at the limit.
            carController.gasInput = carController.direction * gasInput * Mathf.Clamp01(Mathf.Lerp(10f, 0f, Speed / currentMaxSpeed));
            // When the applied steer points the other way from the request, it first returns
            // toward zero at SteerATT per second, stopping exactly at zero.
            if (Mathf.Sign(carController.steerInput) != Mathf.Sign(steerInput))
            {
                if (carController.steerInput < 0)
                {
                    carController.steerInput += Time.deltaTime * SteerATT;
                    if (carController.steerInput > 0)
                        carController.steerInput = 0;
                }
                else if (carController.steerInput > 0)
                {
                    carController.steerInput -= Time.deltaTime * SteerATT;
                    if (carController.steerInput < 0)
                        carController.steerInput = 0;
                }
            }
            // The applied steer then grows toward the request at SteerACC per second without
            // overshooting; with 0.3 reaching 0.6 takes 2 seconds. A smaller request than the
            // current steer is not lowered here.
            if (Mathf.Abs(carController.steerInput) < Mathf.Abs(steerInput))
            {
                if (carController.steerInput < steerInput)
                {
                    carController.steerInput += Time.deltaTime * SteerACC;
                    if (carController.steerInput > steerInput)
                        carController.steerInput = steerInput;
                }
                else if (carController.steerInput > steerInput)
                {
                    carController.steerInput -= Time.deltaTime * SteerACC;
                    if (carController.steerInput < steerInput)
                        carController.steerInput = steerInput;
                }
            }

            // While a forced brake is pending, brake 200 is applied only when the wheels are
            // nearly straight; otherwise carController.brakeInput is not written this frame.
            if(ForceBrake>0)
            {
                ForceBrake -= Time.deltaTime;
                if(Mathf.Abs(carController.steerInput)<0.1f)
                    carController.brakeInput = 200f;
            }else
                carController.brakeInput = brakeInput;
        
    }


    void OnTriggerEnter(Collider col)
    {
        // Entering an RCC_AIBrakeZone switches Navigation to the zone's target speed.
        if (col.gameObject.GetComponent<RCC_AIBrakeZone>())
        {
            inBrakeZone = true;
            maximumSpeedInBrakeZone = col.gameObject.GetComponent<RCC_AIBrakeZone>().targetSpeed;
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.GetComponent<RCC_AIBrakeZone>())
        {
            // Leaving clears the zone; the zero speed is then unused because Navigation checks
            // inBrakeZone first.
            inBrakeZone = false;
            maximumSpeedInBrakeZone = 0f;
        }
    }

    void OnCollisionEnter(Collision col)
    {
        // A hit by the player faster than minSpdForCrash, in relative velocity, crashes the car
        // when carCanCrash is set.
        if (carCanCrash && col.gameObject.CompareTag("Player"))
        {
            if(col.relativeVelocity.magnitude > minSpdForCrash)
            {
                GoingCrash();
            }
        }
        if (myShakeMain && col.gameObject.CompareTag("Player"))
        {
            // Each new player contact picks the length of the brake pulse applied during that
            // contact: 0.2 s plus Utils.nbRandom(8)/10.
            ForceBrakeDelay = (0.2f + (Utils.nbRandom(8)/10f));
        }
    }

    void OnCollisionStay(Collision col)
    {
        // With ShakeoffMain present every frame of player contact reports damage and re-arms the
        // brake pulse; otherwise ArrestMain, if present, receives the damage.
        if (myShakeMain && col.gameObject.CompareTag("Player"))
        {
            myShakeMain.GetCarDamage();
            ForceBrake = ForceBrakeDelay;
        }else if(myArrestMain && col.gameObject.CompareTag("Player"))
        {
            myArrestMain.SetCarDamage();
        }
    }

    void GoingCrash()
    {
        // Crashing happens once; later calls return without restarting sound or smoke.
        if (IsCrashed)
            return;
        carController.audioSource.Stop();

        IsCrashed = true;
        crashedSmokes.gameObject.SetActive(true);
        crashedSmokes.EnableEmission(true);
        crashedSmokes.GetComponent<AudioSource>().Play();


    }

    public void ForceFinnish()
    {

        // The optional Gyrophare object is switched off before the car is marked finished, after
        // which Navigation only coasts.
        if (Gyrophare)
        {
            Gyrophare.SetActive(false);
        }
        IsFinnished = true;
    }
    public void ForceFinnishCrashed()
    {
        // Crashes the car through GoingCrash, which also makes Navigation coast.
        GoingCrash();
    }

}
