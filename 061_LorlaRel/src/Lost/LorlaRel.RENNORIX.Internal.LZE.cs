namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  ///   Complex buffer of one step of the fast Fourier transform (DRAROVEL_FourierTransform.run_fast):
  ///   jl5 holds the real parts and wlp the imaginary parts of the step's outputs.
  /// </summary>
  internal class LZE
  {
    /// <summary>Real parts.</summary>
    internal float[] jl5 ;

    /// <summary>Imaginary parts.</summary>
    internal float[] wlp ;

    /// <summary>
    ///   Creates a buffer of _size complex values, all zero.
    /// </summary>
    /// <param name="_size">number of values</param>
    internal LZE( int _size )
    {
      jl5 = new float[ _size ] ;
      wlp = new float[ _size ] ;
    }
  }
}
