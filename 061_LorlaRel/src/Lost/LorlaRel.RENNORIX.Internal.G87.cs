// The kernel's second hidden string table, which is not in this repository.
//
// The pixel filters name their temporary layers by numbers read from this table (uBM). The
// table and its decoder are lost from the tree and are not rebuilt here: nothing in this file
// decodes anything or holds the plain text of a hidden string. Reading the table raises the
// kernel's own error (EGIS_Exception), as the routines of __Global.HiddenStrings.cs do.
namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// Hidden string table read through __Global.HVJ().
  /// </summary>
  internal class G87
  {
    /// <summary>
    /// Reads string number _id of the table. The table is not in the repository: always raises
    /// EGIS_Exception and never returns.
    /// </summary>
    /// <param name="_id">number of the string</param>
    internal string uBM( int _id )
    {
      throw new EGIS_Exception( __Global.HIDDEN_TABLE_MISSING, "", _id ) ;
    }
  }
}
