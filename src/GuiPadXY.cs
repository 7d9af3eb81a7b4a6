/*
 * Turns a touch into a two-axis stick value in position, with each axis from -1 to 1 relative to
 * the center of the texture's pixel inset. It also moves a child "MobilePad" knob to follow the
 * finger. StartMe(sizePad) must run first: it caches the zone, its center and half sizes, and
 * places a centred knob a quarter of sizePad wide. A Began touch inside the zone claims the pad
 * for that finger. isCircle chooses whether the knob is held inside a circle or inside the
 * rectangle.
 */
using UnityEngine;

public class GuiPadXY : MonoBehaviour {
	
	private GUITexture myGui;
	private Vector2 guiCenter;
	public Vector2 position;
	private Vector2 targetPosition;
	public Rect touchZone;
	public int status;
	
	private bool isActive;
	
	private GUITexture guiMobilePad;
	private GUITexture guiMobileTige;
	
	private float mobilePadWidth ;
	private float mobilePadWidthDIV2;
	private float mobilePadYcenter;
	private float mobilePadXcenter;
	private Rect MobilePadRect;
	
	private float touchZoneHDiv2;
	private float touchZoneWDiv2;
	
	private Vector2 cercleMobilePad;
	private float cercleMobilePadRayon;
	
	private int lastFingerId = -1;
	
	public bool isCircle = true;
	
	public void StartMe(float sizePad){
		isActive=true;
					
		position = Vector2.zero;
		targetPosition = Vector2.zero;
		
		myGui = (GUITexture)GetComponent(typeof(GUITexture));
		
		touchZone = myGui.pixelInset;
		touchZoneWDiv2 = touchZone.width * 0.5f;
		touchZoneHDiv2 = touchZone.height*0.5f;
		guiCenter = new Vector2(touchZone.x + touchZoneWDiv2, touchZone.y + touchZoneHDiv2);
		
		guiMobilePad = (GUITexture)transform.Find("MobilePad").GetComponent(typeof(GUITexture));
		
		cercleMobilePad = new Vector2();
		mobilePadWidth = sizePad /4;
		mobilePadWidthDIV2 = mobilePadWidth/2;
		// The radius is half the zone height, so on a wide zone the knob cannot reach the side
		// edges in circle mode.
		cercleMobilePadRayon = touchZoneHDiv2;	
		mobilePadYcenter = guiCenter.y - mobilePadWidthDIV2; 
		mobilePadXcenter = guiCenter.x - mobilePadWidthDIV2;
		
		MobilePadRect = new Rect (mobilePadXcenter,mobilePadYcenter,mobilePadWidth,mobilePadWidth);
		guiMobilePad.pixelInset = MobilePadRect; 
		
	}
	
	public void ResetPad(){
		lastFingerId = -1;
		status=0;
		position = Vector2.zero;
		targetPosition = Vector2.zero;
	}
	
	
	public void UpdateMe(Touch touch){
		if (!isActive) return ;
		
		if(touch.phase == TouchPhase.Began && touchZone.Contains(touch.position)) {
			status=1; 		
			lastFingerId = touch.fingerId;
			MobilePadUpdate(touch.position.y,touch.position.x);
		} else {
			
			if (lastFingerId!=touch.fingerId) return ;
			
			if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) {
				status=2;
				MobilePadUpdate(touch.position.y,touch.position.x);								
				
			} else {
				status=5;
				// Release or cancel snaps the knob back to center, but position still takes this
				// touch's coordinates below.
				MobilePadRect.y = mobilePadYcenter;
				MobilePadRect.x = mobilePadXcenter;
				guiMobilePad.pixelInset = MobilePadRect;
			}
		}
		
		// With zone x 0 and width 200, the center is 100 and the half width is 100. A touch at x
		// 150 gives 0.5, and a touch at x 250 is clamped to 1.
		targetPosition.x = Mathf.Clamp((touch.position.x - guiCenter.x) / touchZoneWDiv2, -1f, 1f);
		targetPosition.y = Mathf.Clamp((touch.position.y - guiCenter.y) / touchZoneHDiv2, -1f, 1f);
		
		// position.x et y ne sont pas mofifiés avec un follow progressif, valeurs direct
		position.x = targetPosition.x;
		position.y = targetPosition.y;
		
	}
	
	public void setActive(bool b){
		isActive=b;
		if (!b) ResetPad();
	}	
	
	private void MobilePadUpdate(float posY, float posX){
		
		cercleMobilePad.x = posX - guiCenter.x;
		cercleMobilePad.y = posY - guiCenter.y;
		
		if (isCircle){
			if (cercleMobilePad.sqrMagnitude>cercleMobilePadRayon*cercleMobilePadRayon){
				
				// An offset beyond the radius is scaled down to it. With radius 50, the offset
				// (60,80) of length 100 becomes (30,40), which is added to the centred corner so
				// the knob's center sits on the circle.
				cercleMobilePad = cercleMobilePad.normalized * cercleMobilePadRayon;
				MobilePadRect.x = mobilePadXcenter + cercleMobilePad.x;
				MobilePadRect.y = mobilePadYcenter + cercleMobilePad.y;
				
			} else {
				
				MobilePadRect.y = posY - mobilePadWidthDIV2; 	
				MobilePadRect.x = posX - mobilePadWidthDIV2;
				
			}
				
			
		} else {
			// pad carré
			posY = Mathf.Clamp(posY , guiCenter.y - touchZoneHDiv2 , guiCenter.y + touchZoneHDiv2);
			posX = Mathf.Clamp(posX , guiCenter.x - touchZoneWDiv2 , guiCenter.x + touchZoneWDiv2);
				
			MobilePadRect.y = posY - mobilePadWidthDIV2; 	
			MobilePadRect.x = posX - mobilePadWidthDIV2;
		}
		
		
		guiMobilePad.pixelInset = MobilePadRect;
		
	}
	
	
}
