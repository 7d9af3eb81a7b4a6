/*
 * Serializable root holding the list of ad slots; a null argument yields an empty list rather than
 * null.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AdJsonFileData
{
	public List<AdSlotData> slotInts = new List<AdSlotData>();
	
	// ctor
	public AdJsonFileData( List<AdSlotData> newSlotIntsData = null )
	{
		slotInts = (newSlotIntsData != null)?newSlotIntsData:new List<AdSlotData>();
	}
}
