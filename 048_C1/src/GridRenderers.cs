/*
 * Paints grid chrome for a family of color themes by answering the base renderer's brush and pen
 * hooks, then adds a gradient triangle to the top-left corner cell. The base OnDrawCell asks
 * GetBackgroundBrush and GetBorderPen for each cell type. ThemedGridRenderer answers from colors
 * fixed at construction: gradient brushes are built per cell rectangle and pens on first use.
 * Concrete theme classes only pass sixteen colors to the constructor, and the sized variant
 * changes the corner marker's size and inset. A separate renderer paints nothing at all.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using C1.Win.CybeLor;

/// <summary>
/// Holds four kinds of drawing objects, all kept for the renderer's lifetime: solid brushes made
/// once in the constructor, gradient brushes rebuilt whenever the cell rectangle changes, pens made
/// on first request, and one cached corner marker bitmap.
/// </summary>
abstract class ThemedGridRenderer : GridRenderer
{
	/// <summary>
	/// These colors stay plain values because their brushes and pens need a cell rectangle or a
	/// request before they can be built.
	/// </summary>
	private Color headerBegin, headerEnd, hotBegin, hotEnd, selectedBegin, selectedEnd, cornerBorder, headerBorder, hotBorder, markerBegin, markerEnd;
	private SolidBrush cornerBrush, backgroundBrush, selectorBrush, selectorHotBrush, selectorSelectedBrush;
	private Pen cornerPen, headerPen, hotPen;
	/// <summary>
	/// Each gradient brush is tied to the rectangle it was last built for; see EnsureGradientBrush.
	/// </summary>
	private LinearGradientBrush headerBrush, hotBrush, selectedBrush;
	/// <summary>
	/// Built once by GetTopLeftCornerImage and reused for every later top-left cell. Changing what
	/// the marker size hooks return after the first paint therefore has no effect.
	/// </summary>
	protected Bitmap cornerMarker;

	/// <summary>
	/// The sixteen colors map to cell types in GetBackgroundBrush and GetBorderPen. Plain fills
	/// become solid brushes here at once, while gradients wait for a rectangle.
	/// </summary>
	public ThemedGridRenderer(Color cornerBackground, Color background, Color headerBegin, Color headerEnd, Color hotBegin, Color hotEnd, Color selectedBegin, Color selectedEnd, Color selectorBackground, Color selectorHotBackground, Color selectorSelectedBackground, Color cornerBorder, Color headerBorder, Color hotBorder, Color markerBegin, Color markerEnd)
	{
		this.headerBegin = headerBegin;
		this.headerEnd = headerEnd;
		this.hotBegin = hotBegin;
		this.hotEnd = hotEnd;
		this.selectedBegin = selectedBegin;
		this.selectedEnd = selectedEnd;
		this.cornerBorder = cornerBorder;
		this.headerBorder = headerBorder;
		this.hotBorder = hotBorder;
		this.markerBegin = markerBegin;
		this.markerEnd = markerEnd;

		this.cornerBrush = new SolidBrush(cornerBackground);
		this.backgroundBrush = new SolidBrush(background);
		this.selectorBrush = new SolidBrush(selectorBackground);
		this.selectorHotBrush = new SolidBrush(selectorHotBackground);
		this.selectorSelectedBrush = new SolidBrush(selectorSelectedBackground);
	}

	public override Brush GetBackgroundBrush(C1.Win.CybeLor.ListBase.Frame grid, CellType cellType, System.Drawing.Rectangle r)
	{
		// Highlight, Cursor, Normal and any other unlisted type get no brush. The base method then
		// leaves the background unpainted and does not set the Background flag.
		switch (cellType)
		{
			case CellType.TopLeft:
			case CellType.BottomLeft:
				return cornerBrush;
			case CellType.Highlight:
			case CellType.Cursor:
				return null;
			case CellType.Caption:
			case CellType.ColumnHeader:
			case CellType.ColumnFooter:
				// The shared header gradient is reused only while cells keep the same rectangle.
				// Caption, header and footer cells with different rectangles each rebuild it in
				// turn.
				headerBrush = EnsureGradientBrush(headerBrush, r, headerBegin, headerEnd);
				return headerBrush;
			case CellType.ColumnHeaderHot:
			case CellType.ColumnFooterHot:
				hotBrush = EnsureGradientBrush(hotBrush, r, this.hotBegin, this.hotEnd);
				return hotBrush;
			case CellType.ColumnHeaderSelected:
			case CellType.ColumnFooterSelected:
				selectedBrush = EnsureGradientBrush(selectedBrush, r, this.selectedBegin, this.selectedEnd);
				return selectedBrush;
			case CellType.RecordSelector:
				return selectorBrush;
			case CellType.RecordSelectorHot:
				return selectorHotBrush;
			case CellType.RecordSelectorSelected:
				return selectorSelectedBrush;
		}
		return null;
	}

	public override Pen GetBorderPen(CellType cellType)
	{
		// Corner cells share cornerPen, and plain header, footer and selector cells share
		// headerPen. Every hot or selected header, footer or selector shares hotPen. Each pen is
		// made on first request and kept. Normal, Highlight and Cursor get null, so the base
		// method draws no border for them.
		switch (cellType)
		{
			case CellType.TopLeft:
			case CellType.BottomLeft:
				if (cornerPen == null)
				{
					cornerPen = new Pen(this.cornerBorder);
				}
				return cornerPen;
			case CellType.Caption:
			case CellType.ColumnHeader:
			case CellType.ColumnFooter:
			case CellType.RecordSelector:
				if (headerPen == null)
				{
					headerPen = new Pen(this.headerBorder);
				}
				return headerPen;
			case CellType.ColumnHeaderSelected:
			case CellType.ColumnHeaderHot:
			case CellType.ColumnFooterSelected:
			case CellType.ColumnFooterHot:
			case CellType.RecordSelectorSelected:
			case CellType.RecordSelectorHot:
				if (hotPen == null)
				{
					hotPen = new Pen(this.hotBorder);
				}
				return hotPen;
		}
		return null;
	}

	/// <summary>
	/// Gap in pixels between the corner marker and the cell's right and bottom edges;
	/// SizedThemedGridRenderer returns 3.
	/// </summary>
	protected virtual int GetMarkerMargin()
	{
		return 1;
	}

	public override void OnDrawCell(C1.Win.CybeLor.ListBase.Frame grid, C1.Win.CybeLor.OwnerDrawCellEventArgs e, C1.Win.CybeLor.GridRenderer.CellType cellType)
	{
		// The base pass paints background and borders first, so the marker lands on top of them.
		base.OnDrawCell(grid, e, cellType);

		if (cellType == CellType.TopLeft)
		{
			Image image = GetTopLeftCornerImage();
			if (image != null)
			{
				int margin = GetMarkerMargin();

				// Places the marker in the cell's lower-right corner. Example: a 40x20 cell at
				// (0,0), an 11-pixel marker and margin 1 give r = (28,8,11,11), which ends one
				// pixel inside the right and bottom edges.
				Rectangle r = e.CellRect;
				r.Size = image.Size;
				r.Offset(e.CellRect.Width-image.Width-margin, e.CellRect.Height-image.Height-margin);
				// A cell too small for the marker plus its margin yields a rectangle that starts
				// outside the cell, so nothing is drawn. Example: a 10x10 cell with an 11-pixel
				// marker and margin 1 gives an offset of -2.
				if (e.CellRect.Contains(r))
				{
					e.Graphics.DrawImage(image, r);
				}				
			}
		}
	}

	/// <summary>
	/// Side length in pixels of the square corner marker bitmap; SizedThemedGridRenderer returns
	/// 10.
	/// </summary>
	protected virtual int GetMarkerSize()
	{
		return 11;
	}

	Image GetTopLeftCornerImage()
	{
		// Lazily builds the marker as a square bitmap. Its lower-right half, the triangle with
		// corners at bottom-left, bottom-right and top-right, is filled with a vertical gradient
		// from markerBegin to markerEnd, and the upper-left half stays transparent.
		if (this.cornerMarker == null)
		{
			int imageSize = GetMarkerSize();
			this.cornerMarker = new Bitmap(imageSize, imageSize);
			Rectangle r = new Rectangle(Point.Empty, this.cornerMarker.Size);
			using (Graphics g = Graphics.FromImage(this.cornerMarker))
			{
				using (Brush b = new LinearGradientBrush(r, this.markerBegin, this.markerEnd, System.Drawing.Drawing2D.LinearGradientMode.Vertical))
				{
					g.FillRectangle(Brushes.Transparent, r);
					Point[] points = new Point[]{
							new Point(0, imageSize),
							new Point(imageSize, imageSize),
							new Point(imageSize, 0)
												};
					g.FillPolygon(b, points);
				}
			}
		}
		return this.cornerMarker;
	}

	/// <summary>
	/// Returns null for an empty rectangle. Otherwise it keeps the given brush if that brush was
	/// built for exactly r, or disposes it and builds a vertical gradient spanning r, so the
	/// gradient runs from begin at the cell's top to end at its bottom. Callers must store the
	/// result back into their field, because the brush they passed in may now be disposed.
	/// </summary>
	protected static LinearGradientBrush EnsureGradientBrush(LinearGradientBrush brush, Rectangle r, Color begin, Color end)
	{
		if (r.Width < 1 || r.Height < 1)
		{
			return null;
		}
		if (brush == null || brush.Rectangle != r)
		{
			if (brush != null)
			{
				brush.Dispose();
			}
			brush = new LinearGradientBrush(r, begin, end, LinearGradientMode.Vertical);
		}
		return brush;
	}
}


/// <summary>
/// Blue theme: it only fixes the sixteen colors, given in the base constructor's parameter order.
/// </summary>
class BlueGridRenderer : ThemedGridRenderer
{
	public BlueGridRenderer()
		: base(Color.FromArgb(169, 196, 233),
			Color.FromArgb(239, 239, 247),
			Color.FromArgb(246, 250, 251),
			Color.FromArgb(213, 221, 234),
			Color.FromArgb(255, 213, 141),
			Color.FromArgb(244, 154, 66),
			Color.FromArgb(249, 217, 159),
			Color.FromArgb(241, 194, 99),
			Color.FromArgb(231, 239, 247),
			Color.FromArgb(247, 195, 90),
			Color.FromArgb(255, 215, 140),
			Color.FromArgb(176, 207, 247),
			Color.FromArgb(158, 182, 206),
			Color.FromArgb(242, 149, 53),
			Color.FromArgb(249, 250, 251),
			Color.FromArgb(215, 218, 226))
	{
	}
}


/// <summary>
/// Silver theme, differing from the other themes only in the colors it passes to the base
/// constructor.
/// </summary>
class SilverGridRenderer : ThemedGridRenderer
{
	public SilverGridRenderer()
		: base(Color.FromArgb(198, 198, 198),
			Color.FromArgb(239, 239, 247),
			Color.FromArgb(241, 243, 243),
			Color.FromArgb(202, 203, 204),
			Color.FromArgb(215, 215, 215),
			Color.FromArgb(170, 170, 170),
			Color.FromArgb(255, 204, 153),
			Color.FromArgb(255, 158, 110),
			Color.FromArgb(231, 231, 231),
			Color.FromArgb(239, 138, 74),
			Color.FromArgb(247, 199, 148),
			Color.FromArgb(198, 198, 198),
			Color.FromArgb(200, 201, 202),
			Color.FromArgb(212, 118, 61),
			Color.FromArgb(253, 253, 253),
			Color.FromArgb(239, 239, 239))
	{
	}
}


/// <summary>
/// Gray theme, with the same structure and its own color set.
/// </summary>
class GrayGridRenderer : ThemedGridRenderer
{
	public GrayGridRenderer()
		: base(Color.FromArgb(198, 198, 198),
			Color.FromArgb(239, 239, 247),
			Color.FromArgb(241, 243, 243),
			Color.FromArgb(202, 203, 204),
			Color.FromArgb(255, 213, 141),
			Color.FromArgb(244, 154, 66),
			Color.FromArgb(249, 217, 159),
			Color.FromArgb(241, 194, 99),
			Color.FromArgb(239, 239, 239),
			Color.FromArgb(247, 195, 90),
			Color.FromArgb(255, 215, 140),
			Color.FromArgb(198, 198, 198),
			Color.FromArgb(182, 182, 182),
			Color.FromArgb(242, 149, 53),
			Color.FromArgb(125, 125, 125),
			Color.FromArgb(103, 103, 103))
	{
	}
}

/// <summary>
/// Overrides OnDrawCell with an empty body, so no background, border or corner marker is painted
/// and no DrawCellFlags are set for any cell.
/// </summary>
class NoOpGridRenderer : GridRenderer
{
	private bool isVistaOrLater;

	public NoOpGridRenderer()
	{
		this.isVistaOrLater = Environment.OSVersion.Platform == PlatformID.Win32NT && (Environment.OSVersion.Version.Major >= 6);
	}

	public override void OnDrawCell(C1.Win.CybeLor.ListBase.Frame grid, C1.Win.CybeLor.OwnerDrawCellEventArgs e, C1.Win.CybeLor.GridRenderer.CellType cellType)
	{
	}
}

/// <summary>
/// Same theming as its base, but with a 10-pixel marker inset 3 pixels; the Office themes below
/// inherit both values.
/// </summary>
class SizedThemedGridRenderer : ThemedGridRenderer
{
	public SizedThemedGridRenderer(Color cornerBackground, Color background, Color headerBegin, Color headerEnd, Color hotBegin, Color hotEnd, Color selectedBegin, Color selectedEnd, Color selectorBackground, Color selectorHotBackground, Color selectorSelectedBackground, Color cornerBorder, Color headerBorder, Color hotBorder, Color markerBegin, Color markerEnd)
		: base(cornerBackground, background, headerBegin, headerEnd, hotBegin, hotEnd, selectedBegin, selectedEnd, selectorBackground, selectorHotBackground, selectorSelectedBackground, cornerBorder, headerBorder, hotBorder, markerBegin, markerEnd)
	{
	}

	protected override int GetMarkerSize()
	{
		return 10;
	}

	protected override int GetMarkerMargin()
	{
		return 3;
	}
}
/// <summary>
/// Office blue theme. It passes only colors; marker size and margin come from
/// SizedThemedGridRenderer.
/// </summary>
class OfficeBlueRenderer : SizedThemedGridRenderer
{
	public OfficeBlueRenderer()
		: base(Color.FromArgb(218, 231, 244),
		       Color.FromArgb(0, 0, 0),
		       Color.FromArgb(218, 231, 245),
		       Color.FromArgb(218, 231, 245),
		       Color.FromArgb(255, 224, 114),
		       Color.FromArgb(255, 249, 218),
		       Color.FromArgb(255, 211, 89),
		       Color.FromArgb(255, 236, 111),
		       Color.FromArgb(218, 231, 244),
		       Color.FromArgb(255, 235, 145),
		       Color.FromArgb(255, 235, 145),
		       Color.FromArgb(176, 207, 247),
		       Color.FromArgb(158, 182, 206),
		       Color.FromArgb(242, 149, 53),
		       Color.FromArgb(169, 186, 212),
		       Color.FromArgb(169, 186, 212))
	{
	}
}


/// <summary>
/// Office silver theme, built the same way with its own colors.
/// </summary>
class OfficeSilverRenderer : SizedThemedGridRenderer
{
	public OfficeSilverRenderer()
		: base(Color.FromArgb(223, 227, 232),
		       Color.FromArgb(239, 239, 247),
		       Color.FromArgb(223, 227, 232),
		       Color.FromArgb(223, 227, 232),
		       Color.FromArgb(255, 224, 114),
		       Color.FromArgb(255, 249, 218),
		       Color.FromArgb(255, 211, 89),
		       Color.FromArgb(255, 236, 111),
		       Color.FromArgb(231, 231, 231),
		       Color.FromArgb(239, 138, 74),
		       Color.FromArgb(247, 199, 148),
		       Color.FromArgb(198, 198, 198),
		       Color.FromArgb(200, 201, 202),
		       Color.FromArgb(212, 118, 61),
		       Color.FromArgb(189, 194, 199),
		       Color.FromArgb(189, 194, 199))
	{
	}
}

/// <summary>
/// Office black theme, built the same way with its own colors.
/// </summary>
class OfficeBlackRenderer : SizedThemedGridRenderer
{
	public OfficeBlackRenderer()
		: base(Color.FromArgb(128, 128, 128),
			Color.FromArgb(239, 239, 247),
			Color.FromArgb(112, 112, 112),
			Color.FromArgb(112, 112, 112),
			Color.FromArgb(255, 224, 114),
			Color.FromArgb(255, 249, 218),
			Color.FromArgb(255, 211, 89),
			Color.FromArgb(255, 236, 111),
			Color.FromArgb(128, 128, 128),
			Color.FromArgb(255, 235, 145),
			Color.FromArgb(255, 220, 96),
			Color.FromArgb(68, 68, 68),
			Color.FromArgb(68, 68, 68),
			Color.FromArgb(194, 138, 46),
			Color.FromArgb(72, 72, 72),
			Color.FromArgb(72, 72, 72))
	{
	}
}
