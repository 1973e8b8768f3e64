namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>OCI data type: null-terminated string.</summary>
    internal const int SQLT_STR = 5 ;
    /// <summary>OCI data type: CHARZ (ANSI fixed char, null-terminated).</summary>
    internal const int SQLT_AVC = 97 ;
    /// <summary>OCI data type: OCIString.</summary>
    internal const int SQLT_VST = 155 ;
    /// <summary>OCI data type: OCIDate.</summary>
    internal const int SQLT_ODT = 156 ;
  }
}
