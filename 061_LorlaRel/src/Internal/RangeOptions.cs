using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Each limit applies only when its Has flag is set; an unset flag leaves its value meaningless.
  /// </summary>
  internal struct RangeOptions
  {
    internal int Minimum;

    internal bool HasMinimum;

    internal int Maximum;

    internal bool HasMaximum;

    internal int Step;

    internal bool HasStep;

    internal int Count;

    internal double Factor;
  } // end of class RangeOptions
} // end of namespace Internal
