/*
 * Scrolls this renderer's own material instance sideways by elapsed time, on every frameSkip-th
 * frame, and wraps the offset to zero past one.
 */
using UnityEngine;

public class TextureAnimator : MonoBehaviour{

	public Vector2 Speed;
	public int frameSkip;
	private int frameCounter;
	
	private Vector2 curPos=Vector2.zero; 
	private Material _material;
	private void Start(){
	 // The reset is applied to the shared material, so every renderer using it starts from zero.
	 base.GetComponent<Renderer>().sharedMaterial.mainTextureOffset=Vector2.zero;
	  _material = base.GetComponent<Renderer>().material;
	}
	
	private void Update(){
	
		frameCounter++;
		if(frameSkip>0){
			if( frameCounter<frameSkip ){return;}
			frameCounter=0;
		}
		
		
		curPos.x+=Time.deltaTime * Speed.x;
		if( curPos.x>1f ){
			curPos.x=0f;
		}

		_material.mainTextureOffset = curPos;
	}
}
