using BranoMex.Elements.System;
using LorlaRel.RTL;
namespace Internal
{
  /// <summary>
  /// Shared list reference, null until assigned.
  /// </summary>
  internal static class ListExHolder
  {
    public static LorlaRel.RTL.TListEx Value;
  } // end of class ListExHolder
} // end of namespace Internal
