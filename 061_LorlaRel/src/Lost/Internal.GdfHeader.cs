namespace Internal
{
  /// <summary>
  /// Header record of a GDF file, written from DRAROVEL_LayerGDF's use (readHeader reads it
  /// field by field and builds the layer's header text from kVfJ, JVfd, xVfy and SVfu).
  /// </summary>
  internal struct GdfHeader
  {
    internal int    EVf6 ;
    internal string SVfu ;
    internal string kVfJ ;
    internal string JVfd ;
    internal string xVfy ;
    internal string PVfG ;
    internal int    gVfW ;
    internal int    AVfE ;
    internal int    OVfY ;
    internal string KVfI ;
  }
}
