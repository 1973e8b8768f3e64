using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Count gives how many Entries are in use, which may be fewer than the array length.
  /// </summary>
  internal struct CodeTable
  {
    internal int Count;

    internal uBY[] Entries;
  } // end of class CodeTable
} // end of namespace Internal
