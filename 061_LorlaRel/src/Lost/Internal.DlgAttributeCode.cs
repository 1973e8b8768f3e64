namespace Internal
{
  /// <summary>
  /// One entry of the line-map attribute code tables (DlgAttributeCodes), written from its
  /// callers: a Major and a Minor code (Minor -1 for a single-value code matched on Major alone)
  /// with the code's readable Description.
  /// </summary>
  internal class DlgAttributeCode
  {
    /// <summary>Major code: the feature group (50 hydrography, 170 roads, ...).</summary>
    public int Major ;

    /// <summary>Minor code within the group; -1 for a single-value code.</summary>
    public int Minor ;

    /// <summary>Readable description of the code.</summary>
    public string Description ;
  }
}
