// Stand-in for the Unity engine: Android Java bridges (print the call, do nothing), quality settings and terrains (heights and splat maps as data).
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		public void Call(string methodName, params object[] args)
		{
			Debug.Log("AndroidJavaObject.Call(" + className + "." + methodName + ")");
		}

		// A Java object field comes back as a new bridge object; any other field as its default.
		public FieldType GetStatic<FieldType>(string fieldName)
		{
			if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(FieldType)))
				return (FieldType)(object)new AndroidJavaObject(className + "." + fieldName);
			return default(FieldType);
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}

	public enum AnisotropicFiltering { Disable = 0, Enable = 1, ForceEnable = 2 }

	public static class QualitySettings
	{
		public static int pixelLightCount = 2;
		public static AnisotropicFiltering anisotropicFiltering = AnisotropicFiltering.Enable;

		// There is no renderer for the level to change.
		public static void SetQualityLevel(int index, bool applyExpensiveChanges)
		{
		}
	}

	public class TerrainData : Object
	{
		public Vector3 size = new Vector3(1000f, 600f, 1000f);
		// Heights 0..1 of size.y, [z, x] over the terrain's extent (null: flat at 0).
		float[,] heights;
		// Splat weights [z, x, layer]; one layer everywhere by default.
		float[,,] alphamaps = new float[16, 16, 1];

		public TerrainData()
		{
			for (int z = 0; z < 16; z++)
				for (int x = 0; x < 16; x++)
					alphamaps[z, x, 0] = 1f;
		}

		public int alphamapWidth { get { return alphamaps.GetLength(1); } }
		public int alphamapHeight { get { return alphamaps.GetLength(0); } }
		public int alphamapLayers { get { return alphamaps.GetLength(2); } }

		// Replaces the whole height map (Unity's xBase/yBase offset is 0 here).
		public void SetHeights(int xBase, int yBase, float[,] heights)
		{
			this.heights = (float[,])heights.Clone();
		}

		// Replaces the whole splat map.
		public void SetAlphamaps(int x, int y, float[,,] map)
		{
			alphamaps = (float[,,])map.Clone();
		}

		public float[,,] GetAlphamaps(int x, int y, int width, int height)
		{
			if (x < 0 || y < 0 || width < 0 || height < 0 || x + width > alphamapWidth || y + height > alphamapHeight)
				throw new ArgumentException("Trying to access out-of-bounds terrain alphamap information.");
			int layers = alphamapLayers;
			float[,,] r = new float[height, width, layers];
			for (int j = 0; j < height; j++)
				for (int i = 0; i < width; i++)
					for (int l = 0; l < layers; l++)
						r[j, i, l] = alphamaps[y + j, x + i, l];
			return r;
		}

		// Height above the terrain's base at local x, z (world units), bilinear between samples.
		internal float HeightAt(float x, float z)
		{
			if (heights == null)
				return 0f;
			int rz = heights.GetLength(0), rx = heights.GetLength(1);
			float fx = Mathf.Clamp01(x / size.x) * (rx - 1);
			float fz = Mathf.Clamp01(z / size.z) * (rz - 1);
			int x0 = Mathf.Min(Mathf.FloorToInt(fx), rx - 1), z0 = Mathf.Min(Mathf.FloorToInt(fz), rz - 1);
			int x1 = Mathf.Min(x0 + 1, rx - 1), z1 = Mathf.Min(z0 + 1, rz - 1);
			float tx = fx - x0, tz = fz - z0;
			float a = heights[z0, x0] + (heights[z0, x1] - heights[z0, x0]) * tx;
			float b = heights[z1, x0] + (heights[z1, x1] - heights[z1, x0]) * tx;
			return (a + (b - a) * tz) * size.y;
		}
	}

	public class Terrain : Behaviour
	{
		public TerrainData terrainData;
		public float heightmapPixelError = 5f;
		public float basemapDistance = 1000f;
		public float treeDistance = 5000f;
		public float treeBillboardDistance = 50f;
		public float treeCrossFadeLength = 5f;
		public float detailObjectDensity = 1f;
		public float detailObjectDistance = 80f;

		// The first enabled Terrain on an active object.
		public static Terrain activeTerrain {
			get {
				foreach (GameObject go in GameObject.allObjects) {
					if (!go.activeInHierarchy)
						continue;
					Terrain t = go.GetComponent<Terrain>();
					if (t != null && t.enabled)
						return t;
				}
				return null;
			}
		}

		// The ground height under a world position, relative to the terrain's own height.
		public float SampleHeight(Vector3 worldPosition)
		{
			if (terrainData == null)
				return 0f;
			Vector3 p = transform.position;
			return terrainData.HeightAt(worldPosition.x - p.x, worldPosition.z - p.z);
		}
	}
}
