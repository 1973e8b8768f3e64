namespace LorlaRel.RENNORIX
{
  /// <summary>Return codes of OCI calls.</summary>
  internal enum OciStatus
  {
    OCI_SUCCESS = 0,
    OCI_NEED_DATA = 99,
    OCI_NO_DATA = 100
  }
}
