namespace Internal
{
  using System;

  using LorlaRel.RENNORIX;

  /// <summary>
  /// A point of ShapePointListStub, written from the list's own uses: position, value and uid of
  /// the shape it came from, and its distance while the list is sorted. A reference type, as the
  /// list writes the distance through its indexer.
  /// </summary>
  internal class ShapeListPoint
  {
    /// <summary>Position, in the pixel layer's coordinates.</summary>
    internal DRAROVEL_Point M1o ;
    /// <summary>Value of the point.</summary>
    internal double v1B ;
    /// <summary>Uid of the shape the point came from.</summary>
    internal Int64 Y1I ;
    /// <summary>Distance used by Sort.</summary>
    internal double b1C ;
  }
}
