/*
 * Drives a traffic car in one of two modes: a cheap kinematic imposter that moves its own
 * transform and follows the ground with a throttled raycast, or a real Rigidbody on wheel
 * colliders. TSTrafficAI sends steering, brake and throttle through the OnAIUpdate callback hooked
 * in Start, and its near and far range callbacks swap modes through MakeItReal. FixedUpdate runs
 * the traffic path, or, while the arrest status is Run, a path that only reads speed while the
 * arrest controller drives the wheels through OnAIUpdateArrest. Some collisions mark the car
 * crashed, which forces real physics and locks the controls into braking.
 */
using UnityEngine;
using System.Xml.Serialization;

public class TSSimpleCar : MonoBehaviour
{

    //--------------------
    //--- POLICEDRIFT ----
    //--------------------    
    [HeaderAttribute("POLICEDRIFT")]
    public bool CanBeArrested;
    /// <summary>
    /// Decides which update path FixedUpdate takes; set it through SetArrestStatus so the AI
    /// components are switched along with it.
    /// </summary>
    public Config.ArrestStatusType ArrestStatus;
    public GameObject ArrestBeacon;
    public Renderer ArrestBeaconRenderer;
    public ArrestationMain myArrestMission;

    //--------------------
    //--- GENERAL ----
    //--------------------    
    [HeaderAttribute("GENERAL")]
    public WheelCollider[] FrontWheels = new WheelCollider[0];
    public WheelCollider[] BackWheels = new WheelCollider[0];
    public bool superSimplePhysics;
    public GameObject RealCar;
    public GameObject ImposterCar;
    /// <summary>
    /// Base cap; UpdateMaxSpeed derives currentMaxSpeed from it, so the default 13 becomes 19.89 on
    /// fast roads.
    /// </summary>
    public float MaxSpeed = 13f; //-- Max a way we want to go.
    public float currentMaxSpeed = 13f;
    public float mySpeed;
    /// <summary>
    /// Set by each AI update; when true, the traffic update takes the real-body branch even in
    /// imposter mode.
    /// </summary>
    private bool upSideDown = false;

    public bool carCanCrash;
    public bool isBreaking = false;//-- Trigger for indicator
    //--------------------
    //--- REAL ----
    //--------------------    
    [HeaderAttribute("REAL")]
    public float EngineTorque = 600f;
    public float maxAcceleration = 5f;
    public float brakeTorque = 400f;

    //--------------------
    //--- IMPOSTER ----
    //--------------------    
    [HeaderAttribute("IMPOSTER")]
    public float vitesseXZ_imposter = 0f;//--Actual current speed
    /// <summary>
    /// Scaled by 50 in Awake, so the default 0.1 becomes 5 speed units per second.
    /// </summary>
    public float accXZ_imposter = 0.1f;//--Acceleration
    public float goalVitesseXZ_imposter = 0f;//--Reach speed
    public float turnSpeed_imposter = 3f;
    //--------------------
    //--- CRASH ----
    //--------------------    
    [HeaderAttribute("CRASH")]
    public float minSpdForCrash = 10f;
    public bool crashed = false;
    public ParticleSystem crashedSmokes;
    public Transform heliSplash;


    int layerMask = 57856;
    /// <summary>
    /// Seconds between ground raycasts in imposter mode.
    /// </summary>
    private float RefreshTime = 0.15f;




    //--------------------
    //--- DIVERS ----
    //--------------------    
    [HeaderAttribute("DIVERS")]
    public Transform CoM;

    private Rigidbody body;
    private float steering;
    private Transform myTransform;
    private TSTrafficAI trafficAI;
    private TSNavigation trafficNav;
    public ArrestAiController arrestAI;
    private float lastSpeed;
    private float myAccel;
    private AudioSource audioSource;

    private Vector3 currentSpeed_imposter;
    private RaycastHit groundHit;
    private float groundDistance;
    private float countRefreshTime;
    private bool isPause;

    void Awake()
    {
        // Scaling runs once per Awake, so the default turn speed of 3 becomes 150 degrees per
        // second at full steering.
        accXZ_imposter *= 50f;
        turnSpeed_imposter *= 50f;

        myTransform = transform;
        body = GetComponent<Rigidbody>();
        trafficAI = GetComponent<TSTrafficAI>();
        trafficNav = GetComponent<TSNavigation>();
        arrestAI = GetComponent<ArrestAiController>();

        audioSource = GetComponent<AudioSource>();

        // The beacon starts hidden.
        if (ArrestBeacon)
        {
            this.ArrestBeacon.gameObject.SetActive(false);
        }
    }

    void Start()
    {
        // Start runs after Awake, so trafficAI is already fetched; a TSTrafficAI component is
        // required here.
        trafficAI.OnUpdateAI += OnAIUpdate;
        trafficAI.UpdateCarSpeed += UpdateCarSpeed;
        // These two are assigned, not added, so they replace any handler set before.
        trafficAI.OnCloserRange = OnCloserRange;
        trafficAI.OnFarRange = OnFarRange;
    }

    void OnEnable()
    {
        // Every enable starts in imposter mode with no arrest status. MakeItReal(false) copies the
        // body speed into vitesseXZ_imposter, and a later line of this method overwrites it.
        MakeItReal(false);
        SetArrestStatus(Config.ArrestStatusType.None);

        // CoM position is scaled per axis by the object's scale, e.g. a CoM at (0, 0.5, 0) with
        // scale 2 gives (0, 1, 0).
        body.centerOfMass = new Vector3(
            CoM.localPosition.x * transform.localScale.x,
            CoM.localPosition.y * transform.localScale.y,
            CoM.localPosition.z * transform.localScale.z);

        crashed = false;
        crashedSmokes.EnableEmission(false);
        crashedSmokes.gameObject.SetActive(false);

        UpdateMaxSpeed();
        vitesseXZ_imposter = currentMaxSpeed / 2f;
        // Staggers the ground raycasts by ID: with ID 5 the counter starts at 0.075 + 0.15 =
        // 0.225, so the first update casts and leaves 0.075 plus that step, offsetting this car's
        // phase from others. A large ID can cast on several updates in a row until the surplus
        // drains.
        countRefreshTime = trafficAI.ID * RefreshTime / 10f + RefreshTime;
    }

    private void UpdateMaxSpeed()
    {
        // A nav limit above 500 raises the cap by 53 percent.
        if (trafficNav.currentMaxSpeed > 500)
            currentMaxSpeed = MaxSpeed * 1.53f;
        else currentMaxSpeed = MaxSpeed;
    }

    void FixedUpdate()
    {
        // In Run the arrest controller drives the wheels, so only speed and engine pitch are
        // updated here.
        if (ArrestStatus == Config.ArrestStatusType.Run)
            UpdateCarArrest(Time.fixedDeltaTime);
        else
            UpdateCarTraffic(Time.fixedDeltaTime);
    }

    void UpdateCarTraffic(float deltaTime)
    {
        //--------------------------------------------
        //------------------ IMPOSTER ----------------
        //--------------------------------------------		
        if (!crashed && superSimplePhysics && !upSideDown)
        {
            // Yaw turns in proportion to the raw steering value.
            myTransform.Rotate(new Vector3(0f, turnSpeed_imposter * deltaTime * steering, 0f));

            // Goal speed falls with steering: steering 0.3 gives 1 - 0.6 = 0.4 of the cap, and any
            // steering of 0.4 or more hits the 0.2 floor.
            if (isBreaking || isPause)
                goalVitesseXZ_imposter = 0f;
            else
                goalVitesseXZ_imposter = currentMaxSpeed * Mathf.Clamp(1f - Mathf.Abs(steering * 2f), 0.2f, 1f);
            if (vitesseXZ_imposter < goalVitesseXZ_imposter)
            {
                vitesseXZ_imposter += accXZ_imposter * deltaTime;
                if (vitesseXZ_imposter > goalVitesseXZ_imposter)
                    vitesseXZ_imposter = goalVitesseXZ_imposter;
            }
            else if (vitesseXZ_imposter > goalVitesseXZ_imposter)
            {
                // Slowing down runs at twice the acceleration rate.
                vitesseXZ_imposter -= accXZ_imposter * deltaTime * 2f;
                if (vitesseXZ_imposter < goalVitesseXZ_imposter)
                    vitesseXZ_imposter = goalVitesseXZ_imposter;
            }
            vitesseXZ_imposter = Mathf.Clamp(vitesseXZ_imposter, 0f, currentMaxSpeed);

            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so this matches
            // deltaTime.
            countRefreshTime += Time.deltaTime;
            if (countRefreshTime >= RefreshTime)
            {
                countRefreshTime -= RefreshTime;

                // The ray starts one unit above the pivot and reaches five units down; a miss
                // counts as the full 5.
                if (Physics.Raycast(myTransform.position + myTransform.up, -myTransform.up, out groundHit, 5, layerMask))
                    groundDistance = groundHit.distance;
                else groundDistance = 5;
            }

            // Heading comes from yaw: yaw 0 moves along +z, yaw 90 along +x.
            currentSpeed_imposter.x = vitesseXZ_imposter * CosSinFast.Sine(myTransform.eulerAngles.y * Mathf.Deg2Rad);
            currentSpeed_imposter.z = vitesseXZ_imposter * CosSinFast.Cose(myTransform.eulerAngles.y * Mathf.Deg2Rad);

            // Pulls the pivot toward a ray distance of 1, i.e. onto the ground: 1.2 gives -2 units
            // per second, 0.8 gives +2, a miss gives -40.
            float coef = groundDistance - 1;
            currentSpeed_imposter.y = -coef * 10;

            myTransform.position += currentSpeed_imposter * deltaTime;

            // Blends the up axis toward the last ground normal at rate 4 per second instead of
            // snapping.
            Quaternion tilt = Quaternion.FromToRotation(myTransform.up, groundHit.normal) * myTransform.rotation;
            myTransform.rotation = Quaternion.Lerp(transform.rotation, tilt, deltaTime * 4);

            mySpeed = vitesseXZ_imposter;
            lastSpeed = mySpeed;
        }
        else //----------------- REAL -------------------
        {
            mySpeed = body.velocity.magnitude;

            // Acceleration is speed change per second; above maxAcceleration drag grows 5 per
            // second, otherwise it drifts down toward 0.1.
            myAccel = (mySpeed - lastSpeed) / deltaTime;
            if (myAccel > maxAcceleration)
            {
                body.drag += 5f * deltaTime;
            }
            else if (body.drag > 0.1f)
            {
                body.drag -= 5f * deltaTime;
            }
            // Drag never goes below speed / 125, e.g. 0.2 at speed 25.
            if (body.drag < mySpeed / 125)
            {
                body.drag = mySpeed / 125;
            }
            lastSpeed = mySpeed;
        }

        if (audioSource.enabled)
        {
            // Pitch is 0.75 at rest and 1.75 at MaxSpeed, reaching the cap of 2 at 1.25 times
            // MaxSpeed.
            audioSource.pitch = (Mathf.Abs(mySpeed / MaxSpeed) + 0.75f);
            if (audioSource.pitch > 2f)
                audioSource.pitch = 2f;
        }
    }

    void UpdateCarArrest(float deltaTime)
    {
        mySpeed = body.velocity.magnitude;

        if (audioSource.enabled)
        {
            audioSource.pitch = (Mathf.Abs(mySpeed / MaxSpeed) + 0.75f);
            if (audioSource.pitch > 2f)
                audioSource.pitch = 2f;
        }
    }

    public void OnAIUpdate(float steering, float brake, float throttle, bool isUpSideDown)
    {
        // The cap is refreshed on each AI update, since the road limit can change.
        UpdateMaxSpeed();
        upSideDown = isUpSideDown;
        this.steering = steering;

        // Full lock is 45 degrees; only the wheel angle is clamped, the imposter turn uses
        // this.steering as given.
        float angleMaxWheel = 45f * Mathf.Clamp(steering, -1, 1);//--Steering Angle
        float brakeForce = brakeTorque * brake; //-- Use Brake
        float motorForce = EngineTorque * throttle;	//-- Use gas

        // Negative throttle gives no reverse; only the brake slows the car.
        if (motorForce < 0)
            motorForce = 0;

        // A crashed car gets full brake and no drive or steering on the wheels.
        if (crashed)
        {
            angleMaxWheel = 0;
            brakeForce = brakeTorque * 1;
            motorForce = 0;
            throttle = 0;
            steering = 0;
        }

        if (isPause)
        {
            brakeForce = brakeTorque * 1;
            motorForce = 0;
        }

        //------------------------------
        //--- Loop through wheels  -----
        //------------------------------
        if (!superSimplePhysics)
        {
            for (int i = 0; i < FrontWheels.Length; i++)
            {
                FrontWheels[i].steerAngle = angleMaxWheel;
                FrontWheels[i].brakeTorque = brakeForce;
            }

            for (int i = 0; i < BackWheels.Length; i++)
            {
                // Drive is cut at the cap, e.g. at speed 13.5 with a cap of 13 the rear wheels
                // coast.
                if (mySpeed < currentMaxSpeed)
                    BackWheels[i].motorTorque = motorForce; //-- Apply Engine gas
                else BackWheels[i].motorTorque = 0;
                BackWheels[i].brakeTorque = brakeForce; //-- Apply Engine brake	
            }
        }

        // isBreaking drops the imposter goal speed to zero and drives the indicator.
        if (brake > 0)
            isBreaking = true;
        else isBreaking = false;

    }

    /// <summary>
    /// Arrest driving has a 30 degree lock, no speed cap, no pause check, 1.3 times rear torque,
    /// and 150 times brakeTorque once crashed.
    /// </summary>
    public void OnAIUpdateArrest(float steering, float brake, float throttle)
    {
        float angleMaxWheel = 30f * Mathf.Clamp(steering, -1, 1);//--Steering Angle
        float brakeForce = brakeTorque * brake; //-- Use Brake
        float motorForce = EngineTorque * throttle;	//-- Use gas

        if (crashed)
        {
            angleMaxWheel = 0;
            brakeForce = brakeTorque * 150;
            motorForce = 0;
            throttle = 0;
            steering = 0;
        }

        //------------------------------
        //--- Loop through wheels  -----
        //------------------------------
        for (int i = 0; i < FrontWheels.Length; i++)
        {
            FrontWheels[i].steerAngle = angleMaxWheel;
            FrontWheels[i].brakeTorque = brakeForce;
        }

        for (int i = 0; i < BackWheels.Length; i++)
        {
            BackWheels[i].motorTorque = motorForce * 1.3f;
            BackWheels[i].brakeTorque = brakeForce; //-- Apply Engine brake	
        }

        if (brake > 0)
            isBreaking = true;
        else isBreaking = false;

    }






    /// <summary>
    /// The player coming near switches to real physics, except when already real, running an
    /// arrest, or crashed.
    /// </summary>
    void OnCloserRange()
    {
        if (!superSimplePhysics || ArrestStatus == Config.ArrestStatusType.Run || crashed)
            return;

        MakeItReal(true);
    }
    /// <summary>
    /// The mirror case: going far switches back to the imposter under the same exceptions.
    /// </summary>
    void OnFarRange()
    {
        if (superSimplePhysics || ArrestStatus == Config.ArrestStatusType.Run || crashed)
            return;

        MakeItReal(false);
    }

    void MakeItReal(bool yes)
    {
        RealCar.SetActive(yes);
        ImposterCar.SetActive(!yes);

        // Speed carries across the switch. The real body takes the imposter velocity vector, once
        // it is no longer kinematic, and the imposter takes only the body's speed magnitude.
        if (yes)
        {
            body.isKinematic = false;
            body.velocity = currentSpeed_imposter;
        }
        else vitesseXZ_imposter = body.velocity.magnitude;

        superSimplePhysics = !yes;
        body.isKinematic = !yes;
    }

    /// <summary>
    /// Reports speed to the AI divided by 1.5.
    /// </summary>
    public void UpdateCarSpeed(out float carSpeed)
    {
        carSpeed = mySpeed / 1.5f;
    }


    /// <summary>
    /// A player hit crashes only with carCanCrash and a relative speed above minSpdForCrash; a
    /// traffic car hit crashes at any speed. Both need status None, and the crash forces real
    /// physics so the body can react.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            if (carCanCrash)
            {
                if (col.relativeVelocity.magnitude > minSpdForCrash)
                {
                    if (ArrestStatus == Config.ArrestStatusType.None)
                    {
                        GoingCrash();
                        if (superSimplePhysics) MakeItReal(true);
                    }
                }
            }
        }

        if (col.gameObject.CompareTag("TrafficCar"))
        {
            if (ArrestStatus == Config.ArrestStatusType.None)
            {
                GoingCrash();
                if (superSimplePhysics) MakeItReal(true);
            }
        }
    }

    void OnCollisionStay(Collision col)
    {

        // Damage is reported on every physics step of contact with the player, in any status other
        // than None, when a mission is set.
        if (ArrestStatus != Config.ArrestStatusType.None && myArrestMission)
            if (col.gameObject.CompareTag("Player"))
            {
                myArrestMission.SetCarDamage();
            }
    }

    public void ForceFinnishCrashed(bool iswater)
    {
        // A water crash spawns the splash prefab, loaded by name from Resources, at the smoke
        // position.
        if (iswater)
            Instantiate(Resources.Load("WatterSplash"), crashedSmokes.transform.position, Quaternion.identity);
        GoingCrash();
    }

    void GoingCrash()
    {
        // Repeat calls do nothing, so the sound and smoke start once.
        if (crashed)
            return;
        audioSource.Stop();
        crashed = true;
        // The AI is told as well, so it can stop driving the car.
        trafficAI.crashed = true;
        crashedSmokes.gameObject.SetActive(true);
        crashedSmokes.EnableEmission(true);
        crashedSmokes.GetComponent<AudioSource>().Play();
    }

    public void SetArrestStatus(Config.ArrestStatusType s)
    {
        ArrestStatus = s;
        // None hands driving back to the traffic AI; since OnEnable calls this, each enable resets
        // EngineTorque to 1500.
        if (ArrestStatus == Config.ArrestStatusType.None)
        {
            trafficAI.enabled = true;
            trafficNav.enabled = true;
            arrestAI.enabled = false;
            EngineTorque = 1500;
        }
        else if (ArrestStatus == Config.ArrestStatusType.Run)
        {
            trafficAI.enabled = false;
            trafficNav.enabled = false;
            arrestAI.InitCheckPoint();
            arrestAI.enabled = true;

            MakeItReal(true);
            EngineTorque = 2300;
        }
    }

    public Config.ArrestStatusType GetArrestStatus()
    {
        return ArrestStatus;
    }
    public void SetPause(bool yes, bool setSpeedInit)
    {
        isPause = yes;

        // Unpausing can give a 10 units per second start in both modes, and it always resets the
        // arrest AI speed coefficient.
        if (!yes)
        {
            if (setSpeedInit)
            {
                body.velocity = transform.forward * 10;
                vitesseXZ_imposter = 10;
            }
            arrestAI.coefMaxSpeed = 1f;
        }
    }
}
