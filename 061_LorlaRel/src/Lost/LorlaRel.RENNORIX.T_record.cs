namespace LorlaRel.RENNORIX
{
  using System;
  using System.Globalization;

  /// <summary>
  /// Base of the fixed-width TIGER records (T_recordRT2 ... RTZ), written from its callers:
  /// readLine reads one record line from the file and the field readers take their characters
  /// from it one after another, in column order; setShape writes the record to a shape.
  /// FReleaseVersion is the release whose column layout the record reads.
  /// </summary>
  public class T_record
  {
    /// <summary>Release of the file the record comes from; picks the column layout.</summary>
    internal T_listReleaseVersion FReleaseVersion ;

    private string line = "" ;
    private int pos ;

    /// <summary>Reads the next record line; the field readers start at its first character.</summary>
    protected internal virtual void readLine( DRAROVEL_Stream _file )
    {
      line = _file.ReadLine() ?? "" ;
      pos  = 0 ;
    }

    /// <summary>Writes the record's attributes and points to the shape; a plain record writes none.</summary>
    protected internal virtual void setShape( DRAROVEL_Shape _shp )
    {
    }

    /// <summary>Next _count characters, trailing blanks cut; past the end of the line they are empty.</summary>
    protected string readString( int _count )
    {
      string s = pos < line.Length ? line.Substring( pos, Math.Min( _count, line.Length - pos ) ) : "" ;
      pos += _count ;
      return s.TrimEnd() ;
    }

    /// <summary>Next character; a blank past the end of the line.</summary>
    protected char readChar()
    {
      char c = pos < line.Length ? line[ pos ] : ' ' ;
      pos++ ;
      return c ;
    }

    /// <summary>Integer of the next _count characters; blanks give 0.</summary>
    protected int readInteger( int _count )
    {
      string s = readString( _count ).Trim() ;
      int v ;
      return int.TryParse( s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out v ) ? v : 0 ;
    }

    /// <summary>Longitude: 10 characters, signed, six implied decimals.</summary>
    protected double readLongitude()
    {
      return readInteger( 10 ) / 1e6 ;
    }

    /// <summary>Latitude: 9 characters, signed, six implied decimals.</summary>
    protected double readLatitude()
    {
      return readInteger( 9 ) / 1e6 ;
    }
  }
}
