using UnityEngine;
using UnityEngine.UI;

public class GUIManager : MonoBehaviour 
{
	public Text guiTextMode;                    // reference to the Mode Text UI text which informs the user what brush mode they are using
	public Slider sizeSlider;                   // reference to the size slider that can be used to adjust the brush size
	public TexturePainter painter;              // reference to the painter script, this is what will actually be doing the painting
		
	public void SetBrushMode(int newMode)             // called by the dropdown to set the brushmode
	{ 
		// Dropdown index 0 selects DECAL, and any other index selects PAINT.
		Painter_BrushMode currentMode = ( newMode == 0 ? Painter_BrushMode.DECAL : Painter_BrushMode.PAINT );
		string modeColor = ( currentMode == Painter_BrushMode.PAINT ? "orange" : "purple" );

		// Rich-text label, for example "<b>Mode:</b><color=orange>PAINT</color>" in paint mode.
		guiTextMode.text = "<b>Mode:</b><color=" + modeColor + ">" + currentMode.ToString() + "</color>";

		painter.SetBrushMode(currentMode);
	}

	public void UpdateSizeSlider()
	{
		// Reads the slider's current value each time this is called.
		painter.SetBrushSize(sizeSlider.value);
	}
}
