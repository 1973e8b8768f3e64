using System;
using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Index and value pair.
  /// </summary>
  internal struct IndexValuePair
  {
    internal int Index;

    internal int Value;
  } // end of class IndexValuePair
} // end of namespace Internal
