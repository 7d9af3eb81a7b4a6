/*
 * Scrolls this renderer's own material instance vertically, driving the y offset with Speed.x and
 * wrapping it to zero past one.
 */
using UnityEngine;
/// <summary>
/// Texture animator cascade.
/// </summary>
public class TextureAnimatorCascade : MonoBehaviour{
	public Vector2 Speed;
	public int frameSkip;
	private int frameCounter;
	
	private Vector2 curPos=Vector2.zero; 
	private Material _material;
	private void Start(){
	 base.GetComponent<Renderer>().sharedMaterial.mainTextureOffset=Vector2.zero;
	  _material = base.GetComponent<Renderer>().material;
	}
	
	private void Update(){
	
		// With frameSkip 3, the counter returns at 1 and 2 and moves on at 3, so the offset moves
		// once every three frames by one frame's deltaTime.
		frameCounter++;
		if(frameSkip>0){
			if( frameCounter<frameSkip ){return;}
			frameCounter=0;
		}
		
		
		curPos.y+=Time.deltaTime * Speed.x;
		if( curPos.y>1f ){
			curPos.y=0f;
		}
		
		
		_material.mainTextureOffset = curPos;
	}
}
