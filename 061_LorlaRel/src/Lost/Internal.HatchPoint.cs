namespace Internal
{
  /// <summary>
  /// Written from its callers (DRAROVEL_HatchHelper): a point of the hatch computation whose two
  /// coordinates can also be reached by axis index, like a variant record over an array of two
  /// doubles. Xtpe is the x coordinate (index 0), PtpX the y coordinate (index 1); rtpb reads and
  /// qtpV writes the coordinate of an axis.
  /// </summary>
  internal struct HatchPoint
  {
    /// <summary>
    /// X coordinate (axis 0).
    /// </summary>
    public double Xtpe ;

    /// <summary>
    /// Y coordinate (axis 1).
    /// </summary>
    public double PtpX ;

    /// <summary>
    /// Coordinate of an axis.
    /// </summary>
    /// <param name="_xy">0 for x, 1 for y</param>
    /// <returns>coordinate</returns>
    public double rtpb( int _xy )
    {
      if ( _xy == 0 )
        return Xtpe ;
      return PtpX ;
    }

    /// <summary>
    /// Sets the coordinate of an axis.
    /// </summary>
    /// <param name="_xy">0 for x, 1 for y</param>
    /// <param name="_value">coordinate</param>
    public void qtpV( int _xy, double _value )
    {
      if ( _xy == 0 )
        Xtpe = _value ;
      else
        PtpX = _value ;
    }
  }
}
