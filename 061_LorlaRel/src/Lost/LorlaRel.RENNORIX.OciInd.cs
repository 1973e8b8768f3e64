namespace LorlaRel.RENNORIX
{
  /// <summary>OCI null indicator values.</summary>
  internal enum OciInd
  {
    OCI_IND_NOTNULL = 0,
    OCI_IND_NULL = -1
  }
}
