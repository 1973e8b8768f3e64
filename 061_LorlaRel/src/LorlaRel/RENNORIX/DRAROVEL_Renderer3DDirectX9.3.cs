/*
 * Builds the Direct3D 9 textures, transforms and geometry for a 3D terrain scene: a colour ramp
 * for DEM walls, a gridded basement plane, sky and sun textures, and mesh tiles built from vertex
 * strips or triangle lists. Texture builders release the old texture in their field before storing
 * a new one, and the draw routines later bind those fields (o6f for the basement, S6x for the
 * sky). transformSetting composes the world, view and projection matrices from camera fields and
 * pushes them to e6J unless a screen capture is in progress. The basement and sky draws turn
 * lighting off, upload quads into a temporary dynamic vertex buffer, draw them, release it, and
 * restore lighting through lightOn only when lightSwitch is set.
 */
using System;
using System.Windows.Forms;
using System.Windows.Media;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using LorlaRel.RTL.SharpDX;

using SharpDX;
using SharpDX.Mathematics.Interop;
using SharpDX.Direct3D9;

namespace LorlaRel.RENNORIX {
  /// <summary>
  /// 3D renderer based on the Microsoft DirectX.
  /// </summary>
  public partial class DRAROVEL_Renderer3DDirectX9 : DRAROVEL_Renderer3DDirectXAbstract {

    /// <summary>
    /// Fills arBitmap_w with a 16-pixel by 256-row ramp, one row per 1/256 of the
    /// zLevelMin..zLevelMax range. Columns 0–3 take the wall colour and columns 4–15 the DEM colour
    /// for that height, with isoline rows overriding both. Row i is written at 255-i, so the lowest
    /// level lands in the last row. The result replaces the texture held in L6Y.
    /// </summary>
    protected internal override
      void makeWallTexture (
      )
    {
      DRAROVEL_Color   tp ;
      int          i, j, l;
      DRAROVEL_LayerPixel lr;
      double       lvl, lvh, lbh, lbt;
      bool         is_iso;
      double       mult;
      DRAROVEL_Point3D pt;
      DRAROVEL_Point3D ptd;
      byte         gridR, gridG, gridB ;
      byte         wallR, wallG, wallB ;
      object       tmp ;

      if ( noDem ) return ;
      if ( curDemSize == 0 ) return ;

      // Alpha for every pixel comes from the first DEM layer's percentage transparency, e.g. 50
      // gives 127.5, truncated to 127.
      byte    iwot = (byte)(RTL.__Global.TruncS(
                   curDem[0].Lx.Transparency / 100.0 * 255.0)
                 );

      mult  = 1.0;
      lvl   = zLevelMin;
      lvh   = zLevelMax;
      lr    = curDem[0].Lx;
      if ( lr == null ) return ;
      // ScaleZ is the divisor when heights are mapped into grid values below, so zero stops the
      // build.
      if ( lr.Params.ScaleZ == 0.0 )return;
      // Height step per row, e.g. levels 0..512 give 2 units per row.
      lbh   = (lvh - lvl)/256.0;
      lbt   = 0.0;
      // Sets lbt to the first isoline level: for zLevelMin 10 and gap 25 it is 25; for zLevelMin
      // -30 the loop steps 0, -25, -50 and then adds back one gap, giving -25.
      if ( isolineGap != 0.0 ) {
        if ( zLevelMin >= 0 )
          while ( !(lbt > zLevelMin) )
            lbt +=isolineGap;
        else {
          while ( !(lbt < zLevelMin) )
            lbt -=isolineGap;
          lbt +=isolineGap;
        }
      }
      // l is five gaps in whole units; for gaps under 0.2 it is zero, so mult grows by tens until
      // l exceeds 10, e.g. gap 0.05 gives mult 100 and l 25.
      l = (int)(RTL.__Global.TruncS(5.0 * (isolineGap)));
      if ( ( l == 0 ) && ( isolineGap != 0.0 ) ) {
        do {
          mult *= 10.0;
          l = (int)(RTL.__Global.TruncS(5.0 * mult * (isolineGap)));
        } while ( l <= 10 ) ;
      }
      is_iso = false ;
      // Heights are sampled at the centre of the layer's projected extent, with only Z changing
      // per row.
      pt = __Global.GisPoint3D(
        0.5 * (lr.ProjectedExtent.XMin + lr.ProjectedExtent.XMax),
        0.5 * (lr.ProjectedExtent.YMin + lr.ProjectedExtent.YMax),
        0.0
      );
      int[]        raw = null;

      arBitmap_w.LockPixels(ref raw, true, DRAROVEL_BitmapFormat.ARGB, DRAROVEL_BitmapLinesOrder.Up);
      for ( i = 0; i <=255; i++ ) {
        ptd = pt;
        ptd.Z = lvl;
        // Unless ellipsoid heights are ignored, the point is unprojected so its Z is in the
        // layer's own height system before colour lookup.
        if (!bIgnoreEllipsoidHeight)
          lr.Unproject3D_Ref(ref ptd);

        // Converts the height to a raw grid value by removing FalseZ and dividing by ScaleZ, then
        // takes the layer's colour for it.
        tp = lr.MapGridValue(lr.Params,(float)((ptd.Z - lr.Params.FalseZ)/lr.Params.ScaleZ));
        gridR = tp.R;
        gridG = tp.G;
        gridB = tp.B;
        tp = solidWallColor;
        wallR = tp.R;
        wallG = tp.G;
        wallB = tp.B;
        tp = isolineColor;
        if ( isolineGap != 0.0 ) {
          // A row within half a step of the pending isoline level, or the row right after a marked
          // one, is painted in isolineColor.
          if ((Math.Abs(lbt-lvl) <= (lbh/2))||is_iso) {
            if ( is_iso ) {
              gridR = tp.R;
              gridG = tp.G;
              gridB = tp.B;
              wallR = gridR;
              wallG = gridG;
              wallB = gridB;
              // The extra row is painted once and the flag cleared, so marked isolines end up two
              // rows thick.
              is_iso=!is_iso;
            } else {
              // Levels that are multiples of l at the mult scale set is_iso, e.g. gap 10 gives l
              // 50, so lines at 50, 100, … get the extra row.
              if (RTL.__Global.TruncS( lbt * mult ) % l == 0)
                is_iso = true;
              gridR = tp.R;
              gridG = tp.G;
              gridB = tp.B;
              wallR = gridR;
              wallG = gridG;
              wallB = gridB;
              // Moves on to the next isoline level only after the current one has been painted.
              lbt +=isolineGap;
            }
          }
          // With isolines on, the lowest height row takes its RGB from the bits of i64 for both
          // wall and grid columns.
          if ( i == 0 ) {
            gridR = (byte)((i64 >> 16) & 255);
            gridG = (byte)((i64 >>  8) & 255);
            gridB = (byte)((i64 >>  0) & 255);
            wallR = gridR;
            wallG = gridG;
            wallB = gridB;
          }
        }
        for ( j = 0; j <= 3; j++ )
          raw[(255-i) * 16 + j] = (int)(
            DRAROVEL_Color.FromARGB(iwot, wallR, wallG, wallB).ARGB
          );
        for ( j = 4; j <= 15; j++ )
          raw[(255-i) * 16 + j] = (int)(
            DRAROVEL_Color.FromARGB(iwot, gridR, gridG, gridB).ARGB
          );
        lvl +=lbh;
        lvh -=lbh;
      }
      arBitmap_w.UnlockPixels();

      // The previous texture is released before a new one is created from the bitmap.
      if ( L6Y != null ) {
        tmp = L6Y ;
        RTL.__Global.ReleaseInterface( ref tmp ) ;
        L6Y = tmp as Texture ;
      }

      L6Y = __Global.prepareTexture(e6J, arBitmap_w);
    }

    /// <summary>
    /// Returns 0, or 1 when setting the projection transform throws. The world matrix is a rotation
    /// from spinY, spinX and spinZ (yaw, pitch, roll in degrees) combined with translations and a
    /// unit scale.
    /// </summary>
    protected internal override
      int transformSetting(
      )
    {
      int r;
      SharpDX.Matrix mr, ms, ms1, mxx;
      Surface bb;
      object tmp;

      r = 0 ;

      __Global.MatrixRotationYawPitchRoll(out mr,
      (float)RTL.__Global.DegToRad(spinY),
      (float)RTL.__Global.DegToRad(spinX),
      (float)RTL.__Global.DegToRad(spinZ));
      __Global.MatrixScaling(out ms, 1f, 1f, 1f);
      // Classic mode translates by dTurn and dFly (plus the eye depth when zEyeTo is set) and then
      // applies the rotation.
      if (!newTransform)
      {
        if (zEyeTo == 0)
          __Global.MatrixTranslation(out mxx, (float)dTurn, (float)dFly, 0);
        else
          __Global.MatrixTranslation(out mxx, (float)dTurn, (float)dFly, (float)(-(zEyeTo + zOffset)));
        __Global.MatrixMultiply(out ms1, mxx, mr);

        __Global.MatrixMultiply(out x6D, ms, ms1);
      }
      else
      {
        // New mode moves the eye point to the origin, rotates, and moves it back, so the scene
        // spins about the eye point.
        __Global.MatrixTranslation(out mxx, -eyeX, eyeY, (float)(-(zEyeTo + zOffset)));
        __Global.MatrixMultiply(out ms1, mxx, mr);

        if (zEyeTo == 0)
          __Global.MatrixTranslation(out mxx, eyeX, -eyeY, 0);
        else
          __Global.MatrixTranslation(out mxx, eyeX, -eyeY, (float)(zEyeTo - zOffset));
        __Global.MatrixMultiply(out x6D, ms1, mxx);

        __Global.MatrixMultiply(out x6D, x6D, ms);
      }

      // Keeps the world matrix's X translation from being exactly zero.
      if (x6D.M41 == 0)x6D.M41 = (float)1e-5;

      // During a screen capture the matrices are computed and kept in x6D, h62 and W6F but not
      // sent to e6J.
      if (!captureScreen)
        e6J.SetTransform(SharpDX.Direct3D9.TransformState.World, x6D);

      // View looks from eyeAt to eyeTo with +Z as the up direction.
      __Global.MatrixLookAtLH(out h62, eyeAt, eyeTo, __Global.Vector3(0f, 0f, 1f));

      if (!captureScreen)
        e6J.SetTransform(SharpDX.Direct3D9.TransformState.View, h62);

      // The back buffer is fetched only for its size and released right away.
      e6J.GetBackBuffer(0, 0, 0, out bb);
      SurfaceDescription sd = bb.Description;
      tmp = bb;
      RTL.__Global.ReleaseInterface(ref tmp);
      bb = null;

      double dAspect, dSpan, farplane;
      // After a window resize the new window size gives the aspect ratio, since the back buffer
      // may still have the old size.
      if (windowSizeChanged)
        dAspect = (1.0*windowWidth/windowHeight);
      else
        dAspect = (1.0*sd.Width / sd.Height);

      // Far plane is 2000 for small radii, otherwise 500 beyond the radius, e.g. dRadius 3000
      // gives 3500.
      if (dRadius < 1500)
        farplane = 2000;
      else
        farplane = dRadius + 500;

      // Very close views (radius under 2.51) use a 0.05 near plane instead of 1.
      if (dRadius < 2.51)
        dSpan = 0.05;
      else
        dSpan = 1;

      if (!captureScreen) {
        __Global.MatrixPerspectiveFovLH(out W6F,
        (float)RTL.__Global.DegToRad(cameraViewAngle),
        (float)dAspect, (float)dSpan, (float)farplane);

        try {
          e6J.SetTransform(SharpDX.Direct3D9.TransformState.Projection, W6F);
          r = 0;
        } catch(Exception) {
          r = 1;
        }
      }

      return r;
    }

    /// <summary>
    /// Draws a 256×256 tile with a fresh renderer instance: a flat background and one grid line
    /// along the top row and left column, so that repeating the tile gives a grid. The result
    /// replaces o6f; the bitmap, context and renderer are freed in nested finally blocks even if
    /// drawing fails.
    /// </summary>
    protected internal override
      void makeBasementTex(
      )
    {
      DRAROVEL_Bitmap      bmp         = null ;
      DRAROVEL_RendererContext ctx     = null ;
      DRAROVEL_RendererAbstract rndr ;
      object           tmp ;
      rndr = (oGIS.ViewerParent.ControlRenderer() as DRAROVEL_RendererAbstract).CreateInstance();

      try {
        ctx = new DRAROVEL_RendererContext();
        try {
          bmp = new DRAROVEL_Bitmap(256, 256);
          ctx.AssignBaseMap(bmp.NativeBitmap, false);
          rndr.CreateContext(null, null, ctx, RTL.__Global.Point(0, 0), (int)(RTL.__Global.RoundS(bmp.Width)), (int)(RTL.__Global.RoundS(bmp.Height)),
            oGIS.PPI, oGIS.FontScale);
          rndr.PrepareDraw();

          int
            iwot, rwot, gwot, bwot
            ;

          // Pen alpha comes from basePlane.Transparency as a percentage, e.g. 20 gives 51.
          iwot = (byte)(RTL.__Global.TruncS(
             basePlane.Transparency / 100.0 * 255.0)
             );

          rwot = basePlane.BackgroundColor.R;
          gwot = basePlane.BackgroundColor.G;
          bwot = basePlane.BackgroundColor.B;

          rndr.CanvasPen.Color = DRAROVEL_Color.FromARGB((byte)iwot, (byte)rwot, (byte)gwot, (byte)bwot);

          // Fills the background with 256 one-pixel vertical lines.
          for (int i = 0; i <= 255; i++)
          {
            rndr.CanvasDrawLine(i, 0, i, 255);
          }

          rwot = basePlane.GridColor.R;
          gwot = basePlane.GridColor.G;
          bwot = basePlane.GridColor.B;

          rndr.CanvasPen.Color = DRAROVEL_Color.FromARGB((byte)iwot, (byte)rwot, (byte)gwot, (byte)bwot);

          rndr.CanvasDrawLine(0, 0, 255, 0);
          rndr.CanvasDrawLine(0, 0, 0, 255);

          rndr.AfterDraw();
          rndr.ReleaseContext();

          if (o6f != null) {
            tmp = o6f;
            RTL.__Global.ReleaseInterface(ref tmp);
            o6f = tmp as Texture;
          }

          o6f = __Global.prepareTexture(e6J, bmp);
        }
        finally {
          tmp = bmp;
          RTL.__Global.FreeObject(ref tmp);
          bmp = tmp as DRAROVEL_Bitmap;
          tmp = ctx;
          RTL.__Global.FreeObject(ref tmp);
          ctx = tmp as DRAROVEL_RendererContext;
        }
      } finally {
        tmp = rndr;
        RTL.__Global.FreeObject(ref tmp);
        rndr = tmp as DRAROVEL_RendererAbstract;
      }
    }

    /// <summary>
    /// Draws the base plane at its scaled height as textured quads. The square spans -d..d in X and
    /// Y, and texture coordinates run 0..aax, so the grid tile repeats aax times across it.
    /// </summary>
    protected internal override unsafe
      void drawBasement (
      )
    {
      double                  z,d,j,d2;
      double                  aax, aay;
      DataStream              data ;
      DRAROVEL_Renderer3DVertex[] o = new DRAROVEL_Renderer3DVertex[4];
      VertexBuffer            buf;
      int                     iCt2, sctCt2;
      double                  minx, maxx, miny, maxy;
      double                  sc_minx, sc_maxx, sc_miny, sc_maxy;
      object                  tmp;

      if ( !basePlane.Active ) return;
      lightOff();

      // Plane height in scene units, using the same scale and offset as the terrain.
      z = zScaleFactor * (basePlane.Level - zLevelMin) / zUnit;

      DRAROVEL_Extent scrExtentMod = normExt;

      sc_minx = scrExtentMod.XMin;
      sc_maxx = scrExtentMod.XMax;
      sc_miny = scrExtentMod.YMin;
      sc_maxy = scrExtentMod.YMax;

      aax = scrExtentMod.XMax - scrExtentMod.XMin;
      // Half-size of the plane; e.g. an extent 2 wide gives d = 120.
      d = aax * 10.0 + 100.0;
      d2 = 2.0 * d;

      // Texture coordinates of the data extent edges, computed as (x + d) / 2d × aax with -XMax
      // and -YMax for the low edges; for aax 2, d 120 and XMax 1, minx is 2 × 119 / 240 ≈ 0.992.
      minx = aax * (d - scrExtentMod.XMax) / d2;
      maxx = aax * (d + scrExtentMod.XMax) / d2;
      miny = aax * (d - scrExtentMod.YMax) / d2;
      maxy = aax * (d + scrExtentMod.YMax) / d2;

      if ( e6J.CreateVertexBuffer(4 * sizeof(DRAROVEL_Renderer3DVertex),
        SharpDX.Direct3D9.Usage.Dynamic|SharpDX.Direct3D9.Usage.WriteOnly,
        SharpDX.Direct3D9.VertexFormat.Position|SharpDX.Direct3D9.VertexFormat.Normal|
         SharpDX.Direct3D9.VertexFormat.Diffuse|SharpDX.Direct3D9.VertexFormat.Texture1,
         SharpDX.Direct3D9.Pool.Default, out buf, null) != 0
        ) return ;

      // Without DEM or image data a single full quad (case 0) is drawn.
      if ( noDem && noImg ) {
        sctCt2 = 0 ;
        iCt2 = 0 ;

      } else {
        aay = zScaleFactor * (rangeExtent.ZMin - zLevelMin) / zUnit;
        j = initRadius / dRadius;
        // When the plane lies within 0.05 of the data's lowest Z, scaled by initRadius/dRadius,
        // cases 1–4 draw four strips below, above, left and right of the data extent, leaving the
        // data area uncovered.
        if ( Math.Abs(z - aay) * j < 0.05) {
          sctCt2 =1;
          iCt2 = 4;
        }
        else {
          sctCt2 = 0;
          iCt2 = 0;
        }
      }

      // Each pass rewrites the same four vertices, uploads them and draws two triangles of a strip
      // in its own scene.
      for ( int Ct2 = sctCt2 ; Ct2 <= iCt2 ; Ct2++ ) {
        switch ( Ct2 )
        {
          case 0:
          // Vertex order is low-left, low-right, high-left, high-right, which gives a two-triangle
          // strip; colour is full white on every channel.
          o[0].P = __Global.Vector3((float)(-d), (float)(-d), (float)z);
          o[0].N = __Global.Vector3(0.0f, 1.0f, 0.0f);
          o[0].Tu = 0.0f;
          o[0].Tv = 0.0f;
          o[0].Color = uint.MaxValue;
          o[1].P = __Global.Vector3((float)d, (float)(-d), (float)z);
          o[1].N = __Global.Vector3(0.0f, 1.0f, 0.0f);
          o[1].Tu = (float)aax;
          o[1].Tv = 0.0f;
          o[1].Color = uint.MaxValue;
          o[2].P = __Global.Vector3((float)(-d), (float)d, (float)z);
          o[2].N = __Global.Vector3(0.0f, 1.0f, 0.0f);
          o[2].Tu = 0.0f;
          o[2].Tv = (float)aax;
          o[2].Color = uint.MaxValue;
          o[3].P = __Global.Vector3((float)d, (float)d, (float)z);
          o[3].N = __Global.Vector3(0.0f, 1.0f, 0.0f);
          o[3].Tu = (float)aax;
          o[3].Tv = (float)aax;
          o[3].Color = uint.MaxValue;
         break;

          case 1:
          o[0].P = __Global.Vector3((float)(-d), (float)(-d), (float)z);
          o[0].N = __Global.Vector3(0.0f, 1.0f, 0.0f);
          o[0].Tu = 0.0f;
          o[0].Tv = 0.0f;
          o[0].Color = uint.MaxValue;
          o[1].P = __Global.Vector3((float)d, (float)(-d), (float)z);
          o[1].N = __Global.Vector3(0.0f, 1.0f, 0.0f);
          o[1].Tu = (float)aax;
          o[1].Tv = 0.0f;
          o[1].Color = uint.MaxValue;
          o[2].P = __Global.Vector3((float)(-d), (float)sc_miny, (float)z);
          o[2].N = __Global.Vector3(0.0f, 1.0f, 0.0f);
          o[2].Tu = 0.0f;
          o[2].Tv = (float)miny;
          o[2].Color = uint.MaxValue;
          o[3].P = __Global.Vector3((float)d, (float)sc_miny, (float)z);
          o[3].N = __Global.Vector3(0.0f, 1.0f, 0.0f);
          o[3].Tu = (float)aax;
          o[3].Tv = (float)miny;
          o[3].Color = uint.MaxValue;
         break;

          case 2:
          o[0].P = __Global.Vector3((float)(-d), (float)sc_maxy, (float)z);
          o[0].N = __Global.Vector3(0.0f, 1.0f, 0.0f);
          o[0].Tu = 0.0f;
          o[0].Tv = (float)maxy;
          o[0].Color = uint.MaxValue;
          o[1].P = __Global.Vector3((float)d, (float)sc_maxy, (float)z);
          o[1].N = __Global.Vector3(0.0f, 1.0f, 0.0f);
          o[1].Tu = (float)aax;
          o[1].Tv = (float)maxy;
          o[1].Color = uint.MaxValue;
          o[2].P = __Global.Vector3((float)(-d), (float)d, (float)z);
          o[2].N = __Global.Vector3(0.0f, 1.0f, 0.0f);
          o[2].Tu = 0.0f;
          o[2].Tv = (float)aax;
          o[2].Color = uint.MaxValue;
          o[3].P = __Global.Vector3((float)d, (float)d, (float)z);
          o[3].N = __Global.Vector3(0.0f, 1.0f, 0.0f);
          o[3].Tu = (float)aax;
          o[3].Tv = (float)aax;
          o[3].Color = uint.MaxValue;
         break;

          case 3:
          o[0].P = __Global.Vector3((float)(-d), (float)sc_miny, (float)z);
          o[0].N = __Global.Vector3(0.0f, 1.0f, 0.0f);
          o[0].Tu = 0.0f;
          o[0].Tv = (float)miny;
          o[0].Color = uint.MaxValue;
          o[1].P = __Global.Vector3((float)sc_minx, (float)sc_miny, (float)z);
          o[1].N = __Global.Vector3(0.0f, 1.0f, 0.0f);
          o[1].Tu = (float)minx;
          o[1].Tv = (float)miny;
          o[1].Color = uint.MaxValue;
          o[2].P = __Global.Vector3((float)(-d), (float)sc_maxy, (float)z);
          o[2].N = __Global.Vector3(0.0f, 1.0f, 0.0f);
          o[2].Tu = 0.0f;
          o[2].Tv = (float)maxy;
          o[2].Color = uint.MaxValue;
          o[3].P = __Global.Vector3((float)sc_minx, (float)sc_maxy, (float)z);
          o[3].N = __Global.Vector3(0.0f, 1.0f, 0.0f);
          o[3].Tu = (float)minx;
          o[3].Tv = (float)maxy;
          o[3].Color = uint.MaxValue;
         break;

          case 4:
          o[0].P = __Global.Vector3((float)sc_maxx, (float)sc_miny, (float)z);
          o[0].N = __Global.Vector3(0.0f, 1.0f, 0.0f);
          o[0].Tu = (float)maxx;
          o[0].Tv = (float)miny;
          o[0].Color = uint.MaxValue;
          o[1].P = __Global.Vector3((float)d, (float)sc_miny, (float)z);
          o[1].N = __Global.Vector3(0.0f, 1.0f, 0.0f);
          o[1].Tu = (float)aax;
          o[1].Tv = (float)miny;
          o[1].Color = uint.MaxValue;
          o[2].P = __Global.Vector3((float)sc_maxx, (float)sc_maxy, (float)z);
          o[2].N = __Global.Vector3(0.0f, 1.0f, 0.0f);
          o[2].Tu = (float)maxx;
          o[2].Tv = (float)maxy;
          o[2].Color = uint.MaxValue;
          o[3].P = __Global.Vector3((float)d, (float)sc_maxy, (float)z);
          o[3].N = __Global.Vector3(0.0f, 1.0f, 0.0f);
          o[3].Tu = (float)aax;
          o[3].Tv = (float)maxy;
          o[3].Color = uint.MaxValue;
         break;
        }

      // A failed lock ends the draw at that point.
      if ( buf.Lock(0, 0, out data, SharpDX.Direct3D9.LockFlags.None) != 0 ) return ;

      data.WriteRange<DRAROVEL_Renderer3DVertex>(o);
      buf.Unlock();

      e6J.SetStreamSource(0, buf, 0, sizeof(DRAROVEL_Renderer3DVertex));
      SharpDX.Direct3D9.VertexFormat fmt = SharpDX.Direct3D9.VertexFormat.Position | SharpDX.Direct3D9.VertexFormat.Normal |
            SharpDX.Direct3D9.VertexFormat.Diffuse | SharpDX.Direct3D9.VertexFormat.Texture1;
      e6J.SetFVF( fmt ) ;
      e6J.SetTexture(0, o6f);
      e6J.BeginScene();
      try {
        e6J.DrawPrimitive(SharpDX.Direct3D9.PrimitiveType.TriangleStrip, 0, 2);
      }
      finally {
        e6J.EndScene();
      }

    }

      // Unbinds the texture, releases the temporary buffer, and restores lighting only if it was
      // switched on.
      e6J.SetTexture(0, null);
      if ( buf != null ) {
        tmp = buf ;
        RTL.__Global.ReleaseInterface( ref tmp ) ;
        buf = tmp as VertexBuffer ;
      }

      if ( lightSwitch )
        lightOn();

    }

    /// <summary>
    /// Loads the sky and sun bitmaps from named resources into S6x and H6l, releasing the previous
    /// textures first. A texture is created only when the bitmap has a positive width and height,
    /// and each bitmap is freed in its finally block.
    /// </summary>
    protected internal override
      void makeSkyBoxTex(
      )
    {
      DRAROVEL_Bitmap bmp;
      object      tmp;
      bmp = new DRAROVEL_Bitmap();

      // make sky
      try {
        bmp.LoadFromResourceName("SKYBOX_SKY");
        if (S6x != null) {
          tmp = S6x;
          RTL.__Global.ReleaseInterface(ref tmp);
          S6x = tmp as Texture;
        }

        if ((bmp.Width > 0) && (bmp.Height > 0))
          S6x = __Global.prepareTexture(e6J, bmp);
      }
      finally {
        tmp = bmp;
        RTL.__Global.FreeObject(ref tmp);
        bmp = tmp as DRAROVEL_Bitmap;
      }

      //make sun
      bmp = new DRAROVEL_Bitmap();
      try {
        bmp.LoadFromResourceName("SKYBOX_SUN");
        // The sun bitmap is flagged as premultiplied before it becomes a texture.
        bmp.Premultiplied = true; // set premultipilied to true
        if (H6l != null) {
          tmp = H6l;
          RTL.__Global.ReleaseInterface(ref tmp);
          H6l = tmp as Texture;
        }

        if ((bmp.Width > 0) && (bmp.Height > 0))
          H6l = __Global.prepareTexture(e6J, bmp);
      }
      finally {
        tmp = bmp;
        RTL.__Global.FreeObject(ref tmp);
        bmp = tmp as DRAROVEL_Bitmap;
      }

    }

    /// <summary>
    /// Draws the sky box around the camera and, with lighting on, the sun. It does nothing without
    /// a sky texture, with the base plane inactive, or during a re-render call.
    /// </summary>
    protected internal override unsafe
      void drawSkyBox(
      )
    {
      sSBX                s;
      DataStream          data ;
      VertexBuffer        buf;
      object              tmp;

      s = new sSBX() ;
      s.dz = this;
      s.linelist = new DRAROVEL_Renderer3DVertex[22];

      if ( S6x == null ) return ;
      if ( !basePlane.Active ) return ;

      if ( reRenderCall ) return ;
      lightOff();
      // The box has radius 1000 and is centred on the camera position with Y negated.
      s.r = 1000;
      s.x = cameraPositionEx.X;
      s.y = -cameraPositionEx.Y;
      s.z = cameraPositionEx.Z;

      // s goes to tLG by reference before its 22-vertex linelist is uploaded.
      tLG(ref s);

      if ( e6J.CreateVertexBuffer(22 * sizeof(DRAROVEL_Renderer3DVertex),
        SharpDX.Direct3D9.Usage.Dynamic|SharpDX.Direct3D9.Usage.WriteOnly,
        SharpDX.Direct3D9.VertexFormat.Position|SharpDX.Direct3D9.VertexFormat.Normal|
       SharpDX.Direct3D9.VertexFormat.Diffuse|SharpDX.Direct3D9.VertexFormat.Texture1,
       SharpDX.Direct3D9.Pool.Default, out buf, null) != 0
      ) return ;

      if ( buf.Lock(0, 0, out data, SharpDX.Direct3D9.LockFlags.None) != 0 ) return ;

      data.WriteRange<DRAROVEL_Renderer3DVertex>(s.linelist);
      buf.Unlock();

      e6J.SetStreamSource(0, buf, 0, sizeof(DRAROVEL_Renderer3DVertex));
      e6J.SetFVF( SharpDX.Direct3D9.VertexFormat.Position | SharpDX.Direct3D9.VertexFormat.Normal |
            SharpDX.Direct3D9.VertexFormat.Diffuse | SharpDX.Direct3D9.VertexFormat.Texture1 );
      e6J.SetTexture(0, S6x);
      e6J.BeginScene();
      try {
        // Depth testing is off while the sky is drawn, and the finally block turns it back on even
        // if a draw throws.
        e6J.SetRenderState(SharpDX.Direct3D9.RenderState.ZEnable, 0); // disable z test for skybox
        // Draws an 8-triangle strip from vertices 0–9, then two-triangle strips from 10–13 and
        // 14–17.
        e6J.DrawPrimitive(SharpDX.Direct3D9.PrimitiveType.TriangleStrip, 0, 8);
        e6J.DrawPrimitive(SharpDX.Direct3D9.PrimitiveType.TriangleStrip, 10, 2);
        e6J.DrawPrimitive(SharpDX.Direct3D9.PrimitiveType.TriangleStrip, 14, 2);

        if ( lightSwitch )
          do_sun(ref s);
      }
      finally {
        e6J.SetRenderState(SharpDX.Direct3D9.RenderState.ZEnable, 1); // enable z again
        e6J.SetTexture(0, null);
        e6J.EndScene();
      }

    if ( buf != null ) {
      tmp = buf ;
      RTL.__Global.ReleaseInterface( ref tmp ) ;
      buf = tmp as VertexBuffer ;
    }

    if ( lightSwitch )
      lightOn();

    }

    /// <summary>
    /// Clamps the row to 0..demFrameSize-1 and returns it as a 0..1 texture coordinate, e.g. frame
    /// size 65 and row 32 give 0.5, and row 100 gives 1.
    /// </summary>
    protected internal override unsafe
      float tvValue(
      int _row
      )
    {
      int row = _row;
      if ( row < 0 ) row = 0;
      if ( row > demFrameSize - 1 ) row = demFrameSize - 1 ;
      float r = (float)( 1.0 * row / (demFrameSize - 1) );
      return r;
    }

    /// <summary>
    /// Sets only vertex _k's texture coordinates by mapping its X and Y linearly across scrExtent;
    /// e.g. X 0 in an extent from -1 to 1 gives Tu 0.5. _kk and _jj are not read.
    /// </summary>
    protected internal override unsafe
      void detailTexture(
      ref DRAROVEL_Renderer3DVertex[]     _pardata,
      int                             _k,
      int                             _kk,
      int                             _jj
    )
    {
      double aaeb, aaex;
      aaex = (scrExtent.XMax - scrExtent.XMin);
      aaeb = (scrExtent.YMax - scrExtent.YMin);
      _pardata[_k].Tu = (float)((_pardata[_k].P.X - scrExtent.XMin) / aaex);
      _pardata[_k].Tv = (float)((_pardata[_k].P.Y - scrExtent.YMin) / aaeb);
    }

    /// <summary>
    /// Appends a mesh to F6v holding _tri faces and _tri + 2 vertices copied from _pardata starting
    /// at _first, indexed as a triangle list built from a strip. On a creation error the whole mesh
    /// store is freed and the error code returned.
    /// </summary>
    protected internal override unsafe
    int addDemMeshTile(
      ref DRAROVEL_Renderer3DVertex[] _pardata,
      int                         _first,
      int                         _tri
      )
    { int aac, r;
      int s;
      uint faces;
      DRAROVEL_MSLICE mesh;

      meshDemTilesCounter += 1;
      Array.Resize<DRAROVEL_Object>(ref F6v, meshDemTilesCounter);
      aac = meshDemTilesCounter - 1;

      r = __Global.CreateMeshFVF( (uint)_tri, (uint)( _tri + 2) ,MeshFlags.SystemMemory,  VertexFormat.Position | VertexFormat.Normal |
      VertexFormat.Diffuse | VertexFormat.Texture1, e6J, out mesh, S6d, Q6y, V6G );
      // The slot is filled before the error check, so F6v already has its new length when
      // freeMeshStore runs.
      F6v[aac] = mesh;

      if (r != 0)
      {
        freeMeshStore();
        return r; // memory error in mesh
      }

      Array.Copy(_pardata, (long)_first, mesh.Data, 0L, (long)mesh.NumVertices);
      faces = mesh.NumFaces;
      s = 0;

      // Face i uses vertices i, i+1 and i+2, and even faces swap the last two to keep the strip's
      // winding, e.g. face 0 is 0,2,1 and face 1 is 1,2,3.
      for ( int i = 0 ; i <= (int)faces - 1 ; i++ )
       {
        if ( i % 2 == 0 ) {
          mesh.Indices[s] = i;
          mesh.Indices[s + 1] = i + 2;
          mesh.Indices[s + 2] = i + 1;
        } else {
          mesh.Indices[s] = i;
          mesh.Indices[s + 1] = i + 1;
          mesh.Indices[s + 2] = i + 2;
        }
        s += 3;
       }

      // Registers a roof entry for the tile with its shape colour.
      fillBufferInfoEntry( (int)DRAROVEL_Renderer3DDirectXElementType.dxRoof,0, 0, extractColorFromShape( (int)DRAROVEL_Renderer3DDirectXElementType.dxRoof ) ) ;
      return r;
    }

    /// <summary>
    /// Appends a mesh to V6s with _tri independent triangles (3 vertices each) copied from
    /// wTLBufT.TriLst. On a creation error the mesh store is freed and the error code returned.
    /// </summary>
    protected internal override
    int addWallMeshTile(
      int _tri
      )
    { int aac, s, r;
      DRAROVEL_MSLICE mesh;

      meshWallTilesCounter += 1;
      Array.Resize<DRAROVEL_Object>(ref V6s, meshWallTilesCounter);
      aac = meshWallTilesCounter - 1;

      r = __Global.CreateMeshFVF( (uint)_tri, (uint)(_tri*3) , MeshFlags.SystemMemory,  VertexFormat.Position | VertexFormat.Normal |
      VertexFormat.Diffuse | VertexFormat.Texture1, e6J, out mesh, S6d, Q6y, V6G );
      V6s[aac] = mesh;
      if ( r != 0 )
       {
        freeMeshStore();
        return r; // memory error in mesh
       }

      Array.Copy(wTLBufT.TriLst, mesh.Data, (long)mesh.NumVertices);
      s = 0;

      // Each triangle is indexed with its last two vertices swapped, e.g. triangle 1 is 3,5,4.
      for ( int i = 0 ; i <= _tri - 1 ; i++ )
       {
        mesh.Indices[s] = s;
        mesh.Indices[s + 1] = s + 2;
        mesh.Indices[s + 2] = s + 1;
        s += 3;
       }

      fillBufferInfoEntry((int)DRAROVEL_Renderer3DDirectXElementType.dxWall, 0, 0, extractColorFromShape((int)DRAROVEL_Renderer3DDirectXElementType.dxWall));

      return r ;
    }

    /// <summary>
    /// Vertex count of DEM mesh slice _row in F6v.
    /// </summary>
    protected internal override
      int getDemBufSize(
      int _row
      )
    {
      int r = (int)(((DRAROVEL_MSLICE)F6v[_row]).NumVertices);
      return r ;
    }

    /// <summary>
    /// Vertex count of wall mesh slice _row in V6s.
    /// </summary>
    protected internal override
      int getWallBufSize(
      int _row
      )
    {
      int r = (int)(((DRAROVEL_MSLICE)V6s[_row]).NumVertices);
      return r ;
    }

    /// <summary>
    /// Enables light 0 with Gouraud shading and specular highlights, taking ambient and diffuse
    /// material from the vertices' first colour and specular from the second.
    /// </summary>
    protected internal override
      void lightOn(
      ) {
      e6J.LightEnable(0, true);
      e6J.SetRenderState(RenderState.Lighting,true);
      e6J.SetRenderState(RenderState.ColorVertex,true);
      e6J.SetRenderState(RenderState.AmbientMaterialSource, (int)(ColorSource.Color1));
      e6J.SetRenderState(RenderState.DiffuseMaterialSource, (int)(ColorSource.Color1));
      e6J.SetRenderState(RenderState.SpecularMaterialSource, (int)(ColorSource.Color2));
      e6J.SetRenderState(RenderState.SpecularEnable,true);
      e6J.SetRenderState(RenderState.ShadeMode,(int)(ShadeMode.Gouraud));
    }
  }
}
