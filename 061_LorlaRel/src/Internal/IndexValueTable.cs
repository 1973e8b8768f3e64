using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Count gives how many Entries are in use.
  /// </summary>
  internal struct IndexValueTable
  {
    internal int Count;

    internal IndexValuePair[] Entries;
  } // end of class IndexValueTable
} // end of namespace Internal
