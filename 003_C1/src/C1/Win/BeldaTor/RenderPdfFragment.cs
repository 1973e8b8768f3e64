/*
 * Wraps one PDF page as a render fragment, so the page can be drawn, hit-tested, selected and
 * searched like other document content. DrawContent renders the page in one of three ways,
 * depending on the graphics object it receives, and then paints any text highlights. All text and
 * link work goes through a text map and link annotations. Both are taken from the page at 96 dpi
 * and built lazily on first use. Because of that, caller points in the document's measurement
 * units are converted to 96 dpi before hit testing, and the caret coordinates that come back are
 * converted again and offset into page coordinates. Nested position, range and found-position
 * classes carry those results between fragments, and document ranges can span several pages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using C1.Win.BeldaTor.Util;
using C1.Win.Interop;

using DCGDC = GrapeCity.Documents.DX.Direct2D;
using GrapeCity.Documents.Common;
using GrapeCity.Documents.DX;
using GrapeCity.Documents.Pdf;
using GrapeCity.Documents.Pdf.Annotations;
using GrapeCity.Documents.Pdf.TextMap;
using GrapeCity.Documents.Drawing;
using GrapeCity.Documents.Imaging;
using GrapeCity.Documents.Imaging.Windows;
using GrapeCity.Documents.Pdf.Renderer;
using System.Numerics;
using Point = C1.Win.Interop.Point;
using Rect = C1.Win.Interop.Rect;
namespace C1.Win.BeldaTor
{
    /// <summary>
    /// Represents a PDF document fragment.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class RenderPdfFragment : RenderFragment, IC1TextFragment
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RenderPdfFragment"/> class.
        /// </summary>
        /// <param name="renderObject">RenderPdf object.</param>
        public RenderPdfFragment(RenderPdf renderObject) : base(renderObject)
        {
        }

        /// <summary>
        /// Used for creating object of the same type.
        /// </summary>
        /// <returns></returns>
        public override RenderFragment CreateSame()
        {
            // The copy shares the render object but starts with no PDF page and with empty
            // text-map, hyperlink and transparency caches, so PdfPage has to be assigned before
            // the copy is drawn or queried.
            return new RenderPdfFragment(RenderObject);
        }

        /// <summary>
        /// Source page for drawing, the text map and the link annotations; every lazily built cache
        /// in this class reads it on first use.
        /// </summary>
        Page _page;
        /// <summary>
        /// Gets or sets the PDF <see cref="GrapeCity.Documents.Pdf.Page"/> associated with this <see cref="RenderPdfFragment"/>.
        /// </summary>
        internal Page PdfPage
        {
            get
            {
                return _page;
            }

            // Assigning a new page does not clear _textMap, _pdfHl or
            // _unsupportedTransparencyFeatures, so the page should be set before any of them is
            // first built.
            set
            {
                _page = value;
            }
        }

        /// <summary>
        /// Gets <see cref="RenderPdf"/> object associated with this instance.
        /// </summary>
        public new RenderPdf RenderObject
        {
            get
            {
                // The constructor passes a RenderPdf to the base class, which is what this cast
                // relies on.
                return (RenderPdf)base.RenderObject;
            }
        }

        RenderFragment IC1TextFragment.Fragment
        {
            get
            {
                return this;
            }
        }

        bool IC1TextFragment.HasText(IC1TextMeasurementContext mtc)
        {
            // Reading TextMap here builds the text map on the first call; a page whose text
            // extraction failed yields an empty map and therefore reports no text.
            return TextMap.Count > 0;
        }

        /// <summary>
        /// Each coordinate goes from the document's measurement unit to a 96 dpi scale, the same
        /// resolution given to GetTextMap and GetAnnotations, so rectangles and text-map results
        /// share one space.
        /// </summary>
        private C1.Win.Interop.Rect MultiplyBounds(C1.Win.Interop.Rect b, UnitTypeEnum un)
        {
            return new C1.Win.Interop.Rect(Unit.Convert(b.X, un, 96), Unit.Convert(b.Y, un, 96), Unit.Convert(b.Width, un, 96), Unit.Convert(b.Height, un, 96));
        }

        private Point MultiplyPoint(Point p, UnitTypeEnum un)
        {
            return new Point(Unit.Convert(p.X, un, 96), Unit.Convert(p.Y, un, 96));
        }

        /// <summary>
        /// Inverse of MultiplyPoint: it turns a 96 dpi text-map point back into the document's
        /// measurement unit.
        /// </summary>
        private Point DividePoint(Point p, UnitTypeEnum un)
        {
            return new Point(Unit.Convert(p.X, 96, un), Unit.Convert(p.Y, 96, un));
        }
        private C1CaretCoords DivideCoords(C1CaretCoords coords, UnitTypeEnum un)
        {
            return new C1CaretCoords(DividePoint(coords.Min, un), DividePoint(coords.Max, un));
        }

        /// <summary>
        /// Callers pass two quadrilateral corners: B and A for the leading edge of a character, C
        /// and D for the trailing edge. Both are converted back to document units.
        /// </summary>
        private C1CaretCoords ConstructCoords(Point a, Point b, UnitTypeEnum un)
        {
            return new C1CaretCoords(DividePoint(a, un), DividePoint(b, un));
        }

        /// <summary>
        /// An opaque highlight color gets alpha 128 so the page text underneath stays visible;
        /// colors that already have transparency are used unchanged.
        /// </summary>
        Color MakeColorTransparent(Color color)
        {
            if (C1Colors.IsOpaque(color))
                return C1Colors.FromArgb(128, color.R, color.G, color.B);
            else
                return color;
        }

        /// <summary>
        /// Hit-tests the top-left corner of the content bounds and passes the bounds origin as
        /// offsets. The result is null when the text map is empty, the bounds are degenerate, or no
        /// line is found there.
        /// </summary>
        RenderPdfFragmentPosition GetTopLeftChildrenTextPosition()
        {
            var pageBounds = GetPageBounds();
            return (RenderPdfFragmentPosition)((IC1TextFragment)this).GetNearestTextPosition(null, new Point(pageBounds.X, pageBounds.Y), pageBounds.X, pageBounds.Y);
        }

        /// <summary>
        /// Same lookup at the bottom-right corner; the offsets are still the top-left origin,
        /// because the hit-tested point is measured from it.
        /// </summary>
        RenderPdfFragmentPosition GetBottomRightChildrenTextPosition()
        {
            var pageBounds = GetPageBounds();
            return (RenderPdfFragmentPosition)((IC1TextFragment)this).GetNearestTextPosition(null, new Point(pageBounds.Right, pageBounds.Bottom), pageBounds.X, pageBounds.Y);            
        }

        /// <summary>
        /// Calculates if a specific point is inside the fragment and provides this fragment's text position.
        /// </summary>
        /// <param name="tmc">Text measurement context.</param>
        /// <param name="hti"><see cref="HitTestInfo" /> with a return value.</param>
        /// <param name="ptPage">Point in page coordinates for hit testing.</param>
        /// <param name="clipRectPage">Visible area in page coordinates.
        /// If a point is inside a fragment but  outside the visible area, the function returns a fragment's text position
        /// for top-left or bottom-right point of the visible area.</param>
        /// <param name="xOffs">X offset for added to fragment's X position.</param>
        /// <param name="yOffs">Y offset for added to fragment's Y position.</param>
        protected internal override void CalcHitTest(IC1TextMeasurementContext tmc, HitTestInfo hti, Point ptPage, C1.Win.Interop.Rect clipRectPage, double xOffs, double yOffs)
        {
            // Fragments without text skip the text-map work and fall back to the base behavior.
            if (TextMap.Count > 0)
            {
                // Content bounds are shifted by the caller's offsets into page coordinates, the
                // same space as ptPage.
                Rect r = GetContentBounds();
                r.X += xOffs;
                r.Y += yOffs;

                // Limiting the test to the visible part of the fragment means a point that is
                // inside the fragment but scrolled out of view goes to the base implementation
                // instead.
                Rect clip = clipRectPage;
                clip.Intersect(r);

                if (clip.Contains(ptPage))
                {
                    // Scale textmap coordinates according MeasurementUnits property
                    UnitTypeEnum un = Document.MeasurementUnits;
                    // The fragment rectangle and the point are both scaled to 96 dpi, and the
                    // point is then made relative to the fragment's top-left corner, which is the
                    // origin the text map uses.
                    Rect r2 = MultiplyBounds(r, un);
                    Point pageP = MultiplyPoint(ptPage, un);

                    hti.Hyperlink = null;
                    GrapeCity.Documents.Pdf.TextMap.HitTestInfo hti2 = TextMap.HitTest(
                        (float)(pageP.X - r2.X),
                        (float)(pageP.Y - r2.Y));

                    // A negative line index means the text map found no line near the point, so
                    // TextPosition is left untouched.
                    if (hti2.Pos.LineIndex >= 0)
                    {
                        hti.IsInsideText = hti2.IsInside;

                        // Scale coordinates back, construct hit test
                        C1CaretCoords coords = DivideCoords(hti2.ToCaretCoords(), un);
                        coords.Offset(r.X, r.Y);
                        hti.TextPosition = new RenderPdfFragmentPosition(this, hti2.Pos, coords);
                    }

                    // Do hyperlink hit test
                    hti.Hyperlink = _getPdfHyperlinks().TestPoint(new Point(pageP.X - r2.X, pageP.Y - r2.Y));
                    hti.Fragment = this;
                }
                else
                {
                    // Item containts point and is out of visible area.
                    // Search text position in it according to position of 
                    // visible area
                    base.CalcHitTest(tmc, hti, ptPage, clipRectPage, xOffs, yOffs);
                }
            }
            else
                // Parent behavior is OK for empty fragment
                base.CalcHitTest(tmc, hti, ptPage, clipRectPage, xOffs, yOffs);
        }

        /// <summary>
        /// One clickable link: the annotation it came from, its bounds in the page's 96 dpi space,
        /// and the hyperlink object handed to the viewer.
        /// </summary>
        internal class PdfHyperlink
        {
            public AnnotationBase Annotation;
            public Rect Bounds;
            public C1Hyperlink Hyperlink;
        }

        /// <summary>
        /// Link annotations of a single page, in the order the page returns them.
        /// </summary>
        internal class ByPageHyperlinks : List<PdfHyperlink>
        {
            public void FillFrom(Page p)
            {
                // The render size at 96 dpi gives a rectangle covering the whole page, so every
                // annotation on it is returned.
                var sz = p.GetRenderSize(96f, 96f);
                var annotations = p.GetAnnotations(new RectangleF(0, 0, sz.Width, sz.Height), 96f, 96f);

                // Only link annotations whose action or destination resolves to a link target are
                // kept; all other annotations are skipped.
                foreach (var annotPair in annotations)
                {
                    var annot = annotPair.Item1;
                    LinkAnnotation linkAnnot = annot as LinkAnnotation;
                    if (linkAnnot != null)
                    {
                        var linkTarget = C1PdfDocumentSource.CreateC1LinkTarget(p.Doc, linkAnnot.Action, linkAnnot.Dest);
                        if (linkTarget != null)
                        {
                            Add(
                                new PdfHyperlink() {
                                    Annotation = linkAnnot,
                                    Bounds = annotPair.Item2.ToInteropRect(),
                                    Hyperlink = new C1Hyperlink(linkTarget, linkAnnot.Contents)
                                });
                        }
                    }
                }
            }

            /// <summary>
            /// Linear scan in list order; when link rectangles overlap, the earliest one that
            /// contains the point wins. Returns null if none contains it.
            /// </summary>
            public C1Hyperlink TestPoint(Point location)
            {
                for (int i = 0; i < Count; i++)
                {
                    PdfHyperlink hl = this[i];
                    if (hl != null)
                    {
                        if (hl.Bounds.Contains(location))
                        {
                            return hl.Hyperlink;
                        }
                    }
                }
                return null;
            }
        }

        ITextMap _textMap;
        /// <summary>
        /// Built once at 96 dpi. Any exception during extraction, including a null _page, is
        /// swallowed and replaced with an empty map that stays cached, so callers see a count of
        /// zero rather than an error.
        /// </summary>
        internal ITextMap TextMap
        {
            get
            {
                if (_textMap == null)
                {
                    try
                    {
                        _textMap = _page.GetTextMap(96f, 96f, true);
                    }
                    catch
                    {
                        _textMap = GrapeCity.Documents.Pdf.Page.CreateEmptyTextMap();
                    }
                }
                return _textMap;
            }
        }

        ByPageHyperlinks _pdfHl;
        /// <summary>
        /// Collects the page's links on the first call and reuses the list afterwards; it reads
        /// _page at that moment.
        /// </summary>
        internal ByPageHyperlinks _getPdfHyperlinks()
        {
            if (_pdfHl == null)
            {
                _pdfHl = new ByPageHyperlinks();
                _pdfHl.FillFrom(_page);
            }
            return _pdfHl;
        }

        /// <summary>
        /// Null means the page has not been checked yet; zero means the page uses no transparency
        /// features that need the bitmap path, so it can be drawn straight onto the device context.
        /// </summary>
        TransparencyFeatures? _unsupportedTransparencyFeatures;

        protected override void DrawContent(C1Graphics graphics, ref FragmentDrawParams fdp)
        {
            // Pixel content bounds as a float rectangle, used as the target area for each page
            // draw below.
            RectangleF pageBoundsF = new RectangleF((float)fdp.ContentBoundsPx.X, (float)fdp.ContentBoundsPx.Y,
                (float)fdp.ContentBoundsPx.Width, (float)fdp.ContentBoundsPx.Height);
            // Three paths: Direct2D graphics draws natively; graphics with no GraphicsContext gets
            // a raster bitmap; otherwise the page is drawn into the existing graphics context.
            C1DXGraphics g = graphics as C1DXGraphics;
            if (g != null)
            {
                // The page is drawn over a white fill, so areas the PDF leaves transparent show as
                // paper and not as whatever lies below.
                graphics.FillRectangle(Color.White, fdp.ContentBoundsPx);
                C1.Util.DX.CppObject cobj = g.Context;
                C1.Util.DX.CppObject fobj = g.Factory;
                // These wrappers reuse the native pointers owned by g; the finally block clears
                // them so the wrappers stop referring to g's objects once drawing ends.
                DCGDC.DeviceContext context = new DCGDC.DeviceContext(cobj.NativePointer);
                DCGDC.Factory1 fact = new DCGDC.Factory1(fobj.NativePointer);
                try
                {
                    // The transparency check runs once per fragment and its result is cached.
                    if (_unsupportedTransparencyFeatures == null)
                    {
                        _unsupportedTransparencyFeatures = PdfPage.GetTransparencyFeatures(true, true);
                    }

                    if (_unsupportedTransparencyFeatures == 0)
                    {
                        using (DCGDC.SolidColorBrush solidBrush = context.CreateSolidColorBrush(ColorF.Black))
                        {
                            using (GlyphPathCache pathCache = new GlyphPathCache())
                            {
                                using (GcDXGraphics gg = new GcDXGraphics(context, fact, null, g.FontCache, solidBrush, pathCache, false))
                                {

                                    // Clipping to the page bounds keeps page content from spilling
                                    // outside the fragment.
                                    using (gg.PushClip(pageBoundsF))
                                    {
                                        _page.Draw(gg, pageBoundsF, true, true, RenderObject._renderingCache, false, true);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // render fragment into the bitmap considering the transformation
                        var m = context.GetTransform();
                        // The current transform is copied into a numerics matrix so the page
                        // bounds can be mapped into device space.
                        var m2 = new System.Numerics.Matrix3x2(m.M11, m.M12, m.M21, m.M22, m.M31, m.M32);
                        var r = m2.Transform(pageBoundsF).ToRect();
                        Rectangle drawRectInt = new Rectangle();
                        // The device rectangle is widened to whole pixels: for example X 10.3 and
                        // Right 50.6 give X 10 and Width 41, so no partial pixel is cut off.
                        drawRectInt.X = (int)Math.Floor(r.X);
                        drawRectInt.Y = (int)Math.Floor(r.Y);
                        drawRectInt.Width = (int)Math.Ceiling(r.Right) - drawRectInt.X;
                        drawRectInt.Height = (int)Math.Ceiling(r.Bottom) - drawRectInt.Y;
                        var pixelFormat = context.GetPixelFormat();
                        context.GetDpi(out float dpiX, out float dpiY);

                        var bmpProp = new DCGDC.BitmapProperties1(pixelFormat, dpiX, dpiY, DCGDC.BitmapOptions.Target);
                        using (GrapeCity.Documents.DX.Direct2D.Device device = context.GetDevice())
                        using (var bitmap = new GcD2DBitmap(device, fact))
                        using (GlyphPathCache pathCache = new GlyphPathCache())
                        {
                            bitmap.SetFontCache(g.FontCache);
                            bitmap.GlyphPathCache = pathCache;
                            // The offscreen bitmap matches the device rectangle in size and starts
                            // fully transparent (ARGB 0), so only the page content is blended in
                            // later.
                            bitmap.CreateImage(drawRectInt.Width, drawRectInt.Height, bmpProp);
                            GcD2DBitmapGraphics gBmp = bitmap.CreateGraphics(Color.FromArgb(0));

                            // Subtracting the rectangle origin from the translation maps the
                            // device rectangle's top-left to the bitmap's origin, while scale and
                            // rotation stay the same.
                            System.Numerics.Matrix3x2 mm = m2;
                            mm.M31 -= drawRectInt.X;
                            mm.M32 -= drawRectInt.Y;
                            gBmp.Transform = mm;
                            _page.Draw(gBmp, pageBoundsF, true, true, RenderObject._renderingCache, false, true);
                            gBmp.EndDraw();

                            // remove transform
                            var identity = GrapeCity.Documents.DX.Matrix3x2.Identity;
                            // The bitmap already holds transformed content, so it is placed with a
                            // pure translation to its device position; the original transform is
                            // put back right after.
                            identity.M31 = drawRectInt.X;
                            identity.M32 = drawRectInt.Y;
                            context.SetTransform(identity);

                            context.DrawImage(bitmap.Bitmap, DCGDC.InterpolationMode.Linear, DCGDC.CompositeMode.SourceOver);

                            // undo remove transform
                            context.SetTransform(m);
                        }
                    }
                }
                finally
                {
                    context.NativePointer = IntPtr.Zero;
                    fact.NativePointer = IntPtr.Zero;
                }
            }
            else if (graphics.GraphicsContext == null)
            {
                // Raises resolution until width plus height reaches about 2000 px: bounds 400 by
                // 600 give round(2000/1000)+1 = 3, so a 1200 by 1800 bitmap. Very large bounds
                // round to 0 and get a factor of 1.
                int resMul = (int)Math.Round(2000f / (pageBoundsF.Width + pageBoundsF.Height)) + 1;
                var drawingRect = new RectangleF(0, 0, resMul * pageBoundsF.Width, resMul * pageBoundsF.Height);
                float dpix = 96f, dpiy = 96f;
                using (var gh = GraphicsHolder.FromBitmap())
                {
                    // The bitmap is created with the DPI reported by the graphics holder,
                    // replacing the 96 dpi defaults.
                    dpix = gh.DpiX;
                    dpiy = gh.DpiY;
                }
                using (GcBitmap bmp = new GcBitmap((int)drawingRect.Width, (int)drawingRect.Height, false, dpix, dpiy, false))
                {
                    using (GcBitmapGraphics gg = bmp.CreateGraphics())
                    {
                        using (C1GcGraphics graphics2 = new C1GcGraphics(gg))
                        {
                            // The whole page is drawn into the enlarged rectangle without the
                            // render object's cache, and the bitmap is then stretched down into
                            // the page bounds.
                            _page.Draw(graphics2.GraphicsContext, drawingRect, true, true, null, false, true);
                        }
                    }
                    graphics.DrawImage(bmp, pageBoundsF, drawingRect, ImageAlign.StretchImage, 1f);
                }
            }
            else
                _page.Draw(graphics.GraphicsContext, pageBoundsF, true, true, RenderObject._renderingCache, false, true);

            if (fdp.HighlightingManager != null)
            {
                // Each highlight assigned to this fragment is filled as one path made of one
                // quadrilateral per highlighted line fragment.
                IList<C1FragmentHighlight> hlis = fdp.HighlightingManager.GetFragmentHighlight(this);
                if (hlis != null && hlis.Count >= 0)
                {
                    var block = TextMap;
                    foreach (C1FragmentHighlight hli in hlis)
                    {
                        // The highlight ranges for this fragment are the TextMapFragment objects
                        // returned by GetFragmentRange of the range and found-position classes
                        // below.
                        var fr = (TextMapFragment)hli.Range;
                        using (C1.Win.BeldaTor.Util.IPath path = graphics.CreatePath())
                        {
                            using (C1.Win.BeldaTor.Util.IPathSink sink = path.Open())
                            {
                                foreach (var lf in (List<TextLineFragment>)fr)
                                {
                                    // Corners are traced B, C, D, A and closed, using the text
                                    // map's own coordinates for that line piece.
                                    var q = block.GetCoords(lf);
                                    sink.BeginFigure(q.B.ToInteropPoint(), FigureBegin.Filled);
                                    sink.AddLine(q.C.ToInteropPoint());
                                    sink.AddLine(q.D.ToInteropPoint());
                                    sink.AddLine(q.A.ToInteropPoint());
                                    sink.EndFigure(FigureEnd.Closed);
                                }
                                sink.Close();
                                graphics.FillPath(MakeColorTransparent(hli.Attrs.BackColor), path);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A caret position inside a PDF fragment: the owning fragment, the text-map position, and
        /// caret coordinates in page space and document units.
        /// </summary>
        internal class RenderPdfFragmentPosition : BeldaTorTextPosition
        {
            public RenderPdfFragmentPosition(RenderPdfFragment fr)
            {
                _fragment = fr;
            }

            public RenderPdfFragmentPosition(RenderPdfFragment fr, MapPos mapPos, C1CaretCoords caretCoords)
            {
                _fragment = fr;
                _mapPos = mapPos;
                _coords = caretCoords;
            }

            public override bool Equals(object obj)
            {
                var p2 = obj as RenderPdfFragmentPosition;
                if (p2 is null)
                    return false;
                // Two positions are equal only when they share the same fragment instance, map
                // position and coordinates; the hash XORs exactly those three fields to stay
                // consistent with this.
                return _fragment == p2._fragment && _mapPos.Equals(p2._mapPos) && _coords.Equals(p2._coords);
            }

            public override int GetHashCode()
            {
                return
                    _fragment.GetHashCode() ^
                    _mapPos.GetHashCode() ^
                    _coords.GetHashCode();
            }

            public override RenderFragment RenderFragment
            {
                get
                {
                    return _fragment;
                }
            }

            public override C1CaretCoords PageCoords
            {
                get
                {
                    return _coords;
                }
            }

            internal RenderPdfFragment _fragment;
            internal MapPos _mapPos;
            internal C1CaretCoords _coords;
        }

        /// <summary>
        /// A selection confined to one line of one fragment, stored as a single text-map line
        /// fragment.
        /// </summary>
        internal class RenderPdfRange : BeldaTorRange
        {
            RenderPdfFragmentPosition _start;
            RenderPdfFragmentPosition _end;
            TextMapFragment _textmapFragment;

            private RenderPdfRange()
            { }

            /// <inheritdoc/>
            public override object GetFragmentRange(RenderFragment f)
            {
                // Only the fragment that owns the start position gets the text-map range; any
                // other fragment gets null.
                if (f != _start._fragment)
                {
                    return null;
                }
                return _textmapFragment;
            }

            /// <inheritdoc/>
            public override string GetText()
            {
                // The range holds exactly one line fragment, so index 0 is its whole text.
                return _start._fragment.TextMap.GetText(_textmapFragment[0]);
            }

            /// <inheritdoc/>
            public override void GetPositions(out BeldaTorTextPosition start, out BeldaTorTextPosition end)
            {
                start = _start;
                end = _end;
            }

            /// <summary>
            /// Builds the range from each position's PosInLine. Equal values give null (an empty
            /// range), and the smaller value becomes the start: for a at 7 and b at 3, start is b,
            /// StartIndex 3, Length 4. The line index always comes from a.
            /// </summary>
            public static RenderPdfRange FromTextPositions(RenderPdfFragmentPosition a, RenderPdfFragmentPosition b)
            {
                int aLine = a._mapPos.PosInLine;
                int bLine = b._mapPos.PosInLine;
                if (aLine == bLine)
                {
                    return null;
                }

                RenderPdfRange res = new RenderPdfRange();
                if (aLine > bLine)
                {
                    res._start = b;
                    res._end = a;
                    res._textmapFragment = new TextMapFragment(
                        new TextLineFragment() { LineIndex = a._mapPos.LineIndex, StartIndex = bLine, Length = aLine - bLine });
                }
                else
                {
                    res._start = a;
                    res._end = b;
                    res._textmapFragment = new TextMapFragment(
                        new TextLineFragment() { LineIndex = a._mapPos.LineIndex, StartIndex = aLine, Length = bLine - aLine });
                }
                return res;
            }
        }

        internal class RenderPdfFoundPosition : C1FoundPosition
        {
            private C1Page _p;
            private RenderPdfFragmentPosition _start;
            private RenderPdfFragmentPosition _end;
            private TextMapFragment _textmapFragment;
            private string _searchString;
            private int _positionInSearchString;

            public RenderPdfFoundPosition(
                C1Page p,
                RenderPdfFragmentPosition start,
                RenderPdfFragmentPosition end,
                string searchString,
                int positionInSearchString,
                TextMapFragment tmf)
            {
                _p = p;
                _start = start;
                _end = end;
                _searchString = searchString;
                _positionInSearchString = positionInSearchString;
                _textmapFragment = tmf;
            }

            /// <inheritdoc/>
            public override C1Page GetPage()
            {
                return _p;
            }

            /// <inheritdoc/>
            public override BeldaTorTextPosition GetStart()
            {
                return _start;
            }

            /// <inheritdoc/>
            public override BeldaTorTextPosition GetEnd()
            {
                return _end;
            }

            /// <inheritdoc/>
            public override object GetFragmentRange(RenderFragment f)
            {
                if (_start.RenderFragment != f)
                {
                    return null;
                }
                return _textmapFragment;
            }

            public TextMapFragment Range
            {
                get
                {
                    return _textmapFragment;
                }
            }

            /// <inheritdoc/>
            public override string NearText
            {
                get
                {
                    return _searchString;
                }
            }

            /// <inheritdoc/>
            public override int PositionInNearText
            {
                get
                {
                    return _positionInSearchString;
                }
            }
        }
        /// <summary>
        /// A selection that may span several pages, with one text-map range per PDF fragment and
        /// the concatenated text of all of them.
        /// </summary>
        internal class RenderPdfDocumentRange : BeldaTorRange
        {
            RenderPdfFragmentPosition _start;
            RenderPdfFragmentPosition _end;

            string _text;

            Dictionary<RenderPdfFragment, TextMapFragment> _dict = new Dictionary<RenderPdfFragment, TextMapFragment>();
            private RenderPdfDocumentRange()
            { }

            /// <summary>
            /// Takes the first fragment of the page to be its PDF fragment; the cast throws if it
            /// is another kind.
            /// </summary>
            static RenderPdfFragment getRenderPdfFragment(C1Page p)
            {
                return (RenderPdfFragment)p.Fragments[0];
            }

            /// <inheritdoc/>
            public override object GetFragmentRange(RenderFragment f)
            {
                TextMapFragment range;
                // A direct cast is used, so passing a fragment of another type throws instead of
                // returning null.
                if (_dict.TryGetValue((RenderPdfFragment)f, out range))
                {
                    return range;
                }
                return null;
            }

            /// <inheritdoc/>
            public override void GetPositions(out BeldaTorTextPosition start, out BeldaTorTextPosition end)
            {
                start = _start;
                end = _end;
            }

            /// <inheritdoc/>
            public override string GetText()
            {
                return _text;
            }

            /// <summary>
            /// _start and _end keep the caller's order, because the swap below only reorders local
            /// copies. Across pages, text runs from a's position to the end of a's page, includes
            /// whole pages in between (pages 2 and 5 add pages 3 and 4), and ends at b's position,
            /// all joined with no separator. documentSource is only read for those middle pages.
            /// </summary>
            public static RenderPdfDocumentRange FromTextPositions(RenderPdfFragmentPosition a, RenderPdfFragmentPosition b, C1PdfDocumentSource documentSource)
            {
                RenderPdfDocumentRange res = new RenderPdfDocumentRange();
                res._start = a;
                res._end = b;
                if (a._fragment != b._fragment)
                {
                    if (a._fragment.Page.PageIndex > b._fragment.Page.PageIndex)
                    {
                        Utils.Swap(ref a, ref b);
                    }

                    TextMapFragment tmf;
                    var f = a._fragment;
                    f.TextMap.GetFragmentFromPos(a._mapPos, out tmf, out res._text);
                    res._dict.Add(f, tmf);

                    for (int i = a._fragment.Page.PageIndex + 1; i <= b._fragment.Page.PageIndex - 1; i++)
                    {
                        f = getRenderPdfFragment(documentSource.GetPage(i));
                        string s;
                        f.TextMap.GetFragment(out tmf, out s);
                        res._text += s;
                        res._dict.Add(f, tmf);
                    }

                    f = b._fragment;
                    string s2;
                    f.TextMap.GetFragmentToPos(b._mapPos, out tmf, out s2);
                    res._text += s2;
                    res._dict.Add(f, tmf);
                }
                else
                {
                    // Both positions are in one fragment, so the text map extracts the span
                    // between them directly.
                    var f = a._fragment;
                    TextMapFragment tmf;
                    f.TextMap.GetFragment(a._mapPos, b._mapPos, out tmf, out res._text);
                    res._dict.Add(f, tmf);
                }
                return res;
            }

            /// <summary>
            /// Selects the whole page, with start and end at the text nearest its top-left and
            /// bottom-right corners; returns null if either corner finds no text.
            /// </summary>
            public static RenderPdfDocumentRange FromPage(C1Page page)
            {
                var fr = getRenderPdfFragment(page);
                var p1 = fr.GetTopLeftChildrenTextPosition();
                if (p1 == null)
                {
                    return null;
                }

                var p2 = fr.GetBottomRightChildrenTextPosition();
                if (p2 == null)
                {
                    return null;
                }

                RenderPdfDocumentRange dr = new RenderPdfDocumentRange();
                dr._start = p1;
                dr._end = p2;

                TextMapFragment tmf;
                fr.TextMap.GetFragment(out tmf, out dr._text);
                dr._dict.Add(fr, tmf);
                return dr;
            }

            /// <summary>
            /// Scans forward for the first page with text and backward for the last, then adds the
            /// full text of every page between them, including pages with no text. Returns null
            /// when no page has any text.
            /// </summary>
            public static RenderPdfDocumentRange FromAllDocument(C1PdfDocumentSource documentSource)
            {
                int pageCount = documentSource.PageCount;
                RenderPdfFragmentPosition startPos = null;
                for (int i = 0; i < pageCount && startPos == null; i++)
                {
                    startPos = getRenderPdfFragment(documentSource.GetPage(i)).GetTopLeftChildrenTextPosition();
                }
                if (startPos == null)
                {
                    return null;
                }

                RenderPdfFragmentPosition endPos = null;
                for (int i = pageCount - 1; i >= 0 && endPos == null; i--)
                {
                    endPos = getRenderPdfFragment(documentSource.GetPage(i)).GetBottomRightChildrenTextPosition();
                }
                if (endPos == null)
                {
                    return null;
                }

                RenderPdfDocumentRange res = new RenderPdfDocumentRange();
                res._start = startPos;
                res._end = endPos;

                for (int i = startPos._fragment.Page.PageIndex; i <= endPos._fragment.Page.PageIndex; i++)
                {
                    var fr = getRenderPdfFragment(documentSource.GetPage(i));

                    TextMapFragment tmf;
                    string text;
                    fr.TextMap.GetFragment(out tmf, out text);
                    res._dict.Add(fr, tmf);
                    res._text += text;
                }
                return res;
            }
        }
        /// <summary>
        /// Like the hit test in CalcHitTest but without a visible-area clip: returns null for an
        /// empty text map, zero-size bounds, or a point no line matches.
        /// </summary>
        BeldaTorTextPosition IC1TextFragment.GetNearestTextPosition(IC1TextMeasurementContext mtc,
    Point ptPage, double xOffs, double yOffs)
        {
            var tm = TextMap;
            if (tm.Count <= 0)
            {
                return null;
            }

            Rect r = GetContentBounds();
            if (r.Width <= 0 || r.Height <= 0)
            {
                return null;
            }
            r.X += xOffs;
            r.Y += yOffs;

            UnitTypeEnum un = Document.MeasurementUnits;
            Rect r2 = MultiplyBounds(r, un);
            Point pageP = MultiplyPoint(ptPage, un);

            BeldaTorTextPosition res;

            GrapeCity.Documents.Pdf.TextMap.HitTestInfo hti = tm.HitTest(
                (float)(pageP.X - r2.X),
                (float)(pageP.Y - r2.Y));

            if (hti.Pos.LineIndex < 0)
            {
                res = null;
            }
            else
            {
                C1CaretCoords coords = DivideCoords(hti.ToCaretCoords(), un);
                coords.Offset(r.X, r.Y);
                res = new RenderPdfFragmentPosition(this, hti.Pos, coords);
            }
            return res;
        }

        /// <summary>
        /// Both positions must belong to this same PDF fragment; a same-line pair becomes a
        /// one-line range, and anything else becomes a document range whose source is never read
        /// because no middle pages exist.
        /// </summary>
        BeldaTorRange IC1TextFragment.ConstructRangeFromPositions(BeldaTorTextPosition pos1, BeldaTorTextPosition pos2, IC1TextMeasurementContext mtc)
        {
            RenderPdfFragmentPosition posP = pos1 as RenderPdfFragmentPosition;
            RenderPdfFragmentPosition posP2 = pos2 as RenderPdfFragmentPosition;

            if (posP == null || posP2 == null || posP._fragment != posP2._fragment)
            {
                return null;
            }

            if (posP._mapPos.LineIndex == posP2._mapPos.LineIndex)
            {
                return RenderPdfRange.FromTextPositions(posP, posP2);
            }
            else
            {
                return RenderPdfDocumentRange.FromTextPositions(posP, posP2, null);
            }
        }

        /// <summary>
        /// Despite the name, this asks the text map for the word at the position: l is its first
        /// character, cnt its length and q its quadrilateral. Start and end carets are placed at
        /// its leading and trailing edges and offset by the fragment's position on the page.
        /// </summary>
        BeldaTorRange IC1TextFragment.GetLineRange(BeldaTorTextPosition pos, IC1TextMeasurementContext mtc)
        {
            RenderPdfFragmentPosition posP = pos as RenderPdfFragmentPosition;
            if (posP == null || posP._fragment != this)
            {
                return null;
            }
            int l, cnt;
            Quadrilateral q;
            TextMap.GetWord(posP._mapPos, out l, out cnt, out q);

            UnitTypeEnum un = Document.MeasurementUnits;
            var offset = GetTopLeftChildrenOffsetRelativeToPage();

            RenderPdfFragmentPosition pdfpos1 = new RenderPdfFragmentPosition(this);
            pdfpos1._mapPos = new MapPos() { LineIndex = posP._mapPos.LineIndex, CharIndex = l, IsTrailing = false };
            pdfpos1._coords = ConstructCoords(q.B.ToInteropPoint(), q.A.ToInteropPoint(), un);
            pdfpos1._coords.Offset(offset.X, offset.Y);

            RenderPdfFragmentPosition pdfpos2 = new RenderPdfFragmentPosition(this);
            // The last character of the word is at l plus cnt minus 1, so the caret sits at its
            // trailing side.
            pdfpos2._mapPos = new MapPos() { LineIndex = posP._mapPos.LineIndex, CharIndex = l + cnt - 1, IsTrailing = true };
            pdfpos2._coords = ConstructCoords(q.C.ToInteropPoint(), q.D.ToInteropPoint(), un);
            pdfpos2._coords.Offset(offset.X, offset.Y);

            return RenderPdfRange.FromTextPositions(pdfpos1, pdfpos2);
        }

        void IC1TextFragment.AddSelectionLikes(IC1TextSelectionBuilder builder)
        {
            // Selection-like marking is not available for PDF fragments; both members throw
            // NotSupportedException.
            throw new NotSupportedException();
        }

        void IC1TextFragment.RemoveSelectionLikes(IC1TextSelectionBuilder builder)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reports each match through the callback as a found position running from the leading
        /// edge of its first character to the trailing edge of its last. It returns the first line
        /// fragment of every match, or null when there are no matches.
        /// </summary>
        object IC1TextFragment.FindText(
            IC1TextMeasurementContext mtc,
            C1FindTextParams findParams,
            FindTextCallback callback)
        {
            TextMapFragment res = new TextMapFragment();
            var un = Document.MeasurementUnits;
            var _offset = GetTopLeftChildrenOffsetRelativeToPage();
            // The search runs at 96 dpi so that the match bounds line up with the text map's
            // coordinates.
            GrapeCity.Documents.Pdf.FindTextParams findParams1 = new GrapeCity.Documents.Pdf.FindTextParams(findParams.Text, findParams.WholeWord, findParams.MatchCase, 96f, 96f, true, false);
            TextMap.FindText(findParams1,
                fp =>
                {
                    // A match can cover several lines: the first and last line fragments and
                    // bounds give the start and end carets.
                    var l1 = fp.TextMapFragment[0];
                    var l2 = fp.TextMapFragment[fp.TextMapFragment.Count - 1];
                    var q1 = fp.Bounds[0];
                    var q2 = fp.Bounds[fp.Bounds.Length - 1];

                    // unit conversion
                    var cc1 = ConstructCoords(q1.B.ToInteropPoint(), q1.A.ToInteropPoint(), un);
                    var cc2 = ConstructCoords(q2.C.ToInteropPoint(), q2.D.ToInteropPoint(), un);
                    cc1.Offset(_offset.X, _offset.Y);
                    cc2.Offset(_offset.X, _offset.Y);

                    RenderPdfFragmentPosition pdfPos1 = new RenderPdfFragmentPosition(this);
                    pdfPos1._mapPos = new MapPos() { LineIndex = l1.LineIndex, CharIndex = l1.StartIndex, IsTrailing = false };
                    pdfPos1._coords = cc1;

                    RenderPdfFragmentPosition pdfPos2 = new RenderPdfFragmentPosition(this);
                    pdfPos2._mapPos = new MapPos() { LineIndex = l2.LineIndex, CharIndex = l2.StartIndex + l2.Length - 1, IsTrailing = true };
                    pdfPos2._coords = cc2;

                    RenderPdfFoundPosition found = new RenderPdfFoundPosition(
                        Page,
                        pdfPos1,
                        pdfPos2,
                        fp.NearText,
                        fp.PositionInNearText,
                        fp.TextMapFragment);
                    callback(found);
                    // Only the first line piece of each match is added to the aggregate result,
                    // while the found position keeps the full fragment.
                    res.Add(found.Range[0]);
                });
            if (res.Count <= 0)
            {
                return null;
            }
            return res;
        }
    }
}
