using UnityEngine;

public class rotate : MonoBehaviour
{
		public Vector3 axis;
		
		void Start ()
		{
		
		}
		// Update is called once per frame
		void LateUpdate ()
		{
				// axis holds degrees per second around each local axis.
				transform.Rotate (axis * Time.deltaTime);
		}
}
