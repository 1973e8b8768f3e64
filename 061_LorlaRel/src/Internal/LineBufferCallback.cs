/*
 * Delegate handed a float buffer, an offset, a line number and a caller-supplied object.
 */
#pragma warning disable 1591

namespace Internal
{
  internal delegate void LineBufferCallback(
    float[]     _buffer,
    int         _offset,
    int         _linenr,
    object      _obj
  );
}
