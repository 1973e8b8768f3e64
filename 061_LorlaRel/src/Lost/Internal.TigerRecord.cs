namespace Internal
{
  using System;
  using LorlaRel.RENNORIX;

  /// <summary>
  /// Base of the fixed-width TIGER records (TigerRecordA ... X): nKCq reads one record line from
  /// the file and the field readers take their characters from it one after another; iKCX writes
  /// the record to a shape.
  /// </summary>
  internal class TigerRecord
  {
    /// <summary>Layout of the file the record comes from.</summary>
    internal DRAROVEL_TigerType JVsE;

    private string line = "";
    private int pos;

    /// <summary>Reads the next record line; the field readers start at its first character.</summary>
    protected internal virtual void nKCq( DRAROVEL_Stream file )
    {
      line = file.ReadLine() ?? "";
      pos  = 0;
    }

    /// <summary>Writes the record's attributes and points to the shape; a plain record writes none.</summary>
    protected internal virtual void iKCX( DRAROVEL_Shape shp )
    {
    }

    /// <summary>Next _count characters, trailing blanks cut; past the end of the line they are empty.</summary>
    protected string YVsu( int _count )
    {
      string s = pos < line.Length ? line.Substring( pos, Math.Min( _count, line.Length - pos ) ) : "";
      pos += _count;
      return s.TrimEnd();
    }

    /// <summary>Next character; a blank past the end of the line.</summary>
    protected char bVsL()
    {
      char c = pos < line.Length ? line[ pos ] : ' ';
      pos++;
      return c;
    }

    /// <summary>Integer of the next _count characters; blanks give 0.</summary>
    protected long jVs6( int _count )
    {
      string s = YVsu( _count ).Trim();
      long v;
      return long.TryParse( s, System.Globalization.NumberStyles.AllowLeadingSign,
                            System.Globalization.CultureInfo.InvariantCulture, out v ) ? v : 0;
    }

    /// <summary>Flag character: set unless blank or '0'.</summary>
    protected bool tVsJ()
    {
      char c = bVsL();
      return ( c != ' ' ) && ( c != '0' );
    }

    /// <summary>Longitude: 10 characters, signed, six implied decimals.</summary>
    protected double EVsd()
    {
      return jVs6( 10 ) / 1e6;
    }

    /// <summary>Latitude: 9 characters, signed, six implied decimals.</summary>
    protected double TVsy()
    {
      return jVs6( 9 ) / 1e6;
    }
  }
}
