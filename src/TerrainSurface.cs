using UnityEngine;

public class TerrainSurface : MonoBehaviour {
	
	/// <summary>
	/// Returns one weight per terrain texture for the splat cell under worldPos, ignoring height.
	/// Returns null when there is no active terrain or it has no terrain data.
	/// </summary>
	public static float[] GetTextureMix (Vector3 worldPos)
	{
			
			Terrain t = Terrain.activeTerrain;
			if( t == null ) return null; // Get ref to terrain
 			
 			TerrainData tData = t.terrainData;
			Vector3 tPos = t.transform.position;
 			
			if( tData == null ) return null; // Get ref to terrain data
 			
 			// calculate which splat map cell the worldPos falls within (ignoring y)
 			int mapX = (int)(((worldPos.x - tPos.x) / tData.size.x) * tData.alphamapWidth); 
 			int mapZ = (int)(((worldPos.z - tPos.z) / tData.size.z) * tData.alphamapHeight);
 			
 			// get the splat data for this cell as a 1x1xN 3d array (where N = number of textures)
 			float[, ,] splatmapData = tData.GetAlphamaps( mapX, mapZ, 1, 1 );
 			 
 			// The upper bound of dimension 2 plus one is the texture count. For example, four
 			// textures give bounds 0..3 and a four-element mix.
 			float[] cellMix = new float[splatmapData.GetUpperBound(2) + 1];
 
 			for(int n = 0; n < cellMix.Length; ++n)
 				cellMix[n] = splatmapData[0,0,n];
   			return cellMix;
	}
	
	public static int GetMainTexture (Vector3 worldPos)
	{
		// returns the zero-based index of the most dominant texture

		// on the main terrain at this world position.

		 

		float[] mix = GetTextureMix (worldPos);
			if( mix == null ) return 0;
			
			// Starting from zero, an all-zero mix returns index 0, the same as having no terrain.
			// On a tie the lower index wins.
			float maxMix = 0;
			int maxIndex = 0;
 
 			for(int n = 0;  n < mix.Length; ++n)
			{
				if(mix[n] > maxMix)
				{
 					maxIndex = n;
 					maxMix = mix[n];
 				}
 			}
 			return maxIndex;
	}
	
}
