using UnityEngine;

namespace Velnotia.TextureBlock {

    public class TextureScroller : MonoBehaviour {
        /// <summary>
        /// Speed offset of the target texture
        /// </summary>
        public float offsetSpeed = 0.5f;

        /// <summary>
        /// If true, this script will leave to modify the texture offset
        /// </summary>
        public bool stopped = false;
        public bool reverse = false;

        Mesh mesh;

        private void Awake() {
            // MeshFilter.mesh hands back a per-object instance, so changes to it do not affect
            // other objects sharing the asset.
            mesh = GetComponent<MeshFilter>().mesh;

            if (mesh == null) {
                Debug.LogError("TextureScroller: Mesh is null");
            }
        }

        private void Update() {
            // A missing mesh disables scrolling for good, because it is only looked up in Awake.
            if (stopped || mesh == null) {
                return;
            }

            // The modulo keeps the offset within one tile and avoids large float offsets. With a
            // speed of 0.5 at 3.2 s it gives 0.6.
            float offset = (Time.time * offsetSpeed) % 1.0f;

            if (reverse) {
                offset = -offset;
            }

            // The negated offset means the default direction scrolls toward negative u.
            // Renderer.material gives this renderer its own material copy.
            GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(-offset, 0));
        }
    }

}
