namespace LorlaRel.RENNORIX
{
  /// <summary>OCI attribute codes (OCI_ATTR_*) read from statement and parameter handles.</summary>
  internal enum OciAttribute
  {
    ATTR_NAME = 4,
    ATTR_STMT_TYPE = 24,
    ATTR_ROWS_FETCHED = 197
  }
}
