namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// One pending basemap image request of DRAROVEL_BasemapHelper: the bitmap size, its extent
  /// and the rotation it is drawn with.
  /// </summary>
  public class DRAROVEL_BasemapHelperRequest
  {
    /// <summary>Width of the image in pixels.</summary>
    public int Width ;

    /// <summary>Height of the image in pixels.</summary>
    public int Height ;

    /// <summary>Extent of the image in map coordinates.</summary>
    public DRAROVEL_Extent Extent ;

    /// <summary>Rotation point in map coordinates.</summary>
    public DRAROVEL_Point RotationPoint ;

    /// <summary>Rotation angle.</summary>
    public double RotationAngle ;

    /// <summary>True where the image is drawn unrotated and rotated on display.</summary>
    public bool RotationFast ;
  }
}
