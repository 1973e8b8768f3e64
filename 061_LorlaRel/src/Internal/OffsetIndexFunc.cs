/*
 * Delegate that takes an offset and an index and returns an integer.
 */
#pragma warning disable 1591

namespace Internal
{
  internal delegate int OffsetIndexFunc(
    int    _offset,
    int    _index
  );
}
