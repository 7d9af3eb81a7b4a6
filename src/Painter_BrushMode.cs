using UnityEngine;



/// <summary>
/// enumarator that provide roght mode for operating brush and how mesh modification will work.
/// </summary>
public enum Painter_BrushMode{
    /// <summary> Use painter as layer painting, to paint with transparency.</summary>
    PAINT,
    /// <summary> Decals will be projected in mesh space and mesh will be extended by decal mesh.</summary>
    DECAL,
    /// <summary> Generally used in cross layer drawings and will set alpha to 100% after drawing.</summary>
    REPAINT,
    /// <summary> Will render brush in decal mode to RaintTexture, will work with AutoDecalizer generating decals.</summary>
    RENDER
}
