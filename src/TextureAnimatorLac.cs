/*
 * Sways this renderer's material instance back and forth: two phase counters grow with time at
 * Speed's rates and wrap past Config.TwoPi, and their cosines scaled by Amplitude become the
 * texture offset.
 */
using UnityEngine;

public class TextureAnimatorLac : MonoBehaviour{

	public Vector2 Speed;
	public Vector2 Amplitude;
	public int frameSkip;
	private int frameCounter;
	
	private Vector2 curPos=Vector2.zero; 
	public Vector2 curCount=Vector2.zero; 
	private Material _material;
	private void Start(){
	 base.GetComponent<Renderer>().sharedMaterial.mainTextureOffset=Vector2.zero;
	  _material = base.GetComponent<Renderer>().material;
	}
	
	private void Update(){
	
		frameCounter++;
		if(frameSkip>0){
			if( frameCounter<frameSkip ){return;}
			frameCounter=0;
		}
		
		
		curCount.x+=Time.deltaTime * Speed.x;
		if( curCount.x>Config.TwoPi ){ curCount.x=0f; }
		
		curCount.y+=Time.deltaTime * Speed.y;
		if( curCount.y>Config.TwoPi ){ curCount.y=0f; }
		
		// The offset stays within plus or minus Amplitude on each axis and equals Amplitude when
		// the phase is zero.
		curPos.x=Mathf.Cos(curCount.x)*Amplitude.x;
		curPos.y=Mathf.Cos(curCount.y)*Amplitude.y;
		
		_material.mainTextureOffset = curPos;
	}
}
