// Stands in for the lost assembly licence check AssemblyLicense._LicenseVtable2.
//
// The pipeline filters Convolution, Midpoint, Minimum, Range and SobelMagnitude call it from their
// static constructors before anything else. Its body is not in the tree; a lost licence check
// stays refusing, so it raises EGIS_Exception and those filters can't be used.
namespace LorlaRel.RENNORIX
{
  using System;

  /// <summary>
  /// Assembly licence check. Plain stand-in: it always refuses.
  /// </summary>
  internal static class AssemblyLicense
  {
    /// <summary>
    /// Licence check of the filters. Always raises EGIS_Exception.
    /// </summary>
    internal static void _LicenseVtable2()
    {
      throw new EGIS_Exception( "licence check AssemblyLicense._LicenseVtable2 is lost", "", 0 ) ;
    }
  }
}
