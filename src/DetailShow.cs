/*
 * On Awake, it sets pixel lights to zero and destroys every object in allGameObject. Two public
 * methods switch the main camera between vertex-lit and forward rendering, and both also keep
 * pixel lights at zero.
 */
using UnityEngine;

public class DetailShow : MonoBehaviour {

	public GameObject[] allGameObject;
	Terrain myTerrain;
	Transform watterEffect;
	GameObject myOmbre;
	GameObject myTerrainObj;
	Transform lightEffect;
	Ombre myOmbreScript;
	
	void Awake()
	{
		QualitySettings.pixelLightCount=0;
		hideDetail();
	}
	public void hideDetail()
	{
		foreach(GameObject myObj in allGameObject)
		{
			Destroy(myObj);
		}
	}

	public void setLowQuality()
	{
		QualitySettings.pixelLightCount=0;
		Camera.main.renderingPath=RenderingPath.VertexLit;
	}
	public void setHighQuality()
	{
		QualitySettings.pixelLightCount=0;
		Camera.main.renderingPath = RenderingPath.Forward;
	}
}
