/*
 * Implements part of a Direct3D 9 scene renderer: resetting its per-scene state, drawing a frame,
 * and turning screen positions or rays into map points. SetInitValues must run before Draw. It
 * releases the device objects, sizes the buffers, rebuilds material and light, and zeroes every
 * tile counter and per-tile array that later drawing fills. Draw and the two picking methods share
 * the `inPaint1` flag as a reentrancy guard, so a pick is refused while a frame is being drawn and
 * the reverse. Select3DObject carries its working state in one `tObjInternal` value, passed by ref
 * through a fixed sequence of mesh tests, and copies it back to the caller's ref arguments in a
 * finally block.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Drawing;
using System.Drawing.Imaging;
using SharpDX.Direct3D9;
using SharpDX;
using SharpDX.Mathematics.Interop;

using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
    public partial class DRAROVEL_Renderer3DDirectX9 : DRAROVEL_Renderer3DDirectXAbstract
    {
        #region Other Methods

        /// <summary>
        /// Passes a typed field to ReleaseInterface, which takes `ref object`, by going through a
        /// local object variable and casting the result back into the field. Whatever
        /// ReleaseInterface leaves in the variable is stored back. If that value is not a `T`, the
        /// cast throws.
        /// </summary>
        private static void releaseRef<T>(ref T _obj) where T : class
        {
            object obj = _obj;
            LorlaRel.RTL.__Global.ReleaseInterface(ref obj);
            _obj = (T)obj;
        }

        /// <inheritdoc/>
        public override void SetInitValues(DRAROVEL_Extent _cutextent, DRAROVEL_Extent _visibleextent, IGIS_Viewer _gis, IGIS_Viewer3D _viewer)
        {
            // The base class runs first so that its state (`oGIS`, extents, viewers) is in place
            // before the colours below read `oGIS.Color`.
            base.SetInitValues(_cutextent, _visibleextent, _gis, _viewer);

            // Releases the eight held device objects before the buffers, material and light are
            // rebuilt below.
            releaseRef(ref S6d);
            releaseRef(ref Q6y);
            releaseRef(ref V6G);
            releaseRef(ref C6W);
            releaseRef(ref R6E);
            releaseRef(ref L6Y);
            releaseRef(ref C6I);
            releaseRef(ref h6C);

            // The colour channels are passed blue first. GetUniverseColor reads blue from bits
            // 16-23 and red from bits 0-7 of `A6n`, and SetUniverseColor passes them in the same
            // order, so the get/set pair round-trip.
            A6n = LorlaRel.RTL.SharpDX.__Global.D3DCOLOR_XRGB(  oGIS.Color.B, 
                                                                oGIS.Color.G, 
                                                                oGIS.Color.R);
            i64 = LorlaRel.RTL.SharpDX.__Global.D3DCOLOR_XRGB(  oGIS.Color.B,
                                                                oGIS.Color.G, 
                                                                oGIS.Color.R);

            // Brings the video vertex buffer size to a multiple of 6 before setBuffers runs. If
            // TruncS drops the fraction, 1000 gives 1000 / 6 = 166.67, then 166, then 166 * 6 =
            // 996. A size that is already a multiple of 6, such as 1002, is kept as is.
            videoVertexBufferSize = 1 * initVideoVBSize;
            if (videoVertexBufferSize % 6 != 0)
                videoVertexBufferSize = (int)(LorlaRel.RTL.__Global.TruncS(videoVertexBufferSize / 6d) * 6);

            setBuffers();
            initMaterial();
            initLight();

            cameraPosition.Y = 180;
            setLeftColumn();

            // From here on the selection info, every tile and roof counter, and the per-tile
            // arrays are emptied, so data from the previous scene cannot be drawn or picked.
            arBufSelInfo = new DRAROVEL_Renderer3DSelectionInfo[0];
            bufSelInfoCounter = 0;
            meshDemTilesCounter = 0;
            meshWallTilesCounter = 0;
            meshTinTilesCounterC = 0;
            meshTinTilesCounterT = 0;
            meshMPatchTilesCounterC = 0;
            meshMPatchTilesCounterT = 0;
            meshVectTilesCounterCR = 0;
            meshVectTilesCounterCW = 0;
            arVectPolyRoofCounterC = 0;
            arVectPolyRoofCounterT = 0;
            meshVectTilesCounterTR = 0;
            meshVectTilesCounterTW = 0;
            meshLineTilesCounter   = 0;
            meshPointTilesCounter  = 0;
            
            // Subset indices use -1 for "none yet", both here and at `curMeshSubset` and the last
            // R/W subsets below.
            mpatchSubsetCounter = -1;

            System.Array.Resize(ref q69, 0);
            System.Array.Resize(ref K6j, 0);
            System.Array.Resize(ref a6M, 0);
            System.Array.Resize(ref arVectPolyRoofT, 0);
            System.Array.Resize(ref arVectPolyRoofC, 0);

            System.Array.Resize(ref X6k, 0);

            System.Array.Resize(ref Jup, 0);

            System.Array.Resize(ref transpInfo.TCT, 0);
            System.Array.Resize(ref transpInfo.TTT, 0);
            System.Array.Resize(ref transpInfo.MPC, 0);
            System.Array.Resize(ref transpInfo.MPT, 0);
            System.Array.Resize(ref transpInfo.PCTR, 0);
            System.Array.Resize(ref transpInfo.PCTW, 0);
            System.Array.Resize(ref transpInfo.PTTR, 0);
            System.Array.Resize(ref transpInfo.PTTW, 0);
            System.Array.Resize(ref transpInfo.LT, 0);
            System.Array.Resize(ref transpInfo.PT, 0);
            T6a = null;
            K67 = null;

            curMeshSubset = -1;
            lastMeshSubsetR = -1;
            lastMeshSubsetW = -1;

            demMeshExists = false;
            // `firstScene` makes the next Draw take its first-scene render path. `lastRadius`,
            // `lastTurn`, `lastFly` and `lastScaleZ` snapshot the current camera values.
            firstScene = true;
            bMustReRender = false;
            lastRadius = dRadius;
            bLightVector = true;
            lastTurn = dTurn;
            lastFly = dFly;
            lastScaleZ = zFactor;
            currentVL = null;
            renderer3D = 1;
            keepSunCamera = false;
        }

        /// <inheritdoc/>
        public override bool Select3DObject(System.Drawing.Point _pt, int _prec,
                                            ref DRAROVEL_LayerAbstract _layer,
                                            ref DRAROVEL_Point3D _ptg,
                                            ref DRAROVEL_ShapeAbstract _shp,
                                            ref int _part,
                                            bool _mode)
        {
            // The caller's ref values are copied into `tCOI` up front, and the finally block
            // copies them back. An early return therefore hands back either the unchanged inputs
            // or whatever the picking steps left.
            tObjInternal tCOI = default(tObjInternal);
            tCOI.ee = this;
            tCOI._layer = _layer;
            tCOI._ptg = _ptg;
            tCOI._shp = _shp;
            tCOI._part = _part;

            bool T_0012_Select3DObject = false;
            try
            {
                // When a draw or another pick holds `inPaint1`, the method returns false without
                // touching the flag, because the other caller owns it.
                if (inPaint1) return T_0012_Select3DObject;
                inPaint1 = true;

                tCOI.testval = 10000000000.0f;
                tCOI.d0 = tCOI.testval;
                tCOI.pd = tCOI.d0;

                // Converts the pick tolerance from pixels to scene units; `wndXSize / windowWidth`
                // is scene width per pixel. With _prec = 3, wndXSize = 200 and windowWidth = 800,
                // delta = 2 * 3 * 200 / 800 = 1.5. A _prec of 0 or less falls back to a 10-pixel
                // width.
                if (_prec > 0)
                    tCOI.delta = (float)(2 * _prec * wndXSize / windowWidth);
                else
                    tCOI.delta = (float)(10 * wndXSize / windowWidth);

                // The first ray is used only to test the DEM. If HasDemEndPoint reports a hit, the
                // point it left in `_ptg` becomes the ray's end and `isendpoint` records this for
                // the tests that follow.
                PickupRay(ref tCOI, _pt, out z6e, out h6Q);

                if (HasDemEndPoint(ref tCOI))
                {
                    tCOI.vPickRayEnd.X = (float)tCOI._ptg.X;
                    tCOI.vPickRayEnd.Y = (float)tCOI._ptg.Y;
                    tCOI.vPickRayEnd.Z = (float)tCOI._ptg.Z;
                    tCOI.isendpoint = true;
                }
                else
                    tCOI.isendpoint = false;

                // Clears the found layer, shape, part and point before the ray is built again and
                // the mesh passes start.
                tCOI.layer = null;
                tCOI._shp = null;
                tCOI._part = -1;
                tCOI._ptg.X = 0;
                tCOI._ptg.Y = 0;
                tCOI._ptg.Z = 0;
                tCOI._ptg.M = 0;

                PickupRay(ref tCOI, _pt, out z6e, out h6Q);

                tCOI.bt = 0;
                tCOI.i0 = -1;
                tCOI.j0 = -1;
                tCOI.d0 = tCOI.testval;
                tCOI.pd = tCOI.d0;
                tCOI.dd0 = tCOI.testval;

                tCOI.lastptg = __Global.GisPoint3D(0, 0, 0);

                // Each block below follows the same pattern. It calls PrepareHeight, tags the
                // buffer kind in `vbt`, and runs a hit test. On a hit, MakeDPickupPoint is used
                // when pd > d0 and SetPickupPoint otherwise. The order is opaque then transparent
                // for vector walls and roofs (1-4), TIN (7, 8) and multipatch (9, 10).
                PrepareHeight(ref tCOI);
                tCOI.vbt = 1;
                if (HasVectorMesh(ref tCOI, meshVectTilesCounterCW, B68, ref vTLBufCW))
                {
                    if (tCOI.pd > tCOI.d0)
                        MakeDPickupPoint(ref tCOI, tCOI.vbt);
                    else
                        SetPickupPoint(ref tCOI);
                }

                PrepareHeight(ref tCOI);
                tCOI.vbt = 2;
                if (HasVectorMesh(ref tCOI, meshVectTilesCounterCR, C6m, ref vTLBufCR))
                {
                    if (tCOI.pd > tCOI.d0)
                        MakeDPickupPoint(ref tCOI, tCOI.vbt);
                    else
                        SetPickupPoint(ref tCOI);
                }

                PrepareHeight(ref tCOI);
                tCOI.vbt = 3;
                if (HasTransparentVectorMesh(ref tCOI, meshVectTilesCounterTW, N6i, vTLBufTW))
                {
                    if (tCOI.pd > tCOI.d0)
                        MakeDPickupPoint(ref tCOI, tCOI.vbt);
                    else
                        SetPickupPoint(ref tCOI);
                }

                PrepareHeight(ref tCOI);
                tCOI.vbt = 4;
                if (HasTransparentVectorMesh(ref tCOI, meshVectTilesCounterTR, O6B, vTLBufTR))
                {
                    if (tCOI.pd > tCOI.d0)
                        MakeDPickupPoint(ref tCOI, tCOI.vbt);
                    else
                        SetPickupPoint(ref tCOI);
                }

                PrepareHeight(ref tCOI);
                tCOI.vbt = 7;
                if (HasVectorMesh(ref tCOI, meshTinTilesCounterC, T6g, ref tinBufC))
                {
                    if (tCOI.pd > tCOI.d0)
                        MakeDPickupPoint(ref tCOI, tCOI.vbt);
                    else
                        SetPickupPoint(ref tCOI);
                }

                PrepareHeight(ref tCOI);
                tCOI.vbt = 8;
                if (HasTransparentTinMesh(ref tCOI, meshTinTilesCounterT, p6U, tinBufT))
                {
                    if (tCOI.pd > tCOI.d0)
                        MakeDPickupPoint(ref tCOI, tCOI.vbt);
                    else
                        SetPickupPoint(ref tCOI);
                }

                PrepareHeight(ref tCOI);
                tCOI.vbt = 9;
                if (HasVectorMesh(ref tCOI, meshMPatchTilesCounterC, u60, ref mpatchBufC))
                {
                    if (tCOI.pd > tCOI.d0)
                        MakeDPickupPoint(ref tCOI, tCOI.vbt);
                    else
                        SetPickupPoint(ref tCOI);
                }

                PrepareHeight(ref tCOI);
                tCOI.vbt = 10;
                if (HasTransparentVectorMesh(ref tCOI, meshMPatchTilesCounterT, S63, mpatchBufT))
                {
                    if (tCOI.pd > tCOI.d0)
                        MakeDPickupPoint(ref tCOI, tCOI.vbt);
                    else
                        SetPickupPoint(ref tCOI);
                }

                // Lines (vbt 11) are tested only in `_mode`, after GetPipePoint has run.
                tCOI.vbt = 11;
                PrepareHeight(ref tCOI);
                if (_mode)
                    GetPipePoint(ref tCOI);
                if (_mode && HasLineMesh(ref tCOI, meshLineTilesCounter, meshLineTiles))
                {
                    if (tCOI.pd > tCOI.d0)
                        MakeDPickupPoint(ref tCOI, tCOI.vbt);
                    else
                        SetPickupPoint(ref tCOI);
                }


                // The DEM (vbt 5) and walls (vbt 6) are tested only when no earlier test changed
                // d0 from the sentinel.
                if (tCOI.d0 == tCOI.testval)
                {
                    PrepareHeight(ref tCOI);
                    tCOI.vbt = 5;
                    if (HasDemMesh(ref tCOI, meshDemTilesCounter, F6v))
                    {
                        if (tCOI.pd > tCOI.d0)
                            MakeDPickupPoint(ref tCOI, tCOI.vbt);
                        else
                            SetPickupPoint(ref tCOI);
                    }

                    PrepareHeight(ref tCOI);
                    tCOI.vbt = 6;
                    if (HasTransparentTinMesh(ref tCOI, meshWallTilesCounter, V6s, wTLBufT))
                    {
                        if (tCOI.pd > tCOI.d0)
                            MakeDPickupPoint(ref tCOI, tCOI.vbt);
                        else
                            SetPickupPoint(ref tCOI);
                    }
                }

                PrepareHeight(ref tCOI);
                // A ground pick returns a point with no layer, shape or part. When
                // `changeRotPoint` is set, the rotation point is moved instead and false is
                // returned.
                if (IsGroundPick(ref tCOI))
                {
                    if (changeRotPoint)
                    {
                        SetRotPoint(ref tCOI);
                        inPaint1 = false;
                        return T_0012_Select3DObject;
                    }
                    mousePos3D = tCOI._ptg;
                    // `M` receives the straight-line distance from `z6e` to the picked point. For
                    // z6e = (0, 0, 10) and a point at (3, 4, 10), M = sqrt(9 + 16 + 0) = 5. This
                    // distance is computed before ActivateCorrection replaces the point.
                    tCOI._ptg.M = Math.Sqrt(LorlaRel.RTL.__Global.Sqr(z6e.X -
                                                          tCOI._ptg.X) +
                                LorlaRel.RTL.__Global.Sqr(z6e.Y - tCOI._ptg.Y) +
                                LorlaRel.RTL.__Global.Sqr(z6e.Z - tCOI._ptg.Z));
                    tCOI._ptg = ActivateCorrection(ref tCOI, tCOI._ptg);
                    tCOI._layer = null;
                    tCOI._shp = null;
                    tCOI._part = -1;
                    T_0012_Select3DObject = true;
                    inPaint1 = false;
                    
                    return T_0012_Select3DObject;
                }

                // The same rotation-point branch as above, reached when the pick was not on the
                // ground.
                if (changeRotPoint)
                {
                    SetRotPoint(ref tCOI);
                    inPaint1 = false;
                    return T_0012_Select3DObject;
                }

                if (_mode)
                    SetPipePoint(ref tCOI);
                mousePos3D = tCOI._ptg;
                tCOI._ptg.M = Math.Sqrt(LorlaRel.RTL.__Global.Sqr(z6e.X - tCOI._ptg.X) +
                            LorlaRel.RTL.__Global.Sqr(z6e.Y - tCOI._ptg.Y) +
                            LorlaRel.RTL.__Global.Sqr(z6e.Z - tCOI._ptg.Z));
                tCOI._ptg = ActivateCorrection(ref tCOI, tCOI._ptg);

                // Outside `_mode`, only the 3D point is wanted, so the method returns true here
                // and skips the pipe-mesh check.
                if (!_mode)
                {
                    T_0012_Select3DObject = true;
                    inPaint1 = false;
                    return T_0012_Select3DObject;
                }
                
                // When the caller passed no layer, the found layer is adopted and the result is
                // true. When the caller passed a layer, the result is true only if the hit is on
                // that same layer; otherwise it stays false and the shape is kept. With no pipe
                // hit, the shape is cleared.
                if (HasPipeMesh(ref tCOI))
                {
                    if (tCOI._layer == null)
                    {
                        tCOI._layer = tCOI.layer;
                        T_0012_Select3DObject = true;
                    }
                    else if (tCOI._layer == tCOI.layer)
                        T_0012_Select3DObject = true;
                }
                else
                    tCOI._shp = null;
                inPaint1 = false;
            }
            finally
            {
                _layer = tCOI._layer;
                _ptg = tCOI._ptg;
                _shp = tCOI._shp;
                _part = tCOI._part;
            }

            return T_0012_Select3DObject;

        }

        /// <inheritdoc/>
        public override bool RayIntersectDem(
            DRAROVEL_Point3D _orig,
            DRAROVEL_Point3D _dir,
            out DRAROVEL_Point3D _ptg
        )
        {
            // Uses its own `tDObjInternal` state, so it does not disturb the pick state of
            // Select3DObject.
            tDObjInternal tCOI1 = default(tDObjInternal);
            tCOI1.ef = this;

            bool T_0014_RayIntersectDem = false;
            try
            {
                float testval;
                float d;
                float d0;

                // `_ptg` starts at (0, 0, 0), and the outer finally always assigns it. The out
                // argument therefore holds that origin on a refused call or a miss.
                tCOI1._ptg = __Global.GisPoint3D(0, 0, 0);
                testval = (float)(10 * wndXSize / windowWidth);

                // Returns false when a draw or pick is in progress, before the flag is taken, so
                // the inner finally never clears a flag this call did not set.
                if (inPaint1) return T_0014_RayIntersectDem;

                d = 10000000000.0f;
                tCOI1.d0 = d;
                d0 = d;

                inPaint1 = true;
                try
                {
                    // The map-space origin and direction are converted by PtgToPos and
                    // ConvertVector before the DEM tiles are intersected.
                    tCOI1.rayOrig = PtgToPos(ref tCOI1, _orig);
                    tCOI1.rayDir = ConvertVector(ref tCOI1, _dir);

                    if (IntersectRayDem(ref tCOI1, meshDemTilesCounter, F6v))
                    {
                        // `M` is set to 0 because this result carries no distance, unlike the
                        // points returned by Select3DObject.
                        tCOI1._ptg.M = 0;
                        tCOI1._ptg = ActivateCorrectionDem(ref tCOI1, tCOI1._ptg);
                        T_0014_RayIntersectDem = true;
                    }
                }
                finally
                {
                    inPaint1 = false;
                }
            }
            finally
            {
                _ptg = tCOI1._ptg;
            }

            return T_0014_RayIntersectDem;
        }

        /// <inheritdoc/>
        public override DRAROVEL_Point ScreenToMap(System.Drawing.Point _pt)
        {
            RawVector3 vPickRayBegin, vPickRayEnd;           
            double xMax, xMin, yMax, yMin;
            SharpDX.Viewport viewport;
            float grdLevel;
            double scale_x;
            double scale_y;

            // The grid spans -baseSize..baseSize in X and, stretched by grdRatio, the matching
            // range in Y. The scale factors turn those spans into frame units, where
            // `demFrameSize` covers the full width.
            xMin = -baseSize;
            xMax = baseSize;
            yMin = -baseSize * grdRatio;
            yMax = baseSize * grdRatio;

            grdLevel = 0;

            scale_x = demFrameSize / (2 * baseSize);
            scale_y = demFrameSize / (2 * yMax);

            // The same screen pixel is unprojected at depth 0 and depth 1, which gives two scene
            // points on the view ray.
            vPickRayBegin.X = _pt.X;
            vPickRayEnd.X = vPickRayBegin.X;
            vPickRayBegin.Y = _pt.Y;
            vPickRayEnd.Y = vPickRayBegin.Y;
            vPickRayBegin.Z = 0;
            vPickRayEnd.Z = 1;

            LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.GetViewport(e6J, out viewport);
            RawVector3 v1, v2, v3;
            SharpDX.Plane gridPlane;
            SharpDX.Mathematics.Interop.RawVector3 r1, r2, dstVec;

            // Unprojection uses the device's current viewport with `W6F`, `h62` and `x6D`, so the
            // result depends on the transforms from the last frame.
            __Global.Vec3Unproject(out v1, vPickRayBegin, viewport, W6F, h62, x6D);
            __Global.Vec3Unproject(out v2, vPickRayEnd, viewport, W6F, h62, x6D);

            // `v2` becomes the ray direction, and `v3 = v1 + v2` is again the far point, so the
            // line runs from the near point to the far point.
            v2.X -= v1.X;
            v2.Y -= v1.Y;
            v2.Z -= v1.Z;

            v3.X = v1.X + v2.X;
            v3.Y = v1.Y + v2.Y;
            v3.Z = v1.Z + v2.Z;

            r1.X = 0;
            r1.Y = 0;
            r1.Z = grdLevel;
            r2.X = 0;
            r2.Y = 0;
            r2.Z = 1;


            // Intersects the ray with the horizontal plane z = grdLevel (0), whose normal is +Z.
            __Global.PlaneFromPointNormal(out gridPlane, r1, r2);
            __Global.PlaneIntersectLine(out dstVec, gridPlane, v1, v3);

            DRAROVEL_Point local_ptg;
            // First maps the hit into frame units and removes the `dTurn`/`dFly` pan. With
            // baseSize = 1, grdRatio = 1, demFrameSize = 512 and no pan, X = 0 maps to (0 + 1) *
            // 512 / 2 = 256, the middle of the frame.
            local_ptg.X = (dstVec.X - xMin) * demFrameSize /
                (xMax - xMin) - dTurn * scale_x;
            local_ptg.Y = (dstVec.Y - yMin) * demFrameSize /
                (yMax - yMin) - dFly * scale_y;

            // Next, frame units are scaled to the map extent. X grows from XMin, while Y counts
            // down from YMax because the frame's Y axis is flipped. A frame Y of 384 out of 512
            // lands at YMax - 0.75 * (YMax - YMin).
            local_ptg.X = gridsExt.XMin + local_ptg.X * 
                (gridsExt.XMax - gridsExt.XMin) / demFrameSize;
            local_ptg.Y = gridsExt.YMax - local_ptg.Y * 
                (gridsExt.YMax - gridsExt.YMin) / demFrameSize;

            DRAROVEL_Point res = local_ptg;
            return res;   
        }

        /// <inheritdoc/>
        public override DRAROVEL_Color GetUniverseColor()
        {
            // Unpacks `A6n` with blue in bits 16-23, green in bits 8-15 and red in bits 0-7. For
            // example, 0x00112233 gives b = 0x11, g = 0x22, r = 0x33.
            byte b = (byte)((A6n >> 16) & 0xff);
            byte g = (byte)((A6n >> 8) & 0xff);
            byte r = (byte)((A6n >> 0) & 0xff);

            DRAROVEL_Color res = DRAROVEL_Color.FromRGB(r, g, b);
            return res;
        }

        /// <inheritdoc/>
        public override void SetUniverseColor(DRAROVEL_Color _value)
        {
            byte r = _value.R;
            byte g = _value.G;
            byte b = _value.B;

            // Packs the colour in the same swapped order used by SetInitValues, so
            // GetUniverseColor returns the value set here. The new colour is used by the next
            // Draw's clear.
            A6n = LorlaRel.RTL.SharpDX.__Global.D3DCOLOR_XRGB(b, g, r);
        }

        /// <inheritdoc/>
        public override int Draw()
        {
            bool T_0017_Draw = true;
            // Without a device, Draw returns a fixed negative error code before any state changes.
            if (e6J == null) return -2147467259;
            int T_0017_Draw1 = 0;
            errorMsg = "";
            // While `generalLock` is positive, the frame is skipped and 0 is returned.
            if (generalLock > 0) return T_0017_Draw1;

            try
            {
                setDefaultZ();
                iFps = 0;

                // The window size is checked before the reentrancy guard, so a resize is recorded
                // and flagged even when this draw is then refused.
                System.Drawing.Point local_wr = LorlaRel.RTL.__Global.GetWindowControlSize(U6L);
                if ((local_wr.X != windowWidth) || (local_wr.Y != windowHeight))
                {
                    windowWidth = local_wr.X;
                    windowHeight = local_wr.Y;
                    windowSizeChanged = true;
                }

                if (inPaint1) return T_0017_Draw1;
                inPaint1 = true;

                lockReadingData = 1;
                reRenderCall = false;
                if (enDemCachedSize == DRAROVEL_Viewer3DDemCacheSize.Window)
                {
                    // `T_0017_Draw` is always true here, so this test is met when either `noImg`
                    // or `noDem` is false. The DEM cache size is then assigned again from
                    // `enDemCachedSize`.
                    if ((noImg != T_0017_Draw) || (noDem != T_0017_Draw))
                    {
                        DemCachedSize = enDemCachedSize;
                    }
                }

                int ret;
                int meshTilesCounter;
                long local_j; 
                double K;


                // `wndXSize` is the half-width of the view at camera distance `dRadius`, scaled by
                // the aspect ratio. For an 800x600 window, dRadius = 100 and a 45° half angle, it
                // is 800 * 100 * 1 / 600 ≈ 133.3.
                wndXSize = windowWidth * dRadius * Math.Tan(LorlaRel.RTL.__Global.DegToRad(cameraHalfViewAngle)) / windowHeight;

                basicEyeAt.Z = (float)dRadius;
                eyeAt = basicEyeAt;
                eyeTo = basicEyeTo;
                demTransparency = 255;
                curDemTransp = 255;

                updateLayerExistance();
                setIgnoreCutValues();
                updateCameraParams();
                traceReferenceLevel(bTrace);
                // The height limits are converted into scene units as zScaleFactor * (value -
                // zLevel) / zUnit. For example, dIgnoreAbove = 150, zLevel = 50, zUnit = 10 and
                // zScaleFactor = 2 give 20.
                sglIgnoreAbove = (float)(zScaleFactor * (dIgnoreAbove - zLevel) / zUnit);
                sglIgnoreBelow= (float)(zScaleFactor * (dIgnoreBelow- zLevel) / zUnit);
                sglCutBelow = (float)(zScaleFactor * (dCutBelow - zLevel) / zUnit);

                // Clears both the colour target and the depth buffer to the universe colour and
                // depth 1.0 before anything is drawn.
                LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.Clear(e6J, (System.Int32)0, null,
                    SharpDX.Direct3D9.ClearFlags.Target | SharpDX.Direct3D9.ClearFlags.ZBuffer,
                    A6n, (float)1d, (System.Int32)0);

                transformSetting();

                try
                {
                    // Any failure setting the fill or cull mode returns 1. Like every early return
                    // below, it leaves `firstScene` unchanged and skips the safe-rendering pass at
                    // the end.
                    if (dispMode)
                        e6J.SetRenderState<FillMode>(SharpDX.Direct3D9.RenderState.FillMode,
                                                     FillMode.Wireframe);
                    else
                        e6J.SetRenderState<FillMode>(SharpDX.Direct3D9.RenderState.FillMode,
                                                     FillMode.Solid);
                    ret = 0;
                }
                catch (Exception)
                {
                    ret = 1;
                }
                if (ret != 0)
                    return ret;

                try
                {
                    e6J.SetRenderState<Cull>(SharpDX.Direct3D9.RenderState.CullMode, Cull.None);
                    ret = 0;
                }
                catch (Exception)
                {
                    ret = 1;
                }
                if (ret != 0)
                    return ret;
                releaseQueryInterface();

                LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.SetMaterial(e6J, G6Z);

                e6J.SetLight(0, ref L6h);

                // `local_j` fixes the frame's start time for the FPS figure; the later `timeStart`
                // updates do not move it.
                timeStart = (uint)LorlaRel.RTL.__Global.GetTickCount();
                local_j = timeStart;
                setD3D_Data();

                setInitialLevel();
                setLod();

                // Counts the LOD tiles across the frame and keeps the last tile inside it.
                // demFrameSize 512 with lodStep 8 gives 64, and since 64 * 8 reaches 512 it
                // becomes 63. With lodStep 10 it gives 51 (510 < 512), which is kept.
                meshTilesCounter = (int)LorlaRel.RTL.__Global.TruncS(1d * demFrameSize / lodStep);
                if (meshTilesCounter * lodStep >= demFrameSize) --meshTilesCounter;

                drawSkyBox();

                // Vector 3D
                e6J.SetRenderState<Blend>(SharpDX.Direct3D9.RenderState.SourceBlend, Blend.SourceAlpha);
                // Standard alpha blending: source * alpha + destination * (1 - alpha).
                e6J.SetRenderState<Blend>(SharpDX.Direct3D9.RenderState.DestinationBlend, Blend.InverseSourceAlpha);
                e6J.SetRenderState<BlendOperation>(SharpDX.Direct3D9.RenderState.BlendOperation, BlendOperation.Add);
                e6J.SetRenderState(SharpDX.Direct3D9.RenderState.AlphaBlendEnable, 1);
      
                if (basePlane.Level <= zMin)
                    drawBasement();

                if ((transpPrior == DRAROVEL_Viewer3DTransparencyPriority.Auto && demTransparency != 255) ||
                    (transpPrior == DRAROVEL_Viewer3DTransparencyPriority.Dem))
                {
                    timeStart = (uint)LorlaRel.RTL.__Global.GetTickCount();
                    if (draw3DVector() != 0)
                    {
                        T_0017_Draw1 = -1;
                        return T_0017_Draw1;
                    }
                    drawLabels();
                    if (bArrow)
                        northArrow(true);
                }
         
                if (demTransparency != 255)
                    setTextureOperations();

                lockReadingData = 1;
                timeStart = (uint)LorlaRel.RTL.__Global.GetTickCount();
                // On the first scene, and on a re-render in precise mode, a precise switch with
                // checkExtent true clears the window. It then renders rough, records the rough
                // tile count in `meshDemDetailIndex`, and renders again in detail. Every other
                // path zeroes the `xMin1..yMax1` window and renders rough only.
                if (firstScene)
                {
                    if (preciseSwitch)
                    {
                        if (checkExtent())
                        {
                            setEmptyWindow();
                            ret = doRender((uint)meshTilesCounter, false);
                            meshDemDetailIndex = meshDemTilesCounter;
                            ret = doRender((uint)meshTilesCounter, true);
                            demMeshExists = true;
                        }
                        else
                        {
                            xMin1 = 0;
                            xMax1 = 0;
                            yMin1 = 0;
                            yMax1 = 0;
                            ret = doRender((uint)meshTilesCounter, false);
                            meshDemDetailIndex = meshDemTilesCounter;
                            demMeshExists = true;
                        }
                    }
                    else
                    {
                        xMin1 = 0;
                        xMax1 = 0;
                        yMin1 = 0;
                        yMax1 = 0;
                        ret = doRender((uint)meshTilesCounter, false);
                        meshDemDetailIndex = meshDemTilesCounter;
                        demMeshExists = true;
                    }
                }
                else if (preciseSwitch)
                {
                    if (reRenderCall)
                    {
                        if (checkExtent())
                        {
                            setEmptyWindow();
                            ret = doRender((uint)meshTilesCounter, false);
                            meshDemDetailIndex = meshDemTilesCounter;
                            ret = doRender((uint)meshTilesCounter, true);
                            demMeshExists = true;
                        }
                        else
                        {
                            xMin1 = 0;
                            xMax1 = 0;
                            yMin1 = 0;
                            yMax1 = 0;
                            ret = doRender((uint)meshTilesCounter, false);
                            meshDemDetailIndex = meshDemTilesCounter;
                            demMeshExists = true;
                        }
                    }
                    else
                    {
                        // A later precise frame with no re-render call draws only the detail pass.
                        // `roughCoeff` temporarily takes `detailCoeff` and `detWnd` spans the
                        // whole frame. The original `roughCoeff` is restored afterwards so rough
                        // renders are not affected.
                        K = roughCoeff;
                        roughCoeff = detailCoeff;
                        detWnd = LorlaRel.RTL.__Global.Rect(0, -1, demFrameSize - lodStep, meshTilesCounter);
                        xMin = detailExtent.XMin;
                        yMin = detailExtent.YMin;
                        xMax = detailExtent.XMax;
                        yMax = detailExtent.YMax;
                        ret = doRender((uint)meshTilesCounter, true);
                        demMeshExists = true;
                        roughCoeff = K;
                    }
                }
                else
                {
                    xMin1 = 0;
                    xMax1 = 0;
                    yMin1 = 0;
                    yMax1 = 0;
                    ret = doRender((uint)meshTilesCounter, false);
                    meshDemDetailIndex = meshDemTilesCounter;
                    demMeshExists = true;
                }
                saveWTLBufT();

                if ((transpPrior == DRAROVEL_Viewer3DTransparencyPriority.Auto && demTransparency == 255) ||
                    (transpPrior == DRAROVEL_Viewer3DTransparencyPriority.Vector))
                {
                    timeStart = (uint)LorlaRel.RTL.__Global.GetTickCount();
                    if (draw3DVector() != 0)
                    {
                        T_0017_Draw1 = -1;
                        return T_0017_Draw1;
                    }
                    if (bArrow) 
                        northArrow(true);
                }

                if (flood.Active)
                    northArrow(false);

                e6J.SetRenderState<Blend>(SharpDX.Direct3D9.RenderState.SourceBlend, Blend.SourceAlpha);
                e6J.SetRenderState<Blend>(SharpDX.Direct3D9.RenderState.DestinationBlend, Blend.InverseSourceAlpha);
                e6J.SetRenderState<BlendOperation>(SharpDX.Direct3D9.RenderState.BlendOperation, BlendOperation.Add);
                e6J.SetRenderState(SharpDX.Direct3D9.RenderState.AlphaBlendEnable, 1);
                if (basePlane.Level > zMin) 
                    drawBasement();

                blendOff();
                drawLabels();

                timeStart = (uint)LorlaRel.RTL.__Global.GetTickCount();
                blitToWindow();
                timeEnd = (uint)LorlaRel.RTL.__Global.GetTickCount();
                // FPS is 1000 divided by the milliseconds since `local_j`. A 40 ms frame gives 25,
                // and a frame under one tick counts as 1000.
                if (timeEnd - local_j == 0)
                    iFps = 1000;
                else
                    iFps = (int)LorlaRel.RTL.__Global.TruncS(1000 * 1d / (timeEnd - local_j));
            }
            finally
            {
                // The finally block releases the reentrancy guard and the re-render request even
                // when drawing returns early or throws.
                inPaint1 = false;
                reRenderCall = false;
            }
            // Only a frame that runs through to the end clears `firstScene`.
            firstScene = false;
            T_0017_Draw1 = 0;
            // In safe-rendering mode, the first completed frame triggers one UpdateWholeMap, and
            // `safeRenderingDone` keeps it from happening again.
            if (safeRendering && !safeRenderingDone)
            {
                safeRenderingDone = true;
                UpdateWholeMap();
            }
            return T_0017_Draw1;
        }

        #endregion // Other Methods
    }
}
