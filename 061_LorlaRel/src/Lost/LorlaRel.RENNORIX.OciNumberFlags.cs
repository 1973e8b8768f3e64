namespace LorlaRel.RENNORIX
{
  /// <summary>Sign flags for the OCINumber conversions.</summary>
  internal enum OciNumberFlags
  {
    OCI_NUMBER_UNSIGNED = 0,
    OCI_NUMBER_SIGNED = 2
  }
}
