namespace LorlaRel.RTL
{
  public static partial class __Global
  {
    /// <summary>
    /// Written from its caller (the PVL legend pixel page LegendPixelTab, which reads a colour cell as an
    /// unsigned ARGB value): unsigned 64-bit integer from a string, as TryStrToUInt64 reads it;
    /// raises on a bad string, as StrToInt64 does.
    /// </summary>
    public static ulong StrToUInt64( string _value )
    {
      ulong res = 0 ;
      if ( !TryStrToUInt64( _value, ref res ) )
        throw new System.FormatException( string.Format( "'{0}' is not a valid integer value", _value ) ) ;
      return res ;
    }
  }
}
