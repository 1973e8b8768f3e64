using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Unit: a name, a numeric code, and a Factor to convert the unit.
  /// </summary>
  internal struct UnitInfo
  {
    internal string Name;

    internal int Code;

    internal double Factor;
  } // end of class UnitInfo
} // end of namespace Internal
