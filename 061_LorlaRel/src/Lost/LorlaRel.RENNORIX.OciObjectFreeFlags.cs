namespace LorlaRel.RENNORIX
{
  /// <summary>Flags of OCIObjectFree.</summary>
  internal enum OciObjectFreeFlags
  {
    OCI_OBJECTFREE_NONULL = 2
  }
}
