/*
 * Paints onto a mesh by placing sprite brush objects at the UV point under the mouse and later
 * baking them into a texture. Update turns mouse input into DoAction calls according to the mode.
 * HitTestUVPosition raycasts from sceneCamera and converts the hit's texture coordinate into a
 * position under brushContainer. SaveTexture copies canvasTexture into a new Texture2D, puts it on
 * baseMaterial, destroys the brushes and can also write a JPG. allBrushes records every brush with
 * its place in its stroke, so UndoLastBrush can remove a whole stroke.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class TexturePainter : MonoBehaviour {
  
    public GameObject brushCursor;
    public GameObject brushContainer;
    public Camera sceneCamera;
    public Camera canvasCam;
    public Sprite cursorPaint;
    public Sprite cursorDecal;
    public RenderTexture canvasTexture;
    public Material baseMaterial;
    private Texture2D lastSavedTexture;

    private Painter_BrushMode mode;
    private Color brushColor = new Color (74f / 255f, 150f / 255f, 1f);
    
    /// <summary>
    /// Once brushCounter reaches this, DoAction bakes the brushes into the texture and clears them.
    /// </summary>
    private int MAX_BRUSH_COUNT = 1000;
    private float brushSize;
    /// <summary>
    /// Counts DoAction calls since the last bake, including calls whose hit test failed.
    /// </summary>
    private int brushCounter;
    private float decalSize;
    private float decalRot;
    /// <summary>
    /// Set from the start of a bake until ShowCursor runs 0.1 s later; while set, DoAction places
    /// nothing and the cursor stays hidden.
    /// </summary>
    private bool saving;
    public bool isPainting;

    //used by the UNDO function
    private List<SaveBrushAndNb> allBrushes = new List<SaveBrushAndNb> ();
    /// <summary>
    /// Brushes placed since the last mouse press; each new brush stores the running value, so the
    /// last brush of a stroke holds the stroke's length.
    /// </summary>
    private int nbBrushFromLastClick;


    //used when saving
    private string currentFilePath;


    /// <summary>
    /// Forgets the brush records and the stroke count; unlike ClearBrushes, it does not destroy the
    /// brush objects.
    /// </summary>
    public void Init(){
      allBrushes.Clear ();
      nbBrushFromLastClick = 0;
    }

    void Update () {

        // Decal mode: a press on the mesh arms painting, the cursor follows while the button is
        // held, and one decal is placed on release.
        if (mode == Painter_BrushMode.DECAL) {
            if (Input.GetMouseButtonDown (0)) {
                    Vector3 uvWorldPosition = Vector3.zero;
                    if (HitTestUVPosition (ref uvWorldPosition)) {
                      nbBrushFromLastClick = 0;	
                      isPainting = true;
                    }
                    
            } else if (Input.GetMouseButtonUp (0) && isPainting==true) {
                  DoAction (); //Do it on mouse up too.
                  isPainting = false;
                  brushCursor.SetActive (false);
            }

            if (isPainting) {
                UpdateBrushCursor ();
            }



        } else if (mode == Painter_BrushMode.PAINT) {

            // Paint mode: after a press on the mesh, a brush is placed on every frame the button
            // stays down, forming one stroke.
            if (Input.GetMouseButtonDown (0)) {
	                    Vector3 uvWorldPosition = Vector3.zero;
	                    if (HitTestUVPosition (ref uvWorldPosition)) {
	                      nbBrushFromLastClick=0;
	                      isPainting = true;
	                    }
                
            } else if (Input.GetMouseButtonUp (0) && isPainting==true) {
                  isPainting = false;
                  brushCursor.SetActive (false);

            }

            if (isPainting) {
                UpdateBrushCursor ();
                DoAction ();
            }


        } else if (mode == Painter_BrushMode.REPAINT) {
            // Repaint mode places exactly one brush per press, at the moment of the press.
            if (Input.GetMouseButtonDown (0)) {

                    Vector3 uvWorldPosition = Vector3.zero;
                    if (HitTestUVPosition (ref uvWorldPosition)) {
                      nbBrushFromLastClick=0;
                      isPainting = true;
                      DoAction ();
                    }

            } else if (Input.GetMouseButtonUp (0) && isPainting) {
                isPainting = false;
            }

        } else if (mode == Painter_BrushMode.RENDER) {
            isPainting = false;
        }

    }

    void DoAction() {
        if (this.saving)
            return;

        Vector3 uvWorldPosition = Vector3.zero;
        // Brushes are placed only where the mouse is over a mesh collider, but the call is still
        // counted below.
        if (HitTestUVPosition (ref uvWorldPosition)) {

            GameObject brushObj=null;
            if (this.mode == Painter_BrushMode.PAINT) {
                 brushObj = (GameObject)Instantiate(Resources.Load ("TexturePainter-Instances/BrushEntity"));
                 brushObj.GetComponent<SpriteRenderer>().color=this.brushColor;
                 // Color is a struct, so this brush already has the old alpha; only the stored
                 // color used by later brushes becomes opaque.
                 this.brushColor.a = 1f;
                 brushObj.transform.localScale=Vector3.one*brushSize;

            } else if (this.mode == Painter_BrushMode.DECAL) {
                 brushObj = (GameObject)Instantiate(Resources.Load ("TexturePainter-Instances/DecalEntity"));
                 brushObj.GetComponent<SpriteRenderer>().sprite = this.cursorDecal;
                 brushObj.transform.localScale=Vector3.one*decalSize;
                 brushObj.transform.localEulerAngles=new Vector3(0f,0f,-decalRot);
            }
	        else if (mode == Painter_BrushMode.REPAINT) {
	            brushObj = (GameObject)Instantiate(Resources.Load ("TexturePainter-Instances/RepaintEntity"));
	
	            brushObj.GetComponent<SpriteRenderer>().color=this.brushColor;
	            brushObj.transform.localScale=Vector3.one*5f;
	        }

 			
			brushObj.transform.parent = this.brushContainer.transform;
			// uvWorldPosition is relative to brushContainer, so it is set as the local position
			// after parenting.
			brushObj.transform.localPosition = uvWorldPosition;
            
            
            nbBrushFromLastClick++;
            // Example: a stroke of three brushes records 1, 2 and 3; undo reads the 3 from the
            // last record and removes all three.
            allBrushes.Add(new SaveBrushAndNb (brushObj.transform, nbBrushFromLastClick, mode == Painter_BrushMode.DECAL));



        }


        this.brushCounter++;

        // Reaching the limit bakes without writing a file; the bake clears allBrushes, so strokes
        // made before it can no longer be undone.
        if (this.brushCounter >= MAX_BRUSH_COUNT) {
        	SaveTexture (false);
        }
    }
    void UpdateBrushCursor(){

        Vector3 uvWorldPosition = Vector3.zero;
        if (HitTestUVPosition (ref uvWorldPosition) && !saving) {
            brushCursor.SetActive (true);
            // The cursor is placed in world space, so the container's position is added to the
            // local UV position.
            brushCursor.transform.position = uvWorldPosition + this.brushContainer.transform.position;
        }else{
            brushCursor.SetActive (false);
        }
  
    }

    bool HitTestUVPosition(ref Vector3 uvWorldPosition){
        
        var position=new Vector3( Input.mousePosition.x, Input.mousePosition.y, 0f );
        Ray cursorRay = this.sceneCamera.ScreenPointToRay(position);

        RaycastHit hit;
        if (Physics.Raycast (cursorRay, out hit, 200)) {
            var meshCollider = hit.collider as MeshCollider;

            // A hit's textureCoord is only meaningful for a mesh collider with a mesh, so any
            // other hit is rejected.
            if (meshCollider == null || meshCollider.sharedMesh == null ){
                return false;
            }

            Vector2 pixelUV = new Vector2(hit.textureCoord.x, hit.textureCoord.y);
            // Both UV axes are shifted by the canvas camera's orthographic size; for example, UV
            // (0.25, 0.75) with size 0.5 gives (-0.25, 0.25, 0).
            uvWorldPosition.x = pixelUV.x - canvasCam.orthographicSize;
            uvWorldPosition.y = pixelUV.y - canvasCam.orthographicSize;

            uvWorldPosition.z=0f;

            return true;
        }else{
            return false;
        }

    }
	public void SaveTexture(bool SaveOnHDD) {
		// With no brushes there is nothing new to bake, unless a file was asked for; in that case
		// the current canvas is still saved.
		if ( allBrushes.Count == 0 && ! SaveOnHDD) {
			return;
		}
		this.brushCursor.SetActive (false);
		this.saving = true;
		this.brushCounter = 0;
		// ReadPixels reads from the active render texture, so canvasTexture is made active for the
		// copy and released afterwards.
		RenderTexture.active = this.canvasTexture;
		// RGB24 without mipmaps, so the baked texture has no alpha channel.
		Texture2D savedTexture = new Texture2D (canvasTexture.width, this.canvasTexture.height, TextureFormat.RGB24, false);

		//Read the pixels in the Rect structure to Texture2D
		savedTexture.ReadPixels(new Rect(0.0f, 0.0f, this.canvasTexture.width, this.canvasTexture.height),0,0);
		savedTexture.Apply();

		RenderTexture.active = null;

		// The previous bake was only the base of the canvas, which this one replaces.
		if (lastSavedTexture != null) Destroy (lastSavedTexture);
		lastSavedTexture = savedTexture;
		this.baseMaterial.mainTexture = savedTexture;

		this.ClearBrushes ();

		//Save texture
		if (SaveOnHDD) {
			SaveTextureToFile (savedTexture);
		}
		//Show cursor
		Invoke ("ShowCursor", 0.1f);
    }

	
    /// <summary>
    /// Runs through Invoke 0.1 s after SaveTexture and ends the saving state, so painting and the
    /// cursor resume.
    /// </summary>
    void ShowCursor() {
    	
        this.saving = false;
    }


    //BELOW ARE ALL THE LITTLE UI FUNCTIONS< TRIVIAL, I WON'T COMMENT THEM


    #region CALLBACK_FUNCTIONS
    public void SetBrushMode(Painter_BrushMode brushMode) {
        mode = brushMode;
        // The cursor sprite and transform follow the mode; repaint and render show no cursor
        // sprite.
        if (mode == Painter_BrushMode.DECAL) {
            this.brushCursor.GetComponent<SpriteRenderer> ().sprite = this.cursorDecal;
            this.brushCursor.transform.localScale = Vector3.one * this.decalSize;
            this.brushCursor.transform.localEulerAngles = new Vector3 (0f, 0f, -this.decalRot);

        } else if (mode == Painter_BrushMode.PAINT) {
            this.brushCursor.GetComponent<SpriteRenderer> ().sprite = this.cursorPaint;
            this.brushCursor.transform.localScale = Vector3.one * this.brushSize;
        } else if (mode == Painter_BrushMode.REPAINT) {
            brushCursor.GetComponent<SpriteRenderer>().sprite = null;
        } else if (mode == Painter_BrushMode.RENDER) {
            brushCursor.GetComponent<SpriteRenderer>().sprite = null;
        }
    }

    public void SetBrushSize(float newBrushSize) {
        brushSize = newBrushSize;
        brushCursor.transform.localScale = Vector3.one * brushSize;
    }

    public void SetBrushColor(Color c) {
        brushColor = c;
    }

    public void SetDecalSprite(Sprite s) {
        cursorDecal = s;
        brushCursor.GetComponent<SpriteRenderer>().sprite = cursorDecal;
    }

    public void SetDecalRotation(float newRotation) {

        this.decalRot = newRotation;
        this.brushCursor.transform.localEulerAngles = new Vector3 (0f, 0f, -decalRot);

        // The newest decal still in allBrushes follows rotation changes, so a just-placed decal
        // can be turned until the next bake.
        var decalBrush = this.allBrushes.FindLast(IsADecal);
        if (decalBrush != null) {
            decalBrush.tBrush.localEulerAngles = new Vector3 (0f, 0f, -newRotation);
        }
    }

    private static bool IsADecal(SaveBrushAndNb s) {
        return s.isDecal;
    }

    public void SetDecalSize(float newSize) {
        // The incoming value is scaled by 0.1, so 5 gives a decal scale of 0.5; this scale is also
        // applied to the newest decal.
        this.decalSize = newSize * 0.1f;
        this.brushCursor.transform.localScale = Vector3.one * this.decalSize;


        var decalBrush = this.allBrushes.FindLast(IsADecal);
        if (decalBrush != null) {
            decalBrush.tBrush.localScale = Vector3.one * this.decalSize;
        }
    }

    public void ClearBrushes() {

        // Destroys every brush object and resets the stroke count; brushCounter is left for
        // SaveTexture to reset.
        foreach (var b in this.allBrushes) {
            Destroy (b.tBrush.gameObject);
        }
        this.allBrushes.Clear ();
        nbBrushFromLastClick = 0;
    }

    public void UndoLastBrush() {
        if (allBrushes.Count == 0)
            return;
        int nbToDestroyed=allBrushes[allBrushes.Count-1].nbBrushed;

        // A stroke is removed only if the list still holds all of its brushes; otherwise undo does
        // nothing.
        if (allBrushes.Count >= nbToDestroyed) {
            for (int i = 0; i < nbToDestroyed; i++) {
                Destroy(allBrushes[allBrushes.Count-1].tBrush.gameObject);
                allBrushes.RemoveAt(allBrushes.Count-1);
            }
            brushCounter -= nbToDestroyed;
        }

    }

    public void SaveTextureOnHDD(string filePath) {
        // The path must be stored before SaveTexture runs, because SaveTextureToFile reads it from
        // this field.
        this.currentFilePath = filePath;
        SaveTexture (true);
    }

    void SaveTextureToFile( Texture2D savedTexture ) {
        if (Config.DEBUG) {
            Debug.Log ("Save texture : " + currentFilePath);
        }
        File.WriteAllBytes (this.currentFilePath, savedTexture.EncodeToJPG ());
    }


    #endregion


    /// <summary>
    /// Undo record for one placed brush: its transform, its position in its stroke, and whether it
    /// is a decal.
    /// </summary>
    class SaveBrushAndNb {
        public Transform tBrush;
        public int nbBrushed;
        public bool isDecal;

        public SaveBrushAndNb(Transform t, int nb, bool isdecal) {
            nbBrushed = nb;
            tBrush = t;
            isDecal = isdecal;
        }
    }
}
