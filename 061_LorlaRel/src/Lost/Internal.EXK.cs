namespace Internal
{
  /// <summary>
  /// Token of the WKT tokenizer WktCsParser.NextToken, written from its use: its kind (piKM) and
  /// its value (HiKs), a string for keywords and quoted strings, a double for numbers.
  /// </summary>
  internal struct EXK
  {
    internal QX2 piKM ;
    internal object HiKs ;
  }
}
