namespace Internal
{
  /// <summary>
  ///   Kind of an SQL value (SqlValue in DRAROVEL_SqlQuery.cs), written from its callers: a value
  ///   starts with no kind, and a value made from a parsed node holds an object.
  /// </summary>
  internal enum SqlValueKind
  {
    /// <summary>
    ///   No value given yet.
    /// </summary>
    None,

    /// <summary>
    ///   The value is an object (made from a parsed node).
    /// </summary>
    Object
  }
}
