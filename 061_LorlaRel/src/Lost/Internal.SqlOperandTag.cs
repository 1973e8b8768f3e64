namespace Internal
{
  /// <summary>
  ///   Tag of an SQL operand or list entry (SqlOperand in Euud_SQL.cs), written from its callers: an
  ///   entry starts with tag 0, and an entry built from a parameter code gets tag 7. The names of
  ///   the tags are lost with the code that tested them.
  /// </summary>
  internal enum SqlOperandTag
  {
  }
}
