namespace Internal
{
  /// <summary>
  ///   User's external SQL function (SqlExternalFunction in Euud_SQL.cs), written from its caller: it gets the
  ///   function arguments and the cursor and returns the function result.
  /// </summary>
  /// <param name="args">
  ///   function arguments
  /// </param>
  /// <param name="cursor">
  ///   cursor
  /// </param>
  internal delegate object SqlExternalFunctionHandler( object[] args, int cursor ) ;
}
