/*
 * Links the car's RCC_CarControllerV3 and Rigidbody to the game scene. Awake caches components,
 * finds ManageMission on the Missions object and tunes the controller for drift mode. Start
 * applies smoke, wheels and saved texture. The Input methods feed the controller. FixedUpdate
 * caches velocity so collisions with RigidKine or TrafficCar objects can restore it. FailedWater
 * sinks the car and loses the mission, and ResetPhysics undoes its Rigidbody changes.
 */
using UnityEngine;
using System.IO;

public class CarPhysics : MonoBehaviour
{
    Rigidbody thisRigidbody;
    Transform thisTransform;
    public Transform heliSplash;
    public float Speed;
    public float Speed01;
    ManageMission manageMission;
    RCC_CarControllerV3 RCCController;
    public TerrainTexture myTerrainTexture;
    Vector3 currentVel;
    Vector3 currentVelAngle;

    public bool isInCity = true;
    // Use this for initialization
    void Awake()
    {
        myTerrainTexture = new TerrainTexture();
        thisRigidbody = GetComponent<Rigidbody>();
        RCCController = GetComponent<RCC_CarControllerV3>();
        thisTransform = transform;
        manageMission = GameObject.Find("Missions").GetComponent<ManageMission>();
        if (Config.MODE_DRIFT)
        {
            // Drift mode divides both horizontal anti-roll values by 1.5 (1500 becomes 1000) and
            // enables counter-steering.
            RCCController.antiRollFrontHorizontal /= 1.5f;
            RCCController.antiRollRearHorizontal /= 1.5f;
            RCCController.applyCounterSteering = true;
        }
        else
            RCCController.useExhaustFlame = false;
    }
    void Start()
    {
        RCC_Customization.SetSmokeColor(GetComponent<RCC_CarControllerV3>(), 0, Config.COLORSMOKE);
        RCC_Customization.ChangeWheelsFromRes(GetComponent<RCC_CarControllerV3>(), Config.TIRE);
        SetMainTexture();

    }
    public void SetMainTexture()
    {
        CarInfoInGame carInfo = GetComponent<CarInfoInGame>();
        string filepathImage = Application.persistentDataPath + "/" + carInfo.ID + ".jpg";
        if (File.Exists(filepathImage))
        {
            var bytes = File.ReadAllBytes(filepathImage);
            Texture2D tex = new Texture2D(1024, 1024, TextureFormat.RGB24, false);

            tex.LoadImage(bytes);
            tex.Compress(false);
            tex.Apply();
            carInfo.BodyRenderer.materials[carInfo.matIndex].mainTexture = tex;
            if (Config.DEBUG)
                Debug.Log("Load texture from Disk");
        }
        carInfo.BodyRenderer.materials[carInfo.matIndex].SetTexture("_Cube", (Texture)Resources.Load("renderer/cuberenderer" + Config.RENDERER));
    }

    public void InputMotor(float force)
    {
        RCCController.gasInput = force;
        // Negative force brakes: -0.6 gives gasInput -0.6 and brakeInput 0.6, and any positive
        // force gives brakeInput 0.
        RCCController.brakeInput = Mathf.Clamp01(-force);
    }

    public void InputSteer(float force)
    {
        RCCController.steerInput = Mathf.Clamp(force, -1, 1);
    }

    public void InputBreak(float force)
    {
        RCCController.handbrakeInput = force;
    }

    void Update()
    {
        // Signed speed along the car's forward axis, negative when reversing.
        Speed = Vector3.Dot(thisRigidbody.velocity, thisTransform.forward);
        // A new peak is recorded only while MissionStep is 0.
        if (Speed > Config.MaxSpeed && Config.MissionStep == 0)
            Config.MaxSpeed = Speed;
        // Speed 15 gives 0.5, and 30 or more gives 1.
        Speed01 = Mathf.Clamp01(Mathf.Abs(Speed / 30f));


        // In this class only FailedWater turns gravity off, and this weak pull then sinks the car
        // slowly against drag 5.
        if (!thisRigidbody.useGravity)
        {
            thisRigidbody.AddForce(Vector3.down * 1, ForceMode.Acceleration);
        }
    }

    public float GetMaxspeed()
    {
        return RCCController.maximumBrideSpeed;
    }
    public void SetMaxspeed(float maxs)
    {
        RCCController.maximumBrideSpeed = maxs;
    }
    public float GetRealMaxspeed()
    {
        return RCCController.maxspeed;
    }
    public void SetRealMaxspeed(float maxs)
    {
        RCCController.maxspeed = maxs;
    }

    public event System.Action GetCarDamageFunc;

    public void NewCarDamage()
    {
        if (GetCarDamageFunc != null)
            GetCarDamageFunc();
    }

    public void FailedWater()
    {
        thisRigidbody.useGravity = false;
        thisRigidbody.drag = 5f;
        thisRigidbody.angularDrag = 0.8f;
        // Impulse torque spins the car mainly about its local X axis, with Y and Z scaled by
        // Utils.nbRandomSens().
        thisRigidbody.AddRelativeTorque(new Vector3(30000, 20000 * Utils.nbRandomSens(), 20000 * Utils.nbRandomSens()), ForceMode.Impulse);
        Instantiate(heliSplash, thisTransform.position, Quaternion.identity);
        Config.failedExplication = "不要掉入水里 !";
        manageMission.LostMission();
    }

    public void ResetPhysics()
    {
        // Restores the values FailedWater changed; drag 0.05 matches AddInertie(false).
        thisRigidbody.drag = 0.05f;
        thisRigidbody.angularDrag = 0.5f;
        thisRigidbody.useGravity = true;
    }
    public void AddInertie(bool yes)
    {
        if (yes)
            thisRigidbody.drag = 0.2f;
        else
            thisRigidbody.drag = 0.05f;
    }

    // In game, need freeze ! for new car
    public void FixedUpdate()
    {
        currentVel = thisRigidbody.velocity;
        currentVelAngle = thisRigidbody.angularVelocity;
    }
    void OnCollisionEnter(Collision check)
    {
        if (check.gameObject.CompareTag("RigidKine") || check.gameObject.CompareTag("TrafficCar"))
        {
            // The hit object turns dynamic and this car gets back its pre-impact velocities, so
            // the impact does not stop it.
            check.rigidbody.isKinematic = false;
            thisRigidbody.velocity = currentVel;
            thisRigidbody.angularVelocity = currentVelAngle;
        }
    }
}
