/*
 * Maps a touch on this GUITexture to a throttle value from 0 to 1 in position.y, and moves a child
 * "MobilePad" marker to show it. StartMe must run first. It splits the texture's pixel inset into
 * a top 80% band that carries the value and a bottom 20% band. UpdateMe takes touches one at a
 * time. A touch that begins in the zone claims the pad by finger id, and touches from other
 * fingers are then ignored.
 */
using UnityEngine;

public class GuiPadThrotle : MonoBehaviour {
	
	private GUITexture myGui;
	public Vector2 position;
	private Vector2 targetPosition;
	public int status;
		
	private bool isActive;
	
	private GUITexture guiMobilePad;
	public Texture2D PadGround;
	public Texture2D PadFly;
	
	private float mobilePadHeight;
	private float mobilePadHeightDIV2;
	private float mobilePadYcenter;	
	private Rect MobilePadRect;
	
	private float PositionY0;
	private float SizeYTop;
	private float SizeYBot;
	
	private Rect VirtualTouchRect;
	
	private int lastFingerId = -1;
	
	public void StartMe(){
			
		myGui = (GUITexture)GetComponent(typeof(GUITexture));
		
		// The touch rectangle reaches below the texture by 20% of its height, so a touch just
		// under the graphic still claims the pad.
		VirtualTouchRect = new Rect(myGui.pixelInset.x,myGui.pixelInset.y-myGui.pixelInset.height*0.2f,myGui.pixelInset.width,myGui.pixelInset.height+myGui.pixelInset.height*0.2f); 
		SizeYTop = myGui.pixelInset.height*0.8f;
		SizeYBot = myGui.pixelInset.height - SizeYTop;
		PositionY0 = myGui.pixelInset.y + SizeYBot;
		
		isActive=true;

		position = Vector2.zero;
		targetPosition = Vector2.zero;
		
		guiMobilePad = (GUITexture)transform.Find("MobilePad").GetComponent(typeof(GUITexture));
		
		mobilePadHeight = myGui.pixelInset.height * 0.086f;   
		mobilePadHeightDIV2 = mobilePadHeight/2;
		mobilePadYcenter = PositionY0 - mobilePadHeightDIV2; 
		
		MobilePadRect = new Rect (myGui.pixelInset.x,mobilePadYcenter,myGui.pixelInset.width,mobilePadHeight);
		guiMobilePad.pixelInset = MobilePadRect; 
		
	}
	
	public void ResetPad(){
		// reset last fingerId
		lastFingerId = -1;
		status=0;
		
	}
	
	
	public void UpdateMe(Touch touch){
		
		if (!isActive) return ;
		
		if(touch.phase == TouchPhase.Began && VirtualTouchRect.Contains(touch.position)) {
			status=1; 		
			lastFingerId = touch.fingerId;
			MobilePadUpdate(position.y);
		} else {
			
			// Past the begin check, only the finger that claimed the pad can change status or the
			// value.
			if (lastFingerId!=touch.fingerId) return ;
			
			if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) {
				status=2;
				MobilePadUpdate(position.y);								
				
			} else {
				status=5;
			}
		}
		
		if (touch.position.y >= PositionY0){
			// Touches below PositionY0 leave the target unchanged. With height 100 and y 0,
			// PositionY0 is 20 and SizeYTop is 80, so a touch at y 60 gives (60-20)/80 = 0.5.
			targetPosition.y = Mathf.Clamp01(  (touch.position.y - PositionY0) / SizeYTop  );
		} 
		position.y = Utils.SmoothFollow(position.y,targetPosition.y,Time.deltaTime*3);				
	}
	
	public void setActive(bool b){
		isActive=b;
		if (!b) ResetPad();
	}	
	
	private void MobilePadUpdate(float posY){
		if (posY >= 0){
			
			MobilePadRect.y =  PositionY0 + posY * SizeYTop- mobilePadHeightDIV2;
		} else {
			// A negative value puts the marker in the middle of the bottom band.
			MobilePadRect.y = PositionY0 - SizeYBot / 2  - mobilePadHeightDIV2;
		}
			
		guiMobilePad.pixelInset = MobilePadRect; 
		
	}
	
	
	public void ThrottleCmdSwitch(bool ground){
		if (ground){
			myGui.texture = PadGround;
		} else {
			myGui.texture = PadFly;
		}
	}
	
	public void ThrottleCmdSet(float y){
		position.y = y;
		MobilePadUpdate(y);				
	}
	
}
