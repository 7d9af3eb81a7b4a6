/*
 * Computes the horizontal heading, pitch and distances from one point to another, relative to a
 * given starting heading in degrees.
 */
using UnityEngine;


public class Param2Point
{
    public float angleXZ;
    public float angleXY;
    public float distanceXZ;
    public float distanceY;
    Vector3 vDiff;

    public Param2Point() {
        vDiff = new Vector3(0, 0, 0);
    }
    public void calculParam(Vector3 p1, Vector3 p2, float initAngle) {		//init angle en degres
        vDiff.x = p2.x - p1.x;
        vDiff.y = p2.y - p1.y;
        vDiff.z = p2.z - p1.z;
        distanceXZ = Mathf.Sqrt(vDiff.x * vDiff.x + vDiff.z * vDiff.z);
        distanceY = vDiff.y;

        // When the points share x and z, both angles are set to 0.
        if (distanceXZ == 0) {
            angleXZ = 0;
            angleXY = 0;
        }
        else {
            if (vDiff.x == 0) {
                if (vDiff.z <= 0) { angleXZ = 180; } else { angleXZ = 0; }

            }
            else {
                // Heading is measured from +Z in degrees; acos gives 0 to 180, and the mirror
                // below extends it to 0 to 360 for negative x.
                angleXZ = Mathf.Acos(vDiff.z / distanceXZ) * Mathf.Rad2Deg;
            }
            if (vDiff.x < 0) {
                angleXZ = 360 - angleXZ;
            }
            // Subtracting initAngle and wrapping gives -180 to 180; for example, an offset of
            // (1,0,1) gives 45, or -45 with initAngle 90.
            angleXZ -= initAngle;		//angle relatif a l'angle local
            if (angleXZ > 180) { angleXZ -= 360; }
            if (angleXZ < -180) { angleXZ += 360; }
            // A target above the first point gives a negative angleXY.
            angleXY = -Mathf.Atan(distanceY / distanceXZ) * Mathf.Rad2Deg;
        }
    }
    public float maxDistance() {
        return Mathf.Max(distanceXZ, Mathf.Abs(distanceY));
    }
}
