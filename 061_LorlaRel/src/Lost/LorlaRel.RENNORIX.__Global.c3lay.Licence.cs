// The two steps of the licence string conversion yV6 (Rpe, then EpB) are lost. A lost licence
// routine stays refusing: both raise EGIS_Exception, so no licence string is converted.
namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>
    ///   First step of the licence string conversion yV6. Lost; always raises EGIS_Exception.
    /// </summary>
    internal static string Rpe( string _lic )
    {
      throw new EGIS_Exception( "licence routine Rpe is lost", "", 0 ) ;
    }

    /// <summary>
    ///   Second step of the licence string conversion yV6. Lost; always raises EGIS_Exception.
    /// </summary>
    internal static string EpB( string _lic )
    {
      throw new EGIS_Exception( "licence routine EpB is lost", "", 0 ) ;
    }
  }
}
