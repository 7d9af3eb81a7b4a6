using UnityEngine;

namespace Velnotia {

	/// <summary>
	/// Single cubic curve. Only points[0..3] are read, so the array needs at least four entries.
	/// </summary>
	public class BezierCurve : MonoBehaviour {
		/// <summary>
		/// A list of Vectors that maps the shape of Bezier Curve
		/// </summary>
		public Vector3[] points;

		/// <summary>
		/// Reset the points to Vector3(1, 0, 0), Vector3(2, 0, 0), Vector3(3, 0, 0), Vector3(4, 0, 0)
		/// </summary>
		public void Reset() {
			points = new Vector3[] {
					new Vector3(1f, 0f, 0f),
					new Vector3(2f, 0f, 0f),
					new Vector3(3f, 0f, 0f),
					new Vector3(4f, 0f, 0f)
				};
		}

        /// <summary>
        /// Returns a point on the curve using it's local space
        /// </summary>
        /// <param name="t">Value between [0; 1]</param>
        /// <returns>A point on the curve in local space</returns>
        public Vector3 GetLocalPoint(float t) {
            // Stays in this object's local space, with no transform applied.
            return Bezier.GetPoint(this.points[0], this.points[1], this.points[2], this.points[3], t);
        }

		/// <summary>
		/// Returns a point on the curve using it's world space
		/// </summary>
		/// <param name="t">Value between [0; 1]</param>
		/// <returns>A point on the curve in world space</returns>
		public Vector3 GetPoint(float t) {
            return transform.TransformPoint(Bezier.GetPoint(this.points[0], this.points[1], this.points[2], this.points[3], t));
		}

		/// <summary>
		/// Get the Velocity of the curve
		/// </summary>
		/// <param name="t">Value between [0; 1]></param>
		/// <returns>Returns the velocity</returns>
		public Vector3 GetVelocity(float t) {
			// Subtracting the position cancels the translation that TransformPoint adds. The
			// derivative is then only rotated and scaled, which is right for a direction.
			return transform.TransformPoint(Bezier.GetFirstDerivative(points[0], points[1], points[2], points[3], t)) - transform.position;
		}

		/// <summary>
		/// Get the normalized Velocity (Direction) of the curve
		/// </summary>
		/// <param name="t">Value between [0; 1]></param>
		/// <returns>Returns the direction</returns>
		public Vector3 GetDirection(float t) {
			// Normalizing a zero velocity gives Vector3.zero, for example when all four points
			// coincide.
			return GetVelocity(t).normalized;
		}

		/// <summary>
		/// Returns the position of a certain point in the list (in world space)
		/// </summary>
		/// <param name="index">The index of the point in Points field</param>
		/// <returns>A Vector3 that contains position of the given index</returns>
		public Vector3 GetPointInWorld(int index) {
			// Unlike GetPoint, this reads any control point by index, and the index must be inside
			// points.
			return transform.TransformPoint(points[index]);
		}

        private void OnDrawGizmos() {
            // 20 segments sample the curve at 21 values of t, from 0 to 1 in steps of 0.05.
            const int LINE_STEPS = 20;

            Gizmos.color = Color.cyan;

            // Each segment starts where the last one ended, so the drawn polyline has no gaps.
            Vector3 lineStart = this.GetPoint(0.0f);
            for (int i = 1; i <= LINE_STEPS; i++) {
                Vector3 lineEnd = this.GetPoint(i / (float)LINE_STEPS);

                Gizmos.DrawLine(lineStart, lineEnd);

                lineStart = lineEnd;
            }
        }

	}

}
