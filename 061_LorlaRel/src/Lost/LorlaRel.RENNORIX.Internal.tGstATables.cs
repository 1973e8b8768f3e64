namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// One table (layer) of a GeoMedia-style project as DRAROVEL_ImportProject reads it (written
  /// from that reader): its key prefix, file, description, visibility and zoom range.
  /// </summary>
  internal struct tGstATables
  {
    public string prefix ;
    public string file ;
    public string description ;
    public bool   visibility ;
    public double zoomMin ;
    public double zoomMax ;
  }
}
