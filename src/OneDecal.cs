/*
 * Button for one decal; a click passes its ID, which PaintMenu sets, to SetCurrentDecal.
 */
using UnityEngine;
using UnityEngine.UI;

public class OneDecal : MonoBehaviour
{
	public int ID;
	public Image imgDecal;

	public void OnClickDecal () {
		//active dans paintmenu ID
		GameObject.Find("PAINT").GetComponent<PaintMenu>().SetCurrentDecal(ID);
	}
}
