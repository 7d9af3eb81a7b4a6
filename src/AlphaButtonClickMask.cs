using UnityEngine;
using UnityEngine.UI ;

public class AlphaButtonClickMask : MonoBehaviour, ICanvasRaycastFilter {

	protected Image _image;

	/// <summary>
	/// Warns at Start if the sprite texture is missing or unreadable, since hit testing needs
	/// GetPixel.
	/// </summary>
	public void Start() {
		//Get the Image Component
		this._image = this.GetComponent<Image>();
		
		//Check if the Main Texture is set
		//You can't access the Image Texture if it is not set
		Texture2D  tmp =  this._image.sprite.texture;
		bool texError = false;
		if (tmp != null) {
			//Check if the Main Texture Import Setting is Readable
			//You can't access the Image Texture if is is not readable    
			try {
				tmp.GetPixels32 ();
			} catch (UnityEngine.UnityException ex) {
				Debug.LogError (ex.Message);
				texError = true;
			} 
		} else {
			texError = true;   
		}
		
		if (texError==true) {
			Debug.LogError ("This script need an Image with a readbale Texture2D to work.");
		}
	}

	/// <summary>
	/// Accepts a click only where the sprite pixel alpha exceeds 0.1, so transparent areas fall
	/// through.
	/// </summary>
	public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)     {
		
		//Get the Screen Point in Local RectTransform Coordinates
		Vector2 localPositionPivot;
		RectTransformUtility.ScreenPointToLocalPointInRectangle (this._image.rectTransform, sp, eventCamera, out localPositionPivot);
		
		//Convert the localPositionPivot in percentage
		Vector2 normalizedPositionRect = new Vector2( 1f + localPositionPivot.x / this._image.rectTransform.rect.width, 1f + localPositionPivot.y / this._image.rectTransform.rect.height);
		
		//Convert the percentage in Texture coordinates
		Vector2 finalTextureCoord = new Vector2 (_image.sprite.rect.x + normalizedPositionRect.x * _image.sprite.rect.width, _image.sprite.rect.y + normalizedPositionRect.y * _image.sprite.rect.height);
		// Dividing by the full texture size gives UVs that also work for sprites inside an atlas.
		finalTextureCoord.x /= _image.sprite.texture.width;
		finalTextureCoord.y /= _image.sprite.texture.height;
		
		//Get the Pixel color
		Color pixelColor = _image.sprite.texture.GetPixelBilinear(finalTextureCoord.x,finalTextureCoord.y);
		
		//Check the color Alpha
		if (pixelColor.a >0.1  ) {
			//Not Transparent
			return true;
		} else {
			//Transparent
			return false;
		}
	}
	
	
}
