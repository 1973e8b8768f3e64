using System;
using System.Drawing;

namespace C1.Win.CybeLor
{
	/// <summary>
	/// Specifies the look and feel of grid.
	/// </summary>
	public abstract class GridRenderer
	{
		/// <summary>
		/// Cells types.
		/// </summary>
		public enum CellType
		{
			/// <summary>
			/// Normal cell.
			/// </summary>
			Normal,
			/// <summary>
			/// The grid caption.
			/// </summary>
			Caption,
			/// <summary>
			/// The upper-left cell.
			/// </summary>
			TopLeft,
			/// <summary>
			/// The lower-left cell.
			/// </summary>
			BottomLeft,
			/// <summary>
			/// Column header normal.
			/// </summary>
			ColumnHeader,
			/// <summary>
			/// Column header selected.
			/// </summary>
			ColumnHeaderSelected,
			/// <summary>
			/// Column header hot tracked.
			/// </summary>
			ColumnHeaderHot,
			/// <summary>
			/// Column footer normal.
			/// </summary>
			ColumnFooter,
			/// <summary>
			/// Column footer selected.
			/// </summary>
			ColumnFooterSelected,
			/// <summary>
			/// Column footer hot tracked.
			/// </summary>
			ColumnFooterHot,
			/// <summary>
			/// Row selector.
			/// </summary>
			RecordSelector,
			/// <summary>
			/// Row selector selected.
			/// </summary>
			RecordSelectorSelected,
			/// <summary>
			/// Row selector hot tracked.
			/// </summary>
			RecordSelectorHot,
			/// <summary>
			/// Highlight.
			/// </summary>
			Highlight,
			/// <summary>
			/// Cursor.
			/// </summary>
			Cursor
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GridRenderer"/> class.
		/// </summary>
		public GridRenderer()
		{
		}

		/// <summary>
		/// Draws a cell.
		/// </summary>
		/// <param name="grid">The grid object to draw on.</param>
		/// <param name="e">Information about the current event.</param>
		/// <param name="cellType">Type of the cell.</param>
		public virtual void OnDrawCell(ListBase.Frame grid, OwnerDrawCellEventArgs e, CellType cellType)
		{
			// Cells with no width or height are skipped entirely, so neither the background nor
			// the border is painted and no draw flags are set.
			Rectangle r = e.CellRect;
			if (r.Width < 1 || r.Height < 1)
			{
				return;
			}
			Graphics g = e.Graphics;

			// draw background
			if (!StyleHasCustomBackground(e.Style))
			{
				// A style that sets its own BackColor or BackgroundImage keeps its background; the
				// renderer fills only when the style leaves both unset.
				Brush b = GetBackgroundBrush(grid, cellType, r);
				if (b != null)
				{
					g.FillRectangle(b, r);
					// The Background flag is set only when a brush was actually painted, so a null
					// brush leaves the cell for other painting.
					e.DrawCellFlags |= C1.Win.CybeLor.DrawCellFlags.Background;
				}
			}

			// draw border
			bool drawBottomOnly = cellType == CellType.ColumnHeader
						|| cellType == CellType.ColumnHeaderHot
						|| cellType == CellType.ColumnHeaderSelected
						|| cellType == CellType.ColumnFooter
						|| cellType == CellType.RecordSelectorHot
						|| cellType == CellType.RecordSelectorSelected
						|| cellType == CellType.RecordSelector;
			// Header, footer and record selector cells always get the renderer's border line, even
			// when the style sets its own border.
			if (drawBottomOnly || !StyleHasCustomBorder(e.Style))
			{
				Pen border = GetBorderPen(cellType);
				if (border != null)
				{
					// GDI+ lines drawn at Right or Bottom would fall one pixel outside the cell,
					// so the rectangle is shrunk first. For a 20x10 cell at the origin, the bottom
					// line is drawn at y = 9.
					r.Width--;
					r.Height--;

					// always draw the bottom line
					g.DrawLine(border, r.X, r.Bottom, r.Right, r.Bottom);

					// draw right edge if style calls for it
					if (StyleHasRightBorder(e.Style))
					{
						// The right edge is drawn only when the style's right border is greater
						// than zero, or when there is no style at all.
						g.DrawLine(border, r.Right, r.Y, r.Right, r.Bottom);
					}

					// draw left edge for hot tracked elements
					if (cellType == CellType.ColumnHeaderHot || cellType == CellType.ColumnHeaderSelected)
					{
						// Hot and selected column headers get a left edge so that the highlighted
						// cell is closed on both sides.
						g.DrawLine(border, r.X, r.Y, r.X, r.Bottom);
					}

					// draw top edge for hot tracked elements
					if (cellType == CellType.RecordSelectorHot || cellType == CellType.RecordSelectorSelected)
					{
						// Hot and selected record selectors get a top edge, which closes the
						// highlighted row on the side its neighbour would otherwise share.
						g.DrawLine(border, r.X, r.Y, r.Right, r.Y);
					}

					e.DrawCellFlags |= C1.Win.CybeLor.DrawCellFlags.Border;
				}
			}
		}

		/// <summary>
		/// Gets the brush used to draw backgrounds.
		/// </summary>
		/// <param name="grid">The grid object to draw on.</param>
		/// <param name="cellType">The type of cell being painted.</param>
		/// <param name="r">The cell rectangle.</param>
		/// <returns>The brush, or null if no background is drawn.</returns>
		public virtual Brush GetBackgroundBrush(C1.Win.CybeLor.ListBase.Frame grid, CellType cellType, Rectangle r)
		{
			// The base renderer returns null, so it paints no background; themed subclasses supply
			// brushes.
			return null;
		}

		/// <summary>
		/// Gets the pen used to draw borders.
		/// </summary>
		/// <param name="cellType">The type of cell being painted.</param>
		/// <returns>The pen.</returns>
		public virtual Pen GetBorderPen(CellType cellType)
		{
			// A null pen means no border is drawn and the Border flag is not set.
			return null;
		}

		/// <summary>
		/// Returns true if the specified style has custom background attribute specified.
		/// </summary>
		/// <param name="style">The style.</param>
		/// <returns>True if <paramref name="style"/> has custom background attributes specified.</returns>
		public bool StyleHasCustomBackground(Style style)
		{
			if (style == null)
			{
				return false;
			}
			// This checks only the style's own attribute table, so values inherited from a parent
			// or the default style do not count as custom.
			StyleEntry s = style.Attributes;
			return s.HasAttribute(C1.Win.GaldaTia.Styles.AttributeFlags.BackColor) || s.HasAttribute(C1.Win.GaldaTia.Styles.AttributeFlags.BackgroundImage);
		}

		/// <summary>
		/// Returns true if the specified style has custom borders attributes specified.
		/// </summary>
		/// <param name="style">The style.</param>
		/// <returns>True if <paramref name="style"/> has custom border attributes specified.</returns>
		public bool StyleHasCustomBorder(Style style)
		{
			if (style == null)
			{
				return false;
			}
			StyleEntry s = style.Attributes;
			return s.HasAttribute(C1.Win.GaldaTia.Styles.AttributeFlags.Border);
		}

		/// <summary>
		/// Returns true if the specified style has a right border.
		/// </summary>
		/// <param name="style">The style.</param>
		/// <returns>True if <paramref name="style"/> has right border specified.</returns>
		public bool StyleHasRightBorder(Style style)
		{
			if (style == null)
			{
				// With no style, the right border is drawn by default.
				return true;
			}
			return (style.Borders.Right > 0);
		}
	}
}
