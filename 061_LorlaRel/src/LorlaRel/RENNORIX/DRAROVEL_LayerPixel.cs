/*
 * Holds the state of a raster layer that can be drawn as an image or as a grid, together with its
 * per-pixel helpers. Points and extents go through a base mapping and an internal rotation about
 * the extent centre, each with its inverse. 256-entry lookup tables for inversion, equalisation,
 * grey maps, channel maps, full-RGB zones and transparency are built from Params.Pixel and then
 * applied to packed ARGB buffers. Order matters: prepCorTbl must run before histEqPav, and
 * prepFullRGBMapTbl before applyColorsCorrectionByVals, because each rebuild resets what the later
 * step composes onto. Property setters keep fields and Params in step, and tests tell whether
 * drawing needs projection, rotation or a cached lock.
 */
using System;

using System.IO;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Pixel layer class.
    /// </summary>
    public partial class DRAROVEL_LayerPixel : DRAROVEL_Layer
    {
        protected internal DRAROVEL_BitmapFormat FBitmapFormat;
        protected internal DRAROVEL_BitmapLinesOrder FBitmapLinesOrder;
        /// <summary>
        /// Sub-formats the layer supports; fget_DefaultSubFormat takes the first entry as the
        /// default when the list is not empty.
        /// </summary>
        protected internal TList<DRAROVEL_LayerPixelSubFormat> FCapabilities;
        protected internal string FPathTAB;
        /// <summary>
        /// Image width in pixels; findProperPixelLock divides a lock's projected extent width by it
        /// to get that lock's pixel size.
        /// </summary>
        protected internal int FBitWidth;
        protected internal int FBitHeight;
        protected internal int FCellWidth;
        protected internal int FCellHeight;
        protected internal int FBandsCount;
        /// <summary>
        /// Internal rotation angle in radians, set through fset_RotationAngle; zero turns internal
        /// rotation off.
        /// </summary>
        protected internal double FRotationAngle;
        /// <summary>
        /// Band read as the grid; fset_GridImage and fset_Interpretation keep it in step with
        /// Params.Pixel.GridBand, and 0 stands for no band.
        /// </summary>
        protected internal int FGridBand;
        protected internal float FNoDataValue;
        /// <summary>
        /// Owned by the layer: fset_CuttingPolygon frees the held polygon before storing another
        /// one or clearing it, and a non-null value makes transformNeed return true on the viewer
        /// path.
        /// </summary>
        protected internal DRAROVEL_ShapePolygon FCuttingPolygon;
        /// <summary>
        /// Z range of the grid; FMaxZ below FMinZ marks a range not yet known, which fset_GridImage
        /// then fills through prepareMinMaxZ. The threshold setters accept only values inside this
        /// range.
        /// </summary>
        protected internal float FMinZ;
        protected internal float FMaxZ;
        /// <summary>
        ///   Tolerance for comparing Z values of the grid: about 1e-7 of the Z range's smaller
        ///   non-zero bound (set where FMinZ and FMaxZ are settled).
        /// </summary>
        internal float FZTolerance;
        /// <summary>
        /// Thresholds the threshold setters mirror into Params.Pixel.
        /// </summary>
        protected internal float FMinThresholdZ;
        protected internal float FMaxThresholdZ;
        /// <summary>
        /// Whether the data is drawn as a grid; the Default interpretation copies
        /// FIsNativeGridImage into it, while the Grid and Pixel interpretations override it.
        /// </summary>
        protected internal bool FIsGridImage;
        protected internal DRAROVEL_LayerPixelInterpretation FInterpretation;
        protected internal bool FIsContrastEnhanced;
        protected internal bool FIsNativeGridImage;
        protected internal bool FAntialias;
        protected internal DRAROVEL_ScalingFilter FAntialiasFilter;
        protected internal bool FProgressive;
        protected internal int FPagesCount;
        protected internal DRAROVEL_Color FNoDataColor;
        /// <summary>
        /// Page returned by fget_Page.
        /// </summary>
        protected internal int FCurrentPage;
        protected internal float[][] oGrid;
        protected internal int[] oBitmap;
        protected internal bool isBuilt;
        protected internal float[][] oBand;
        protected internal string tempFileName;
        protected internal DRAROVEL_FileStream tempFileStream;
        protected internal object oLayer;
        internal DRAROVEL_RendererAbstractCache rendererCache;
        internal float rendererCacheScale;
        internal bool rendererCacheValid;
        internal int rendererCacheIndex;
        /// <summary>
        /// Lock lists searched by findProperPixelLock from the newest entry back; a null list
        /// yields no match.
        /// </summary>
        internal TObjectList<DRAROVEL_LayerPixel> writableLocks;
        internal TObjectList<DRAROVEL_LayerPixel> readableLocks;
        internal TObjectList<DRAROVEL_LayerPixel> pixelLocks;
        internal int pixelLocksCount;
        internal DRAROVEL_BitmapFactory bitmapFactory;
        protected internal DRAROVEL_PixelBandsDefinition bandsDefinition;
        /// <summary>
        /// Together with a grey image (Params GrayScale or isGrayScaleImage) it enables the grey
        /// map, both in prepFinalCorTable and in fullCorrection.
        /// </summary>
        protected internal bool makeGrayMap;
        protected internal bool isBGR;
        protected internal bool isPlanar1;
        /// <summary>
        /// Set when the Grid interpretation is forced on a file that is not a native grid;
        /// fset_GridImage then leaves a band of 0 in place.
        /// </summary>
        protected internal bool rgbAsGrid;
        protected internal bool swapBW;
        /// <summary>
        /// When set, prepFinalCorTable builds mapRGB.
        /// </summary>
        protected internal bool makeRGBMap;
        protected internal bool makeColorsByVals;
        protected internal bool makeRedMap;
        protected internal bool makeGreenMap;
        protected internal bool makeBlueMap;
        protected internal bool isHistogram;
        protected internal bool isBasicHistogram;
        protected internal bool isInverted;
        protected internal DRAROVEL_Point FPixelSize;
        protected internal bool FIsTiled;
        protected internal byte[] testMask;
        protected internal double scaleX;
        protected internal double scaleY;
        protected internal int bitsPerPixel;
        protected internal bool alphaAssociated;
        protected internal bool bigEndian;
        protected internal double yRotDivSc;
        protected internal double xRotDivSc;
        protected internal double cntrRotX;
        protected internal double cntrRotFactX;
        protected internal double cntrRotY;
        protected internal double cntrRotFactY;
        protected internal double scxF_yRotDivScxRotDivSMcsyF;
        protected internal double scyF_yRotDivScxRotDivSMcsxF;
        protected internal int scaleXFactor;
        protected internal int scaleYFactor;
        /// <summary>
        /// Centre of the internal rotation: the middle of FExtent, taken when fset_RotationAngle
        /// sets a non-zero angle.
        /// </summary>
        protected internal DRAROVEL_Point rotationPoint;
        /// <summary>
        /// Sine and cosine of minus the angle, used by basePointRot; unrotateSin and unrotateCos
        /// hold those of the angle itself for basePointUnRot, so the two steps undo each other
        /// about rotationPoint.
        /// </summary>
        protected internal double rotateSin;
        protected internal double rotateCos;
        protected internal double unrotateSin;
        protected internal double unrotateCos;
        /// <summary>
        /// Either rotation flag makes fget_Extent return the rotated bounding box and makes
        /// transformNeed return true on the viewer path.
        /// </summary>
        protected internal bool baseRotation;
        protected internal bool internalRotation;
        /// <summary>
        /// With outCS set, false makes transformNeed and projectionNeed compare only outCS with the
        /// layer's system.
        /// </summary>
        protected internal bool forViewer;
        protected internal DRAROVEL_CSCoordinateSystem outCS;
        protected internal float wordDivider;
        protected internal int wordShift;
        protected internal uint[] bitsPerBand;
        protected internal int wordMultiply;
        protected internal int realBitCount;
        protected internal int realLineWidth;
        protected internal int intLineWidth;
        protected internal int baseCellWidth;
        protected internal int baseCellHeight;
        protected internal int scaledWidth;
        protected internal int scaledHeight;
        protected internal System.Drawing.Rectangle workDestRect;
        protected internal System.Drawing.Rectangle workSrcRect;
        protected internal double extZoom;
        protected internal double extZoomX;
        protected internal double extZoomY;
        protected internal bool is48BitsPerPixel;
        protected internal uint colorsNo;
        protected internal float[][] srcGrid;
        protected internal float[][] dstGrid;
        /// <summary>
        /// Stream read by readDoubleLE and readDoubleBE; replaceWorkingFiles frees it before
        /// renaming the file.
        /// </summary>
        protected internal DRAROVEL_BaseStream fileStream;
        protected internal DRAROVEL_Color[] bitPalette;
        protected internal DRAROVEL_Color[] paletteCpy;
        /// <summary>
        /// Histogram counts per value 0..255; histEqPav reads hisGray and returns early when its
        /// counts sum to zero.
        /// </summary>
        protected internal int[] hisRed;
        protected internal int[] hisGreen;
        protected internal int[] hisBlue;
        protected internal int[] hisGray;
        /// <summary>
        /// Per-value correction with 256 entries: identity or inverted from prepCorTbl, then
        /// composed with equalisation by histEqPav; fullCorrection looks each channel up in it.
        /// </summary>
        protected internal int[] corRGB;
        /// <summary>
        /// Packed 0xRRGGBB per input value: the byte at 16 maps red, the byte at 8 green and the
        /// byte at 0 blue, so one entry serves all three channels independently.
        /// </summary>
        protected internal int[] mapRGB;
        /// <summary>
        /// Same packing as mapRGB, but a pixel is only remapped through it when the flag words of
        /// its three channels share a bit.
        /// </summary>
        protected internal int[] corFullRGB;
        /// <summary>
        /// Per-value flag words for each channel: bits 1 to 61 mark full-RGB zones and bit 63 the
        /// per-value colour correction.
        /// </summary>
        protected internal long[] isCorFullRGBred;
        protected internal long[] isCorFullRGBgreen;
        protected internal long[] isCorFullRGBblue;
        /// <summary>
        /// Grey value to packed colour, filled by prepGrayMapTbl.
        /// </summary>
        protected internal int[] mapGray2RGB;
        protected internal DRAROVEL_Extent baseProjectedExtent;
        protected internal bool wasTransform;
        protected internal bool makeFullRGBMap;
        protected internal bool isFromNet;
        protected internal bool makeSomeCorrection;
        protected internal bool activeTransform;
        protected internal DRAROVEL_Color colorNoData;
        protected internal int[] bandsMap;
        protected internal bool unusedAlpha;
        protected internal bool unusedRed;
        protected internal bool unusedGreen;
        protected internal bool unusedBlue;
        protected internal bool memoryResident;
        protected internal bool modifiedMinHeight;
        protected internal bool modifiedMaxHeight;
        protected internal bool isPartialTransparent;
        protected internal bool isColorNoDataGDAL;
        protected internal bool defaultPartialTransparent;
        /// <summary>
        /// Colour that prepTransparent flags with bit 62, but only when its alpha is 0.
        /// </summary>
        protected internal DRAROVEL_Color internalTransparentColor;
        protected internal byte[] alphaBuffer;
        protected internal byte[] workAlpha;
        protected internal byte[] lineAlphaBuffer;
        /// <summary>
        /// Ground size of one output pixel, computed in gridToARGBTable when isShadow is set.
        /// </summary>
        protected internal double sizeShadow;
        /// <summary>
        /// Reset to NaN at the start of every grid row in gridToARGBTable.
        /// </summary>
        protected internal double prevShadowValue;
        protected internal double prevShadowDelta;
        protected internal bool isShadow;
        protected internal bool useAltitudeZones;
        protected internal DRAROVEL_AltitudeZone[] altitudeZones;
        protected internal bool useColorRamp;
        protected internal DRAROVEL_ColorMap[] assignedColorRamp;
        protected internal bool isGrayScaleImage;
        protected internal int mmzgbn;
        protected internal bool makeTransparent;
        protected internal uint[] bitsSkipLeft;
        protected internal uint[] bitsSkipRight;
        protected internal uint[] bytesPerBand;
        /// <summary>
        /// Band a lock was made from; findProperPixelLock requires it to match both the requested
        /// band and this layer's own value.
        /// </summary>
        protected internal int fromBand;
        protected internal bool asWritable;
        protected internal int lockUsingNo;
        protected internal int readableNo;
        protected internal int bandMask;
        protected internal bool isBitsString;
        protected internal int bytesPerPixel;
        protected internal bool importMode;
        /// <summary>
        /// Per-value transparency flag words for each channel, 256 entries each; addTransparency
        /// clears a pixel's alpha when its three words share a bit.
        /// </summary>
        protected internal long[] redTransp;
        protected internal long[] greenTransp;
        protected internal long[] blueTransp;
        protected internal float[][] gridCol;
        protected internal DRAROVEL_GridOperation FGridOperation;
        protected internal DRAROVEL_PixelOperation FPixelOperation;
        protected internal double FShadowAngle;
        protected internal DRAROVEL_LayerPixelSubFormat FSubFormat;
        protected internal string FForcedBandsDefinition;

        #region PrivateMethods

        /// <summary>
        /// Read on Intel machines.
        /// </summary>
        /// <returns>
        /// Read double value
        /// </returns>
        protected internal double readDoubleLE()
        {
            // Reads eight bytes through fileStream.ReadDouble in that method's own order, with no
            // swap; readDoubleBE is the variant for big-endian data.
            double d = 0;
            fileStream.ReadDouble(ref d);
            return d;
        }

        /// <summary>
        /// Read value in big endian. Always in Big Endian.
        /// </summary>
        /// <returns>
        /// Read double value
        /// </returns>
        protected internal double readDoubleBE()
        {
            byte dtemp;
            int i;
            byte[] barray = null;
            // Resizing a null array yields a fresh eight-byte buffer.
            System.Array.Resize<byte>(ref barray, 8);
            fileStream.Read(barray, 8);
            // Four swaps (i = 0..3) reverse all eight bytes: 0 with 7, 1 with 6, 2 with 5 and 3
            // with 4. A fifth swap would start putting bytes back.
            int countLoop = 3;
            for (i = 0; i <= countLoop; i++)
            {
                dtemp = barray[i];
                barray[i] = barray[7 - i];
                barray[7 - i] = dtemp;
            }
            // BitConverter uses the machine's byte order, so on a little-endian machine the
            // reversed buffer yields the big-endian value from the file.
            double d = BitConverter.ToDouble(barray, 0);
            return d;
        }

        /// <summary>
        /// Make base rotation of DRAROVEL_Point
        /// </summary>
        /// <param name="_pt">
        /// DRAROVEL_Point to rotate
        /// </param>
        /// <returns>
        /// Rotated DRAROVEL_Point
        /// </returns>
        protected internal DRAROVEL_Point basePointRot(DRAROVEL_Point _pt)
        {
            // pI is the working result; pR carries the point into the internal rotation step,
            // either as the base-mapped point or as the input unchanged.
            DRAROVEL_Point pR, pI = new DRAROVEL_Point();
            if (baseRotation)
            {
                // A non-zero product term selects the full affine form with scale factors and
                // centre offsets. When it is zero, the mapping reduces to swapping the axes,
                // scaled by xRotDivSc and yRotDivSc.
                if (scxF_yRotDivScxRotDivSMcsyF != 0)
                {
                    pI.X = scaleXFactor * _pt.X + cntrRotFactX + (_pt.Y - cntrRotY) * xRotDivSc;
                    pI.Y = scaleYFactor * _pt.Y + cntrRotFactY + (_pt.X - cntrRotX) * yRotDivSc;
                }
                else
                {
                    pI.X = xRotDivSc * _pt.Y;
                    pI.Y = yRotDivSc * _pt.X;
                }
                pR = pI;
            }
            else
                pR = _pt;
            if (internalRotation)
            {
                if (FRotationAngle == 0)
                    return pI;
                // Rotation about rotationPoint with the sine and cosine of minus FRotationAngle.
                // For a quarter turn (rotateSin -1, rotateCos 0), a point one unit east of the
                // centre lands one unit south of it.
                pI.X = ((pR.X - rotationPoint.X) * rotateCos - (pR.Y - rotationPoint.Y) * rotateSin) + rotationPoint.X;
                pI.Y = ((pR.X - rotationPoint.X) * rotateSin + (pR.Y - rotationPoint.Y) * rotateCos) + rotationPoint.Y;
            }
            return pI;
        }

        /// <summary>
        /// Make unrotate of DRAROVEL_Point
        /// </summary>
        /// <param name="_pt">
        /// DRAROVEL_Point to rotate
        /// </param>
        /// <returns>
        /// Unrotated DRAROVEL_Point
        /// </returns>
        protected internal DRAROVEL_Point basePointUnRot(DRAROVEL_Point _pt)
        {
            DRAROVEL_Point pR, pI = new DRAROVEL_Point();
            if (internalRotation)
            {
                if (FRotationAngle != 0)
                {
                    // The internal rotation is undone first with the angle's own sine and cosine,
                    // and the base mapping after it, which is the reverse of the order in
                    // basePointRot.
                    pI.X = ((_pt.X - rotationPoint.X) * unrotateCos - (_pt.Y - rotationPoint.Y) * unrotateSin) + rotationPoint.X;
                    pI.Y = ((_pt.X - rotationPoint.X) * unrotateSin + (_pt.Y - rotationPoint.Y) * unrotateCos) + rotationPoint.Y;
                    pR = pI;
                }
                else
                    pR = _pt;
            }
            else
                pR = _pt;

            if (baseRotation)
            {
                if (scxF_yRotDivScxRotDivSMcsyF != 0)
                {
                    // Solves the affine form of basePointRot back for X and Y, dividing by the
                    // precomputed scxF_yRotDivScxRotDivSMcsyF and scyF_yRotDivScxRotDivSMcsxF.
                    pI.X = (pR.X - cntrRotFactX - xRotDivSc * (scaleYFactor * (pR.Y - cntrRotFactY + yRotDivSc * cntrRotX) - cntrRotY)) / scxF_yRotDivScxRotDivSMcsyF;
                    pI.Y = (pR.Y - cntrRotFactY - yRotDivSc * (scaleXFactor * (pR.X - cntrRotFactX + xRotDivSc * cntrRotY) - cntrRotX)) / scyF_yRotDivScxRotDivSMcsxF;
                }
                else
                {
                    // Inverse of the axis swap: X comes back from the mapped Y divided by
                    // yRotDivSc, and Y from the mapped X divided by xRotDivSc.
                    pI.X = pR.Y / yRotDivSc;
                    pI.Y = pR.X / xRotDivSc;
                }

            }
            return pI;
        }

        /// <summary>
        /// Get DRAROVEL_Extent with base rotated coordinates
        /// </summary>
        /// <param name="_ext">
        /// Extent to rotate
        /// </param>
        /// <returns>
        /// Rotated DRAROVEL_Extent
        /// </returns>
        protected internal DRAROVEL_Extent baseRotatedExtent(DRAROVEL_Extent _ext)
        {
            DRAROVEL_LayerPixel self = this;
            DRAROVEL_Point p1, p2, p3, p4;
            DRAROVEL_Extent extRot;

            // All four corners are mapped because under rotation any of them can become the new
            // minimum or maximum. The result is the bounding box of the turned rectangle and can
            // be larger than the input: a 2 by 2 square turned 45 degrees gives a box about 2.83
            // wide.
            p1 = self.basePointRot(__Global.GisPoint(_ext.XMin, _ext.YMin));
            p2 = self.basePointRot(__Global.GisPoint(_ext.XMin, _ext.YMax));
            p3 = self.basePointRot(__Global.GisPoint(_ext.XMax, _ext.YMax));
            p4 = self.basePointRot(__Global.GisPoint(_ext.XMax, _ext.YMin));
            extRot.XMin = LorlaRel.RTL.__Global.Min(LorlaRel.RTL.__Global.Min(LorlaRel.RTL.__Global.Min(p1.X, p2.X), p3.X), p4.X);
            extRot.YMin = LorlaRel.RTL.__Global.Min(LorlaRel.RTL.__Global.Min(LorlaRel.RTL.__Global.Min(p1.Y, p2.Y), p3.Y), p4.Y);
            extRot.XMax = LorlaRel.RTL.__Global.Max(LorlaRel.RTL.__Global.Max(LorlaRel.RTL.__Global.Max(p1.X, p2.X), p3.X), p4.X);
            extRot.YMax = LorlaRel.RTL.__Global.Max(LorlaRel.RTL.__Global.Max(LorlaRel.RTL.__Global.Max(p1.Y, p2.Y), p3.Y), p4.Y);
            return extRot;
        }

        /// <summary>
        /// Get DRAROVEL_Extent with base unrotated coordinates
        /// </summary>
        /// <param name="_ext">
        /// Extent to unrotate
        /// </param>
        /// <returns>
        /// unRotated DRAROVEL_Extent
        /// </returns>
        protected internal DRAROVEL_Extent baseUnrotatedExtent(DRAROVEL_Extent _ext)
        {
            DRAROVEL_LayerPixel self = this;
            DRAROVEL_Point p1, p2, p3, p4;
            DRAROVEL_Extent extUnrot;

            // Same corner bounding box as baseRotatedExtent, but taken through basePointUnRot, so
            // it gives the unrotated box that covers _ext.
            p1 = self.basePointUnRot(__Global.GisPoint(_ext.XMin, _ext.YMin));
            p2 = self.basePointUnRot(__Global.GisPoint(_ext.XMin, _ext.YMax));
            p3 = self.basePointUnRot(__Global.GisPoint(_ext.XMax, _ext.YMax));
            p4 = self.basePointUnRot(__Global.GisPoint(_ext.XMax, _ext.YMin));
            extUnrot.XMin = LorlaRel.RTL.__Global.Min(LorlaRel.RTL.__Global.Min(LorlaRel.RTL.__Global.Min(p1.X, p2.X), p3.X), p4.X);
            extUnrot.YMin = LorlaRel.RTL.__Global.Min(LorlaRel.RTL.__Global.Min(LorlaRel.RTL.__Global.Min(p1.Y, p2.Y), p3.Y), p4.Y);
            extUnrot.XMax = LorlaRel.RTL.__Global.Max(LorlaRel.RTL.__Global.Max(LorlaRel.RTL.__Global.Max(p1.X, p2.X), p3.X), p4.X);
            extUnrot.YMax = LorlaRel.RTL.__Global.Max(LorlaRel.RTL.__Global.Max(LorlaRel.RTL.__Global.Max(p1.Y, p2.Y), p3.Y), p4.Y);
            return extUnrot;
        }

        /// <summary>
        /// Prepare table for color correction in full mode (brightness,contrast and gamma).
        /// </summary>
        protected internal void prepFinalCorTable()
        {
            DRAROVEL_LayerPixel self = this;
            DRAROVEL_ParamsSectionPixel parP = self.Params;
            // prepCorTbl runs first because histEqPav composes onto corRGB as it stands; running
            // prepCorTbl afterwards would drop the equalisation.
            self.prepCorTbl();//use actual params
            if (parP.Pixel.GrayScale || isGrayScaleImage)
                self.prepFullGrayTable();
            // The grey map is built only for grey output, which is the same test fullCorrection
            // applies.
            if (makeGrayMap && (parP.Pixel.GrayScale || isGrayScaleImage))
                self.prepGrayMapTbl();
            if (parP.Pixel.Histogram)
            {
                // When isBasicHistogram is set, the counts already in hisGray are used as they
                // are; otherwise makeHistogram is called before equalising.
                if (!isBasicHistogram) // if not basic (gray version)
                    self.makeHistogram();
                self.histEqPav();
            }
            if (makeRGBMap)
                self.prepColorMapTbl();
        }

        /// <summary>
        /// Apply color correction with funtion with default correction
        /// values.
        /// </summary>
        protected internal void applyColorsCorrectionByVals()
        {
            DRAROVEL_LayerPixel self = this;
            // The frame only passes the owning layer to the static applyPixelMultBand.
            PixelMultBandFrame frame = new PixelMultBandFrame();
            frame.owner = this;
            DRAROVEL_ParamsSectionPixel parP = self.Params;

            // Brightness is added to each channel's shift: Red 10 with Brightness 5 gives a red
            // shift of 15 percent, about 38 levels (15 × 2.55).
            applyPixelMultBand(ref frame, parP.Pixel.Red + parP.Pixel.Brightness,
                                      parP.Pixel.Green + parP.Pixel.Brightness,
                                      parP.Pixel.Blue + parP.Pixel.Brightness,
                                      parP.Pixel.Contrast);
        }

        // Bits of the transparency and full-RGB flag tables: bit 0 stays with the formats that set
        // it themselves (value 0 of a grid), zones take bits 1 to 61, the transparent colour bit
        // 62 and the per-value colour correction bit 63.
        private const int ZONE_BITS = 61;
        /// <summary>
        /// Flag for the single transparent colour, kept apart from the zone bits so that zones and
        /// the colour are cleared together without touching bits 0 and 63.
        /// </summary>
        private const long TRANSPARENT_COLOR_BIT = 1L << 62;
        /// <summary>
        /// The sign bit, written through unchecked; applyPixelMultBand sets it for every value, so
        /// fullRGBCorrection then matches every pixel.
        /// </summary>
        private const long COLOR_VALUES_BIT = unchecked((long)0x8000000000000000UL);
        /// <summary>
        /// Bits 1 to 61. applyPixelMultBand uses it to tell a value mapped by a full-RGB zone from
        /// one flagged only by bit 0 or bit 63.
        /// </summary>
        private const long ZONE_MASK = 0x3FFFFFFFFFFFFFFEL;

        /// <summary>
        /// Prepares the transparency tables: for each transparent zone (bits 1 to 61) and for the
        /// transparent colour (alpha 0) every red, green and blue value in its range is flagged,
        /// so addTransparency clears the alpha of a pixel whose three values share a flag.
        /// </summary>
        protected internal void prepTransparent()
        {
            DRAROVEL_ParamsSectionPixel parP = Params;
            int i, k, v;

            // Only the zone and transparent-colour bits are cleared, so bit 0 and bit 63, set
            // elsewhere, survive a rebuild.
            for (v = 0; v < 256; v++)
            {
                redTransp[v] &= ~(ZONE_MASK | TRANSPARENT_COLOR_BIT);
                greenTransp[v] &= ~(ZONE_MASK | TRANSPARENT_COLOR_BIT);
                blueTransp[v] &= ~(ZONE_MASK | TRANSPARENT_COLOR_BIT);
            }

            k = 0;
            // Zones beyond the 61st get no bit and are ignored. Each zone gets its own bit, so a
            // pixel becomes transparent only when all three of its channels fall into the same
            // zone.
            for (i = 0; (i < parP.Pixel.TransparentZones.Count) && (k < ZONE_BITS); i++)
            {
                DRAROVEL_PixelTransparentZone zone = new DRAROVEL_PixelTransparentZone();
                zone.FromString(parP.Pixel.TransparentZones[i]);
                // Zone i takes bit i + 1, which keeps bit 0 free; the first zone is 1L << 1.
                long bit = 1L << (k + 1);
                // Start and stop may come in either order, and the range runs from the smaller to
                // the larger. For example, red from 20 to 10 flags 10..20 inclusive.
                for (v = Math.Min(zone.FromColorStart.R, zone.FromColorStop.R); v <= Math.Max(zone.FromColorStart.R, zone.FromColorStop.R); v++)
                    redTransp[v] |= bit;
                for (v = Math.Min(zone.FromColorStart.G, zone.FromColorStop.G); v <= Math.Max(zone.FromColorStart.G, zone.FromColorStop.G); v++)
                    greenTransp[v] |= bit;
                for (v = Math.Min(zone.FromColorStart.B, zone.FromColorStop.B); v <= Math.Max(zone.FromColorStart.B, zone.FromColorStop.B); v++)
                    blueTransp[v] |= bit;
                k++;
            }

            // The transparent colour counts only when its alpha is 0; any other alpha leaves bit
            // 62 unset everywhere.
            if (internalTransparentColor.A == 0)
            {
                // One exact value is flagged per channel, so a pixel matches only when all three
                // channels equal the colour's R, G and B.
                redTransp[internalTransparentColor.R] |= TRANSPARENT_COLOR_BIT;
                greenTransp[internalTransparentColor.G] |= TRANSPARENT_COLOR_BIT;
                blueTransp[internalTransparentColor.B] |= TRANSPARENT_COLOR_BIT;
            }
        }

        /// <summary>
        /// Prepares the full-RGB map: each zone (bits 1 to 61) flags the red, green and blue
        /// values of its colour range and maps them to its target colour; corFullRGB holds the
        /// mapped red, green and blue of a value in their byte positions (identity elsewhere).
        /// </summary>
        protected internal void prepFullRGBMapTbl()
        {
            DRAROVEL_ParamsSectionPixel parP = Params;
            int i, k, v;

            // Starts from identity (corFullRGB[v] packs v into all three bytes) with every flag
            // cleared, bit 63 included. A per-value correction from applyPixelMultBand therefore
            // has to be applied again after this rebuild.
            for (v = 0; v < 256; v++)
            {
                corFullRGB[v] = (v << 16) | (v << 8) | v;
                isCorFullRGBred[v] = 0;
                isCorFullRGBgreen[v] = 0;
                isCorFullRGBblue[v] = 0;
            }

            k = 0;
            // Zones past the 61st are skipped, as in prepTransparent.
            for (i = 0; (i < parP.Pixel.FullRGBMapZones.Count) && (k < ZONE_BITS); i++)
            {
                DRAROVEL_PixelColorZone zone = new DRAROVEL_PixelColorZone();
                zone.FromString(parP.Pixel.FullRGBMapZones[i]);
                long bit = 1L << (k + 1);
                for (v = Math.Min(zone.FromColorStart.R, zone.FromColorStop.R); v <= Math.Max(zone.FromColorStart.R, zone.FromColorStop.R); v++)
                {
                    isCorFullRGBred[v] |= bit;
                    // Only the red byte is replaced. Example: a zone from red 100..110 to red 200
                    // makes corFullRGB[105] hold 200 in its red byte. Where zones overlap, the
                    // later zone's target wins, while both flag bits stay set.
                    corFullRGB[v] = (corFullRGB[v] & 0x0000FFFF) | (zone.ToColor.R << 16);
                }
                for (v = Math.Min(zone.FromColorStart.G, zone.FromColorStop.G); v <= Math.Max(zone.FromColorStart.G, zone.FromColorStop.G); v++)
                {
                    isCorFullRGBgreen[v] |= bit;
                    // The mask 0x00FF00FF keeps red and blue and replaces only green.
                    corFullRGB[v] = (corFullRGB[v] & 0x00FF00FF) | (zone.ToColor.G << 8);
                }
                for (v = Math.Min(zone.FromColorStart.B, zone.FromColorStop.B); v <= Math.Max(zone.FromColorStart.B, zone.FromColorStop.B); v++)
                {
                    isCorFullRGBblue[v] |= bit;
                    // The mask 0x00FFFF00 keeps red and green and replaces only blue.
                    corFullRGB[v] = (corFullRGB[v] & 0x00FFFF00) | zone.ToColor.B;
                }
                k++;
            }
        }

        /// <summary>
        /// Prepares the per-value correction table corRGB: identity, or 255 - value when the
        /// image is inverted.
        /// </summary>
        protected internal void prepCorTbl()
        {
            bool inv = Params.Pixel.Inversion;

            // With inversion, value 30 maps to 225; without it, each value maps to itself.
            for (int v = 0; v < 256; v++)
                corRGB[v] = inv ? 255 - v : v;
        }

        /// <summary>
        /// Prepares the grey map: each grey zone maps its value range to a colour gradient from
        /// its start to its stop colour; other values stay grey.
        /// </summary>
        protected internal void prepGrayMapTbl()
        {
            DRAROVEL_ParamsSectionPixel parP = Params;
            int i, v, lo, hi;

            // Identity grey: value v gives the packed colour (v, v, v).
            for (v = 0; v < 256; v++)
                mapGray2RGB[v] = (v << 16) | (v << 8) | v;

            for (i = 0; i < parP.Pixel.GrayMapZones.Count; i++)
            {
                DRAROVEL_PixelGrayZone zone = new DRAROVEL_PixelGrayZone();
                zone.FromString(parP.Pixel.GrayMapZones[i]);
                // Bounds are clamped to 255 and may come in either order; a zone from 300 to 200
                // covers 200..255.
                lo = (int)Math.Min(Math.Min(zone.FromValueStart, zone.FromValueStop), 255u);
                hi = (int)Math.Min(Math.Max(zone.FromValueStart, zone.FromValueStop), 255u);
                for (v = lo; v <= hi; v++)
                {
                    // The colour is interpolated in RGB between the zone's start and stop colours
                    // over lo..hi. A one-value zone takes the start colour, which avoids a zero
                    // span. Later zones overwrite earlier ones where they overlap.
                    DRAROVEL_Color c = (hi == lo)
                        ? zone.ToColorStart
                        : __Global.GradientColor(zone.ToColorStart, zone.ToColorStop, lo, hi, v,
                                                 DRAROVEL_ColorInterpolationMode.RGB, 1);
                    mapGray2RGB[v] = (c.R << 16) | (c.G << 8) | c.B;
                }
            }
        }

        /// <summary>
        /// Histogram equalisation: the grey histogram's cumulative distribution spreads the
        /// values over 0..255, applied before the per-value correction in corRGB.
        /// </summary>
        protected internal void histEqPav()
        {
            long total = 0;
            long cdf = 0;
            long cdfMin = -1;
            int[] eq = new int[256];
            int[] cor = new int[256];
            int v;

            for (v = 0; v < 256; v++)
                total += hisGray[v];
            // With no counts there is nothing to equalise, and corRGB is left as prepCorTbl made
            // it.
            if (total == 0)
                return;

            for (v = 0; v < 256; v++)
            {
                cdf += hisGray[v];
                // cdfMin is the cumulative count at the first non-empty value, so that value maps
                // to 0 and the last non-empty value maps to 255.
                if ((cdfMin < 0) && (cdf > 0))
                    cdfMin = cdf;
                // When every pixel has a single value, total equals cdfMin and the mapping stays
                // identity, which avoids dividing by zero. Example: 2 pixels at value 10 and 2 at
                // value 20 (total 4, cdfMin 2) give eq[10] = 0 and eq[20] = 255 × 2 / 2 = 255.
                eq[v] = (total == cdfMin)
                    ? v
                    : (int)Math.Max(0, Math.Min(255, Math.Round(255.0 * (cdf - cdfMin) / (total - cdfMin))));
            }

            // Composition: a value is equalised first and then passed through the existing
            // correction, so corRGB[v] becomes the old corRGB[eq[v]]. The copy goes through cor
            // because writing corRGB in place would make later lookups read entries already
            // replaced.
            for (v = 0; v < 256; v++)
                cor[v] = corRGB[eq[v]];
            for (v = 0; v < 256; v++)
                corRGB[v] = cor[v];
        }

        /// <summary>
        /// Prepares the channel map mapRGB: red, green and blue zones map their value ranges
        /// linearly onto their target ranges; the mapped red, green and blue of a value stand in
        /// their byte positions (identity elsewhere).
        /// </summary>
        protected internal void prepColorMapTbl()
        {
            DRAROVEL_ParamsSectionPixel parP = Params;
            int v;

            // Identity start: a channel with no zones passes its values unchanged.
            for (v = 0; v < 256; v++)
                mapRGB[v] = (v << 16) | (v << 8) | v;

            // Each channel's zones write only their own byte, at shift 16, 8 or 0.
            applyChannelZones(parP.Pixel.RedMapZones, 16);
            applyChannelZones(parP.Pixel.GreenMapZones, 8);
            applyChannelZones(parP.Pixel.BlueMapZones, 0);
        }

        // Maps the values of each zone of _zones into the byte of mapRGB at _shift.
        private void applyChannelZones(LorlaRel.RTL.TStringList _zones, int _shift)
        {
            int i, v, lo, hi, tlo, thi, t;

            for (i = 0; i < _zones.Count; i++)
            {
                DRAROVEL_PixelChannelZone zone = new DRAROVEL_PixelChannelZone();
                zone.FromString(_zones[i]);
                // All four bounds are clamped to 255.
                lo = (int)Math.Min(zone.FromValueStart, 255u);
                hi = (int)Math.Min(zone.FromValueStop, 255u);
                tlo = (int)Math.Min(zone.ToValueStart, 255u);
                thi = (int)Math.Min(zone.ToValueStop, 255u);
                // A reversed source range is turned round together with its target range, so the
                // ends stay paired: from 100..0 to 250..50 becomes from 0..100 to 50..250.
                if (hi < lo)
                {
                    t = lo; lo = hi; hi = t;
                    t = tlo; tlo = thi; thi = t;
                }
                for (v = lo; v <= hi; v++)
                {
                    // Linear mapping rounded to the nearest integer. Example: from 0..100 to
                    // 50..250, value 50 gives 50 + 200 × 50 / 100 = 150. A one-value source takes
                    // the target start.
                    t = (hi == lo) ? tlo : (int)Math.Round(tlo + (double)(thi - tlo) * (v - lo) / (hi - lo));
                    // Clears this channel's byte and writes the mapped value into it; the other
                    // two bytes of the entry keep their values.
                    mapRGB[v] = (mapRGB[v] & ~(0xFF << _shift)) | (t << _shift);
                }
            }
        }

        /// <summary>
        /// Applies the per-value correction corRGB to every channel and, for a grey image with a
        /// grey map, the grey map; alpha is kept.
        /// </summary>
        /// <param name="_pix">pixels buffer</param>
        /// <param name="_width">bitmap image width</param>
        /// <param name="_height">bitmap image height</param>
        protected internal void fullCorrection(Int32[] _pix, int _width, int _height)
        {
            int i, r, g, b, t;
            int imgSize = _width * _height;
            // Grey mapping applies only with makeGrayMap and a grey image, the same test under
            // which prepFinalCorTable builds mapGray2RGB.
            bool gray = makeGrayMap && (Params.Pixel.GrayScale || isGrayScaleImage);

            for (i = 0; i < imgSize; ++i)
            {
                // Keeps the alpha byte.
                t = _pix[i] & unchecked((int)0xff000000);
                r = corRGB[(_pix[i] >> 16) & 0xff];
                g = corRGB[(_pix[i] >> 8) & 0xff];
                b = corRGB[_pix[i] & 0xff];
                // For grey output only the corrected red value picks the colour from mapGray2RGB;
                // the corrected green and blue are not used in the result.
                if (gray)
                    _pix[i] = t | mapGray2RGB[r];
                else
                    _pix[i] = t | (r << 16) | (g << 8) | b;
            }
        }

        /// <summary>
        /// Frame of the per-band colour correction.
        /// </summary>
        internal struct PixelMultBandFrame
        {
            /// <summary>
            /// The layer whose corFullRGB and flag tables applyPixelMultBand rewrites; it must be
            /// set before the call, as applyColorsCorrectionByVals does.
            /// </summary>
            public DRAROVEL_LayerPixel owner;
        }

        /// <summary>
        /// Adds the red, green and blue shifts (percent of 255) and the contrast (percent, around
        /// the middle value) to the full-RGB map and flags every value, so fullRGBCorrection
        /// applies it to all pixels; values already mapped by a full-RGB zone are corrected from
        /// their mapped value.
        /// </summary>
        internal static void applyPixelMultBand(ref PixelMultBandFrame _frame, int _red, int _green,
                                                int _blue, int _contrast)
        {
            DRAROVEL_LayerPixel o = _frame.owner;
            // Contrast becomes a factor: 0 gives 1.0, 20 gives 1.2, and -100 gives 0, which
            // flattens every value to the middle plus the shift.
            double c = (100.0 + _contrast) / 100.0;
            int v, r, g, b;

            for (v = 0; v < 256; v++)
            {
                // A value mapped by a full-RGB zone (any of bits 1 to 61) is corrected from its
                // mapped channel value, and any other value from itself. Testing ZONE_MASK keeps
                // bit 63 from an earlier call from counting as a zone.
                r = (o.isCorFullRGBred[v] & ZONE_MASK) != 0 ? (o.corFullRGB[v] >> 16) & 0xff : v;
                g = (o.isCorFullRGBgreen[v] & ZONE_MASK) != 0 ? (o.corFullRGB[v] >> 8) & 0xff : v;
                b = (o.isCorFullRGBblue[v] & ZONE_MASK) != 0 ? o.corFullRGB[v] & 0xff : v;
                r = multBandValue(r, _red, c);
                g = multBandValue(g, _green, c);
                b = multBandValue(b, _blue, c);
                // The entry is replaced with the corrected channels, and bit 63 is set in all
                // three flag tables, so every pixel now passes the test in fullRGBCorrection.
                o.corFullRGB[v] = (r << 16) | (g << 8) | b;
                o.isCorFullRGBred[v] |= COLOR_VALUES_BIT;
                o.isCorFullRGBgreen[v] |= COLOR_VALUES_BIT;
                o.isCorFullRGBblue[v] |= COLOR_VALUES_BIT;
            }
        }

        /// <summary>
        /// Scales the distance from the middle value 127.5 by the contrast factor, adds the shift
        /// as a percent of 255 and rounds into 0..255. Example: value 200, shift 10 and factor 1.2
        /// give 72.5 × 1.2 + 127.5 + 25.5 = 240.
        /// </summary>
        private static int multBandValue(int _v, int _shift, double _contrast)
        {
            double d = (_v - 127.5) * _contrast + 127.5 + _shift * 255.0 / 100.0;
            return (int)Math.Max(0, Math.Min(255, Math.Round(d)));
        }

        /// <summary>
        /// Add transparency.
        /// </summary>
        /// <param name="_pix">
        /// image buffer
        /// </param>
        /// <param name="_width">
        /// image width
        /// </param>
        /// <param name="_height">
        /// image height
        /// </param>
        protected internal void addTransparency(Int32[] _pix, int _width, int _height)
        {
            int i;
            int imgSize = _width * _height;
            int r, g, b;

            for (i = 0; i < imgSize; ++i)
            {
                r = ((_pix[i] >> 16) & 0xff);
                g = ((_pix[i] >> 8) & 0xff);
                b = ((_pix[i]) & 0xff);
                // A pixel turns transparent when some bit is set in all three words, meaning its
                // red, green and blue lie in the same zone or all equal the transparent colour.
                // Example: a zone with red, green and blue each 0..10 clears the alpha of (5, 5,
                // 5) but not of (5, 5, 50).
                if ((redTransp[r] & greenTransp[g] & blueTransp[b]) != 0)
                    _pix[i] &= 0x00ffffff; //alfa equal zero as transparent color
            }
        }

        /// <summary>
        /// Making pixel assignment on ARGB table ougth to equal FullRGBMap table.
        /// </summary>
        /// <param name="_pix">
        /// pixels buffer
        /// </param>
        /// <param name="_width">
        /// bitmap image width
        /// </param>
        /// <param name="_height">
        /// bitmap image height
        /// </param>
        protected internal void fullRGBCorrection(Int32[] _pix, int _width, int _height)
        {

            int i;
            int imgSize = _width * _height;
            int r, g, b, t, rs, gs, bs;

            for (i = 0; i < imgSize; ++i)
            {
                r = (_pix[i] & 0x00ff0000) >> 16;
                g = (_pix[i] & 0x0000ff00) >> 8;
                b = (_pix[i] & 0x000000ff);

                // The pixel is remapped only when its three flag words share a bit: all its
                // channels lie in one full-RGB zone, or bit 63 was set everywhere by
                // applyPixelMultBand.
                if ((isCorFullRGBred[r] & isCorFullRGBgreen[g] & isCorFullRGBblue[b]) != 0)
                {
                    // Each channel takes its byte from the entry of its own value, so red comes
                    // from corFullRGB[r] while green and blue come from other entries. Alpha is
                    // kept.
                    rs = (corFullRGB[r] & 0x00ff0000);
                    gs = (corFullRGB[g] & 0x0000ff00);
                    bs = (corFullRGB[b] & 0x000000ff);
                    t = _pix[i] & unchecked((int)0xff000000);
                    _pix[i] = t | rs | gs | bs;
                }
            }
        }

        /// <summary>
        /// Turns the first _count ARGB pixels to grey with the luminance weights 0.299 R +
        /// 0.587 G + 0.114 B; alpha is kept.
        /// </summary>
        /// <param name="_pix">
        /// pixels buffer
        /// </param>
        /// <param name="_count">
        /// number of pixels
        /// </param>
        protected internal void ARGB2Gray(Int32[] _pix, int _count)
        {
            int i;
            int r, g, b, v;

            for (i = 0; i < _count; ++i)
            {
                r = (_pix[i] & 0x00ff0000) >> 16;
                g = (_pix[i] & 0x0000ff00) >> 8;
                b = (_pix[i] & 0x000000ff);
                // Example: pure red (255, 0, 0) gives 0.299 × 255 = 76.245, which rounds to 76.
                v = (int)LorlaRel.RTL.__Global.RoundS(0.299 * r + 0.587 * g + 0.114 * b);
                // The weights sum to 1, so the clamp only catches rounding past 255.
                if (v > 255)
                    v = 255;
                _pix[i] = (_pix[i] & unchecked((int)0xff000000)) | (v << 16) | (v << 8) | v;
            }
        }

        /// <summary>
        /// Making pixel assignment on ARGB table ougth to equal RGBMap table.
        /// </summary>
        /// <param name="_pix">
        /// pixels buffer
        /// </param>
        /// <param name="_width">
        /// bitmap image width
        /// </param>
        /// <param name="_height">
        /// bitmap image height
        /// </param>
        protected internal void simpleRGBCorrection(Int32[] _pix, int _width, int _height)
        {
            int i;
            int imgSize = _width * _height;
            int r, g, b, t;

            for (i = 0; i < imgSize; ++i)
            {
                r = (_pix[i] & 0x00ff0000) >> 16;
                g = (_pix[i] & 0x0000ff00) >> 8;
                b = (_pix[i] & 0x000000ff);
                t = _pix[i] & unchecked((int)0xff000000);
                // Unlike fullRGBCorrection, every pixel is remapped with no flag test; a value
                // outside every zone maps to itself through the identity entries.
                _pix[i] = t | (mapRGB[r] & 0x00ff0000) | (mapRGB[g] & 0x0000ff00) | (mapRGB[b] & 0x000000ff);
            }
        }

        /// <summary>
        /// Transrofm grid to ARGB table.
        /// </summary>
        /// <param name="_extent">
        /// drawing extent
        /// </param>
        /// <param name="_argb">
        /// ARGB table
        /// </param>
        /// <param name="_grid">
        /// original grid data
        /// </param>
        /// <param name="_width">
        /// bitmap image width
        /// </param>
        /// <param name="_height">
        /// bitmap image height
        /// </param>
        protected internal void gridToARGBTable(DRAROVEL_Extent _extent, Int32[] _argb, float[][] _grid, int _width, int _height)
        {
            DRAROVEL_LayerPixel self = this;

            int l, r;
            int i = 0;
            DRAROVEL_Color pcolor;
            float gval;
            double k; DRAROVEL_CSCoordinateSystem actCS;
            // The viewer's coordinate system is used when the layer has a viewer, and the layer's
            // own system otherwise.
            if (self.Viewer != null)
                actCS = self.Viewer.Ref.CS;
            else
                actCS = self.CS;
            if (isShadow)//prepare base and sun direction for every line ...
            {
                // A geographic system, or an unknown one whose projected extent fits within ±360,
                // is treated as degrees and the pixel size is turned into ground units. Otherwise
                // the output pixel width in map units is used as it is.
                if (((actCS as DRAROVEL_CSGeographicCoordinateSystem) != null) ||
                    ((FProjectedExtent.XMax - FProjectedExtent.XMin <= 360 && LorlaRel.RTL.__Global.Abs(FProjectedExtent.XMax) <= 360 && LorlaRel.RTL.__Global.Abs(FProjectedExtent.XMin) <= 360) &&
                    (actCS as DRAROVEL_CSUnknownCoordinateSystem != null)))
                {
                    // k cancels out of the formula below, so sizeShadow is the degree width of one
                    // output pixel times 40,000,000 / 360, about 111,111 per degree. Example: 1
                    // degree drawn over 1000 pixels gives about 111.
                    k = (FProjectedExtent.XMax - FProjectedExtent.XMin) / self.BitWidth;
                    // preparing coordinates for sun direction
                    sizeShadow = (k * 40000000 / 360) * ((_extent.XMax - _extent.XMin) / _width / ((FProjectedExtent.XMax - FProjectedExtent.XMin) / self.BitWidth));
                }
                else
                    sizeShadow = (_extent.XMax - _extent.XMin) / _width;
            }
            // _argb is filled row by row with index i = j × _width + l, matching _grid[j][l].
            for (int j = 0; j < _height; j++)
            {
                // Both shadow fields start each row as NaN, so a row never carries over the
                // previous row's last values.
                prevShadowValue = Double.NaN;
                prevShadowDelta = Double.NaN;
                for (l = 0; l < _width; l++)
                {
                    gval = _grid[j][l];
                    // Cells equal to NoDataValue are skipped, which leaves whatever the caller put
                    // in _argb at that index.
                    if (gval != self.NoDataValue)
                    {
                        // The colour comes from GetColorRamp for the cell value, and its packed
                        // ARGB is stored as a signed int.
                        pcolor = GetColorRamp(gval);
                        _argb[i] = (int)pcolor.ARGB;
                    }
                    i++;
                } //for l      
            } // for j
        }

        /// <summary>
        /// Replace all workings files by temporary file.
        /// </summary>
        /// <param name="_tmpname">
        /// temporary file
        /// </param>
        protected internal void replaceWorkingFiles(string _tmpname)
        {
            DRAROVEL_LayerPixel self = this;

            string fnew, fnewext, fold, fpath, fext, fname;
            object obj;
            try
            {
                // Dormant and RevertAll run and the stream is freed before any rename, so the file
                // is closed when it is moved.
                Dormant();
                RevertAll();

                FIsOpened = false;
                obj = fileStream;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                fileStream = (DRAROVEL_BaseStream)obj;
                // Any old backup is deleted first, so that renaming the current file to the backup
                // name can succeed.
                fold = __Global.GetBackupName(self.Path);
                LorlaRel.RTL.__Global.DeleteFile(fold);
                LorlaRel.RTL.__Global.RenameFile(self.Path, fold); //make backup
                fnew = _tmpname;
                // The temporary file takes over the layer's path; the DeleteFile after it removes
                // anything left under the temporary name.
                LorlaRel.RTL.__Global.RenameFile(fnew, self.Path);
                LorlaRel.RTL.__Global.DeleteFile(fnew);
                // Side files named after the temporary file are removed: a world file, .kml, .tab
                // and .png.prj.
                fpath = __Global.GetFilePath(fnew);
                fname = __Global.GetFileNameNoExt(fnew);
                fold = fpath + fname;
                fext = __Global.GetFileExt(fnew);
                // The world-file extension is built from the second and fourth characters of the
                // extension plus "w"; if the extension includes its dot, ".tif" gives ".tfw".
                // Shorter extensions give no world-file name.
                if (fext != null && fext.Length > 3)
                    fnewext = "." + fext[1] + fext[3] + "w";
                else
                    fnewext = "";
                LorlaRel.RTL.__Global.DeleteFile(fold + fnewext);
                LorlaRel.RTL.__Global.DeleteFile(fold + ".kml");
                LorlaRel.RTL.__Global.DeleteFile(fold + ".tab");
                LorlaRel.RTL.__Global.DeleteFile(fold + ".png.prj");
            }
            finally
            {
                // ReOpen runs in finally, so the layer is reopened even when a rename or delete
                // throws.
                ReOpen();
            }
        } // replaceWorkingFiles

        /// <summary>
        /// Get the visible extent of the viewer used for drawing.
        /// </summary>
        /// <returns>
        /// Drawing extent.
        /// </returns>
        protected internal override DRAROVEL_Extent drawExtentEx()
        {
            DRAROVEL_LayerPixel self = this;
            System.Drawing.Rectangle viewRect;
            int margin;
            DRAROVEL_ViewerRef viewer = self.Viewer;
            viewRect = (self.Viewer.Ref.ViewerParent.ControlRenderer() as DRAROVEL_RendererAbstract).ViewRect;
            margin = viewer.Ref.OverlappedExtentMargin;
            // Any positive overlap margin becomes 3 pixels; zero or a negative value stays as it
            // is.
            if (margin > 0)
                margin = 3;
            DRAROVEL_Extent ext;
            // Screen pixels become map units: the viewer extent's origin, plus the viewport
            // offset, plus pixels divided by Zoom. Y runs downward on screen, so Bottom gives YMin
            // and Top gives YMax. Example: zoom 2 with viewRect 0..800 and no margin gives an
            // extent 400 units wide.
            ext.XMin = viewer.Ref.Extent.XMin + viewer.Ref.Viewport.X + (viewRect.Left - margin) / viewer.Ref.Zoom;
            ext.XMax = viewer.Ref.Extent.XMin + viewer.Ref.Viewport.X + (viewRect.Right + margin) / viewer.Ref.Zoom;
            ext.YMin = viewer.Ref.Extent.YMax - viewer.Ref.Viewport.Y - (viewRect.Bottom + margin) / viewer.Ref.Zoom;
            ext.YMax = viewer.Ref.Extent.YMax - viewer.Ref.Viewport.Y - (viewRect.Top - margin) / viewer.Ref.Zoom;
            // The box is cut to the viewer's extent; when the two do not overlap, the no-world
            // extent is returned.
            if (__Global.GisIsCommonExtent(ext, viewer.Ref.Extent))
                ext = __Global.GisCommonExtent(ext, viewer.Ref.Extent);
            else
                ext = __Global.GisNoWorld();
            return ext;
        }

        /// <summary>
        /// Get AltitudeMapZonesCount()
        /// </summary>
        /// <returns>
        /// Number of altitude zones.
        /// </returns>
        /// <summary>
        /// Altitude zone _index of the pixel parameters, read from its text "min,max,color,legend"
        /// (any part may be missing: the full float range, black, an empty legend).
        /// </summary>
        /// <param name="_index">zone number, from 0 to AltitudeMapZonesCount - 1</param>
        /// <returns>the zone</returns>
        public DRAROVEL_AltitudeZone GetAltitudeMapZone(int _index)
        {
            DRAROVEL_AltitudeZone zone = new DRAROVEL_AltitudeZone();
            DRAROVEL_Tokenizer z = new DRAROVEL_Tokenizer();

            // The defaults let a zone with fewer fields cover the full float range in black with
            // an empty legend. Example: "0,100" gives MinVal 0, MaxVal 100, black and no legend.
            zone.MinVal = -3.4e+38f;
            zone.MaxVal = 3.4e+38f;
            zone.Color = DRAROVEL_Color.Black;
            zone.Legend = "";
            try
            {
                z.ExecuteEx(Params.Pixel.AltitudeMapZones[_index], ',');
                if (z.Result.Count > 0)
                    zone.MinVal = (float)LorlaRel.RTL.__Global.DotStrToFloat(z.Result[0]);
                if (z.Result.Count > 1)
                    zone.MaxVal = (float)LorlaRel.RTL.__Global.DotStrToFloat(z.Result[1]);
                if (z.Result.Count > 2)
                    zone.Color = __Global.ParamColor(z.Result[2], DRAROVEL_Color.Black);
                if (z.Result.Count > 3)
                    zone.Legend = z.Result[3];
            }
            finally
            {
                // The tokenizer is freed in finally, even when a field fails to parse.
                object obj = z;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
            return zone;
        }

        protected internal int fget_AltitudeMapZonesCount()
        {
            DRAROVEL_LayerPixel self = this;

            int c = self.Params.Pixel.AltitudeMapZones.Count;
            return c;
        }

        /// <summary>
        /// Change grid/image interpretation.
        /// </summary>
        /// <param name="_value">
        /// True - grid image</param>
        protected internal virtual void fset_GridImage(bool _value)
        {

            DRAROVEL_LayerPixel self = this;

            DRAROVEL_ParamsSectionPixel paramsP = self.Params;
            // Runs on a change of the flag, or when Params.Pixel.GridBand differs from FGridBand.
            if ((FIsGridImage != _value) || paramsP.Pixel.GridBand != FGridBand)
            {//change 
                FIsGridImage = _value;
                if (FIsGridImage)
                {
                    // A band number beyond the band count falls back to 1: GridBand 4 on a 3-band
                    // file becomes 1.
                    if (paramsP.Pixel.GridBand > FBandsCount)
                        paramsP.Pixel.GridBand = 1;
                    FGridBand = paramsP.Pixel.GridBand;
                }
                else // no grid
                    paramsP.Pixel.GridBand = 0;
                // A grid with band 0 that is not RGB-as-grid gets band 1, unless the file is a
                // native grid, which keeps band 0.
                if (FIsGridImage && paramsP.Pixel.GridBand == 0 && !rgbAsGrid)
                { // setup RGBAsGrid settings
                    if (!FIsNativeGridImage)
                        paramsP.Pixel.GridBand = 1;
                    FGridBand = paramsP.Pixel.GridBand;
                }
                //some changes require reopen file or redrawing whole image.
                bool ftinter = FAntialias;
                // setupParams may change FAntialias, so it is saved before the call and restored
                // after it, and this setter leaves FAntialias as it was.
                setupParams();
                FAntialias = ftinter;
            }
            // FMaxZ below FMinZ marks an unknown range, which is recomputed for a grid even when
            // nothing above changed.
            if (FIsGridImage && (FMaxZ < FMinZ))
                prepareMinMaxZ(-1); //if band changed, we need to update min,max Z

        } // GridImage

        /// <summary>
        /// Set layer's minimum height threshold .
        /// </summary>
        protected internal virtual void fset_MinThresholdHeight(float _value)
        {
            DRAROVEL_LayerPixel self = this;
            // Values outside FMinZ..FMaxZ are ignored with no error; with a range of 0..100, a
            // value of 150 leaves the old threshold in place.
            if (_value >= FMinZ && _value <= FMaxZ)
            {
                FMinThresholdZ = _value;
                self.Params.Pixel.MinHeightThreshold = _value;
            }
        }

        /// <summary>
        /// Set layer's maximum height threshold .
        /// </summary>
        protected internal virtual void fset_MaxThresholdHeight(float _value)
        {
            DRAROVEL_LayerPixel self = this;

            // Same range rule as the minimum threshold: a value outside FMinZ..FMaxZ is dropped
            // silently.
            if (_value >= FMinZ && _value <= FMaxZ)
            {
                FMaxThresholdZ = _value;
                self.Params.Pixel.MaxHeightThreshold = _value;
            }

        } //set_MaxThresholdHeight

        /// <summary>
        /// Set CuttingPolygon
        /// </summary>
        /// <param name="_value">
        /// New value
        /// </param>
        protected internal virtual void fset_CuttingPolygon(DRAROVEL_ShapePolygon _value)
        {
            object obj;
            // The held polygon is freed before another one is stored or when null is passed, so
            // the layer owns it, and a polygon that has been replaced must not be used again.
            if (_value != null)
            {
                if (_value is DRAROVEL_ShapePolygon)
                {
                    if (FCuttingPolygon != null)
                    {
                        obj = FCuttingPolygon;
                        LorlaRel.RTL.__Global.FreeObject(ref obj);
                        FCuttingPolygon = (DRAROVEL_ShapePolygon)obj;
                    }
                    FCuttingPolygon = _value;
                }
            }
            else
            {
                if (FCuttingPolygon != null)
                {
                    obj = FCuttingPolygon;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    FCuttingPolygon = (DRAROVEL_ShapePolygon)obj;
                }
            }
        }

        protected internal virtual void fset_Antialias(bool _value)
        {
            FAntialias = _value;

        }

        /// <summary>
        /// Get ParamsPixel
        /// </summary>
        /// <returns>
        /// DRAROVEL_ParamsSectionPixel
        /// </returns>
        protected internal DRAROVEL_ParamsSectionPixel fget_ParamsPixel()
        {
            // The as cast yields null when Params is not a pixel section.
            return (base.Params as DRAROVEL_ParamsSectionPixel);
        }

        /// <summary>
        /// Get the extent of layer.
        /// </summary>
        /// <returns>
        /// Extent of layer.
        /// </returns>
        protected internal override DRAROVEL_Extent fget_Extent()
        {
            DRAROVEL_LayerPixel self = this;
            // Without either rotation the stored extent is returned as it is; otherwise the corner
            // bounding box of the rotated extent is returned, which can be wider.
            if ((!baseRotation) && !internalRotation)
                return FExtent;
            else
                return self.baseRotatedExtent(FExtent);
        }

        /// <summary>
        /// Set ParamsPixel
        /// </summary>
        /// <param name="_value">
        /// New value
        /// </param>
        protected internal void fset_ParamsPixel(DRAROVEL_ParamsSectionPixel _value)
        {
            base.Params = _value;
        }

        /// <summary>
        /// Get GridOperation
        /// </summary>
        /// <returns>
        /// DRAROVEL_GridOperation
        /// </returns>
        protected internal DRAROVEL_GridOperation fget_GridOperation()
        {
            return FGridOperation;
        }

        /// <summary>
        /// Set GridOperation
        /// </summary>
        /// <param name="_value">
        /// New value
        /// </param>
        protected internal void fset_GridOperation(DRAROVEL_GridOperation _value)
        {
            FGridOperation = _value;
        }

        /// <summary>
        /// Set Interpretation
        /// </summary>
        protected internal virtual void fset_Interpretation(DRAROVEL_LayerPixelInterpretation _value)
        {
            DRAROVEL_LayerPixel self = this;

            FInterpretation = _value;
            // Grid forces grid drawing, and a file that is not a native grid is read as
            // RGB-as-grid with band 0. Pixel forces image drawing. Any other value is stored as
            // Default, follows the file's native kind and writes band 0 back to Params.
            switch (FInterpretation)
            {
                case DRAROVEL_LayerPixelInterpretation.Grid: // always grid image !
                    if (!FIsNativeGridImage)
                    { // we'll convert RGB image into grid
                        rgbAsGrid = true;
                        FGridBand = 0;
                    }
                    FIsGridImage = true;
                    break;
                case DRAROVEL_LayerPixelInterpretation.Pixel:// always pixel image
                    rgbAsGrid = false;
                    FGridBand = 0;
                    FIsGridImage = false;
                    break;
                default:// use native format
                    FInterpretation = DRAROVEL_LayerPixelInterpretation.Default;
                    rgbAsGrid = false;
                    FIsGridImage = FIsNativeGridImage;
                    FGridBand = 0;
                    self.Params.Pixel.GridBand = FGridBand;
                    break;
            } // case
        } // set_Interpretation

        /// <summary>
        /// Get PixelOperation
        /// </summary>
        /// <returns>
        /// DRAROVEL_PixelOperation
        /// </returns>
        protected internal DRAROVEL_PixelOperation fget_PixelOperation()
        {
            return FPixelOperation;
        }

        /// <summary>
        /// Set PixelOperation
        /// </summary>
        /// <param name="_value">
        /// New value
        /// </param>
        protected internal void fset_PixelOperation(DRAROVEL_PixelOperation _value)
        {
            FPixelOperation = _value;
        }

        /// <summary>
        /// Get Page
        /// </summary>
        /// <returns>
        /// Actual page.
        /// </returns>
        protected internal virtual int fget_Page()
        {
            return FCurrentPage;
        }

        /// <summary>
        /// Get MinHeight
        /// </summary>
        /// <returns>
        /// Actual value
        /// </returns>
        protected internal virtual float fget_MinHeight() 
            => this.FMinZ;

        /// <summary>
        /// Set MinHeight
        /// </summary>
        /// <param name="_value">
        /// New value
        /// </param>
        protected internal virtual void fset_MinHeight(float _value)
        {
            if (FMinZ != _value)
            {
                // modifiedMinHeight records that the range was set explicitly; setting the same
                // value again leaves both the value and the flag unchanged.
                FMinZ = _value;
                modifiedMinHeight = true;
            }
        }

        /// <summary>
        /// Set the positive rotation angle in radians
        /// </summary>
        /// <param name="_value">Rotation angle in radians.</param>
        protected internal void fset_RotationAngle(double _value)
        {
            if (FRotationAngle != _value)
            {
                FRotationAngle = _value;
                if (FRotationAngle != 0)
                {
                    // Rotation is about the middle of FExtent. The sine and cosine of minus the
                    // angle go to the rotate pair, and those of the angle itself to the unrotate
                    // pair.
                    internalRotation = true;
                    rotationPoint.X = FExtent.XMin + (FExtent.XMax - FExtent.XMin) / 2;
                    rotationPoint.Y = FExtent.YMin + (FExtent.YMax - FExtent.YMin) / 2;
                    LorlaRel.RTL.__Global.SinCos(-FRotationAngle, ref rotateSin, ref rotateCos);
                    LorlaRel.RTL.__Global.SinCos(FRotationAngle, ref unrotateSin, ref unrotateCos);
                }
                else
                    internalRotation = false;
                // FProjectedExtent is reset to FExtent on every change of angle, including a
                // change back to zero.
                FProjectedExtent = FExtent;
            }

        }

        /// <summary>
        /// Get MaxHeight
        /// </summary>
        /// <returns>
        /// Actual value
        /// </returns>
        protected internal virtual float fget_MaxHeight() 
            => this.FMaxZ;

        /// <summary>
        /// Set MaxHeight
        /// </summary>
        /// <param name="_value">
        /// New value
        /// </param>
        protected internal virtual void fset_MaxHeight(float _value)
        {
            if (FMaxZ != _value)
            {
                // modifiedMaxHeight records an explicit change, as in fset_MinHeight.
                FMaxZ = _value;
                modifiedMaxHeight = true;
            }
        }

        /// <summary>
        /// Get Capabilities
        /// </summary>
        /// <returns>
        /// TList
        /// </returns>
        protected internal virtual TList<DRAROVEL_LayerPixelSubFormat>
        fget_Capabilities() 
            => this.FCapabilities;

        /// <summary>
        /// Get DefaultSubFormat
        /// </summary>
        /// <returns>
        /// DRAROVEL_LayerPixelSubFormat
        /// </returns>
        protected internal virtual DRAROVEL_LayerPixelSubFormat
        fget_DefaultSubFormat()
        {
            DRAROVEL_LayerPixel self = this;
            DRAROVEL_LayerPixelSubFormat subformat;
            // The first capability is the default; with none, the general default sub-format is
            // used.
            if (self.Capabilities.Count > 0)
                subformat = self.Capabilities[0];
            else
                subformat = DRAROVEL_LayerPixelSubFormat.DefaultSubFormat();
            return subformat;
        }

        /// <summary>
        /// Check if transformation is necessary.
        /// </summary>
        /// <returns>
        /// True if need for tranformation.
        /// </returns>
        protected internal bool transformNeed()
        {
            DRAROVEL_LayerPixel self = this;
            bool res, r;
            // With an output system set and no drawing for a viewer, only a differing EPSG code
            // calls for a transform.
            if ((outCS != null) && (self.CS != null))
            {
                if (outCS.EPSG == self.CS.EPSG)
                    r = false;
                else
                    r = true;
                if (!forViewer) // normal writing
                    return r;
            }

            // For the viewer, differing EPSG codes that are both positive, or a rotated viewer,
            // call for a transform; a code of 0 never counts as different. With no viewer, this
            // part is false.
            if (self.Viewer != null)
                res = (((self.CS.EPSG > 0) && (self.Viewer.Ref.CS.EPSG > 0) && (self.CS.EPSG != self.Viewer.Ref.CS.EPSG)) || (self.Viewer.Ref.RotationAngle != 0));
            else
                res = false;
            // A base or internal rotation, a cutting polygon or activeTransform also calls for a
            // transform.
            r = (res || ((baseRotation) || (self.CuttingPolygon != null)) || activeTransform || internalRotation);
            return r;
        }

        protected internal int findProperPixelLock(DRAROVEL_Extent _ext, DRAROVEL_CSCoordinateSystem _cs,
                                        double _pixelsize, int _band, bool _writable)
        {
            int i, result = -1;
            DRAROVEL_LayerPixel pix;
            double pixelSize, pixelError;
            TObjectList<DRAROVEL_LayerPixel> pixList;
            // Picks the writable or the readable lock list; a null list gives -1.
            if (_writable)
                pixList = writableLocks;
            else pixList = readableLocks;
            if (pixList == null)
                return result;
            for (i = pixList.Count - 1; i >= 0; --i)
            {

                pix = pixList[i];
                // The requested band and this layer's fromBand must both equal the lock's
                // fromBand.
                if (_band != pix.fromBand)
                    continue;
                // Systems match when they are the same object or share an EPSG code.
                if (((object)_cs != (object)pix.CS) && (_cs.EPSG != pix.CS.EPSG))
                    continue;
                if (fromBand != pix.fromBand)
                    continue;
                // With _pixelsize 0 no lock can match, and -1 is returned.
                if (_pixelsize != 0)
                {
                    // The lock's pixel size comes from its projected width, and the tolerance is
                    // that size divided by the width in pixels. Example: 1000 units over 500
                    // pixels gives size 2 and tolerance 0.004, so a request of 2.003 matches if
                    // the lock also covers all of _ext.
                    pixelSize = (pix.ProjectedExtent.XMax - pix.ProjectedExtent.XMin) / pix.FBitWidth;
                    pixelError = pixelSize / pix.BitWidth;
                    if (
                            (LorlaRel.RTL.__Global.Abs(pixelSize - _pixelsize) < pixelError) &&
                            (pix.ProjectedExtent.XMax >= _ext.XMax) &&
                            (pix.ProjectedExtent.XMin <= _ext.XMin) &&
                            (pix.ProjectedExtent.YMax >= _ext.YMax) &&
                            (pix.ProjectedExtent.YMin <= _ext.YMin)
                     )
                    {

                        result = i;
                        return result;
                    }

                }

            }//for i
            return result;
        } // findProperPixelLock

        protected internal bool projectionNeed()
        {
            DRAROVEL_LayerPixel self = this;
            bool result;
            // Same as transformNeed, but only a change of coordinate system counts; rotation,
            // cutting and activeTransform are not considered.
            if (outCS != null)
            {
                if (outCS.EPSG == self.CS.EPSG)
                    result = false;
                else
                    result = true;
                if (!forViewer) // normal drawing
                    return result;
            }

            if (self.Viewer != null)
                result = ((self.CS.EPSG > 0) && (self.Viewer.Ref.CS.EPSG > 0) && (self.CS.EPSG != self.Viewer.Ref.CS.EPSG));
            else
                result = false;
            return result;
        } // projectionNeed

        protected internal bool rotationNeed()
        {

            DRAROVEL_LayerPixel self = this;
            bool res;
            // Only a rotated viewer needs rotation; with no viewer the answer is false.
            if (self.Viewer != null)
                res = (self.Viewer.Ref.RotationAngle != 0);
            else
                res = false;
            return res;
        } // rotationNeed

            #endregion
        } //DRAROVEL_LayerPixel
} // LorlaRel.RENNORIX

//==================================== end of file ============================
