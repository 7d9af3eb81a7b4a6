using UnityEngine;
using System;

namespace Velnotia {

	/// <summary>
	/// Curves are chained, each sharing its end point with the next one's start. That makes the
	/// length 3n + 1.
	/// </summary>
	public class BezierSpline : MonoBehaviour {
		/// <summary>
		/// A list of Vectors that remember information about what to draw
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
		/// Returns a point on the curve using it's world space
		/// </summary>
		/// <param name="t">Value between [0; 1]</param>
		/// <returns>A point on the curve in world space</returns>
		public Vector3 GetPoint(float t) {

			// Only the first four points are read here, whatever the array length.
			return transform.TransformPoint(Bezier.GetPoint(this.points[0], this.points[1], this.points[2], this.points[3], t));
		}

		/// <summary>
		/// Get the Velocity of the curve
		/// </summary>
		/// <param name="t">Value between [0; 1]></param>
		/// <returns>Returns the velocity</returns>
		public Vector3 GetVelocity(float t) {
			return transform.TransformPoint(Bezier.GetFirstDerivative(points[0], points[1], points[2], points[3], t)) - transform.position;
		}

		/// <summary>
		/// Get the normalized Velocity (Direction) of the curve
		/// </summary>
		/// <param name="t">Value between [0; 1]></param>
		/// <returns>Returns the direction</returns>
		public Vector3 GetDirection(float t) {
			return GetVelocity(t).normalized;
		}

		/// <summary>
		/// Adds one bezier curve to the end.
		/// </summary>
		public void AddCurve() {
			// Copied before the resize. The new curve starts from the current last point, so
			// points must be non-empty.
			Vector3 point = points[points.Length - 1];

			// Three points extend the chain by one curve, because the first point is shared.
			Array.Resize<Vector3>(ref points, points.Length + 3);

			// New points go 1, 2 and 3 units further along local x, a straight default the user
			// can then drag.
			point.x += 1f;
			points[points.Length - 3] = point;

			point.x += 1f;
			points[points.Length - 2] = point;

			point.x += 1f;
			points[points.Length - 1] = point;
		}

		/// <summary>
		/// Property that returns how many curve there are
		/// </summary>
		public int CurveCount {
			get {
				// Integer division. 4 points give 1 curve, 7 give 2, and 5 or 6 still give 1.
				return (points.Length - 1) / 3;
			}
		}

	}

}
