using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Reference to a coordinate system by name and numeric code.
  /// </summary>
  internal struct CsReference
  {
    internal string Name;

    internal int Code;
  } // end of class CsReference
} // end of namespace Internal
