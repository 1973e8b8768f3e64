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
