using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Parallel byte arrays, where Keys[i] pairs with Values[i].
  /// </summary>
  internal struct ByteArrayPair
  {
    internal byte[] Keys;

    internal byte[] Values;
  } // end of class ByteArrayPair
} // end of namespace Internal
