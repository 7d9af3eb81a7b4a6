/*
 * Reads the device accelerometer and converts it into steering values in the range -1 to 1,
 * measured relative to a stored neutral roll.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputGyro : MonoBehaviour {

    public float defaultRoll;
    public float pitch;
    public float roll;

    private float pitchReal;
    private float rollReal;

    private float maxPitch = 35;
    private float maxRoll = 20;

    public void StartMe(){

    }

    public void UpdateMe()
    {
        GetNormalizeGyroValue();
        if (Config.Step == 5)
        {
            ResetRoll();
        }
        // Wrapping keeps roll within ±180. For example, if rollReal is 170 and defaultRoll is
        // -170, the difference is 340, which wraps to -20.
        roll = rollReal - defaultRoll;
        if(roll > 180){
            roll = -360 + roll;
        }else if(roll <-180){
            roll = 360 + roll;
        }
        pitch = pitchReal;
        pitch = Mathf.Clamp(pitch , -maxPitch , maxPitch);
        roll = Mathf.Clamp(roll , -maxRoll , maxRoll );

        // After clamping, the division maps pitch to the range -1 to 1, e.g. 17.5 / 35 = 0.5. Roll
        // is divided by 20 in the same way.
        pitch /= maxPitch;
        roll /= maxRoll;
    }

    private void GetNormalizeGyroValue()
    {
        Vector3 gyroRaw = Input.acceleration;
        // Scaling makes an axis reading of 1 g come out as 90.
        gyroRaw *= 90.0f;
        
        pitchReal = gyroRaw.x;
        rollReal = -gyroRaw.y;

        // When z is positive, roll is reflected about ±180. For example, rollReal 30 becomes 150.
        if (rollReal > 0 && gyroRaw.z > 0)
        {
            rollReal = 180 - rollReal;
        }
        else if (rollReal < 0 && gyroRaw.z > 0)
        {
            rollReal = -180 - rollReal;
        }
    }
    public void ResetRoll()
    {
        defaultRoll = rollReal;
    }
}
