// The check that the print event arguments run when they are created (CreationCheck) is lost and
// can't be verified: like the kernel's other lost checks it refuses, raising the kernel's own error.
namespace LorlaRel.RENNORIX.Internal
{
  internal static class LorlaRel_RENNORIX_Consts
  {
    /// <summary>
    /// Check run by the print event arguments on creation; lost.
    /// </summary>
    internal static void CreationCheck()
    {
      throw new LorlaRel.RENNORIX.EGIS_Exception( "CreationCheck is lost from this build", "LorlaRel_RENNORIX_Consts", 0 ) ;
    }
  }
}
