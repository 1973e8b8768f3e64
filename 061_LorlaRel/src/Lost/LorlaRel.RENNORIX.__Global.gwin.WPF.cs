// Routine the WPF renderer calls on the kernel's __Global and that no file holds.
namespace LorlaRel.RENNORIX
{
  using LorlaRel.RENNORIX.WPF;

  public static partial class __Global
  {
    /// <summary>
    /// Bitmap factory of the WPF renderer, created on the first call and then shared by all
    /// callers (as the SharpDX renderer's factory).
    /// </summary>
    internal static DRAROVEL_BitmapFactoryWPF oBitmapFactoryWPF ;

    /// <summary>
    /// Bitmap factory of the WPF renderer, created on the first call and then shared.
    /// </summary>
    internal static DRAROVEL_BitmapFactoryWPF BitmapFactoryWPF()
    {
      if ( oBitmapFactoryWPF == null )
        oBitmapFactoryWPF = new DRAROVEL_BitmapFactoryWPF() ;

      return oBitmapFactoryWPF ;
    }
  }
}
