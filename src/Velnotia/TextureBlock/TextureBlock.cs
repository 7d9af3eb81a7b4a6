using UnityEngine;

namespace Velnotia.TextureBlock {
    /// <summary>
    /// Unity adds these components when this one is added and blocks removing them while it is
    /// present.
    /// </summary>
    [RequireComponent(typeof(BezierCurve), typeof(MeshFilter), typeof(MeshRenderer))]
    public class TextureBlock : MonoBehaviour {
        /// <summary>
        /// Height of the spline prop
        /// </summary>
        public float height = 2.0f;

        /// <summary>
        /// Width segments of the mesh
        /// </summary>
        public int widthSegments = 15;

        /// <summary>
        /// Height segments of the mesh
        /// </summary>
        public int heightSegments = 1;

        /// <summary>
        /// The material that will be used when the mesh is drawn
        /// </summary>
        public Material blockMaterial;

        /// <summary>
        /// If true the texture will be flipped horizontaly
        /// </summary>
        public bool flipImageX = false;

        /// <summary>
        /// if true the back of the spline prop will be drawn
        /// </summary>
        public bool twoSided = false;

        /// <summary>
        /// A quad is drawn as 2 triangles of 3 vertices. A grid of 15 by 1 segments therefore takes
        /// 15 * 2 * 3 = 90 triangle indices.
        /// </summary>
        public const int VERTS_IN_TRIANGLE = 3;
        public const int TRIS_PER_QUAD = 2;
    }

}
