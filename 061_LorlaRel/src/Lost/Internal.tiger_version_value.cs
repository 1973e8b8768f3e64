namespace Internal
{
  /// <summary>
  /// Release of the TIGER/Line record layout (written from TIL_Lexer_File_Record, which sets it
  /// from a record's version field and picks the field layout by it).
  /// </summary>
  internal enum tiger_version_value
  {
    tgv2000,
    tgv2001,
    tgv2002,
    tgv2003,
    tgv2003a,
    tgv2004
  }
}
