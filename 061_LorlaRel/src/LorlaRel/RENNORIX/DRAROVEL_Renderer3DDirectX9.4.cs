/*
 * Creates a windowed Direct3D 9 device for a window handle and uses it to draw 3D GIS vector
 * layers. SetHWND must run before Init3D, because Init3D reads the handle in U6L. Init3D keeps the
 * Direct3D object in y6u and the device in e6J. drawVectorTexture and partialRender then issue
 * their draw calls through e6J. scaleMeshTilesM rescales the heights already stored in the tile
 * buffers, so each call works on the result of the one before. The other methods append triangles,
 * turn patch buffers into tiles, recolor selected shapes and redraw the layers marked for a
 * partial update.
 */
using System;
using System.Drawing ;

using LorlaRel.RTL.SharpDX;

using GISFEATURES = System.Collections.Generic.IList<LorlaRel.RTL.DRAROVEL_Object> ;

using SharpDX.Direct3D9 ;
using SharpDX.Mathematics.Interop ;
using SharpDX ;
using LorlaRel.RTL;

#pragma warning disable 1591

namespace LorlaRel.RENNORIX
{
  #region DRAROVEL_Renderer3DDirectX
  public partial class DRAROVEL_Renderer3DDirectX9 : DRAROVEL_Renderer3DDirectXAbstract
  {
    #region Create
    /// <summary>
    /// Starts with no Direct3D object or device, an empty print bitmap size and both window handles
    /// zero; Init3D fills in y6u and e6J.
    /// </summary>
    public DRAROVEL_Renderer3DDirectX9() {
      y6u = null;
      e6J = null;
      printBmpOutSize = LorlaRel.RTL.__Global.Point( 0, 0 );
      printBmpImgSize = 0;
      A66 = IntPtr.Zero;
      U6L = IntPtr.Zero;
    }

    /// <summary>
    /// Keeps the previous handle in A66 before storing the new one in U6L. Two calls leave A66
    /// holding the first handle and U6L the second.
    /// </summary>
    public void SetHWND( IntPtr _hwnd ) {
      A66 = U6L;
      U6L = _hwnd;
    }
    #endregion //Create

    #region Init3D
    /// <summary>
    /// Returns false, after releasing y6u, if the display mode query fails or both device creations
    /// fail. It returns true only after the device, the tessellation object and the texture helper
    /// all exist.
    /// </summary>
    public override bool Init3D() {
      bool ok = false;
      // The handle is read once here and passed to both CreateDevice attempts below.
      IntPtr ohwnd = U6L;

      y6u = LorlaRel.RTL.SharpDX.__Global.Direct3DCreate9( 9 );
      if ( y6u == null )
        return ok;

      DisplayMode mode;
      // A nonzero result means failure. The mode is needed because its format becomes the back
      // buffer format.
      if ( y6u.GetAdapterDisplayMode( LorlaRel.RTL.SharpDX.__Global.D3DADAPTER_DEFAULT(), out mode ) != 0 ) {
        object obj;
        // ReleaseInterface takes an object by ref, so y6u goes through obj and whatever the call
        // leaves in obj is cast back into y6u.
        obj = y6u; LorlaRel.RTL.__Global.ReleaseInterface( ref obj ) ; y6u = (IDirect3D9)obj;
        return ok;
      }

      PresentParameters pp = LorlaRel.RTL.SharpDX.__Global.TD3DPresentParameters_Create();
      pp.Windowed             = true ;
      pp.SwapEffect           = SharpDX.Direct3D9.SwapEffect.Discard ;
      pp.BackBufferFormat     = mode.Format ;
      pp.BackBufferCount      = 1;
      // A zero width and height let a windowed device take its back buffer size from the window's
      // client area.
      pp.BackBufferWidth      = 0;
      pp.BackBufferHeight     = 0;
      pp.EnableAutoDepthStencil = true ;
      // Asks for a 24-bit depth buffer with an 8-bit stencil, managed by Direct3D.
      pp.AutoDepthStencilFormat = Format.D24S8;
      pp.PresentationInterval = PresentInterval.Default;

      // Multisampling is tried from most to least: four samples if the default adapter supports
      // them for X8R8G8B8 in windowed mode, otherwise two, otherwise none.
      if ( y6u.CheckDeviceMultiSampleType( LorlaRel.RTL.SharpDX.__Global.D3DADAPTER_DEFAULT(),
                                           DeviceType.Hardware,
                                           Format.X8R8G8B8,
                                           pp.Windowed,
                                           MultisampleType.FourSamples,
                                           null ) == 0 ) {
        TD3DPresentParametersExtender.SetMultiSampleType( ref pp, MultisampleType.FourSamples );
      }
      else if ( y6u.CheckDeviceMultiSampleType( LorlaRel.RTL.SharpDX.__Global.D3DADAPTER_DEFAULT(),
                                                DeviceType.Hardware,
                                                Format.X8R8G8B8,
                                                pp.Windowed,
                                                MultisampleType.TwoSamples,
                                                null ) == 0 ) {
        TD3DPresentParametersExtender.SetMultiSampleType( ref pp, MultisampleType.TwoSamples );
      }
      else {
        TD3DPresentParametersExtender.SetMultiSampleType( ref pp, MultisampleType.None );
      }
                
      // Hardware retrival
      if ( y6u.CreateDevice( LorlaRel.RTL.SharpDX.__Global.D3DADAPTER_DEFAULT(),
                             DeviceType.Hardware,
                             ohwnd,
                             CreateFlags.FpuPreserve
                             |SharpDX.Direct3D9.CreateFlags.HardwareVertexProcessing,
                             pp, out e6J
                            ) != 0
          &&
          y6u.CreateDevice( LorlaRel.RTL.SharpDX.__Global.D3DADAPTER_DEFAULT(),
                             DeviceType.Hardware,
                             ohwnd,
                             CreateFlags.FpuPreserve
                             |SharpDX.Direct3D9.CreateFlags.SoftwareVertexProcessing,
                             pp, out e6J
                            ) != 0
         ) {
                              
        // Reached only if both attempts failed. The && short-circuit runs the software vertex
        // processing attempt only after the hardware attempt returns nonzero. FpuPreserve in both
        // calls stops Direct3D from lowering the FPU precision used by the double-precision math
        // elsewhere.
        object obj;
        obj = y6u; LorlaRel.RTL.__Global.ReleaseInterface( ref obj ) ; y6u = (IDirect3D9)obj;
        return ok;
      }

      Capabilities cp;
      e6J.GetDeviceCaps( out cp);
      // Anisotropy is capped at 4: a device reporting 16 stores 4, and one reporting 2 keeps 2.
      G6K = (uint)cp.MaxAnisotropy;
      if ( G6K >= 4 )
        G6K = 4 ;
      // Stores the larger texture limit, so a device allowing 8192 by 4096 stores 8192.
      __Global.wSm = Math.Max( cp.MaxTextureWidth, cp.MaxTextureHeight );

      oPolyRoof = new DRAROVEL_Tessellation();
      if ( oPolyRoof == null ) {
        throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_3D_FAIL ),
                                  "InitD3D", 4 );
      }
      oTextureHelper = new DRAROVEL_Direct3DTextureHelper();
      ok = true;
      return ok;
    }
    #endregion //Init3D

    #region TN0
    /// <summary>
    /// Clamps X into [-π/2, π/2] and wraps Y into a non-negative angle before building the light
    /// direction. Both values are kept in sunPosition.
    /// </summary>
    public override void SetSunPosition(DRAROVEL_Point _value) {
      double aux;
      Vector3 v;

      if (_value.X > Math.PI / 2)
        sunPosition.X = Math.PI / 2;
      else if (_value.X < -Math.PI / 2)
        sunPosition.X = -Math.PI / 2;
      else
        sunPosition.X = _value.X;

      // truncateTo2Pi may return a negative value. Adding 2π then moves it into range, so -π/2
      // becomes 3π/2.
      aux = truncateTo2Pi(_value.Y);

      if (aux >= 0)
        sunPosition.Y = aux;
      else
        sunPosition.Y = (2 * Math.PI) + aux;

      aux = Math.Cos(sunPosition.X);

      // With X = 0 and Y = 0 the direction is (0, 1, 0). With X = π/2 the cosine is 0 and the
      // direction becomes (0, 0, -1).
      v = new Vector3( (float)(-aux * Math.Sin(sunPosition.Y)),
                       (float)(aux * Math.Cos(sunPosition.Y)),
                       (float)(-Math.Sin(sunPosition.X)));
      // The vector is already unit length in exact math; normalizing removes float rounding before
      // it is assigned to the light.
      v.Normalize();
      L6h.Direction = v;
    }
    #endregion Sunposition
  }
  #endregion
    #region TN10
  public partial class DRAROVEL_Renderer3DDirectX9 : DRAROVEL_Renderer3DDirectXAbstract
  {
    /// <summary>
    /// Multiplies the stored heights in every tile group, label and line tile by _value, measured
    /// from each element's base. Heights change in place, so calling with 2 twice gives four times
    /// the original height.
    /// </summary>
    protected internal override void scaleMeshTilesM( double _value ) {
      if ( meshVectTilesCounterCW > 0 ) {
        for ( int i = 0; i <= ( meshVectTilesCounterCW - 1 ); i++ ) {
          var buflen = (int)( B68[i] as DRAROVEL_Renderer3DDirectX9.LayerBuffer ).NumberOfVertexes();
          DRAROVEL_Renderer3DDirectX9.LayerBuffer buor = B68[i] as DRAROVEL_Renderer3DDirectX9.LayerBuffer;
          // Vertices are handled in groups of six. j and j+4 keep their base heights, while j+1
          // and j+5 get base plus the old span times _value. j+3 copies the new top of j+1, and
          // j+2 copies the base of j+4. For example, base 10, top 30 and _value 0.5 give a top of
          // 20.
          for ( int j = 0; j < buflen; j += 6 ) {
            float old_ww = buor.vertArray[j].P.Z;
            float old_hh = buor.vertArray[j + 1].P.Z;
            float old_ww2 = buor.vertArray[j + 4].P.Z;
            float old_hh2 = buor.vertArray[j + 5].P.Z;

            float dataH = (float)( ( old_hh - old_ww ) * _value );
            buor.vertArray[j].P.Z = old_ww;
            buor.vertArray[j + 1].P.Z = buor.vertArray[j].P.Z + dataH;
            buor.vertArray[j + 3].P.Z = buor.vertArray[j + 1].P.Z;

            dataH = (float)( ( old_hh2 - old_ww2 ) * _value );
            buor.vertArray[j + 4].P.Z = old_ww2;
            buor.vertArray[j + 5].P.Z = buor.vertArray[j + 4].P.Z + dataH;
            buor.vertArray[j + 2].P.Z = buor.vertArray[j + 4].P.Z;
          }
          buor.SetBufferLost();
        }
      }

      if ( meshVectTilesCounterCR > 0 ) {
        for ( int i = 0; i <= ( meshVectTilesCounterCR - 1 ); i++ ) {
          var buflen = (int)( C6m[i] as DRAROVEL_Renderer3DDirectX9.LayerBuffer ).NumberOfVertexes() ;
          DRAROVEL_Renderer3DDirectX9.LayerBuffer buc = C6m[i] as DRAROVEL_Renderer3DDirectX9.LayerBuffer;
          for ( int j = 0; j <= ( buflen - 1 ); ++j ) {
            // arVectPolyRoofC holds each vertex's scaled part of its height. The old part is
            // removed and the scaled part added, and then the stored part is replaced. For
            // example, Z 25 with part 5 and _value 2 becomes Z 30 with part 10, which the next
            // call scales again.
            buc.vertArray[j].P.Z = (float)( buc.vertArray[j].P.Z - arVectPolyRoofC[i][j] + arVectPolyRoofC[i][j] * _value );
            arVectPolyRoofC[i][j] = (float)( arVectPolyRoofC[i][j] * _value );
          }
          buc.SetBufferLost();
        }
      }

      if ( meshVectTilesCounterTW > 0 ) {
        for ( int i = 0; i <= ( meshVectTilesCounterTW - 1 ); i++ ) {
          var buflen = (int)( N6i[i] as DRAROVEL_Renderer3DDirectX9.LayerBuffer ).NumberOfVertexes();
          DRAROVEL_Renderer3DDirectX9.LayerBuffer buor = N6i[i] as DRAROVEL_Renderer3DDirectX9.LayerBuffer;
          // Same six-vertex rescaling as above, applied to texVertArray of the tiles counted by
          // meshVectTilesCounterTW.
          for ( int j = 0; j < buflen; j += 6 ) {
            float old_ww = buor.texVertArray[j].P.Z;
            float old_hh = buor.texVertArray[j + 1].P.Z;
            float old_ww2 = buor.texVertArray[j + 4].P.Z;
            float old_hh2 = buor.texVertArray[j + 5].P.Z;

            float dataH = (float)( ( old_hh - old_ww ) * _value );
            buor.texVertArray[j].P.Z = old_ww;
            buor.texVertArray[j + 1].P.Z = buor.texVertArray[j].P.Z + dataH;
            buor.texVertArray[j + 3].P.Z = buor.texVertArray[j + 1].P.Z;

            dataH = (float)( ( old_hh2 - old_ww2 ) * _value );
            buor.texVertArray[j + 4].P.Z = old_ww2;
            buor.texVertArray[j + 5].P.Z = buor.texVertArray[j + 4].P.Z + dataH;
            buor.texVertArray[j + 2].P.Z = buor.texVertArray[j + 4].P.Z;
          }
          buor.SetBufferLost();
        }
      }

      if ( meshVectTilesCounterTR > 0 ) {
        for ( int i = 0; i <= ( meshVectTilesCounterTR - 1 ); i++ ) {
          var buflen = (int)(O6B[i] as DRAROVEL_Renderer3DDirectX9.LayerBuffer).NumberOfVertexes();
          DRAROVEL_Renderer3DDirectX9.LayerBuffer buor = O6B[i] as DRAROVEL_Renderer3DDirectX9.LayerBuffer;
          for ( int j = 0; j <= ( buflen - 1 ); j++ ) {
            // Same offset rescaling as above, using arVectPolyRoofT for the textured vertices of
            // the O6B tiles.
            buor.texVertArray[j].P.Z = (float)( buor.texVertArray[j].P.Z - arVectPolyRoofT[i][j] + arVectPolyRoofT[i][j] * _value );
            arVectPolyRoofT[i][j] = (float)( arVectPolyRoofT[i][j] * _value );
          }
          buor.SetBufferLost();
        }
      }

      T_labelInfo[] arLblOp = X6k;

      // arLblOp only guards against a null or empty array; X6k is updated directly. Each LabelZ
      // moves to LabelB plus its old height above LabelB times _value.
      if ( arLblOp != null && arLblOp.Length - 1 >= 0 ) {
        for ( int i = 0; i <= ( arLblOp.Length - 1 ); i++ ) {
          float dataH = (float)( ( X6k[i].LabelZ - X6k[i].LabelB ) * _value );
          X6k[i].LabelZ = X6k[i].LabelB + dataH;
        }
      }

      // Each line tile holds runs of vertical segments, where both vertices share X and Y. Each
      // run is followed by an equal number of vertices forming the top edges that must follow the
      // new heights.
      if ( meshLineTilesCounter > 0 ) {
        for ( int i = 0; i <= ( meshLineTilesCounter - 1 ); i++ ) {
          int tmp = 0 ;
          int auxCnt = meshLineTiles[i].Count ;
          int x = 0;
          int step1 = 0;
          int step2 = 0;
          int end_ = 0;
          int cnt = meshLineTiles[i].Count;
          int j = 0;
          while ( true ) {
            int tmp2 = 0;
            // Counts in tmp2 the vertices of consecutive vertical pairs starting at j, stopping at
            // the first non-vertical pair or the end of the buffer.
            while ( true ) {
              if ( meshLineTiles[i].Buffer[j].P.X == meshLineTiles[i].Buffer[j+1].P.X
                   && meshLineTiles[i].Buffer[j].P.Y == meshLineTiles[i].Buffer[j+1].P.Y
                 ) {
                tmp2 = tmp2 + 2;
              }
              else {
                break ;
              }
              j += 2;
              if ( j >= cnt )
                break ;
            }
            // A run starting with a non-vertical pair sets x to the count, which ends this tile. A
            // run covering the whole buffer rescales every pair and has no top edges to update.
            if (tmp2 == 0)
              x = auxCnt;
            else if (tmp2 == auxCnt)
            {
              for ( x=0; x<tmp2; x+=2)
              {
                float num1 = (float)( ( meshLineTiles[i].Buffer[x+1].P.Z - meshLineTiles[i].Buffer[x].P.Z ) * _value );
                meshLineTiles[i].Buffer[x+1].P.Z = meshLineTiles[i].Buffer[x].P.Z + num1;
              }
              break ;
            }
            else
            {
              // For tmp 0 and tmp2 6, pairs 0-1, 2-3 and 4-5 get new tops. Those tops are copied
              // into 6 and 11, 7 and 8, and 9 and 10. This forms top segments 6-7, 8-9 and 10-11,
              // the last of which closes back to the first top.
              x = tmp;
              bool flag = true;
              while (true)
              {
                float num1 = (float)( ( meshLineTiles[i].Buffer[x+1].P.Z - meshLineTiles[i].Buffer[x].P.Z ) * _value );
                meshLineTiles[i].Buffer[x+1].P.Z = meshLineTiles[i].Buffer[x].P.Z + num1;
                if (flag)
                {
                  meshLineTiles[i].Buffer[x + tmp2].P.Z = meshLineTiles[i].Buffer[x + 1].P.Z;
                  meshLineTiles[i].Buffer[x + tmp2 + tmp2 - 1].P.Z = meshLineTiles[i].Buffer[x + 1].P.Z;
                  flag = false;
                }
                else
                {
                  meshLineTiles[i].Buffer[(x - 1) + tmp2].P.Z = meshLineTiles[i].Buffer[x + 1].P.Z;
                  meshLineTiles[i].Buffer[x + tmp2].P.Z = meshLineTiles[i].Buffer[x + 1].P.Z;
                }
                x += 2;
                if (x >= tmp + tmp2)
                  break ;
              }
              // The next run starts after the vertical pairs and their top edges, so index 12 in
              // the example above.
              step1 = tmp + 2 * tmp2;
              x = step1;
            }
            if ( x >= auxCnt )
              break;
            step2 = x;
            end_ = step2;
            j = end_;
            tmp = step2;
          }
        }
      }
    }

        /// <summary>
        /// Copies _data into buf with colors and texture coordinates, then draws it through S6d
        /// with texture C6I. _prim 1 is drawn as a strip and _prim 0 as a list. An area (_part) is
        /// mapped by its 2D extent; an outline repeats its texture along its length. Untextured
        /// stream Q6y is bound again before returning 0.
        /// </summary>
        protected internal override unsafe int drawVectorTexture(Object _shp, Boolean _part, DRAROVEL_Renderer3DVertex[] _data, Int32 _prim, Int32 _num, Double _len)
        {
            Int32 i, cnt;
            DRAROVEL_Renderer3DVertex[] buf = null;
            DRAROVEL_Extent ext;
            DRAROVEL_Point txp = new DRAROVEL_Point();
            uint alpha;
            Double lstp, nctp, len;
            Boolean localTexDir;
            DRAROVEL_Renderer3DShape vShp;

            DRAROVEL_Point z = new DRAROVEL_Point();

            vShp = _shp as DRAROVEL_Renderer3DShape;
            // Works on a copy because the outline branch flips the direction each time a marker
            // length is passed; texDir itself stays unchanged.
            localTexDir = texDir;
            if (_part)
                C6I = (oTextureHelper as DRAROVEL_Direct3DTextureHelper).getTexture(vShp.Texture);
            else
                C6I = (oTextureHelper as DRAROVEL_Direct3DTextureHelper).getTexture(vShp.OutlineTexture);

            // A strip needs _num vertices and a list three per triangle, so a list of 4 triangles
            // needs 12.
            switch (_prim)
            {
                case 1:
                    Array.Resize<DRAROVEL_Renderer3DVertex>(ref buf, _num);
                    break;
                case 0:
                    cnt = _num * 3;
                    Array.Resize<DRAROVEL_Renderer3DVertex>(ref buf, cnt);
                    break;
            }

            // Alpha comes from a percentage. 100 gives 255, which skips setTextureOperations
            // below, and 50 passes 127.5 to TruncS.
            if (vShp.IsSelected)
                alpha = (uint)LorlaRel.RTL.__Global.TruncS(oGIS.SelectionTransparency / 100.0 * 255);
            else
                alpha = (uint)LorlaRel.RTL.__Global.TruncS(currentVL.Transparency / 100.0 * 255);

            cnt = _num;
            if (_part)
            {
                switch (_prim)
                {
                    case 1:
                        cnt = _num;
                        break;
                    case 0:
                        cnt = _num * 3;
                        break;
                }

                // Each vertex's X and Y are mapped by vectTexVal against the shape's extent. When
                // texDir is false, Tu is mirrored as 1 minus the value.
                ext = shpExt3D(_data, cnt);  //find 2D extent
                for (i = 0; i <= (cnt - 1); i++)
                {
                    buf[i].P = _data[i].P;
                    buf[i].N = _data[i].N;
                    if (vShp.IsSelected)
                        buf[i].Color = (uint)LorlaRel.RTL.SharpDX.__Global.D3DCOLOR_ARGB((int)alpha, oGIS.SelectionGisColor.R, oGIS.SelectionGisColor.G,
                          oGIS.SelectionGisColor.B);
                    else
                        buf[i].Color = (uint)LorlaRel.RTL.SharpDX.__Global.D3DCOLOR_ARGB((int)alpha, vShp.Color.R, vShp.Color.G, vShp.Color.B);
                    txp.X = buf[i].P.X;
                    txp.Y = buf[i].P.Y;
                    txp = vectTexVal(ext, txp);
                    if (localTexDir)
                    {
                        buf[i].Tu = (float)txp.X;
                        buf[i].Tv = (float)txp.Y;
                    }
                    else
                    {
                        buf[i].Tu = (float)(1 - txp.X);
                        buf[i].Tv = (float)(txp.Y);
                    }
                }

                // cnt becomes the triangle count for the helper: a 10-vertex strip gives 8, and a
                // list keeps _num.
                switch (_prim)
                {
                    case 1:
                        cnt = _num - 2;
                        break;
                    case 0:
                        cnt = _num;
                        break;
                }
            }
            else
            {
                // The Z range is needed only when Tv follows height. texMode fixes Tv at 1 and 0
                // instead.
                if (!texMode)
                    z = zRange(_data, _num);  //find min and max Z
                cnt = _num - 2;
                len = _len;
                // A zero length falls back to markerLgth as the texture repeat length.
                if (_len == 0)
                    len = markerLgth;
                lstp = 0;

                for (i = 0; i <= (_num - 1); i++)
                {
                    buf[i].P = _data[i].P;
                    buf[i].N = _data[i].N;

                    if (vShp.IsSelected)
                        buf[i].Color = (uint)LorlaRel.RTL.SharpDX.__Global.D3DCOLOR_ARGB((int)alpha, oGIS.SelectionGisColor.R, oGIS.SelectionGisColor.G, oGIS.SelectionGisColor.B);
                    else
                        buf[i].Color = (uint)LorlaRel.RTL.SharpDX.__Global.D3DCOLOR_ARGB((int)alpha, vShp.OutlineColor.R, vShp.OutlineColor.G, vShp.OutlineColor.B);

                    // Even vertices add their 2D distance from vertex i-2 to lstp and set Tu to
                    // lstp/len. When lstp passes len it resets and the direction flips. With len
                    // 10 and steps of 4, Tu runs 0, 0.4, 0.8 and then 1 after the flip.
                    if ((i % 2) == 0)
                    {
                        if (i >= 2)
                        {
                            nctp = LorlaRel.RTL.__Global.Sqrt(LorlaRel.RTL.__Global.Sqr(buf[i].P.X - buf[i - 2].P.X) + LorlaRel.RTL.__Global.Sqr(buf[i].P.Y - buf[i - 2].P.Y));
                            lstp += nctp;
                        }
                        if (lstp > len)
                        {
                            lstp = 0;
                            localTexDir = !localTexDir;
                        }
                        if (localTexDir == true)
                            buf[i].Tu = (float)(lstp / len);
                        else
                            buf[i].Tu = (float)(1 - lstp / len);

                        if (texMode == true)
                            buf[i].Tv = 1;
                        else
                            buf[i].Tv = (float)(1 - (buf[i].P.Z - z.X) / (z.Y - z.X));
                    }
                    else
                    {
                        // Odd vertices pair with the even vertex before them and share its Tu, so
                        // both ends of each cross-section sample the same texture column.
                        buf[i].Tu = buf[i - 1].Tu;
                        if (texMode == true)
                            buf[i].Tv = 0;
                        else
                            buf[i].Tv = (float)(1 - (buf[i].P.Z - z.X) / (z.Y - z.X));
                    }
                }
            }

            // The vertex stride is the struct size, and the FVF adds one texture coordinate set to
            // position, normal and color.
            e6J.SetStreamSource(0, S6d, 0, sizeof(DRAROVEL_Renderer3DVertex));
            e6J.SetFVF(VertexFormat.Position | VertexFormat.Normal | VertexFormat.Diffuse | VertexFormat.Texture1);
            e6J.SetTexture(0, C6I);

            if (alpha != 255u)
            {
                setTextureOperations();  //tekstura
            }

            switch (_prim)
            {
                case 1:
                    triStripToListT(_part, buf, cnt);
                    break;
                case 0:
                    triListToListT(_part, buf, cnt);
                    break;
            }

            // Restores the untextured stream, format and stage state that the vector drawing in
            // partialRender sets and expects.
            e6J.SetStreamSource(0, Q6y, 0, sizeof(DRAROVEL_Renderer3DVertex));
            e6J.SetFVF(VertexFormat.Position | VertexFormat.Normal | VertexFormat.Diffuse);
            e6J.SetTexture(0, null);
            e6J.SetTextureStageState(0, TextureStage.AlphaArg1, TextureArgument.Texture);
            return 0;
        }

    #endregion

    #region TN2
    /// <summary>
    /// Each vertex gets triangleNormal with itself first and the other two in cyclic order. When
    /// _wind is false all three normals are negated, so the opposite winding gets the opposite
    /// direction.
    /// </summary>
    protected internal override void setPolyRoofN(ref DRAROVEL_Renderer3DVertex _ver1,
                                                  ref DRAROVEL_Renderer3DVertex _ver2,
                                                  ref DRAROVEL_Renderer3DVertex _ver3,
                                                  Boolean _wind)
    {
      Vector3 ptg1;
      Vector3 ptg2;
      Vector3 ptg3;

      ptg1.X = _ver1.P.X;
      ptg1.Y = _ver1.P.Y;
      ptg1.Z = _ver1.P.Z;
      ptg2.X = _ver2.P.X;
      ptg2.Y = _ver2.P.Y;
      ptg2.Z = _ver2.P.Z;
      ptg3.X = _ver3.P.X;
      ptg3.Y = _ver3.P.Y;
      ptg3.Z = _ver3.P.Z;

      _ver1.N = triangleNormal(ptg1, ptg2, ptg3);
      _ver2.N = triangleNormal(ptg2, ptg3, ptg1);
      _ver3.N = triangleNormal(ptg3, ptg1, ptg2);

      if (_wind == false)
      {
        _ver1.N.X = -_ver1.N.X;
        _ver1.N.Y = -_ver1.N.Y;
        _ver1.N.Z = -_ver1.N.Z;

        _ver2.N.X = -_ver2.N.X;
        _ver2.N.Y = -_ver2.N.Y;
        _ver2.N.Z = -_ver2.N.Z;

        _ver3.N.X = -_ver3.N.X;
        _ver3.N.Y = -_ver3.N.Y;
        _ver3.N.Z = -_ver3.N.Z;
      }
    }
    #endregion

    #region TN3
    /// <summary>
    /// Appends one triangle's three vertices and adds one to NumObjects; from an empty buffer,
    /// NumPoints becomes 3 and NumObjects 1. The array gets initVideoVBSize slots on first use.
    /// When NumPoints plus 6 reaches videoVertexBufferSize, it first grows by videoVBIncrement.
    /// addInfoFunc runs before the vertices are written in both paths.
    /// </summary>
    protected internal override void addToVTLBufT(Boolean _part,
                                                  ref DRAROVEL_Renderer3DTextureTriangleListBuffer _buf,
                                                  DRAROVEL_Renderer3DVertex _ptg1,
                                                  DRAROVEL_Renderer3DVertex _ptg2,
                                                  DRAROVEL_Renderer3DVertex _ptg3)
    {
      addInfo addnf;
      DRAROVEL_Renderer3DVertex ver_1_pt;
      DRAROVEL_Renderer3DVertex ver_2_pt;
      DRAROVEL_Renderer3DVertex ver_3_pt;

      addnf = new addInfo();
      addnf._part = _part;
      addnf.eb = this;

      if (_buf.TriLst == null || _buf.TriLst.Length == 0)
        Array.Resize<DRAROVEL_Renderer3DVertex>(ref _buf.TriLst, initVideoVBSize);

      if (_buf.NumPoints + 6 < videoVertexBufferSize)
      {
        addInfoFunc(ref addnf);
        _buf.TriLst[_buf.NumPoints] = _ptg1;
        _buf.NumPoints = _buf.NumPoints + 1;
        _buf.TriLst[_buf.NumPoints] = _ptg2;
        _buf.NumPoints = _buf.NumPoints + 1;
        _buf.TriLst[_buf.NumPoints] = _ptg3;
        _buf.NumPoints = _buf.NumPoints + 1;

        _buf.NumObjects = _buf.NumObjects + 1;
      }
      else
      {
        ver_1_pt = _ptg1;
        ver_2_pt = _ptg2;
        ver_3_pt = _ptg3;

        Array.Resize<DRAROVEL_Renderer3DVertex>(ref _buf.TriLst, (_buf.TriLst.GetUpperBound(0) + 1) + videoVBIncrement);
        addInfoFunc(ref addnf);

        _buf.TriLst[_buf.NumPoints] = ver_1_pt;
        _buf.NumPoints = _buf.NumPoints + 1;
        _buf.TriLst[_buf.NumPoints] = ver_2_pt;
        _buf.NumPoints = _buf.NumPoints + 1;
        _buf.TriLst[_buf.NumPoints] = ver_3_pt;
        _buf.NumPoints = _buf.NumPoints + 1;
        _buf.NumObjects = _buf.NumObjects + 1;
      }
    }
    #endregion

    #region TN4
    /// <summary>
    /// Returns 0 at once if nothing is buffered. Otherwise turns the buffered triangles into a new
    /// tile through addVectMeshTileC, which updates meshMPatchTilesCounterC and u60 by ref.
    /// </summary>
    protected internal override int saveMPatchBufC()
    {
      int chk;
      int result = 0;

      if (mpatchBufC.NumObjects == 0)
      {
        result = 0;
        return result;
      }

      //create system mesh
      chk = addVectMeshTileC(ref meshMPatchTilesCounterC, ref u60,
                              ref mpatchBufC,
                              (uint)(mpatchBufC.NumObjects));

      // On failure the buffer is emptied and safeRendering set before throwing. The out-of-memory
      // code gets its own message.
      if (chk!=0)
      {
        safeRendering = true;
        mpatchBufC.NumPoints = 0;
        mpatchBufC.NumObjects = 0;
        Array.Resize<DRAROVEL_Renderer3DVertex>(ref mpatchBufC.TriLst, 0);

        if ( chk == unchecked( (int)0x8007000E ) ) { // out-of-memory
          throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_3D_FAIL),
                                   "Out of memory", 1);}
        else  {throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_3D_FAIL),
                                   "saveMPatchBufC", 1); }
      }

      mpatchBufC.NumPoints = 0;
      mpatchBufC.NumObjects = 0;
      Array.Resize<DRAROVEL_Renderer3DVertex>(ref mpatchBufC.TriLst, 0);

      // After the third tile MPC has three entries, and index 2 gets the layer's alpha. Tile info
      // type 9 ties the tile to u60, which markSelShape also uses for type 9.
      Array.Resize<UInt32>(ref transpInfo.MPC, meshMPatchTilesCounterC);
      transpInfo.MPC[meshMPatchTilesCounterC - 1] = (uint)LorlaRel.RTL.__Global.TruncS(currentVL.Transparency / 100.0 * 255);
      addVectorTilesInfo(9, (int)(meshMPatchTilesCounterC - 1));

      result = 0;
      return result;
    }
    #endregion

    #region TN6
    /// <summary>
    /// Scans every arBufSelInfo entry instead of stopping at the first match, so a layer stored in
    /// several buffers is marked in each. The buffer type picks the tile array and setAInfo
    /// variant, and type 5 changes nothing. The window is repainted only when _update is true.
    /// </summary>
    protected internal override void markSelShape(DRAROVEL_Layer _layer, int _shpid, int _part, DRAROVEL_Color _color, Boolean _mode, Boolean _update)
    {
      SelShape selShp;
      int i;

      selShp = new SelShape();
      selShp._mode = _mode;
      selShp._color = _color;
      selShp.ec = this;
      selShp._part = _part;
      selShp._shpid = _shpid;

      for (i = 0; i <= bufSelInfoCounter - 1; i++)
      {
        if (arBufSelInfo[i].Layer == _layer)
        {
          selShp.bt = arBufSelInfo[i].BufferType;
          selShp.i0 = arBufSelInfo[i].BufferIndex;
          selShp.a = (byte)LorlaRel.RTL.__Global.TruncS(_layer.Transparency / 100.0 * 255.0);
          selShp.bufposi = i;
          switch (selShp.bt)  //arBufSelInfo[i].BufferType
          {
            case 1:
              setAInfo(ref selShp, ref B68);
              break;
            case 2:
              setAInfo(ref selShp, ref C6m);
              break;
            case 3:
              setAInfo2(ref selShp, ref N6i);
              break;
            case 4:
              setAInfo2(ref selShp, ref O6B);
              break;
            case 5:
              break ;
            case 6:
              setAInfo3(ref selShp, ref V6s);
              break;
            case 7:
              setAInfo(ref selShp, ref T6g);
              break;
            case 8:
              setAInfo3(ref selShp, ref p6U);
              break;
            case 9:
              setAInfo4(ref selShp, ref u60);
              break;
            case 10:
              setAInfo4(ref selShp, ref S63);
              break;
            case 11:
              setAInfo5(ref selShp, ref meshLineTiles);
              break;
            case 12:
              setAInfo6(ref selShp, ref meshPointTiles);
              break;
          }
        }
      }

      if (_update == true)
        Repaint();
    }
    #endregion TN6

    #region TN7
    /// <summary>
    /// Marks the tiles of the layers to redraw, sets up per-layer state while walking the tile
    /// info, and draws every tile group inside one BeginScene/EndScene pair. Returns false only
    /// when no tile info exists.
    /// </summary>
    protected internal unsafe bool partialRender()
    {
      var pBit = this;
      partialInfo pl;

      int vect_counter_kk;
      int m;
      DRAROVEL_Layer sm;
      uint tm;
      Byte r;
      Byte g;
      Byte b;

      partialInfo pl_;
      pl_ = new partialInfo();

      pl = pl_;
      pl.ed = this;

      bool result = false;
      if (vectorTilesInfoCounter == 0)
      {
        bPartialUpdate = false;
        return result;
      }

      int j;
      j = 0;

      // Walks oGIS.Items from last to first and stops at the first non-null item that is not an
      // uncached vector layer. Every tile info entry of each layer visited is marked ToDraw and
      // passed to partialInfoFunc.
      pl.j = oGIS.Items.Count - 1;
      if (pl.j >= j)
      {
        // j becomes -1, the stop value, so three items are visited as 2, 1, 0.
        j--;
        do
        {
          sm = oGIS.Items[pl.j] as DRAROVEL_Layer;
          if (sm != null)
          {
            if (sm is DRAROVEL_LayerVector && !sm.CachedPaint)
            {
              int vect_counter_k;
              vect_counter_kk = vectorTilesInfoCounter - 1;
              vect_counter_k = 0;
              if (vect_counter_k <= vect_counter_kk)
              {
                // Turning the last index into an exclusive end lets the do-while visit every entry
                // exactly once.
                vect_counter_kk++;
                do
                {
                  if (sm == arVectorTilesInfo[vect_counter_k].Layer)
                  {
                    partialInfoFunc(ref pl, vect_counter_k);
                    arVectorTilesInfo[vect_counter_k].ToDraw = true;
                  }
                  vect_counter_k++;
                } while (vect_counter_k != vect_counter_kk);
              }
            }
            else
            {
              break;
            }
          }
          pl.j = pl.j - 1;
        } while (pl.j != j);
      }

      shpNo = 0;
      pl.old_zu = zUnit;

      if (lightSwitch == true)
      {
        lightOn();
      }
      else
      {
        lightOff();
      }

      pixSize = GetPixelSize().X;
      // Clearing currentVL makes the first entry always count as a new layer.
      currentVL = null;

      pBit.releaseLabelInfo();
      j = vectorTilesInfoCounter - 1;
      m = 0;

      if (m <= j)
      {
        j++;
        do
        {

          // Entries for the same layer as the previous one do nothing. Only the entry that starts
          // a run of a layer reaches the curVL lookup and receiveLayerVector.
          if (currentVL == arVectorTilesInfo[m].Layer)
          {

          }
          else
          {
            currentVL = arVectorTilesInfo[m].Layer;
            vect_counter_kk = curVLSize - 1;
            pl.j = 0;
            if (pl.j <= vect_counter_kk)
            {
              vect_counter_kk++;
              do
              {
                if (curVL[pl.j].Lv == currentVL)
                {
                  pl.lv = currentVL;
                  projFactor = curVL[pl.j].Zu;
                  projMFactor = curVL[pl.j].Fx;
                  cutVectExtentL = oGIS.CS.ExtentToCS(currentVL.CS, cutVectExtentV);

                  // Edge color uses edgesColor with the layer's alpha, for example 255 at
                  // transparency 100.
                  tm = (uint)LorlaRel.RTL.__Global.TruncS((currentVL.Transparency / 100.0 * 255));
                  r = edgesColor.R;
                  g = edgesColor.G;
                  b = edgesColor.B;
                  edColor = (uint)LorlaRel.RTL.SharpDX.__Global.D3DCOLOR_ARGB((int)tm, r, g, b); //shape edge (static)

                  pBit.setCVLTransparency();
                  break ;
                }
                pl.j = pl.j + 1;
              } while (pl.j != vect_counter_kk);
            }

            if (arVectorTilesInfo[m].ToDraw)
            {
              receiveLayerVector(ref pl);
            }
          }
          m++;
        } while (m != j);
      }

      bPartialUpdate = false;
      // EndScene sits in finally, so a failing draw call still closes the scene.
      e6J.BeginScene();
      try
      {
        //Vectors
        e6J.SetStreamSource(0, Q6y, 0, sizeof(DRAROVEL_Renderer3DVertex));
        e6J.SetFVF(VertexFormat.Position | VertexFormat.Normal | VertexFormat.Diffuse);
        e6J.SetTexture(0, null);
        pBit.drawVectTiles();

        //Lins
        pBit.drawMeshLinTiles();

        //Points
        pBit.drawMeshPntTiles();
        pBit.drawMPatchTiles();
        // Blending is switched off only when the last layer handled is not fully opaque.
        if (currentVL != null && currentVL.Transparency != 100)
          blendOff();


      }
      finally
      {
        e6J.EndScene();
      }

      // zUnit was saved before the layer loop, so whatever the per-layer steps leave in it does
      // not last beyond this call.
      zUnit = pl.old_zu;
      result = true;
      return result;
    }
    #endregion

    #region TN9
    protected internal override System.Drawing.Point getWindowSize()
    {
      // Reads the size of the window whose handle was stored by SetHWND.
      return LorlaRel.RTL.__Global.GetWindowControlSize(U6L); 
    }


    protected internal override uint getTimeTic()
    {
      return LorlaRel.RTL.__Global.GetTickCount();
    }
    #endregion
  }
}
#pragma warning restore 1591
