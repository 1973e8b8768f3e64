namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// Loader of the native Skia library, written from its callers: the SkiaSharp renderer calls
  /// Preload before it touches any Skia type, so a missing or mismatched native library shows at
  /// renderer creation and not in the middle of a paint.
  /// </summary>
  internal static class T_SkiaLibrary
  {
    private static bool loaded ;

    /// <summary>
    /// Loads the native library once; the first call into it (the platform colour type) makes
    /// SkiaSharp bind its native entry points.
    /// </summary>
    public static void Preload()
    {
      if ( loaded )
        return ;
      var colorType = global::SkiaSharp.SKImageInfo.PlatformColorType ;
      loaded = true ;
    }
  }
}
