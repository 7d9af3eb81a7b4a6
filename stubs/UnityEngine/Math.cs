// Stand-in for the Unity engine: Mathf, Random and LayerMask.
using System;

namespace UnityEngine {
	public static class Mathf {
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public const float Epsilon = float.Epsilon;

		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Tan(float f) { return (float)Math.Tan(f); }
		public static float Acos(float f) { return (float)Math.Acos(f); }
		public static float Atan(float f) { return (float)Math.Atan(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }

		public static float Min(float a, float b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }

		// 1 for zero and positive values, as Unity.
		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		// Halves go to the even number, as Unity.
		public static float Round(float f) { return (float)Math.Round(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }

		public static float Clamp(float v, float min, float max) { return v < min ? min : (v > max ? max : v); }
		public static int Clamp(int v, int min, int max) { return v < min ? min : (v > max ? max : v); }
		public static float Clamp01(float v) { return v < 0f ? 0f : (v > 1f ? 1f : v); }

		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static float MoveTowards(float current, float target, float maxDelta) {
			if (Math.Abs(target - current) <= maxDelta) return target;
			return current + Sign(target - current) * maxDelta;
		}

		public static float Repeat(float t, float length) { return Clamp(t - Floor(t / length) * length, 0f, length); }
		// Shortest signed difference between two angles in degrees, in (-180, 180].
		public static float DeltaAngle(float current, float target) {
			float d = Repeat(target - current, 360f);
			return d > 180f ? d - 360f : d;
		}
		public static float LerpAngle(float a, float b, float t) { return a + DeltaAngle(a, b) * Clamp01(t); }

		public static bool Approximately(float a, float b) {
			return Math.Abs(b - a) < Max(1e-6f * Max(Math.Abs(a), Math.Abs(b)), Epsilon * 8f);
		}

		// Critically damped spring towards target, stepped by Time.deltaTime; never overshoots.
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime) {
			float dt = Time.deltaTime;
			if (dt <= 0f) return current;
			smoothTime = Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime;
			float x = omega * dt;
			float decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			float change = current - target;
			float temp = (currentVelocity + omega * change) * dt;
			currentVelocity = (currentVelocity - omega * temp) * decay;
			float output = target + (change + temp) * decay;
			if ((target - current > 0f) == (output > target)) {
				output = target;
				currentVelocity = 0f;
			}
			return output;
		}
	}

	public static class Random {
		/// <summary>
		/// The numbers come from System.Random with its default seed, and nothing here can reseed
		/// it. Unity uses its own generator, which Random.InitState can seed. So sequences here
		/// differ from Unity's and cannot be repeated by seeding.
		/// </summary>
		static readonly System.Random rng = new System.Random();

		// 0..1, both ends included.
		public static float value { get { return rng.Next(16777217) / 16777216f; } }

		// Max excluded (for min < max); min when they are equal.
		public static int Range(int min, int max) {
			if (min < max) return rng.Next(min, max);
			if (min > max) return min - rng.Next(min - max);
			return min;
		}
		// Both ends included.
		public static float Range(float min, float max) { return min + (max - min) * value; }
	}

	public struct LayerMask {
		// Layer names by number; Unity's builtin ones, the host may fill the others.
		internal static string[] names = MakeNames();

		static string[] MakeNames() {
			string[] n = new string[32];
			n[0] = "Default";
			n[1] = "TransparentFX";
			n[2] = "Ignore Raycast";
			n[4] = "Water";
			n[5] = "UI";
			return n;
		}

		int mask;

		public static implicit operator int(LayerMask m) { return m.mask; }
		public static implicit operator LayerMask(int i) { LayerMask m = new LayerMask(); m.mask = i; return m; }

		// -1 when no layer has that name.
		public static int NameToLayer(string layerName) {
			for (int i = 0; i < names.Length; i++)
				if (names[i] != null && names[i] == layerName) return i;
			return -1;
		}
	}
}
