using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Bounding box; XMin is expected to be no greater than XMax.
  /// </summary>
  internal struct ExtentRecord
  {
    internal double XMin;

    internal double YMin;

    internal double XMax;

    internal double YMax;
  } // end of class ExtentRecord
} // end of namespace Internal
