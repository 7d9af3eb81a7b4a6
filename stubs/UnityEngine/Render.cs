// Stand-in for the Unity engine: cameras (real projection math), renderers, materials, shaders, meshes and gizmos (nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RenderingPath { UsePlayerSettings = -1, VertexLit = 0, Forward = 1, DeferredLighting = 2, DeferredShading = 3 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float depth;
		public int cullingMask = -1;
		public float[] layerCullDistances = new float[32];
		public bool layerCullSpherical;
		public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;
		public RenderTexture targetTexture;

		// The enabled Camera on an active object tagged "MainCamera".
		public static Camera main {
			get {
				foreach (GameObject go in GameObject.allObjects) {
					if (!go.activeInHierarchy || !go.CompareTag("MainCamera"))
						continue;
					Camera cam = go.GetComponent<Camera>();
					if (cam != null && cam.enabled)
						return cam;
				}
				return null;
			}
		}

		public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
		public Rect pixelRect { get { return new Rect(0f, 0f, pixelWidth, pixelHeight); } }
		public float aspect { get { return pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f; } }

		// Half-extents of the view at distance 1 (perspective) or of the view box (orthographic).
		void HalfSize(out float hw, out float hh)
		{
			hh = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			hw = hh * aspect;
		}

		// Pixels from the bottom-left corner; z is the distance in front of the camera, in world units.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = transform.InverseTransformDirection(position - transform.position);
			float hw, hh;
			HalfSize(out hw, out hh);
			float nx, ny;
			if (orthographic) {
				nx = local.x / hw;
				ny = local.y / hh;
			} else {
				nx = local.x / (local.z * hw);
				ny = local.y / (local.z * hh);
			}
			return new Vector3((nx + 1f) * 0.5f * pixelWidth, (ny + 1f) * 0.5f * pixelHeight, local.z);
		}

		// A ray from the near plane through the screen point (pixels, y up from the bottom).
		public Ray ScreenPointToRay(Vector3 pos)
		{
			float hw, hh;
			HalfSize(out hw, out hh);
			float nx = pos.x / pixelWidth * 2f - 1f;
			float ny = pos.y / pixelHeight * 2f - 1f;
			if (orthographic) {
				Vector3 origin = transform.position + transform.TransformDirection(new Vector3(nx * hw, ny * hh, nearClipPlane));
				return new Ray(origin, transform.forward);
			}
			Vector3 dir = transform.TransformDirection(new Vector3(nx * hw, ny * hh, 1f));
			return new Ray(transform.position + dir * nearClipPlane, dir.normalized);
		}

		/// <summary>
		/// Draws nothing in this stub, unlike Unity, where this renders the camera's view at once.
		/// </summary>
		public void Render()
		{
		}
	}

	public class Shader : Object
	{
		/// <summary>
		/// Returns a new Shader for any name, even one no shader has, unlike Unity, which gives
		/// null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name)
		{
			Shader s = new Shader();
			s.name = name;
			return s;
		}
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

		public Material(Shader shader)
		{
			this.shader = shader;
			name = shader != null ? shader.name : "Material";
		}

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			color = source.color;
			textures = new Dictionary<string, Texture>(source.textures);
			offsets = new Dictionary<string, Vector2>(source.offsets);
			scales = new Dictionary<string, Vector2>(source.scales);
		}

		public Texture mainTexture {
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public Vector2 mainTextureOffset {
			get { return GetTextureOffset("_MainTex"); }
			set { SetTextureOffset("_MainTex", value); }
		}

		public Vector2 mainTextureScale {
			get { Vector2 v; return scales.TryGetValue("_MainTex", out v) ? v : Vector2.one; }
			set { scales["_MainTex"] = value; }
		}

		public void SetTexture(string name, Texture value)
		{
			textures[name] = value;
		}

		public Texture GetTexture(string name)
		{
			Texture t;
			return textures.TryGetValue(name, out t) ? t : null;
		}

		public void SetTextureOffset(string name, Vector2 value)
		{
			offsets[name] = value;
		}

		public Vector2 GetTextureOffset(string name)
		{
			Vector2 v;
			return offsets.TryGetValue(name, out v) ? v : Vector2.zero;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		[SerializeField] Material[] m_Materials = new Material[0];
		// Materials this renderer made for itself (the `material`/`materials` getters); not copied by Instantiate.
		[NonSerialized] HashSet<Material> ownInstances;

		public Material sharedMaterial {
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set {
				if (m_Materials.Length == 0)
					m_Materials = new Material[1];
				else
					m_Materials = (Material[])m_Materials.Clone();
				m_Materials[0] = value;
			}
		}

		public Material[] sharedMaterials {
			get { return (Material[])m_Materials.Clone(); }
			set { m_Materials = value != null ? (Material[])value.Clone() : new Material[0]; }
		}

		// Unity gives each renderer its own copy of a material on first access.
		Material Instance(int i)
		{
			Material m = m_Materials[i];
			if (m == null)
				return null;
			if (ownInstances == null)
				ownInstances = new HashSet<Material>();
			if (ownInstances.Contains(m))
				return m;
			Material inst = new Material(m);
			inst.name = m.name + " (Instance)";
			ownInstances.Add(inst);
			m_Materials = (Material[])m_Materials.Clone();
			m_Materials[i] = inst;
			return inst;
		}

		public Material material {
			get { return m_Materials.Length > 0 ? Instance(0) : null; }
			set { sharedMaterial = value; }
		}

		public Material[] materials {
			get {
				for (int i = 0; i < m_Materials.Length; i++)
					Instance(i);
				return (Material[])m_Materials.Clone();
			}
			set { sharedMaterials = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Mesh : Object
	{
		public Mesh()
		{
		}

		public Mesh(Mesh source)
		{
			name = source.name;
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		[NonSerialized] bool ownMesh;

		// Like Unity, the first read gives this filter its own copy of the shared mesh.
		public Mesh mesh {
			get {
				if (sharedMesh != null && !ownMesh) {
					sharedMesh = new Mesh(sharedMesh);
					ownMesh = true;
				}
				return sharedMesh;
			}
			set {
				sharedMesh = value;
				ownMesh = false;
			}
		}
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
