namespace LorlaRel.RENNORIX
{
  /// <summary>OCI execution modes.</summary>
  internal enum OciModes
  {
    OCI_DEFAULT = 0,
    OCI_COMMIT_ON_SUCCESS = 0x20
  }
}
