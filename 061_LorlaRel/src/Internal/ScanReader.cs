using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Reads a scan starting at _offset.
  /// </summary>
  internal delegate void ScanReader(int _offset);
} // end of namespace Internal
