/*
 * Builds a 512-pixel transparent minimap. On a button press it marks each StartMission position
 * with a red cross and writes the image as Minimap.png one folder above the data path.
 */
using UnityEngine;
using System.IO;

public class GenerateMap : MonoBehaviour {

	private StartMission[] allLevelPositions;

	private float ratioMap2D3D;
	private  int sizePNG = 512;
	private Texture2D myMiniMap;

	void Awake () {
		allLevelPositions = GameObject.Find ("Missions").GetComponentsInChildren<StartMission> ();

		ratioMap2D3D = sizePNG / 3400f;
		myMiniMap = new Texture2D(sizePNG, sizePNG, TextureFormat.ARGB32, false);
		for(int i = 0; i < sizePNG; i++){ 
			for(int j = 0; j < sizePNG; j++){
				myMiniMap.SetPixel(i, j, Color.clear);
			}
		}
	}

	void OnGUI(){
		if(GUI.Button(new Rect(0,0,100,50),"Generate Map")){
			foreach (StartMission child in allLevelPositions)
				DrawCross (ProjectionMap(child.transform.position.x), ProjectionMap(child.transform.position.z));
			
			myMiniMap.Apply();
			File.WriteAllBytes(Application.dataPath+"/../Minimap.png",myMiniMap.EncodeToPNG());
		}
	}

	int ProjectionMap(float v){
		// This maps world coordinates to pixels with world 0 at the image centre; for example, x
		// 850 gives 850 × 512 / 3400 + 256 = 384.
		return Mathf.RoundToInt(v * ratioMap2D3D + (sizePNG/2f));
	}

	void DrawCross(int x, int y){
		myMiniMap.SetPixel(x, y, Color.red);
		// The bounds checks keep the arms of each cross inside the texture.
		if (x > 0)
			myMiniMap.SetPixel(x-1, y, Color.red);
		if (x < sizePNG-1)
			myMiniMap.SetPixel(x+1, y, Color.red);
		if (y > 0)
			myMiniMap.SetPixel(x, y-1, Color.red);
		if (y < sizePNG-1)
			myMiniMap.SetPixel(x, y+1, Color.red);
	}

}
