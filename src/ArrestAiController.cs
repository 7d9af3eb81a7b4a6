/*
 * Drives an AI car through checkpoints taken from an AITargetAllContainer while steering around
 * obstacles found by six raycasts. Each Update runs Navigation (waypoint steer and speed
 * coefficient), FixedRaycasts (obstacle steer), FeedRCC (steer, gas and brake outputs) and
 * Resetting (reversing when stuck), then passes rccSteer, rccBrake and rccGas to
 * TSSimpleCar.OnAIUpdateArrest. FixedUpdate caps rigidbody speed at currentMaxSpeed times
 * coefMaxSpeed, in km/h. Navigation reads currentCheckpoint.position, so InitCheckPoint must run
 * before the first Update.
 */
using UnityEngine;

public class ArrestAiController : MonoBehaviour {

    public bool WaitIfPlayerTooFar;
    [Header("CONFIG")]
    public LayerMask obstacleLayers = -1;
    public int wideRayLength = 20;
    public int tightRayLength = 20;
    public int sideRayLength = 3;
    /// <summary>
    /// -1 means no state yet, 1 means waiting with top speed halved, 0 means normal top speed;
    /// SetSpeedCoef resets it to -1 so the next Navigation pass reapplies whichever cap fits.
    /// </summary>
    public int isWaitingPlayer = -1;

    [Header("REALTIME")]
    public float Speed;
    private float steerInput;
    private float gasInput;
    private float rayInput;
    private bool raycasting;
    /// <summary>
    /// 1 while driving forward, -1 while reversing; only Resetting flips it.
    /// </summary>
    private float gasDirection = 1f;
    private float resetTime;

    /// <summary>
    /// Multiplier on currentMaxSpeed, recomputed in every Navigation pass to a value from 0.6 to 1.
    /// </summary>
    public float coefMaxSpeed;
    public float currentMaxSpeed = 100f;
    private float originalMaxSpeed = 76f;
    /// <summary>
    /// While above zero, Navigation steers from rayInput alone and ignores the waypoint.
    /// </summary>
    public float ignoreWaypointNow;
    private float arrestSpeedCoef;
    public Transform currentCheckpoint;
    private Transform Wheel0;
    private Rigidbody rigid;

    public Param2Point myParam2Point;
    private TSSimpleCar carController;
    private Transform myPlayer;
    private AITargetAllContainer myCheckpointsContainer;

    /// <summary>
    /// Seconds of braking and of forced turning set by Resetting when a reverse ends; ForceTurnSens
    /// gives the turn direction.
    /// </summary>
    private float ForceBrake;
    private float ForceTurn;
    private int ForceTurnSens;

    [Header("FEEDRCC")]
    public float rccSteer;
    public float rccGas;
    public float rccBrake;

    private void Awake()
    {
        myParam2Point = new Param2Point();
        carController = GetComponent<TSSimpleCar>();
        // The first front wheel sets the height of the raycast origin.
        Wheel0 = carController.FrontWheels[0].transform;
        rigid = GetComponent<Rigidbody>();
        // Sets currentMaxSpeed to originalMaxSpeed (76) before the first frame, replacing the
        // field initializer's 100.
        SetSpeedCoef(0f);
        myPlayer = Config.MyPlayer.transform;
        myCheckpointsContainer = GameObject.Find("ArrestAllContainers").GetComponent<AITargetAllContainer>();
    }

    void Start ()
    {
    }

    public void InitCheckPoint()
    {
        currentCheckpoint = myCheckpointsContainer.GetCloseCheckpoint(transform);
    }

    void SetCurrentMaxSpeed(float s)
    {
        // Adds the percentage coefficient, e.g. s 76 with arrestSpeedCoef 0.25 gives 95.
        currentMaxSpeed = s + s * arrestSpeedCoef;
    }

    public void SetSpeedCoef(float c)
    {
        isWaitingPlayer = -1;
        arrestSpeedCoef = c;
        SetCurrentMaxSpeed(originalMaxSpeed);
    }

    void Update ()
    {
        Navigation();
        FixedRaycasts();
        FeedRCC();
        Resetting();
        // Navigation runs before FixedRaycasts, so steering uses the rayInput computed on the
        // previous frame.
        carController.OnAIUpdateArrest(rccSteer, rccBrake, rccGas);
    }

    void FixedUpdate ()
    {
        // Converts m/s to km/h for comparison with the km/h speed caps.
        Speed = rigid.velocity.magnitude * 3.6f;

        if (Speed > currentMaxSpeed * coefMaxSpeed)
        {
            // Rescales the velocity to the cap while keeping its direction, e.g. cap 76 × 0.8 =
            // 60.8 km/h becomes about 16.9 m/s.
            rigid.velocity = (rigid.velocity.normalized * currentMaxSpeed * coefMaxSpeed / 3.6f);
        }
    }

    void Navigation ()
    {
        myParam2Point.calculParam(transform.position, currentCheckpoint.position, transform.eulerAngles.y);

        // Within 12 units of the checkpoint, the container supplies the next one.
        if (myParam2Point.distanceXZ < 12f)
        {
            currentCheckpoint = myCheckpointsContainer.GetNextCheckpoint(currentCheckpoint, transform);
        }

        if (WaitIfPlayerTooFar)
        {
            float d = Utils.DistanceFast(myPlayer.position, transform.position);
            // The state only changes on crossing the 90-unit line, so SetCurrentMaxSpeed is not
            // called each frame; while waiting the cap is 38 km/h at coefficient 0.
            if (d > 90f) {
                if (isWaitingPlayer == -1 || isWaitingPlayer == 0) {
                    isWaitingPlayer = 1;
                    SetCurrentMaxSpeed(originalMaxSpeed*0.5f);
                }
            } else if (isWaitingPlayer == -1 || isWaitingPlayer == 1) {
                isWaitingPlayer = 0;
                SetCurrentMaxSpeed(originalMaxSpeed);
            }
        }

        // Angle to the checkpoint scaled to a steer value, e.g. 50 gives 0.5 and anything past
        // ±100 clamps to ±1.
        float waypointSteer = Mathf.Clamp(myParam2Point.angleXZ / 100f, -1f, 1f);
        if (gasDirection == 1f)
        {
            if (ignoreWaypointNow <= 0)
            {
                steerInput = Mathf.Clamp(waypointSteer + rayInput, -1f, 1f);
            }
            else
            {
                steerInput = Mathf.Clamp(rayInput, -1f, 1f);
            }
        }
        else
        {
            // While reversing, both waypoint and obstacle steering are mirrored.
            steerInput = Mathf.Clamp(-waypointSteer - rayInput, -1f, 1f);
        }

        if (myParam2Point.distanceXZ < 30f)
        {
            // Slows toward the checkpoint, e.g. at 15 units the coefficient is 0.8 and at 0 units
            // 0.6.
            coefMaxSpeed = Mathf.Lerp(0.6f, 1f, myParam2Point.distanceXZ / 30f);
        }
        else if (Speed >= 25f && Mathf.Abs(steerInput) > 0.15f)
        {
            // Slows in turns above 25 km/h, e.g. steer 0.5 gives 0.825 and full steer 0.65.
            coefMaxSpeed = Mathf.Lerp(1f, 0.65f, Mathf.Abs(steerInput));
        }
        else
        {
            coefMaxSpeed = 1f;
        }

        gasInput = 1f;
    }

    void Resetting ()
    {
        if (Speed <= 5f)
        {
            // Time only accumulates while the car is slow and not moving forward in its own frame.
            float forwardvelocity = transform.InverseTransformDirection(rigid.velocity).z;
            if (forwardvelocity < 1f)
            {
                resetTime += Time.deltaTime;
            }
        }
        // After one accumulated second stuck, the car starts reversing.
        if (resetTime >= 1f && gasDirection == 1f)
        {
            gasDirection = -1f;
        }
        // Reversing ends at 3 accumulated seconds or 20 km/h; then the car brakes for 0.2 s, turns
        // for 1.5 s and the stuck timer restarts.
        if (resetTime >= 3f || Speed >= 20f) {
            if (gasDirection == -1f)
            {
                gasDirection = 1f;
                ForceBrake = 0.2f;
                ForceTurn = 1.5f; 
                ForceTurnSens = Utils.nbRandomSens();
                resetTime = 0f;
            }
        }
    }

    void FixedRaycasts()
    {
        RaycastHit hit;
        Vector3 fwd = transform.TransformDirection(new Vector3(0, 0, 1));
        // The ray origin sits 0.8 units above the first front wheel.
        Vector3 pos = new Vector3(transform.localPosition.x, Wheel0.position.y + 0.8f, transform.localPosition.z);

        Debug.DrawRay(pos, (Quaternion.AngleAxis(25f, transform.up) * fwd) * wideRayLength, Color.white);
        Debug.DrawRay(pos, (Quaternion.AngleAxis(-25f, transform.up) * fwd) * wideRayLength, Color.white);
        Debug.DrawRay(pos, (Quaternion.AngleAxis(7f, transform.up) * fwd) * tightRayLength, Color.white);
        Debug.DrawRay(pos, (Quaternion.AngleAxis(-7f, transform.up) * fwd) * tightRayLength, Color.white);
        Debug.DrawRay(pos, (Quaternion.AngleAxis(90f, transform.up) * fwd) * sideRayLength, Color.white);
        Debug.DrawRay(pos, (Quaternion.AngleAxis(-90f, transform.up) * fwd) * sideRayLength, Color.white);

        float wideRightRay;
        bool wideRightRayHit;
        // Hits on triggers or on anything in this car's own hierarchy are ignored.
        if (Physics.Raycast(pos, Quaternion.AngleAxis(25f, transform.up) * fwd, out hit, wideRayLength, obstacleLayers) && hit.collider.isTrigger != true && hit.transform.root != transform)
        {
            Debug.DrawRay(pos, (Quaternion.AngleAxis(25f, transform.up) * fwd) * wideRayLength, Color.red);
            // A right-side hit steers left, stronger when closer, e.g. a hit at 5 of 20 units
            // gives Lerp(-0.5, 0, 0.25) = -0.375; wide rays reach at most 0.5, tight and side rays
            // 1.
            wideRightRay = Mathf.Lerp(-0.5f, 0f, hit.distance / wideRayLength);
            wideRightRayHit = true;
        }
        else
        { 
            wideRightRay = 0f;
            wideRightRayHit = false;
        }

        float wideLeftRay;
        bool wideLeftRayHit;
        if (Physics.Raycast(pos, Quaternion.AngleAxis(-25f, transform.up) * fwd, out hit, wideRayLength, obstacleLayers) && hit.collider.isTrigger != true && hit.transform.root != transform)
        {
            Debug.DrawRay(pos, (Quaternion.AngleAxis(-25f, transform.up) * fwd) * wideRayLength, Color.red);
            wideLeftRay = Mathf.Lerp(0.5f, 0f, hit.distance / wideRayLength);
            wideLeftRayHit = true;
        }
        else { 
            wideLeftRay = 0f;
            wideLeftRayHit = false;
        }

        float tightRightRay;
        bool tightRightRayHit;
        if (Physics.Raycast(pos, Quaternion.AngleAxis(7f, transform.up) * fwd, out hit, tightRayLength, obstacleLayers) && hit.collider.isTrigger != true && hit.transform.root != transform)
        {
            Debug.DrawRay(pos, (Quaternion.AngleAxis(7f, transform.up) * fwd) * tightRayLength, Color.red);
            tightRightRay = Mathf.Lerp(-1f, 0f, hit.distance / tightRayLength);
            tightRightRayHit = true;
        }
        else { 
            tightRightRay = 0f;
            tightRightRayHit = false;
        }

        float tightLeftRay;
        bool tightLeftRayHit;
        if (Physics.Raycast(pos, Quaternion.AngleAxis(-7f, transform.up) * fwd, out hit, tightRayLength, obstacleLayers) && hit.collider.isTrigger != true && hit.transform.root != transform)
        {
            Debug.DrawRay(pos, (Quaternion.AngleAxis(-7f, transform.up) * fwd) * tightRayLength, Color.red);
            tightLeftRay = Mathf.Lerp(1f, 0f, hit.distance / tightRayLength);
            tightLeftRayHit = true;
        }
        else { 
            tightLeftRay = 0f;
            tightLeftRayHit = false;
        }

        float sideRightRay;
        bool sideRightRayHit;
        if (Physics.Raycast(pos, Quaternion.AngleAxis(90f, transform.up) * fwd, out hit, sideRayLength, obstacleLayers) && hit.collider.isTrigger != true && hit.transform.root != transform)
        {
            Debug.DrawRay(pos, (Quaternion.AngleAxis(90f, transform.up) * fwd) * sideRayLength, Color.red);
            sideRightRay = Mathf.Lerp(-1f, 0f, hit.distance / sideRayLength);
            sideRightRayHit = true;
        }
        else
        {
            sideRightRay = 0f;
            sideRightRayHit = false;
        }

        float sideLeftRay;
        bool sideLeftRayHit;
        if (Physics.Raycast(pos, Quaternion.AngleAxis(-90f, transform.up) * fwd, out hit, sideRayLength, obstacleLayers) && hit.collider.isTrigger != true && hit.transform.root != transform)
        {
            Debug.DrawRay(pos, (Quaternion.AngleAxis(-90f, transform.up) * fwd) * sideRayLength, Color.red);
            sideLeftRay = Mathf.Lerp(1f, 0f, hit.distance / sideRayLength);
            sideLeftRayHit = true;
        }
        else { 
            sideLeftRay = 0f;
            sideLeftRayHit = false;
        }

        if (wideLeftRayHit || wideRightRayHit || tightLeftRayHit || tightRightRayHit || sideLeftRayHit || sideRightRayHit)
        {
            raycasting = true;
        }
        else
        {
            raycasting = false;
        }

        if (raycasting)
        {
            // The sum is not clamped here, Navigation clamps it; equal hits on both sides cancel
            // out.
            rayInput = wideLeftRay + tightLeftRay + tightRightRay + wideRightRay + sideLeftRay + sideRightRay;
        }
        else
        {
            rayInput = 0f;
        }

        if (raycasting && Mathf.Abs(rayInput) > 0.1f)
        {
            // A strong obstacle steer suppresses the waypoint; once it weakens, the timer counts
            // down before waypoint steering resumes.
            ignoreWaypointNow = 0.01f;
        }
        else
        {
            if (ignoreWaypointNow > 0f) ignoreWaypointNow -= Time.deltaTime;
        }
    }

    void FeedRCC()
    {
        if (Speed < (currentMaxSpeed * coefMaxSpeed))
        {
            rccGas = (gasDirection * gasInput);
        }
        else
        {
            rccGas = 0f;
        }

        rccGas = gasDirection * gasInput;

        // During a forced turn, steer is held at half lock in ForceTurnSens's direction; otherwise
        // rccSteer eases toward steerInput, e.g. at 0.02 s per frame it closes 5% of the gap.
        if (ForceTurn > 0f)
        {
            ForceTurn -= Time.deltaTime;
            rccSteer = ForceTurnSens * 0.5f;
        }
        else
        {
            rccSteer = Mathf.Lerp(rccSteer, steerInput, Time.deltaTime * 2.5f);
        }

        if (ForceBrake > 0f)
        {
            ForceBrake -= Time.deltaTime;
            // Brake force only applies while steering is nearly straight; otherwise rccBrake keeps
            // its previous value until ForceBrake runs out.
            if (Mathf.Abs(rccSteer) < 0.1f)
            {
                rccBrake = 200f;
            }
        }
        else
        {
            rccBrake = 0f;
        }
    }

}
