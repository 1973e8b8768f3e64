// Written from its caller: the licence check that DRAROVEL_3DFlyOver's constructor runs before it
// creates any state (Internal.TLicense.Verify). Its body is not in the tree; a lost licence check
// stays refusing, so it raises EGIS_Exception and no flyover can be created.
namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// Licence check of the 3D flyover. Plain stand-in: it always refuses.
  /// </summary>
  internal static class TLicense
  {
    /// <summary>
    /// Verifies the licence. Always raises EGIS_Exception.
    /// </summary>
    internal static void Verify()
    {
      throw new EGIS_Exception( "licence check TLicense.Verify is lost", "", 0 ) ;
    }
  }
}
