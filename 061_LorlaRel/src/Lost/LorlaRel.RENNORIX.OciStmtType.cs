namespace LorlaRel.RENNORIX
{
  /// <summary>Statement types reported by the OCI_ATTR_STMT_TYPE attribute.</summary>
  internal enum OciStmtType
  {
    OCI_STMT_SELECT = 1
  }
}
