namespace LorlaRel.RENNORIX
{
  /// <summary>OCI handle (OCI_HTYPE_*) and descriptor (OCI_DTYPE_*) types.</summary>
  internal enum OciHandleType
  {
    OCI_HTYPE_STMT = 4,
    OCI_DTYPE_LOB = 50,
    OCI_DTYPE_FILE = 56,
    OCI_DTYPE_TIMESTAMP = 68
  }
}
