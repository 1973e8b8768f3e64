namespace LorlaRel.RENNORIX
{
  /// <summary>Statement prepare syntax and statement modes.</summary>
  internal enum OciParseMode
  {
    OCI_NTV_SYNTAX = 1,
    OCI_STMT_SCROLLABLE_READONLY = 0x08
  }
}
