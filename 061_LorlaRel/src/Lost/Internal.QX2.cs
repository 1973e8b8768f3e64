namespace Internal
{
  /// <summary>
  /// Kind of a token of the WKT tokenizer WktCsParser.NextToken, written from its use: end of
  /// text, a malformed number, a keyword opening a node, the bracket closing a node, a quoted
  /// string and a number.
  /// </summary>
  internal enum QX2
  {
    Eof,
    Error,
    Node,
    NodeEnd,
    Text,
    Number
  }
}
