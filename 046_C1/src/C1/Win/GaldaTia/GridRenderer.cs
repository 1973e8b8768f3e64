using System.Drawing;
using System.Windows.Forms;
using C1.Win.GaldaTia.Styles;

namespace C1.Win.GaldaTia
{
	public abstract class GridRenderer
	{
		public enum CellType
		{
			Normal,
			Caption,
			TopLeft,
			BottomLeft,
			ColumnHeader,
			ColumnHeaderSelected,
			ColumnHeaderHot,
			ColumnFooter,
			ColumnFooterSelected,
			ColumnFooterHot,
			RecordSelector,
			RecordSelectorSelected,
			RecordSelectorHot,
			Highlight
		};

		public abstract BorderStyle BorderStyle { get; }

		public abstract bool DrawBorder(Graphics g, Rectangle r);

		public GridRenderer()
		{
		}

		#region drawing

		/// <summary>
		/// Default behavior for drawing grid cells.
		/// </summary>
		/// <param name="grid">The grid containing the cell.</param>
		/// <param name="e">The <see cref="OwnerDrawCellEventArgs"/> object.</param>
		/// <param name="cellType">The type of the cell.</param>
		/// <param name="rtl">Whether the grid has right-to-left layout.</param>
		public virtual void OnDrawCell(BaseGrid.Frame grid, OwnerDrawCellEventArgs e, CellType cellType, bool rtl = false)
		{
			Rectangle r = e.CellRect;
			// A zero-size cell is skipped entirely, so no DrawCellFlags are set and the grid
			// paints it itself.
			if (r.Width < 1 || r.Height < 1)
			{
				return;
			}
			
			Graphics g = e.Graphics;
			
			// fill background
			if (!this.StyleHasCustomBackground(e.Style))
			{
				Brush brush = this.GetBackgroundBrush(grid, cellType, r);
				if (brush != null)
				{
					g.FillRectangle(brush, r);
					// The Background flag tells the grid the background is already painted.
					e.DrawCellFlags = e.DrawCellFlags | DrawCellFlags.Background;
				}
			}

			// draw borders
			bool isFrameCell;
			switch (cellType)
			{
				case CellType.ColumnHeader:
				case CellType.ColumnHeaderHot:
				case CellType.ColumnHeaderSelected:
				case CellType.ColumnFooter:
				case CellType.RecordSelector:
				case CellType.RecordSelectorHot:
				case CellType.RecordSelectorSelected:
					isFrameCell = true;
					break;
				default:
					isFrameCell = false;
					break;
			}

			// Frame cells always get the renderer's border; other cells get it only when the style
			// does not override the border.
			if (isFrameCell || !this.StyleHasCustomBorder(e.Style))
			{
				Pen pen = this.GetBorderPen(cellType);
				if (pen != null)
				{
					// Shrinks the rectangle by one so lines at Right and Bottom fall inside the
					// cell. For example, a cell at X 0 with width 20 draws its right edge at x 19.
					r.Width--;
					r.Height--;

					g.DrawLine(pen, r.X, r.Bottom, r.Right, r.Bottom);
					if (this.StyleHasRightBorder(e.Style, rtl))
					{
						g.DrawLine(pen, r.Right, r.Y, r.Right, r.Bottom);
					}
					// Hot and selected headers also draw a left edge so the highlighted cell is
					// closed on both sides.
					if (cellType == CellType.ColumnHeaderHot || cellType == CellType.ColumnHeaderSelected)
					{
						g.DrawLine(pen, r.X, r.Y, r.X, r.Bottom);
					}
					// Hot and selected record selectors also draw a top edge.
					if (cellType == CellType.RecordSelectorHot || cellType == CellType.RecordSelectorSelected)
					{
						g.DrawLine(pen, r.X, r.Y, r.Right, r.Y);
					}
					e.DrawCellFlags = e.DrawCellFlags | DrawCellFlags.Border;
				}
			}
		}

		/// <summary>
		/// Default implementation for drawing the area surrounding the grid.
		/// </summary>
		/// <param name="g">The <see cref="System.Drawing.Graphics"/> object to draw to.</param>
		/// <param name="r">The area being drawn.</param>
		/// <param name="borderStyle">The border style to draw the border.</param>
		/// <param name="borderColor">The color to draw the border.</param>
		/// <returns>Whether the border has been drawn or not.</returns>
		public static bool DrawBorder(Graphics g, Rectangle r, BorderStyle borderStyle, Color borderColor)
		{
			// Only FixedSingle draws a border; false for any other style lets the caller draw its
			// own.
			if (borderStyle == BorderStyle.None)
			{
				return false;
			}
			else if (borderStyle == BorderStyle.FixedSingle)
			{
				ControlPaint.DrawBorder(g, r, borderColor, ButtonBorderStyle.Solid);
			}
			else
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Gets the background brush that will be used to draw the style background.
		/// </summary>
		/// <param name="grid">The grid.</param>
		/// <param name="cellType">The cell type.</param>
		/// <param name="r">The rectangle.</param>
		/// <returns>The brush or null for default rendering.</returns>
		public virtual Brush GetBackgroundBrush(BaseGrid.Frame grid, CellType cellType, Rectangle r)
		{
			return null;
		}

		/// <summary>
		/// Gets the pen that will be used to draw the style border.
		/// </summary>
		/// <param name="cellType">The cell type.</param>
		/// <returns>The pen or null for default rendering.</returns>
		public virtual Pen GetBorderPen(CellType cellType)
		{
			return null;
		}
		#endregion

		#region helpers
		public bool StyleHasCustomBackground(Style style)
		{
			if (style == null)
				return false;
			return
				style.GetStore().HasLocalAttribute(AttributeFlags.BackColor) ||
				style.GetStore().HasLocalAttribute(AttributeFlags.BackgroundImage);
		}

		public bool StyleHasCustomBorder(Style style)
		{
			if (style == null)
				return false;
			return style.GetStore().HasLocalAttribute(AttributeFlags.Border);
		}

		public bool StyleHasRightBorder(Style style, bool rtl)
		{
			// A null style counts as having a right border. In right-to-left layout, the style's
			// left border decides this.
			return style == null || (!rtl && style.Borders.Right > 0 || rtl && style.Borders.Left > 0);
		}
		#endregion
	}
}
