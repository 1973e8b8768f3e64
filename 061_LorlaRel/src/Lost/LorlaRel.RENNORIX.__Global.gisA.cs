using System;
using System.IO;
using System.Text;

namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>
    /// Codepage named by the codepage file (.cpg) of a shape file: "UTF-8", or a number such as
    /// "1252" or "ANSI 1252". _default when the file is missing or names no codepage.
    /// </summary>
    /// <param name="_path">path of the .cpg file</param>
    /// <param name="_default">codepage kept when none is read</param>
    internal static int XNP( string _path, int _default )
    {
      if ( !SafeFileExists( _path ) )
        return _default ;

      string txt = File.ReadAllText( _path ).Trim().ToUpperInvariant() ;
      if ( txt == "UTF-8" || txt == "UTF8" )
        return 65001 ;

      StringBuilder digits = new StringBuilder() ;
      foreach ( char c in txt )
      {
        if ( char.IsDigit( c ) )
          digits.Append( c ) ;
        else if ( digits.Length > 0 )
          break ;
      }
      int cp ;
      if ( digits.Length > 0 && int.TryParse( digits.ToString(), out cp ) && cp > 0 )
        return cp ;
      return _default ;
    }

    /// <summary>
    /// Writes the codepage file (.cpg) of a shape file: "UTF-8" for 65001, else the codepage
    /// number. Nothing is written for a codepage of 0 or less.
    /// </summary>
    /// <param name="_path">path of the .cpg file</param>
    /// <param name="_codepage">codepage to be written</param>
    internal static void qNt( string _path, int _codepage )
    {
      if ( _codepage <= 0 )
        return ;

      File.WriteAllText( _path, _codepage == 65001 ? "UTF-8" : _codepage.ToString() ) ;
    }

    /// <summary>
    /// Value of a computed numeric field (area, length): the number, or Unassigned when it is
    /// not a finite number.
    /// </summary>
    /// <param name="_value">computed value</param>
    public static object GisNumericValue( double _value )
    {
      if ( double.IsNaN( _value ) || double.IsInfinity( _value ) )
        return LorlaRel.RTL.__Global.Unassigned() ;
      return _value ;
    }

    /// <summary>
    /// Reverses the four bytes of a 32 bits value (a value read from a big-endian file).
    /// </summary>
    /// <param name="_value">value</param>
    /// <returns>value</returns>
    public static uint SwapLongInt( uint _value )
    {
      return ( _value >> 24 ) | ( ( _value >> 8 ) & 0xFF00 ) |
             ( ( _value << 8 ) & 0xFF0000 ) | ( _value << 24 ) ;
    }

    /// <summary>
    /// Swaps the two bytes of each 16 bits half of a 32 bits value: the value field of a TIFF tag
    /// holding one or two SHORT values, read from a big-endian file.
    /// </summary>
    /// <param name="_value">value</param>
    /// <returns>value</returns>
    public static uint SwapShort2LongInt( uint _value )
    {
      return ( ( _value >> 8 ) & 0x00FF00FF ) | ( ( _value << 8 ) & 0xFF00FF00 ) ;
    }
  }
}
