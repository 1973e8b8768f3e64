/*
 * Provides static helpers that work on a map viewer and its layers. They set and read a zoom
 * factor, find, reorder and clear layers by name, and load files as new layers. They also draw a
 * scale bar, rotate shapes and points, convert between pixels and map units, merge layer extents,
 * look up shapes and render the view to an image. The class keeps no state, so every call reads
 * what it needs from the viewer or layer passed in. The scale bar builder depends on the clearing,
 * reordering and pixel conversion helpers in this class.
 */
namespace A
{
    /// <summary>
    /// Static map helpers around a LorlaRel viewer: zoom factor, layer lookup and order, file
    /// loading, scale bar, rotation, pixel and map unit conversion, overall extent, shape lookup
    /// and image export.
    /// </summary>
    internal sealed class Z
    {
        /// <summary>
        /// There are no fields to set up, and every other member is static, so an instance carries
        /// nothing.
        /// </summary>
        public Z()
        {
        }
        /// <summary>
        /// Divides the XP.bhg(33904) value by LTP.Y(viewer) and passes the quotient through MTP.Y.
        /// If any part of that throws, the factor falls back to 4. The result is never 0, so the
        /// setter below can divide by it.
        /// </summary>
        public static int Y(LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd viewer)
        {
            int factor = 4;
            try
            {
                factor = MTP.Y(XP.bhg(33904) / LTP.Y(viewer));
            }
            catch
            {
                factor = 4;
            }
            // A zero result is raised to 1, so the setter's value / factor division never uses a
            // zero divisor.
            if (factor == 0)
            {
                factor = 1;
            }
            return factor;
        }
        /// <summary>
        /// Scales OB.Y(viewer) by value divided by the current factor and hands the product to
        /// FB.Y. For example, with OB.Y at 2.0, a factor of 4 and value 8, FB.Y receives 2.0 * (8 /
        /// 4.0) = 4.0.
        /// </summary>
        public static void Y(LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd viewer, double value)
        {
            FB.Y(viewer, OB.Y(viewer) * (value / Z.Y(viewer)));
        }
        /// <summary>
        /// Walks the viewer's layers by position and compares TTP.Y of each one with TTP.Y of the
        /// layer that FG.Y finds under layerName. It returns the first matching position, or -1
        /// when nothing matches.
        /// </summary>
        public static short Y(string layerName, LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd viewer)
        {
            short index = (short)0;
            for (; index < UZ.Y(DZ.Y(viewer)); index = (short)(index + 1))
            {
                if (TTP.Y(FTP.Y(DZ.Y(viewer), index)) == TTP.Y(FG.Y(viewer, layerName)))
                {
                    return index;
                }
            }
            return (short)(-1);
        }
        /// <summary>
        /// Builds a shape layer from the file, names it and adds it to the viewer. The result is
        /// false when OI.Y(path) is false or when any step throws. Any exception is swallowed
        /// rather than passed to the caller.
        /// </summary>
        public static bool Y(string path, string layerName, LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd viewer)
        {
            bool loaded = false;
            try
            {
                if (OI.Y(path))
                {
                    LorlaRel.RENNORIX.DRAROVEL_LayerSHP layer = ZTP.Y();
                    JTP.Y(layer, path);
                    MG.Y(layer, layerName);
                    // Only this loader sets OTP.Y to true before adding the layer; the TIFF loader
                    // below does not.
                    OTP.Y(layer, true);
                    LR.Y(viewer, layer);
                    loaded = true;
                }
                else
                {
                    loaded = false;
                }
            }
            catch
            {
                loaded = false;
            }
            return loaded;
        }
        /// <summary>
        /// Follows the same steps as the shape loader but builds a TIFF layer and skips the OTP.Y
        /// call. A failed OI.Y check returns false directly, which gives the same result as the
        /// other loader.
        /// </summary>
        public static bool P(string path, string layerName, LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd viewer)
        {
            bool loaded = false;
            try
            {
                if (OI.Y(path))
                {
                    LorlaRel.RENNORIX.DRAROVEL_LayerTIFF layer = WTP.Y();
                    JTP.Y(layer, path);
                    MG.Y(layer, layerName);
                    LR.Y(viewer, layer);
                    loaded = true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                loaded = false;
            }
            return loaded;
        }
        /// <summary>
        /// Rebuilds the scale bar on the layer e_guidage_piste_fond. The bar is five adjacent boxes
        /// with alternating styles, followed by a label shape, placed at fixed pixel offsets from
        /// the lower-left corner of the visible extent. The box width in map units comes from the
        /// visible width divided by 128.08, passed through UO.Y and then snapped up to a power of
        /// two from 1 to 2048. Each power of two is paired with a label text.
        /// </summary>
        public static void bhb(LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd viewer)
        {
            LorlaRel.RENNORIX.DRAROVEL_Extent visibleExtent = CTP.Y(viewer);
            // This is the visible width in map units, read from two separate calls for the
            // viewer's extent.
            double width = visibleExtent.XMax - CTP.Y(viewer).XMin;
            YI.Y(viewer);
            int step = (int)UO.Y(width / 128.08);
            string label;
            // Any step of 1 or less, including zero or a negative value, becomes 1. Each later
            // branch raises the step to the top of its range: a computed step of 11 falls in (8,
            // 16], becomes 16 and gets the label 2m.
            if (step <= 1)
            {
                step = 1;
                label = "0.1m";
            }
            else if (step > 1 && step <= 2)
            {
                step = 2;
                label = "0.2m";
            }
            else if (step > 2 && step <= 4)
            {
                step = 4;
                label = "0.5m";
            }
            else if (step > 4 && step <= 8)
            {
                step = 8;
                label = "1m";
            }
            else if (step > 8 && step <= 16)
            {
                step = 16;
                label = "2m";
            }
            else if (step > 16 && step <= 32)
            {
                step = 32;
                label = "5m";
            }
            else if (step > 32 && step <= 64)
            {
                step = 64;
                label = "10m";
            }
            else if (step > 64 && step <= 128)
            {
                step = 128;
                label = "20m";
            }
            else if (step > 128 && step <= 256)
            {
                step = 256;
                label = "50m";
            }
            else if (step > 256 && step <= 512)
            {
                step = 512;
                label = "100m";
            }
            else if (step > 512 && step <= 1024)
            {
                step = 1024;
                label = "200m";
            }
            else if (step > 1024 && step <= 2048)
            {
                step = 2048;
                label = "500m";
            }
            else
            {
                // Any step above 2048 is held at 2048 with the same label as the previous branch,
                // so the bar grows no further for wider views.
                step = 2048;
                label = "500m";
            }
            // FG.Y's result is cast directly, so a layer with this name that is not a vector layer
            // throws InvalidCastException.
            LorlaRel.RENNORIX.DRAROVEL_LayerVector scaleLayer = (LorlaRel.RENNORIX.DRAROVEL_LayerVector)(object)FG.Y(viewer, "e_guidage_piste_fond");
            if ((object)scaleLayer != null)
            {
                // An existing layer is cleared, then moved to its current index minus (layer count
                // - 1). For example, with 5 layers and the scale layer at index 4, it moves to 4 -
                // 4 = 0.
                bhc("e_guidage_piste_fond", viewer);
                Z.Y("e_guidage_piste_fond", viewer, (short)(UZ.Y(DZ.Y(viewer)) - 1));
            }
            else
            {
                // Only a newly created layer gets this pen, colour, the value 18 and the clear
                // brush. An existing layer keeps whatever style it already has.
                scaleLayer = TG.Y();
                MG.Y(scaleLayer, "e_guidage_piste_fond");
                WR.Y(OR.Y(JR.Y(scaleLayer)), LorlaRel.RENNORIX.DRAROVEL_PenStyle.Solid);
                TR.Y(OR.Y(JR.Y(scaleLayer)), FR.Y());
                XTP.Y(OR.Y(JR.Y(scaleLayer)), 18);
                WG.Y(OR.Y(JR.Y(scaleLayer)), LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Clear);
                ETP.Y(scaleLayer, false);
                LR.Y(viewer, scaleLayer);
            }
            // The five boxes alternate between FR.Y and NG.Y for the SR.Y setting, starting and
            // ending with FR.Y.
            LorlaRel.RENNORIX.DRAROVEL_Shape firstBox = ZO.Y(scaleLayer, LorlaRel.RENNORIX.DRAROVEL_ShapeType.Polygon);
            SR.Y(OR.Y(AO.Y(firstBox)), FR.Y());
            LorlaRel.RENNORIX.DRAROVEL_Extent leftExtent = CTP.Y(viewer);
            // The offsets go through the pixel-to-map conversion, so the bar sits 20 pixels in
            // from the left and 50 pixels up, and is 10 pixels tall, at any zoom. With OB.Y at 2,
            // left = XMin + 10, bottom = YMin + 25 and top = bottom + 5.
            double left = leftExtent.XMin + Z.Y(viewer, 20);
            LorlaRel.RENNORIX.DRAROVEL_Extent bottomExtent = CTP.Y(viewer);
            double bottom = bottomExtent.YMin + Z.Y(viewer, 50);
            double top = bottom + Z.Y(viewer, 10);
            Z.Y(firstBox, left, left + step, bottom, top);
            LorlaRel.RENNORIX.DRAROVEL_Shape secondBox = ZO.Y(scaleLayer, LorlaRel.RENNORIX.DRAROVEL_ShapeType.Polygon);
            SR.Y(OR.Y(AO.Y(secondBox)), NG.Y());
            // Each box starts where the previous one ended, because step is already in map units
            // and is added without conversion.
            left += step;
            Z.Y(secondBox, left, left + step, bottom, top);
            LorlaRel.RENNORIX.DRAROVEL_Shape thirdBox = ZO.Y(scaleLayer, LorlaRel.RENNORIX.DRAROVEL_ShapeType.Polygon);
            SR.Y(OR.Y(AO.Y(thirdBox)), FR.Y());
            left += step;
            Z.Y(thirdBox, left, left + step, bottom, top);
            LorlaRel.RENNORIX.DRAROVEL_Shape fourthBox = ZO.Y(scaleLayer, LorlaRel.RENNORIX.DRAROVEL_ShapeType.Polygon);
            SR.Y(OR.Y(AO.Y(fourthBox)), NG.Y());
            left += step;
            Z.Y(fourthBox, left, left + step, bottom, top);
            LorlaRel.RENNORIX.DRAROVEL_Shape fifthBox = ZO.Y(scaleLayer, LorlaRel.RENNORIX.DRAROVEL_ShapeType.Polygon);
            SR.Y(OR.Y(AO.Y(fifthBox)), FR.Y());
            left += step;
            Z.Y(fifthBox, left, left + step, bottom, top);
            // The label is an Arc shape with a clear brush and a solid pen. Its text is the label
            // chosen above, and the remaining YG.Y settings are fixed strings.
            LorlaRel.RENNORIX.DRAROVEL_Shape labelShape = ZO.Y(scaleLayer, LorlaRel.RENNORIX.DRAROVEL_ShapeType.Arc);
            WG.Y(OR.Y(AO.Y(labelShape)), LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Clear);
            WR.Y(OR.Y(AO.Y(labelShape)), LorlaRel.RENNORIX.DRAROVEL_PenStyle.Solid);
            PJ.Y(YG.Y(AO.Y(labelShape)), label);
            STP.Y(YG.Y(AO.Y(labelShape)), "[fonction_index] = \"ZG\"");
            SR.Y(YG.Y(AO.Y(labelShape)), NG.Y());
            RG.Y(YG.Y(AO.Y(labelShape)), FR.Y());
            BG.Y(YG.Y(AO.Y(labelShape)), "GRANDEUR");
            GG.Y(YG.Y(AO.Y(labelShape)), "GRANDEUR");
            HG.Y(YG.Y(AO.Y(labelShape)), "ATTRIBUT");
            QG.Y(YG.Y(AO.Y(labelShape)), "CARACT='P'");
            AR.Y(YG.Y(AO.Y(labelShape)), true);
            // After the fifth box, left sits at the start plus 4 steps. Adding 3 more places the
            // label from 7 to 8 steps along, which leaves a two-step gap after the bar ends at 5
            // steps.
            left += step * 3.0;
            Z.Y(labelShape, left, left + step, bottom, top);
        }
        /// <summary>
        /// Calls OO.Y on the shape, then adds the rectangle's corners in the order top-left,
        /// top-right, bottom-right, bottom-left.
        /// </summary>
        private static void Y(LorlaRel.RENNORIX.DRAROVEL_Shape shape, double left, double right, double bottom, double top)
        {
            OO.Y(shape);
            FO.Y(shape, new LorlaRel.RENNORIX.DRAROVEL_Point(left, top));
            FO.Y(shape, new LorlaRel.RENNORIX.DRAROVEL_Point(right, top));
            FO.Y(shape, new LorlaRel.RENNORIX.DRAROVEL_Point(right, bottom));
            FO.Y(shape, new LorlaRel.RENNORIX.DRAROVEL_Point(left, bottom));
        }
        /// <summary>
        /// Does nothing when PK.Y(viewer) is true or no layer has that name. Otherwise it calls
        /// YFP.Y, then calls ATP.Y for each id from 1 upward, sets a colour with all four channels
        /// at 255 and calls VTP.Y. Exceptions from the final VF.Y call are ignored.
        /// </summary>
        public static void bhc(string layerName, LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd viewer)
        {
            if (!PK.Y(viewer))
            {
                LorlaRel.RENNORIX.DRAROVEL_LayerVector layer = (LorlaRel.RENNORIX.DRAROVEL_LayerVector)(object)FG.Y(viewer, layerName);
                if ((object)layer != null)
                {
                    int uid = 1;
                    YFP.Y(layer);
                    // The bound DTP.Y(layer) is evaluated again on every pass, not read once
                    // before the loop starts.
                    while (uid <= DTP.Y(layer))
                    {
                        ATP.Y(layer, uid);
                        uid++;
                    }
                    NTP.Y(layer, UTP.Y(255, 255, 255, 255));
                    VTP.Y(layer);
                    try
                    {
                        VF.Y(layer);
                    }
                    catch
                    {
                    }
                }
            }
        }
        /// <summary>
        /// Sets the named layer's index to its current index minus offset, so a positive offset
        /// moves it toward index 0. A name with no layer is ignored.
        /// </summary>
        public static void Y(string layerName, LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd viewer, short offset)
        {
            LorlaRel.RENNORIX.DRAROVEL_Layer layer = (LorlaRel.RENNORIX.DRAROVEL_Layer)(object)FG.Y(viewer, layerName);
            if ((object)layer != null)
            {
                PFP.Y(layer, IFP.Y(DZ.Y(viewer), layer) - offset);
            }
        }
        /// <summary>
        /// Builds a 3D point at (x, y, 0) and passes it to KFP.Y. The next four arguments come from
        /// RFP.Y and GFP.Y of the angle scaled by 4.8 / 5.4, and the rest are fixed constants. QO.Y
        /// is called on the shape afterwards. An angle of 90 is scaled to 90 * 4.8 / 5.4 = 80.
        /// </summary>
        public static void Y(LorlaRel.RENNORIX.DRAROVEL_Shape shape, float x, float y, float angle)
        {
            LorlaRel.RENNORIX.DRAROVEL_Point3D origin = default(LorlaRel.RENNORIX.DRAROVEL_Point3D);
            BFP.Y(ref origin, x, y, 0f);
            double radians = angle * 4.8 / 5.4;
            KFP.Y(shape, origin, RFP.Y(radians), GFP.Y(radians), 1f, GFP.Y(radians) * 1f, RFP.Y(radians), 0f, (-10) * 1f / 70f, 0, -7f, 5f * 1 / 30f, 7f * 1 / 30f, 10f * 1f / 70f, false);
            QO.Y(shape);
        }
        /// <summary>
        /// Works out the point's offset from the centre and combines the offsets using RFP.Y and
        /// GFP.Y of the angle, scaled the same way as the shape overload. It then adds the centre
        /// back and passes each coordinate through QFP.Y.
        /// </summary>
        public static void Y(float x, float y, float centerX, float centerY, float angle, out float rotatedX, out float rotatedY)
        {
            rotatedX = rotatedY = 0.0f;
            double radians = angle * 4.8 / 5.4;
            float deltaX = x - centerX;
            float deltaY = y - centerY;
            rotatedX = QFP.Y(deltaX * RFP.Y(radians) + deltaY * GFP.Y(radians) + centerX);
            rotatedY = QFP.Y((-1f) * deltaX * GFP.Y(radians) + deltaY * RFP.Y(radians) + centerY);
        }
        /// <summary>
        /// Divides a pixel count by OB.Y(viewer). With OB.Y at 4, 20 pixels gives 5.0 map units.
        /// </summary>
        public static double Y(LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd viewer, int pixels)
        {
            return (double)pixels / OB.Y(viewer);
        }
        /// <summary>
        /// Multiplies a distance by OB.Y(viewer), which is the inverse of the method above. The int
        /// cast drops the fraction, so 2.0 * 7.3 = 14.6 becomes 14.
        /// </summary>
        public static int P(LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd viewer, double distance)
        {
            return (int)(OB.Y(viewer) * distance);
        }
        /// <summary>
        /// Merges the extents of all layers, skipping any layer whose YW.Y name matches
        /// excludedLayerName according to DL.P. It starts from sentinel values of ±9999999 and
        /// widens them with each remaining layer's CJ.Y extent, read after ZJ.Y. If no layer
        /// contributes, the sentinels are returned unchanged, with XMin greater than XMax.
        /// </summary>
        public static LorlaRel.RENNORIX.DRAROVEL_Extent Y(LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd viewer, string excludedLayerName)
        {
            LorlaRel.RENNORIX.DRAROVEL_Extent extent;
            double xMin = 9999999.0;
            double xMax = -9999999.0;
            double yMin = 9999999.0;
            double yMax = -9999999.0;
            int layerCount = UZ.Y(DZ.Y(viewer));
            bool skipLayer = false;
            // When XH.Y is true for the argument, the exclusion falls back to the layer name
            // ZG_ApGraphique.
            if (XH.Y(excludedLayerName))
            {
                excludedLayerName = "ZG_ApGraphique";
            }
            for (short index = 0; index < layerCount; index = (short)(index + 1))
            {
                LorlaRel.RENNORIX.DRAROVEL_Layer layer = (LorlaRel.RENNORIX.DRAROVEL_Layer)(object)FTP.Y(DZ.Y(viewer), index);
                if (DL.P(YW.Y(layer), excludedLayerName))
                {
                    skipLayer = true;
                }
                if (!skipLayer)
                {
                    ZJ.Y(layer);
                    LorlaRel.RENNORIX.DRAROVEL_Extent layerExtent = CJ.Y(layer);
                    if (layerExtent.XMax > xMax)
                    {
                        LorlaRel.RENNORIX.DRAROVEL_Extent xMaxExtent = CJ.Y(layer);
                        xMax = xMaxExtent.XMax;
                    }
                    if (CJ.Y(layer).XMin < xMin)
                    {
                        LorlaRel.RENNORIX.DRAROVEL_Extent xMinExtent = CJ.Y(layer);
                        xMin = xMinExtent.XMin;
                    }
                    LorlaRel.RENNORIX.DRAROVEL_Extent yMaxCheck = CJ.Y(layer);
                    if (yMaxCheck.YMax > yMax)
                    {
                        LorlaRel.RENNORIX.DRAROVEL_Extent yMaxExtent = CJ.Y(layer);
                        yMax = yMaxExtent.YMax;
                    }
                    LorlaRel.RENNORIX.DRAROVEL_Extent yMinCheck = CJ.Y(layer);
                    if (yMinCheck.YMin < yMin)
                    {
                        yMin = CJ.Y(layer).YMin;
                    }
                }
                // The flag is reset after every layer, so the exclusion applies only to the layers
                // whose names match.
                skipLayer = false;
            }
            extent.XMax = xMax;
            extent.XMin = xMin;
            extent.YMax = yMax;
            extent.YMin = yMin;
            return extent;
        }
        /// <summary>
        /// Returns the first shape whose BO.Y value matches handle under MFP.Y, or null if none
        /// does. List&lt;T&gt;.Enumerator is a struct, so it is advanced by ref to move this same
        /// copy. The finally block disposes it whether the loop breaks, ends or throws.
        /// </summary>
        public static LorlaRel.RENNORIX.DRAROVEL_Shape Y(nint handle, LorlaRel.RENNORIX.DRAROVEL_LayerVector layer)
        {
            LorlaRel.RENNORIX.DRAROVEL_Shape result = null;
            System.Collections.Generic.List<LorlaRel.RENNORIX.DRAROVEL_Shape>.Enumerator enumerator = TFP.Y(DF.Y(layer));
            try
            {
                while (HFP.Y(ref enumerator))
                {
                    LorlaRel.RENNORIX.DRAROVEL_Shape shape = LFP.Y(ref enumerator);
                    if (MFP.Y(BO.Y(shape), handle))
                    {
                        result = shape;
                        break;
                    }
                }
            }
            finally
            {
                enumerator.Dispose();
            }
            return result;
        }
        /// <summary>
        /// Returns the first shape in the layer's list whose ZF.Y value == tag, or null. It walks
        /// the list with the same enumerator and dispose pattern as the handle lookup.
        /// </summary>
        public static LorlaRel.RENNORIX.DRAROVEL_Shape Y(object tag, LorlaRel.RENNORIX.DRAROVEL_LayerVector layer)
        {
            LorlaRel.RENNORIX.DRAROVEL_Shape result = null;
            System.Collections.Generic.List<LorlaRel.RENNORIX.DRAROVEL_Shape>.Enumerator enumerator = TFP.Y(DF.Y(layer));
            try
            {
                while (HFP.Y(ref enumerator))
                {
                    LorlaRel.RENNORIX.DRAROVEL_Shape shape = LFP.Y(ref enumerator);
                    if (ZF.Y(shape) == tag)
                    {
                        result = shape;
                        break;
                    }
                }
            }
            finally
            {
                enumerator.Dispose();
            }
            return result;
        }
        /// <summary>
        /// Scans by index and returns the first shape whose AF.Y type equals shapeType, or null.
        /// The count and each element are read again from DF.Y(layer) on every pass.
        /// </summary>
        public static LorlaRel.RENNORIX.DRAROVEL_Shape Y(LorlaRel.RENNORIX.DRAROVEL_ShapeType shapeType, LorlaRel.RENNORIX.DRAROVEL_LayerVector layer)
        {
            LorlaRel.RENNORIX.DRAROVEL_Shape result = null;
            int index = 0;
            while (index < YO.Y(DF.Y(layer)))
            {
                if (AF.Y(UF.Y(DF.Y(layer), index)) == shapeType)
                {
                    result = UF.Y(DF.Y(layer), index);
                    break;
                }
                index++;
            }
            return result;
        }
        /// <summary>
        /// Looks up the shape tagged with tag and passes it to FFP.Y with the point (x, y), null
        /// and 5. When no shape matches, FFP.Y receives null as the shape.
        /// </summary>
        public static void Y(double x, double y, LorlaRel.RENNORIX.DRAROVEL_LayerVector layer, string tag)
        {
            FFP.Y(Z.Y((object)tag, layer), new LorlaRel.RENNORIX.DRAROVEL_Point(x, y), (object)null, 5U);
        }
        /// <summary>
        /// Renders the viewer's visible extent to a temporary file of the chosen type, reads the
        /// file back and returns a Bitmap copy. A null viewer, or an extension that TK.Y does not
        /// match to .jpeg, .png or .tiff, returns null. Width below 0 becomes 2280, dpi is clamped
        /// to 80..300 and quality to 0..100.
        /// </summary>
        public static System.Drawing.Image Y(LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd viewer, int width, int dpi, string extension, int quality)
        {
            System.Drawing.Image result = null;
            if ((object)viewer == null)
            {
                return null;
            }
            if (width < 0)
            {
                width = 2280;
            }
            if (dpi < 80)
            {
                dpi = 80;
            }
            if (dpi > 300)
            {
                dpi = 300;
            }
            if (quality < 0)
            {
                quality = 0;
            }
            if (quality > 100)
            {
                quality = 100;
            }
            // Converts width from 96 dpi units to the target dpi. For example, 2280 / 96.0 * 150 =
            // 3562.5, which MTP.Y then turns into an int.
            int pixelWidth = MTP.Y(width / 96.0 * dpi);
            int pixelHeight;
            LorlaRel.RENNORIX.DRAROVEL_PixelSubFormat pixelSubFormat;
            LorlaRel.RENNORIX.DRAROVEL_PixelFormat pixelFormat;
            LorlaRel.RENNORIX.DRAROVEL_CompressionType compression;
            LorlaRel.RENNORIX.DRAROVEL_Extent extent = CTP.Y(viewer);
            // The height keeps the extent's aspect ratio. An extent 1000 wide and 500 tall, at a
            // width of 3000 pixels, gives 1500 pixels before POP.Y.
            pixelHeight = (int)POP.Y((extent.YMax - extent.YMin) / (extent.XMax - extent.XMin) * pixelWidth);
            // Recomputes YMax from the rounded pixel height so both axes use the same map units
            // per pixel. In the example above, YMin + 1000 / 3000 * 1500 = YMin + 500.
            extent = UTP.Y(extent.XMin, extent.YMin, extent.XMax, extent.YMin + (extent.XMax - extent.XMin) / pixelWidth * pixelHeight);
            if (TK.Y(extension, ".jpeg"))
            {
                pixelFormat = LorlaRel.RENNORIX.DRAROVEL_PixelFormat.RGB;
                pixelSubFormat = LorlaRel.RENNORIX.DRAROVEL_PixelSubFormat.JPEG;
                compression = LorlaRel.RENNORIX.DRAROVEL_CompressionType.JPEG;
            }
            else if (TK.Y(extension, ".png"))
            {
                pixelFormat = LorlaRel.RENNORIX.DRAROVEL_PixelFormat.ARGB;
                pixelSubFormat = LorlaRel.RENNORIX.DRAROVEL_PixelSubFormat.PNG;
                compression = LorlaRel.RENNORIX.DRAROVEL_CompressionType.PNG;
            }
            else if (TK.Y(extension, ".tiff"))
            {
                pixelFormat = LorlaRel.RENNORIX.DRAROVEL_PixelFormat.RGB;
                pixelSubFormat = LorlaRel.RENNORIX.DRAROVEL_PixelSubFormat.None;
                compression = LorlaRel.RENNORIX.DRAROVEL_CompressionType.LZW;
            }
            else
            {
                return null;
            }
            // The working folder path is built by VH.Y from a pattern string, the ApplicationData
            // folder and CH.Y(). JI.Y receives that path with null replaced by an empty string.
            string tempFolder = VH.Y("htfre4rt.ef5ht8re6ht\\htverre9ht", VI.Y(System.Environment.SpecialFolder.ApplicationData), (object)CH.Y());
            JI.Y(tempFolder ?? "");
            string tempFile = TI.Y(tempFolder, "htf4re4rt.ef5ht7re6ht", extension);
            LorlaRel.RENNORIX.DRAROVEL_LayerPixel pixelLayer = (LorlaRel.RENNORIX.DRAROVEL_LayerPixel)(object)YOP.Y("htfre4rtef5hte6re6htver1", tempFile);
            try
            {
                AFP.Y(pixelLayer, false, LorlaRel.RENNORIX.DRAROVEL_ScalingFilter.Point);
                LorlaRel.RENNORIX.DRAROVEL_LayerPixelSubFormat subFormat = new LorlaRel.RENNORIX.DRAROVEL_LayerPixelSubFormat(pixelFormat, false, pixelSubFormat, compression, quality);
                NFP.Y(pixelLayer, DFP.Y(pixelLayer), true, UFP.Y(viewer), extent, pixelWidth, pixelHeight, subFormat);
                LorlaRel.RENNORIX.DRAROVEL_PixelExportManager exportManager = VFP.Y(pixelLayer);
                LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp viewerBmp = XFP.Y();
                try
                {
                    EFP.Y(exportManager, viewer, viewerBmp, extent, dpi);
                    // VF.Y runs on the pixel layer before the file is read, and only after EFP.Y
                    // has drawn the viewer into the export.
                    VF.Y(pixelLayer);
                    System.Drawing.Image fileImage = CFP.Y(tempFile);
                    try
                    {
                        System.IO.MemoryStream stream = XQP.Y();
                        try
                        {
                            // The file image is saved into a memory stream and reloaded from
                            // there. new Bitmap then copies its pixels, so result stays usable
                            // after the stream, the reloaded image and the file image are
                            // disposed.
                            WFP.Y(fileImage, stream, SFP.Y());
                            using (System.Drawing.Image streamImage = ZFP.Y(stream))
                            {
                                result = new System.Drawing.Bitmap(streamImage);
                            }
                        }
                        finally
                        {
                            if (stream != null)
                            {
                                SQ.Y(stream);
                            }
                        }
                    }
                    finally
                    {
                        if (fileImage != null)
                        {
                            SQ.Y(fileImage);
                        }
                    }
                }
                finally
                {
                    if ((object)viewerBmp != null)
                    {
                        SQ.Y(viewerBmp);
                    }
                }
            }
            finally
            {
                // The finally blocks dispose objects in the reverse order of creation: stream,
                // file image, viewer bitmap, then pixel layer. An exception still propagates after
                // they run, and the folder cleanup below is then skipped.
                if ((object)pixelLayer != null)
                {
                    SQ.Y(pixelLayer);
                }
            }
            // The temporary folder is passed to OFP.Y with true, and any exception is ignored, so
            // a failed cleanup still returns the image.
            System.IO.DirectoryInfo folder = JFP.Y(tempFolder);
            try
            {
                OFP.Y(folder, true);
            }
            catch
            {
            }
            return result;
        }
    }
}
