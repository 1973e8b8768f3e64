namespace Internal
{
  /// <summary>
  /// State of the line-symbol definition parser LineSymbolParser (written from its use): plain
  /// text, a verb, a number, a coordinate, a comment, a return, the end, or an invalid input.
  /// </summary>
  internal enum LineSymbolParserState
  {
    _NORMAL,
    _VERB,
    _NUMBER,
    _COORD,
    _COMMENT,
    _RET,
    _END,
    _INVALID
  }
}
