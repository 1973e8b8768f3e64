namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// Envelope the vector library fills for a layer extent: four doubles, minimum x, maximum x,
  /// minimum y, maximum y.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout( System.Runtime.InteropServices.LayoutKind.Sequential )]
  internal struct OgrEnvelope
  {
    /// <summary>Minimum x.</summary>
    public double bphB ;
    /// <summary>Maximum x.</summary>
    public double ephi ;
    /// <summary>Minimum y.</summary>
    public double Pphe ;
    /// <summary>Maximum y.</summary>
    public double PphQ ;
  }
}
