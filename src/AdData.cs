/*
 * Serializable record for one advert, holding its slot character, texture and file state, install
 * and download flags, update timestamps, and image, target and package strings.
 */
using UnityEngine;

[System.Serializable]
public class AdData
{
	public char slotChar;									// < -- unique
	public int adTextureId = -1;
	public string fileName;
	
	
	public bool isTextureFileCached;
	public bool isTextureReady;
	public bool isInstalled;
	
	public bool isSelf;
	public bool isActive;
	public bool isDownloading;
	public long lastUpdated;
	public long newUpdateTime;
	public string imgUrl;
	public string adUrl;
	public string packageName;
	
	public AdData (char inSlotChar = (char) 0 )
	{
		slotChar = inSlotChar;
	}


}
