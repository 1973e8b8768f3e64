namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// One pending request of the basemap helper (written from DRAROVEL_BasemapHelper, which fills
  /// it, and the basemap threads, which take it from the stack): the bitmap size, the extent to
  /// draw and the rotation to draw it with.
  /// </summary>
  public class DRAROVEL_BasemapHelperRequest
  {
    /// <summary>Width of the requested bitmap in pixels.</summary>
    public int Width ;
    /// <summary>Height of the requested bitmap in pixels.</summary>
    public int Height ;
    /// <summary>Extent to draw.</summary>
    public DRAROVEL_Extent Extent ;
    /// <summary>Rotation centre.</summary>
    public DRAROVEL_Point RotationPoint ;
    /// <summary>Rotation angle.</summary>
    public double RotationAngle ;
    /// <summary>True where the rotation is left to the viewer (drawn unrotated).</summary>
    public bool RotationFast ;
  }
}
