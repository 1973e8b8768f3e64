using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Byte table tagged with an Id.
  /// </summary>
  internal struct ByteTable
  {
    internal byte Id;

    internal byte[] Values;
  } // end of class ByteTable
} // end of namespace Internal
