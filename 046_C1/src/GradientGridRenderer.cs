/*
 * Supplies grid cell painting with flat fills for corner and record-selector cells, vertical
 * gradients for caption, header and footer cells, and border pens chosen by cell type. The solid
 * brushes are built in the constructor. The gradient brushes, the pens and the corner bitmap are
 * created on first use and cached in fields. OnDrawCell lets the base renderer fill and outline
 * the cell by calling back into GetBackgroundBrush and GetBorderPen, then overlays a triangular
 * gradient image in the TopLeft cell. Subclasses can change the image size and its offset from the
 * cell's corner.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using C1.Win.GaldaTia;

internal abstract class GradientGridRenderer : GridRenderer
{
	#region data members

	/// <summary>
	/// Top and bottom colors of the vertical gradients for normal, hot and selected heading cells.
	/// </summary>
	Color _headingTopColor;
	Color _headingBottomColor;
	Color _headingHotTopColor;
	Color _headingHotBottomColor;
	Color _headingSelTopColor;
	Color _headingSelBottomColor;
	Color _topLeftBorderColor;
	Color _captionFooterBorderColor;
	Color _borderColor;
	Color _cornerColorTop;
	Color _cornerColorBottom;

	System.Windows.Forms.BorderStyle _borderStyle;
	Color _externalColor;
	SolidBrush _topLeftBrush;
	SolidBrush _captionFooterBrush;
	SolidBrush _recordSelectorbrush;
	SolidBrush _recordSelectorHotBrush;
	SolidBrush _recordSelectorSelectedBrush;
	Pen _topLeftBorderPen;
	Pen _captionFooterBorderPen;
	Pen _splitBorderPen;
	/// <summary>
	/// Gradient brushes kept between calls; each one is rebuilt whenever it is asked for a
	/// different rectangle.
	/// </summary>
	LinearGradientBrush _captionFooterBrush2;
	LinearGradientBrush _columnHeaderHotBrush;
	LinearGradientBrush _columnHeaderSelBrush;
	/// <summary>
	/// Left null until the first TopLeft cell is drawn, then reused.
	/// </summary>
	protected Bitmap cornerImage;

	#endregion

	#region initialization/disposal

	public GradientGridRenderer(
		Color topLeftColor,
		Color captionFooterColor,
		Color headingTopColor,
		Color headingBottomColor,
		Color headingHotTopColor,
		Color headingHotBottomColor,
		Color headingSelTopColor,
		Color headingSelBottomColor,
		Color recordSelectorColor,
		Color recordSelectorHotColor,
		Color recordSelectorSelectedColor,
		Color topLeftBorderColor,
		Color captionFooterBorderColor,
		Color borderColor,
		Color cornerColorTop,
		Color cornerColorBottom,
		System.Windows.Forms.BorderStyle borderStyle,
		Color externalColor)
	{
		_headingTopColor = headingTopColor;
		_headingBottomColor = headingBottomColor;
		_headingHotTopColor = headingHotTopColor;
		_headingHotBottomColor = headingHotBottomColor;
		_headingSelTopColor = headingSelTopColor;
		_headingSelBottomColor = headingSelBottomColor;
		_topLeftBorderColor = topLeftBorderColor;
		_captionFooterBorderColor = captionFooterBorderColor;
		_borderColor = borderColor;
		_cornerColorTop = cornerColorTop;
		_cornerColorBottom = cornerColorBottom;
		// Solid brushes are created once here because their look does not depend on the cell's
		// size.
		_topLeftBrush = new SolidBrush(topLeftColor);
		_captionFooterBrush = new SolidBrush(captionFooterColor);
		_recordSelectorbrush = new SolidBrush(recordSelectorColor);
		_recordSelectorHotBrush = new SolidBrush(recordSelectorHotColor);
		_recordSelectorSelectedBrush = new SolidBrush(recordSelectorSelectedColor);

		_borderStyle = borderStyle;
		_externalColor = externalColor;
	}
	#endregion

	#region rendering

	public override Brush GetBackgroundBrush(C1.Win.GaldaTia.BaseGrid.Frame grid, CellType cellType, Rectangle r)
	{
		switch (cellType)
		{
			case CellType.TopLeft:
			case CellType.BottomLeft:
				return _topLeftBrush;
			case CellType.Caption:
			case CellType.ColumnHeader:
			case CellType.ColumnFooter:
				// Caption, header and footer cells share one gradient cache, so drawing cells with
				// different rectangles rebuilds it each time; for example, two 80x20 headers at x
				// 0 and x 80 each replace the brush.
				_captionFooterBrush2 = GetGradientBrush(_captionFooterBrush2, r, _headingTopColor, _headingBottomColor);
				return _captionFooterBrush2;
			case CellType.ColumnHeaderHot:
			case CellType.ColumnFooterHot:
				_columnHeaderHotBrush = GetGradientBrush(_columnHeaderHotBrush, r, _headingHotTopColor, _headingHotBottomColor);
				return _columnHeaderHotBrush;
			case CellType.ColumnHeaderSelected:
			case CellType.ColumnFooterSelected:
				_columnHeaderSelBrush = GetGradientBrush(_columnHeaderSelBrush, r, _headingSelTopColor, _headingSelBottomColor);
				return _columnHeaderSelBrush;
			// Record selectors use flat colors that change with hot and selected state.
			case CellType.RecordSelector:
				return _recordSelectorbrush;
			case CellType.RecordSelectorHot:
				return _recordSelectorHotBrush;
			case CellType.RecordSelectorSelected:
				return _recordSelectorSelectedBrush;
			// Null leaves the background unfilled by the base renderer.
			default:
				return null;
		}
	}

	public override Pen GetBorderPen(CellType cellType)
	{
		switch (cellType)
		{
			case CellType.TopLeft:
			case CellType.BottomLeft:
				// Pens are created on first request and then kept.
				if (_topLeftBorderPen == null)
				{
					_topLeftBorderPen = new Pen(_topLeftBorderColor);
				}
				return _topLeftBorderPen;
			case CellType.Caption:
			case CellType.ColumnHeader:
			case CellType.ColumnFooter:
			// Record selectors share the caption and footer pen.
			case CellType.RecordSelector:
				if (_captionFooterBorderPen == null)
				{
					_captionFooterBorderPen = new Pen(_captionFooterBorderColor);
				}
				return _captionFooterBorderPen;
			case CellType.ColumnHeaderSelected:
			case CellType.ColumnHeaderHot:
			case CellType.ColumnFooterSelected:
			case CellType.ColumnFooterHot:
			case CellType.RecordSelectorSelected:
			case CellType.RecordSelectorHot:
				// Hot and selected cells of every kind are outlined with the general border color.
				if (_splitBorderPen == null)
				{
					_splitBorderPen = new Pen(_borderColor);
				}
				return _splitBorderPen;
			default:
				return null;
		}
	}

	/// <summary>
	/// Gets the padding of the top-left corner image from the bottom-right of the cell.
	/// </summary>
	/// <returns>The top-left corner image padding.</returns>
	virtual protected int GetCornerImageOffset()
	{
		// Returning 1 leaves one pixel between the image and the cell's right and bottom edges.
		return 1;
	}

	public override void OnDrawCell(C1.Win.GaldaTia.BaseGrid.Frame grid, OwnerDrawCellEventArgs e, CellType cellType, bool rtl = false)
	{
		// draw background and borders
		base.OnDrawCell(grid, e, cellType, rtl);

		// draw corner image
		if (cellType == CellType.TopLeft)
		{

			// Only the TopLeft cell gets the triangle, drawn after the base fill and borders so it
			// sits on top of them.
			Image image = GetTopLeftCornerImage();
			
			if (image != null)
			{
				int padding = GetCornerImageOffset();
				Rectangle r = e.CellRect;
				r.Size = image.Size;
				// Example: a 40x20 cell with the 11-pixel image and an offset of 1 moves the image
				// by 28 and 8, so it ends one pixel inside the bottom-right corner.
				r.Offset(e.CellRect.Width - image.Width - padding, e.CellRect.Height - image.Height - padding);

				// A cell too small for the image plus padding gives a negative offset, so r is not
				// contained and nothing is drawn, instead of the image spilling outside the cell.
				if (e.CellRect.Contains(r))
				{
					e.Graphics.DrawImage(image, r);
				}
			}
		}
	}

	public override System.Windows.Forms.BorderStyle BorderStyle
	{
		get { return _borderStyle; }
	}

	public override bool DrawBorder(Graphics g, Rectangle r)
	{
		// Only FixedSingle draws a border; other styles return false.
		return GridRenderer.DrawBorder(g, r, _borderStyle, _externalColor);
	}
	#endregion

	#region corner image

	/// <summary>
	/// Gets the size of corner image.
	/// </summary>
	/// <returns>The size of corner image.</returns>
	protected virtual int GetCornerImageSize()
	{
		// Side length in pixels of the square corner bitmap; it is read only while the cached
		// image is null.
		return 11;
	}

	/// <summary>
	/// Gets the image for the bottom right corner of the TopLeft cell.
	/// </summary>
	/// <returns>The image to draw or null.</returns>
	private Image GetTopLeftCornerImage()
	{
		if (cornerImage == null)
		{
			int cornerSize = GetCornerImageSize();
			cornerImage = new Bitmap(cornerSize, cornerSize);
			Rectangle r = new Rectangle(System.Drawing.Point.Empty, cornerImage.Size);

			using (Graphics g = Graphics.FromImage(cornerImage))
			using (Brush b = new LinearGradientBrush(r, _cornerColorTop, _cornerColorBottom, LinearGradientMode.Vertical))
			{
				g.FillRectangle(Brushes.Transparent, r);
				// The three points are the bottom-left, bottom-right and top-right corners, so the
				// filled triangle covers the lower-right half below the diagonal, shaded from the
				// top color to the bottom color.
				Point[] points = new Point[] { new Point(0, cornerSize), new Point(cornerSize, cornerSize), new Point(cornerSize, 0) };
				g.FillPolygon(b, points); 
			}
		}

		return cornerImage;
	}

	protected static LinearGradientBrush GetGradientBrush(LinearGradientBrush cache, Rectangle r, Color c1, Color c2)
	{
		// Returns null for an empty rectangle; callers store the result, so their cache field
		// becomes null too and the next call builds a fresh brush.
		if (r.Width < 1 || r.Height < 1)
		{
			return null;
		}

		// The rectangle alone is the cache key and colors are not compared, which holds because
		// each cache field is always passed the same color pair.
		if (cache == null ||
			cache.Rectangle != r)
		{
			if (cache != null)
			{
				cache.Dispose();
			}
			cache = new LinearGradientBrush(r, c1, c2, LinearGradientMode.Vertical);
		}
		return cache;
	}

	#endregion
}
