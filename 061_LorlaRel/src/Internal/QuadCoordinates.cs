using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Four corner points, each X paired with the Y of the same number.
  /// </summary>
  internal struct QuadCoordinates
  {
    public double X1;

    public double Y1;

    public double X2;

    public double Y2;

    public double X3;

    public double Y3;

    public double X4;

    public double Y4;
  } // end of class QuadCoordinates
} // end of namespace Internal
