/*
 * Evaluates a cubic Bézier curve from four control points in Bernstein form, along with its first
 * derivative, clamping t to [0, 1].
 */
using UnityEngine;

namespace Velnotia {

	public static class Bezier {

		public static UnityEngine.Vector3 GetPoint (UnityEngine.Vector3 p0, UnityEngine.Vector3 p1, UnityEngine.Vector3 p2, UnityEngine.Vector3 p3, float t) {
			t = UnityEngine.Mathf.Clamp01(t);
			float   oneMinusT = 1f - t;
			float square = oneMinusT * oneMinusT;
			float cube = square * oneMinusT;

			return cube * p0 + 3f * square * t * p1 + 3f * oneMinusT * t * t * p2 + t * t * t * p3;
		}

		public static UnityEngine.Vector3 GetFirstDerivative (UnityEngine.Vector3 p0, UnityEngine.Vector3 p1, UnityEngine.Vector3 p2, UnityEngine.Vector3 p3, float t) {
			t = UnityEngine.Mathf.Clamp01(t);
			float oneMinusT = 1f - t;
			// At t = 0 this equals 3(p1 − p0), and at t = 1 it equals 3(p3 − p2).
			return 3f * oneMinusT * oneMinusT * (p1 - p0) + 6f * oneMinusT * t * (p2 - p1) + 3f * t * t * (p3 - p2);
		}

	}

}
