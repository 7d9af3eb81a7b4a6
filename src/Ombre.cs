/*
 * Keeps a flat shadow plane under the object. Each frame it casts a ray down, places the plane
 * just above the hit point, tilts the plane toward the surface normal and fades it with height. It
 * also carries a water-splash effect along with the object. UpdateSlipWater switches the left or
 * right particle emitter and the shared audio on or off. While either side is on, Update scales
 * splash speed and volume by the player's speed.
 */
using UnityEngine;

public class Ombre : MonoBehaviour
{
    Transform thisTransform, ombrePlane;
	Material material;

    Transform waterSlip;
    ParticleSystem waterSlipL,waterSlipR;
    public bool activeWaterSlipR = false;
    public bool activeWaterSlipL = false;
    AudioSource audioWater;

    Vector3 newPosition;
	Color newColor;
    RaycastHit hit;
	float distance=10;
	int layerMask = 57856; //blackland + decor + decorhard + car

    void Start() {
		newPosition=Vector3.zero;
        ombrePlane = GameObject.Find("OmbrePlane").transform;
        waterSlip = GameObject.Find("SlipWater").transform;
        waterSlipL = waterSlip.Find("RCCWheelSlipWaterL").GetComponent<ParticleSystem>();
        waterSlipR = waterSlip.Find("RCCWheelSlipWaterR").GetComponent<ParticleSystem>();
        audioWater = waterSlip.GetComponent<AudioSource>();
        UpdateSlipWater(0, false);
        UpdateSlipWater(1, false);

        thisTransform = transform;
		material = ombrePlane.GetComponent<Renderer>().material;
		newColor=material.color;
	}
	
	//-------------
	bool isHorizontale(Vector3 normal) {
		return normal.y > 0.5f && Mathf.Abs(normal.x) < 0.5f && Mathf.Abs(normal.z) < 0.5f;
	}

	void Update() {
		// The ray starts one unit above the object, so a surface at or slightly above its origin
		// is still hit; a miss within 20 units sets distance to 20.
		if(Physics.Raycast(thisTransform.position + Vector3.up, -Vector3.up, out hit, 20,layerMask)){
			distance = hit.distance;
		}else {
			distance = 20;
		}
		//Modif position

		newPosition = thisTransform.position + Vector3.up;
		// Because the ray started one unit up, this puts the plane 0.06 above the hit point.
		newPosition.y -= (distance - 0.06f);
		ombrePlane.position = newPosition;

		ombrePlane.transform.up = Utils.SmoothVector(ombrePlane.transform.up, hit.normal, 6);

		// After tilting to the ground normal, the plane is turned about its own up axis by the
		// object's local yaw so the shadow follows the heading.
		ombrePlane.Rotate(0, thisTransform.localEulerAngles.y, 0, Space.Self);
		// Alpha fades from 0.9 on the ground to 0.3 at 20 units; at distance 10 it is 0.6.
		newColor.a=Mathf.Lerp(0.9f,0.3f,distance/20);
		material.color=newColor;
        //WATER
        waterSlip.position = thisTransform.position;
        waterSlip.rotation = thisTransform.rotation;
        // At step 6 both splash emitters and the audio are switched off on every frame.
        if (Config.Step == 6) {
            UpdateSlipWater(0, false);
            UpdateSlipWater(1, false);
        }
        else if (activeWaterSlipL || activeWaterSlipR) {
            // Splash speed runs from 0 to 6 and volume from 0.1 to 0.5 as the player's Speed01
            // goes from 0 to 1.
            float emitBase = Mathf.Lerp(0, 6, Config.MyPlayer.carPhysics.Speed01);
            audioWater.volume = Mathf.Lerp(0.1f, 0.5f, Config.MyPlayer.carPhysics.Speed01);

            if (activeWaterSlipL) waterSlipL.startSpeed = emitBase;
            if (activeWaterSlipR) waterSlipR.startSpeed = emitBase;
        }
	}

    public void UpdateSlipWater(int LR, bool onoff) {
        if (LR == 0) {
            activeWaterSlipL = onoff;
            waterSlipL.EnableEmission(onoff);
        }
        else {
            activeWaterSlipR = onoff;
            waterSlipR.EnableEmission(onoff);
        }
        // Both sides share one audio source, so switching either side off stops it.
        if (!onoff) { audioWater.Stop(); }
        else if (!audioWater.isPlaying) {
            audioWater.Play();
        }
    }
}
