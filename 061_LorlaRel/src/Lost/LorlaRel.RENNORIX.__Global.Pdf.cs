using System;
using System.Text;

namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>
    ///   Turns a layer name into a PDF name token (written from its callers DRAROVEL_PdfCanvas and
    ///   DRAROVEL_PdfLayer, whose names are written after "/Lay." in the page properties and in the
    ///   BDC operator, so both must give the same token). Bytes of the UTF-8 form that a PDF name
    ///   can not hold as they are (white space, delimiters, '#', bytes outside '!'..'~') are
    ///   written as #hh.
    /// </summary>
    /// <param name="_name">layer name</param>
    /// <returns>name token without the leading slash</returns>
    public static string ToPdfLayerName( string _name )
    {
      if( String.IsNullOrEmpty( _name ) )
        return "" ;

      StringBuilder sb = new StringBuilder() ;
      foreach( byte b in Encoding.UTF8.GetBytes( _name ) )
      {
        if( ( b < 0x21 ) || ( b > 0x7E ) || ( "#()<>[]{}/%".IndexOf( (char)b ) >= 0 ) )
          sb.AppendFormat( "#{0:X2}", b ) ;
        else
          sb.Append( (char)b ) ;
      }
      return sb.ToString() ;
    }
  }
}
