namespace Internal
{
  /// <summary>
  /// The fill steps of the legacy projection list Ghy, which Ghy.InitProjections calls in turn
  /// with one context (ProjectionFillContext). Each step added its share of the named projections with their
  /// parameters (Add with SetParameters); that table is not in the tree, so each step raises
  /// EGIS_Exception naming itself.
  /// </summary>
  internal partial class Ghy
  {
    /// <summary>Fill step 1 of 12 of InitProjections; its table is lost.</summary>
    internal static void qpZq( ref ProjectionFillContext _context )
    {
      throw new LorlaRel.RENNORIX.EGIS_Exception( "lost routine Ghy.qpZq (its projection table is not in the tree)", "", 0 ) ;
    }

    /// <summary>Fill step 2 of 12 of InitProjections; its table is lost.</summary>
    internal static void MpZN( ref ProjectionFillContext _context )
    {
      throw new LorlaRel.RENNORIX.EGIS_Exception( "lost routine Ghy.MpZN (its projection table is not in the tree)", "", 0 ) ;
    }

    /// <summary>Fill step 3 of 12 of InitProjections; its table is lost.</summary>
    internal static void fpZT( ref ProjectionFillContext _context )
    {
      throw new LorlaRel.RENNORIX.EGIS_Exception( "lost routine Ghy.fpZT (its projection table is not in the tree)", "", 0 ) ;
    }

    /// <summary>Fill step 4 of 12 of InitProjections; its table is lost.</summary>
    internal static void ipZc( ref ProjectionFillContext _context )
    {
      throw new LorlaRel.RENNORIX.EGIS_Exception( "lost routine Ghy.ipZc (its projection table is not in the tree)", "", 0 ) ;
    }

    /// <summary>Fill step 5 of 12 of InitProjections; its table is lost.</summary>
    internal static void kpZ1( ref ProjectionFillContext _context )
    {
      throw new LorlaRel.RENNORIX.EGIS_Exception( "lost routine Ghy.kpZ1 (its projection table is not in the tree)", "", 0 ) ;
    }

    /// <summary>Fill step 6 of 12 of InitProjections; its table is lost.</summary>
    internal static void ApZS( ref ProjectionFillContext _context )
    {
      throw new LorlaRel.RENNORIX.EGIS_Exception( "lost routine Ghy.ApZS (its projection table is not in the tree)", "", 0 ) ;
    }

    /// <summary>Fill step 7 of 12 of InitProjections; its table is lost.</summary>
    internal static void opZO( ref ProjectionFillContext _context )
    {
      throw new LorlaRel.RENNORIX.EGIS_Exception( "lost routine Ghy.opZO (its projection table is not in the tree)", "", 0 ) ;
    }

    /// <summary>Fill step 8 of 12 of InitProjections; its table is lost.</summary>
    internal static void PpZX( ref ProjectionFillContext _context )
    {
      throw new LorlaRel.RENNORIX.EGIS_Exception( "lost routine Ghy.PpZX (its projection table is not in the tree)", "", 0 ) ;
    }

    /// <summary>Fill step 9 of 12 of InitProjections; its table is lost.</summary>
    internal static void OpZR( ref ProjectionFillContext _context )
    {
      throw new LorlaRel.RENNORIX.EGIS_Exception( "lost routine Ghy.OpZR (its projection table is not in the tree)", "", 0 ) ;
    }

    /// <summary>Fill step 10 of 12 of InitProjections; its table is lost.</summary>
    internal static void CpZP( ref ProjectionFillContext _context )
    {
      throw new LorlaRel.RENNORIX.EGIS_Exception( "lost routine Ghy.CpZP (its projection table is not in the tree)", "", 0 ) ;
    }

    /// <summary>Fill step 11 of 12 of InitProjections; its table is lost.</summary>
    internal static void NpZt( ref ProjectionFillContext _context )
    {
      throw new LorlaRel.RENNORIX.EGIS_Exception( "lost routine Ghy.NpZt (its projection table is not in the tree)", "", 0 ) ;
    }

    /// <summary>Fill step 12 of 12 of InitProjections; its table is lost.</summary>
    internal static void wpZo( ref ProjectionFillContext _context )
    {
      throw new LorlaRel.RENNORIX.EGIS_Exception( "lost routine Ghy.wpZo (its projection table is not in the tree)", "", 0 ) ;
    }
  }
}
