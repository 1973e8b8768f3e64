namespace Internal
{
  /// <summary>
  /// Value type of a PLY property (written from PLY_Internal, which maps the header's type names
  /// to it); ctype_unsupported also marks the length type of a property that is not a list.
  /// </summary>
  internal enum PLY_Type
  {
    ctype_char,
    ctype_uchar,
    ctype_short,
    ctype_ushort,
    ctype_int,
    ctype_uint,
    ctype_float,
    ctype_double,
    ctype_unsupported
  }
}
