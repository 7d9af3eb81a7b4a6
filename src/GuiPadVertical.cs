using UnityEngine;

public class GuiPadVertical : MonoBehaviour {
	
	private GUITexture myGui;
	public Vector2 position;
	private Vector2 targetPosition;
	public Rect touchZone;
	public int status;
		
	private bool isActive;

	private float PositionY0;
	
	
	private int lastFingerId = -1;
	
	public void StartMe(){
		isActive=true;
					
		position = Vector2.zero;
		targetPosition = Vector2.zero;
		
		myGui = (GUITexture)GetComponent(typeof(GUITexture));
		
		touchZone = myGui.pixelInset; 
		
		PositionY0 = myGui.pixelInset.y + myGui.pixelInset.height * 0.35f; 
		
			
	}
	
	public void ResetPad(){
		lastFingerId = -1;
		status=0;
		position = Vector2.zero;
		targetPosition = Vector2.zero;
		
		
	}
	
	
	public void UpdateMe(Touch touch){
		if (!isActive) return ;
		
		Debug.Log(touch.ToString());
		
		if(touch.phase == TouchPhase.Began && touchZone.Contains(touch.position)) {
			status=1; 		
			lastFingerId = touch.fingerId;
			
		} else {
			
			if (lastFingerId!=touch.fingerId) return ;
			
			if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) {
				status=2;
				
			} else {
				status=5;
			}
		}
		
		
		if ( touch.position.y >= PositionY0 ){
			targetPosition.y = 1 ;
		} else {
			targetPosition.y = -1 ;
		}
		
		
		// There is no easing, so the output jumps between -1 and 1 as the finger crosses the line.
		position.y = targetPosition.y;
		
		
	}
	
	public void setActive(bool b){
		isActive=b;
		if (!b) ResetPad();
	}	
	
}
