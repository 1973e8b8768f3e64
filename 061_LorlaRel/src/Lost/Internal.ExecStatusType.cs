namespace Internal
{
  /// <summary>
  /// State of a libpq result (PQresultStatus), with the values of the libpq API; only the states
  /// that its callers test are named.
  /// </summary>
  internal enum ExecStatusType
  {
    PGRES_EMPTY_QUERY = 0,
    PGRES_COMMAND_OK = 1,
    PGRES_TUPLES_OK = 2
  }
}
