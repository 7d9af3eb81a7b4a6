/*
 * Serializable ad slot with a number, its adverts and a last id; null adverts become an empty
 * list, and the default slot is -1.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AdSlotData
{
	public int slotInt;
	public List<AdData> advert = new List<AdData>();
	public int lastSlotId;
	
	public AdSlotData( int newSlotInt = -1 , List<AdData> newAdvert = null)
	{
		slotInt = newSlotInt;
		advert = (newAdvert != null)?newAdvert:new List<AdData>();
	}
}
