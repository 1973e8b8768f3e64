namespace Internal
{
  /// <summary>
  ///   Node of a parsed SQL statement, written from its caller SqlValue (DRAROVEL_SqlQuery.cs),
  ///   which turns a node into its value with __Global.NodeToObject. The parser that builds the
  ///   nodes and their contents is lost.
  /// </summary>
  internal class SqlNode
  {
  }
}
