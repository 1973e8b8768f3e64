/*
 * Paints one grid view's cells, cell buttons, error icons, filler rows and scroll-bar corner, and
 * sizes and places its scroll bars. ButtonPart walks the visible rows inside the clip and fetches
 * each row's style first. It then calls DrawCell for the scrollable and frozen columns. DrawCell
 * builds the text and the ComputeCellStyle result, offers owner drawing, and hands off to
 * DrawCellContent for borders, buttons and text. Fetched row and cell styles are cached in
 * RowCache and in each display column's extraData; ClearFetchedStyles, ClearRowStyle and
 * ForgetRowStyle drop those entries. UpdateScrollBars decides bar visibility and layout, and the
 * scroll methods turn row positions into TopRow and the vertical bar value.
 */
using C1.Framework;
using C1.Win.GaldaTia.Styles;
using C1.Win.GaldaTia.Util;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.GaldaTia.BaseGrid
{
	public partial class View : IDisposable, IStateful, IGridContext
	{
		/// <summary>
		/// Paints the corner between the scroll bars and the split boxes.
		/// </summary>
		/// <param name="e"></param>
		private void PaintScrollBars(PaintEventArgs e)
		{
			// The square where the two bars would meet is filled only when both are shown;
			// otherwise no corner exists.
			if (HorizontalScrollBar.Visible && VerticalBar.Visible)
			{
				Rectangle r = this.ClientBounds;
				r.Width = VerticalBar.Width;
				r.Height = HorizontalScrollBar.Height;
				// The corner sits at the bottom. In right-to-left layout the vertical bar is on
				// the left, so the corner moves to the left edge.
				r.Y = this.ClientBounds.Bottom - r.Height;
				if (!IsRightToLeft)
					r.X = this.ClientBounds.Right - r.Width;
				else
					r.X = this.ClientBounds.X;
				Brush b = SystemBrushes.ScrollBar;
				if (UseSystemFlatMode)
					b = SystemBrushes.Control;
				e.Graphics.FillRectangle(b, r);
			}

			// Split boxes are painted as raised 3D buttons: CornerRectangle above the vertical
			// bar, HorizontalSplitBarBounds beside the horizontal bar.
			if (HasVerticalSplit && VerticalBar.Visible)
			{
				e.Graphics.FillRectangle(SystemBrushes.Control, this.CornerRectangle);
				ControlPaint.DrawBorder3D(e.Graphics, this.CornerRectangle, Border3DStyle.Raised);
			}

			if (HasHorizontalSplit && HorizontalScrollBar.Visible)
			{
				e.Graphics.FillRectangle(SystemBrushes.Control, this.HorizontalSplitBarBounds);
				ControlPaint.DrawBorder3D(e.Graphics, this.HorizontalSplitBarBounds, Border3DStyle.Raised);
			}
		}

		/// <summary>
		/// Given a graphics, a rectangle, and a column, it draws the dividers of the column.
		/// </summary>
		/// <param name="e"></param>
		/// <param name="r"></param>
		/// <param name="dc"></param>
		internal virtual void DrawCellDividers(PaintEventArgs e, Rectangle r, C1DisplayColumn dc)
		{
			// Shrinking the rectangle by one pixel keeps the horizontal grid line and the column
			// divider drawn along its edges inside this cell's pixels.
			r.Height--;
			r.Width--;
			GridLineStyle.DrawHorizontal(e.Graphics, r);
			dc.ColumnDivider.DrawVertical(e.Graphics, r, IsRightToLeft);
		}

		/// <summary>
		/// Gets the style object for any cell in the grid.
		/// </summary>
		/// <param name="dc">Display column of the cell</param>
		/// <param name="row">Row index</param>
		/// <param name="ignoreSelection">Ignores selection if true</param>
		/// <param name="ignoreFetchRowStyle">Do not get fetched styles</param>
		/// <returns></returns>
		public Style GetCellStyle(int row,
			C1DisplayColumn dc,
			bool ignoreSelection = false,
			bool ignoreFetchRowStyle = false)
		{
			Style cellStyle = null;
			// IndexOf gives -1 when dc does not belong to this view; in that case, or when row is
			// past Rows2, no style is computed.
			int col = this.DisplayColumns2.IndexOf(dc);
			if (col >= 0 && row < this.Rows2.Count)
				cellStyle = this.ComputeCellStyle(row,
						col,
						this.GetData(row, dc, -1).ToString(),
						ignoreSelection,
						false,
						false,
						ignoreFetchRowStyle);
			// The fallback still returns a fresh BaseStyle copy, so callers can always change the
			// result freely.
			if (cellStyle == null)
				cellStyle = BaseStyle.CloneStyle();
			return cellStyle;
		}

		/// <summary>
		/// Returns the style of the cell.
		/// </summary>
		/// <param name="viewRow">The <see cref="ViewRow"/> containing the cell.</param>
		/// <param name="row">The visible (View-based) index of the row.</param>
		/// <param name="col">The visible (View-based) index of the column.</param>
		/// <param name="celltext">The data contained in the cell.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual Style GetDataCellStyle(ViewRow viewRow, int row, int col, string celltext)
		{
			// Selection is ignored and the flat marquee styles are bypassed. The result therefore
			// carries the base, alternating, column, row, conditional and FetchCellStyle layers
			// but no highlight.
			return this.ComputeCellStyle(row,
				col,
				celltext,
				true,
				false,
				true);
		}

		/// <summary>
		/// Returns the style of the cell.
		/// </summary>
		/// <param name="row"></param>
		/// <param name="col"></param>
		/// <param name="celltext"></param>
		/// <param name="global"></param>
		/// <returns></returns>
		protected internal virtual Style GetCellStyle(int row, int col, string celltext, bool @global = false)
		{
			// The global flag is passed as ignoreAll: when true, the current-row treatment, the
			// fetched row style and selection are all skipped.
			return this.ComputeCellStyle(row, col, celltext, false, @global);
		}

		/// <summary>
		/// Determines whether the indexed column is the current column.
		/// </summary>
		/// <param name="c"></param>
		/// <returns></returns>
		internal virtual bool IsCurrentColumn(int c)
		{
			return c == CurrentColumn;
		}

		/// <summary>
		/// Builds a cell style by layering, in order: a BaseStyle clone, the even/odd row style,
		/// the column style, the fetched or cached row style, then the selection or current-cell
		/// style, the conditional style, and the FetchCellStyle override. The object returned is
		/// always a clone, so the caller owns it and changes to it never reach the cached copies.
		/// </summary>
		internal Style ComputeCellStyle(int row,
			int col,
			string celltext,
			bool ignoreSelection,
			bool ignoreAll,
			bool bypassFlatStyles = false,
			bool ignoreFetchRowStyle = false,
			bool isNull = false)
		{
			// ignoreAll implies ignoreSelection.
			if (ignoreAll == true)
				ignoreSelection = true;

			// ignoreAll suppresses the current-row status. The current-column status is only
			// consulted together with the row status, so on its own it has no effect.
			bool ThisIsTheMarqueeRow = (row == CurrentRow) && !ignoreAll;
			bool ThisIsTheMarqueeColumn = this.IsCurrentColumn(col);
			CellStyleFlag flag = CellStyleFlag.NormalCell;

			Style cellStyle = BaseStyle.CloneStyle();
			C1DisplayColumn dc = this.DisplayColumns2[col];

			if (AlternatingRows)
			{
				// Row 0 counts as even: even rows take EvenRowStyle2 and odd rows FooterStyle2.
				if ((row % 2) == 0)
					cellStyle.ApplyInheritedAttributes(this.EvenRowStyle2, false);
				else
					cellStyle.ApplyInheritedAttributes(this.FooterStyle2, false);
			}
			cellStyle.ApplyInheritedAttributes(dc.Style, true);
			// Row styles apply only when AllowRowSizing3 is set and ignoreAll is not. With
			// ignoreFetchRowStyle the cache is read without raising FetchRowStyle, and an uncached
			// row gets no row layer.
			if (AllowRowSizing3 && !ignoreAll)
				if (!ignoreFetchRowStyle)
				{
					FetchRowStyle(row);
					cellStyle.ApplyInheritedAttributes(this.FetchedRowStyle, true);
				}
				else if (RowCache.ContainsKey(row))
					cellStyle.ApplyInheritedAttributes((Style) RowCache[row], true);

			bool isSelected = false;
			bool isInSelectedRow = false;

			if (!ignoreSelection)
			{
				if (Grid.selectedRows.IndexOf(row) != -1)
					isInSelectedRow = true;

				// In intersect mode a cell is selected only when both its column and its row are
				// selected; otherwise either suffices. Example: column selected, row not:
				// intersect gives false, union gives true. ShouldHighlightCell is asked only in
				// union mode when neither is selected.
				if (Grid.intersectSelection)
				{
					if (dc.m_dataCol.selected & isInSelectedRow)
						isSelected = true;
				}
				else if (dc.m_dataCol.selected | isInSelectedRow)
					isSelected = true;
				else if (this.ShouldHighlightCell(row, col))
					isSelected = true;
			}

			bool ThisIsaFlatMarqueeRow = this.Marquee == MarqueeEnum.HighlightRow || this.Marquee == MarqueeEnum.HighlightRowRaiseCell;

			// Selection takes precedence over the current-cell style. The latter needs the current
			// row, plus either a whole-row highlight marquee, or HighlightCell on the current
			// column while the host is ready and this view is active.
			if (isSelected)
			{
				cellStyle.ApplyInheritedAttributes(ComboStyle, false);
			}
			else if ((!bypassFlatStyles) && ThisIsTheMarqueeRow)
			{
				if (ThisIsaFlatMarqueeRow
						|| (this.Marquee == MarqueeEnum.HighlightCell && ThisIsTheMarqueeColumn && IsHostReady && Grid.viewManager.ActiveView == this))
				{
					cellStyle.ApplyInheritedAttributes(CurrentCellStyle, false);
				}
			}

			// These flags describe the cell's state to the conditional styles and to
			// FetchCellStyle handlers. CurrentCell and UpdatedCell are set only on the current
			// row.
			if (isInSelectedRow)
			{
				flag |= CellStyleFlag.SelectedRow;
			}

			if (ThisIsTheMarqueeRow)
			{
				if (ThisIsaFlatMarqueeRow)
					flag |= CellStyleFlag.MarqueeRow;
				if (ThisIsTheMarqueeColumn)
					flag |= CellStyleFlag.CurrentCell;
				if (Grid.IsCellPending(dc.m_dataCol))
					flag |= CellStyleFlag.UpdatedCell;
			}

			// The column's conditional style is chosen from the flags and the cell text, so the
			// same column can style cells differently by value.
			bool IncludeNormalStyle = dc.Style.HasConditions();
			if (IncludeNormalStyle)
			{
				Style styleDelegate = null;
				if (dc.Style.FindConditionStyle(out styleDelegate, flag, celltext))
					cellStyle.ApplyInheritedAttributes(styleDelegate, false);
			}

			// A column that fetches styles keeps one override per row in extraData. It is reused
			// only while flags, selection and the null state are unchanged; otherwise
			// FetchCellStyle is raised with cellStyle so the handler can change it.
			if (dc.FetchStyle)	// FetchCellStyle event
			{
				CellStyleOverride cachedResult = (CellStyleOverride)dc.extraData[row];

				if (cachedResult == null || cachedResult.Flags != flag ||
					cachedResult.Enabled != isSelected || cachedResult.Persistent != isNull)
				{
					int viewIndex = Grid.splitCollection.IndexOf(this);
					FetchCellStyleEventArgs e = new FetchCellStyleEventArgs(flag, viewIndex, row, col, cellStyle, dc);
					Grid.RaiseFetchCellStyle(e);
					// The handler's edited object is the one cached, and a clone is returned, so
					// later changes by the caller do not alter the cached override.
					dc.extraData[row] = new CellStyleOverride(flag, cellStyle, isSelected, isNull);
					cellStyle = cellStyle.CloneStyle();
				}
				else
					cellStyle = cachedResult.CellStyle.CloneStyle();
			}

			return cellStyle;
		}

		/// <summary>
		/// The base view highlights no extra cells; overrides can add some in union selection mode.
		/// </summary>
		internal virtual bool ShouldHighlightCell(int row, int col)
		{
			return false;
		}

		/// <summary>
		/// The base view allows buttons on every row; overrides can suppress them per row.
		/// </summary>
		internal virtual bool CanDrawCell(int row)
		{
			return true;
		}

		/// <summary>
		/// Draws the button of a cell. Always returns false, so the cell content is drawn afterwards.
		/// </summary>
		internal virtual bool DrawCellButton(Graphics g, Style buttonStyle, ref Rectangle r, int col, int row,
			string cellText, bool hasButton, bool buttonText, bool buttonAlways, bool customStyle, bool isCurrent,
			Image buttonImage, bool hasError, Color buttonColor, Stretch buttonStretch = Stretch.Fill, Stretch buttonImageStretch = Stretch.None, ImageAlignment buttonImageAlignment = ImageAlignment.TopCenter, bool mergedCell = false)
		{
			bool isNull = false;
			// A button needs Button or ButtonText on the column. It is shown on every row with
			// buttonAlways, otherwise only on the current cell of the active view.
			if (CanDrawCell(row) && (hasButton | buttonText))
			{
				if (buttonAlways || (isCurrent && Grid.viewManager.ActiveView == this))
				{
					if (buttonText)
					{
						// A text button fills the cell, draws its own borders and returns at once.
						// A dropdown button below instead narrows r to the area left for the text.
						r = DrawFlatCellBorders(g, buttonStyle, r, col, row, cellText, buttonText, buttonAlways, customStyle, isCurrent);
						return isNull;
					}
					r = DrawDropDownButton(g, buttonStyle, r, col, row, customStyle, buttonImage, buttonStretch, buttonImageStretch, buttonImageAlignment, buttonColor);
				}
			}
			return isNull;
		}

		/// <summary>
		/// Takes a strip as wide as a system vertical scroll bar from the right of r for the button
		/// and returns the narrowed r. Example: r at x=0, width 100, bar width 17 leaves r width 83
		/// and puts the button at x=83, width 17.
		/// </summary>
		private Rectangle DrawDropDownButton(Graphics g, Style buttonStyle,
		 Rectangle r, int col, int row,
		 bool customStyle, Image buttonImage,
		 Stretch buttonStretch, Stretch buttonImageStretch, ImageAlignment buttonImageAlignment, Color buttonColor)
		{
			Rectangle scrollbarRec = r;
			scrollbarRec.Width = SystemInformation.VerticalScrollBarWidth;

			// An unstretched button is capped at the system horizontal scroll bar height; a
			// stretched one spans the full cell height.
			if (buttonStretch == Stretch.None)// if the button is not stretched, give it the normal height
				scrollbarRec.Height = Math.Min(SystemInformation.HorizontalScrollBarHeight, r.Height);

			r.Width -= SystemInformation.VerticalScrollBarWidth;
			scrollbarRec.X = r.Right;

			// The button looks flat in Flat mode and follows MouseButtonState on the clicked cell
			// (CellClickPoint holds row in X and column in Y). In Popup mode it is flat unless
			// TryRegisterHit succeeds.
			ButtonState state = ButtonState.Normal;

			if (Grid.flatModeValue == FlatModeEnum.Flat)
			{
				state = ButtonState.Flat;
			}
			else if (row == this.CellClickPoint.X && col == this.CellClickPoint.Y)
			{
				state = this.MouseButtonState;
			}
			else if (Grid.flatModeValue == FlatModeEnum.Popup)
			{
				state = buttonPainter.TryRegisterHit(ExportFormat.Button, scrollbarRec, col, row) ?
					ButtonState.Normal : ButtonState.Flat;
			}
			if (ThemedRenderer.IsSupported && !HasHost)
			{
				// The themed look is Pressed for any non-normal state, Hot when the mouse is over
				// the button inset by one pixel, and Normal otherwise.
				LicenseLevel light = LicenseLevel.Normal;

				if (state != ButtonState.Normal)
				{
					light = LicenseLevel.Pressed;
				}
				else
				{
					Point p3 = new Point(
						System.Windows.Forms.Control.MousePosition.X,
						System.Windows.Forms.Control.MousePosition.Y);
					Point lp3 = Grid.PointToClient(p3);

					if (new Rectangle(scrollbarRec.Left + 1, scrollbarRec.Top + 1, scrollbarRec.Width - 2, scrollbarRec.Height - 2).Contains(lp3))
						light = LicenseLevel.Hot;
				}
				// Without a custom style the button grows one pixel on each side to cover the cell
				// border. With a theme it is filled with FilterBarStyle.BackColor and outlined
				// with its ForeColor, or SelectedStyle's colours when hot or pressed.
				if (!customStyle)
				{
					scrollbarRec.Inflate(1, 1);

					GaldaTia grid = Grid as GaldaTia;
					if (grid._theme != null)
					{
						Rectangle drawRect = scrollbarRec;
						drawRect.Inflate(-1, -1);
						Color foreColor = grid.FilterBarStyle.BackColor, backColor = grid.FilterBarStyle.ForeColor;
						if (light != LicenseLevel.Normal)
						{
							foreColor = grid.SelectedStyle.BackColor;
							backColor = grid.SelectedStyle.ForeColor;
						}
						using (SolidBrush sb = new SolidBrush(foreColor))
							g.FillRectangle(sb, drawRect);
						using (Pen p = new Pen(backColor))
							g.DrawRectangle(p, drawRect);
					}
					else
						Grid.rendererHelper.DrawButton(g, scrollbarRec, light);

					// The text area loses one pixel on each side to match the enlarged button.
					r.Inflate(-1, -1);
				}
				// The image or arrow is drawn two pixels inside the button, and the later
				// Inflate(2, 2) restores the rectangle for the fill below.
				scrollbarRec.Inflate(-2, -2);
				if (buttonImage != null)
					DrawPictureInRect(g, scrollbarRec, buttonImage, buttonImageStretch, buttonImageAlignment, buttonColor);
				else
					DrawDownArrow(g, scrollbarRec, BaseStyle.ForeColor);
				if (customStyle)
				{
					Border3DStyle style = state == ButtonState.Normal ? Border3DStyle.Raised : Border3DStyle.Flat;
					style |= Border3DStyle.Adjust;
					ControlPaint.DrawBorder3D(g, scrollbarRec, style);
				}
				scrollbarRec.Inflate(2, 2);
			}
			else if (scrollbarRec.Height > 0 && scrollbarRec.Width > 0)
			{
				if (buttonImage != null)
				{
					scrollbarRec.Inflate(-2, -2);
					DrawPictureInRect(g, scrollbarRec, buttonImage, buttonImageStretch, buttonImageAlignment, buttonColor);
					Border3DStyle style = state == ButtonState.Normal ? Border3DStyle.Raised : Border3DStyle.Flat;
					style |= Border3DStyle.Adjust;
					ControlPaint.DrawBorder3D(g, scrollbarRec, style);
					scrollbarRec.Inflate(2, 2);
				}
				else
					ControlPaint.DrawComboButton(g, scrollbarRec, state);
			}

			// Fills the gap below a capped button with the cell background. Example (unthemed):
			// cell height 40, button 17 gives a 23-pixel strip; a full-height button leaves height
			// 0.
			scrollbarRec.Y = scrollbarRec.Bottom;
			scrollbarRec.Height = r.Bottom - scrollbarRec.Top;

			g.FillRectangle(buttonStyle.BackColorBrush, scrollbarRec);
			return r;
		}

		/// <summary>
		/// Draws the image into a bitmap the size of r, cleared to backColor, then copies that
		/// bitmap to r. A zero width or height returns early because a bitmap cannot have that
		/// size.
		/// </summary>
		private void DrawPictureInRect(Graphics g, Rectangle r, Image buttonImage,
			Stretch stretch, ImageAlignment imageAlignment, Color backColor)
		{
			if (r.Width == 0 || r.Height == 0)
				return;

			Rectangle srcRect = new Rectangle();
			Rectangle destRect = new Rectangle(0, 0, r.Width, r.Height);

			// Fill scales the image to the whole area, None keeps its own size and aligns it, and
			// Uniform scales by the smaller ratio and aligns. Example: area 20x10, image 40x40
			// gives scales 0.5 and 0.25, so the image becomes 10x10.
			switch (stretch)
			{
				case Stretch.Fill:
					srcRect = destRect;
					break;

				case Stretch.None:
					srcRect.Width = buttonImage.Width;
					srcRect.Height = buttonImage.Height;

					AlignImageRectangle(destRect, ref srcRect, imageAlignment);
					break;

				case Stretch.Uniform:
					float scaleX = destRect.Width / (float)buttonImage.Width;
					float scaleY = destRect.Height / (float)buttonImage.Height;

					float minScale = Math.Min(scaleX, scaleY);

					// <= 0 causes memory exception.
					srcRect.Width = Math.Max(
						(int)(buttonImage.Width * minScale),
						1);
					srcRect.Height = Math.Max(
						(int)(buttonImage.Height * minScale),
						1);

					AlignImageRectangle(destRect, ref srcRect, imageAlignment);
					break;
			}

			// draw the stretched image into a new, buffer image with our background
			using (Bitmap bufferImage = new Bitmap(destRect.Width, destRect.Height))
			{
				using (Graphics g0 = Graphics.FromImage(bufferImage))
				{
					using (SolidBrush b = new SolidBrush(backColor))
					{
						g0.Clear(backColor);
						g0.DrawImage(buttonImage, srcRect);
						g.DrawImage(bufferImage, r);
					}
				}
			}
		}

		/// <summary>
		/// Moves srcRect by the slack between the area and the image. Example: area width 20, image
		/// 10 gives dx=10, so TopCenter adds 5. A larger image gives negative slack and is shifted
		/// up or left, so it is cropped on both sides.
		/// </summary>
		private void AlignImageRectangle(Rectangle destRect, ref Rectangle srcRect, ImageAlignment alignment)
		{
			int dx = destRect.Width - srcRect.Width;
			int dy = destRect.Height - srcRect.Height;

			switch (alignment)
			{
				case ImageAlignment.TopLeft: break;
				case ImageAlignment.MiddleLeft:
					srcRect.Y += dy / 2;
					break;
				case ImageAlignment.BottomLeft:
					srcRect.Y += dy;
					break;
				case ImageAlignment.TopCenter:
					srcRect.X += dx / 2;
					break;
				case ImageAlignment.Center:
					srcRect.X += dx / 2;
					srcRect.Y += dy / 2;
					break;
				case ImageAlignment.BottomCenter:
					srcRect.X += dx /2;
					srcRect.Y += dy;
					break;
				case ImageAlignment.TopRight:
					srcRect.X += dx;
					break;
				case ImageAlignment.MiddleRight:
					srcRect.X += dx;
					srcRect.Y += dy / 2;
					break;
				case ImageAlignment.BottomRight:
					srcRect.X += dx;
					srcRect.Y += dy;
					break;
			}
		}

		/// <summary>
		/// Draws the background and borders of a text button cell.
		/// </summary>
		private Rectangle DrawFlatCellBorders(Graphics g, Style thisStyle,
			 Rectangle r, int col, int row, string cellText,
			 bool buttonText, bool buttonAlways, bool customStyle, bool isCurrent)
		{
			// Pushed and hot are both true on the clicked cell while the mouse is not Normal. In
			// Flat mode only pushed is true. In Popup mode both are true unless TryRegisterHit
			// succeeds.
			bool pushed = false;
			bool hot = false;

			if (row == this.CellClickPoint.X && col == this.CellClickPoint.Y &&
				this.MouseButtonState != ButtonState.Normal)
			{
				hot = pushed = true;
			}
			else if (Grid.flatModeValue == FlatModeEnum.Flat)
				pushed = true;
			else if (Grid.flatModeValue == FlatModeEnum.Popup)
			{
				hot = pushed = !buttonPainter.TryRegisterHit(ExportFormat.Button, r, col, row);
			}
			// On the themed path, a non-custom style first draws the text with Opaque cleared so
			// no background is painted. Then the borders and a themed button one pixel larger than
			// the inner cell rectangle are drawn.
			if (ThemedRenderer.IsSupported && !HasHost)
			{
				if (!customStyle)
				{
					thisStyle.store.SetAttribute(AttributeFlags.Opaque, false);
					thisStyle.DrawTextBlock(g, r, cellText);
				}

				Rectangle paintableRealEstate = thisStyle.GetCellRectangle(r);

				LicenseLevel lstate = LicenseLevel.Normal;

				// The mouse is tested against the inner cell rectangle inset by one pixel to pick
				// Hot.
				if (hot && pushed)
				{
					lstate = LicenseLevel.Pressed;
				}
				else
				{
					Point p3 = new Point(
						System.Windows.Forms.Control.MousePosition.X,
						System.Windows.Forms.Control.MousePosition.Y);
					Point lp3 = Grid.PointToClient(p3);

					Rectangle hotZone = paintableRealEstate;
					hotZone.Inflate(-1, -1);
					if (hotZone.Contains(lp3))
						lstate = LicenseLevel.Hot;
				}
				thisStyle.Borders.Draw(g, r);

				paintableRealEstate.Inflate(1, 1);

				Grid.rendererHelper.DrawButton(g, paintableRealEstate, lstate);
				r.Inflate(-1, -1);
			}
			else
			{
				// Unthemed, the border is flat when pushed and raised otherwise. DrawCellButton
				// calls this only with buttonText set and either buttonAlways or the current cell,
				// so the background becomes Control there.
				if (pushed)
					thisStyle.Borders.BorderType = BorderTypeEnum.Flat;
				else
					thisStyle.Borders.BorderType = BorderTypeEnum.Raised;
				if ((!thisStyle.store.HasLocalAttribute(AttributeFlags.BackgroundImage) &&
					!thisStyle.store.HasLocalAttribute(AttributeFlags.BackColor)) || (buttonAlways || (buttonText & isCurrent)))
					thisStyle.BackColor = SystemColors.Control;
				thisStyle.Borders.Draw(g, r);

				// When pressed, the content shifts two pixels right and down for a sunken look
				// before the inner rectangle is taken.
				if (pushed & hot)
				{
					r.X += 2;
					r.Width -= 2;
					r.Y += 2;
					r.Height -= 2;
				}
				r = thisStyle.GetCellRectangle(r);
			}
			return r;
		}

		/// <summary>
		/// Draws a downward triangle whose base is at one third of the height and whose half-width
		/// is a third of the smaller of the system bar height and r.Height. Example: r 17x17 at
		/// origin with bar height 17 gives points (3,5), (13,5) and (8,10).
		/// </summary>
		internal static void DrawDownArrow(Graphics g, Rectangle r, Color ForeColor)
		{
			int y = r.Top + r.Height / 3;
			int halfWidth = Math.Min(SystemInformation.HorizontalScrollBarHeight, r.Height) / 3;
			int x = r.Left + r.Width / 2;

			Point p1 = new Point(x - halfWidth, y);
			Point p2 = new Point(x + halfWidth, y);
			Point p3 = new Point(x, y + halfWidth);

			Point[] points = { p1, p2, p3 };
			// The triangle is both filled and outlined, so small arrows keep solid edges.
			using (SolidBrush sb = new SolidBrush(ForeColor))
				g.FillPolygon(sb, points);
			using (Pen p = new Pen(ForeColor))
				g.DrawPolygon(p, points);
		}

		/// <summary>
		/// Determines whether the indexes passed correspond with the current cell.
		/// </summary>
		/// <param name="row"></param>
		/// <param name="col"></param>
		/// <returns></returns>
		internal virtual bool IsCurrentCell(int row, int col)
		{
			return CurrentRow == row && CurrentColumn == col;
		}

		/// <summary>
		/// Determines whether the cell indicated by the given indexes is selected.
		/// </summary>
		/// <param name="row"></param>
		/// <param name="col"></param>
		/// <returns></returns>
		internal virtual bool IsCellMarqueed(int row, int col)
		{
			// Uses the same selection rule as ComputeCellStyle, but without ShouldHighlightCell
			// and with no way to ignore selection.
			C1DisplayColumn dc = this.DisplayColumns2[col];
			bool isSelected = false;

			bool isInSelectedRow = false;
			if (Grid.selectedRows.IndexOf(row) != -1)
			{
				isInSelectedRow = true;
			}

			if (Grid.intersectSelection)
			{
				if (dc.m_dataCol.selected & isInSelectedRow)
				{
					isSelected = true;
				}
			}
			else if (dc.m_dataCol.selected | isInSelectedRow)
			{
				isSelected = true;
			}

			return isSelected;
		}

		/// <summary>
		/// Gets the rectangle of the error icon at the indicated cell.
		/// </summary>
		/// <param name="row">Row index of cell</param>
		/// <param name="col">Column index of cell</param>
		/// <returns>Icon rectangle.</returns>
		internal Rectangle GetButtonRect(int row, int col)
		{
			// The icon rectangle starts at the cell's top-left corner and has the error icon's
			// size.
			Rectangle r = this.GetCellBounds2(row, col);
			r.Width = this.Grid.errorIcon.Width;
			r.Height = this.Grid.errorIcon.Height;
			return r;
		}

		/// <summary>
		/// Paints the error icon in the indicated rectangle.
		/// </summary>
		/// <param name="g">View's graphics object.</param>
		/// <param name="style">Cell style</param>
		/// <param name="r">Rectangle used to paint the icon</param>
		internal void DrawButtonBackground(Graphics g, Style style, Rectangle r)
		{
			// The whole r is filled with the style's back colour. The icon is then drawn at its
			// own height across r's full width, so r must already be icon-wide to avoid
			// stretching.
			Brush b = new SolidBrush(style.BackColor);
			g.FillRectangle(b, r);
			r.Height = this.Grid.errorIcon.Height;
			g.DrawImage(this.Grid.errorIcon, r);

			b.Dispose();
		}

		internal virtual void DrawCellContent(Graphics g, Style thisStyle, Rectangle r, int row, int col, string cellText, bool hasError)
		{
			// thisStyle is the caller's own clone from ComputeCellStyle, so the border, opacity
			// and colour changes made while drawing do not reach shared styles.
			bool isCurrent = IsCurrentCell(row, col);

			bool isSelected = IsCellMarqueed(row, col);

			DrawCellFlags drawFlag = DrawCellFlags.None;

			C1DisplayColumn obj;

			// A custom renderer draws first. Its returned flags tell which parts it handled:
			// Border skips the border, Background draws text without a background, and Content
			// skips the text.
			if (this.Grid.Renderer != null)
			{
				int viewIndex = this.Grid.splitCollection.IndexOf(this);
				GridRenderer.CellType cType = GridRenderer.CellType.Normal;

				if (isSelected)
				{
					cType = GridRenderer.CellType.Highlight;
				}

				drawFlag = Grid.DrawCell(g, r, viewIndex, row, col, cellText, thisStyle, cType);
			}

			if ((drawFlag & DrawCellFlags.Border) == 0)
			{
				thisStyle.Borders.Draw(g, r);
			}
			r = thisStyle.GetContentRectangle(r);

			// Once the border is drawn, the border type is set to None so later drawing with this
			// style does not outline the cell again.
			thisStyle.Borders.BorderType = BorderTypeEnum.None;

			obj = this.DisplayColumns2[col];

			// DrawCellButton returns false, so this block runs after any button. By then r has
			// been narrowed by a dropdown or replaced by a text button's inner rectangle.
			if (!this.DrawCellButton(g, thisStyle, ref r, col, row, cellText, obj.Button, obj.ButtonText, obj.ButtonAlways, obj.ButtonCustomStyle, isCurrent, obj.m_dataCol.ButtonPicture, hasError, obj.m_dataCol.ButtonPictureBackColor, obj.m_dataCol.ButtonStretch, obj.m_dataCol.ButtonPictureStretch, obj.m_dataCol.ButtonPictureAlignment, false))
			{
				Rectangle brec = r;
				int pwidth = 0;
				// The error icon takes its width from the left of the text area. Example: r at
				// x=10, width 80, icon 16 puts the text at x=26 with width 64 and the icon at x=10
				// with width 16.
				if (hasError)
				{
					pwidth = this.Grid.errorIcon.Width;
					r.X += pwidth;
					r.Width -= pwidth;
				}

				if ((drawFlag & DrawCellFlags.Background) != 0)
				{
					thisStyle.store.SetAttribute(AttributeFlags.Opaque, false);
				}

				if ((drawFlag & DrawCellFlags.Content) == 0)
				{
					thisStyle.DrawTextBlock(g, r, cellText);
				}

				if (hasError)
				{
					// r was narrowed, so the icon gets its own rectangle
					brec.Width = pwidth;
					this.DrawButtonBackground(g, thisStyle, brec);
				}
			}
		}

		protected internal virtual bool ShouldDrawLines(int row, int col)
		{
			return true;
		}

		/// <summary>
		/// Three rectangles are used: ComputeCellRect for the clip test, GetCellArea for owner
		/// drawing and dividers, and GetCellBounds2 for the content.
		/// </summary>
		internal virtual void DrawCell(PaintEventArgs e, int row, int col)
		{
			C1DisplayColumn dc = this.DisplayColumns2[col];
			if (dc == null)
				return;

			if (dc.Visible == false)
				return;

			bool hasError = this.HasColError(row, dc.DataColumn);

			Rectangle rec = this.ComputeCellRect(row, col);
			if (!e.ClipRectangle.IntersectsWith(rec))
				return;

			rec = this.GetCellArea(row, col);
			string cellText = GetData(row, dc, -1).ToString();

			Style cellStyle = GetCellStyle(row, col, cellText);
			// In right-to-left layout the horizontal alignment is mirrored according to the column
			// type.
			if (IsRightToLeft)
				cellStyle.HorizontalAlignment = this.FlipAlignmentForRtl(cellStyle.HorizontalAlignment, dc.m_dataCol.ColumnType, true);
			Rectangle cellRec = this.GetCellBounds2(row, col);
			if (dc.OwnerDraw)
			{
				int viewIndex = this.Grid.splitCollection.IndexOf(this);
				OwnerDrawCellEventArgs odE =
					new OwnerDrawCellEventArgs(
					e.Graphics, rec, viewIndex, row, col, cellText, cellStyle, dc);
				Grid.RaiseOwnerDrawCell(odE);

				// A handled owner-drawn cell gets only its dividers; content and marquee tracking
				// are skipped.
				if (odE.Handled)
				{
					this.DrawCellDividers(e, rec, dc);
					return;
				}
			}

			this.DrawCellContent(e.Graphics, cellStyle, cellRec, row, col, cellText, hasError);
			if (ShouldDrawLines(row, col))
				this.DrawCellDividers(e, rec, dc);

			// Marks the marquee active for the current row outside editing and layout
			// recalculation: for any column with DottedRowBorder, otherwise only for the current
			// column.
			if (!IsEditing)
				if (!IsLayoutDirty)
					if (row == CurrentRow)
						if (this.Marquee == MarqueeEnum.DottedRowBorder || col == CurrentColumn)
							MarqueeActive = true;
		}

		internal virtual bool IsRowInClip(int row, Rectangle r)
		{
			int rowTop = this.GetRowTop(row);
			int rowHeight = this.GetRowHeight(row);
			// A row overlapping the clip vertically counts as inside, and touching edges count
			// too. Example: top 100, height 20, clip top 120 is inside.
			if (rowTop > r.Bottom || (rowTop + rowHeight < r.Top))
				return false;
			return true;
		}

		/// <summary>
		/// Paints one empty filler cell below the data rows. viewIndex is the last row's view index
		/// and levelHeight is how far below it this filler row lies. Its style is base, alternating
		/// by row parity and column, with empty text.
		/// </summary>
		internal void DrawRowCell(PaintEventArgs e, int row, int col, int firstVisibleDataRow,
			int viewIndex, int levelHeight)
		{
			C1DisplayColumn dc = this.DisplayColumns2[col];
			if (dc == null || dc.Visible == false)
				return;

			Style cellStyle = this.BaseStyle.CloneStyle();
			Rectangle rec = this.GetFullCellArea(viewIndex, col);

			// With no data rows the start is one row above DataRect, so moving down by one row
			// height lands on DataRect.Top.
			if (firstVisibleDataRow == 0)
			{
				rec.Y = this.DataRect.Top - this.RowHeight;
				rec.Height = this.RowHeight;
			}

			// The filler starts below the reference row when that row is visible or none exists;
			// otherwise it overlays that row's position.
			if (viewIndex == -1 || Rows2[viewIndex].Visible == true)
				rec.Y = rec.Bottom;
			rec.Y += levelHeight;
			rec.Height = this.RowHeight;

			if (AlternatingRows)
			{
				if ((row % 2) == 0)
					cellStyle.ApplyInheritedAttributes(this.EvenRowStyle2, false);
				else
					cellStyle.ApplyInheritedAttributes(this.FooterStyle2, false);
			}

			cellStyle.ApplyInheritedAttributes(this.DisplayColumns2[col].Style, true);
			cellStyle.DrawTextCell(e.Graphics, rec, "");

			this.DrawCellDividers(e, rec, this.DisplayColumns2[col]);
		}

		/// <summary>
		/// Fills the space below the last data row with empty cells, one row height at a time,
		/// until DataRect's bottom. When no row is visible, filling starts at DataRect's top with
		/// view index -1.
		/// </summary>
		internal virtual void PaintEmptyRows2(PaintEventArgs e)
		{
			// Painting extra rows.
			int firstVisibleDataRow = this.RowCount2;
			int firstVisibleViewIndex = this.GetLastVisibleRow();
			if (this.FindFirstVisibleRow(0) == -1)
			{
				firstVisibleDataRow = 0;
				firstVisibleViewIndex = -1;
			}

			Rectangle rec = this.GetFullCellArea(firstVisibleViewIndex, this.GetFirstVisibleColumn(false));
			// Starts at DataRect's top when there are no rows or the reference area is empty;
			// otherwise starts one row below a visible last row.
			if (firstVisibleDataRow == 0 || rec.Height <= 0)
				rec.Y = DataRect.Top;
			else if (Rows2[firstVisibleViewIndex].Visible == true)
				rec.Y += this.RowHeight;

			rec.Height = this.RowHeight;
			int extraAbsoluteHeight = 0;
			if (rec.Bottom < DataRect.Bottom)
			{
				// rec only tracks progress for the loop test. DrawRowCell works out each cell's
				// position from extraAbsoluteHeight, and absoluteViewRow fixes the odd/even
				// styling.
				int absoluteViewRow = firstVisibleViewIndex + 1;

				while (rec.Top < DataRect.Bottom)
				{
					// Scrollable columns are clipped to DataRect and frozen columns 0 through
					// FrozenColumnCount to FrozenRect, as in ButtonPart.
					e.Graphics.SetClip(DataRect);
					for (int j = this.GetFirstVisibleColumn(false); j <= this.GetLastVisibleColumn(false); j++)
					{
						this.DrawRowCell(e, absoluteViewRow, j,
							firstVisibleDataRow, firstVisibleViewIndex, extraAbsoluteHeight);
					}
					e.Graphics.SetClip(FrozenRect);
					for (int j = 0; j <= this.FrozenColumnCount; j++)
					{
						this.DrawRowCell(e, absoluteViewRow, j,
							firstVisibleDataRow, firstVisibleViewIndex, extraAbsoluteHeight);
					}

					extraAbsoluteHeight += this.RowHeight;
					rec.Offset(0, this.RowHeight);
					absoluteViewRow++;
				}
				return;
			}

			// When the filler would start at or past DataRect's bottom, only one filler row is
			// drawn, for the scrollable columns.
			for (int col = this.GetFirstVisibleColumn(false); col <= this.GetLastVisibleColumn(false); col++)
			{
				this.DrawRowCell(e, firstVisibleViewIndex + 1, col,
					firstVisibleDataRow, firstVisibleViewIndex, extraAbsoluteHeight);
			}
		}

		/// <summary>
		/// Drops every column's cached cell overrides and the row style cache, so the next paint
		/// raises FetchCellStyle and FetchRowStyle again.
		/// </summary>
		internal void ClearFetchedStyles()
		{
			int count = DisplayColumns2.Count;
			for (int index = 0; index < count; index++)
			{
				DisplayColumns2[index].extraData.Clear();
			}
			ClearRowCache();
		}

		internal void ClearRowStyle(int rowIndex, int colIndex)
		{
			// Out-of-range columns and columns that do not fetch styles are ignored.
			if (colIndex > -1 && colIndex < DisplayColumns2.Count && DisplayColumns2[colIndex].FetchStyle)
			{
				DisplayColumns2[colIndex].extraData.Remove(rowIndex);
			}
		}

		internal void ClearColumnStyles(int rowIndex)
		{
			for (int index = 0; index < DisplayColumns2.Count; index++)
			{
				if (DisplayColumns2[index].FetchStyle)
				{
					DisplayColumns2[index].extraData.Remove(rowIndex);
				}
			}
		}

		/// <summary>
		/// Forgets both the cached row style and every cached cell override for the row, so both
		/// events are raised again for it.
		/// </summary>
		internal void ForgetRowStyle(int rowIndex)
		{
			if (this.RowCache.ContainsKey(rowIndex))
			{
				this.RowCache.Remove(rowIndex);
			}
			this.ClearColumnStyles(rowIndex);
		}

		internal void FetchRowStyle(int rowIndex)
		{
			// A call made while one is already running, for example from a FetchRowStyle handler,
			// returns at once and leaves FetchedRowStyle as it is.
			if (fetchingRowStyle != false)
				return;

			fetchingRowStyle = true;
			try
			{
				// When AllowRowSizing3 is off, nothing is fetched and FetchedRowStyle keeps its
				// previous value.
				if (this.AllowRowSizing3)
				{
					// A cached row reuses its stored style without raising the event.
					if (RowCache.ContainsKey(rowIndex))
					{
						FetchedRowStyle = (Style) this.RowCache[rowIndex];
						return;
					}

					if (AlternatingRows)
					{
						if ((rowIndex % 2) == 0)
							FetchedRowStyle = EvenRowStyle2.CloneStyle();
						else
							FetchedRowStyle = FooterStyle2.CloneStyle();
					}
					else
					{
						FetchedRowStyle = BaseStyle.CloneStyle();
					}

					// fetch...
					FetchRowStyleEventArgs e = new FetchRowStyleEventArgs(
						this.Grid.splitCollection.IndexOf(this),
						rowIndex,
						FetchedRowStyle);
					// The handler edits FetchedRowStyle in place, and that object is cached. If
					// the handler throws, nothing is cached and the finally block still clears the
					// guard.
					this.Grid.RaiseFetchRowStyle(e);

					this.RowCache.Add(rowIndex, FetchedRowStyle);
				}
			}
			finally
			{
				fetchingRowStyle = false;
			}
		}

		/// <summary>
		/// Main cell-painting pass. It returns when no column is visible, and it fetches each row's
		/// style before drawing its cells so ComputeCellStyle finds it in RowCache.
		/// </summary>
		internal virtual void ButtonPart(PaintEventArgs e)
		{
			int dcsCount = this.GetFirstVisibleColumn(false);
			if (dcsCount < 0)
				return;
			int firstVisibleRowIndex = this.GetFirstVisibleRow();
			if (firstVisibleRowIndex >= 0 && Rows2.Count > 0)
			{
				int lastVisibleRow = this.GetLastVisibleRow();

				for (int i = firstVisibleRowIndex; i <= lastVisibleRow; i++)
				{
					if (this.IsRowInClip(i, e.ClipRectangle) == false)
						continue;

					if (this.AllowRowSizing3)
						this.FetchRowStyle(i);

					if (i < 0 || i >= Rows2.Count || Rows2[i].IsShown)
					{
						if (dcsCount >= 0)
						{
							e.Graphics.SetClip(DataRect);
							int hsplit = this.GetFirstVisibleColumn(false);
							int cols = this.GetLastVisibleColumn(false);
							// Scrollable columns flagged SelectedFlag are not painted in this
							// pass.
							for (int j = hsplit; j <= cols; j++)
							{
								if (!DisplayColumns2[j].SelectedFlag)
									this.DrawCell(e, i, j);
							}
							// FrozenColumnCount is the last frozen column index, so -1 means no
							// frozen columns and 0 means one.
							if (FrozenColumnCount > -1)
							{
								e.Graphics.SetClip(FrozenRect);
								for (int j = 0; j <= FrozenColumnCount; j++)
									this.DrawCell(e, i, j);
							}
						}
					}
				}
			}

			// Filler rows are painted after the data rows when the grid's emptyRows is set.
			if (this.Grid.emptyRows)
				this.PaintEmptyRows2(e);
		}

		internal virtual bool NeedsVerticalScrollBar()
		{
			// A vertical bar is needed when ScrollBase exceeds the data area height.
			return this.ScrollBase > this.DataRect.Height;
		}

		internal virtual bool NeedsHorizontalScrollBar()
		{
			// For a C1TrueDBDropdown the vertical bar's width counts as usable width. Example:
			// range 210, data width 200, bar 17 gives no horizontal bar.
			return this.HorizontalScrollRange > (this.DataRect.Width + (Grid is C1TrueDBDropdown ? VerticalBar.Width : 0));
		}

		internal virtual int ClampHorizontalScroll(int value)
		{
			// Only the upper bound is clamped; values below Minimum are passed through.
			if (value > HorizontalScrollBar.Maximum)
				value = HorizontalScrollBar.Maximum;
			return value;
		}

		internal virtual void SetHorizontalScroll(int value)
		{
			// The value is set only while the bar is marked visible.
			if (HorizontalScrollBar.VisibleSet)
				HorizontalScrollBar.Value = ClampHorizontalScroll(value);
		}

		internal virtual int ClampVerticalScroll(int value)
		{
			if (value > this.VerticalBar.Maximum)
				value = this.VerticalBar.Maximum;
			return value;
		}

		internal virtual void SetVerticalScroll(int value)
		{
			if (VerticalBar.Visible)
				VerticalBar.Value = ClampVerticalScroll(value);
		}

		internal virtual void UpdateVerticalScrollBar()
		{
			this.VerticalBar.Minimum = 0;
			// The range is 0 to ScrollBase-1.
			this.VerticalBar.Maximum = this.ScrollBase - 1;

			if (this.DataRect.Height > 0)
			{
				// The page size comes from the shortest sibling view, so synchronized views page
				// by the same amount.
				View syncViewOfThis = Grid.viewManager.FindShortestSibling(this);
				if (syncViewOfThis.DataRect.Height > 0)
				{
					if (syncViewOfThis != null && syncViewOfThis.DataRect.Height > 0)
						this.VerticalBar.LargeChange = syncViewOfThis.DataRect.Height;
					else
						this.VerticalBar.LargeChange = this.DataRect.Height;
				}
			}

			this.VerticalBar.SmallChange = 1;
		}

		internal virtual void UpdateHorizontalScrollBar()
		{
			// A negative data width disables the bar and leaves its range untouched.
			if (this.DataRect.Width < 0)
			{
				this.HorizontalScrollBar.ScrollBarControl.Enabled = false;
				return;
			}
			else
			{
				this.HorizontalScrollBar.ScrollBarControl.Enabled = true;
			}

			this.HorizontalScrollBar.Minimum = 0;
			// The range grows by the leading offset, and LargeChange is at least 1. Example: data
			// width 0 gives LargeChange 1.
			this.HorizontalScrollBar.Maximum = HorizontalScrollRange + this.GetLeadingOffset() - 1;
			this.HorizontalScrollBar.LargeChange = Math.Max(1, this.DataRect.Width);
			this.HorizontalScrollBar.SmallChange = 1;
		}

		/// <summary>
		/// Places the vertical bar along the header's right edge, or its left edge in right-to-left
		/// layout, where the header is first widened by SplitSizeBoxWidth. The bar starts below the
		/// split box when there is a vertical split and runs to ClientRect's bottom.
		/// </summary>
		internal virtual void LayoutScrollBars2()
		{
			Rectangle captionRec = this.HeaderBounds;
			int captionHeight = 0;
			if (IsRightToLeft)
				captionRec.Width += SplitSizeBoxWidth;
			if (HasVerticalSplit)
				captionHeight = this.CornerRectangle.Height;
			if (IsRightToLeft)
			{
				int barWidth = VerticalBar.VisibleSet ? VerticalBar.Width : 0;
				this.VerticalBar.Location = new Point(captionRec.Left - barWidth, captionRec.Top + captionHeight);
			}
			else
			{
				this.VerticalBar.Location = new Point(captionRec.Right - VerticalBar.Width, captionRec.Top + captionHeight);
			}
			this.VerticalBar.Height = this.ClientRect.Bottom - captionRec.Top - captionHeight;
		}

		/// <summary>
		/// Called when the visibility of a scroll bar changes.
		/// </summary>
		/// <param name="sb"></param>
		/// <param name="visible"></param>
		protected internal virtual void OnScrollBarVisible(object sb, bool visible)
		{
		}

		/// <summary>
		/// None hides a bar, Automatic shows it when the view manager allows it and the content
		/// needs it, and Always shows it. Visible changes only on a real change. Layout is
		/// recalculated once at the end, and OnScrollBarVisible is called for each bar that
		/// changed.
		/// </summary>
		internal void UpdateScrollBars()
		{
			if ((Grid == null) || (Grid.viewManager == null))
				return;

			bool oldVis = VerticalBar.VisibleSet;

			bool isVisibilitySet = false;

			switch (VerticalBar.Style)
			{
				case ScrollBarStyleEnum.None:
					if (VerticalBar.VisibleSet)
						VerticalBar.VisibleSet = false;
					break;

				case ScrollBarStyleEnum.Automatic:
					if (Grid != null && Grid.viewManager.ShowsVerticalScrollBar(this))
						VerticalBar.VisibleSet = NeedsVerticalScrollBar();
					else
						VerticalBar.VisibleSet = false;
					break;

				case ScrollBarStyleEnum.Always:
					VerticalBar.VisibleSet = true;
					break;
			}

			bool vertChanged = false;
			bool horiChanged = false;

			if (VerticalBar.VisibleSet != oldVis)
			{
				vertChanged = true;
				VerticalBar.Visible = VerticalBar.VisibleSet;
				isVisibilitySet = true;
				this.InvalidateHost();
			}

			LayoutScrollBars2();

			// The vertical bar is shortened using the horizontal bar's visibility as it stands
			// here, before that bar is re-evaluated below.
			if (VerticalBar.VisibleSet)
			{
				this.UpdateVerticalScrollBar();
				if (HorizontalScrollBar.VisibleSet)
					VerticalBar.Height -= HorizontalScrollBar.Height;
			}

			oldVis = HorizontalScrollBar.VisibleSet;

			switch (HorizontalScrollBar.Style)
			{
				case ScrollBarStyleEnum.None:
					if (HorizontalScrollBar.VisibleSet)
						HorizontalScrollBar.VisibleSet = false;

					break;

				case ScrollBarStyleEnum.Automatic:
					if (Grid != null && Grid.viewManager.ShowsHorizontalScrollBar(this))
						HorizontalScrollBar.VisibleSet = this.NeedsHorizontalScrollBar();
					else
						HorizontalScrollBar.VisibleSet = false;
					break;

				case ScrollBarStyleEnum.Always:
					HorizontalScrollBar.VisibleSet = true;
					break;
			}

			if (HorizontalScrollBar.VisibleSet != oldVis)
			{
				horiChanged = true;
				HorizontalScrollBar.Visible = HorizontalScrollBar.VisibleSet;
				isVisibilitySet = true;
				this.InvalidateRect(HorizontalSplitBarBounds);
			}

			// The horizontal bar starts right of the horizontal split box when there is one.
			int captionWidth = HorizontalSplitBarBounds.Width;

			if (!HasHorizontalSplit)
				captionWidth = 0;

			HorizontalScrollBar.Location = new Point(this.ClientBounds.Left + captionWidth,
												  this.ClientBounds.Bottom - HorizontalScrollBar.Height);

			if (HorizontalScrollBar.VisibleSet)
			{
				this.HorizontalScrollBar.Width = this.ClientBounds.Width - captionWidth;

				this.UpdateHorizontalScrollBar();

				Point location = new Point(this.ClientBounds.Left + captionWidth,
					this.ClientBounds.Bottom - HorizontalScrollBar.Height);
				// A visible vertical bar narrows the horizontal bar; in right-to-left mode that
				// bar is on the left, so the horizontal bar shifts right by its width.
				if (VerticalBar.VisibleSet)
				{
					this.HorizontalScrollBar.Width -= VerticalBar.Width;
					if (RightToLeftMode == RightToLeft.Yes)
						location.X += VerticalBar.Width;
				}
				HorizontalScrollBar.Location = location;
			}

			if (isVisibilitySet == true)
			{
				this.RecalculateLayout(true);
				if (vertChanged)
					OnScrollBarVisible(VerticalBar, VerticalBar.VisibleSet);
				if (horiChanged)
					OnScrollBarVisible(HorizontalScrollBar, HorizontalScrollBar.VisibleSet);
			}
		}

		/// <summary>
		/// Scrolls to the last visible row.
		/// </summary>
		internal virtual void ScrollToCurrentRow()
		{
			// Passes GetLastVisibleRow, not CurrentRow, so the last visible row is aligned with
			// the bottom.
			this.ScrollRowIntoView(this.GetLastVisibleRow());
		}

		/// <summary>
		/// Scrolls so the row with the specified index ends at the bottom of the view.
		/// </summary>
		/// <param name="lastVisibleRow"></param>
		internal virtual void ScrollRowIntoView(int lastVisibleRow)
		{
			if (lastVisibleRow < 0 || lastVisibleRow > Rows2.Count - 1)
				return;

			ViewRow row = Rows2[lastVisibleRow];
			// The distance the row's bottom extends past DataRect's bottom. Example: DataRect 20
			// to 220, OffsetY 300, height 20, TopRow 100 gives 20+300+20-100-220 = 20, so TopRow
			// becomes 120.
			int translation = this.DataRect.Top + row.OffsetY + this.GetRowHeight(lastVisibleRow)
				- TopRow
				- this.DataRect.Bottom;

			// A negative target means the row already fits without scrolling. The next row is
			// tried instead, and past the last row the view scrolls to the top.
			if (TopRow + translation < 0)
			{
				if ((lastVisibleRow + 1) > (this.RowCount2 - 1))
				{
					this.SetTopRow(0);
					SetVerticalScroll(TopRow);
					return;
				}
				else
				{
					this.ScrollRowIntoView(lastVisibleRow + 1);
					return;
				}
			}

			this.SetTopRow(TopRow + translation);
			SetVerticalScroll(TopRow);
		}

		internal virtual bool IsRowVisibleWithoutScroll(int rowIndex)
		{
			if (rowIndex < this.GetFirstVisibleRow() || rowIndex > this.GetLastVisibleRow())
				return false;

			if (Rows2[rowIndex].IsShown == false)
				return false;

			// When only one row is visible, it counts as visible even if it is partly out of view.
			if (this.GetFirstVisibleRow() == this.GetLastVisibleRow())
				return true;

			if (this.IsRowOutOfView(rowIndex) == true)
				return false;

			return true;
		}

		internal void EnsureRowVisible(int rowIndex, bool keepOffset = false)
		{
			if (this.IsRowVisibleWithoutScroll(rowIndex))
				return;

			int offset = 0;
			int firstVisibleRow = this.GetFirstVisibleRow();
			int lastVisibleRow = this.GetLastVisibleRow();
			// keepOffset keeps the current row's distance from the top. Example: first visible 10,
			// current 13, target 40 gives offset 3 and target 37.
			if (keepOffset)
			{
				offset = Math.Max(CurrentRow - firstVisibleRow, 0);
				rowIndex = Math.Max(rowIndex - offset, 0);
			}

			if (rowIndex < firstVisibleRow)
			{
				this.ScrollRowIntoView2(rowIndex);
				return;
			}

			// A target equal to the last visible row is aligned with the bottom; other targets go
			// to ScrollRowIntoView2.
			if (rowIndex == lastVisibleRow)
			{
				this.ScrollToCurrentRow();
				return;
			}

			this.ScrollRowIntoView2(rowIndex);
		}

		/// <summary>
		/// Moves to the row in the View specified by index.
		/// </summary>
		/// <param name="rowIndex">View-based origin index.</param>
		/// <param name="relative">Parameter used to indicate if the index is with respect to the current scrolled position.</param>
		internal virtual void ScrollToRow(int rowIndex, bool relative = false)
		{
			// Delegates to MoveToRow, which handles both absolute and relative indexes.
			this.MoveToRow(rowIndex, relative);
		}

		internal bool CanMoveToRow(int rowIndex)
		{
			if (rowIndex < 0 || rowIndex > Rows2.Count - 1)
				return false;
			// Moving is pointless when the row is already current and in view; out-of-range
			// indexes are refused.
			if (CurrentRow == rowIndex && !this.IsRowOutOfView(rowIndex))
				return false;
			return true;
		}
	}

}
