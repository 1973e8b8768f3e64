/*
 * Builds and caches small hatch-pattern bitmaps for SkiaSharp drawing, one per hatched brush
 * style. GetBitmap picks the bitmap size for the style, lets prepareBitmap create and clear that
 * bitmap the first time it is needed, and repaints the pattern pixels only when the bitmap is new
 * or the requested colour differs from the colour stored beside it. This object keeps ownership of
 * all six bitmaps and reuses them across calls until doDestroy releases them.
 */
using LorlaRel.RENNORIX;
using DRAROVEL_ObjectDisposable = LorlaRel.RTL.DRAROVEL_ObjectDisposable;

namespace Internal
{
    internal class DRAROVEL_BrushSkiaSharp : DRAROVEL_ObjectDisposable
    {
        /// <summary>
        /// Each bitmap field is paired with the colour field after it, which records the colour its
        /// pattern pixels were last painted in. A bitmap stays null until its style is first
        /// requested.
        /// </summary>
        SkiaSharp.SKBitmap brushHorizontal;
        DRAROVEL_Color c_brushHorizontal;
        SkiaSharp.SKBitmap brushVertical;
        DRAROVEL_Color c_brushVertical;
        SkiaSharp.SKBitmap brushFDiagonal;
        DRAROVEL_Color c_brushFDiagonal;
        SkiaSharp.SKBitmap brushBDiagonal;
        DRAROVEL_Color c_brushBDiagonal;
        SkiaSharp.SKBitmap brushCross;
        DRAROVEL_Color c_brushCross;
        SkiaSharp.SKBitmap brushDiagCross;
        DRAROVEL_Color c_brushDiagCross;

        /// <summary>
        /// Tells GetBitmap whether prepareBitmap has just made a new bitmap. A new bitmap is
        /// painted even when the requested colour equals the stored default colour.
        /// </summary>
        internal struct T_BitmapState { public bool created;}

        /// <summary>
        /// Creates a non-opaque size-by-size bitmap in the referenced field only when that field is
        /// null, and clears it before the caller paints. state.created is reset first, so a bitmap
        /// that already exists reports false.
        /// </summary>
        internal static void prepareBitmap(ref T_BitmapState state, ref SkiaSharp.SKBitmap bitmap, int size)
        {
            state.created = false;
            if (bitmap == null)
            {
                bitmap = new SkiaSharp.SKBitmap(size, size, false);
                DRAROVEL_UtilsSkiaSharp.ClearBitmap(bitmap);
                state.created = true;
            }
        }

        protected internal override void doDestroy()
        {
            // Each bitmap passes through an object temporary because FreeObject takes a ref
            // object. Whatever FreeObject leaves in the temporary is cast back into the field.
            object tmp;

            tmp = brushHorizontal;
            LorlaRel.RTL.__Global.FreeObject(ref tmp);
            brushHorizontal = ((SkiaSharp.SKBitmap)tmp);

            tmp = brushVertical;
            LorlaRel.RTL.__Global.FreeObject(ref tmp);
            brushVertical = ((SkiaSharp.SKBitmap)tmp);

            tmp = brushFDiagonal;
            LorlaRel.RTL.__Global.FreeObject(ref tmp);
            brushFDiagonal = ((SkiaSharp.SKBitmap)tmp);

            tmp = brushBDiagonal;
            LorlaRel.RTL.__Global.FreeObject(ref tmp);
            brushBDiagonal = ((SkiaSharp.SKBitmap)tmp);

            tmp = brushCross;
            LorlaRel.RTL.__Global.FreeObject(ref tmp);
            brushCross = ((SkiaSharp.SKBitmap)tmp);

            tmp = brushDiagCross;
            LorlaRel.RTL.__Global.FreeObject(ref tmp);
            brushDiagCross = ((SkiaSharp.SKBitmap)tmp);

            base.doDestroy();
        }

        /// <summary>
        /// Returns the cached pattern bitmap for a hatched style, painted in the given colour. Any
        /// style without a case here, such as Solid or Clear, yields null. The bitmap is shared and
        /// is repainted in place when a later call asks for another colour, so a caller should not
        /// dispose it or expect it to keep an older colour.
        /// </summary>
        public SkiaSharp.SKBitmap GetBitmap(DRAROVEL_BrushStyle style, DRAROVEL_Color color)
        {
            var state = default(T_BitmapState);
            int size;
            int x, y;
            SkiaSharp.SKColor clr;

            switch (style)
            {
                case DRAROVEL_BrushStyle.Horizontal:
                    size = 6;
                    prepareBitmap(ref state, ref brushHorizontal, size);

                    // Only the pattern pixels are written. A colour change rewrites exactly the
                    // same positions, so none of the old colour is left, and every other pixel
                    // keeps what ClearBitmap left.
                    if (state.created || color != c_brushHorizontal)
                    {
                        c_brushHorizontal = color;
                        clr = DRAROVEL_UtilsSkiaSharp.ColorToSKColor(color);
                        for (x = 0; x <= size - 1; x++)
                        {
                            for (y = 0; y <= size - 1; y++)
                            {
                                // With size 6, row 3 gets six pixels, (0,3) to (5,3). This gives
                                // one horizontal line per 6-pixel tile.
                                if (y == 3)
                                {
                                    brushHorizontal.SetPixel(x, y, clr);
                                }
                            }
                        }
                    }
                    return brushHorizontal;
                case DRAROVEL_BrushStyle.Vertical:
                    size = 6;
                    prepareBitmap(ref state, ref brushVertical, size);

                    if (state.created || color != c_brushVertical)
                    {
                        c_brushVertical = color;
                        clr = DRAROVEL_UtilsSkiaSharp.ColorToSKColor(color);
                        for (x = 0; x <= size - 1; x++)
                        {
                            for (y = 0; y <= size - 1; y++)
                            {
                                // Column 3 is filled, which gives one vertical line in each
                                // 6-pixel tile.
                                if (x == 3)
                                {
                                    brushVertical.SetPixel(x, y, clr);
                                }
                            }
                        }
                    }
                    return brushVertical;
                case DRAROVEL_BrushStyle.FDiagonal:
                    size = 8;
                    prepareBitmap(ref state, ref brushFDiagonal, size);

                    if (state.created || color != c_brushFDiagonal)
                    {
                        c_brushFDiagonal = color;
                        clr = DRAROVEL_UtilsSkiaSharp.ColorToSKColor(color);
                        for (x = 0; x <= size - 1; x++)
                        {
                            for (y = 0; y <= size - 1; y++)
                            {
                                // This fills the main diagonal, (0,0) to (7,7). When the tile
                                // repeats, (7,7) meets the next tile's (0,0), so the line
                                // continues without a break.
                                if (x == y)
                                {
                                    brushFDiagonal.SetPixel(x, y, clr);
                                }
                            }
                        }
                    }
                    return brushFDiagonal;
                case DRAROVEL_BrushStyle.BDiagonal:
                    size = 8;
                    prepareBitmap(ref state, ref brushBDiagonal, size);

                    if (state.created || color != c_brushBDiagonal)
                    {
                        c_brushBDiagonal = color;
                        clr = DRAROVEL_UtilsSkiaSharp.ColorToSKColor(color);
                        for (x = 0; x <= size - 1; x++)
                        {
                            for (y = 0; y <= size - 1; y++)
                            {
                                // x + y == 7 fills (0,7), (1,6) and so on to (7,0). This opposite
                                // diagonal also joins up across repeated 8-pixel tiles.
                                if (x + y == size - 1)
                                {
                                    brushBDiagonal.SetPixel(x, y, clr);
                                }
                            }
                        }
                    }
                    return brushBDiagonal;
                case DRAROVEL_BrushStyle.Cross:
                    size = 6;
                    prepareBitmap(ref state, ref brushCross, size);

                    if (state.created || color != c_brushCross)
                    {
                        c_brushCross = color;
                        clr = DRAROVEL_UtilsSkiaSharp.ColorToSKColor(color);
                        for (x = 0; x <= size - 1; x++)
                        {
                            for (y = 0; y <= size - 1; y++)
                            {
                                // Row 3 plus column 3 gives 6 + 6 pixels minus the shared (3,3),
                                // so 11 pixels are set.
                                if (x == 3 || y == 3)
                                {
                                    brushCross.SetPixel(x, y, clr);
                                }
                            }
                        }
                    }
                    return brushCross;
                case DRAROVEL_BrushStyle.DiagCross:
                    size = 8;
                    prepareBitmap(ref state, ref brushDiagCross, size);

                    if (state.created || color != c_brushDiagCross)
                    {
                        c_brushDiagCross = color;
                        clr = DRAROVEL_UtilsSkiaSharp.ColorToSKColor(color);
                        for (x = 0; x <= size - 1; x++)
                        {
                            for (y = 0; y <= size - 1; y++)
                            {
                                // x + y == 8 fills seven pixels, (1,7) to (7,1). The point (0,8)
                                // lies outside the tile, and repeating the tile puts it at (0,0),
                                // which the main diagonal already sets. The two diagonals cross at
                                // (4,4).
                                if (x == y || x + y == size)
                                {
                                    brushDiagCross.SetPixel(x, y, clr);
                                }
                            }
                        }
                    }
                    return brushDiagCross;
                default:
                    return null;
            }
        }
    }
}
