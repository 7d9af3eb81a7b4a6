/*
 * Drives the car paint screen in the garage and forwards UI choices to a TexturePainter. Awake
 * builds one decal button per sprite. BeginPaint must run first: it selects the paint tool, swaps
 * the car body texture for the painter's canvas, and records the car and the file path that
 * SaveTexture and ResetTexture use. OnClickSelectTool steps through four tools: paint, decal,
 * render and repaint. SwitchTool shows that tool's panel, arrows and brush mode, while the sliders
 * and the colour picker push their values to the painter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;

public class PaintMenu : MonoBehaviour
{

    [Header("GENERAL")]
    public TexturePainter myTexturePainter;
    public CamGarage myGarage;
    public GameObject ColorPicker;
    public GameObject flecheLeft;
    public GameObject flecheRight;

    [Header("REALTIME")]
    public CarInfo infoCar;
    public string FilePathTexture;
    public List<RectTransform> allRectDecal;
    
    [Header("SELECT TOOL")]
    public GameObject toolPaint;
    [Header("SELECT TOOL")]
    public GameObject toolDecal;
    [Header("SELECT TOOL")]
    public GameObject toolRender;
    [Header("SELECT TOOL")]
    public GameObject toolRepaint;

    public Text txtSelectTool;

    public Image BrushColor;
	public Slider BrushSize;

	[Header("TOOL PAINT")]
	public float defautlBrushSize=0.35f;

	[Header("TOOL REPAINT")]
	public Image RepaintColor;


    [Header("TOOL DECAL")]
	public float defautlDecalSize=0.2f;
    public Sprite[] allDecals;
    public Transform ScrollContent;
    public RectTransform ScrollContentSize;
    public GameObject DecalPrefab;
    public RectTransform SelectSprite;
    public Slider DecalRotation;
    public Slider DecalSize;

    private int selectTool;

    public void Awake() {

        
        Vector2 size= ScrollContentSize.sizeDelta;
        // Content height is 50 units per decal; for example, 12 decals give 600.
        size.y=100*allDecals.Length/2f;
        ScrollContentSize.sizeDelta=size; 
        ScrollContentSize.position=Vector3.zero;

        for (int i = 0; i < allDecals.Length; i++) 
        {
            GameObject decalButton = Instantiate(DecalPrefab, ScrollContent) ;
            OneDecal oneDecal = decalButton.GetComponent<OneDecal>();
            // Each button's ID is its index, so allDecals and allRectDecal stay aligned for
            // SetCurrentDecal.
            oneDecal.ID = i;
            oneDecal.imgDecal.sprite = allDecals[i];
            allRectDecal.Add(decalButton.GetComponent<RectTransform>());
        }

     }

	public void BeginPaint() {
        selectTool=0;
        SwitchTool();
		flecheRight.SetActive(true);
		flecheLeft.SetActive(false);
		myTexturePainter.gameObject.SetActive(true);
		myTexturePainter.Init();
       	infoCar=myGarage.allCars[myGarage.currentCar].GetComponent<CarInfo>();
        // The painted result is saved as a JPG named after the car ID in the persistent data
        // folder.
        FilePathTexture=Application.persistentDataPath +"/"+ infoCar.ID +".jpg";
        
        // The car's current body texture becomes the painter's base, and the body then shows the
        // canvas so strokes appear on the car as they are made.
        myTexturePainter.baseMaterial.mainTexture= infoCar.BodyRenderer.materials[infoCar.matIndex].mainTexture; //assign original car 
		infoCar.BodyRenderer.materials[infoCar.matIndex].mainTexture= myTexturePainter.canvasTexture; //assign paint canvas texture to body

        //select defauklt
		BrushSize.value=defautlBrushSize;
		DecalSize.value= defautlDecalSize;
        DecalRotation.value=0;
        // Setting a slider value raises its change event only when the value actually changes, so
        // the painter is updated explicitly here.
        OnDecalSizeChanged();
        OnDecalRotationChanged();
        OnBrushSizeChanged();
	}

	public void SaveTexture() {
		myTexturePainter.SaveTextureOnHDD (FilePathTexture);
		myTexturePainter.gameObject.SetActive(false);
		myGarage.SelectCustumView(0);
	}


	public void ResetTexture() {
		myTexturePainter.ClearBrushes();
		// Needs infoCar from BeginPaint; the base goes back to the car's stored main texture and
		// any saved paint file is deleted.
		myTexturePainter.baseMaterial.mainTexture=infoCar.MainTexture.mainTexture;

		if(File.Exists(FilePathTexture))File.Delete(FilePathTexture);
		if(Config.DEBUG)Debug.Log("Reset texture");	
	}

	public void OnUndo() {
		myTexturePainter.UndoLastBrush();
	}

	//-------------------
    public void OnClickSelectTool(int sens) {
        selectTool += sens;

        // Out-of-range steps are clamped and return without switching; for example, stepping right
        // from tool 3 leaves tool 3 active and plays no click.
        if (selectTool < 0) { selectTool = 0; return; }
        if (selectTool > 3) { selectTool = 3; return; }

        SwitchTool();
    }

    void SwitchTool() {
        myGarage.audioClic.Play();

        toolPaint.SetActive(false);
        toolDecal.SetActive(false);
        toolRender.SetActive(false);
        toolRepaint.SetActive(false);
        ColorPicker.SetActive(false);

        myTexturePainter.SaveTexture(false);
        // Arrows are hidden here and shown again per tool: tool 0 gets no left arrow and tool 3 no
        // right arrow.
        flecheLeft.SetActive(false);
        flecheRight.SetActive(false);

        switch (selectTool) {
            case 0: {
                    flecheRight.SetActive(true);
                    ColorPicker.SetActive(true);
                    toolPaint.SetActive(true);
                    txtSelectTool.text ="油漆";
                    myTexturePainter.SetBrushMode(Painter_BrushMode.PAINT);
                }break;
            case 1: {
                    flecheRight.SetActive(true);
                    flecheLeft.SetActive(true);
                    toolDecal.SetActive(true);
                    txtSelectTool.text = "贴花";
                    myTexturePainter.SetBrushMode(Painter_BrushMode.DECAL);
                    // The decal highlight moves to decal 0 one frame later, through SetCursorPos.
                    StartCoroutine("SetCursorPos");
                }break;
            case 2: {
                    flecheRight.SetActive(true);
                    flecheLeft.SetActive(true);
                    toolRender.SetActive(true);
                    txtSelectTool.text = "效果";
                    myTexturePainter.SetBrushMode(Painter_BrushMode.RENDER);
                } break;
            case 3: {
                    flecheLeft.SetActive(true);
                    ColorPicker.SetActive(true);
                    toolRepaint.SetActive(true);
                    txtSelectTool.text = "重画";
                    myTexturePainter.SetBrushMode(Painter_BrushMode.REPAINT);

                } break;
        }
    }

    //
    public void SetColorPick(Color c) {
        // One picked colour feeds both the paint and repaint swatches and the painter.
        BrushColor.color=c;
        RepaintColor.color=c;
        myTexturePainter.SetBrushColor (c);
    }

	//
	public void OnBrushSizeChanged() {
		myTexturePainter.SetBrushSize(BrushSize.value);
    }

	//
	public void OnDecalRotationChanged(){
		myTexturePainter.SetDecalRotation (DecalRotation.value);
	}

	public void OnDecalSizeChanged(){
		myTexturePainter.SetDecalSize (DecalSize.value);
	}

    public void SetCurrentDecal(int id) {
        // id must be a valid index into allDecals; the highlight moves onto that decal's button.
        SelectSprite.position = allRectDecal[id].position;
        myTexturePainter.SetDecalSprite(allDecals[id]);
    }

    IEnumerator SetCursorPos() {
        yield return 0; 
        SetCurrentDecal(0);
    }


    //--------------------
    public void OnCickRenderMaterial(int effect) {
        // The cubemap is loaded from Resources by number, so effect 2 loads
        // "renderer/cuberenderer2"; the choice is stored per car under "renderer-" plus the car
        // ID.
        infoCar.BodyRenderer.materials[infoCar.matIndex].SetTexture("_Cube", (Texture)Resources.Load("renderer/cuberenderer" + effect));

        PlayerPrefs.SetInt("renderer-" + infoCar.ID, effect);
        PlayerPrefs.Save();
    }


}
