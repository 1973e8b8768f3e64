/*
 * Draws chart point markers with GDI+, and supplies design-time type converters, a drop-down enum
 * editor and an XML save and load base for chart objects. Marker keeps a lazily built brush and
 * pens plus a cached array of vertex offsets around the origin. On each Draw call, the shape's
 * method calls Prepare to create any missing GDI objects and to transform the centre, builds the
 * offsets once, then shifts them to the rounded centre. Property setters discard only the cached
 * pieces their change makes stale, and ReleaseResources disposes whatever remains. The converters
 * read TypeDescriptor property lists to hide properties or to read and write "Name=value" strings,
 * and ChartSerializable round-trips itself through ChartSerializer and a memory stream.
 */
#region Using directives

using System;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Reflection;
using System.Security.Cryptography;
using System.Drawing.Drawing2D;
using System.Windows.Forms.Design;
using System.Globalization;
using C1.Win.C1ChartBase;
#endregion

#region Marker

/// <summary>
/// Draws one symbol centred on a point. Its colour, outline, size, shape and transform are set
/// once, and the GDI objects and geometry are reused across many Draw calls.
/// </summary>
internal class Marker
{
    /// <summary>
    /// Private clone of the caller's matrix. Prepare applies it only to the centre point, so the
    /// marker moves with the transform but its shape is never rotated or scaled by it.
    /// </summary>
    private Matrix	 mTrans;
    private Color	mColor;
    /// <summary>
    /// mSizeMax is the extent reported by TotalSize. It equals mSize until a draw method rebuilds
    /// the geometry and adds half the fill pen's width.
    /// </summary>
    private int		mSize, mSizeMax;
    private SymbolShape mType;
    /// <summary>
    /// mBrush and mPen1 are built from mColor on the first Prepare. mPen1's width is derived from
    /// mSize.
    /// </summary>
    private Brush	mBrush = null;
    private Pen		mPen1 = null;
    /// <summary>
    /// Outline pen. Prepare creates it only when OutlineColor is not empty, and the draw methods
    /// branch on whether it exists.
    /// </summary>
    private Pen		mPen = null;
    /// <summary>
    /// Offsets from the marker centre for the current shape and size. Null means the next draw
    /// rebuilds them, and each setter that changes the geometry resets it.
    /// </summary>
    private Point[]	mArr = null;

    /// <summary>
    /// Geometric factors. The drawing code below writes the same one-over-root-two,
    /// one-over-root-three and one-third values as literals.
    /// </summary>
    private const float Sqrt2 = 1.4142135f;
    private const float InvSqrt2 = 0.70710677f;
    private const float Sqrt3 = 1.7320508f;
    private const float InvSqrt3 = 0.57735026f;
    private const float OneThird = 0.33333334f;

    /// <summary>
    /// Clones the matrix so that later changes to, or disposal of, the caller's matrix do not reach
    /// this marker; null leaves the marker untransformed. mSizeMax starts equal to the size until
    /// geometry is built.
    /// </summary>
    private void Init(SymbolShape aType, Color aColor, int aSize, Matrix aTrans)
    {
        mType = aType;
        mColor = aColor;
        mSize = aSize;
        mSizeMax = mSize;
        if (aTrans == null) 
            mTrans = null;
        else
            mTrans = (Matrix)aTrans.Clone();
    }

    /// <summary>
    /// Disposes and nulls each GDI object. Prepare recreates the brush and pens when they are null,
    /// so the marker can still draw after this call, but without its transform.
    /// </summary>
    public void ReleaseResources()
    {
        if (mTrans != null)
        {
            mTrans.Dispose();
            mTrans = null;
        }
		if (mBrush != null)
		{
			mBrush.Dispose();
			mBrush = null;
		}

			
        if (mPen1 != null)
        {
            mPen1.Dispose();
            mPen1 = null;
        }
        if (mPen != null)
        {
            mPen.Dispose();
            mPen = null;
        }
    }

    /// <summary>
    /// An empty line colour means no outline pen is created; the outline width defaults to one
    /// pixel.
    /// </summary>
    private Color mLineColor = Color.Empty;
    private int	 mLineWidth = 1;

    /// <summary>
    /// Shape None with size 0 makes Prepare return false, so Draw paints nothing until Shape and
    /// Size are set.
    /// </summary>
    public Marker()
    {
        Init(SymbolShape.None, Color.Black, 0, null);
    }

    public Marker(SymbolShape aType, Color aColor, int aSize)
    {
        Init(aType, aColor, aSize, null);
    }

    public Marker(SymbolShape aType, Color aColor, int aSize, Matrix aTrans)
    {
        Init(aType, aColor, aSize, aTrans);
    }

    /// <summary>
    /// Helpers that turn computed float and double extents into whole pixels through ChartMath; the
    /// geometry and TotalSize depend on them.
    /// </summary>
    internal int SingleToPixels(float aVal)
    {
        return ChartMath.TruncateSingle(aVal);
    }

    internal int DoubleToPixels(double aVal)
    {
        return ChartMath.TruncateDouble(aVal);
    }


    public Color MarkerColor
    {
        get { return mColor; }
        set
        {
            // Only a real colour change discards the brush and fill pen, so setting the same
            // colour again keeps the GDI objects. Prepare rebuilds both with the new colour on the
            // next draw. mArr is kept because the offsets do not depend on colour.
            if (!mColor.Equals(value))
            {
                if (mBrush != null)
                {
                    mBrush.Dispose();
                    mBrush = null;
                }
                if (mPen1 != null)
                {
                    mPen1.Dispose();
                    mPen1 = null;
                }
            }
            mColor = value;
        }
    }

    public Color OutlineColor
    {
        get { return mLineColor; }
        set
        {
            // The outline pen is dropped only when the colour actually changes; Prepare then
            // recreates it from the stored colour and width, or skips it if the new colour is
            // empty.
            if (!mLineColor.Equals(value) && (mPen != null))
            {
                mPen.Dispose();
                mPen = null;
            }
            mLineColor = value;
        }
    }

    public int OutlineWidth
    {
        get { return mLineWidth; }
        set
        {
            // A width change is applied in place to an existing outline pen rather than recreating
            // it. If no pen exists yet, Prepare uses the stored width.
            if ((mLineWidth != value) && (mPen != null))
                mPen.Width = value;
            mLineWidth = value;
        }
    }

    public int Size
    {
        get { return mSize; }
        set
        {
            // A size change drops the offsets and also mPen1, because Prepare derives the fill
            // pen's width from the size.
            if (mSize != value)
            {
                mArr = null;
                if (mPen1 != null)
                {
                    mPen1.Dispose();
                    mPen1 = null;
                }
            }
            mSize = value;
            // TotalSize reports the raw size until the next draw recomputes the extent with the
            // stroke included.
            mSizeMax = mSize;
        }
    }

    public SymbolShape Shape
    {
        get { return mType; }
        set
        {
            // Each shape lays out mArr differently, so a shape change forces the next draw to
            // rebuild it. This includes switching between upright and inverted triangles.
            if (mType != value)
                mArr = null;
            mType = value;
        }
    }

    public Matrix Transform
    {
        get { return mTrans; }
        set
        {
            // The matrix is cloned as in Init; null turns the transform off.
            if (value == null)
                mTrans = null;
            else
                mTrans = (Matrix)value.Clone();
            // Clearing the offsets forces a rebuild on the next draw, although the offsets
            // themselves are computed without the matrix.
            mArr = null;
        }
    }


    /// <summary>
    /// Returns false for shape None or size 0, and every draw method then paints nothing. The fill
    /// pen is one pixel wide below size 10 and a tenth of the size above that: size 9 gives 1, size
    /// 25 gives 2, and size 40 gives 4.
    /// </summary>
    private bool Prepare(ref PointF aPt)
    {
        if ((mType == SymbolShape.None) || (mSize == 0))
            return false;

        if (mPen1 == null)
        {
            int li = (mSize < 10) ? 1 : mSize / 10;
            mPen1 = new Pen(mColor, li);
        }
        if (mBrush == null)
            mBrush = new SolidBrush(mColor);
        if (!mLineColor.IsEmpty)
        {
            if (mPen == null)
                mPen = new Pen(mLineColor, mLineWidth);
        }
        // TransformPoints works on arrays, so the single centre is wrapped, transformed and
        // written back through the ref parameter for the caller's drawing.
        if (mTrans != null)
        {
            PointF[] aPts = new PointF[] { aPt };
            mTrans.TransformPoints(aPts);
            aPt = aPts[0];
        }
        return true;
    }

    /// <summary>
    /// Requires mArr to be built. It works on a clone so the cached offsets stay centred on the
    /// origin. The centre is rounded per axis: (10.6, 3.4) becomes (11, 3), so the offset (0, -4)
    /// lands at (11, -1).
    /// </summary>
    private Point[] PreparePoints(PointF aPt)
    {
        Point[] arr;
        int i;
        arr = (Point[])mArr.Clone();
        for (i = 0; i < arr.Length; i++)
        {
            arr[i].X += (int)(Math.Round(aPt.X, 0));
            arr[i].Y += (int)(Math.Round(aPt.Y, 0));
        }
        return arr;
    }

    internal void DrawCircle(Graphics g, PointF aPt, bool aFill)
    {
        if (Prepare(ref aPt))
        {
            int lx, ly;
            if (mArr == null)
            {
                int lr;
                // Half size rounded up: size 7 and size 8 both give 4. The array holds the
                // top-left offset and then the width and height, not a second corner, so size 7
                // gives (-4,-4) and an 8 by 8 box.
                lr = (mSize + 1) >> 1;
                mArr = new Point[] { new Point(-lr, -lr),
									   new Point(lr + lr, lr + lr) };
                // The extent is the full box plus half the fill stroke as converted by
                // SingleToPixels; for size 7 the box part is 8.
                mSizeMax = 2 * lr + SingleToPixels(mPen1.Width / 2f);
            }
            lx = (int)(Math.Round(aPt.X, 0));
            ly = (int)(Math.Round(aPt.Y, 0));
            // Without an outline, the thin marker-colour stroke is drawn before the fill, so the
            // fill covers its inner half. With an outline, the fill goes first and the outline
            // pen, set to Outset, strokes outside the edge. Its alignment is restored to Center
            // because the same pen is reused by the line-shaped markers.
            if (mPen == null)
                g.DrawEllipse(mPen1, mArr[0].X + lx, mArr[0].Y + ly, mArr[1].X, mArr[1].Y);
            if (aFill)
                g.FillEllipse(mBrush, mArr[0].X + lx, mArr[0].Y + ly, mArr[1].X, mArr[1].Y);
            if (mPen != null)
            {
                mPen.Alignment = PenAlignment.Outset;
                g.DrawEllipse(mPen, mArr[0].X + lx, mArr[0].Y + ly, mArr[1].X, mArr[1].Y);
                mPen.Alignment = PenAlignment.Center;
            }
        }
    }

    internal void DrawSquare(Graphics g, PointF aPt, bool aFill)
    {
        if (Prepare(ref aPt))
        {
            int lx, ly;
            if (mArr == null)
            {
                int lr;
                // The square uses the circle's layout: the rectangle is the circle's bounding box,
                // with top-left offset and width and height.
                lr = (mSize + 1) >> 1;
                mArr = new Point[] { new Point(-lr, -lr),
									   new Point(lr + lr, lr + lr) };
                mSizeMax = 2 * lr + SingleToPixels(mPen1.Width / 2f);
            }
            lx = (int)(Math.Round(aPt.X, 0));
            ly = (int)(Math.Round(aPt.Y, 0));
            if (mPen == null)
                g.DrawRectangle(mPen1, mArr[0].X + lx, mArr[0].Y + ly, mArr[1].X, mArr[1].Y);
            if (aFill)
                g.FillRectangle(mBrush, mArr[0].X + lx, mArr[0].Y + ly, mArr[1].X, mArr[1].Y);
            if (mPen != null)
            {
                mPen.Alignment = PenAlignment.Outset;
                g.DrawRectangle(mPen, mArr[0].X + lx, mArr[0].Y + ly, mArr[1].X, mArr[1].Y);
                mPen.Alignment = PenAlignment.Center;
            }
        }
    }

    internal void DrawDiamond(Graphics g, PointF aPt, bool aFill)
    {
        if (Prepare(ref aPt))
        {
            Point[] larr;
            if (mArr == null)
            {
                int lr;
                // Vertices sit at plus or minus lr on each axis, giving a diamond 2*lr wide and
                // high; size 7 gives (0,-4), (4,0), (0,4) and (-4,0).
                lr = (mSize + 1) >> 1;
                mArr = new Point[] {	new Point(0, -lr),
										new Point(lr, 0),
										new Point(0, lr),
										new Point(-lr, 0)};
                mSizeMax = 2 * lr + SingleToPixels(mPen1.Width / 2f);
            }
            larr = PreparePoints(aPt);
            if (mPen == null)
                g.DrawPolygon(mPen1, larr);
            if (aFill)
                g.FillPolygon(mBrush, larr);
            if (mPen != null)
            {
                mPen.Alignment = PenAlignment.Outset;
                g.DrawPolygon(mPen, larr);
                mPen.Alignment = PenAlignment.Center;
            }
        }
    }


    internal void DrawVerticalLine(Graphics g, PointF aPt)
    {
        if (Prepare(ref aPt))
        {
            if (mArr == null)
            {
                int lr;
                lr = (mSize + 1) >> 1;
                mArr = new Point[]{new Point(0, -lr),
									 new Point(0, lr)};
                mSizeMax = 2 * lr + SingleToPixels(mPen1.Width / 2f);
            }
            Point[] larr = PreparePoints(aPt);
            // With an outline, a wide outline stroke is drawn first and the marker-colour line is
            // then laid over it with square caps, so both extend equally past the endpoints.
            if (mPen != null)
            {
                DrawOutlineLines(g, larr);
                DrawBorderLines(g, larr);
            }
            else
                g.DrawLines(mPen1, larr);
        }
    }

    internal void DrawHorizontalLine(Graphics g, PointF aPt)
    {
        if (Prepare(ref aPt))
        {
            if (mArr == null)
            {
                // Same half-size rule as the vertical line, laid along the x axis instead.
                int lr = (mSize + 1) >> 1;
                mArr = new Point[]{new Point(-lr, 0),
									 new Point(lr, 0)};
                mSizeMax = 2 * lr + SingleToPixels(mPen1.Width / 2f);
            }
            Point[] larr = PreparePoints(aPt);
            if (mPen != null)
            {
                DrawOutlineLines(g, larr);
                DrawBorderLines(g, larr);
            }
            else
                g.DrawLines(mPen1, larr);
        }
    }

    internal void DrawPlus(Graphics g, PointF aPt)
    {
        if (Prepare(ref aPt))
        {
            if (mArr == null)
            {
                int lr;
                lr = (mSize + 1) >> 1;
                // The points form two pairs: 0 and 1 are the horizontal arm, and 2 and 3 are the
                // vertical arm.
                mArr = new Point[]{new Point(-lr, 0),
									 new Point(lr, 0),
									 new Point(0, -lr),
									 new Point(0, lr)};
                mSizeMax = 2 * lr + SingleToPixels(mPen1.Width / 2f);
            }
            Point[] larr = PreparePoints(aPt);
            if (mPen != null)
            {
                // Outline segments go first so the coloured arms cover their centres. Square caps
                // on mPen1 extend each arm to match the outline's square caps. The caps are reset
                // to Flat because mPen1 also strokes polygons and circles.
                DrawOutlineSegment(g, larr[0], larr[1]);
                DrawOutlineSegment(g, larr[2], larr[3]);
                mPen1.StartCap = System.Drawing.Drawing2D.LineCap.Square;
                mPen1.EndCap = System.Drawing.Drawing2D.LineCap.Square;
                g.DrawLine(mPen1, larr[0], larr[1]);
                g.DrawLine(mPen1, larr[2], larr[3]);
                mPen1.StartCap = System.Drawing.Drawing2D.LineCap.Flat;
                mPen1.EndCap = System.Drawing.Drawing2D.LineCap.Flat;
            }
            else
            {
                g.DrawLine(mPen1, larr[0], larr[1]);
                g.DrawLine(mPen1, larr[2], larr[3]);
            }
        }
    }

    internal void DrawX(Graphics g, PointF aPt)
    {
        if (Prepare(ref aPt))
        {
            if (mArr == null)
            {
                // The half size is scaled by the one-over-root-two factor so each diagonal arm
                // reaches about lr from the centre. For size 10, lr is 5, and 5 × 0.7071 ≈ 3.54 is
                // cast down to 3, giving endpoints at (±3, ±3).
                int lr = (int)(((mSize + 1) >> 1) * 0.70710677f);
                mArr = new Point[]{
									 new Point(-lr, -lr),
									 new Point(lr, lr),
									 new Point(-lr, lr),
									 new Point(lr, -lr)};
                // The extent uses the scaled value, so an X reports less than a plus of the same
                // size: 6 against 10 for size 10, before the stroke is added.
                mSizeMax = 2 * lr + SingleToPixels(mPen1.Width / 2f);
            }
            Point[] larr = PreparePoints(aPt);
            if (mPen != null)
            {
                DrawOutlineSegment(g, larr[0], larr[1]);
                DrawOutlineSegment(g, larr[2], larr[3]);
                mPen1.StartCap = System.Drawing.Drawing2D.LineCap.Square;
                mPen1.EndCap = System.Drawing.Drawing2D.LineCap.Square;
                g.DrawLine(mPen1, larr[0], larr[1]);
                g.DrawLine(mPen1, larr[2], larr[3]);
                mPen1.StartCap = System.Drawing.Drawing2D.LineCap.Flat;
                mPen1.EndCap = System.Drawing.Drawing2D.LineCap.Flat;
            }
            else
            {
                g.DrawLine(mPen1, larr[0], larr[1]);
                g.DrawLine(mPen1, larr[2], larr[3]);
            }
        }
    }

    internal void DrawAsterisk(Graphics g, PointF aPt)
    {
        if (Prepare(ref aPt))
        {
            if (mArr == null)
            {
                int lr;
                lr = (mSize + 1) >> 1;
                // The cross arms keep the full half size, while the diagonals use the scaled value
                // so all eight arms have similar lengths. The extent is taken from the unscaled
                // cross.
                int lr1 = SingleToPixels(lr * 0.70710677f);
                mArr = new Point[]{
									 //Cross
									 new Point(-lr, 0),
									 new Point(lr, 0),
									 new Point(0, -lr),
									 new Point(0, lr),
									 //X
									 new Point(-lr1, -lr1),
									 new Point(lr1, lr1),
									 new Point(-lr1, lr1),
									 new Point(lr1, -lr1)};
                mSizeMax = 2 * lr + SingleToPixels(mPen1.Width / 2f);
            }
            Point[] larr = PreparePoints(aPt);
            if (mPen != null)
            {
                // All four outline segments are drawn before any coloured arm, so no later outline
                // covers an arm already drawn.
                DrawOutlineSegment(g, larr[0], larr[1]);
                DrawOutlineSegment(g, larr[2], larr[3]);
                DrawOutlineSegment(g, larr[4], larr[5]);
                DrawOutlineSegment(g, larr[6], larr[7]);
                mPen1.StartCap = System.Drawing.Drawing2D.LineCap.Square;
                mPen1.EndCap = System.Drawing.Drawing2D.LineCap.Square;
                g.DrawLine(mPen1, larr[0], larr[1]);
                g.DrawLine(mPen1, larr[2], larr[3]);
                g.DrawLine(mPen1, larr[4], larr[5]);
                g.DrawLine(mPen1, larr[6], larr[7]);
                mPen1.StartCap = System.Drawing.Drawing2D.LineCap.Flat;
                mPen1.EndCap = System.Drawing.Drawing2D.LineCap.Flat;
            }
            else
            {
                g.DrawLine(mPen1, larr[0], larr[1]);
                g.DrawLine(mPen1, larr[2], larr[3]);
                g.DrawLine(mPen1, larr[4], larr[5]);
                g.DrawLine(mPen1, larr[6], larr[7]);
            }
        }
    }

    internal void DrawTriangle(Graphics g, PointF aPt, bool aFill, bool inverted)
    {
        if (Prepare(ref aPt))
        {
            Point[] larr;
            if (mArr == null)
            {
                int li13Power;
                int li16Root3Pover;
                // t is a third of the size and the half base is size over root three; 0.5 is added
                // before conversion. With the apex at -2t and the base at +t, the centroid sits on
                // the point. For size 9 the raw values are 3.5 and about 5.70. Negating t for the
                // inverted case moves the apex below the centre.
                li13Power = DoubleToPixels(mSize * 0.33333334f + 0.5);
                li16Root3Pover = DoubleToPixels(mSize * 0.57735026f + 0.5);
                if (inverted)
                    li13Power = -li13Power;
                mArr = new Point[]{new Point(0, -(li13Power + li13Power)),
						new Point(li16Root3Pover, li13Power),
						new Point(-li16Root3Pover, li13Power)};
                // Uses the magnitude of the one-third value, so inverted and upright triangles
                // report the same extent.
                mSizeMax = 3 * Math.Abs(li13Power) + SingleToPixels(mPen1.Width / 2f);
            }
            // Polygon vertices are shifted to the rounded centre and drawn with the same stroke,
            // fill and outline order as the circle.
            larr = PreparePoints(aPt);
            if (mPen == null)
                g.DrawPolygon(mPen1, larr);
            if (aFill)
                g.FillPolygon(mBrush, larr);
            if (mPen != null)
            {
                mPen.Alignment = PenAlignment.Outset;
                g.DrawPolygon(mPen, larr);
                mPen.Alignment = PenAlignment.Center;
            }
        }
    }

    /// <summary>
    /// Valid as a full extent only after at least one draw has built the geometry; until then it
    /// equals Size.
    /// </summary>
    internal int TotalSize
    {
        get
        {
            return mSizeMax;
        }
    }

    /// <summary>
    /// The stored outline width is capped at the marker size, and this permanently changes
    /// mLineWidth.
    /// </summary>
    public void Draw(Graphics g, PointF aPt)
    {
        if (mLineWidth > mSize)
            mLineWidth = mSize;
        // Shapes without a case, including None, draw nothing. Open variants pass false for
        // filling, and the triangle cases also pass the inverted flag.
        switch (mType)
        {
            case SymbolShape.Square:
                DrawSquare(g, aPt, true);
                break;
            case SymbolShape.Circle:
                DrawCircle(g, aPt, true);
                break;
            case SymbolShape.OpenCircle:
                DrawCircle(g, aPt, false);
                break;
            case SymbolShape.Triangle:
                DrawTriangle(g, aPt, true, false);
                break;
            case SymbolShape.InvertedTriangle:
                DrawTriangle(g, aPt, true, true);
                break;
            case SymbolShape.OpenTriangle:
                DrawTriangle(g, aPt, false, false);
                break;
            case SymbolShape.OpenInvertedTriangle:
                DrawTriangle(g, aPt, false, true);
                break;
            case SymbolShape.OpenSquare:
                DrawSquare(g, aPt, false);
                break;
            case SymbolShape.Asterisk:
                DrawAsterisk(g, aPt);
                break;
            case SymbolShape.OpenDiamond:
                DrawDiamond(g, aPt, false);
                break;
            case SymbolShape.Diamond:
                DrawDiamond(g, aPt, true);
                break;
            case SymbolShape.VerticalLine:
                DrawVerticalLine(g, aPt);
                break;
            case SymbolShape.HorizontalLine:
                DrawHorizontalLine(g, aPt);
                break;
            case SymbolShape.Plus:
                DrawPlus(g, aPt);
                break;
            case SymbolShape.X:
                DrawX(g, aPt);
                break;
        }
    }

    /// <summary>
    /// Draws the marker at the specified screen coordinates using specified context.
    /// </summary>
    /// <param name="g">Graphics that allows to draw the marker.</param>
    /// <param name="pt">Coordinates of the location where the marker need to be drawn.</param>
    public void DrawAtPoint(Graphics g, Point pt)
    {
        // The integer position is widened to floats; Prepare may still move it through the
        // marker's transform.
        PointF lPt = new PointF(pt.X, pt.Y);
        Draw(g, lPt);
    }

    #region Image2D

    /// <summary>
    /// Strokes an outline wide enough to show lWidth pixels on each side of the fill pen: an
    /// outline width of 2 over a 1-pixel fill pen gives 5. The width and caps are restored
    /// afterwards because the pen is kept for later draws.
    /// </summary>
    internal void DrawOutlineLines(Graphics g, Point[] pts)
    {
		float lWidth = mPen.Width;
        mPen.StartCap = LineCap.Square;
        mPen.EndCap = LineCap.Square;
        mPen.Width = lWidth * 2 + mPen1.Width;
        g.DrawLines(mPen, pts);
		mPen.Width = lWidth;
        mPen.StartCap = LineCap.Flat;
        mPen.EndCap = LineCap.Flat;
    }

    /// <summary>
    /// Wraps two endpoints as a two-point polyline so segments share the outline logic.
    /// </summary>
    internal void DrawOutlineSegment(Graphics g, Point pt1, Point pt2)
    {
        DrawOutlineLines(g, new Point[] { pt1, pt2 });
    }

    /// <summary>
    /// Draws the marker-colour line over an outline with square caps, so its ends line up with the
    /// outline's square caps. The caps go back to Flat for the polygon shapes.
    /// </summary>
    internal void DrawBorderLines(Graphics g, Point[] pts)
    {
        mPen1.StartCap = LineCap.Square;
        mPen1.EndCap = LineCap.Square;
        g.DrawLines(mPen1, pts);
        mPen1.StartCap = LineCap.Flat;
        mPen1.EndCap = LineCap.Flat;
    }

    /// <summary>
    /// Same two-point wrapping as DrawOutlineSegment, for the marker-colour stroke.
    /// </summary>
    internal void DrawBorderSegment(Graphics g, Point pt1, Point pt2)
    {
        DrawBorderLines(g, new Point[] { pt1, pt2 });
    }

    #endregion
}

#endregion

namespace C1.Win.C1ChartBase
{
    #region Converters
    /// <summary>
    /// Base class for all Ctrl Type converters.
    /// </summary>
    public class c1ChartTypeConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Overriden. Returns whether this converter can convert from given type.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Refusing string in both directions means a property grid shows no editable text for
            // the value, only its expandable child properties.
            if (sourceType.Equals(typeof(string)))
                return false;
            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Overriden. Returns whether this converter can convert the object to the specified type.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type type)
        {
            if (type.Equals(typeof(string)))
                return false;
            return base.CanConvertTo(context, type);
        }

        /// <summary>
        /// Returns indication whether the specified set of attributes qualify as browsable or not.
        /// </summary>
        protected internal virtual bool isBrowsable(ITypeDescriptorContext context, Attribute[] attrs)
        {
            // Returns true only when both the context and the attributes are non-null and at least
            // one BrowsableAttribute in the array is true. An empty array or other attribute types
            // give false.
            bool b = false;
            if (context != null && attrs != null)
            {
                foreach (Attribute a in attrs)
                {
                    if ((a is BrowsableAttribute) && ((BrowsableAttribute)a).Browsable)
                    {
                        b = true;
                        break;
                    }
                }
            }

            return b;
        }
    }

    /// <summary>
    /// Extends the c1ChartTypeConverter to be able to supply Browsable property descriptors
    /// depending on a Property the class being described has.
    /// The class being described should have method 'GetHiddenProperties' that returns names of properties decorated
    /// with Browsable(false) attribute.
    /// </summary>
    public class HiddenPropsTypeConverter : c1ChartTypeConverter
    {
        /// <summary>
        /// Overrides GetProperties to return only those properties not returned by the GetHiddenProperties method
        /// of the class being described.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value,
            Attribute[] attrs)
        {
            // Filtering happens only in a browsable context. The lookup finds a public or
            // non-public instance method by name on the value's runtime type.
            if (isBrowsable(context, attrs) && value != null)
            {
                BindingFlags fl = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
                Type t = value.GetType();
                MethodInfo mi = t.GetMethod("GetHiddenProperties", fl);

                // A missing method, a return type other than string[], or a null or empty list all
                // fall back to the base property list unchanged.
                if ((mi != null) && (mi.ReturnType == typeof(string[])))
                {
                    string[] s = (string[])mi.Invoke(value, null);
                    if (s != null && s.Length > 0)
                    {
                        // Keeps every property whose name is absent from the hidden list;
                        // Array.IndexOf compares names with exact, case-sensitive string equality.
                        PropertyDescriptorCollection coll = new PropertyDescriptorCollection(null);
                        PropertyDescriptorCollection coll1 = TypeDescriptor.GetProperties(value, attrs);
                        foreach (PropertyDescriptor pd in coll1)
                        {
                            if (Array.IndexOf(s, pd.Name) < 0)
                                coll.Add(pd);
                        }
                        return coll;
                    }
                }
            }
            return base.GetProperties(context, value, attrs);
        }

        /// <summary>
        /// Overriden to return true.
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
    }

    /// <summary>
    /// A base class for the type converters that convert to/from a string.
    /// </summary>
    public abstract class c1ChartToStringTypeConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// The internal constructor limits derived converters to this assembly.
        /// </summary>
        internal c1ChartToStringTypeConverter()
            : base()
        { }

        /// <summary>
        /// Converts string to object using provided object's properties as a template.
        /// </summary>
        protected virtual object ObjFromString(object o, string str)
        {
            // A null object is returned as is. Pieces without '=' are joined back onto the last
            // piece that had one, so values containing commas survive the split. "Name=a,b,Size=3"
            // becomes "Name=a,b" and "Size=3", and the middle slot is nulled.
            if (o != null)
            {
                PropertyDescriptorCollection coll = base.GetProperties(o);
                string[] arr = str.Split(',');
                if (arr != null)
                {
                    int eqIdx = -1;
                    for (int i = 0; i < arr.Length; i++)
                    {
                        string s = arr[i];
                        if (s.IndexOf('=') >= 0)
                            eqIdx = i;
                        else if (eqIdx >= 0)
                        {
                            s = arr[eqIdx] + "," + s;
                            arr[eqIdx] = s;
                            arr[i] = null;
                        }
                    }

                    // A piece with anything other than exactly one '=' is skipped, and so is a
                    // name the property collection lacks. Each value is parsed by the property's
                    // own converter with invariant culture.
                    foreach (string pair in arr)
                    {
                        if (pair != null)
                        {
                            string[] eqarr = pair.Split('=');
                            if (eqarr != null && eqarr.Length == 2)
                            {
                                PropertyDescriptor pd = coll[eqarr[0]];
                                if (pd != null)
                                {
                                    object objVal = pd.Converter.ConvertFromString(null, CultureInfo.InvariantCulture, eqarr[1]);
                                    pd.SetValue(o, objVal);
                                }
                            }
                        }
                    }
                }
            }
            return o;
        }

        /// <summary>
        /// An overridable - returns a string array that defines the order of properties when serializing object of this type.
        /// </summary>
        protected virtual string[] GetSortOrder()
        {
            return null;
        }

        /// <summary>
        /// An overridable - returns the IComparer object that is used to sort properties when serializing object of this type.
        /// </summary>
        protected virtual System.Collections.IComparer GetIComparer()
        {
            return null;
        }

        /// <summary>
        /// Converts object to string using its properties as a template.
        /// </summary>
        protected virtual string StringFromObj(object o)
        {
            // The sort order is chosen by which of the two overridables return non-null; with
            // neither, properties are sorted by name.
            PropertyDescriptorCollection coll = base.GetProperties(o);
            string s = "";

            IComparer iComp = GetIComparer();
            string[] order = GetSortOrder();

            if (order != null && iComp != null)
            {
                coll = (PropertyDescriptorCollection)coll.Sort(order, iComp);
            }
            else if (order != null)
            {
                coll = (PropertyDescriptorCollection)coll.Sort(order);
            }
            else if (iComp != null)
            {
                coll = (PropertyDescriptorCollection)coll.Sort(iComp);
            }
            else
            {
                coll = (PropertyDescriptorCollection)coll.Sort();
            }


            foreach (PropertyDescriptor pd in coll)
            {
                // Only writable, browsable properties that report a value worth serializing are
                // written, so defaults are left out. The result looks like "Color=Red,Size=3", and
                // ObjFromString can read it back.
                if (!pd.IsReadOnly && pd.IsBrowsable && pd.ShouldSerializeValue(o))
                {
                    if (s.Length != 0)
                        s += ",";
                    s += pd.Name + "=" + pd.Converter.ConvertToString(null, CultureInfo.InvariantCulture, pd.GetValue(o));
                }
            }
            return s;
        }

        /// <summary>
        /// Overriden to check whether this converter can convert an object of the given type to the type of this converter;
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, System.Type sourceType)
        {
            // Advertising string support lets designers offer a text box for the value.
            if (sourceType.Equals(typeof(string)))
                return true;
            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Overriden to check whether this converter can convert the object to the specified type.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, System.Type type)
        {
            if (type.Equals(typeof(string)))
                return true;
            return base.CanConvertTo(context, type);
        }

        /// <summary>
        /// Overriden to be able to convert value of String type.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // String input is parsed by ObjFromString; other source types go to the base
            // converter.
            if (value is string)
                return ObjFromString(context, (string)value);
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Overriden to be able convert to String type.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type type)
        {
            // Only string targets use StringFromObj; the culture argument is not passed on, and
            // the text is always written with invariant culture.
            if (type.Equals(typeof(string)))
                return StringFromObj(value);
            return base.ConvertTo(context, culture, value, type);
        }

        /// <summary>
        /// Creates a context object for the given object/type combination. Main use is for an IServiceProvider
        /// when intializing UITypeEditors and other design-time objects that depend on the type being:
        /// 1. A context object passed to these objects via ITypeDescriptorContext.GetService method,
        /// 2. Itself an ITypeDescriptorContext object;
        /// </summary>
        public object CreateContextObject(object obj, Type type)
        {
            // A context object supplies the service through GetService. Otherwise the type is
            // instantiated through a public or non-public parameterless constructor, and any
            // exception from Activator propagates.
            object o = null;
            if ((obj != null) && (obj is ITypeDescriptorContext))
            {
                o = ((ITypeDescriptorContext)obj).GetService(type);
            }
            else
            {
                BindingFlags fl = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.CreateInstance;
                o = Activator.CreateInstance(type, fl, null, null, null, null);
            }
            return o;
        }
    }

    /// <summary>
    /// A base class for the editors of the enum properties. Writes values of enum list box instead of combobox.
    /// </summary>
    public abstract class BaseEnumEditor : UITypeEditor
    {
        /// <summary>
        /// Set only while a drop-down is open, so the click handler can close it; null otherwise.
        /// </summary>
        private IWindowsFormsEditorService mSvc = null;

        /// <summary>
        /// Default constructor. A decendant needs to implement all the methods below.
        /// </summary>
        protected BaseEnumEditor()
        {
        }

        /// <summary>
        /// Overridable. Must fill the list box with correct entries. 
        /// </summary>
        /// <param name="box">Listbox to populate</param>
        /// <param name="context">Context object where the value might come from.</param>
        protected abstract void FillListBox(ListBox box, ITypeDescriptorContext context);

        /// <summary>
        /// Overridable. Must returns a string value corresponding to the passed object to be inserted in the listbox.
        /// </summary>
        /// <param name="value">Object to be converted in the string. The value here may not be null.</param>
        /// <returns>String value correspondig to the passed object. If null, the list box will insert empty line.</returns>
        protected abstract string stringFromObject(object value);

        /// <summary>
        /// Overridable. Must return a compatible object corresponding to the passed in a listbox string.
        /// </summary>
        /// <param name="value">String value selector from the list.</param>
        /// <returns>An object corresponding to the string.</returns>
        protected abstract object objectFromString(string value);

        /// <summary>
        /// Overriden. Returns the drop-down edit style when an instance is being edited.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // The drop-down appears only when an instance is being edited; otherwise the base
            // style is used.
            if (context != null && context.Instance != null)
            {
                return UITypeEditorEditStyle.DropDown;
            }
            return base.GetEditStyle(context);
        }

        /// <summary>
        /// Overriden. Builds a list box, populates it and displays it in a dropdown window.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // A missing context, provider or editor service leaves the value unchanged.
            if ((context == null) || (provider == null))
                return value;
            mSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (mSvc == null)
                return value;

            ListBox listBox = new ListBox();
            listBox.IntegralHeight = false;
            listBox.Click += new EventHandler(OnListBoxSelect);
            listBox.BorderStyle = BorderStyle.None;
            FillListBox(listBox, context);

            // The list is only ever shrunk to its content plus half a row, never enlarged.
            int hWanted = listBox.PreferredHeight + listBox.ItemHeight / 2; //this number is adjusted experimentaly.
            if (hWanted < listBox.ClientSize.Height)
                listBox.ClientSize = new Size(listBox.ClientSize.Width, hWanted);

            // Preselects the current value by its string form; a null string or a string not in
            // the list leaves nothing selected.
            int iSelIdx = -1;
            string str = this.stringFromObject(value);
            if (str != null)
                iSelIdx = listBox.Items.IndexOf(str);
            if (iSelIdx > -1)
                listBox.SelectedIndex = iSelIdx;

            // DropDownControl blocks until the drop-down closes, either through OnListBoxSelect on
            // a click or when the user dismisses it.
            mSvc.DropDownControl(listBox);
            mSvc = null;

            if (listBox.SelectedItem != null)
            {
                // Items are cast to string, so FillListBox must add strings. A null result from
                // objectFromString keeps the old value.
                object o = objectFromString((string)listBox.Items[listBox.SelectedIndex]);
                if (o != null)
                    return o;
            }
            return value;
        }

        private void OnListBoxSelect(object sender, System.EventArgs e)
        {
            // Any click in the list closes the drop-down, and EditValue then reads the selection.
            mSvc.CloseDropDown();
        }
    }
    #endregion
}

/// <summary>
/// Base for chart objects that save themselves as XML text and reload by deserializing a fresh
/// instance and copying it in through initChart.
/// </summary>
[Browsable(false)]
internal class ChartSerializable
{
    public string Source
    {
        // Write-only; the text is kept so that ReloadFromSource can rebuild the object from it
        // later.
        set { this.mXamlOutput = value; }
    }
    private string mXamlOutput = string.Empty;

    public ChartSerializable() { }

    /// <summary>
    /// Called before both serializing and deserializing, so a subclass configures the serializer
    /// the same way in both directions.
    /// </summary>
    public virtual void adjustSerializer(ChartSerializer serializer)
    {
    }

    /// <summary>
    /// Создание XAML-подобного описания объекта
    /// </summary>
    public virtual string ToXml(bool pIndented)
    {
        // Serializes into memory, rewinds the stream to the start and reads the whole text back.
        // Indentation is two characters when requested.
        MemoryStream lms = new MemoryStream();
        ChartSerializer lhs = new ChartSerializer();
        if (pIndented)
        {
            lhs.Formatting = System.Xml.Formatting.Indented;
            lhs.Indentation = 2;
        }
        adjustSerializer(lhs);
        XmlTextWriter lxtw;
        string s = "";
        lhs.SerializeWithWriter(lms, this, null, out lxtw);
        lms.Seek(0, SeekOrigin.Begin);
        StreamReader lsr = new StreamReader(lms);
        s = lsr.ReadToEnd();
        lsr.Close();
        lxtw.Close();
        return s;
    }

    /// <summary>
    /// Compact form, without indentation.
    /// </summary>
    public virtual string ToXml()
    {
        return ToXml(false);
    }

    /// <summary>
    /// Созадние экземпляра объекта на основе XAML-описания
    /// </summary>
    public virtual void FromXml(string str)
    {
        // Null or empty input returns before the try block, so endLoad is not called in that case.
        if (str == null || str.Length == 0)
            return;
        try
        {
            MemoryStream lms = new MemoryStream();
            StreamWriter lsw = new StreamWriter(lms);
            lsw.Write(str);
            lsw.Flush();
            lms.Seek(0, SeekOrigin.Begin);
            ChartSerializer lhs = new ChartSerializer();
            adjustSerializer(lhs);
            // The serializer builds a new instance of this object's runtime type; initChart copies
            // it into this object. endLoad in the finally block runs even when deserialization
            // throws, and the exception still propagates.
            ChartSerializable lc1cobj = (ChartSerializable)lhs.Deserialize(lms, this.GetType());
            lsw.Close();
            lms.Close();
            initChart(lc1cobj);
        }
        finally
        {
            endLoad();
        }
    }

    public virtual void ReloadFromSource()
    {
        // Reloads from the last text given to Source; if Source was never set, the text is empty
        // and FromXml returns at once.
        FromXml(mXamlOutput);
    }

    /// <summary>
    /// Hook that receives the freshly deserialized instance; the base does nothing with it.
    /// </summary>
    protected virtual void initChart(ChartSerializable aChart)
    {

    }

	/// <summary>
	/// Hook run after every non-empty load attempt, whether it succeeded or failed.
	/// </summary>
	protected virtual void endLoad()
	{
	}

    public virtual void LoadFile(string aFilePath)
    {
        // Reads the whole file as text through File.OpenText and hands it to FromXml.
        StreamReader lsr = File.OpenText(aFilePath);
        string s = lsr.ReadToEnd();
        lsr.Close();
        FromXml(s);
    }

    public virtual void SaveFile(string aFilePath)
    {
        // File.CreateText overwrites any existing file; the indented form is written.
        StreamWriter lsw = File.CreateText(aFilePath);
        lsw.Write(ToXml(true));
        lsw.Close();
    }
}
