using UnityEngine;

public class SimpleCarWheel : MonoBehaviour {

    Transform myTransform;
	float RotationValue;
    public WheelCollider CorrespondingCollider;  //This is not really needed, but shows how the wheel turn when you turn the wheelcollider, which don't animate automatically
    public SimpleCarPhysic mySimpleCar;
    private bool skipFrame;
	/* We will turn the wheel graphics depending on how fast we are going and wich way we steer */

    void Awake()
    {
        myTransform = transform;  //get the transform component of the object which has this script as component. It is faster to store it localy the get it from the other object evry frame
    }
	
	// Update is called once per frame
	void Update () {
        // Flips each frame, so the wheel pose updates only every other frame, and the spin adds
        // two frames' time.
        skipFrame = !skipFrame;
        if (skipFrame) { return;  }
        //Make it steer like the wheel collider (just for that you can see how it steer)
		myTransform.rotation=CorrespondingCollider.transform.rotation * Quaternion.Euler (RotationValue,CorrespondingCollider.steerAngle, 0);
		
		//Drive the wheel just like the other cars does
        RotationValue += Mathf.Min(mySimpleCar.speed *40 , 800) * Time.deltaTime * 2;  //800 on an iPhone, faster PC can go higher
        // One subtraction keeps the angle bounded while each step adds under 360 degrees.
        if (RotationValue > 360){   //prevent the value to be too high
		    RotationValue -= 360;}	
	}
}
