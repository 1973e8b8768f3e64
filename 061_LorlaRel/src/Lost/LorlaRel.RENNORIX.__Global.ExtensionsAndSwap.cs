namespace LorlaRel.RENNORIX
{
  using System ;

  public static partial class __Global
  {
    /// <summary>
    ///   Description of the plain pixel file format; its text stands with the other
    ///   resource strings (not in the tree), so it stays unset until the table loads it.
    /// </summary>
    public static System.String GIS_RS_TGISPIXELS_DESC ;

    /// <summary>File extensions of the pixel formats written by DRAROVEL_FileBMP.</summary>
    public const string GIS_FILE_EXTENSION_BMP  = ".bmp" ;
    public const string GIS_FILE_EXTENSION_JPG  = ".jpg" ;
    public const string GIS_FILE_EXTENSION_JPEG = ".jpeg" ;
    public const string GIS_FILE_EXTENSION_PNG  = ".png" ;

    /// <summary>
    ///   Read a big-endian 32 bits integer from _arr at byte offset _off.
    /// </summary>
    public static int swapInteger( byte[] _arr, int _off )
    {
      byte[] temp = new byte[ 4 ] ;
      temp[0] = _arr[_off+3] ;
      temp[1] = _arr[_off+2] ;
      temp[2] = _arr[_off+1] ;
      temp[3] = _arr[_off+0] ;
      return BitConverter.ToInt32( temp, 0 ) ;
    }

    /// <summary>
    ///   Read a big-endian 64 bits float from _arr at byte offset _off.
    /// </summary>
    public static double swapDouble( byte[] _arr, int _off )
    {
      byte[] temp = new byte[ 8 ] ;
      for ( int i = 0 ; i < 8 ; i++ )
        temp[i] = _arr[_off+7-i] ;
      return BitConverter.ToDouble( temp, 0 ) ;
    }

    /// <summary>
    ///   Closes a shared ADO connection if it is still open (State 0 = closed).
    /// </summary>
    internal static void closeADO( object _conn )
    {
      ADODB._Connection conn = _conn as ADODB._Connection ;
      if ( ( conn != null ) && ( conn.State != 0 ) )
        conn.Close() ;
    }
  }
}
