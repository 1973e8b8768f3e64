/*
 * Direct3D 9 side of a 3D map renderer: it creates the device, presents frames, frees geometry,
 * sets the light mix, and turns DEM and vector layers into vertex buffers that are drawn inside
 * device scenes. reInit3D creates y6u and the device e6J that every other method here draws with.
 * draw3DVector first rebuilds mesh layers from curMesh through prepareMesh, doCallBackTin and
 * saveTinBufT, then walks the vector layers in curVL, fills the save* buffers through ForEach
 * callbacks and draws the tiles. drawLabels then draws labels with alpha blending and restores the
 * stream, format, light and filter state that draw3DVector uses. Flags such as lightSwitch,
 * tinBmp, shpNo and reRenderCall are shared by these methods.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using RTL = LorlaRel.RTL;
using LorlaRel.RTL.SharpDX;

using SharpDX;
using SharpDX.Mathematics.Interop;
using SharpDX.Direct3D9;




namespace LorlaRel.RENNORIX
{
    public partial class DRAROVEL_Renderer3DDirectX9 : DRAROVEL_Renderer3DDirectXAbstract
    {
        protected internal override void reInit3D()
        {
            // Earlier interfaces are dropped first, so reInit3D can be called again to rebuild the
            // device from nothing.
            releaseAllInterfaces();
            y6u = RTL.SharpDX.__Global.Direct3DCreate9(9);
            // A null Direct3D object ends the method quietly and leaves no device; a failure later
            // on throws EGIS_Exception instead, with codes 0, 1 and 2 for the mode, device and
            // buffer steps.
            if (y6u == null)
                return;
            DisplayMode v_mode;

            // The back buffer takes the adapter's current display format, as Direct3D 9 needs for
            // windowed presentation.
            if (y6u.GetAdapterDisplayMode(RTL.SharpDX.__Global.D3DADAPTER_DEFAULT(), out v_mode) != 0)
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_3D_FAIL), "ReInitD3D", 0);
            PresentParameters v_pp = RTL.SharpDX.__Global.TD3DPresentParameters_Create();
            v_pp.Windowed = true;
            v_pp.SwapEffect = SwapEffect.Discard;
            v_pp.BackBufferFormat = v_mode.Format;
            v_pp.BackBufferCount = 1;
            // In windowed mode a width and height of 0 make Direct3D 9 take the size from the
            // target window's client area.
            v_pp.BackBufferWidth = 0;
            v_pp.BackBufferHeight = 0;
            v_pp.EnableAutoDepthStencil = true;
            // D24S8 gives a 24-bit depth buffer plus an 8-bit stencil.
            v_pp.AutoDepthStencilFormat = Format.D24S8;
            v_pp.PresentationInterval = PresentInterval.Default;
            // Antialiasing falls back step by step: four samples if the default adapter allows
            // them for X8R8G8B8 in windowed mode, else two, else none.
            if (y6u.CheckDeviceMultiSampleType(RTL.SharpDX.__Global.D3DADAPTER_DEFAULT(), DeviceType.Hardware, Format.X8R8G8B8, (bool)v_pp.Windowed,
                         MultisampleType.FourSamples, null) == 0)
                TD3DPresentParametersExtender.SetMultiSampleType(ref v_pp, MultisampleType.FourSamples);
            else
                if (y6u.CheckDeviceMultiSampleType(RTL.SharpDX.__Global.D3DADAPTER_DEFAULT(), DeviceType.Hardware, Format.X8R8G8B8, (bool)v_pp.Windowed,
                         MultisampleType.TwoSamples, null) == 0)
                    TD3DPresentParametersExtender.SetMultiSampleType(ref v_pp, MultisampleType.TwoSamples);
                else
                    TD3DPresentParametersExtender.SetMultiSampleType(ref v_pp, MultisampleType.None);

            // Hardware vertex processing is tried first and software vertex processing second;
            // only when both fail is error code 1 thrown. FpuPreserve stops Direct3D from lowering
            // FPU precision for the double math of the host.
            if (y6u.CreateDevice(RTL.SharpDX.__Global.D3DADAPTER_DEFAULT() , DeviceType.Hardware, U6L,
                                     CreateFlags.FpuPreserve | CreateFlags.HardwareVertexProcessing,
                                     v_pp, out e6J) != 0)
                if (y6u.CreateDevice(RTL.SharpDX.__Global.D3DADAPTER_DEFAULT(), DeviceType.Hardware, U6L,
                                     CreateFlags.FpuPreserve | CreateFlags.SoftwareVertexProcessing,
                                     v_pp, out e6J) != 0)
                    throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_3D_FAIL), "ReInitD3D", 1);
            Capabilities v_caps;
            IDirect3DDevice9Extender.GetDeviceCaps(e6J, out v_caps);

            // Anisotropy is capped at 4: a device reporting 16 gives 4, while one reporting 2
            // keeps 2.
            G6K = (uint)v_caps.MaxAnisotropy;

            if (G6K >= 4)
                G6K = 4;


            // A non-zero result from setBuffers throws error code 2; after that the helper bitmap
            // and the sky box and basement textures are built on the new device.
            if (setBuffers() != 0)
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_3D_FAIL), "ReInitD3D", 2);

            arBitmap_w = new DRAROVEL_Bitmap(16, 256);
            makeSkyBoxTex();
            makeBasementTex();

            // A new device starts with default render states, so the lighting chosen by
            // lightSwitch is applied again.
            if (lightSwitch)
                lightOn();
            else
                lightOff();
        }

        protected internal override void blitToWindow()
        {
          // During a screen capture the frame stays in the back buffer and is not presented.
          if (captureScreen)
            return;

          IDirect3DDevice9Extender.Present(e6J, null, null, 0, null);
        }

        protected internal override void releaseGeometry()
        {
            // Device interfaces and label data are freed before the three geometry arrays are cut
            // down.
            releaseAllInterfaces();

            releaseLabelInfo();
            int i;

            i = 0;
            if (q69 != null)
                i = q69.Length;
            if (i > 0 && q69[0].Length > 0)
                i = 0;
            // Array.Resize to 0 leaves q69 as an empty array, even if it was null before; K6j and
            // a6M are handled the same way.
            Array.Resize(ref q69, 0);

            i = 0;
            if (K6j != null)
                i = K6j.Length;
            if (i > 0 && K6j[0].Length > 0)
                i = 0;
            Array.Resize(ref K6j, 0);
            
            i = 0;
            if (a6M != null)
                i = a6M.Length;
            if (i > 0 && a6M[0].Length > 0)
                i = 0;
            Array.Resize(ref a6M, 0);

            // The base class frees its own geometry last.
            base.releaseGeometry();
        }

        /// <summary>
        /// _val, expected in 0..255, splits the light between ambient and diffuse parts that always
        /// add up to 1. For example, 51 gives ambient 0.2 and diffuse 0.8 on each channel. Values
        /// outside 0..255 give components outside 0..1.
        /// </summary>
        protected internal override void setAmbientLightColor(int _val)
        {
            L6h.Ambient.R = (float)(_val / 255.0);
            L6h.Ambient.G = (float)(_val / 255.0);
            L6h.Ambient.B = (float)(_val / 255.0);

            L6h.Diffuse.R = (float)(1 - _val / 255.0);
            L6h.Diffuse.G = (float)(1 - _val / 255.0);
            L6h.Diffuse.B = (float)(1 - _val / 255.0);
        }



        /// <summary>
        /// Does nothing in this renderer.
        /// </summary>
        protected internal override void releaseDataVB() { }

        /// <summary>
        /// Turns one DEM layer into triangles. Each triangle is built in the reused polygon oShp
        /// and passed to doCallBackTin, and oShp is freed on every exit path.
        /// </summary>
        protected internal void  prepareMesh(DRAROVEL_LayerPixel _lp)
        {
          int i, j;
            double dxPart, dyPart;
            DRAROVEL_ShapePolygon oShp = new DRAROVEL_ShapePolygon(null, null, false, 1, null, DRAROVEL_DimensionType.XYZ);
            DRAROVEL_Point3D pt1, pt2, pt3;
            double z;
            bool first;
            object obj;
            T_prepareMesh ptr = default(T_prepareMesh);
            ptr._lp = _lp;
            ptr.dx = this;

      // A non-grid layer becomes a flat rectangle at FalseZ, split into two triangles along the
      // XMin/YMin to XMax/YMax diagonal. A layer whose extent does not meet mapExtent yields
      // nothing.
      if (!_lp.IsGrid())       
      {
        tinBmp = true;
        
        z = _lp.Params.FalseZ;
        if (!__Global.GisIsCommonExtent(mapExtent, _lp.Extent))
        {
          obj = oShp;
          RTL.__Global.FreeObject(ref obj);
          return;
        }
        ptr.ext = prepareMeshEx(ref ptr);

        locationDemTestRec(ref ptr);//Calculate the coodinates of demTestRect
                                                                           
        pt1 = __Global.GisPoint3D(ptr.ext.XMin, ptr.ext.YMin, z);
        pt2 = __Global.GisPoint3D(ptr.ext.XMin, ptr.ext.YMax, z);
        pt3 = __Global.GisPoint3D(ptr.ext.XMax, ptr.ext.YMax, z);
        oShp.Reset();
        oShp.Lock(DRAROVEL_Lock.Projection);
        oShp.AddPart();
        oShp.AddPoint3D(pt1);
        oShp.AddPoint3D(pt2);
        oShp.AddPoint3D(pt3);
        oShp.Params.Area.Color = DRAROVEL_Color.White;
        oShp.Unlock();
        // first is passed as false for the two flat triangles, while the grid path passes true.
        first = false;
        doCallBackTin(oShp, ref first);//oShp not passed by reference

        pt1 = __Global.GisPoint3D(ptr.ext.XMin, ptr.ext.YMin, z);
        pt2 = __Global.GisPoint3D(ptr.ext.XMax, ptr.ext.YMax, z);
        pt3 = __Global.GisPoint3D(ptr.ext.XMax, ptr.ext.YMin, z);
        oShp.Reset();
        oShp.Lock(DRAROVEL_Lock.Projection);
        oShp.AddPart();
        oShp.AddPoint3D(pt1);
        oShp.AddPoint3D(pt2);
        oShp.AddPoint3D(pt3);
        oShp.Params.Area.Color = DRAROVEL_Color.White;
        oShp.Unlock();
        doCallBackTin(oShp, ref first);//oShp not passed by reference
        
      }
      else
      {
        // Grid path: heights are sampled over the whole map extent into arGrid_w, a square of
        // demFrameSize by demFrameSize samples. The first index is the row counted down from YMax,
        // and the second is the column counted right from XMin.
        int lodS3 = lodStep;
        ptr.ext = mapExtent;
        init_arGrid(ref arGrid_w);
        _lp.GetGrid(ptr.ext, arGrid_w);

        double value1, value2, value3, x1TestRect, y1TestRect;
        x1TestRect = ptr.ext.XMin;
        // Sample spacing divides the extent into demFrameSize-1 steps; a width of 1000 with
        // demFrameSize 101 gives dxPart 10.
        dxPart = (ptr.ext.XMax - ptr.ext.XMin) / (demFrameSize - 1);
        y1TestRect = ptr.ext.YMax;
        dyPart = (ptr.ext.YMax - ptr.ext.YMin) / (demFrameSize - 1);
        // Both loops step by lodS3, and i starts at lodS3 so row i-lodS3 exists. With demFrameSize
        // 101 and lodS3 2, j runs 0..98 and i runs 2..98, so no index goes past 100.
        for (j = 0; j < demFrameSize - lodS3; j += lodS3)
        {
          for (i = lodS3; i < demFrameSize - lodS3; i += lodS3)
          {
            // A cell is skipped when any of its four corners holds -99999.
            if (arGrid_w[i][j] != -99999f
                && arGrid_w[i - lodS3][j] != -99999f
                && arGrid_w[i][j + lodS3] != -99999f
                && arGrid_w[i - lodS3][j + lodS3] != -99999f)
            {
              // Heights are scaled and then offset: a sample of 120 with ScaleZ 2 and FalseZ 10
              // gives 250.
              value1 = arGrid_w[i][j] * _lp.Params.ScaleZ + _lp.Params.FalseZ;
              pt1 = __Global.GisPoint3D(x1TestRect + (j * dxPart), y1TestRect - (i * dyPart), value1);

              value2 = arGrid_w[i - lodS3][j] * _lp.Params.ScaleZ + _lp.Params.FalseZ;
              pt2 = __Global.GisPoint3D(x1TestRect + (j * dxPart), y1TestRect - (i - lodS3) * dyPart, value2);

              value3 = arGrid_w[i][j + lodS3] * _lp.Params.ScaleZ + _lp.Params.FalseZ;
              pt3 = __Global.GisPoint3D(x1TestRect + (j + lodS3) * dxPart, y1TestRect - (i * dyPart), value3);

              // First triangle: lower-left (i,j), upper-left (i-lodS3,j) and lower-right
              // (i,j+lodS3).
              oShp.Reset();
              oShp.Lock(DRAROVEL_Lock.Projection);
              oShp.AddPart();
              oShp.AddPoint3D(pt1);
              oShp.AddPoint3D(pt2);
              oShp.AddPoint3D(pt3);
              oShp.Params.Area.Color = DRAROVEL_Color.White;
              oShp.Unlock();
              first = true;
              doCallBackTin(oShp, ref first);//oShp not passed by reference


              // Second triangle: lower-right, upper-left and upper-right, so the pair covers the
              // cell split along its upper-left to lower-right diagonal.
              value1 = arGrid_w[i][j + lodS3] * _lp.Params.ScaleZ + _lp.Params.FalseZ;
              pt1 = __Global.GisPoint3D(x1TestRect + (j + lodS3) * dxPart, y1TestRect - (i * dyPart), value1);

              value2 = arGrid_w[i - lodS3][j] * _lp.Params.ScaleZ + _lp.Params.FalseZ;
              pt2 = __Global.GisPoint3D(x1TestRect + (j * dxPart), y1TestRect - (i - lodS3) * dyPart, value2);

              value3 = arGrid_w[i - lodS3][j + lodS3] * _lp.Params.ScaleZ + _lp.Params.FalseZ;
              pt3 = __Global.GisPoint3D(x1TestRect + (j + lodS3) * dxPart, y1TestRect - (i - lodS3) * dyPart, value3);

              oShp.Reset();
              oShp.Lock(DRAROVEL_Lock.Projection);
              oShp.AddPart();
              oShp.AddPoint3D(pt1);
              oShp.AddPoint3D(pt2);
              oShp.AddPoint3D(pt3);
              oShp.Params.Area.Color = DRAROVEL_Color.White;
              oShp.Unlock();
              first = true;
              doCallBackTin(oShp, ref first);//oShp not passed by reference
            }
          }
        }
      }
          // Both the flat path and the grid path end here and free the working polygon.
          obj = oShp;
          RTL.__Global.FreeObject(ref obj);
        }

        /// <summary>
        /// Runs a mesh phase and then a vector phase in separate scenes. Returns 0, or -1 when an
        /// exception is caught and NotifyPaintException returns false.
        /// </summary>
        protected internal override unsafe int draw3DVector()
        {
            int i;
            int count;
            DRAROVEL_LayerVector lv;
            uint alpha;
            byte colR, colG, colB;
            DRAROVEL_Bitmap bmp = null;
            double oldZUnit;
            bool reRender;
            DRAROVEL_Extent ext;
            int result = 0;
            object obj;

            currentSHP = null;

            // Mesh buffers are rebuilt only on a re-render call or on the first scene; otherwise
            // the saved buffers are used again.
            if (curMeshSize > 0)
            {
                currentVL = null;
                e6J.BeginScene();
                if (reRenderCall || firstScene)
                {
                    count = curMeshSize;
                    for (i = 0; i < count; i++)
                    {
                        tinBmp = false;
                        currentML = curMesh[i].Lx;
                        projFactor = curMesh[i].Zu;
                        if (curMesh[i].Lx.IsGrid())
                        {
                            // The texture bitmap is imgFrameSize pixels high, and its width is
                            // scaled by the cell aspect ratio: imgFrameSize 512 with CellWidth 2
                            // and CellHeight 1 gives 1024 by 512. The bitmap is freed once it has
                            // been copied into the texture h6C.
                            bmp = new DRAROVEL_Bitmap(
                                (int)RTL.__Global.TruncS((double)(imgFrameSize * curMesh[i].Lx.CellWidth) / (double)curMesh[i].Lx.CellHeight),
                                imgFrameSize);
                            oGIS.ViewerParent.ControlDrawTexture(bmp, curMesh[i].Lx, curMesh[i].Lx.ProjectedExtent, oGIS.PPI);
                            h6C = __Global.bitmapToTextureDX9(e6J, bmp);
                            obj = bmp;
                            RTL.__Global.FreeObject(ref obj);
                            bmp = (DRAROVEL_Bitmap)obj;
                            tinBmp = true;
                            prepareMesh(curMesh[i].Lx);
                            saveTinBufT();
                        }
                        else
                        {
                            prepareMesh(curMesh[i].Lx);
                            saveTinBufT();
                        }
                    }
                    tinBmp = false;
                }
                // With vector layers present, the TIN tiles are drawn later together with the
                // vector tiles, and only when this is not a re-render call.
                if (curVLSize == 0)
                    drawMeshTinTiles();
                currentML = null;
                e6J.EndScene();
            }

            // Without vector layers the method ends after the mesh phase.
            if (curVLSize == 0)
                return result;

            // curVLlist gets one slot per vector layer, to hold the running shpNo after that
            // layer.
            Array.Resize(ref curVLlist, curVLSize);
            curVLListSize = curVLSize;

            // With tile info recorded, a true result from partialRender ends the call early. With
            // none recorded, partial update is switched off and the shape count starts again at 0.
            if (bPartialUpdate)
            {
                if (vectorTilesInfoCounter > 0)
                {
                    if (partialRender())
                        return result;
                }
                else
                {
                    bPartialUpdate = false;
                    shpNo = 0;
                }
            }

            try
            {
                reRender = reRenderCall;
                alpha = 255;
                pixSize = GetPixelSize().X;
                e6J.BeginScene();
                try
                {
                    // Vector drawing uses untextured vertices from Q6y with position, normal and
                    // diffuse colour.
                    e6J.SetStreamSource(0, Q6y, 0, sizeof(DRAROVEL_Renderer3DVertex));
                    IDirect3DDevice9Extender.SetFVF(e6J, VertexFormat.Position | VertexFormat.Normal | VertexFormat.Diffuse);
                    e6J.SetTexture(0, null);
                    if (lightSwitch)
                        lightOn();
                    else
                        lightOff();

                    if (curVLListSize != curVLSize && shpNo != 0)
                        shpNo = 0;

                    // zUnit is restored from oldZUnit on the normal path and before each throw.
                    oldZUnit = zUnit;
                    count = curVLSize;
                    for (i = 0; i < count; i++)
                    {
                        lv = curVL[i].Lv;
                        currentVL = lv;
                        currentVLnz = curVL[i].Nz;
                        currentVLnm = curVL[i].Nm;
                        currentVLzmi = curVL[i].Zmi;
                        currentVLmmi = curVL[i].Mmi;
                        projFactor = curVL[i].Zu;
                        projMFactor = curVL[i].Fx;

                        // The projected extent is turned back into layer coordinates and clipped
                        // to the layer's extent; that clipped area is what ForEach enumerates.
                        // Cached-paint layers use Mub as the view extent instead.
                        ext = currentVL.ProjectedExtent;
                        ext = currentVL.UnprojectExtent(ext);
                        cutVectExtentL = __Global.GisCommonExtent(ext, currentVL.Extent);
                        if (!currentVL.CachedPaint)
                            cutVectExtentV = cutVectExtentL;
                        else
                            cutVectExtentV = Mub;

                        // Transparency is a percentage mapped onto 0..255 alpha: 100 gives 255,
                        // and 50 gives 127.5 before TruncS.
                        alpha = (uint)RTL.__Global.TruncS(currentVL.Transparency / 100.0 * 255.0);
                        colR = edgesColor.R;
                        colG = edgesColor.G;
                        colB = edgesColor.B;
                        edColor = color2ARGB(alpha, colR, colG, colB);
                        setCVLTransparency();

                        // A DEM vector layer with an area bitmap is drawn textured through the
                        // texture helper; without one it goes to the colour TIN buffer.
                        if (lv.View3D.Mode == DRAROVEL_3DLayerType.Dem)
                        {
                            tinBmp = false;
                            if (!DRAROVEL_Bitmap.IsNilOrEmpty(currentVL.Params.Area.Bitmap))
                            {
                                bmp = currentVL.Params.Area.Bitmap;
                                tinBmp = true;
                                h6C = (oTextureHelper as Internal.DRAROVEL_TextureHelperDX9).getTexture(
                                        (oTextureHelper as Internal.DRAROVEL_TextureHelperDX9).createTexture(e6J, bmp));
                                if (alpha != 255)
                                    setTextureOperations();
                            }

                            if (reRender || firstScene)
                            {
                                // A failed enumeration throws only if some shapes were already
                                // added (shpNo > 0). Before throwing, blending is turned off and
                                // zUnit is restored.
                                if (!lv.ForEach(cutVectExtentL, "", null, "", true, oGIS.ScaleAsFloat,
                                                new DRAROVEL_ForEachShapeEvent(doCallBackTin)) && shpNo > 0)
                                {
                                    if (currentVL.Transparency != 100)
                                        blendOff();
                                    zUnit = oldZUnit;
                                    throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_3D_FAIL), "draw3dVector", 0);
                                }
                                if (tinBmp)
                                {
                                    curTxt = bmp;
                                    saveTinBufT();
                                    // After saving the textured TIN, the untextured stream, vertex
                                    // format and texture are set again for the layers that follow.
                                    e6J.SetStreamSource(0, Q6y, 0, sizeof(DRAROVEL_Renderer3DVertex));
                                    IDirect3DDevice9Extender.SetFVF(e6J, VertexFormat.Position | VertexFormat.Normal | VertexFormat.Diffuse);
                                    e6J.SetTexture(0, null);
                                }
                                else
                                    saveTinBufC();
                            }
                            else if (tinBmp)
                                curTxt = bmp;
                        }

                        // Shape layers are read into the shape cache only on a re-render call,
                        // starting from an empty cache with Quc at -1.
                        if (lv.View3D.Mode == DRAROVEL_3DLayerType.Shapes && reRenderCall)
                        {
                            Quc = -1;
                            __Global.shapeCache().Reset();
                            shpIsTin = isTinLayer();
                            if (!lv.ForEach(cutVectExtentL, "", null, "", true, oGIS.ScaleAsFloat,
                                            new DRAROVEL_ForEachShapeEvent(addShapeToCache)))
                            {
                                if (shpNo > 0)
                                {
                                    if (currentVL != null && currentVL.Transparency != 100)
                                        blendOff();
                                    zUnit = oldZUnit;
                                    throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_3D_FAIL), "draw3dVector", 1);
                                }
                            }
                            else
                            {
                                curVLlist[i] = shpNo;
                                if (!currentVL.CachedPaint)
                                {
                                    // For a non-cached layer, tile info records the current
                                    // lengths of B68 and C6m as kinds 1 and 2. This happens when
                                    // the first layer added no shapes, or when a layer left shpNo
                                    // the same as the previous one.
                                    if ((i == 0 && shpNo == 0) || (i > 0 && curVLlist[i - 1] == curVLlist[i]))
                                    {
                                        addVectorTilesInfo(1, B68 != null ? B68.Length : 0);
                                        addVectorTilesInfo(2, C6m != null ? C6m.Length : 0);
                                    }
                                }
                            }
                            // The pending roof row and every vector, wall, line and patch buffer
                            // are saved for this layer, whether or not enumeration succeeded.
                            addNewPolyRoofRow();
                            saveVTLBufC(true, ref vTLBufCR);
                            saveVTLBufC(false, ref vTLBufCW);
                            saveVTLBufT(true, ref vTLBufTR);
                            saveVTLBufT(false, ref vTLBufTW);
                            saveWPLBuf();
                            saveWPBuf();
                            saveMPatchBufC();
                            saveMPatchBufT();
                        }
                    }

                    // alpha here holds the value of the last layer in the loop.
                    if (alpha != 255)
                        setTextureOperations();

                    // A re-render call only fills the buffers; the tiles are drawn on calls where
                    // reRenderCall is false.
                    if (!reRenderCall)
                    {
                        drawVectTiles();
                        drawMeshLinTiles();
                        drawMeshPntTiles();
                        drawMPatchTiles();
                        drawMeshTinTiles();
                    }
                    zUnit = oldZUnit;
                    if (currentVL != null && currentVL.Transparency != 100)
                        blendOff();
                    e6J.SetTextureStageState(0, TextureStage.AlphaArg1, TextureArgument.Texture);
                }
                finally
                {
                    // EndScene sits in finally, so the scene is closed even when a layer throws.
                    e6J.EndScene();
                }
                result = 0;
            }
            catch (Exception ex)
            {
                // The error is reported with the layer name when a layer was being processed.
                if (currentVL == null)
                {
                    if (!oGIS.NotifyPaintException("draw3DVector", ex))
                        result = -1;
                }
                else if (!oGIS.NotifyPaintException("draw3DVector: " + currentVL.Name, ex))
                    result = -1;
            }
            return result;
        }

        /// <summary>
        /// Draws the labels in X6k, scaling each one by its distance from the camera.
        /// </summary>
        protected internal override unsafe void drawLabels()
        {
            T_drawLabels ptr = default(T_drawLabels);
            int i;
            int count;
            DRAROVEL_Point3D pt;
            double dist, pixelSize;
            SharpDX.Viewport viewport;
            RawVector3 screenCenter, worldCenter;

            ptr.dy = this;

            // labelModeEx together with optionSelected turns labels on for this one call; both
            // labelMode and optionSelected are cleared again at the end.
            if (labelModeEx && optionSelected)
                labelMode = true;

            if (curVLSize == 0 || !labelMode || X6k == null || X6k.Length == 0)
                return;

            if (reRenderCall)
                return;

            // After a new transform, the radius is the distance from the point (-dTurn, -dFly,
            // zEyeTo) to the world point under the viewport centre. A Z of 0 from the unprojection
            // is replaced by the camera position's Z.
            if (newTransform)
            {
                IDirect3DDevice9Extender.GetViewport(e6J, out viewport);
                screenCenter.X = (float)(viewport.Width / 2.0);
                screenCenter.Y = (float)(viewport.Height / 2.0);
                screenCenter.Z = 0f;
                __Global.vec3Unproject(out worldCenter, screenCenter, viewport, W6F, h62, x6D);
                if (worldCenter.Z == 0f)
                    worldCenter.Z = (float)cameraPositionEx.Z;
                ptr.radius = RTL.__Global.Sqrt(RTL.__Global.Sqr(-dTurn - worldCenter.X) +
                                               RTL.__Global.Sqr(dFly + worldCenter.Y) +
                                               RTL.__Global.Sqr(zEyeTo - worldCenter.Z));
            }
            else
                ptr.radius = dRadius;

            // Each label's size c6z grows in proportion to its distance from the camera. With
            // radius 100, a label 200 away gets twice pixelSize.
            pixelSize = getPrinterPixelSize(ptr.radius);

            e6J.BeginScene();
            try
            {
                // Labels are drawn unlit, as textured quads from S6d with source-alpha blending.
                // Magnification uses no filtering.
                if (lightSwitch)
                    lightOff();
                e6J.SetStreamSource(0, S6d, 0, sizeof(DRAROVEL_Renderer3DVertex));
                IDirect3DDevice9Extender.SetFVF(e6J, VertexFormat.Position | VertexFormat.Normal | VertexFormat.Diffuse | VertexFormat.Texture1);
                e6J.SetRenderState(RenderState.AlphaBlendEnable, 1);
                e6J.SetRenderState(RenderState.SourceBlend, Blend.SourceAlpha);
                e6J.SetRenderState(RenderState.DestinationBlend, Blend.InverseSourceAlpha);
                e6J.SetTextureStageState(0, TextureStage.AlphaArg1, TextureArgument.Texture);
                e6J.SetSamplerState(0, SamplerState.MagFilter, TextureFilter.None);

                count = X6k != null ? X6k.Length : 0;
                for (i = 0; i < count; i++)
                {
                    pt = __Global.GisPoint3D(X6k[i].Centroid.X, X6k[i].Centroid.Y, 0, 0);
                    pt = mapToD3D(pt);
                    // Y is negated for the camera distance, and the label's own LabelZ replaces
                    // the Z returned by mapToD3D.
                    pt.Z = X6k[i].LabelZ;
                    dist = distanceToCamera(ref ptr, (float)pt.X, (float)(-pt.Y), (float)pt.Z);
                    dist /= ptr.radius;
                    c6z = pixelSize * dist;
                    drawLabel(i);
                }

                // State is restored for vector drawing: blending off, the Q6y stream without a
                // texture, lighting per lightSwitch, and linear magnification.
                blendOff();
                e6J.SetStreamSource(0, Q6y, 0, sizeof(DRAROVEL_Renderer3DVertex));
                IDirect3DDevice9Extender.SetFVF(e6J, VertexFormat.Position | VertexFormat.Normal | VertexFormat.Diffuse);
                e6J.SetTexture(0, null);
                if (lightSwitch)
                    lightOn();
                e6J.SetSamplerState(0, SamplerState.MagFilter, TextureFilter.Linear);
            }
            finally
            {
                e6J.EndScene();
            }

            if (labelModeEx && optionSelected)
            {
                labelMode = false;
                optionSelected = false;
            }
        }
    }
}
