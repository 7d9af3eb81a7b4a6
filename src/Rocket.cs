/*
 * Flies a rocket forward by setting its Rigidbody velocity each physics step. Its speed ramps up
 * to a cap, and when homing is on, its yaw and pitch turn toward currentTarget. It explodes,
 * spawning rocketExplosion and destroying itself, when Life runs out, on any collision, or on
 * entering a layer 12 trigger. SetInit gives a launch speed and raises the cap by the same amount.
 */
using UnityEngine;

public class Rocket : MonoBehaviour
{

    public bool isTeteChercheuse;
    public float MAX_VITESSE = 30;
    public float VitesseChercheuseY = .08f;
    public float VitesseChercheuseX = .08f;
    Transform thisTransform;
    Rigidbody thisRigidbody;
    float vitesseZ;
    float forceZ = 30;
    public Transform rocketExplosion;

    public Transform currentTarget;

    public float Life = 4;
    Param2Point myParam2Point;
    // Use this for initialization

    void Start()
    {
        thisTransform = transform;
        thisRigidbody = GetComponent<Rigidbody>();
        myParam2Point = new Param2Point();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (isTeteChercheuse)
        {
            // Param2Point gives the angles to the target from this position and the current yaw; a
            // ±1 dead zone on angleXZ keeps the yaw from jittering once aimed.
            myParam2Point.calculParam(thisTransform.position ,currentTarget.position , thisTransform.eulerAngles.y);
            if (myParam2Point.angleXZ > 1)
            {
                // Turn rate scales with speed: 0.08 × 0.02 s × 30 gives 0.048 degrees per step.
                thisTransform.Rotate(new Vector3(0, VitesseChercheuseY * Time.fixedDeltaTime * vitesseZ, 0));
            }
            else if (myParam2Point.angleXZ < -1)
            {
                thisTransform.Rotate(new Vector3(0, -VitesseChercheuseY * Time.fixedDeltaTime * vitesseZ, 0));
            }
            // Pitch is mapped to -180..180 before comparing; it always turns one way or the other,
            // with no dead zone.
            float angleXRot= Utils.Angle180(thisTransform.eulerAngles.x);
            if (angleXRot-myParam2Point.angleXY>0)
            { 
                thisTransform.Rotate(new Vector3(-VitesseChercheuseX * Time.fixedDeltaTime * vitesseZ, 0, 0)); 
             }
             else
            {
                thisTransform.Rotate(new Vector3(VitesseChercheuseX * Time.fixedDeltaTime * vitesseZ, 0, 0));
            }
        }

        if (vitesseZ < MAX_VITESSE)
        {
            // Adds 30 per second until the cap. For example, SetInit(20) starts at 20 with a cap
            // of 50, which is reached after about 1 s.
            vitesseZ += forceZ * Time.fixedDeltaTime;
        }

        Vector3 vZ = thisTransform.forward * vitesseZ;

        thisRigidbody.velocity = vZ;
        // Life counts down in seconds, 4 by default.
        Life -= Time.fixedDeltaTime;
        if (Life <= 0) { Instantiate(rocketExplosion, thisTransform.position, Quaternion.identity); Destroy(gameObject); }
       
    }
    void OnCollisionEnter(Collision check) {
        Instantiate(rocketExplosion, thisTransform.position, Quaternion.identity); Destroy(gameObject);
    }
    void OnTriggerEnter(Collider check) {
        if (check.gameObject.layer == 12) { Instantiate(rocketExplosion, thisTransform.position, Quaternion.identity); Destroy(gameObject); }
    }
   public void SetInit(float initSpeed)
    {
        vitesseZ = initSpeed;

        MAX_VITESSE = MAX_VITESSE + initSpeed;
    }
  
}
