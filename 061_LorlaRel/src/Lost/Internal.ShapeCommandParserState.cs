namespace Internal
{
  /// <summary>
  /// State of the record scanner ShapeCommandParser, written from its caller: before a record,
  /// in its name, in a parameter name, after a parameter separator, at the end of a record or of
  /// a line, inside a comment, or failed.
  /// </summary>
  internal enum ShapeCommandParserState
  {
    N_INITIAL,
    N_RECORD_NAME,
    N_NAME,
    N_PARAM_SEP,
    N_RECORD_END,
    N_EOL,
    N_COMMENT,
    N_ERROR
  }
}
