/*
 * Moves and spins a visible wheel to follow its WheelCollider each frame, and spawns SlipPrefab at
 * the ground contact point when the tyre slides sideways hard.
 */
using UnityEngine;

[System.Serializable]
public class WheelAlignment : MonoBehaviour {
	
	public WheelCollider CorrespondingCollider;
	public GameObject SlipPrefab;
	
	private float RotationValue;
	
	public virtual void Update (){
		RaycastHit hit = new RaycastHit();

		// WheelCollider本身的位置是地面上的点，而非轮胎中心点。
		// 通过raycast加suspensionDistance检测判断轮胎是否处于离地状态：
		// 若离地，则轮胎中点在collider.center下方suspensionDistance处
		// 若接地，则轮胎中点在点hit.point的上方对应点

		Vector3 tempPoint = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);
		if( Physics.Raycast (tempPoint, -CorrespondingCollider.transform.up, out hit, CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius) ){		
			transform.position = (hit.point + (CorrespondingCollider.transform.up * CorrespondingCollider.radius));
		}else{
			transform.position = (tempPoint - ( CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance));
		}		
		
		transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue,CorrespondingCollider.steerAngle,0);

		// rpm is revolutions per minute, and times 6 gives degrees per second (360/60). At 100 rpm
		// the wheel turns 600 degrees per second, which builds up in the X rotation used the next
		// frame.
		RotationValue += CorrespondingCollider.rpm * 6 * Time.deltaTime;

		WheelHit CorrespondingGroundHit = new WheelHit();
		CorrespondingCollider.GetGroundHit(out CorrespondingGroundHit);

		// One instance is spawned per frame for as long as the sideways slip magnitude stays above
		// 1.5, in either direction.
		if(Mathf.Abs(CorrespondingGroundHit.sidewaysSlip) > 1.5f){
			if(SlipPrefab){
				Instantiate(SlipPrefab,CorrespondingGroundHit.point,Quaternion.identity);
			}
		}
	}

	public virtual void Main (){
	}
}
