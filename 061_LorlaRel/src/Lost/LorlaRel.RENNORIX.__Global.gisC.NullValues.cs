// The table of texts that the VPF and data readers take as a null value (a text field equal, by
// CompareText, to one of its first three entries is read as null). The table is lost from the
// tree and is not rebuilt here: reading it raises the kernel's own error, so those readers refuse
// a text field instead of guessing which texts mean null.
namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>
    /// Message of the error raised where the null-value texts would be read.
    /// </summary>
    internal const string NULL_VALUES_MISSING =
      "The table of null-value texts is not available in this build" ;

    /// <summary>
    /// Texts read as a null value; lost, raises.
    /// </summary>
    public static string[] STRING_NULL_VALUES
    {
      get
      {
        throw new EGIS_Exception( NULL_VALUES_MISSING, "", 0 ) ;
      }
    }
  }
}
