/*
 * Static helpers for logging, random picks, distance and angle math, choosing values by quality
 * level, smoothing, and formatting times, numbers, ranks and colours. The methods keep no state of
 * their own; QualityToV3 reads the global Config.Quality.
 */
using UnityEngine;
using System.Globalization;

public static class Utils {

	public static void Log(string msg){
		Debug.Log(msg);
	}

	// 0 to max-1.
	public static int nbRandom(int max){
		return Random.Range(0, max);
	}

	// -1 or 1.
	public static int nbRandomSens(){
		// The integer Range leaves out its upper bound, so 0 and 1 are equally likely.
		if (Random.Range(0, 2) == 0) {
			return -1;
		}
		return 1;
	}

	public static float DistanceFast(Vector3 a, Vector3 b){
		float x = a.x - b.x;
		float y = a.y - b.y;
		float z = a.z - b.z;
		return Mathf.Sqrt(x * x + y * y + z * z);
	}

	// Brings an angle into -180..180, e.g. 350 becomes -10.
	public static float Angle180(float angle){
		// C# % keeps the sign of the angle, so -350 stays -350 and then becomes 10; the result is
		// already within -360..360, so one correction is enough.
		angle = angle % 360f;
		if (angle > 180f) {
			angle -= 360f;
		} else if (angle < -180f) {
			angle += 360f;
		}
		return angle;
	}

	// Config.Quality -1, 0 and 1 pick x, y and z.
	public static float QualityToV3(Vector3 lowMedHigh){
		if (Config.Quality < 0) {
			return lowMedHigh.x;
		} else if (Config.Quality == 0) {
			return lowMedHigh.y;
		}
		return lowMedHigh.z;
	}

	public static float SmoothFollow(float current, float target, float t){
		return Mathf.Lerp(current, target, t);
	}

	public static Vector3 SmoothVector(Vector3 current, Vector3 target, float speed){
		// The clamp stops a long frame from stepping past the target.
		return Vector3.Slerp(current, target, Mathf.Clamp01(speed * Time.deltaTime));
	}

	// 125 gives "02:05". Negative times show as "00:00".
	public static string FormatSeconds(float seconds){
		int s = Mathf.Max(Mathf.FloorToInt(seconds), 0);
		return (s / 60).ToString("00") + ":" + (s % 60).ToString("00");
	}

	// 1234567 gives "1 234 567".
	public static string FormatSpaceNumber(int n){
		NumberFormatInfo format = new NumberFormatInfo();
		format.NumberGroupSeparator = " ";
		return n.ToString("#,0", format);
	}

	// 1 gives "1st", 2 "2nd", 3 "3rd", 11 "11th", 22 "22nd".
	public static string NbToPos(int n){
		// 111 % 100 is 11, so 111 gets "111th".
		int tens = n % 100;
		if (tens >= 11 && tens <= 13) {
			return n + "th";
		}
		switch (n % 10) {
		case 1: return n + "st";
		case 2: return n + "nd";
		case 3: return n + "rd";
		}
		return n + "th";
	}

	public static Color DarkFromColor(Color c, float amount){
		// An amount of 0.25 scales r, g and b by 0.75 and leaves alpha as it is.
		float k = 1f - amount;
		return new Color(c.r * k, c.g * k, c.b * k, c.a);
	}

	// A random colour between a and b.
	public static Color RandomFrom2Color(Color a, Color b){
		// The integer Range leaves out 1001, so t runs from 0 to 1 in thousandths.
		float t = Random.Range(0, 1001) / 1000f;
		return new Color(Mathf.Lerp(a.r, b.r, t), Mathf.Lerp(a.g, b.g, t), Mathf.Lerp(a.b, b.b, t), Mathf.Lerp(a.a, b.a, t));
	}
}
