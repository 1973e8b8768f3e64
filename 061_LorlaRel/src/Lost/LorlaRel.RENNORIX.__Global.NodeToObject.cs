namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>
    ///   Value of a parsed SQL node, written from its caller SqlValue (DRAROVEL_SqlQuery.cs). The
    ///   SQL parser and its nodes are lost, so the value can't be told: this raises.
    /// </summary>
    /// <param name="_node">
    ///   parsed node
    /// </param>
    /// <returns>
    ///   value of the node
    /// </returns>
    internal static object NodeToObject(
      global::Internal.SqlNode _node
    )
    {
      throw new EGIS_Exception( "__Global.NodeToObject is lost: the SQL parser is not in this build", "", 0 ) ;
    }
  }
}
