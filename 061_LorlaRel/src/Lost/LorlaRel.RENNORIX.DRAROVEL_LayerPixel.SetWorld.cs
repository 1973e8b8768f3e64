namespace LorlaRel.RENNORIX
{
  public partial class DRAROVEL_LayerPixel
  {
    /// <summary>
    /// Sets the georeference from the six terms of a world file, in the world-file order, as
    /// setWorldFile takes them from a world file.
    /// </summary>
    /// <param name="_a">x scale (map units per pixel column)</param>
    /// <param name="_d">rotation term of y per column</param>
    /// <param name="_b">rotation term of x per row</param>
    /// <param name="_e">y scale (map units per pixel row, normally negative)</param>
    /// <param name="_c">x of the upper-left pixel</param>
    /// <param name="_f">y of the upper-left pixel</param>
    public void SetWorld( double _a, double _d, double _b, double _e, double _c, double _f )
    {
      bool zero = false ;

      scaleX = _a ;
      if ( _a < 0 ) {
        scaleXFactor = -1 ;
        scaleX = -scaleX ;
        baseRotation = true ;
      }
      else if ( _a == 0 ) {
        zero = true ;
        scaleXFactor = 0 ;
        scaleX = _d ;
        if ( scaleX < 0 )
          scaleX = -scaleX ;
        baseRotation = true ;
      }

      scaleY = _e ;
      if ( _e > 0 ) {
        scaleYFactor = -1 ;
        scaleY = -scaleY ;
        baseRotation = true ;
      }
      else if ( _e == 0 ) {
        scaleY = _b ;
        if ( scaleY > 0 )
          scaleY = -scaleY ;
        scaleYFactor = 0 ;
        baseRotation = true ;
      }

      if ( !( ( _b == 0 ) && ( _d == 0 ) ) || baseRotation ) {
        if ( scaleX != 0 )
          yRotDivSc = _d / scaleX ;
        if ( scaleY != 0 )
          xRotDivSc = _b / scaleY ;
        scxF_yRotDivScxRotDivSMcsyF = scaleXFactor - yRotDivSc * xRotDivSc * scaleYFactor ;
        scyF_yRotDivScxRotDivSMcsxF = scaleYFactor - yRotDivSc * xRotDivSc * scaleXFactor ;
        if ( ( scxF_yRotDivScxRotDivSMcsyF != 0 ) && ( scyF_yRotDivScxRotDivSMcsxF != 0 ) )
          baseRotation = true ;
        else if ( zero ) {
          if ( _d > 0 ) {
            xRotDivSc = 1 ;
            yRotDivSc = 1 ;
          }
          else {
            xRotDivSc = -1 ;
            yRotDivSc = -1 ;
          }
          if ( ( _b * _d ) > 0 )
            xRotDivSc = -xRotDivSc ;
        }
        else
          baseRotation = false ;
      }

      // A single point at the upper-left corner; setUp widens it by the bitmap size.
      FExtent = __Global.GisExtent( _c, _f, _c, _f ) ;
    }
  }
}
