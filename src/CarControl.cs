using UnityEngine;
using System;

/// <summary>
/// Drives the front wheels from the keyboard axes, picks a gear from wheel rpm, and sets engine and
/// skid sound from speed.
/// </summary>
[Serializable]
public class CarControl : MonoBehaviour {
	
	public AudioSource wheelSlipAudio;
	public AudioSource engineAudio;
	 
	private float idlePitch = 0.7f; // when car engine is on idle - between 0.5 and 1.0
	private float startPitch = 0.85f; // when car engine is turned off after racing
	private float lowPitch = 1.17f; // engine pitch at lowest rpm
	private float medPitch = 1.25f; // engine pitch at medium rpm
	private float highPitch = 1.85f; // engine pitch at highest rpm
	
	public WheelCollider FrontLeftWheel; // assign front left wheel collider
	public WheelCollider FrontRightWheel; // assign front right wheel collider
	
	public WheelCollider rearWheelCollider; // this is necessary for wheelslip sound
	public WheelHit CorrespondingGroundHit;
	
	public float lowSpeedSteerAngle; // self-explanatory
	public float highSpeedSteerAngle; // same - don't touch these, adjust via inspector!
	
	/// <summary>
	/// CurrentGear indexes this array every frame, so it must start as a valid index. Every ratio
	/// must be non-zero.
	/// </summary>
	public float[] GearRatio; // make sure there are 6 gears (if you want a different amount of gears, you'll have to modify the speedometer display and gear shifting
	
	public int CurrentGear; // set to whatever you want it to be when the game starts
	public float EngineTorque = 230.0f; // the engine's overall torque
	public float MaxEngineRPM = 3000.0f; // maximum RPM of the engine
	public float MinEngineRPM = 1000.0f; // minimum RPM of the engine
	private float EngineRPM; // no need to alter this (unless you want hardcoded RPM values, then this is the place to start!)
	
	private float slideSpeed;
	public float centerOfMassZ = 0.25f; // used to adjust the center of mass along Z axis
	public float centerOfMassY = -0.75f; // used to adjust the center of mass along Y axis
	
	private Vector3 myRight; 
	private Vector3 velo;
	private Vector3 flatVelo;
	private Transform myTransform;
	private Rigidbody myRigidbody;
	private Vector3 tempVEC;
	private float carSpeed;
	
	public bool pcControlInput = true; // if true, supports mouse and keyboard
	public bool mobileControlInput; // if true, supports Android and iOS
	public GUIText mphDisplay;

	public virtual void Start()
	{
		// Shifts the centre of mass from the one Unity computed. With the defaults it moves 0.75
		// down and 0.25 forward.
		GetComponent<Rigidbody>().centerOfMass = GetComponent<Rigidbody>().centerOfMass + new Vector3(0, centerOfMassY, centerOfMassZ);
		myTransform = transform;
		myRigidbody = GetComponent<Rigidbody>();

		if (engineAudio != null)
		{
			engineAudio.playOnAwake = true;
			engineAudio.loop = true;
			engineAudio.rolloffMode = AudioRolloffMode.Linear;
			engineAudio.minDistance = 150;
		}
	}
    public virtual void FindControlObjects()
    {
    }

	public virtual void SetPlatform()
	{
		if((Application.platform != RuntimePlatform.WindowsPlayer)
			&& (Application.platform != RuntimePlatform.WindowsEditor)
			&& (Application.platform != RuntimePlatform.Android)
			&& (Application.platform == RuntimePlatform.IPhonePlayer))
		{
		}
	}
	
	public virtual void UpdateControlInput()
	{
		if (pcControlInput == true)
		{
			// Torque is divided by the ratio. With 230 torque and a ratio of 2, full throttle
			// gives 115.
			FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * Input.GetAxis ("Vertical");
			FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * Input.GetAxis ("Vertical");
			
			// carSpeed still holds the last frame's value here, because Update refreshes it after
			// this call.
			if (carSpeed < 12)
			{
				FrontLeftWheel .steerAngle = lowSpeedSteerAngle * Input.GetAxis ("Horizontal");
				FrontRightWheel .steerAngle = lowSpeedSteerAngle * Input.GetAxis ("Horizontal");
			}
			else
			{
				FrontLeftWheel .steerAngle = highSpeedSteerAngle * Input.GetAxis ("Horizontal");
				FrontRightWheel .steerAngle = highSpeedSteerAngle * Input.GetAxis ("Horizontal");
			}

		}
	}
	
	public virtual void UpdateWheelSound()
	{
		// Only one rear wheel's sideways slip is checked. Sound starts at 0.8 and stops at or
		// below 0.75, so between the two a playing sound keeps playing.
		rearWheelCollider.GetGroundHit(out CorrespondingGroundHit);
		slideSpeed = Mathf.Abs(CorrespondingGroundHit.sidewaysSlip);
		if (wheelSlipAudio != null)
		{
			if (slideSpeed >= 0.8f)
			{
				if (!wheelSlipAudio.isPlaying)
				{
					// Volume is set only when the sound starts, so a sound already playing is left
					// alone.
					wheelSlipAudio.volume = 0.25f;
					wheelSlipAudio.Play();
				}
			}
			if (slideSpeed <= -0.8f)
			{
				if (!wheelSlipAudio.isPlaying)
				{
					wheelSlipAudio.volume = 0.25f;
					wheelSlipAudio.Play();
				}
			}
			else if (slideSpeed <= 0.75f && slideSpeed > -0.8f)
			{
				wheelSlipAudio.volume = 0.0f;
				wheelSlipAudio.Stop();
			}
		}
	}

	public virtual void Update()
	{
		if (mphDisplay != null)
		{
			// 2.237 converts m/s to mph, so 10 m/s shows "22 MPH".
			float tempMPH = (myRigidbody.velocity.magnitude*2.237f);
			mphDisplay.text = tempMPH.ToString ("F0") + " MPH";
		}

		UpdateControlInput();
		UpdateWheelSound();
		carSpeed = myRigidbody.velocity.magnitude;
		// The average front wheel rpm times the gear ratio: wheels at 500 rpm in a gear of 3 give
		// 1500.
		EngineRPM = ((FrontLeftWheel.rpm + FrontRightWheel.rpm)/2) * GearRatio[CurrentGear];
		// Shifting must run after EngineRPM is refreshed. The new gear only affects torque from
		// the next frame.
		ShiftGears();

		if (engineAudio != null)
		{
			// Lerp clamps its factor to 0..1, so volume reaches 0.55 at 10 m/s and stays there.
			engineAudio.volume = Mathf.Lerp (0.3f, 0.55f, (carSpeed * 0.1f));
			if (carSpeed < 12)
			{
				// At 5 m/s the factor is 0.5, giving a pitch of 0.9.
				engineAudio.pitch = Mathf.Lerp (0.4f, 1.4f, (carSpeed * 0.1f));
			}
			else if (carSpeed > 12 && carSpeed < 19)
			{
				engineAudio.pitch = 0.5f;
				// Speed is halved first, so 14 m/s gives a factor of 0.7 and a pitch of about
				// 1.17.
				engineAudio.pitch = Mathf.Lerp (0.4f, 1.5f, ((carSpeed / 2) * 0.1f));
			}
			else if (carSpeed > 19 && carSpeed < 25)
			{
				engineAudio.pitch = 0.5f;
				// At 21 m/s the factor is 0.7, giving a pitch of about 1.17.
				engineAudio.pitch = Mathf.Lerp (0.5f, 1.45f, ((carSpeed / 3) * 0.1f));
			}
			else if (carSpeed > 25 && carSpeed < 40)
			{
				engineAudio.pitch = 0.4f;
				// At 30 m/s the factor is 0.75, giving a pitch of 1.1.
				engineAudio.pitch = Mathf.Lerp (0.5f, 1.3f, ((carSpeed / 4) * 0.1f));
			}
		}
	}

	
	public virtual void FixedUpdate()
	{
		myRight = myTransform.right; 
		velo = myRigidbody.velocity;
		tempVEC = new Vector3 (velo.x, 0, velo.z);
		flatVelo = tempVEC;
	}

	/// <summary>
	/// Both searches use only the left front wheel's rpm, while EngineRPM averages both wheels. If
	/// no gear fits, the current gear stays.
	/// </summary>
	public virtual void ShiftGears() 
	{
		if (EngineRPM >= MaxEngineRPM) 
		{
			int AppropriateGear = CurrentGear;
			
			// Upshift picks the first gear, from index 0, that keeps rpm under the maximum.
			for (int i = 0; i < GearRatio.Length; i++) 
			{
				if (FrontLeftWheel.rpm * GearRatio[i] < MaxEngineRPM) 
				{
					AppropriateGear = i;
					break;
				}
			}
			
			CurrentGear = AppropriateGear;
		}
		
		if (EngineRPM <= MinEngineRPM) 
		{
			int AppropriateGear = CurrentGear;
			
			// Downshift picks the last gear, from the top index down, that keeps rpm above the
			// minimum.
			for (int j = GearRatio.Length-1; j >= 0; j--) 
			{
				if (FrontLeftWheel.rpm * GearRatio[j] > MinEngineRPM) 
				{
					AppropriateGear = j;
					break;
				}
			}
			
			CurrentGear = AppropriateGear;
			
		}
	}
}
