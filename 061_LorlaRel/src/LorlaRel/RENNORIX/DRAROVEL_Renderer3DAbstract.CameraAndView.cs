#pragma warning disable 1591

using System;
using System.Linq ;
using System.Drawing;
using System.Windows ;
using System.Windows.Media ;
using LorlaRel.RTL ;
using LorlaRel.RENNORIX ;


namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Standard abstract renderer. Use as basis for creating renderers.
  /// </summary>
  public abstract partial class DRAROVEL_Renderer3DAbstract : DRAROVEL_ObjectDisposable {
    /// <summary>
    /// Get XYZ coordinates of the camera position in radians.
    /// </summary>
    /// <returns>
    /// Camera position.
    /// </returns>
    public DRAROVEL_Point3D GetCameraPosition() {
      DRAROVEL_Point3D res = new DRAROVEL_Point3D() ;
      res.X = LorlaRel.RTL.__Global.DegToRad( cameraPosition.X ) ;
      res.Y = LorlaRel.RTL.__Global.DegToRad( cameraPosition.Y ) ;
      // Converts the internal radius to map units. The factor (grid width) / (2 * baseSize) is the
      // number of map units per model unit. Example: a grid 1000 wide with baseSize 500 gives a
      // factor of 1, so a dRadius of 3 returns Z = 3.
      res.Z = dRadius * ( gridsExt.XMax - gridsExt.XMin ) / ( 2 * baseSize ) ;

      // In a WGS system the height is also scaled by gisCSzUnit. SetCameraPosition divides by the
      // same value, so the two stay inverse.
      if( checkCSWGS() ) {
        res.Z = res.Z * gisCSzUnit ;
      }
      res.M = cameraPosition.M ;

      return res ;
}
    /// <summary>
    /// Set XYZ coordinates of the camera position in radians.
    /// </summary>
    /// <param name="_value">
    /// Camera position.
    /// </param>
    public void SetCameraPosition( DRAROVEL_Point3D _value ) {
      // This is the inverse of the getter's scaling. A grid with zero width (XMax == XMin) divides
      // by zero here.
      dRadius = _value.Z * 2 * baseSize / ( gridsExt.XMax - gridsExt.XMin ) ;

      // The radius never drops below 0.75 model units, whatever height is requested.
      if( dRadius < 0.75 ) {
        dRadius = 0.75 ;
      }

      // Only renderer 4 has an upper bound, at 900 model units.
      if( renderer3D == 4 ) {
        if( dRadius > 900 ) {
          dRadius = 900 ;
        }
      }

      // The clamps above apply before this division, so in WGS the stored radius can still end up
      // outside 0.75..900.
      if( checkCSWGS() ) {
        dRadius = dRadius / gisCSzUnit ;
      }

      if( advNavigation ) {
        // cameraPosition.Z still holds the previous radius at this point. The rotation point is
        // only moved when the zoom changes by more than 0.05, so small corrections do not shift
        // it.
        if( Math.Abs( cameraPosition.Z - dRadius ) > 0.05 ) {
          var zoomStart = lastMouseDownPos;
          // If the last mouse-down lies outside the window, the zoom is centred on the middle of
          // the window.
          if ((zoomStart.X < 0) || (zoomStart.X > windowWidth) || (zoomStart.Y < 0 ) || (zoomStart.Y > windowHeight ))
          {
            zoomStart = LorlaRel.RTL.__Global.Point(
              ( int )LorlaRel.RTL.__Global.TruncS( windowWidth / 2.0 ),
              ( int )LorlaRel.RTL.__Global.TruncS( windowHeight / 2.0 )
            ) ;
          }
          
          setRotationPoint( zoomStart );
          readjustCursor();
        }
      }

      // spinX briefly holds the elevation angle in degrees. It is capped at 90.
      spinX = LorlaRel.RTL.__Global.RadToDeg( _value.X ) ;
      if( spinX > 90 ) {
        spinX = 90 ;
      }

      // Without the AboveHorizon restriction, anything below -90 becomes -89.9, but exactly -90 is
      // kept. With AboveHorizon, negative angles become 0.
      if( viewRestriction != DRAROVEL_Viewer3DViewRestriction.AboveHorizon ) {
        if( spinX < -90 ) {
          spinX = -89.9 ;
        }
      } else {
        if( spinX < 0 ) {
          spinX = 0 ;
        }
      }

      // cameraPosition.X keeps the elevation angle, while spinX is stored as its complement.
      // Example: elevation 30 gives spinX = 60.
      cameraPosition.X = spinX ;
      spinX = 90 - spinX ;

      // The azimuth maps to spinZ = 180 - azimuth. Example: Y = 30° gives spinZ = 150. ResetView's
      // cameraPosition.Y = 180 matches spinZ = 0.
      cameraPosition.Y = truncateTo360( LorlaRel.RTL.__Global.RadToDeg( _value.Y ) ) ;
      spinZ = truncateTo360 ( 180 - cameraPosition.Y ) ;

      // This must be the clamped radius, because the next zoom compares against it.
      cameraPosition.Z = dRadius ;
      
      cameraPosition.M = _value.M ;

    }
    /// <summary>
    /// Get XYZ coordinates of the camera position in meters.
    /// </summary>
    /// <returns>
    /// Camera position.
    /// </returns>
    public DRAROVEL_Point3D GetCameraPositionEx() {
      // Returns map units. dTurn and dFly locate the rotation point, and the camera sits on a
      // sphere of radius dRadius around it. All offsets are scaled by grid width / (2 * baseSize)
      // before being added to the grid centre.
      double CX, CY, CZ ;

      CX = ( gridsExt.XMax + gridsExt.XMin ) / 2 ;
      CY = ( gridsExt.YMax + gridsExt.YMin ) / 2 ;

      // difference of the rotation and camera position in axis X
      cameraPositionEx.X = - dTurn + dRadius * LorlaRel.RTL.__Global.Sin( LorlaRel.RTL.__Global.DegToRad( spinZ ) ) * LorlaRel.RTL.__Global.Sin( LorlaRel.RTL.__Global.DegToRad( spinX ) ) ;

      DRAROVEL_Point3D res = new DRAROVEL_Point3D() ;
      res.X = CX + cameraPositionEx.X * ( gridsExt.XMax - gridsExt.XMin ) / ( 2 * baseSize ) ;

      // difference of the rotation and camera position in axis Y
      cameraPositionEx.Y = dFly - dRadius * LorlaRel.RTL.__Global.Cos( LorlaRel.RTL.__Global.DegToRad( spinZ ) ) * LorlaRel.RTL.__Global.Sin( LorlaRel.RTL.__Global.DegToRad( spinX ) ) ;

      res.Y = CY + cameraPositionEx.Y * ( gridsExt.XMax - gridsExt.XMin ) / ( 2 * baseSize ) ;

      // difference of the rotation and camera position in axis Z
      cameraPositionEx.Z = dRadius * LorlaRel.RTL.__Global.Cos( LorlaRel.RTL.__Global.DegToRad( spinX ) ) ;
      
      // In WGS the vertical offset is scaled by zUnit, not by the grid scale used for X and Y.
      if( checkCSWGS() ) {
        CZ = getReferenceLevel() ;
        res.Z = CZ + zUnit * cameraPositionEx.Z ;
      }
      else {
        CZ = getReferenceLevel() ;
        res.Z = CZ + cameraPositionEx.Z * ( gridsExt.XMax - gridsExt.XMin ) / ( 2 * baseSize ) ;
      }

      // M is always 0 in the result.
      cameraPositionEx.M = 0 ;
      res.M = cameraPositionEx.M ;

      return res ;
}
    /// <summary>
    /// Get the camera position relative to the rotation point.
    /// </summary>
    /// <returns>
    /// Camera position.
    /// </returns>
    public DRAROVEL_Point3D GetCameraPosition3DEx() {
      // The camera parameters are refreshed first so the offsets match the current state.
      // DRAROVEL_Point3D is a struct, so the caller gets a copy.
      updateCameraParams() ;
      DRAROVEL_Point3D res = cameraPositionEx ;

      return res ;
    }
    /// <summary>
    /// Set XYZ coordinates of the camera position in meters.
    /// </summary>
    /// <param name="_value">
    /// Camera position.
    /// </param>
    public void SetCameraPositionEx( DRAROVEL_Point3D _value ) {
      double CX, CY, CZ ;
      double d1, d ;

      // calculate central X and Y axes for map projection resctriction
      CX = ( gridsExt.XMax + gridsExt.XMin ) / 2 ;
      CY = ( gridsExt.YMax + gridsExt.YMin ) / 2 ;
      CZ = getReferenceLevel() ;

      // calculate camera position in axis Z
      if( checkCSWGS() ) {
        // The height offset from the reference level is converted to model units with the same
        // scale the getter uses.
        cameraPositionEx.Z = ( _value.Z - CZ ) / zUnit ;
      }
      else {
        cameraPositionEx.Z = ( _value.Z - CZ ) / ( ( gridsExt.XMax - gridsExt.XMin ) / ( 2 * baseSize ) ) ;
      }

      // When the cosine is not zero, the radius follows from the height offset divided by
      // cos(spinX). Example: an offset of 2 with spinX = 60 gives a radius of 2 / 0.5 = 4. The
      // 0.75 minimum still applies.
      if( cameraPositionEx.Z != 0 &&
         ( spinX != 90 )
        ) {
        dRadius = cameraPositionEx.Z / LorlaRel.RTL.__Global.Cos( LorlaRel.RTL.__Global.DegToRad( spinX ) ) ;
        if( dRadius < 0.75 ) {
          dRadius = 0.75 ;
        }
      }

      if( cameraPositionEx.Z == 0 ||
         ( spinX == 90 )
        ) {
        // This call must come before cameraPositionEx.X and Y are assigned, because
        // GetCameraPositionEx overwrites all of cameraPositionEx. d is the gap between the current
        // and the requested height.
        d1 = this.GetCameraPositionEx().Z ;
        d = d1 - _value.Z ;

        // calculate camera position in axis X
        cameraPositionEx.X = 2 * baseSize * ( _value.X - CX ) / ( gridsExt.XMax - gridsExt.XMin ) ;

        // calculate milestone for rotation (transformation) for X further
        dTurn = -cameraPositionEx.X + dRadius * LorlaRel.RTL.__Global.Sin( LorlaRel.RTL.__Global.DegToRad( spinZ ) ) * LorlaRel.RTL.__Global.Sin( LorlaRel.RTL.__Global.DegToRad( spinX ) ) ;

        // calculate camera position in axis Y
        cameraPositionEx.Y = 2 * baseSize * ( _value.Y - CY ) / ( gridsExt.XMax - gridsExt.XMin ) ;

        // calculate milestone for rotation (transformation) for Y further
        dFly = cameraPositionEx.Y + dRadius * LorlaRel.RTL.__Global.Cos( LorlaRel.RTL.__Global.DegToRad( spinZ ) ) * LorlaRel.RTL.__Global.Sin( LorlaRel.RTL.__Global.DegToRad( spinX ) ) ;

        // calculate camera position in axis Z
        cameraPositionEx.Z = dRadius * LorlaRel.RTL.__Global.Cos( LorlaRel.RTL.__Global.DegToRad( spinX ) ) ;

        cameraPositionEx.M = 0 ;

        // The radius cannot express the height here, so the difference is moved into the reference
        // point offset instead.
        SetReferencePointOffset( GetReferencePointOffset() - d ) ;
      }
      else {
        // calculate camera position for axis X
        cameraPositionEx.X = 2 * baseSize * ( _value.X - CX ) / ( gridsExt.XMax - gridsExt.XMin ) ;

        // calculate milestone for rotation (transformation) for X further
        dTurn = -cameraPositionEx.X + dRadius * LorlaRel.RTL.__Global.Sin( LorlaRel.RTL.__Global.DegToRad( spinZ ) ) * LorlaRel.RTL.__Global.Sin( LorlaRel.RTL.__Global.DegToRad( spinX ) ) ;

        // calculate camera position in axis Y
        cameraPositionEx.Y = 2 * baseSize * ( _value.Y - CY ) / ( gridsExt.XMax - gridsExt.XMin ) ;

        // calculate milestone for rotation (transformation) for Y further
        dFly = cameraPositionEx.Y + dRadius * LorlaRel.RTL.__Global.Cos( LorlaRel.RTL.__Global.DegToRad( spinZ ) ) * LorlaRel.RTL.__Global.Sin( LorlaRel.RTL.__Global.DegToRad( spinX ) ) ;

        cameraPositionEx.M = 0 ;
      }
}
    /// <summary>
    /// Get rotation angles of the camera in radians.
    /// </summary>
    /// <returns>
    /// Camera rotation angles.
    /// </returns>
    public DRAROVEL_Point3D GetCameraRotation() {
      DRAROVEL_Point3D res = new DRAROVEL_Point3D() ;
      res.X = LorlaRel.RTL.__Global.DegToRad( cameraRotation.X ) ;
      res.Y = LorlaRel.RTL.__Global.DegToRad( cameraRotation.Y ) ;
      res.Z = LorlaRel.RTL.__Global.DegToRad( cameraRotation.Z ) ;
      res.M = cameraRotation.M ;
      return res ;
}
    /// <summary>
    /// Set rotation angles of the camera in radians.
    /// </summary>
    /// <param name="_value">
    /// Camera rotation angles.
    /// </param>
    public void SetCameraRotation( DRAROVEL_Point3D _value ) {
      // spinY is stored without clamping.
      this.spinY = LorlaRel.RTL.__Global.RadToDeg( _value.Y ) ;
      cameraRotation.Y = this.spinY ;
      // The Z angle is negated and wrapped. It is the same spinZ that SetCameraPosition derives
      // from the azimuth.
      this.spinZ = - LorlaRel.RTL.__Global.RadToDeg( _value.Z ) ;
      this.spinZ = this.truncateTo360( this.spinZ ) ;
      cameraRotation.Z = this.spinZ ;
      double tmp = LorlaRel.RTL.__Global.RadToDeg( _value.X ) ;

      // The X angle is kept strictly inside ±90 by using 89.9 instead of the limits.
      if( tmp <= -90 ) {
        tmp = -89.9 ;
      }
      if( tmp >= 90 ) {
        tmp = 89.9 ;
      }

      setCameraRotationX( LorlaRel.RTL.__Global.DegToRad( tmp ) ) ;

      // This runs after setCameraRotationX, because that call updates spinX and cspinX, which are
      // read here.
      cameraRotation.X = ( 90 - ( this.spinX + this.cspinX ) )  ;
      this.cameraFocus = _value.M ;

      // dTurn and dFly are recomputed from the new angles so the camera offsets in
      // cameraPositionEx stay where they were.
      this.dTurn = - this.cameraPositionEx.X + this.dRadius * LorlaRel.RTL.__Global.Sin( LorlaRel.RTL.__Global.DegToRad( this.spinZ ) ) * LorlaRel.RTL.__Global.Sin( LorlaRel.RTL.__Global.DegToRad( this.spinX ) ) ;
      this.dFly = this.cameraPositionEx.Y + this.dRadius * LorlaRel.RTL.__Global.Cos( LorlaRel.RTL.__Global.DegToRad( this.spinZ ) ) * LorlaRel.RTL.__Global.Sin( LorlaRel.RTL.__Global.DegToRad( this.spinX ) ) ;
    }
    /// <summary>
    /// Get rotation angles of the camera in degree.
    /// </summary>
    /// <returns>
    /// Camera rotation angles.
    /// </returns>
    public DRAROVEL_Point3D GetCameraRotationEx() {
      // Values are in degrees. M carries cspinX.
      DRAROVEL_Point3D res ;

      res.X = this.spinX ;
      res.Y = this.spinY ;
      res.Z = this.spinZ ;
      res.M = this.cspinX ;

      return res ;
    }
    /// <summary>
    /// Get XYZ coordinates of the Sun in degree.
    /// </summary>
    /// <returns>
    /// Sun position.
    /// </returns>
    public DRAROVEL_Point GetSunPosition() {
      DRAROVEL_Point res = sunPosition ;

      return res ;
    }
    /// <summary>
    /// Flag for keeping sun's and camera's position.
    /// </summary>
    /// <returns>
    /// keeping flag;
    /// </returns>
    public bool GetKeepSunCamera() {
      bool res = keepSunCamera ;

      return res ;
    }
    /// <summary>
    /// Flag for keeping sun's and camera's position.
    /// </summary>
    /// <param name="_value">
    /// keeping flag;
    /// </param>
    public void SetKeepSunCamera(
      bool    _value
    ) {
      keepSunCamera = _value ;
    }
    /// <summary>
    /// Shadows level for lighting.
    /// </summary>
    /// <returns>
    /// Shadows level.
    /// </returns>
    public int GetShadowsLevel() {
      int res = ( int )LorlaRel.RTL.__Global.TruncS( shadowsLevel * 100 ) ;

      return res ;
    }
    /// <summary>
    /// Shadows level for lighting.
    /// </summary>
    /// <param name="_value">
    /// Shadows level.
    /// </param>
    public void SetShadowsLevel(
      int    _value
    ) {
      // The int is assigned first only so the range can be tested. The stored level ends up in
      // 0..1. Example: 50 gives 0.5, and the ambient light is truncated to 127 out of 255.
      shadowsLevel = _value ;

      if( shadowsLevel < 0 ) {
        shadowsLevel = ( float )0.0 ;
      }
      else if( shadowsLevel > 100 ) {
        shadowsLevel = ( float )1.0 ;
      }
      else {
        shadowsLevel = ( float )( _value / 100.0 ) ;
      }

      int newlightint = ( int )LorlaRel.RTL.__Global.TruncS( shadowsLevel * 255 ) ;

      setAmbientLightColor( newlightint ) ;

      optionSelected = true ;
    }
    /// <summary>
    /// Type of the DEM wall.
    /// </summary>
    /// <returns>
    /// DEM wall type.
    /// </returns>
    public DRAROVEL_Viewer3DDemWall GetDemWallType() {
      DRAROVEL_Viewer3DDemWall res = demWall ;

      return res ;
    }
    /// <summary>
    /// Type of the DEM wall.
    /// </summary>
    /// <param name="_value">
    /// DEM wall type.
    /// </param>
    public void SetDemWallType(
      DRAROVEL_Viewer3DDemWall    _value
    ) {
      demWall = _value ;

      bMustReRender = true ;

      ReRender() ;
    }
    /// <summary>
    /// Texturing option.
    /// </summary>
    /// <returns>
    /// Info about texturing.
    /// </returns>
    public bool GetTexture() {
      bool res = imageTexture ;

      return res ;
    }
    /// <summary>
    /// Texturing option.
    /// </summary>
    /// <param name="_value">
    /// Info about texturing.
    /// </param>
    public void SetTexture(
      bool    _value
    ) {
      // Without a DEM the texture flag is left unchanged and nothing is rerendered.
      if( noDem ) {
        return ;
      }

      imageTexture = _value ;

      bMustReRender = true ;
      ReRender() ;
    }

    /// <summary>
    /// Set isoline gap;
    /// </summary>
    /// <returns>
    /// Gap.
    /// </returns>
    public double GetIsolineGap(
      )
    {
      double res = isolineGap ;
      return res ;
    }
    /// <summary>
    /// Set isoline gap;
    /// </summary>
    /// <param name="_value">
    /// Gap.
    /// </param>
    public void SetIsolineGap(
      double _value)
    {
      // Zero and negative gaps are all stored as 0.
      if (_value <= 0) {
        isolineGap = 0 ;
      }
      else {
        isolineGap = _value ;
      }

      makeWallTexture();
      
      return ;
    }
    /// <summary>
    /// Set isoline color;
    /// </summary>
    /// <returns>
    /// Color.
    /// </returns>
    public DRAROVEL_Color GetIsolineColor(
      )
    {
      DRAROVEL_Color res = isolineColor ;
      return res ;
    }
    /// <summary>
    /// Set isoline color;
    /// </summary>
    /// <param name="_value">
    /// Color.
    /// </param>
    public void SetIsolineColor(
      DRAROVEL_Color _value)
    {
      isolineColor = _value ;
      makeWallTexture();
    }

    /// <summary>
    /// Set solid wall color;
    /// </summary>
    /// <param name="_value">
    /// Color.
    /// </param>
    public void SetSolidWallColor(
      DRAROVEL_Color _value)
    {
      solidWallColor = _value;
      makeWallTexture();
    }
    /// <summary>
    /// Flood area.
    /// </summary>
    /// <returns>
    /// DRAROVEL_Viewer3DFlood.
    /// </returns>
    public DRAROVEL_Viewer3DFlood GetFlood() {
      DRAROVEL_Viewer3DFlood res = flood ;

      return res ;
    }
    /// <summary>
    /// Flood area.
    /// </summary>
    /// <param name="_value">
    /// DRAROVEL_Viewer3DFlood.
    /// </param>
    public void SetFlood(
      DRAROVEL_Viewer3DFlood    _value
    ) {
      // The fields are copied one by one, so later changes to the caller's object do not reach the
      // renderer.
      flood.Active = _value.Active ;
      flood.Level = _value.Level;
      flood.Color = _value.Color ;
      flood.Transparency = _value.Transparency ;

      // Transparency is clamped to 0..100.
      if( flood.Transparency <= 0 ) {
        flood.Transparency = 0 ;
      }

      if( flood.Transparency >= 100 ) {
        flood.Transparency = 100 ;
      }

      optionSelected = true ;
    }

    /// <summary>
    /// Base plane.
    /// </summary>
    /// <returns>
    /// DRAROVEL_Viewer3DBasePlane.
    /// </returns>
    public DRAROVEL_Viewer3DBasePlane GetBasePlane() {
      DRAROVEL_Viewer3DBasePlane res = basePlane ;

      return res ;
    }
    /// <summary>
    /// Base plane.
    /// </summary>
    /// <param name="_value">
    /// DRAROVEL_Viewer3DBasePlane.
    /// </param>
    public void SetBasePlane(
      DRAROVEL_Viewer3DBasePlane    _value
    ) {
      // The basement texture is rebuilt only when a colour or the transparency actually changes.
      if( basePlane.BackgroundColor != _value.BackgroundColor
         || basePlane.GridColor != _value.GridColor
         || basePlane.Transparency != _value.Transparency ) {
        basePlane.BackgroundColor = _value.BackgroundColor ;
        basePlane.GridColor = _value.GridColor ;
        basePlane.Transparency = _value.Transparency ;

        makeBasementTex() ;
      }

      basePlane.Active = _value.Active ;
      basePlane.Level = _value.Level ;
      // setDefaultZ runs after Level is stored.
      setDefaultZ();

      if( !bMustReRender ) {
        bMustReRender = true ;
      }

      optionSelected = true ;
    }

    /// <summary>
    /// Query for determining visible extent of the control.
    /// </summary>
    /// <returns>
    /// Visible extent.
    /// </returns>
    public DRAROVEL_Extent3D GetVisibleExtent3D() {
      // The extent is the window size in pixels times the pixel size, centred on the origin point.
      // The Z range comes from rangeExtent, not from the view.
      DRAROVEL_Extent3D oResult = __Global.GisExtent3D(
        GetOriginPoint().X - 0.5 * windowWidth * GetPixelSize().X,
        GetOriginPoint().Y - 0.5 * windowHeight * GetPixelSize().Y,
        rangeExtent.ZMin,
        GetOriginPoint().X + 0.5 * windowWidth * GetPixelSize().X,
        GetOriginPoint().Y + 0.5 * windowHeight * GetPixelSize().Y,
        rangeExtent.ZMax
      );

      return oResult;
    }

    /// <summary>
    /// Query for determining visible extent of the control.
    /// </summary>
    /// <returns>
    /// Visible extent.
    /// </returns>
    public DRAROVEL_Extent GetVisibleExtent() {
      DRAROVEL_Extent oResult = __Global.GisExtent2DFrom3D(
        GetVisibleExtent3D()
      );

      return oResult;
    }

    /// <summary>
    /// Set visible extent of the control.
    /// </summary>
    public void SetVisibleExtent(
      DRAROVEL_Extent _value
    )
    {
      // This works in two steps. First it pans by the difference between the centres, then it
      // scales the height by the ratio of the new width to the old one.
      DRAROVEL_Extent newVE = _value;
      DRAROVEL_Extent oldVE;
      DRAROVEL_Point3D tmpCoordinate, newOrigin = new DRAROVEL_Point3D();
      DRAROVEL_Point3D CamPosEx = GetCameraPositionEx();
      tmpCoordinate = GetOriginPoint() ;

      newOrigin.X = ( newVE.XMax + newVE.XMin ) / 2 ;
      newOrigin.Y = ( newVE.YMax + newVE.YMin ) / 2 ;

      double dX = newOrigin.X - tmpCoordinate.X ;
      double dY = newOrigin.Y - tmpCoordinate.Y ;

      // The old extent is read before the camera moves, so dWO is the width before the change. A
      // zero-width old extent divides by zero.
      oldVE = GetVisibleExtent();

      double dWA = newVE.XMax - newVE.XMin;
      double dWO = oldVE.XMax - oldVE.XMin;
      
      CamPosEx.X = CamPosEx.X + dX;
      CamPosEx.Y = CamPosEx.Y + dY; 
      SetCameraPositionEx(CamPosEx);

      DRAROVEL_Point3D CamPos = GetCameraPosition();
      // Example: an old width of 2000 and a new width of 1000 halve the camera height.
      CamPos.Z = CamPos.Z * dWA / dWO;
      SetCameraPosition( CamPos );

      ReRender() ;
    }
    /// <summary>
    /// Restricts access to some portion of the visible area.
    /// </summary>
    /// <returns>
    /// Current restriction.
    /// </returns>
    public DRAROVEL_Viewer3DViewRestriction GetRestriction() {
      DRAROVEL_Viewer3DViewRestriction res = viewRestriction ;

      return res ;
    }
    /// <summary>
    /// Restricts access to some portion of the visible area.
    /// </summary>
    /// <param name="_value">
    /// Restriction.
    /// </param>
    public void SetRestriction(
      DRAROVEL_Viewer3DViewRestriction    _value
    ) {
      viewRestriction = _value ;
   }

    /// <summary>
    /// Draw transparent DEM,
    /// </summary>
    /// <returns>
    /// Info about drawing.
    /// </returns>
    public bool GetDemTransparency() {
      bool res = drawTransparent ;

      return res ;
    }
    /// <summary>
    /// Draw transparent DEM,
    /// </summary>
    /// <param name="_value">
    /// Info about drawing.
    /// </param>
    public void SetDemTransparency(
      bool    _value
    ) {
      drawTransparent = _value ;
    }
    /// <summary>
    /// Priority of drawing 3D layers with transparent objects.
    /// </summary>
    /// <returns>
    /// Current priority.
    /// </returns>
    public DRAROVEL_Viewer3DTransparencyPriority GetTranspPrior() {
      DRAROVEL_Viewer3DTransparencyPriority res = transpPrior ;

      return res ;
    }
    /// <summary>
    /// Priority of drawing 3D layers with transparent objects.
    /// </summary>
    /// <param name="_value">
    /// Current priority.
    /// </param>
    public void SetTranspPrior(
      DRAROVEL_Viewer3DTransparencyPriority    _value
    ) {
      transpPrior = _value ;
    }
    /// <summary>
    /// Last error message from rthe renderer.
    /// </summary>
    /// <returns>
    /// Current message.
    /// </returns>
    public string GetErrorMsg() {
      string res = errorMsg ;

      return res ;
    }
    /// <summary>
    /// The upper limit of the Z (height) range above which all 3D shapes will be ignored.
    /// </summary>
    /// <returns>
    /// The upper limit from range.
    /// </returns>
    public double GetIgnoreAbove() {
      double res = dIgnoreAbove ;

      return res ;
    }
    /// <summary>
    /// The upper limit of the Z (height) range above which all 3D shapes will be ignored.
    /// </summary>
    /// <param name="_value">
    /// The upper limit from range.
    /// </param>
    public void SetIgnoreAbove(
      double    _value
    ) {
      // The value is taken only if it stays strictly above the lower limit. Otherwise it is
      // ignored without notice. The other three limit setters follow the same rule.
      if( dIgnoreBelow < _value ) {
        dIgnoreAbove = _value ;
        bDefaultIgnoreCut = false ;
      }
    }
    /// <summary>
    /// The lower limit of the Z (height) range below which all 3D shapes will be ignored.
    /// </summary>
    /// <returns>
    /// The lower limit from range.
    /// </returns>
    public double GetIgnoreBelow() {
      double res = dIgnoreBelow ;

      return res ;
    }
    /// <summary>
    /// The lower limit of the Z (height) range below which all 3D shapes will be ignored.
    /// </summary>
    /// <param name="_value">
    /// The lower limit from range.
    /// </param>
    public void SetIgnoreBelow(
      double    _value
    ) {
      if( dIgnoreAbove > _value ) {
        dIgnoreBelow = _value ;
        bDefaultIgnoreCut = false ;
      }
    }
    /// <summary>
    /// The upper limit of the Z (height) range above which all 3D shapes will be cut.
    /// </summary>
    /// <returns>
    /// The upper limit from range.
    /// </returns>
    public double GetCutAbove() {
      double res = dCutAbove ;

      return res ;
    }
    /// <summary>
    /// The upper limit of the Z (height) range above which all 3D shapes will be cut.
    /// </summary>
    /// <param name="_value">
    /// The upper limit from range.
    /// </param>
    public void SetCutAbove(
      double    _value
    ) {
      if( dCutBelow < _value ) {
        dCutAbove = _value ;
        bDefaultIgnoreCut = false ;
      }
    }
    /// <summary>
    /// The lower limit of the Z (height) range below which all 3D shapes will be cut.
    /// </summary>
    /// <returns>
    /// The lower limit from range.
    /// </returns>
    public double GetCutBelow() {
      double res = dCutBelow ;

      return res ;
    }
    /// <summary>
    /// The lower limit of the Z (height) range below which all 3D shapes will be cut.
    /// </summary>
    /// <param name="_value">
    /// The lower limit from range.
    /// </param>
    public void SetCutBelow(
      double    _value
    ) {
      if( dCutAbove > _value ) {
        dCutBelow = _value ;
        bDefaultIgnoreCut = false ;
      }
    }
    /// <summary>
    /// Option for rotating/moving in fast mode.
    /// </summary>
    /// <returns>
    /// Info about fast mode.
    /// </returns>
    public bool GetFastMode() {
      bool res = bFastMode ;

      return res ;
    }
    /// <summary>
    /// Option for rotating/moving in fast mode.
    /// </summary>
    /// <param name="_value">
    /// Info about fast mode.
    /// </param>
    public void SetFastMode(
      bool    _value
    ) {
      // Only leaving fast mode forces a full map update.
      if( ( bFastMode == true ) && ( _value == false ) ) {
        bFastMode = _value ;

        UpdateWholeMap() ;
      }
      else {
        bFastMode = _value ;
      }
    }

    /// <summary>
    /// Option for visualization of the light.
    /// </summary>
    /// <returns>
    /// Info about lighting.
    /// </returns>
    public bool GetLightVector() {
      bool res = bLightVector ;

      return res ;
    }
    /// <summary>
    /// Option for visualization of the light.
    /// </summary>
    /// <param name="_value">
    /// Info about lighting.
    /// </param>
    public void SetLightVector(
      bool    _value
    ) {
      bLightVector = _value ;
    }
    /// <summary>
    /// Option for calculating 3D objects coordinates regardless point of view.
    /// </summary>
    /// <returns>
    /// Info about ellipsoid height.
    /// </returns>
    public bool GetIgnoreEllipsoidHeight() {
      bool res = bIgnoreEllipsoidHeight ;

      return res ;
    }
    /// <summary>
    /// Option for calculating 3D objects coordinates regardless point of view.
    /// </summary>
    /// <param name="_value">
    /// Info about ellipsoid height.
    /// </param>
    public void SetIgnoreEllipsoidHeight(
      bool    _value
    ) {
      bIgnoreEllipsoidHeight = _value ;

      // Data reading is reset so coordinates are recomputed with the new setting. The zero-length
      // drag then re-applies the navigation state.
      lockReadingData = 0 ;
      dataReady = false ;

      Repaint();
      
      Drag3DEx(__Global.GisPoint3D( 0, 0, 0, 0 ));

      bMustReRender = true ;
      ReRender() ;
    }

    /// <summary>
    /// Translate.
    /// </summary>
    public void Drag3D(
      DRAROVEL_Point3D _delta
    ) {
      double x, y ;

      // Below 5% of the initial radius, the step is boosted to keep dragging responsive. Example:
      // dRadius at 1% of initRadius gives a factor of 5.
      double factor = 1.0;
      if( ( dRadius/initRadius ) < 0.05 ) {
        factor = 0.05 * initRadius / dRadius ;
      }

      // The map delta is converted to pixels, then to model units. The absolute value is taken,
      // and the branches below apply the sign along the heading given by spinZ.
      x = _delta.X / GetPixelSize().X ;
      x = Math.Abs( 2 * x * wndXSize / windowWidth ) * factor ;
      y = _delta.Y / GetPixelSize().Y ;
      y = Math.Abs( 2 * y * wndXSize / windowWidth ) * factor ;

      if( _delta.X > 0 ) {
        dTurn = dTurn + x * LorlaRel.RTL.__Global.Cos( LorlaRel.RTL.__Global.DegToRad( this.spinZ ) ) ;
        dFly = dFly - x * LorlaRel.RTL.__Global.Sin( LorlaRel.RTL.__Global.DegToRad( this.spinZ ) ) ;
      }
      else {
        dTurn = dTurn - x * LorlaRel.RTL.__Global.Cos( LorlaRel.RTL.__Global.DegToRad( this.spinZ ) ) ;
        dFly = dFly + x * LorlaRel.RTL.__Global.Sin( LorlaRel.RTL.__Global.DegToRad( this.spinZ ) ) ;
      }

      if( _delta.Y > 0 ) {
        dFly = dFly + y * LorlaRel.RTL.__Global.Sin( LorlaRel.RTL.__Global.DegToRad( this.spinZ + 90 ) ) ;
        dTurn = dTurn - y * LorlaRel.RTL.__Global.Cos( LorlaRel.RTL.__Global.DegToRad( this.spinZ + 90 ) ) ;
      }
      else {
        dFly = dFly - y * LorlaRel.RTL.__Global.Sin( LorlaRel.RTL.__Global.DegToRad( this.spinZ + 90 ) ) ;
        dTurn = dTurn + y * LorlaRel.RTL.__Global.Cos( LorlaRel.RTL.__Global.DegToRad( this.spinZ + 90 ) ) ;
      }
    }

    /// <summary>
    /// Translate in terrain.
    /// </summary>
    public void Drag3DEx(
      DRAROVEL_Point3D _delta
    ) {
      // In FlyOnDem mode the plain drag is used, and the reference offset is left unchanged.
      if( referencePointMode == DRAROVEL_Viewer3DReferenceMode.FlyOnDem )
      {
        Drag3D( _delta ) ;
        return;
      }
      double x, y ;

      double factor = 1.0;
      if (( dRadius/initRadius ) < 0.05 ) {
        factor = 0.05 * initRadius / dRadius ;
      }

      x = _delta.X / GetPixelSize().X ;
      x = Math.Abs( 2 * x * wndXSize / windowWidth ) * factor ;
      
      y = _delta.Y / GetPixelSize().Y ;
      y = Math.Abs( 2 * y * wndXSize / windowWidth ) * factor ;
      
      // With vertical exaggeration above 1 and a tilted view, the forward step is divided by
      // zFactor * sin(spinX), which damps it.
      if( ( zFactor > 1 ) &&
          ( spinX != 0 ) ) {
        y = y / Math.Abs( zFactor * LorlaRel.RTL.__Global.Sin( LorlaRel.RTL.__Global.DegToRad( this.spinX ) ) ) ;
      }

      if( _delta.X > 0 ) {
        dTurn = dTurn + x * LorlaRel.RTL.__Global.Cos( LorlaRel.RTL.__Global.DegToRad( this.spinZ ) ) ;
        dFly = dFly - x * LorlaRel.RTL.__Global.Sin( LorlaRel.RTL.__Global.DegToRad( this.spinZ ) ) ;
      }
      else {
        dTurn = dTurn - x * LorlaRel.RTL.__Global.Cos( LorlaRel.RTL.__Global.DegToRad( this.spinZ ) ) ;
        dFly = dFly + x * LorlaRel.RTL.__Global.Sin( LorlaRel.RTL.__Global.DegToRad( this.spinZ ) ) ;
      }

      if( _delta.Y > 0 ) {
        // A forward drag is split by the tilt. The horizontal part moves dTurn/dFly, and the
        // vertical part (zUnit * y * sin(spinX)) moves the reference point offset.
        dTurn = dTurn - y * LorlaRel.RTL.__Global.Cos( LorlaRel.RTL.__Global.DegToRad( this.spinZ + 90 ) ) * LorlaRel.RTL.__Global.Sin( LorlaRel.RTL.__Global.DegToRad( 90 - this.spinX ) ) ;
        dFly = dFly + y * LorlaRel.RTL.__Global.Sin( LorlaRel.RTL.__Global.DegToRad( this.spinZ + 90 ) ) * LorlaRel.RTL.__Global.Sin( LorlaRel.RTL.__Global.DegToRad( 90 - this.spinX ) ) ;
        SetReferencePointOffset(
          GetReferencePointOffset() + zUnit * y * LorlaRel.RTL.__Global.Cos( LorlaRel.RTL.__Global.DegToRad( 90 - this.spinX ) )
        ) ;

      }
      else {
        dTurn = dTurn + y * LorlaRel.RTL.__Global.Cos( LorlaRel.RTL.__Global.DegToRad( this.spinZ + 90 ) ) * LorlaRel.RTL.__Global.Sin( LorlaRel.RTL.__Global.DegToRad( 90 - this.spinX ) );
        dFly = dFly - y * LorlaRel.RTL.__Global.Sin( LorlaRel.RTL.__Global.DegToRad( this.spinZ + 90 ) ) * LorlaRel.RTL.__Global.Sin( LorlaRel.RTL.__Global.DegToRad( 90 - this.spinX ) );
        SetReferencePointOffset(
          GetReferencePointOffset() - zUnit * y * LorlaRel.RTL.__Global.Cos( LorlaRel.RTL.__Global.DegToRad( 90 - this.spinX ) )
        ) ;
      }
    }

    /// <summary>
    /// Translate.
    /// </summary>
    public void Move3D(
      DRAROVEL_Point3D _delta
    ) {
      if( _delta.X != 0 ) {
        // The delta is scaled by the ratio of the rough extent width to the grid width. X moves
        // dTurn in the opposite direction.
        this.dTurn = this.dTurn - _delta.X * ( roughExtent.XMax - roughExtent.XMin ) / ( gridsExt.XMax - gridsExt.XMin ) ;
      }

      if( _delta.Y != 0 ) {
        this.dFly = this.dFly + _delta.Y * ( roughExtent.XMax - roughExtent.XMin ) / ( gridsExt.XMax - gridsExt.XMin ) ;
      }
    }

    /// <summary>
    /// Rotate.
    /// </summary>
    public void Rotate3D(
      DRAROVEL_Point3D _delta
    ) {
      if( _delta.X != 0 ) {
        this.spinX = this.spinX + LorlaRel.RTL.__Global.RadToDeg( _delta.X ) ;
      }
      // The angle is wrapped and then clamped. spinX never stays negative, and with AboveHorizon
      // it is capped at 90.
      this.spinX = this.truncateTo360 ( this.spinX ) ;

      if( this.spinX < 0 ) {
        this.spinX = 0 ;
      }

      if( ( this.viewRestriction == DRAROVEL_Viewer3DViewRestriction.AboveHorizon ) &&
          ( this.spinX > 90 ) ) {
        this.spinX = 90 ;
      }

      if( _delta.Y != 0 ) {
        this.spinY = this.spinY + LorlaRel.RTL.__Global.RadToDeg( _delta.Y ) ;
      }
      this.spinY = this.truncateTo360 ( this.spinY ) ;

      // spinY is clamped to -90..90 after wrapping.
      if( this.spinY < -90 ) {
        this.spinY = -90 ;
      }

      if( this.spinY > 90 ) {
        this.spinY = 90 ;
      }

      if( _delta.Z != 0 ) {
        this.spinZ = this.spinZ + LorlaRel.RTL.__Global.RadToDeg( _delta.Z ) ;
      }
      this.spinZ = this.truncateTo360 ( this.spinZ ) ;
    }
    /// <summary>
    /// Lock timer.
    /// </summary>
    /// <param name="_value">
    /// Lock.
    /// </param>
    public void LockTimer(
      bool     _value
    ) {
      // bArrow always mirrors arrowNavigation, whatever _value is.
      timerCallTimer.Enabled = _value ;

      if( !arrowNavigation ) {
        bArrow = false ;
      }
      else {
        bArrow = true ;
      }
    }

    /// <summary>
    /// Lock renderer.
    /// </summary>
    public void Lock(
    ) {
      generalLock++ ;
    }

    /// <summary>
    /// Unlock renderer.
    /// </summary>
    public void Unlock(
    ) {
      generalLock-- ;
      // The counter never drops below 0, so an extra Unlock does no harm. Repaint happens only
      // when the count reaches 0.
      if( generalLock < 0 ) {
        generalLock = 0 ;
      }

      if( generalLock == 0 ) {
        Repaint() ;
      }
    }

    /// <summary>
    /// Convert a screen point to 3D map coordinates.
    /// </summary>
    /// <returns>
    /// Map coordinates.
    /// </returns>
    public DRAROVEL_Point3D ScreenToMap3D(
      System.Drawing.Point _pt
    ) {
      DRAROVEL_Point3D ptg;
      DRAROVEL_LayerAbstract tmpLayer ;
      DRAROVEL_ShapeAbstract tmpShape;
      int p;
       
      DRAROVEL_Point3D ptgn = new DRAROVEL_Point3D();
      ptg = ptgn ;

      tmpShape = null;
      p = 0;
      tmpLayer = null ;

      DRAROVEL_Point3D res ;
      res.X = 0 ;
      res.Y = 0 ;
      res.Z = 0 ;
      // Precision 0 with the last flag false. If nothing is hit, the result stays at 0,0,0.
      if( Select3DObject(_pt, 0, ref tmpLayer, ref ptg, ref tmpShape, ref p, false ) )
      {
        res = ptg ;
      }

      // M is always 0.
      res.M = 0 ;
      return res;
    }

    /// <summary>
    /// Get absolute value of the radius.
    /// </summary>
    /// <param name="_value">
    /// Radius.
    /// </param>
    public void SetRadius(
      double _value
    ) {
      // _value divides the radius. A value of 0 is ignored, and so is any result below 0.5.
      // Example: a radius of 3 with a value of 4 gives 0.75, which is accepted. A value of 10
      // gives 0.3, which is rejected.
      if( _value == 0 ) {
        return;
      }

      if( ( dRadius/_value ) < 0.5 ) {
        return ;
      }

      dRadius = dRadius / _value ;
    }
    /// <summary>
    /// Store the point of the mouse before navigation.
    /// </summary>
    /// <param name="_value">
    /// Mouse position.
    /// </param>
    public void StoreMousePos(
      System.Drawing.Point _value
    ) {
      lastMouseDownPos = _value;
    }

    /// <summary>
    /// Change a point of the camera rotation.
    /// </summary>
    public void ChangeRotationPoint( System.Drawing.Point _pt ) {
      if( !newTransform ) {
        return ;
      }

      // The flag is held only for the duration of the pick, and the returned point is discarded.
      changeRotPoint = true ;
      ScreenToMap3D( _pt ) ;
      changeRotPoint = false ;
    }

    /// <summary>
    /// Generate a new change a point of the camera rotation.
    /// </summary>
    public void NewRotationPoint( bool _value ) {
      adjustTransformSetting( _value ) ;
    }
    /// <summary>
    /// Reset the camera position.
    /// </summary>
    public void ResetView() {
      this.dTurn          = this.initTurn ;
      this.dFly           = this.initFly ;
      this.dRadius        = this.initRadius ;

      this.basicEyeAt.X = 0 ;
      this.basicEyeAt.Y = ( float )0.01 ;
      this.basicEyeAt.Z = ( float )this.dRadius ;

      this.basicEyeTo.X = 0 ;
      this.basicEyeTo.Y = 0 ;
      this.basicEyeTo.Z = 0 ;
      this.zEyeTo       = 0 ;

      this.zOffset    = 0 ;

      this.spinX = 0 ;
      this.spinY = 0 ;
      this.spinZ = 0 ;
      this.cspinX = 0 ;

      this.zFactor      = 1 ;
      this.mFactor      = 1 ;

      this.cameraFocus = 50 ;
      // Example: a focus of 50 gives 1700 / 55^0.89 - 2, about 46 degrees, with a half angle of
      // about 23.
      this.cameraViewAngle = 1700 / LorlaRel.RTL.__Global.Power( this.cameraFocus + 5, 0.89 ) - 2 ;
      this.cameraHalfViewAngle = 0.5 * this.cameraViewAngle ;

      this.cameraPosition.Y = 180 ;

      // The ignore and cut limits are restored before the repaint.
      this.setIgnoreCutValues() ;

      this.Repaint() ;
    }

    /// <summary>
    /// Return height of DEM below the point of view.
    /// </summary>
    /// <returns>
    /// Height of DEM,
    /// </returns>
    public double GetPointOnDEM() {
      double yOut, xOut, height;
      DRAROVEL_Point3D TraceToOrigPt;
      int rowP, colP;
      DRAROVEL_Extent hrez;
      double dtr;

      if( this.noDem ) {
        dtr = 0.0 ;
        return dtr;
      }

      // A rough extent with zero width yields 0, as does the case with no DEM.
      if( this.roughExtent.XMin == this.roughExtent.XMax ) {
        dtr = 0.0;
        return dtr;
      }

      hrez = this.traceExtent ;

      TraceToOrigPt = GetOriginPoint() ;

      // These are the fractions of the origin point across the trace extent. yOut comes from X and
      // xOut from Y. The column is counted from the opposite edge. Example: with demFrameSize 100
      // and the origin at the centre, column and row are both 50.
      yOut = ( hrez.XMax - TraceToOrigPt.X ) / ( hrez.XMax - hrez.XMin ) ;
      xOut = ( hrez.YMax - TraceToOrigPt.Y ) / ( hrez.YMax - hrez.YMin ) ;

      colP = ( int )( this.demFrameSize
        - LorlaRel.RTL.__Global.TruncS( yOut *
        this.demFrameSize ) ) ;
      rowP = ( int )LorlaRel.RTL.__Global.TruncS( xOut * this.demFrameSize ) ;
      // The last row and column count as outside, so they fall back to defaultZ.
      if( rowP < 0 ||
          rowP >= this.demFrameSize - 1 ||
          colP < 0 ||
          colP >= this.demFrameSize - 1
      ) {
        height = this.defaultZ ;

      }
      else {
        height = this.zValue( colP, rowP ) ;

      }

      // Raw grid height is converted to map units and raised by zLevel.
      dtr = height * this.zUnit / this.zScaleFactor +
            this.zLevel ;

      return dtr;
    }

    /// <summary>
    /// Return FPS.
    /// </summary>
    /// <returns>
    /// Actual FPS,
    /// </returns>
    public int GetFps() {
      int res = iFps ;

      return res ;
    }
    /// <summary>
    /// Select a shape on a layer for specified point of view.
    /// </summary>
    /// <param name="_pt">
    /// Mouse position.
    /// </param>
    /// <param name="_prec">
    /// Locate precision.
    /// </param>
    /// <returns>
    /// Located shape.
    /// </returns>
    public DRAROVEL_ShapeAbstract Locate( System.Drawing.Point _pt, int _prec ) {
      DRAROVEL_LayerAbstract tmpLayer;
      DRAROVEL_ShapeAbstract tmpShape;
      DRAROVEL_Point3D tmpValue;
      int tmpId;

      tmpShape = null;
      tmpValue = new DRAROVEL_Point3D() ;
      tmpId = 0;
      tmpLayer = null;

      Select3DObject( _pt, _prec, ref tmpLayer, ref tmpValue, ref tmpShape, ref tmpId, true ) ;

      DRAROVEL_ShapeAbstract res = tmpShape ;

      return res ;
    }
    /// <summary>
    /// Select a shape on a layer for specified point of view.
    /// </summary>
    /// <param name="_pt">
    /// Mouse position.
    /// </param>
    /// <param name="_prec">
    /// Locate precision.
    /// </param>
    /// <param name="_layer">
    /// Layer on which shape is located.
    /// </param>
    /// <param name="_ptg">
    /// XYZ located coordinates.
    /// </param>
    /// <param name="_shp">
    /// Located shape.
    /// </param>
    /// <param name="_part">
    /// Located part.
    /// </param>
    /// <returns>
    /// Info about locating.
    /// </returns>
    public bool Locate3D(
      System.Drawing.Point    _pt,
      int               _prec,
      ref DRAROVEL_LayerAbstract        _layer,
      ref DRAROVEL_Point3D         _ptg,
      ref DRAROVEL_ShapeAbstract    _shp,
      ref int _part
    ) {
      bool res = Select3DObject( _pt, _prec, ref _layer, ref _ptg, ref _shp, ref _part, true ) ;

      return res ;
    }

    /// <summary>
    /// Mark selected shape on a layer
    /// </summary>
    /// <param name="_layer">
    /// Layer on which shape is located.
    /// </param>
    /// <param name="_shpid">
    /// Id of selected shape.
    /// </param>
    /// <param name="_part">
    /// Selected part.
    /// </param>
    /// <param name="_color">
    /// Color.
    /// </param>
    /// <param name="_update">
    /// Update window flag.
    /// </param>
    public void MarkShape(
      DRAROVEL_Layer                  _layer,
      int                   _shpid,
      int                   _part,
      DRAROVEL_Color            _color,
      bool                  _update
    ) {
      markSelShape( _layer, _shpid, _part, _color, true, _update ) ;
      }

    /// <summary>
    /// Unmark selected shape
    /// </summary>
    /// <param name="_layer">
    /// Layer on which shape is located.
    /// </param>
    /// <param name="_shpid">
    /// Id of selected shape.
    /// </param>
    /// <param name="_update">
    /// Update window flag.
    /// </param>
    public void UnMarkShape(
      DRAROVEL_Layer            _layer,
      int                   _shpid,
      bool                  _update
    ) {
      markSelShape( _layer, _shpid, -1, DRAROVEL_Color.FromARGB( 255, 255, 255, 255 ), false, _update ) ;
    }

    /// <summary>
    /// Update a view after locating shapes.
    /// </summary>
    public void UpdateAllSelectedObjects() {
      int i;
      int j, k;
      bool tmpBool;
      DRAROVEL_LayerVector tmpSubLayer;
      long tmpLongWord1;
      long tmpLongWord2;

      tmpBool = true;

      // For each vector layer, every buffered shape that is marked is first unmarked. Consecutive
      // duplicate uids are skipped. Then the layer's current SelectedList is marked. Both steps
      // pass update false, so the repaint happens once at the end.
      for( i = 0; i <= oGIS.Items.Count - 1; i++ ) {
        if( !(oGIS.Items[i] is DRAROVEL_LayerVector) ) {
          continue;
        }

        tmpSubLayer = oGIS.Items[i] as DRAROVEL_LayerVector;
        for( j = 0; j <= bufSelInfoCounter - 1; j++ ) {
          if( arBufSelInfo[j].Layer == tmpSubLayer ) {
            tmpLongWord1 = -1;
            for( k = 0; k <= arBufSelInfo[j].ShpInfo.Count - 1; k++ ) {
              if( arBufSelInfo[j].ShpInfo[k].Selected == tmpBool ) {
                tmpLongWord2 = arBufSelInfo[j].ShpInfo[k].Uid;
                if( tmpLongWord1 != tmpLongWord2 ) {
                  markSelShape( tmpSubLayer, ( int )tmpLongWord2, -1, DRAROVEL_Color.FromARGB( 255, 255, 255, 255 ), false,  false );
                  tmpLongWord1 = tmpLongWord2;
                }
              }
            }
          }
        }

        for( k = 0; k <= tmpSubLayer.SelectedList.Count - 1; k++ ) {
          tmpLongWord2 = tmpSubLayer.SelectedList[k];
          markSelShape( tmpSubLayer, ( int )tmpLongWord2, -1, oGIS.SelectionGisColor, true, false ) ;
        }
      }

      Repaint() ;
    }

    /// <summary>
    /// Update whole map.
    /// </summary>
    public void UpdateWholeMap() {
      // While the map refresh is locked, only a repaint happens. Otherwise the navigation timer is
      // stopped before the rerender.
      if( MapRefreshLock ) {
        Repaint() ;
        return ;
      }

      timerCallTimer.Enabled = false ;
      ReRender() ;
    }

    /// <summary>
    /// Update whole map.
    /// </summary>
    public void UpdateTopmost() {
      bPartialUpdate = true ;
      Repaint() ;
    }

    /// <summary>
    /// Redraw screen.
    /// </summary>
    public void Repaint() {
      // In label mode, labelMode stays true after the repaint only for renderer 4, which also
      // draws immediately.
      if( labelModeEx ) {
        labelMode = true;

        oViewer.ControlRepaint() ;

        if( renderer3D == 4 ) {
          oViewer.Draw() ;
        }
        else {
          labelMode = false;
        }
      }
      else {
        oViewer.ControlRepaint() ;
      }
    }

    /// <summary>
    /// 3D detail mode extent factor.
    /// </summary>
    public double DemDetailExtentFactor {
      get
      {
        return getDetailCoeff();
      }
      set
      {
        setDetailCoeff( value );
      }

    }


    /// <summary>
    /// 3D draft mode extent factor.
    /// </summary>
    public double DemDraftExtentFactor {
      get
      {
        return getRoughCoeff();
      }
      set
      {
        setRoughCoeff( value );
      }

    }


    /// <summary>
    /// Vector layer 3D zoom out range.
    /// </summary>
    public double VectorExtentFactor {
      get
      {
        return getVectorCoeff();
      }
      set
      {
        setVectorCoeff( value );
      }

    }


    /// <summary>
    /// Enable or disable vector simplification.
    /// </summary>
    public bool VectorSimplification {
      get
      {
        return getVectorSimplification() ;
      }
      set
      {
        setVectorSimplification( value ) ;
      }

    }
  }
}
