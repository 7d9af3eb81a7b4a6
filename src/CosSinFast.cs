using UnityEngine;

/// <summary>
/// Sine and cosine read from a table of one turn. InitTab must run first; StartUp calls it at boot.
/// </summary>
public static class CosSinFast {

	const int SIZE = 4096;
	static float INDEX_PER_RAD = SIZE / (Mathf.PI * 2f);
	static float[] tabSin;

	public static void InitTab(){
		tabSin = new float[SIZE];
		for (int i = 0; i < SIZE; i++) {
			tabSin[i] = Mathf.Sin(i / INDEX_PER_RAD);
		}
	}

	public static float Sine(float radians){
		// The mask wraps any angle, negative ones included, into the table.
		int i = Mathf.RoundToInt(radians * INDEX_PER_RAD) & (SIZE - 1);
		return tabSin[i];
	}

	public static float Cose(float radians){
		return Sine(radians + Mathf.PI * 0.5f);
	}
}
