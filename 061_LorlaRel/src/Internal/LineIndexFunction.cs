using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Maps an offset and an index to a line number.
  /// </summary>
  internal delegate int LineIndexFunction(int _offset, int _index);
} // end of namespace Internal
