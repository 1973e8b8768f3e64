/*
 * Handles pointer interaction for one grid view. It hit-tests hover positions to build and place
 * cell tips, and it turns clicks into current-cell moves, value-item toggles, heading sorts,
 * filter or expression editors, and row or column selection. It also drives the mouse-down, move
 * and up drag states and the hover repaints. HandleMouseDown records LastMouseLocation, DragAnchor
 * and lastRowIndex, and ProcessMouseMove and HandleCellClick later compare against them. Selection
 * changes follow one order: SaveSelectionState snapshots into PendingRows and PendingColumns, then
 * ApplySelectionChange raises SelChange and restores the snapshot if the change is canceled.
 * HitPoint links ShowCellTip and IsOverError.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

#pragma warning disable 1591

namespace C1.Win.GaldaTia.BaseGrid
{
	public partial class View
	{
		/// <summary>
		/// Returns true only for the error element whose tip ShowCellTip last recorded: the
		/// row-error area of the row in HitPoint.Y, or the error button of the cell in column
		/// HitPoint.X. The checks below treat -1 as a miss from either hit test.
		/// </summary>
		internal bool IsOverError(Point p)
		{
			int row = -1;
			int col = -1;
			TryGetRowAtPoint(p, out row);
			HitTestColumn(p, out col);

			Rectangle rcError;
			if (row != -1 && row == HitPoint.Y && HasRowError(row))
			{
				rcError = GetRowBounds(row);
				// The same scroll-bar adjustment is applied in UpdateHoverTarget, so hover
				// detection and this test agree on the row-error area.
				rcError = AdjustForScrollBar(rcError);
				if (rcError.Contains(p))
					return true;
			}

			// The column must match HitPoint.X, which ShowCellTip sets only while the pointer is
			// inside that cell's error button.
			if (row != -1 && col != -1 && col == HitPoint.X 
				&& HasColError(row, DisplayColumns2[col].DataColumn))
			{
				rcError = GetButtonRect(row, col);
				if (rcError.Contains(p))
					return true;
			}
			return false;
		}

		internal virtual Rectangle GetCellRect(int row, int col)
		{
			return ComputeCellRect(row, col);
		}
		
		/// <summary>
		/// row uses codes: -2 is a column heading and -3 a footer. A row of 0 or more with col -1
		/// means the row-error area. row_index and col_r_index pick the cell whose style is used.
		/// With fetchText false the text stays empty, so only FetchCellTips handlers can supply
		/// one. useCellStyle also enables anchored placement.
		/// </summary>
		internal void ShowCellTip(Point p, int row, int col, int row_index, int col_r_index, bool fetchText, bool useCellStyle)
		{
			Rectangle cellrect;
			C1DisplayColumn column = null;
			int index = Grid.splitCollection.IndexOf(this);
			string strTip = string.Empty;

			if (fetchText)
			{
				if (row == -2)
				{
					strTip = DisplayColumns2[col].m_dataCol.Caption;
				}
				else if (row == -3)
				{
					C1DataColumn dc_temp = DisplayColumns2[col].m_dataCol;
					strTip = (dc_temp.FooterTag != null) ? dc_temp.FooterTag.ToString() : dc_temp.FooterText;
				} 
				else if (row >= 0 && col == -1)
				{
					// Recording the row lets IsOverError recognize the row-error area while this
					// tip is up.
					HitPoint.Y = row;
					strTip = Grid.GetRowError(row);
				}
				else
				{
					column = DisplayColumns2[col];

					strTip = Grid.GetCellError(row, column.DataColumn);
					if (strTip.Length > 0)
					{
						// The error text is kept only while the pointer is inside the error
						// button; otherwise HitPoint.X is cleared and the tip falls back to the
						// cell's displayed data.
						HitPoint.X = col;
						cellrect = GetButtonRect(row, col);
						if (!cellrect.Contains(p))
						{
							strTip = string.Empty;
							HitPoint.X = -1;
						}
					}

					if (strTip.Length == 0)
						strTip = GetData(row, column, -1).ToString();
				}
			}

			Style cellTipStyle = BaseStyle.CloneStyle();
			
			int rowcount = Rows2.Count;

			if (useCellStyle)
			{
				if (row == -2)
				{
					cellTipStyle = DisplayColumns2[col_r_index].HeadingStyle.CloneStyle();
				}
				else if (row == -3)
				{
					cellTipStyle = DisplayColumns2[col_r_index].FooterStyle.CloneStyle();
				}
				else if (row_index < rowcount && rowcount > 0)
				{
					cellTipStyle = GetCellStyle(row_index, DisplayColumns2[col_r_index], false, false).CloneStyle();
				}
			}
			
			cellTipStyle.ForeColor = SystemColors.InfoText;
			cellTipStyle.BackColor = SystemColors.Info;
            
			// laststate tells handlers whether the text already fits the cell. For example, text
			// measuring 40x15 in a 60x18 cell gives true, and a 70-wide text gives false.
			bool laststate = false;

			cellrect = Rectangle.Empty;
			if (row == -2)
			{
				cellrect = GetHeaderCellRect(col);
			}
			else if (row == -3)
			{
				cellrect = GetFooterCellRect(col);
			}
			else if (row >= 0 && col >= 0)
			{
				cellrect = ComputeCellRect(row, col);
			}
			
			if (!cellrect.IsEmpty)
			{
				Graphics g = Grid.CreateGraphics();
				Size TipSize = Size.Ceiling(cellTipStyle.MeasureTextSize(g, strTip, ClientRect.Size));

				if (TipSize.Height <= cellrect.Size.Height && TipSize.Width <= cellrect.Size.Width)
					laststate = true;
				g.Dispose();
			}

			column = null;
			
			if (col >= 0)
				column = DisplayColumns2[col];

			// Handlers may replace CellTip. An empty result means no tip is shown.
			FetchCellTipsEventArgs e = new FetchCellTipsEventArgs(index, col, row, strTip, laststate, cellTipStyle, column);

			Grid.RaiseFetchCellTips(e);

			Rectangle pr = Rectangle.Empty;
			if (e.CellTip.Length > 0)
			{
				StyledLabel cellTips = Grid.tipLabel;
				Rectangle scr_rect = SystemInformation.VirtualScreen;
				int Boundswidth = 0;

				// Anchored mode places the tip at the cell's top-left corner on screen. The cell
				// is first clipped to the data area, plus the frozen area when a row is selected.
				// Headings are not clipped, because they lie outside the data area.
				if (Grid.cellTips == CellTipEnum.Anchored && useCellStyle)
				{
					if (row >= 0 && col >= 0)
						pr = GetCellRect(row, col);
					else
						pr = cellrect;

					Rectangle rc = DataRect;
					if (SelectedRowIndex > -1)
						rc = Rectangle.Union(rc, FrozenRect);

					if (row != -2)
					{
						pr.Intersect(rc);
					}

					// Boundswidth is captured before any fixed tip width overrides pr, so
					// AutoFitWithOptions still gets the real cell width. It stays 0 in floating
					// mode.
					Boundswidth = pr.Width;
					p = ToScreenPoint(pr.Location);
					pr.Location = p;
					if (Grid.cellTipsWidth != 0)
					{
						pr.Width = Grid.cellTipsWidth;
					}
				}
				else
				{
					if (Grid.cellTipsWidth != 0)
					{
						pr.Width = Grid.cellTipsWidth;
					}

					// Floating tips sit below the cursor by three quarters of its height. A
					// 32-pixel cursor gives 16 + 8 = 24 pixels.
					int m = SystemInformation.CursorSize.Height;

					p = ToScreenPoint(p);
					p.Y += m / 2 + (m / 4);
				}

				Graphics gfx = Grid.CreateGraphics();
				Size sz = Size.Ceiling(MeasureTipSize(gfx, cellTipStyle.store, e.CellTip, scr_rect.Size, Grid.cellTipsWidth, cellTipStyle.Wrap != 0, cellTipStyle.Font));
				gfx.Dispose();

				// On right-edge overflow, an anchored tip is right-aligned to the cell when there
				// is room to its left, otherwise pinned at x = 1. A floating tip is moved 6 pixels
				// inside the screen's right edge.
				if (p.X + sz.Width > scr_rect.Right)
				{
					if (Grid.cellTips == CellTipEnum.Anchored)
					{
						if (pr.Left - sz.Width > 0)
						{
							pr.Intersect(scr_rect);
							p.X = pr.Right - sz.Width;
						}
						else
						{
							p.X = 1;
						}
					}
					else
					{
						p.X = scr_rect.Right - (sz.Width + 6);
					}
				}

				// On bottom overflow, an anchored tip's bottom is aligned with the cell's bottom;
				// a floating tip is lifted 4 pixels above the screen bottom.
				if (p.Y + sz.Height > scr_rect.Bottom)
				{
					if (Grid.cellTips == CellTipEnum.Anchored)
					{
						p.Y = pr.Bottom - sz.Height;
					}
					else
					{
						p.Y = scr_rect.Bottom - (sz.Height + 4);
					}
				}
			
				cellTips.AutoFitWithOptions(e.CellTip, p, cellTipStyle.GetStore(), scr_rect.Size, Boundswidth, Grid.cellTipsWidth, cellTipStyle.Wrap != 0);
				cellTips.Show();
			}
		}

		/// <summary>
		/// There are three measuring cases. With no fixed width, the style measures within layout.
		/// With a fixed width and wrapping, MeasureString wraps at that width. With a fixed width
		/// and no wrapping, the text is measured unwrapped and the width is then forced to the
		/// fixed width, but only when that width is positive. For example, width 200 with no wrap
		/// and measured 350x16 yields 201x16 after the extra pixel.
		/// </summary>
		internal static SizeF MeasureTipSize(Graphics g, GridStyle style, string cellTip, 
			SizeF layout, int cellTipsWidth, bool isusewrap, Font mFont)
		{
			SizeF sz;

			if (cellTipsWidth == 0)
			{
				sz = style.MeasureTextSize(g, cellTip, layout);
			}
			else if (isusewrap)
			{
				sz = g.MeasureString(cellTip, mFont, cellTipsWidth);
			}
			else
			{
				sz = g.MeasureString(cellTip, mFont, layout);

				if (cellTipsWidth > 0)
				{
					sz.Width = cellTipsWidth;
				}
			}
			
			// The extra pixel of width guards against the text being clipped when the measurement
			// is rounded.
			sz.Width += 1;
			return sz;
		}
		
		/// <summary>
		/// Classifies the point in a fixed priority order. A heading point, the row-sizing box or
		/// the caption band give a tip with no text fetch and the base style. Then come a data
		/// cell, the row-selector area, a column heading (row -2), a footer (row -3), and finally
		/// any other hit. Only when one of these matches is ShowCellTip called.
		/// </summary>
		internal void UpdateHoverTarget(Point p)
		{
			// Clearing HitPoint first means an error target from an earlier hover never survives a
			// move to another element.
			HitPoint.X = HitPoint.Y = -1;
			int row = -1;
			int row_index = -1;
			int col = -1;
			int col_r_index = -1;
			bool crg = false;
			bool needkeepcell = false;
			bool has_marquee = true;

			Rectangle visibleRect = Rectangle.Empty;
			Rectangle visibleRectFooter = Rectangle.Empty;

			// visibleRect is the box at the left end of the heading strip, SplitSizeBoxWidth wide
			// and one cell high. It exists only when headers show and row sizing is allowed.
			if (HasColumnHeaders && AllowRowSizing2)
			{
				visibleRect = HeaderBounds;
				visibleRect.Height = CellHeight;
				visibleRect.X = ClientRect.Left;
				visibleRect.Width = SplitSizeBoxWidth;
			}

			// This is the caption band. Its Y is left at the client area's top and its height is
			// set to the caption height.
			if (Grid.caption.Length > 0)
			{
				visibleRectFooter = Grid.ClientRectangle;
				visibleRectFooter.Height = Grid.captionHeightPx;
			}

			if (IsHeaderPoint(p))
			{
				crg = true;
				has_marquee = false;
			}
			else if (visibleRect.Contains(p) || visibleRectFooter.Contains(p))
			{
				crg = true;
				has_marquee = false;
			}
			else if (TryGetCellIndexes(p, out row, out col))
			{
				row_index = row;
				col_r_index = col;
				crg = needkeepcell = true;
			}
			else if (TryGetRowRectAt(p, out row))
			{
				if (HasRowError(row))
				{
					Rectangle rcError = GetRowBounds(row);
					rcError = AdjustForScrollBar(rcError);
					if (rcError.Contains(p))
						needkeepcell = true;
				}
				crg = true;
				row_index = row;
				col_r_index = GetFirstVisibleColumn(false);
				col = -1;
			}
			else if ((col = GetColumnAtPoint2(p)) >= 0)
			{
				// No tip is shown over the split size box, even though it lies within a heading
				// column.
				if (HitTest(p.X, p.Y) == PointAtEnum.AtSplitSizeBox)
					return;

				row = -2;
				needkeepcell = crg = true;
				col_r_index = col;
				row_index = GetFirstVisibleRow();
			}
			else if ((col = GetPrintColumnAtPoint(p)) >= 0)
			{
				row = -3;
				needkeepcell = crg = true;
				col_r_index = col;
				row_index = GetLastVisibleRow();
			}
			else
			{
				// In the fallback case nothing is fetched and the base style is used. The tip
				// appears only if TryGetHitIndexes reports a hit and a FetchCellTips handler
				// supplies text.
				row = col = -1;
				has_marquee = false;
				crg = TryGetHitIndexes(p, out row, out col);
			}

			if (crg)
				ShowCellTip(p, row, col, row_index, col_r_index, needkeepcell, has_marquee);
		}

		protected internal virtual void ClipDataRect(PaintEventArgs e)
		{
			// Frozen columns are included in the clip only when FrozenColumnCount is above -1.
			if (FrozenColumnCount > -1)
				e.Graphics.SetClip(Rectangle.Union(DataRect, FrozenRect));
			else
				e.Graphics.SetClip(DataRect);
		}
	    
		protected internal virtual void OnPaint(PaintEventArgs e)
		{
			// A zero-sized view draws nothing, not even its border.
			if (ClientRect.Width == 0 || ClientRect.Height == 0)
			{
				return;
			}

			PaintBorder(e);
			PaintCaption(e);

			// Graphics.Clip returns a new Region. The saved region is assigned back after the
			// client-area clip and then disposed by the using block.
			using (Region regionClip = e.Graphics.Clip)
			{
				if (AllowRowSizing2)
					PaintHeaderAndFooter(e);
				PaintHeaders(e);
				ButtonPart(e);

				// The marquee, footers and scroll bars are drawn under a clip limited to
				// ClientRect.
				e.Graphics.SetClip(ClientRect);
				PaintMarquee(e);
				PaintFooters(e);
				PaintScrollBars(e);

				e.Graphics.Clip = regionClip;
			}
		}
		
		internal virtual bool AllowsEdit()
		{
			return true;
		}

		internal virtual void ResetTopBottomRow2(bool initResized = false, bool isUserOperate = false)
		{
			ResetTopBottomRow();
		}

		internal virtual void HandleKeyChar(char keycode) { }

		internal virtual void ResetColumn(C1DataColumn c, bool isUserOperate = false) { }

		internal bool ValidateColumnEdit()
		{
			return (ValidateColumn(true));
		}
    
		/// <summary>
		/// Events are raised in a fixed order: BeforeColEdit, then ColEdit, then, when rollback is
		/// set, BeforeColUpdate with the current cell value. A cancel on either cancelable event
		/// returns false and stops the sequence.
		/// </summary>
		internal bool ValidateColumn(bool rollback)
		{
			C1DisplayColumn dc = DisplayColumns2[CurrentColumn];
			BeforeColEditEventArgs e = new BeforeColEditEventArgs(CurrentColumn, '\0', dc);
			Grid.RaiseBeforeColEdit(e);
			if (e.Cancel)
				return false;
		
			ColEventArgs ce = new ColEventArgs(CurrentColumn, dc);
			Grid.RaiseColEdit(ce);
		
			if (rollback)
			{
				BeforeColUpdateEventArgs e1 = new BeforeColUpdateEventArgs(CurrentColumn, GetData(CurrentRow, dc, -1), dc);
				Grid.RaiseBeforeColUpdate(e1);
				if (e1.Cancel)
					return false;
			}

			return true;
		}

		/// <summary>
		/// This pairs with ValidateColumn. AfterColUpdate is raised before AfterColEdit, and the
		/// result is always true.
		/// </summary>
		internal bool NotifyColumnChanged()
		{
			C1DisplayColumn dc = DisplayColumns2[CurrentColumn];
			Grid.RaiseAfterColUpdate(new ColEventArgs(CurrentColumn, dc));
			Grid.RaiseAfterColEdit(new ColEventArgs(CurrentColumn, dc));

			return true;
		}
		
		private bool IsCurrentCellToggleable()
		{
			return IsToggleColumn(CurrentColumn);
		}

		/// <summary>
		/// An empty column list or a negative index counts as not toggleable.
		/// </summary>
		private bool IsToggleColumn(int col)
		{
			if (DisplayColumns2.Count > 0 && col >= 0)
			{
				C1DataColumn dc = DisplayColumns2[col].m_dataCol;
				return (dc.ValueItems.Presentation == PresentationEnum.RadioButton 
					|| dc.ValueItems.Presentation == PresentationEnum.CheckBox
					|| dc.ValueItems.CycleOnClick);
			}

			return false;
		}

		/// <summary>
		/// Resolves the value item matching the cell's current value. When default_val is set and
		/// there is no match, it falls back to the first item. With no item, nothing is written but
		/// true is still returned.
		/// </summary>
		private bool ApplyValueItem(C1DataColumn dc, bool default_val)
		{
			object o = GetData(CurrentRow, DisplayColumns2[CurrentColumn], -1);
			ValueItem vi = dc.ValueItems.TranslateValue(o.ToString());
			if (vi == null && default_val)
				vi = dc.ValueItems.Values[0];

			if (vi != null)
			{
				bool add_finished = false;
				// A fresh add-new row that is not being edited has no pending changes and no
				// floating editor. Such a row is first materialized with AddNewRec; a failure
				// returns false. Any other row must pass ValidateColumnEdit before the write.
				if (!IsEditing && !Grid.HasPendingChanges() && IsAddNewRow(CurrentRow) && Marquee != MarqueeEnum.FloatingEditor)
				{
					if (!Grid.AddNewRec())
						return false;
					add_finished = true;
				}
				else if (ValidateColumnEdit())
				{
					add_finished = true;
				}

				if (add_finished)
				{
					SetCellValue(CurrentRow, DisplayColumns2[CurrentColumn], vi.Value);
					NotifyColumnChanged();
				}

				RefreshCurrentCell2();
			}

			return true;
		}

		/// <summary>
		/// Cycling requires an editable cell, a row other than the add-new row, no open dropdown,
		/// and CycleOnClick with at least one value.
		/// </summary>
		private bool TryCycleValueItem()
		{
			if (IsCurrentCellEditable() && !OnAddNewRow() && !IsDropdownOpen())
			{
				C1DataColumn dc = DisplayColumns2[CurrentColumn].m_dataCol;
				if (dc.ValueItems.CycleOnClick && dc.ValueItems.Values.Count > 0)
				{
					return (ApplyValueItem(dc, false));
				}
			}
			return false;
		}
		
		/// <summary>
		/// With doAction, the current value is applied without a hit test. Otherwise the radio item
		/// under the point is found and written after validation, and the tracker records it as
		/// both the old and new value. The result is true whenever a radio item was handled.
		/// </summary>
		internal virtual bool HandleRadioButtonClick(Point p, bool doAction)
		{
			C1DataColumn dc = DisplayColumns2[CurrentColumn].m_dataCol;
			
			if (IsCurrentCellEditable() && dc.ValueItems.Presentation == PresentationEnum.RadioButton)
			{
				if (doAction)
				{
					ApplyValueItem(dc, true);
					return true;
				}
				else
				{
					Style style = GetCellStyle(CurrentRow, CurrentColumn, "", false);
					Rectangle cell = GetCellBounds2(CurrentRow, CurrentColumn);
					Graphics g = Grid.CreateGraphics();
	
					ValueItem val = dc.ValueItems.GetItemAt(p.X, p.Y, cell, g, style);
					g.Dispose();
					if (val != null)
					{
						if (!IsEditing && !Grid.HasPendingChanges() && IsAddNewRow(CurrentRow) && !Grid.AddNewRec())
							return false;
						
						Grid.selectionTracker = new ColumnEditInfo(dc, val.Value, val.Value);

						if (ValidateColumnEdit())
						{
							SetCellValue(CurrentRow, DisplayColumns2[CurrentColumn], val.Value);
							NotifyColumnChanged();
						}
					
						RefreshCurrentCell2();
						return true;
					}
				}
			}

			return false;
		}

		internal virtual bool HandleCheckBoxClick(Point p, bool doAction)
		{
			C1DataColumn dc = DisplayColumns2[CurrentColumn].m_dataCol;
			
			if (IsCurrentCellEditable() && dc.ValueItems.Presentation == PresentationEnum.CheckBox)
			{
				Style style = GetCellStyle(CurrentRow, CurrentColumn, "", false);			
				Rectangle cell = GetCellBounds2(CurrentRow, CurrentColumn);
				Graphics g = Grid.CreateGraphics();
				int offset = 0;

				// When an error icon shows, the hit area shifts right by the icon width. For a
				// 16-pixel icon, a cell at x=100 with width 80 becomes x=116 with width 64, and
				// the offset is -8.
				if (HasColError(CurrentRow, dc))
				{
					int rw = Grid.errorIcon.Width;
					cell.X += rw;
					cell.Width -= rw;
					offset = -rw / 2;
				}

				if (doAction || dc.ValueItems.CheckBoxHitTest(p, cell, g, style, offset))
				{
					// Check boxes that cycle through value items use cycling instead of the
					// boolean toggle.
					if (TryCycleValueItem())
					{
						return (true);
					}
					else
					{
						bool compare = true;
						string editval = string.Empty;

						// A new row starts from false, so its first click sets it to true.
						// Existing values are read through their display translation and converted
						// to a boolean, and unparsable text counts as false.
						if (!IsEditing && !Grid.HasPendingChanges() && IsAddNewRow(CurrentRow))
						{
							if (!Grid.AddNewRec())
								return false;

							compare = false;
						}
						else
						{
							editval = GetData(CurrentRow, DisplayColumns2[CurrentColumn], -1).ToString();
							if (dc.HasTranslatedValues)
							{
								ValueItem item = dc.ValueItems.TranslateValue(editval);
								if (item != null && item.DisplayValue != null)
									editval = item.DisplayValue.ToString();
							}
							try
							{
								compare = Convert.ToBoolean(editval);
							}
							catch
							{
								compare = false;
							}
						}

						// Reverse the value.
						compare = !compare;
						// The new value is stored as text, so "True" becomes "False" and the
						// reverse.
						editval = compare.ToString();

						Grid.selectionTracker = new ColumnEditInfo(dc, editval, editval);

						if (ValidateColumnEdit())
						{
							SetCellValue(CurrentRow, DisplayColumns2[CurrentColumn], editval);
							NotifyColumnChanged();
						}

						RefreshCurrentCell2();

						g.Dispose();

						return true;
					}
				}
			}

			return false;
		}

		private bool HandleValueItemClick(Point p)
		{
			return DispatchValueItemClick(p, false);
		}

		/// <summary>
		/// Non-check-box columns try value-item cycling first; check boxes handle cycling inside
		/// HandleCheckBoxClick. For radio and check-box presentations the result is true even when
		/// the handler did nothing.
		/// </summary>
		private bool DispatchValueItemClick(Point p, bool doAction)
		{
			if (IsCurrentCellEditable())
			{
				C1DataColumn dc = DisplayColumns2[CurrentColumn].m_dataCol;

				if (dc.ValueItems.Presentation != PresentationEnum.CheckBox
					&& TryCycleValueItem())
				{
					return true;
				}
                
				if (dc.ValueItems.Presentation != PresentationEnum.Normal)
				{
					if (dc.ValueItems.Presentation == PresentationEnum.RadioButton || dc.ValueItems.Presentation == PresentationEnum.CheckBox)
					{
						if (dc.ValueItems.Presentation == PresentationEnum.RadioButton)
						{
							HandleRadioButtonClick(p, doAction);
						}
						else
						{
							HandleCheckBoxClick(p, doAction);
						}

						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Predicts whether a click at the point would hit a value item. HandleCellClick uses this
		/// before the current cell moves, so one click can both move to the cell and toggle it.
		/// </summary>
		private bool IsValueItemHit(Point p, int r, int c)
		{
			bool atRadioorCheck = false;

			if (r >= 0 && c >= 0 && IsCurrentCellEditable())
			{
				C1DataColumn dc = DisplayColumns2[c].m_dataCol;
				
				if (dc.ValueItems.Presentation != PresentationEnum.CheckBox && dc.ValueItems.CycleOnClick && dc.ValueItems.Values.Count > 0)
				{
					atRadioorCheck = true;
				}
				else if (dc.ValueItems.Presentation == PresentationEnum.CheckBox)
				{
					Style style = GetCellStyle(r, c, "", false);
					Rectangle cell = GetCellBounds2(r, c);
					Graphics g = Grid.CreateGraphics();
					bool hasError = HasColError(r, dc);
					int offset = 0;

					if (hasError)
					{
						offset = -Grid.errorIcon.Width / 2;
						cell.X += Grid.errorIcon.Width;
						cell.Width -= Grid.errorIcon.Width;
					}

					atRadioorCheck = dc.ValueItems.CheckBoxHitTest(p, cell, g, style, offset);
					g.Dispose();
				}
				else if (dc.ValueItems.Presentation == PresentationEnum.RadioButton)
				{
					Style style = GetCellStyle(CurrentRow, CurrentColumn, "", false);			
					Rectangle cell = GetCellBounds2(CurrentRow, CurrentColumn);
					Graphics g = Grid.CreateGraphics();
					ValueItem val = dc.ValueItems.GetItemAt(p.X, p.Y, cell, g, style);
					g.Dispose();
					atRadioorCheck = (val != null);
				}
			}

			return atRadioorCheck;
		}

		/// <summary>
		/// Snapshots the selection so ApplySelectionChange can restore it. A reset-only call while
		/// isClosing is set is ignored, so a nested reset cannot overwrite the snapshot. A full
		/// call sets isClosing until ApplySelectionChange's finally block clears it.
		/// </summary>
		internal void SaveSelectionState(bool onlyreset = false)
		{
			if (isClosing && onlyreset)
				return;

			if (!onlyreset)
				isClosing = true;

			IsSplitter = Grid.allSelected;

			int count = Grid.selectedRows.Count;
			PendingRows.Clear();
			for (int i = 0; i < count; i ++)
				PendingRows.Add(Grid.selectedRows[i]);

			count = Grid.selectedColumns.Count;
			PendingColumns.Clear();
			for (int i = 0; i < count; i ++)
				PendingColumns.Add(Grid.selectedColumns[i]);
		}

		internal bool ApplySelection()
		{
			return ApplySelectionChange(true, false, true);
		}

		/// <summary>
		/// Returns true when a SelChange handler canceled the change and extraCheck is set. In that
		/// case the snapshot of rows, columns and the all-selected flag is written back. The
		/// pending lists are cleared only when the event was raised.
		/// </summary>
		internal bool ApplySelectionChange(bool checkcancel, bool onlyreset = false, bool extraCheck = true)
		{
			if (isClosing && onlyreset)
				return false;
			try
			{
				bool bCancel = false;
				if (checkcancel)
				{
					CancelEventArgs e = new CancelEventArgs();
					Grid.RaiseSelChange(e);
					if (extraCheck && e.Cancel)
					{
						bCancel = true;

						Grid.allSelected = IsSplitter;

						int count = PendingRows.Count;
						// Rows and columns are re-added through their collections' own add
						// methods; the two boolean arguments are passed as fixed values.
						Grid.selectedRows.ClearRows(true, false);
						for (int i = 0; i < count; i ++)
							Grid.selectedRows.AddRow((int)PendingRows[i], true, false);

						count = PendingColumns.Count;
						Grid.selectedColumns.ClearWithNotify(false);
						for (int i = 0; i < count; i ++)
							Grid.selectedColumns.AddNotifying((C1DataColumn)PendingColumns[i], false);
					}

					PendingRows.Clear();
					PendingColumns.Clear();
				}
				return bCancel;
			}
			finally
			{
				if (!onlyreset)
					isClosing = false;
			}
		}

		internal void RefreshSelectionState()
		{
			// SelChange is raised only when something was selected before the clear.
			bool updateHeader = (Grid.selectedColumns.Count != 0 || Grid.selectedRows.Count != 0);
			ClearSelectionState(updateHeader);
		}

		internal void ClearSelectionState(bool updateHeader)
		{
			// The snapshot must come before the selection is cleared, so a canceled SelChange can
			// put the old selection back.
			SaveSelectionState(false);
			Grid.allSelected = false;
			CellNavigator.ClearSelection();
			ColumnSelection.ClearSelection();
			Grid.rowNavigator.Reset();
			ApplySelectionChange(updateHeader, false, true);
		}

		/// <summary>
		/// Acts only while IsBusy. A cell button gets the click first. For an editable cell, a
		/// column with a button ignores clicks outside the active cell bounds. A value-item click
		/// comes next; otherwise edit mode starts, and a drop-down-list combo opens its list. The
		/// result is true whenever IsBusy is true.
		/// </summary>
		internal virtual bool TryHandleEditClick(Point p)
		{
			if (IsBusy())
			{
				if (!ClickButtonAt(p))
				{
					if (IsCurrentCellEditable())
					{
						C1DisplayColumn dc = DisplayColumns2[CurrentColumn];
						if (dc.Button && !GetActiveCellBounds().Contains(p))
							return false;

						if (!HandleValueItemClick(p))
						{
							HandleKeyPress('\0', true, true);
							if (HasCombo() && dc.DropDownList && !IsDropDownOpen)
								OpenDropDown(true);
						}
					}
					else if (IsEditModeAvailable)
					{
						HandleKeyPress('\0', true, false);
					}
				}
				return true;
			}
			return false;
		}

		internal virtual Cursor GetNormalCursor()
		{
			return (Cursor)Frame.cursorCache[EditKind.ColumnSelect];
		}

		internal virtual Cursor GetSplitCursor()
		{
			return (Cursor)Frame.cursorCache[EditKind.RowSelect];
		}

		/// <summary>
		/// The dragged column keeps its direction so ToggleSortDirection can flip it. Every other
		/// column is reset to unsorted.
		/// </summary>
		internal virtual void ClearSortDirectionsExcept(int dragcol)
		{
			for (int c = DisplayColumns2.Count, i = 0; i < c; i++)
			{
				if (i != dragcol)
					DisplayColumns2[i].m_dataCol.sortDirection = SortDirEnum.None;
			}
		}
	
		internal virtual void SortByColumn(int dragcol)
		{
			if (Grid.CanSortNow())
			{
				ClearSortDirectionsExcept(dragcol);
				Grid.ToggleSortDirection(DisplayColumns2[dragcol].m_dataCol);
				Grid.SortByColumn(DisplayColumns2[dragcol].m_dataCol);
				InvalidateHost();
			}
		}

		internal virtual void OnCellChanging(int row, int col)
		{
		}

		internal virtual void HandleCellClick(Point p)
		{
			// A filter editor that cannot close keeps focus and swallows the click.
			if (FilterState.IsEditorOpen && !FilterState.CanClose)
			{
				FilterState.ActiveEditor.Activate();
				return;
			}

			if (FilterState.IsEditorOpen && FilterState.CanClose)
			{
				FilterState.ActiveEditor?.Close();
			}

			if (HasHost)
				return;

			if (!IsActive)
				return;

			if (ColumnCount == 0)
				return;

			// Releasing the button after a range selection cancels that selection instead of
			// clicking.
			if (DragState == ModeKind.RangeSelecting)
			{
				CancelMouseSelection();
				return;
			}

			if (MouseButtonState != ButtonState.Normal)
			{
				ResetHostState();
				MouseButtonState = ButtonState.Normal;
				InvalidateCell(CellClickPoint.X, CellClickPoint.Y);
			}

			int row, col;
			bool onCell = TryGetCellAt(p, out row, out col);

			// A click whose position differs from the mouse-down point first applies the pending
			// action.
			if (p.X != LastMouseLocation.X || p.Y != LastMouseLocation.Y)
				ApplyPendingAction();

			// The click is dropped when it ends on a different cell than the mouse-down cell in
			// DragAnchor, which stores the column in X and the row in Y.
			if (onCell && (DragAnchor.Y != row || DragAnchor.X != col))
				return;

			// rc_changed is true when this view is already the active view.
			bool rc_changed = ReferenceEquals(this, Grid.viewManager.ActiveView);
			bool tipflag = false;

			// Moving to another cell, or clicking into an inactive view, raises the cancelable
			// BeforeRowColChange with the target recorded in positionRecorder.
			if (onCell && (row != CurrentRow || col != CurrentColumn || !rc_changed))
			{
				if (row != CurrentRow)
				{
					tipflag = IsValueItemHit(p, row, col);
				}
				Grid.positionRecorder.Reset();
				Grid.positionRecorder.Record(Grid.splitCollection.IndexOf(this), row, col);
				CancelEventArgs args1 = new CancelEventArgs();
				Grid.RaiseBeforeRowColChange(args1);
				if (args1.Cancel)
				{
					return;
				}
			}

			if (!Grid.viewManager.TrySetActiveView(this))
				return;

			// A click on the current cell of the already active view goes to the edit-click path.
			// When that path handles it, LastClickTime is stamped and processing stops.
			if (rc_changed && IsPointOnCurrentCell(p))
			{
				RefreshSelectionState();
				if (TryHandleEditClick(p))
				{
					LastClickTime = DateTime.Now;
					return;
				}
				InvalidateCell(CurrentRow, CurrentColumn);
			}

			if (TryGetCellAt(p, out row, out col))
			{
				// Leaving the old cell requires ending the edit. If ExitEdit refuses, the current
				// cell does not move, but the selection is still refreshed.
				bool saveEdit = true;
				if (IsEditing)
					saveEdit = ExitEdit();
				else if (IsDropDownOpen)
					CloseDropDown(false);

				if (saveEdit)
				{
					OnCellChanging(row, col);

					if (row == CurrentRow && col == CurrentColumn && !rc_changed)
						NotifyRowColChange(row, col);
					else
					{
						// While a row change is pending, SetCurrentCell runs inside a
						// binding-update bracket. The finally block always closes it.
						bool isCheckedFlag = Grid.RowChangePending;
						if (isCheckedFlag)
						{
							Grid.BeginBindingUpdate();
						}
						try
						{
							SetCurrentCell(row, col);
						}
						finally
						{
							if (isCheckedFlag)
							{
								Grid.EndBindingUpdate();
							}
						}
					}

					if (CurrentRow == row)
					{
						Grid.SetRowPosition(row, false, false);
					}
				}

				RefreshSelectionState();

				if (CanFocusRow(col))
					UpdateFloatingEditor(false);
			}

			// tipflag is passed as doAction. A click that just moved to a new row then applies the
			// value item directly instead of hit-testing it again.
			if (rc_changed && (IsPointOnCurrentCell(p) | tipflag) && CurrentColumn == col)
			{
				if (!tipflag && ClickButtonAt(p))
					return;

				if (DispatchValueItemClick(p, tipflag))
					return;
			}

			bool cellTip_flag = TryGetColumnRectAt(p, out col);
			int footerCol = GetPrintColumnAtPoint(p);

			if (cellTip_flag || footerCol != -1)
				ApplyPendingAction();

			bool headingHandled = false;
			// Heading clicks count only under the default or normal cursor, so a click on a resize
			// edge does not sort.
			if (cellTip_flag && (CurrentCursor == Cursors.Default || CurrentCursor == GetNormalCursor()))
			{
				headingHandled = true;
				C1DisplayColumn dc = DisplayColumns2[col];
				Grid.RaiseHeadClick(new ColEventArgs(col, dc));

				// With commitOnHeadClick, pending changes are committed first, and a failed commit
				// stops the heading action.
				if (Grid.commitOnHeadClick && Grid.HasPendingChanges() && !Grid.MoveToRowAndCommit(CurrentRow))
					return;

				if (dc.IsInHeaderBounds(p))
				{
					if (!Grid.showHeadersOnly)
						FilterState.ShowEditor(row, col);
				}
				else if (dc.IsInFooterBounds(p))
				{
					if (!Grid.showHeadersOnly)
						Grid.OpenExpressionEditorForm(dc.DataColumn);
				}
				else if (Grid.sortEnabled && dc.DataColumn.DataField.Length > 0 && DragState != ModeKind.ColumnSplit)
				{
					SortByColumn(col);
				}
			}

			if (!headingHandled && footerCol != -1)
			{
				Grid.RaiseFootClick(new ColEventArgs(footerCol, DisplayColumns2[footerCol]));
			}

			// The row-selector click path runs only when the split cursor is showing.
			if (TryGetRowRectAt(p, out row) && CurrentCursor == GetSplitCursor())
			{
				if (!cellTip_flag || !(CurrentCursor == GetNormalCursor()))
				{
					if (ExitEdit())
					{
						Keys theModifier;
						theModifier = Control.ModifierKeys;

						// lastRowIndex comes from HandleMouseDown's scan of visible rows. It is
						// reset here so the comparison is used only once.
						bool changeRow = (lastRowIndex != row);
						lastRowIndex = -1;
						// With a nonzero multiSelectMode, Shift or a release on a different row
						// than the press extends the selection. Then BeforeRowColChange is skipped
						// and the current row does not move.
						bool isShift = (((theModifier & Keys.Shift) != 0) | changeRow) && Grid.multiSelectMode != 0;

						if (!isShift)
						{
							Grid.positionRecorder.Reset();
							Grid.positionRecorder.Record(Grid.splitCollection.IndexOf(this), row, CurrentColumn);
							CancelEventArgs args1 = new CancelEventArgs();
							Grid.RaiseBeforeRowColChange(args1);
							if (args1.Cancel)
							{
								return;
							}
						}

						// The selection is rebuilt only when it is not already exactly this single
						// row.
						if (Grid.selectedColumns.Count != 0 || Grid.selectedRows.Count != 1 || Grid.selectedRows[0] != row)
						{
							SaveSelectionState(false);
							CellNavigator.ClearSelection();
							Grid.rowNavigator.Reset();
							if (Grid.multiSelectMode == 0)
								ColumnSelection.ClearSelection();
							ColumnSelection.SelectRow(row, changeRow);
							ApplySelection();
						}

						if (isShift)
						{
							return;
						}

						MoveToRow(row, false);
						ExitEdit();
						if (CurrentRow == row)
						{
							Grid.SetRowPosition(row, false, false);
						}
					}
				}
			}
		}

		protected internal virtual void CheckMousePoint(Point p)
		{
			// In popup flat mode the button painter handles hover feedback alone.
			if (Grid.flatModeValue == FlatModeEnum.Popup) 
			{
				buttonPainter.HandleMouse(p);
				return;
			}

			int j = -1;
			int k = -1;
			
			if (HitTestRow(p, out j, false) &&
				HitTestColumn(p, out k) &&
				UseSystemFlatMode)
			{
				// hitColumn and hitPart hold the hovered cell's row and column. On a change, the
				// previous cell is repainted to drop its hover look.
				if (hitColumn != j || hitPart != k)
				{
					if (hitColumn != -1 && hitPart != -1)
						UpdateHoverCell(hitColumn, hitPart);

					hitColumn = j;
					hitPart = k;
				}

				// Hover tracking is kept only for cells that paint differently when hovered, such
				// as value-item presentations or visible buttons.
				if (!InvalidateCellIfNeeded(j, k, true))
				{
					hitColumn = hitPart = -1;
				}
			}

			// headerHotCol follows the heading under the pointer. Both the new and old headings
			// are repainted, and the method returns while over a heading.
			if ((k = GetColumnAtPoint2(p)) >= 0)
			{
				if (headerHotCol != k)
				{
					InvalidateRow(k);
					InvalidateRow(headerHotCol);
					headerHotCol = k;
				}
				return;
			}
			else if (headerHotCol != -1)
			{
				InvalidateRow(headerHotCol);
				headerHotCol = -1;
			}
		}

		internal virtual bool ProcessMouseMove(MouseEventArgs e)
		{
			headerHover = true;
			if (HasHost)
				return false;

			if (MouseButtonState != ButtonState.Normal)
				return false;

			Point p = new Point(e.X, e.Y);

			if (!IsEditing || Grid.UsesSplitLayout)
			{
				// Dragging with the left button more than 2 pixels from the mouse-down point
				// starts a range selection. For example, a press at (100,50) and a move to
				// (103,50) gives dx 3, which starts it.
				if (DragState == ModeKind.Idle && Control.MouseButtons == MouseButtons.Left)
				{
					if (Math.Abs(p.X - LastMouseLocation.X) > 2
						|| Math.Abs(p.Y - LastMouseLocation.Y) > 2)
						BeginRangeSelection(LastMouseLocation, DragAnchor.Y, DragAnchor.X);
				}
			}

			if (DragState == ModeKind.ColumnMove || DragState == ModeKind.ColumnSplit)
			{
				UpdateColumnDrag(p);
			}
			else if (DragState == ModeKind.RowSplit)
			{
				UpdateRowResizeLine(p);
			}
			else if (DragState == ModeKind.HeaderDrag)
			{
				StartColumnDragFeedback(p);
			}
			else if (DragState == ModeKind.Selecting || DragState == ModeKind.RangeSelecting)
			{
				UpdateMouseSelection(p);
			}
			else
			{
				UpdateCursorForHit(p);
			}

			CheckMousePoint(p);

			return true;
		}

		internal virtual void OnMouseHover(Point p)
		{
		}

		internal void HandleMouseWheel(MouseEventArgs ms)
		{
			ScrollByWheel(ms, false);
		}

		internal void ScrollByWheel(MouseEventArgs ms, bool allowUnfocused)
		{
			if (VerticalBar.Visible || allowUnfocused)
			{
				// BorderSpacing temporarily holds the system wheel line count, which the scroll
				// handler reads, and is restored to 1 afterwards. A negative delta scrolls down.
				BorderSpacing = SystemInformation.MouseWheelScrollLines;
				ScrollEventArgs args = new ScrollEventArgs(ms.Delta < 0 ? ScrollEventType.SmallIncrement : ScrollEventType.SmallDecrement, TopRow + BorderSpacing);
				OnVerticalScroll(args);
				BorderSpacing = 1;
			}
		}

		/// <summary>
		/// Wheel input is forwarded to the last sibling view, which scrolls even if its scroll bar
		/// is hidden.
		/// </summary>
		internal virtual void ForwardMouseWheel(MouseEventArgs ms)
		{
			View view = Grid.viewManager.FindLastSibling(this);
			if (view != null)
				view.ScrollByWheel(ms, true);
		}

		internal virtual void HandleMouseDown(MouseEventArgs e)
		{
			if (FilterState.IsEditorOpen)
				return;

			if (HasHost)
				return;

			if (ColumnCount == 0)
				return;

			LastMouseLocation = new Point(e.X, e.Y);

			int col = -1;
			int row = -1;
			bool mouseonsplit = TryGetCellAt(LastMouseLocation, out row, out col);
			if (mouseonsplit)
			{
				// DragAnchor is stored as (column, row) and is later compared by HandleCellClick.
				DragAnchor = new Point(col, row);
			}
			else
			{
				DragAnchor = Point.Empty;
			}

			int cellCol = col;

			if (mouseonsplit && hitColumn == row && hitPart == col)
				UpdateHoverCell(row, col);

			// The scan stops at the visible row containing the point. If no row contains it,
			// lastRowIndex ends as the last visible row.
			for (int y = GetFirstVisibleRow(); y <= GetLastVisibleRow(); y++)
			{
				lastRowIndex = y;
				if (GetRowBounds(y).Contains(LastMouseLocation))
				{
					InvalidateRowRect(y);
					headerHotIndex = y;
					break;
				}
			}

			// A resize cursor on mouse down starts the matching resize, but only from the idle
			// state.
			if ((CurrentCursor == Cursors.SizeWE || CurrentCursor == (Cursor)Frame.cursorCache[EditKind.ColumnSize])
				&& DragState == ModeKind.Idle)
			{
				beginHorizontalResizing(LastMouseLocation);
			}
			else if ((CurrentCursor == Cursors.SizeNS || CurrentCursor == (Cursor)Frame.cursorCache[EditKind.ColumnSizeDown])
				&& DragState == ModeKind.Idle)
			{
				BeginVerticalResizing(LastMouseLocation);
			}
			else if (DragState == ModeKind.Idle && (col = GetColumnAtPoint2(LastMouseLocation)) >= 0)
			{
				// A heading with a button is pressed unless Ctrl is held. A column drag is started
				// whether or not the button is pressed.
				if (DisplayColumns2[col].ButtonHeader && (Control.ModifierKeys & Keys.Control) == 0)
				{
					DragColumn = col;
					ButtonKind = SelectKind.Header;
					RegisterView();
					InvalidateRow(col);
				}

				if (ThemedRenderer.IsSupported)
				{
					InvalidateRow(col);
					headerHotCol = col;
				}

				BeginColumnDrag(LastMouseLocation, col);
			}
			else if ((col = GetPrintColumnAtPoint(LastMouseLocation)) != -1)
			{
				if (DisplayColumns2[col].ButtonFooter)
				{
					DragColumn = col;
					ButtonKind = SelectKind.Footer;
					RegisterView();
					InvalidateFooter(col);
				}

				if (UseSystemFlatMode)
				{
					InvalidateFooter(col);
					footerHotCol = col;
				}
			}
			else if (mouseonsplit && IsPointOnButton(LastMouseLocation, row, cellCol))
			{
				// CellClickPoint is stored as (row, column), the order InvalidateCell expects,
				// unlike DragAnchor.
				CellClickPoint = new Point(row, cellCol);
				MouseButtonState = ButtonState.Flat;
				InvalidateCell(row, cellCol);
				RegisterView();
			}

			// A heading pressed under the normal cursor selects that column. The selection is
			// rebuilt unless it is already exactly this column.
			if (TryGetColumnRectAt(LastMouseLocation, out col) && CurrentCursor == GetNormalCursor())
			{
				ExitEdit();
				if (Grid.selectedRows.Count != 0 || Grid.selectedColumns.Count != 1 || Grid.selectedColumns[0] != DisplayColumns2[col].DataColumn)
				{
					SaveSelectionState(false);
					ColumnSelection.ClearSelection();
					Grid.rowNavigator.Reset();
					CellNavigator.SelectColumn(col);
					ApplySelection();
				}
			}
		}

		internal virtual void ResetMouseState()
		{
			DragState = ModeKind.Idle;
			ResetHostState();
		}

		internal virtual void HandleMouseUp(MouseEventArgs e)
		{
			// Hover repaints are cleared first so no hot heading or cell stays highlighted after
			// release.
			ClearHoverState();

			// Ending a column resize, a row resize or a range selection consumes the release, and
			// the pressed-button reset below is skipped.
			if (DragState == ModeKind.ColumnSplit)
			{
				CommitColumnResize();
				return;
			}

			if (DragState == ModeKind.RowSplit)
			{
				CommitRowResize();
				return;
			}

			if (DragState == ModeKind.RangeSelecting)
			{
				CancelMouseSelection();
				return;
			}

			ResetMouseState();
			if (MouseButtonState != ButtonState.Normal)
			{
				MouseButtonState = ButtonState.Normal;
				InvalidateCell(CellClickPoint.X, CellClickPoint.Y);
				CellClickPoint = Point.Empty;
				ResetHostState();
			}
		}

		internal virtual void HideCellTip()
		{
			if (buttonPainter != null)
				buttonPainter.ResetHover();
		}

		internal void ClearHoverState()
		{
			if (hitColumn != -1 && hitPart != -1)
				UpdateHoverCell(hitColumn, hitPart);

			hitColumn = -1;
			hitPart = -1;

			if (headerHotIndex != -1)
			{
				InvalidateRowRect(headerHotIndex);
				headerHotIndex = -1;
			}

			if (headerHotCol != -1)
			{
				InvalidateRow(headerHotCol);
				headerHotCol = -1;
			}

			if (footerHotCol != -1)
			{
				InvalidateFooter(footerHotCol);
				footerHotCol = -1;
			}
		}

		internal bool UpdateHoverCell(int row, int col)
		{
			return InvalidateCellIfNeeded(row, col, false);
		}

		/// <summary>
		/// Without checkPresentation the cell is always repainted. With it, only cells using a
		/// value-item presentation, or a button shown always or on the current cell, are repainted.
		/// The result tells CheckMousePoint whether to keep tracking the cell.
		/// </summary>
		internal bool InvalidateCellIfNeeded(int row, int col, bool checkPresentation)
		{
			bool invalidate = true;
			if (checkPresentation)
			{
				C1DisplayColumn dc = DisplayColumns2[col];
				invalidate = dc.DataColumn.ValueItems.Presentation != PresentationEnum.Normal;
				invalidate = invalidate || (dc.ButtonText || dc.Button) && (dc.ButtonAlways || IsCurrentCell(row, col));
			}

			if (invalidate)
				InvalidateCell(row, col);

			return invalidate;
		}

		internal virtual void OnMouseLeave()
		{
			headerHover = false;
			// Popup flat mode resets the button painter's hover when the pointer leaves the view.
			if (Grid.flatModeValue == FlatModeEnum.Popup)
				HideCellTip();
			ClearHoverState();
		}

		internal virtual void OnMouseEnter()
		{
			headerHover = true;
		}
	}
}

#pragma warning restore 1591
