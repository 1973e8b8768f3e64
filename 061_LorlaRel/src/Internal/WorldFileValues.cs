#pragma warning disable 1591
namespace Internal
{

  /// <summary>
  ///    Worldfile values.
  /// </summary>
  internal struct WorldFileValues
  {
    /// <summary>
    ///   Column count.
    /// </summary>
    internal int Columns;
    /// <summary>
    ///   Row count;
    /// </summary>
    internal int Rows;

    /// <summary>
    ///   Translation x.
    /// </summary>
    internal double TranslationX;
    /// <summary>
    ///   Translation y.
    /// </summary>
    internal double TranslationY;

    /// <summary>
    ///   Scale x.
    /// </summary>
    internal double ScaleX;
    /// <summary>
    ///   Scale y.
    /// </summary>
    internal double ScaleY;

    /// <summary>
    ///   Rotation x.
    /// </summary>
    internal double RotationX;
    /// <summary>
    ///   Rotation y.
    /// </summary>
    internal double RotationY;
  }
}
