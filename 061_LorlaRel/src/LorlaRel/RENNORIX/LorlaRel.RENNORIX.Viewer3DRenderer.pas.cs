namespace LorlaRel.RENNORIX
{
  using System;
  using System.Linq ;
  using System.Drawing ;
  using LorlaRel.RENNORIX;
  using LorlaRel.RTL;

  ///<summary>
  /// Abstract base class for all 3D renderers.
  /// </summary>
  public abstract partial class DRAROVEL_Renderer3DAbstract : DRAROVEL_ObjectDisposable {
    public event System.EventHandler UpdateEvent
    {
      add    
      {
        updateEventHandler +=
          ((System.EventHandler)(value)) ;
      }
      remove
      {
        updateEventHandler -=
          ((System.EventHandler)(value)) ;
      }
    }

   #region Constructor

    /// <summary>
    /// Constructor.
    /// </summary>
    public DRAROVEL_Renderer3DAbstract(
      ) :base(
      )
    {
      bTerrainAt = false ;
      oPolyRoof = null ;

    // The timer starts disabled and fires taskTimer every 1500 ms once it is enabled.
    timerCallTimer = new LorlaRel.RTL.DRAROVEL_Timer();
    timerCallTimer.Interval = 1500;
    timerCallTimer.OnTimer += new LorlaRel.RTL.TNotifyEvent(taskTimer);
    timerCallTimer.Enabled = false;

    inPaint = false ;
    inPaint1 = false ;
    windowSizeChanged = false ;
    }
   #endregion

   #region Internal Functions

    /// <summary>
    /// Builds a thick line strip from the line vertices.
    /// </summary>
    protected internal void make3dLine(
      int _size,
      int _k,
      ref DRAROVEL_Renderer3DVertex[] _cbuffer,
      ref DRAROVEL_Renderer3DVertex[] _pardata,
      double _px
    )
    {
      double width;
      int idx, back, front, cnt;
      double x0, y0, x1, y1, x2, y2;
      double ax = 0, ay = 0, bx = 0, by = 0;
      bool closed;

      // Only X and Y take the offset position. Z and color always come from the source vertex, so
      // the strip follows the original height and coloring.
      void putVertex( DRAROVEL_Renderer3DVertex[] _buf, int _at, double _x, double _y,
                      DRAROVEL_Renderer3DVertex _src )
      {
        _buf[_at].P.X = (float)_x;
        _buf[_at].P.Y = (float)_y;
        _buf[_at].P.Z = _src.P.Z;
        _buf[_at].Color = _src.Color;
      }

      cnt = _k;
      // Fewer than four entries give less than two points, so there is no segment to widen.
      if( cnt < 4 )
        return;

      // Half-width is not applied here; the full width goes to lineBufPnts, which places the left
      // and right offset points (ax, ay) and (bx, by).
      width = 1.0 * _px * _size;
      // The front side fills the buffer upward from 0 and the back side fills it downward from
      // cnt*2+1, so _cbuffer must hold at least cnt*2+2 vertices.
      back  = cnt * 2 + 1;
      idx   = -1;
      front = 0;

      // The strip counts as closed only when the first and last entries match exactly in X and Y.
      // Then the corners at both ends are mitred against the point on the other end instead of
      // being squared off.
      closed = ( _pardata[0].P.X == _pardata[cnt - 1].P.X ) &&
               ( _pardata[0].P.Y == _pardata[cnt - 1].P.Y );

      // Points are read from the odd entries (idx+1, idx+3, idx+5), so each step moves idx by two.
      // Each step emits two vertices at the front and two at the back.
      while( idx < cnt - 2 )
      {
        // This is the start cap. It runs once and then sets idx to -2, so the +2 below brings idx
        // back to 0. The first point is then handled again by a later branch as an ordinary joint.
        if( idx == -1 )
        {
          idx = 0;
          x1 = _pardata[idx + 1].P.X;
          y1 = _pardata[idx + 1].P.Y;
          x2 = _pardata[idx + 3].P.X;
          y2 = _pardata[idx + 3].P.Y;
          if( closed )
          {
            x0 = _pardata[cnt - 3].P.X;
            y0 = _pardata[cnt - 3].P.Y;
          }
          else
          {
            // For an open line the missing previous point is mirrored through the first point, so
            // the first corner is square. For example, x1 = 10 and x2 = 14 give x0 = 6.
            x0 = 2.0 * x1 - x2;
            y0 = 2.0 * y1 - y2;
          }
          lineBufPnts( x0, y0, x1, y1, x2, y2, width, ref ax, ref ay, ref bx, ref by );

          // The first point goes out twice on each side of the front (bx and ax) to open the
          // strip. The back gets the matching pair in reverse order.
          putVertex( _cbuffer, front++, bx, by, _pardata[idx]     );
          putVertex( _cbuffer, front++, bx, by, _pardata[idx + 1] );
          putVertex( _cbuffer, front++, ax, ay, _pardata[idx]     );
          putVertex( _cbuffer, front++, ax, ay, _pardata[idx + 1] );
          putVertex( _cbuffer, back--,  bx, by, _pardata[idx + 1] );
          putVertex( _cbuffer, back--,  bx, by, _pardata[idx]     );
          idx = idx - 2;
        }
        else if( idx == cnt - 4 )
        {
          x0 = _pardata[idx + 1].P.X;
          y0 = _pardata[idx + 1].P.Y;
          x1 = _pardata[idx + 3].P.X;
          y1 = _pardata[idx + 3].P.Y;
          if( closed )
          {
            // On a closed line the end corner is mitred against the second point (entry 3), which
            // matches the start corner that used entry cnt-3.
            x2 = _pardata[3].P.X;
            y2 = _pardata[3].P.Y;
          }
          else
          {
            // For an open line the missing next point is mirrored through the last point, which
            // gives a square end. For example, x0 = 6 and x1 = 10 give x2 = 14.
            x2 = 2.0 * x1 - x0;
            y2 = 2.0 * y1 - y0;
          }
          lineBufPnts( x0, y0, x1, y1, x2, y2, width, ref ax, ref ay, ref bx, ref by );

          putVertex( _cbuffer, front++, ax, ay, _pardata[cnt - 2] );
          putVertex( _cbuffer, front++, ax, ay, _pardata[cnt - 1] );
          putVertex( _cbuffer, back--,  bx, by, _pardata[cnt - 1] );
          putVertex( _cbuffer, back--,  bx, by, _pardata[cnt - 2] );
        }
        else
        {
          x0 = _pardata[idx + 1].P.X;
          y0 = _pardata[idx + 1].P.Y;
          x1 = _pardata[idx + 3].P.X;
          y1 = _pardata[idx + 3].P.Y;
          x2 = _pardata[idx + 5].P.X;
          y2 = _pardata[idx + 5].P.Y;
          lineBufPnts( x0, y0, x1, y1, x2, y2, width, ref ax, ref ay, ref bx, ref by );

          putVertex( _cbuffer, front++, ax, ay, _pardata[idx + 2] );
          putVertex( _cbuffer, front++, ax, ay, _pardata[idx + 3] );
          putVertex( _cbuffer, back--,  bx, by, _pardata[idx + 3] );
          putVertex( _cbuffer, back--,  bx, by, _pardata[idx + 2] );
        }
        idx = idx + 2;
      }
    }

    /// <summary>
    /// Rotates a point by given angles and moves it by a vector.
    /// </summary>
    protected internal DRAROVEL_Point3D getNewPntPosition(
      DRAROVEL_Point3D _pnt,
      double _rx,
      double _ry,
      double _rz,
      DRAROVEL_Point3D _vec
    )
    {
      // The point is rotated around X, then Y, then Z, and only then translated. Changing this
      // order changes the result.
      TRotationData rot;
      DRAROVEL_Point3D ptg;

      rot = default( TRotationData );
      LorlaRel.RTL.__Global.SinCos( _rx, ref rot.s1, ref rot.c1 );
      LorlaRel.RTL.__Global.SinCos( _ry, ref rot.s2, ref rot.c2 );
      LorlaRel.RTL.__Global.SinCos( _rz, ref rot.s3, ref rot.c3 );

      rot.X = _pnt.X;
      rot.Y = _pnt.Y;
      rot.Z = _pnt.Z;
      ptg = rotateAroundX( ref rot );

      rot.X = ptg.X;
      rot.Y = ptg.Y;
      rot.Z = ptg.Z;
      ptg = rotateAroundY( ref rot );

      rot.X = ptg.X;
      rot.Y = ptg.Y;
      rot.Z = ptg.Z;
      ptg = rotateAroundZ( ref rot );

      ptg.X = ptg.X + _vec.X;
      ptg.Y = ptg.Y + _vec.Y;
      ptg.Z = ptg.Z + _vec.Z;
      return ptg;
    }

    /// <summary>
    /// Check if window size has changed.
    /// </summary>
    protected internal bool checkWindowSize()
    {
      bool Result;

      if( ( oldwindowWidth != windowWidth ) || ( oldwindowHeight != windowHeight ) )
        Result = true;
      else
        Result = false;

      return Result;
    }

    /// <summary>
    /// Converts a color into texture coordinates.
    /// </summary>
    protected internal void colorToTexture(
      uint _cl,
      ref float _t1,
      ref float _t2
    )
    {
      // This packs a color into a 512 x 512 lookup texture. Each 8-bit channel is cut to 6 bits
      // (0..63), so idx runs from 0 to 262143, which is 512*512 - 1.
      byte r, g, b;
      int idx;

      r = (byte)LorlaRel.RTL.__Global.TruncS( (int)( ( _cl >> 16 ) & 0xFF ) / 4.0 );
      g = (byte)LorlaRel.RTL.__Global.TruncS( (int)( ( _cl >> 8  ) & 0xFF ) / 4.0 );
      b = (byte)LorlaRel.RTL.__Global.TruncS( (int)(   _cl         & 0xFF ) / 4.0 );

      idx = r + g * 64 + b * 4096;
      // idx / 512 is integer division and picks the row. idx % 512 picks the column. Adding 0.5
      // samples the texel centre. For example, pure red gives r = 63 and idx = 63, so t1 = 0.5/512
      // and t2 = 63.5/512.
      _t1 = (float)( ( 0.5 + idx / 512 ) / 512.0 );
      _t2 = (float)( ( 0.5 + idx % 512 ) / 512.0 );
    }

    /// <summary>
    /// Calculates pixel size for printing.
    /// </summary>
    protected internal double getPrinterPixelSize(
      double _radius
    )
    {
      double Result;

      // This is the world size of one screen pixel at distance _radius. It is rescaled only when a
      // print bitmap is in use.
      Result = _radius * LorlaRel.RTL.__Global.Tan( LorlaRel.RTL.__Global.DegToRad( cameraHalfViewAngle ) ) / windowHeight;
      if( printBmpImgSize != 0 )
      {
        // The value is scaled from the 4096 render size to the print output height, then from 600
        // dpi to the print PPI, then from 96 dpi to the viewer PPI.
        Result = 0.9 * ( Result * 4096.0 / printBmpOutSize.Y );
        Result = Result * printBmpPPI / 600.0;
        Result = Result * 96.0 / oGIS.PPI;
      }
      return Result;
    }

    /// <summary>
    /// Set default Z value.
    /// </summary>
    protected internal void setDefaultZ()
    {
      defaultZ = (float)( zScaleFactor * ( zMin - zLevel ) / zUnit );
    }

    /// <summary>
    /// Set level of detail.
    /// </summary>
    protected internal void setLod()
    {
      // This finds the smallest lod for which demFrameSize / 2^lod drops below 256. For
      // demFrameSize = 1024 the loop stops after testing step 8 (128), and the final decrement
      // leaves lod = 3 while lodStep stays 8.
      lod = 0;
      do
      {
        lodStep = (int)LorlaRel.RTL.__Global.TruncS( LorlaRel.RTL.__Global.Power( 2.0, lod * 1.0 ) );
        lod++;
      } while( !( (double)demFrameSize / lodStep < 256.0 ) );
      // The loop always runs one increment too far, so this undoes it. Afterward lodStep equals
      // 2^lod.
      lod--;
    }
   #endregion

   #region External Functions

    /// <summary>
    /// Initialize all 3D variables, supposed to be used during the initialization of the 3DViewer.
    /// </summary>
    /// <param name="_cutextent">
    /// initial ignored area
    /// </param>
    /// <param name="_visibleextent">
    /// initial extent for 3D environment
    /// </param>
    /// <param name="_gis">
    /// pointer to the 2D GIS object, this connection is needed to be able to get all necessary information from the 2D window
    /// </param>
    /// <param name="_viewer">
    /// pointer to the 3DGIS_Viewer object this connection is needed to be able to send information to the Viewer window layer
    /// </param>
    public virtual void SetInitValues(
      DRAROVEL_Extent _cutextent,
      DRAROVEL_Extent _visibleextent,
      IGIS_Viewer _gis  ,
      IGIS_Viewer3D _viewer
    )
    {
      DRAROVEL_Extent ext;
      double d_max;
      double d_half = 0;
      int i_cols, i_rows;
      uint transp;

      // Existing rows are kept only if their width already equals _size. Otherwise every row is
      // reallocated, so the grid always ends up _size by _size.
      void resizeGrid( ref float[][] _grid, int _size )
      {
        int old = 0;
        if( _grid != null )
          old = _grid.Length;
        if( ( old > 0 ) && ( _grid[0].Length != _size ) )
          old = 0;
        System.Array.Resize( ref _grid, _size );
        for( int n = old; n < _size; n++ )
          System.Array.Resize( ref _grid[n], _size );
      }

      oGIS = _gis;
      oViewer = _viewer;
      initScaleAsFloat = oGIS.ScaleAsFloat;
      initZoom = oGIS.Zoom;

      windowWidth  = getWindowSize().X;
      windowHeight = getWindowSize().Y;
      oldwindowWidth  = windowWidth;
      oldwindowHeight = windowHeight;

      // An identical cut extent and visible extent turn on mustAdjust.
      if( ( _cutextent.XMin == _visibleextent.XMin ) &&
          ( _cutextent.YMin == _visibleextent.YMin ) &&
          ( _cutextent.XMax == _visibleextent.XMax ) &&
          ( _cutextent.YMax == _visibleextent.YMax ) )
        mustAdjust = true;
      else
        mustAdjust = false;

      newTransform = false;
      changeRotPoint = false;
      transpPrior = DRAROVEL_Viewer3DTransparencyPriority.Auto;
      texDir = true;
      texMode = true;
      viewRestriction = DRAROVEL_Viewer3DViewRestriction.AboveHorizon;
      shadowsLevel = 0.4f;
      imageTexture = true;
      preciseSwitch = false;
      referenceMode = DRAROVEL_Viewer3DReferenceLevelMode.AboveZero;
      referencePointMode = DRAROVEL_Viewer3DReferenceMode.Highest;
      referencePointOffset = 0;
      bReferencePointLocked = false;
      bIgnoreEllipsoidHeight = false;
      bHeightAdjusted = false;
      heightFactor = 1;
      heightOffset = 0;
      bTrace = false;
      generalLock = 0;
      lockReadingData = 0;
      lightSwitch = false;
      bLightsUpdated = false;
      vectorEdges = false;
      drawTransparent = true;
      bTransparentUpdated = false;
      demWall = DRAROVEL_Viewer3DDemWall.Texture;
      baseSize = 100;
      detailCoeff = 1.5;
      roughCoeff = 3;
      vectorCoeff = 2;
      zDEMNormCoeff = 1;
      initDetailCoeff = detailCoeff;
      initRoughCoeff = roughCoeff;
      initVectorCoeff = vectorCoeff;
      bFastMode = false;
      bVectorSimplification = true;
      iVectorSmartSize = 2;
      cameraFocus = 50;
      // With cameraFocus = 50 this gives a field of view of about 46 degrees.
      cameraViewAngle = 1700.0 / LorlaRel.RTL.__Global.Power( cameraFocus + 5.0, 0.89 ) - 2.0;
      cameraHalfViewAngle = 0.5 * cameraViewAngle;

      // The extreme sentinels make any real value from layersRangeSetting replace them: zLevel is
      // pushed down and zLevelMax up.
      d_max = 3.4e+38;
      gridsExt = __Global.GisExtent( d_max, d_max, -d_max, -d_max );
      zLevel = 3.4e+38;
      zLevelMax = -3.4e+38;
      dIgnoreBelow = -1e+18;
      dCutBelow = -1e+18;
      zMin = 0;
      xDemSize = 3.4e+38;
      yDemSize = 3.4e+38;
      noDataValue = -99999;
      noDem = true;
      noImg = true;
      demTransparency = 255;
      curDemTransp = 255;
      bFirstRange = true;
      bAO = 0;
      rangeMinValue = 3.4e+38;
      rangeMaxValue = -3.4e+38;
      exExtent = _visibleextent;

      // This must run after the sentinels above are set and before zLevel is used below, because
      // it fills in the z and range values from the layers.
      layersRangeSetting( true );

      if( zLevel < -1e+37 )
      {
        zLevel = 0;
        zLevelMax = 0;
      }

      curVLListSize = curVLSize;

      // A cut extent with zero width or height counts as unset, and the visible extent is used
      // instead.
      if( ( _cutextent.XMin == _cutextent.XMax ) || ( _cutextent.YMin == _cutextent.YMax ) )
        ext = _visibleextent;
      else
        ext = _cutextent;

      gridsExt = ext;
      exExtent = ext;

      // With no DEM the scene is flat at zero. The cell size is the extent divided by baseSize,
      // which gives 100 cells per axis.
      if( noDem )
      {
        exExtent = ext;
        zLevel = 0;
        zLevelMax = 0;
        gridsExt = exExtent;
        xDemSize = ( exExtent.XMax - exExtent.XMin ) / baseSize;
        yDemSize = ( exExtent.YMax - exExtent.YMin ) / baseSize;
        isolineGap = 0;
        flood.Level = 1;
      }

      zMin = zLevel;
      zLevelMin = zLevel;

      solidWallColor = DRAROVEL_Color.FromARGB( 255, 100, 100, 100 );
      isolineColor   = DRAROVEL_Color.FromARGB( 255, 249, 170, 6 );
      edgesColor     = DRAROVEL_Color.FromARGB( 255, 64, 64, 64 );

      if( !noDem )
      {
        if( zLevelMax == zLevelMin )
          isolineGap = 1;
        else
        {
          // The isoline gap is a power of ten about one order below the height range, with at most
          // 50 lines. For example, a range of 350 gives a gap of 10 (35 lines), and a range of 800
          // gives 10, which is then raised to 100.
          isolineGap = 1.0 * LorlaRel.RTL.__Global.TruncS( LorlaRel.RTL.__Global.Log10( zLevelMax - zLevelMin ) - 1.0 );
          isolineGap = LorlaRel.RTL.__Global.Power( 10.0, isolineGap );
          if( ( zLevelMax - zLevelMin ) / isolineGap > 50 )
            isolineGap = 10 * isolineGap;
        }
      }

      flood.Active = false;
      flood.Level = zLevel;
      flood.Color = DRAROVEL_Color.FromRGB( 0, 0, 255 );
      flood.Transparency = 70;

      if( ( !noImg ) && noDem )
        basePlane.Active = false;
      else
        basePlane.Active = true;

      basePlane.Level = 0;
      basePlane.Transparency = 70;
      // 70% of 255 truncates to 178, which is the alpha value used for the base plane colors.
      transp = (uint)LorlaRel.RTL.__Global.TruncS( basePlane.Transparency / 100.0 * 255.0 );
      basePlane.BackgroundColor = DRAROVEL_Color.FromARGB( (byte)transp, 60, 60, 60 );
      basePlane.GridColor = DRAROVEL_Color.FromARGB( (byte)transp, 255, 255, 255 );

      setZUnit();
      updateLayerExistance();
      setIgnoreCutValues();

      // These ratios assume a non-zero extent width and window width.
      grdRatio = ( gridsExt.YMax - gridsExt.YMin ) / ( gridsExt.XMax - gridsExt.XMin );
      scrRatio = 1.0 * windowHeight / windowWidth;
      adjustRatio = scrRatio;

      xMin = -baseSize;
      xMax =  baseSize;
      yMin = -baseSize * grdRatio;
      yMax =  baseSize * grdRatio;

      if( noImg && noDem )
      {
        vertexBufferSize = 512;
        enDemCachedSize = DRAROVEL_Viewer3DDemCacheSize.Medium;
      }
      else
      {
        // The buffer follows the larger window side times detailCoeff and is capped at 2048.
        vertexBufferSize = (int)LorlaRel.RTL.__Global.TruncS( detailCoeff * LorlaRel.RTL.__Global.Max( windowWidth, windowHeight ) );
        if( vertexBufferSize > 2048 )
          vertexBufferSize = 2048;
        enDemCachedSize = DRAROVEL_Viewer3DDemCacheSize.Window;
      }
      initVertexBufferSize = vertexBufferSize;

      // The frame size is forced even, then capped by the vertex buffer size. Zero falls back to
      // 128.
      demFrameSize = (int)LorlaRel.RTL.__Global.TruncS( ( ext.XMax - ext.XMin ) / xDemSize );
      if( demFrameSize % 2 != 0 )
        demFrameSize++;
      if( demFrameSize > vertexBufferSize )
        demFrameSize = vertexBufferSize;
      if( demFrameSize == 0 )
        demFrameSize = 128;

      imgFrameSize = vertexBufferSize;

      setExtent();
      xMin = extXMin;
      xMax = extXMax;
      yMin = extYMin;
      yMax = extYMax;

      // This is the largest absolute bound of the normalized extent, taken over all four sides.
      extMaxAbs = -extXMin;
      if( extMaxAbs < -extYMin )
        extMaxAbs = -extYMin;
      if( extMaxAbs < extXMax )
        extMaxAbs = extXMax;
      if( extMaxAbs < extYMax )
        extMaxAbs = extYMax;

      normExt = __Global.GisExtent( extXMin, extYMin, extXMax, extYMax );

      // Zero counts fall back to 128 columns, and to rows in proportion to the grid ratio. This
      // keeps the per-cell sizes below finite.
      gridCols = (int)LorlaRel.RTL.__Global.TruncS( ( gridsExt.XMax - gridsExt.XMin ) / xDemSize );
      if( gridCols == 0 )
        gridCols = 128;
      gridRows = (int)LorlaRel.RTL.__Global.TruncS( ( gridsExt.YMax - gridsExt.YMin ) / yDemSize );
      if( gridRows == 0 )
        gridRows = (int)LorlaRel.RTL.__Global.TruncS( gridCols * grdRatio );

      i_cols = (int)LorlaRel.RTL.__Global.TruncS( ( exExtent.XMax - exExtent.XMin ) / xDemSize );
      if( i_cols == 0 )
        i_cols = gridCols;
      i_rows = (int)LorlaRel.RTL.__Global.TruncS( ( exExtent.YMax - exExtent.YMin ) / yDemSize );
      if( i_rows == 0 )
        i_rows = gridRows;

      nxDemSize = ( normExt.XMax - normExt.XMin ) / i_cols;
      nyDemSize = ( normExt.YMax - normExt.YMin ) / i_rows;

      resizeGrid( ref arGrid_r, demFrameSize );
      resizeGrid( ref arGrid_w, demFrameSize );

      init_arGrid( ref arGrid_r );
      arBitmap_w = new DRAROVEL_Bitmap( 16, 256 );

      setLod();
      initLod = lod;
      initLodStep = (int)LorlaRel.RTL.__Global.TruncS( LorlaRel.RTL.__Global.Power( 2.0, initLod * 1.0 ) );

      // Height ranges much larger than the height factor start with a vertical scale of 0.01.
      if( bAO / heightFactor > 2 )
        zFactor = 0.01;
      else
        zFactor = 1;

      mFactor = 1;
      dispMode = false;
      labelMode = true;

      setViewExtent( _visibleextent, ref dTurn, ref dFly, ref d_half );
      initTurn = dTurn;
      initFly = dFly;
      // This is the camera distance that fits the half-extent into the half view angle, adjusted
      // for the screen aspect.
      dRadius = 1.0 * d_half / LorlaRel.RTL.__Global.Tan( LorlaRel.RTL.__Global.DegToRad( cameraHalfViewAngle ) );
      dRadius = 0.5 * dRadius * scrRatio;
      initRadius = dRadius;

      basicEyeAt.X = 0;
      // The small Y offset keeps the eye from lying exactly on the view axis straight above the
      // target.
      basicEyeAt.Y = 0.01f;
      basicEyeAt.Z = (float)dRadius;
      basicEyeTo.X = 0;
      basicEyeTo.Y = 0;
      basicEyeTo.Z = 0;

      zEyeTo = 0;
      zOffset = 0;
      spinX = 0;
      spinY = 0;
      spinZ = 0;
      cspinX = 0;
      captureScreen = false;
      bArrow = true;
      bOriginPointer = true;
      scrExtent = __Global.GisExtent( 0, 0, 0, 0 );
      roughExtent = scrExtent;
      defaultZ = (float)( zScaleFactor * ( zMin - zLevel ) / zUnit );
      System.Array.Resize( ref arVectorTilesInfo, 0 );
      vectorTilesInfoCounter = 0;
      bPartialUpdate = false;
      orthoMode = false;
      bDefaultIgnoreCut = true;
      labelModeEx = false;
      wasTimer = false;
      initVideoVBSize = 120000;
      videoVBIncrement = 60000;
      maxVertexBufferSize = 48000000;
      safeRendering = false;
      safeRenderingDone = false;
    }

    /// <summary>
    /// Set 2D and 3D viewers.
    /// </summary>
    /// <param name="_viewer2d">
    /// _viewer2d
    /// </param>
    /// <param name="_viewer3d">
    /// _viewer3d
    /// </param>
    public void SetViewer(
      IGIS_Viewer _viewer2d,
      IGIS_Viewer3D _viewer3d 
    )
    {
      oGIS = _viewer2d;
      oViewer = _viewer3d;
    }

    /// <summary>
    /// Update the current 3D environment. Will call Render function
    /// and copy data variables from the 2DGIS to 3D environment.
    /// </summary>
    /// <returns>
    /// 1-success, while 0-failure
    /// </returns>
    public int ReRender()
    {
      bool bMustChangeGrid;
      int i_result;

      bMustChangeGrid = false;
      i_result=0;

      // The window size is checked before the inPaint guard, so a resize resets the environment
      // even during a nested call.
      if( ( renderer3D != (int)DRAROVEL_Viewer3DRenderer.LorlaRel ) &&
      checkWindowSize(  ) )
       {
        reset3DEnvironment(  );
        bMustChangeGrid = true;
       }

      if( inPaint )
        return i_result;

      // The finally block always clears inPaint, releases the hourglass and repaints, including on
      // the early return under generalLock.
      try{
        inPaint = true;

        if( renderer3D != (int)DRAROVEL_Viewer3DRenderer.LorlaRel )
          oGIS.HourglassPrepare();

        if( generalLock > 0 ) return i_result ;

        reRenderCall = true;
        // lockReadingData is 0 only while the vertex buffers are being prepared.
        lockReadingData = 0;
        prepareVertexBuffersToDraw(  );
        lockReadingData = 1;
        reRenderCall = false;
        bMustReRender = false;
        bPartialUpdate=false;
      }
        finally {
      inPaint = false;

      if( renderer3D != (int)DRAROVEL_Viewer3DRenderer.LorlaRel )
        oGIS.HourglassRelease();

      Repaint();
     }

         i_result=1;

      return i_result;
    }

    /// <summary>
    /// Set navigation type - how moving will be calculated - relative or absolute
    /// </summary>
    /// <param name="_value">
    /// If true then relative
    /// </param>
    public void SetNavigationType( bool _value )
    {
      advNavigation = _value;
    }

    /// <summary>
    ///  Set mode of navigation - termina or lookfrom
    /// </summary>
    /// <param name="_value">
    /// value of mode
    /// </param>
    public void SetNavigationMode(
      DRAROVEL_Viewer3DMode _value )
    {
      viewerMode = _value;
      optionSelected = true;
    }

    /// <summary>
    /// Set orthographic or perspective projection.
    /// </summary>
    /// <param name="_value">
    /// If true then projection is orthographic
    /// </param>
    public void SetOrthoView(
      bool _value
     )
    {
      if( orthoMode == _value )
        return;

      orthoMode = _value;
      ResetView(  );
      Repaint(  );
    }

    /// <summary>
    /// Return vertical scale in 3DWindow.
    /// </summary>
    public double GetScaleZ(
      )
    {
      double Result;
      Result = zFactor;
      return Result;
    }

    /// <summary>
    /// Set current vertical scale in 3DWindow.
    /// </summary>
    /// <param name="_value">
    /// value of vertical scale
    /// </param>
    public void SetScaleZ(
      double _value
    )
    {
      // Zero is ignored because the mesh tiles are rescaled by the ratio of new to old, which must
      // be taken before zFactor is overwritten.
      if( _value == 0 )
        return;

      scaleMeshTilesZ( _value / zFactor );
      zFactor = _value;
      optionSelected = true;
    }

    /// <summary>
    /// Return the mFactor value for 3DWindow.
    /// </summary>
    public double GetScaleM(
      )
    {
      double Result;
      Result = mFactor;
      return Result;
    }

    /// <summary>
    /// Set current mFactor value for 3DWindow.
    /// </summary>
    /// <param name="_value">
    /// value of mFactor
    /// </param>
    public void SetScaleM(
      double _value
    )
    {
      // Zero is ignored because the tiles are rescaled by the ratio of new to old mFactor, which
      // must be taken before mFactor is overwritten.
      if( _value == 0 )
        return;

      scaleMeshTilesM( _value / mFactor );
      mFactor = _value;
      optionSelected = true;
    }

    /// <summary>
    /// Return current scale in 3DWindow.
    /// </summary>
    public double GetScale3D(
      )
    {
      double Result;
      // The scale is the inverse pixel size, corrected by the 2D scale and zoom captured at
      // initialization.
      Result = 1.0 / GetPixelSize().X;
      try{
      Result = initScaleAsFloat * Result / initZoom;
      }finally {}     return Result;
    }

    /// <summary>
    /// Calling this function will initiate moving 3DWindow scene.
    /// </summary>
    /// <param name="_value">
    /// value of the scale
    /// </param>
    public void SetScale3D(
      double _value
    )
    {
      double d_pixel;
      double d_pixel1;
      double d_newRadius;
      double d_step;
      int k;

      // Values that are not positive, or that are above 1e10, are ignored.
      if( _value <= 0.0 ) return;

      if( _value > 1e10) return;

      d_step = 0.0;
      k = 2;
      d_pixel = GetScale3D(  );
      // Scales are compared as reciprocals within 0.1. For example, 1:5000 and 1:5000.05 count as
      // equal.
      if( System.Math.Abs( 1 / d_pixel - 1 / _value ) <= 0.1 )
       {
        return ;
       }
      if( d_pixel <= _value )
       {
        d_newRadius = 0.0;
        d_pixel1 = dRadius;
       }
      else
       {
      // The radius grows by increasing multiples (2x, 3x, and so on) until the scale drops below
      // the target. The previous radius is kept as the lower bound for the refinement that
      // follows.
      for(;;)
       {
        d_newRadius = dRadius;
        dRadius = k * dRadius;
        d_pixel1 =  dRadius;
        d_pixel = GetScale3D(  );
        if( d_pixel < _value ) break;
         k++;
       }
       }
      // The loop refines the radius with findRadius until the tolerance is met. It has no
      // iteration limit.
      for(;;)
       {
       if (System.Math.Abs( 1 / d_pixel - 1 / _value ) <= 0.1)
         break;

        if( d_pixel < _value ) {
         findRadius( ref d_newRadius, ref d_pixel1, _value, ref d_step ) ;
       } else {
        dRadius = dRadius + d_step;
       }

        d_pixel = GetScale3D(  );
       }

      optionSelected = true;
    }

    /// <summary>
    /// Return current scale in 3DWindow as text.
    /// </summary>
    public string GetScale3DAsText(
      )
    {
      double v;
      string Result = default ( string ) ;
      v = GetScale3D(  );

      // A zero scale or one above 1e30 gives an empty string.
      if( v == 0 )
      {
      Result = "" ;

      } else if( v > 1e30)
       {
      Result = "" ;

       }
      else if( v < 1.0 )
      {
      // Scales below 1 are shown as 1:N. For example, 0.0002 gives "1:5000".
      Result = LorlaRel.RTL.__Global.Format( "1:%.0f" , (double)1.0 / v ) ;
      } else if( v >= 1.0 )
      {
      Result = LorlaRel.RTL.__Global.Format( "%.0f:1" , (double)v / 1.0 ) ;
      }

      return Result;

    }

    /// <summary>
    /// Set current scale text.
    /// </summary>
    /// <param name="_value">
    /// value of the scale in text form
    /// </param>
    public void SetScale3DAsText(
      string _value
    )
    {
      int i;
      double d1, d2;

      // Both "1:5000" and "1/5000" give 1/5000. Text without a separator is read as a plain
      // number.
      i = LorlaRel.RTL.__Global.Pos( ":" , _value ) ;

      if( i == -1 )
        i = LorlaRel.RTL.__Global.Pos( "/" , _value ) ;

      if( i > -1 )
      {
        d1 = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.Copy( _value , 0, i - 0 ) );
        d2 = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.Copy( _value , i + 1, 1024) );
        SetScale3D(d1 / d2);
      } else
      {
        SetScale3D(LorlaRel.RTL.__Global.DotStrToFloat(_value));
      }

      optionSelected = true;
    }

    /// <summary>
    /// Calculates pixel values for current scene.
    /// </summary>
    public DRAROVEL_Point GetPixelSize(
      )
    {
      DRAROVEL_Point Result;
      DRAROVEL_Point3D map1, map2;
      double d1;

      d1 =( windowWidth * dRadius * LorlaRel.RTL.__Global.Tan( LorlaRel.RTL.__Global.DegToRad( cameraHalfViewAngle ) ) / windowHeight );
      map1.X = -d1;
      map1.Y = 0;
      map1.Z = zLevel;
      map1.M = 0;
      map1 = d3DToMap( map1 );

      map2.X = d1;
      map2.Y = 0;
      map2.Z = zLevel;
      map2.M = 0;
      map2 = d3DToMap( map2 );

      Result.X = ( map2.X - map1.X ) / windowWidth;

      map1.X = 0;
      map1.Y = -d1* scrRatio;
      map1.Z = zLevel;
      map1.M = 0;
      map1 = d3DToMap( map1 );
      map2.X = 0;
      map2.Y =  d1* scrRatio;
      map2.Z = zLevel;
      map2.M = 0;
      map2 = d3DToMap( map2 );

      Result.Y = ( map2.Y - map1.Y ) / windowHeight;
      return Result;
    }

    /// <summary>
    /// Check if viewer3D is in Wireframe mode.
    /// </summary>
    public bool GetWireframe(
      )
    {
      bool Result;
      Result = dispMode;
      return Result;
    }

    /// <summary>
    /// Turning on and off wireframe mode.
    /// </summary>
    /// <param name="_value">
    /// If true wireframe mode is turned on
    /// </param>
    public void SetWireframe(
      bool _value
    )
    {
      dispMode = _value;
      optionSelected = true;
    }

    /// <summary>
    /// Return if light should affect image in 3DWindow.
    /// </summary>
    public bool GetLights(
      )
    {
      bool Result;
      Result = lightSwitch ;
      return Result;
    }

    /// <summary>
    /// Turning on and off light effect in 3DWindow.
    /// </summary>
    /// <param name="_value">
    /// If this value is set to true, then light effect is turned on.
    /// </param>
    public void SetLights(
      bool _value
    )
    {
      lightSwitch = _value;
      optionSelected = true;
    }

    /// <summary>
    /// Return if labels should displayed in 3DWindow.
    /// </summary>
    public bool GetLabels(
      )
    {
      bool Result;
      Result = labelMode;
      return Result;
    }

    /// <summary>
    /// If lables should or should't be displayed in 3DWindow.
    /// </summary>
    /// <param name="_value">
    /// If this value is set to true, then labels are displayed.
    /// </param>
    public void SetLabels(
      bool _value
    )
    {
      labelMode = _value;
    }

    /// <summary>
    /// Returns whether extended labels are on.
    /// </summary>
    public bool GetLabelsEx(
      )
    {
      bool Result;
      Result = labelModeEx;
      return Result;
    }

    /// <summary>
    /// Switching extended labels on turns ordinary labels off, and switching them off turns
    /// ordinary labels on.
    /// </summary>
    public void SetLabelsEx(
      bool _value
    )
    {
      labelModeEx = _value;
      // labelMode is always set to the opposite of labelModeEx.
      if (!labelModeEx)
        labelMode = true;
      else
        labelMode = false;
    }

    /// <summary>
    /// Return if outline lines should be displayed.
    /// </summary>
    public bool GetVectorEdges(
      )
    {
      bool Result;
      Result = vectorEdges ;
      return Result;
    }

    /// <summary>
    /// If outline lines should or should't be displayed in 3DWindow.
    /// </summary>
    /// <param name="_value">
    /// If this value is set to true, then lines are displayed.
    /// </param>
    public void SetVectorEdges(
      bool _value
    )
    {
      vectorEdges = _value;
      bMustReRender = true;
      ReRender(  );
      optionSelected = true;
    }

    /// <summary>
    /// Return if semi transparent objects are drawn semi transparent
    /// </summary>
    public bool GetDrawTransparent(
      )
    {
      bool Result;
      Result = drawTransparent;
      return Result;
    }

    /// <summary>
    /// Tells if semi transparent objects should be drawn semi transparent
    /// </summary>
    /// <param name="_value">
    /// If this value is set to true, then sem transparent objects are drawn
    /// semi transparent. The initial value is set to true.
    /// </param>
    public void SetDrawTransparent(
      bool _value
    )
    {
      drawTransparent = _value;
      Draw();
    }

    /// <summary>
    /// Return color of edges of outline lines.
    /// </summary>
    public DRAROVEL_Color GetEdgesColor(
      )
    {
      DRAROVEL_Color Result;
      Result = edgesColor;
      return Result;
    }

    /// <summary>
    /// Set new color for edges of outline lines.
    /// </summary>
    /// <param name="_value">
    /// "DRAROVEL_Color" value which will be set as a new color of edges.
    /// </param>
    public void SetEdgesColor(
      DRAROVEL_Color _value
    )
    {
      edgesColor = _value;
      optionSelected = true;
    }

    /// <summary>
    /// Return if 3D cursor is visable in Viewer 3D
    /// </summary>
    public bool GetOriginPointer(
      )
    {
      bool Result;
      Result = bOriginPointer;
      return Result;
    }

    /// <summary>
    /// Set visibility state of 3D cursor in Viewer 3D
    /// </summary>
    /// <param name="_value">
    /// pointer visible value
    /// </param>
    public void SetOriginPointer(
      bool _value
    )
    {
      bOriginPointer = _value;
      // Changing the pointer also turns off the arrow.
      bArrow = false;
      optionSelected = true;
    }

    /// <summary>
    /// Return coordinates of a center point on the screen.
    /// </summary>
    public DRAROVEL_Point3D GetOriginPoint(
      )
    {
      DRAROVEL_Point3D Result;
      DRAROVEL_Point3D tmp;

      tmp.X = -dTurn;
      tmp.Y =  dFly;
      tmp.Z = 0.0;
      tmp.M = 0;
      tmp = d3DToMap(tmp);

      // A zero zScaleFactor would divide by zero, so zLevel is used in that case.
      if( zScaleFactor != 0 )
       tmp.Z =( zEyeTo + zOffset) * zUnit / zScaleFactor;
      else
       tmp.Z = zLevel;

      Result = tmp;

      return Result;
    }

    /// <summary>
    /// Set new coordinates of a center point on the screen.
    /// </summary>
    /// <param name="_value">
    /// new value of the point
    /// </param>
    public void SetOriginPoint(
      DRAROVEL_Point3D _value
    )
    {
      double  d_z;
      LorlaRel.RENNORIX.DRAROVEL_Point3D n_old;

      n_old = mapToD3D( _value );
      dTurn = -n_old.X;
      dFly = n_old.Y;
      d_z=0;
      switch( (int)GetReferencePointMode() )
       {
        case (int)DRAROVEL_Viewer3DReferenceMode.OnDem:
         d_z = n_old.Z * zUnit / zScaleFactor;
        break;

        case (int)DRAROVEL_Viewer3DReferenceMode.Base:
         d_z = n_old.Z * zUnit / zScaleFactor + zLevel;
        break;

        // FlyOnDem places the point on the DEM directly and returns early, without changing the
        // reference offset.
        case (int)DRAROVEL_Viewer3DReferenceMode.FlyOnDem:
         d_z = n_old.Z * zUnit;
         setPointOnDEM(d_z);
         updateOriginPoint();
         Repaint();
         return;

        case (int)DRAROVEL_Viewer3DReferenceMode.Lowest:
         d_z = n_old.Z * zUnit / zScaleFactor + zLevel - rangeExtent.ZMin;
        break;

        case (int)DRAROVEL_Viewer3DReferenceMode.Highest:
         d_z = n_old.Z * zUnit / zScaleFactor + zLevel - rangeExtent.ZMax;
        break;

        case (int)DRAROVEL_Viewer3DReferenceMode.Zero:
         d_z = n_old.Z * zUnit;
        break;
       }
      SetReferencePointOffset( d_z );
      updateOriginPoint();
      Repaint();
    }

    /// <summary>
    /// Return Reference Mode for center point on the screen.
    /// </summary>
    public DRAROVEL_Viewer3DReferenceMode GetReferencePointMode(
      )
    {
      DRAROVEL_Viewer3DReferenceMode Result;
      Result= referencePointMode ;

      return Result;
    }

    /// <summary>
    /// Set new Reference Mode for center point on the screen.
    /// </summary>
    /// <param name="_value">
    /// new Reference Mode for the point
    /// </param>
    public void SetReferencePointMode(
      DRAROVEL_Viewer3DReferenceMode _value
    )
    {
      double d;

      // The current origin height is read before the mode changes. The offset is then recomputed
      // so the origin stays at the same height in the new mode.
      d = GetOriginPoint().Z;

      referencePointMode = _value;

      // FlyOnDem is measured like OnDem when the offset is computed.
      if( referencePointMode == DRAROVEL_Viewer3DReferenceMode.FlyOnDem )
        setReferencePoint( DRAROVEL_Viewer3DReferenceMode.OnDem, 0 )
     ;
      else
        setReferencePoint( referencePointMode, 0 );

      referencePointOffset = d - GetOriginPoint().Z;
      setReferencePoint( referencePointMode, referencePointOffset );
      optionSelected = true;
    }

    public double GetReferencePointOffset(
      )
    {
      double Result;
      Result=referencePointOffset ;
      return Result;
    }

    public void SetReferencePointOffset(
      double _value
    )
    {
      referencePointOffset=_value ;
      setReferencePoint( referencePointMode, referencePointOffset );
      optionSelected = true;
    }
   #endregion
 }
}
