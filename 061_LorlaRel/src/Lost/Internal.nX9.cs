namespace Internal
{
  /// <summary>
  /// GEOGCS node as WktCsParser reads it (WktCsParser.Geogcs), written from the parser's use: the
  /// name (OiKS) and EPSG code (eiK4) of the system, its datum (kiKf), prime meridian (siKc),
  /// spheroid (AiKI) and angular unit (NiKY). A code of -1 means none was given.
  /// </summary>
  internal struct nX9
  {
    internal string OiKS ;
    internal int eiK4 ;
    internal Datum kiKf ;
    internal Primem siKc ;
    internal Spheroid AiKI ;
    internal Unit NiKY ;

    /// <summary>
    /// DATUM node: name (yiKE), EPSG code (YiKu) and its TOWGS84 shift (uiKC).
    /// </summary>
    internal struct Datum
    {
      internal string yiKE ;
      internal int YiKu ;
      internal ToWgs84 uiKC ;
    }

    /// <summary>
    /// TOWGS84 node: whether it was given (WiKH) and its seven values in order, the shifts
    /// (qiKp, hiK7, UiKx), the rotations (yiKy, tiKk, siKq) and the scale (RiKw).
    /// </summary>
    internal struct ToWgs84
    {
      internal bool WiKH ;
      internal double qiKp ;
      internal double hiK7 ;
      internal double UiKx ;
      internal double yiKy ;
      internal double tiKk ;
      internal double siKq ;
      internal double RiKw ;
    }

    /// <summary>
    /// PRIMEM node: name (ciKh), EPSG code (aiKG) and longitude (OiKo).
    /// </summary>
    internal struct Primem
    {
      internal string ciKh ;
      internal int aiKG ;
      internal double OiKo ;
    }

    /// <summary>
    /// SPHEROID node: name (liKR), EPSG code (uiKn), semi-major axis (iiK8) and inverse
    /// flattening (NiKa).
    /// </summary>
    internal struct Spheroid
    {
      internal string liKR ;
      internal int uiKn ;
      internal double iiK8 ;
      internal double NiKa ;
    }

    /// <summary>
    /// UNIT node: name (wiKD), EPSG code (eiKF) and factor to the base unit (piKr); QXO uses it for
    /// the linear unit too.
    /// </summary>
    internal struct Unit
    {
      internal string wiKD ;
      internal int eiKF ;
      internal double piKr ;
    }
  }
}
