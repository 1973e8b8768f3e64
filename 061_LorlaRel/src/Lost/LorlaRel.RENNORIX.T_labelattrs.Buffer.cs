// Label buffer, obstacle and alternate colour settings of a QGIS layer, as DRAROVEL_ProjectQgis
// reads them. readXML keeps the buffer flag and colour (labeling/bufferDraw, bufferColorR/G/B) in
// fdrawshadow and fshadowcolor; the buffer size, the obstacle flag and the alternate colour are
// not read by it, so their getters raise EGIS_Exception naming themselves as lost.
namespace LorlaRel.RENNORIX
{
  public partial class T_labelattrs
  {
    /// <summary>
    /// True when a buffer is drawn beneath the text.
    /// </summary>
    public bool IsBufferDraw()
    {
      return fdrawshadow ;
    }

    /// <summary>
    /// Colour of the buffer beneath the text.
    /// </summary>
    public DRAROVEL_Color getBufferColor()
    {
      return fshadowcolor ;
    }

    /// <summary>
    /// Buffer size in millimetres. Always raises EGIS_Exception: not read, lost.
    /// </summary>
    public double GetBufferSize()
    {
      throw new EGIS_Exception( "T_labelattrs.GetBufferSize is lost", "", 0 ) ;
    }

    /// <summary>
    /// True when labels are obstacles to other labels. Always raises EGIS_Exception: not read, lost.
    /// </summary>
    public bool IsObstacleEnabled()
    {
      throw new EGIS_Exception( "T_labelattrs.IsObstacleEnabled is lost", "", 0 ) ;
    }

    /// <summary>
    /// True when an alternate label colour is set. Always raises EGIS_Exception: not read, lost.
    /// </summary>
    public bool HasAlternateColor()
    {
      throw new EGIS_Exception( "T_labelattrs.HasAlternateColor is lost", "", 0 ) ;
    }

    /// <summary>
    /// Alternate label colour. Always raises EGIS_Exception: not read, lost.
    /// </summary>
    public DRAROVEL_Color GetAlternateColor()
    {
      throw new EGIS_Exception( "T_labelattrs.GetAlternateColor is lost", "", 0 ) ;
    }
  }
}
