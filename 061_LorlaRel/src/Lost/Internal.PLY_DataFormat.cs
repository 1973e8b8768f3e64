namespace Internal
{
  /// <summary>
  /// Storage format of a PLY file as its "format" header line names it (written from
  /// PLY_Internal): ascii, binary_little_endian, binary_big_endian, or unknown.
  /// </summary>
  internal enum PLY_DataFormat
  {
    plyUnknown,
    plyAscii,
    plyBinary,
    plyBinaryReversed
  }
}
