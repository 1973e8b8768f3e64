namespace LorlaRel.RENNORIX.WPF
{
  /// <summary>
  /// A native form handed to the toolkit in place of a toolkit form, written from its caller
  /// (WPFGIS_DRAROVEL_PvlFormWrapper.ToNative): it is not a DRAROVEL_PvlBase and only gives back
  /// the native control it was made with.
  /// </summary>
  public class DRAROVEL_PvlFormWrapper
  {
    private readonly object oNative ;

    /// <summary>
    /// Wraps the native form.
    /// </summary>
    /// <param name="_native">native form (a WPF Window)</param>
    public DRAROVEL_PvlFormWrapper( object _native )
    {
      oNative = _native ;
    }

    /// <summary>
    /// The wrapped native form.
    /// </summary>
    public object fget_NativeControl()
    {
      return oNative ;
    }
  }
}
