namespace LorlaRel.RENNORIX
{
  using System;

  // Ramp generation of the pixel layer: its code is lost from the tree. The callers (the PVL grid
  // legend wizard, the GridGenerateRamp pipeline step and the QGIS project reader) show what it
  // takes, but not how the colour classes are written into the pixel parameters, so each form
  // raises the kernel's own error naming it as lost.
  public partial class DRAROVEL_LayerPixel
  {
    /// <summary>
    /// Colour ramp from a start, middle and end colour over min..max in steps. Lost: always raises
    /// EGIS_Exception.
    /// </summary>
    public void GenerateRamp( DRAROVEL_Color _startColor, DRAROVEL_Color _middleColor,
                              DRAROVEL_Color _endColor, double _min, double _middle, double _max,
                              bool _useMiddle, double _rampInterval, double _legendInterval,
                              DRAROVEL_ParamsSectionPixel _params, bool _clear,
                              DRAROVEL_ColorInterpolationMode _mode )
    {
      throw new EGIS_Exception( "DRAROVEL_LayerPixel.GenerateRamp is lost", Name, 0 ) ;
    }

    /// <summary>
    /// Colour ramp from a colour map over min..max. Lost: always raises EGIS_Exception.
    /// </summary>
    public void GenerateRampEx( double _min, double _max, DRAROVEL_ColorMap[] _colorMap,
                                DRAROVEL_ParamsSectionPixel _params )
    {
      throw new EGIS_Exception( "DRAROVEL_LayerPixel.GenerateRampEx is lost", Name, 0 ) ;
    }

    /// <summary>
    /// Colour ramp from a colour map over min..max with an interpolation mode. Lost: always
    /// raises EGIS_Exception.
    /// </summary>
    public void GenerateRampEx( double _min, double _max, DRAROVEL_ColorMap[] _colorMap,
                                DRAROVEL_ParamsSectionPixel _params,
                                DRAROVEL_ColorInterpolationMode _mode )
    {
      throw new EGIS_Exception( "DRAROVEL_LayerPixel.GenerateRampEx is lost", Name, 0 ) ;
    }
  }
}
