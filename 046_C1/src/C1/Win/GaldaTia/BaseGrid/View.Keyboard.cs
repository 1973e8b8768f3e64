/*
 * Turns keyboard and mouse input on a grid view into cell navigation, editing, clipboard and
 * drop-down actions, and supplies the coordinate, invalidation, hit-testing and layout helpers
 * that forward to the owning Grid. Key-downs go through HandleKeyDown, and HandleEditKeyDown also
 * ends by passing its keys there. Typed characters go through HandleKeyPress2, which turns Enter
 * into a synthesized arrow key for HandleKeyDown. Visible-column and visible-row lookups keep
 * their result in AnchorRow, AnchorRowIndex, FirstRowCache and EditRowIndex, and reuse it until
 * that field is reset. Drop-down choices reach the editor through CommitDropDownSelection, which
 * also implements IStateful.Reset, and LayoutSuspended acts as the dirty flag that several of
 * these methods read.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using C1.Win.GaldaTia;
using C1.Win.GaldaTia.Localization;

#pragma warning disable 1591

namespace C1.Win.GaldaTia.BaseGrid
{
// class used for user interface (View)
	public partial class View : IDisposable, IStateful, IGridContext
	{
		/// <summary>
		/// Mouse capture is released first, and when ApplyPendingAction returns true the click is
		/// fully consumed. Otherwise an active column-move drag auto-sizes the active column, or an
		/// open drop-down is closed. LastClickTime is updated only when the click lands on the
		/// current cell and TryHandleEditClick accepts it.
		/// </summary>
		internal virtual void HandleMouseDown(System.Drawing.Point position)
		{
			this.ResetHostState();

			if (ApplyPendingAction())
				return;

			if (DragState == ModeKind.ColumnMove)
			{
				C1DisplayColumn dCol = DisplayColumns2[ActiveColumn];
				AutoSizeColumn(dCol);
			}
			else if (IsDropDownOpen)
			{
				this.CloseDropDown(false);
			}

			if (IsPointOnCurrentCell(position) && TryHandleEditClick(position))
            {
				LastClickTime = System.DateTime.Now;
			}
		}
		/// <summary>
		/// Toggleable cells ignore F2. When not editing, F2 starts editing through HandleKeyPress
		/// with a null character. While editing, repeated presses alternate between selecting all
		/// text and collapsing the selection to a caret after the last character.
		/// </summary>
		private void ToggleEditSelection()
		{
			if(IsCurrentCellToggleable())
				return;
			
			if (!IsEditing)
			{
				HandleKeyPress('\0', false, true);
				return;
			}
			if (ActiveEditor.SelectionLength == 0)
			{
				ActiveEditor.SelectAllText();
				return;
			}
			ActiveEditor.SelectionLength = 0;
			ActiveEditor.SelectionStart = ActiveEditor.Text.Length;
		}
		internal virtual void HandleKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			if(e.Modifiers == Keys.Control)
				if(e.KeyCode == Keys.I || e.KeyCode == Keys.M)
					e.SuppressKeyPress = true;
			// inPositionChange stays true for the whole dispatch below and is cleared after the
			// switch. RowChangePending is reset at the start of every key-down.
			Grid.inPositionChange = true;
			Grid.RowChangePending = false;

			// The modifier flags are read out and then stripped, so the switch matches the bare
			// key. For example, Shift+Right becomes Keys.Right with shift set to true.
			Keys keyData = e.KeyData;
			bool alt = (((keyData) & Keys.Alt) != 0);
			bool control = (((keyData) & Keys.Control) != 0);
			bool shift = (((keyData) & Keys.Shift) != 0);
			keyData &= ~(Keys.Shift | Keys.Control | Keys.Alt);

 			switch(keyData)
			{
				// An IME ProcessKey only starts editing, by passing a null character to
				// HandleKeyPress.
				case Keys.ProcessKey:
					HandleKeyPress('\x0000', false, true);
					break;
				case Keys.F4:
					// F4 toggles the drop-down only for combo columns, and only when
					// IsDropdownOpen() is false or the column's filter drop-down is active.
					if(HasCombo())
						if(!IsDropdownOpen() || DisplayColumns2[CurrentColumn].DataColumn.IsFilterDropdownActive)
							if(IsDropDownOpen) CloseDropDown(false);
							else OpenDropDown(true);
					break;
				case Keys.Down:
					// handle Alt+Down for Dropdown
					if(alt && HasCombo() && !IsDropDownOpen)
					{
						if(!IsDropdownOpen() || DisplayColumns2[CurrentColumn].DataColumn.IsFilterDropdownActive)
						{
							OpenDropDown(true);
							break;
						}
					}
					MoveDown();
					break;
				case Keys.Next:
					PageDown();
					break;
				case Keys.Up:
					// handle Alt+Up for Dropdown
					if(alt && HasCombo() && IsDropDownOpen)
						CloseDropDown(false);
					else MoveUp();
					break;
				case Keys.Prior:
					PageUp();
					break;
				case Keys.Right:
					CloseDropDownIfUnfocused();
					// In right-to-left mode Right and Left swap their targets, so the arrow
					// follows the on-screen direction.
					if(RightToLeftMode == System.Windows.Forms.RightToLeft.Yes)
						MoveToPreviousColumn();
					else
						MoveToNextColumn();
					break;
				case Keys.Left:
					CloseDropDownIfUnfocused();
					if(RightToLeftMode == System.Windows.Forms.RightToLeft.Yes)
						MoveToNextColumn();
					else
						MoveToPreviousColumn();
					break;
				case Keys.Home:
					CloseDropDownIfUnfocused();
					MoveToFirstColumn();
					break;
				case Keys.End:
					CloseDropDownIfUnfocused();
					MoveToLastColumn();
					break;
				case Keys.F2:
					ToggleEditSelection();
					break;
				case Keys.Delete:
					// Delete is forwarded to DeleteRows whatever modifiers were held.
					DeleteRows();
					break;

				// Pressing Ctrl alone refreshes the mouse cursor when the pointer is over a column
				// whose ButtonHeader is set. HandleKeyUp does the same when Ctrl is released.
				case Keys.ControlKey:
					System.Drawing.Point pt = ToClientPoint(System.Windows.Forms.Control.MousePosition);
					int col = GetColumnAtPoint2(pt);
					if(col >= 0 && DisplayColumns2[col].ButtonHeader)
					{
						UpdateCursorForHit(ToClientPoint(System.Windows.Forms.Control.MousePosition));
					}
					break;
				case Keys.Space :
					try
					{
						// On a ButtonText column, Space only shows the pressed look.
						// MouseButtonState becomes Flat and the current cell is stored in
						// CellClickPoint with X as the row and Y as the column. The click itself
						// is raised by HandleKeyUp.
						if(DisplayColumns2[CurrentColumn].ButtonText)
						{
							MouseButtonState = ButtonState.Flat;
							CellClickPoint.X = CurrentRow;
							CellClickPoint.Y = CurrentColumn;
							RefreshCurrentCell2();
						}
					}
					catch
					{
						// ignore if invalid column is encountered
					}
					break;
				case Keys.Insert:
                    // Ctrl+Insert and Shift+Insert reuse the Ctrl+C (3) and Ctrl+V (22) control
                    // codes. Ctrl is checked first, so Ctrl+Shift+Insert copies.
                    if (control)
                        HandleClipboardKey((char)3);
                    else if (shift)
                        HandleClipboardKey((char)22);
					break;
			}//end switch
			Grid.inPositionChange = false;
		}
		/// <summary>
		/// On key-up, the ControlKey case mirrors the cursor refresh done in HandleKeyDown. Space
		/// completes a press begun in HandleKeyDown: it restores the Normal look, repaints and
		/// raises ButtonClick. Because of the state check, ButtonClick fires once per
		/// press-and-release pair.
		/// </summary>
		internal virtual void HandleKeyUp(System.Windows.Forms.KeyEventArgs e)
		{
			Keys keyData = e.KeyData;
			switch (keyData & ~(Keys.Shift | Keys.Control | Keys.Alt))
			{
				case Keys.ControlKey:
					System.Drawing.Point pt = ToClientPoint(System.Windows.Forms.Control.MousePosition);
					int col = GetColumnAtPoint2(pt);
					if(col >= 0 && DisplayColumns2[col].ButtonHeader)
					{
						UpdateCursorForHit(ToClientPoint(System.Windows.Forms.Control.MousePosition));
					}
					break;
				case Keys.Space :
					try
					{
						if(DisplayColumns2[CurrentColumn].ButtonText && MouseButtonState != ButtonState.Normal)
						{
							MouseButtonState = ButtonState.Normal;
							RefreshCurrentCell2();
                            Grid.RaiseButtonClick(new ColEventArgs(CurrentColumn, DisplayColumns2[CurrentColumn]));
						}
					}
					catch
					{
						// ignore if invalid column is encountered
					}
					break;
			}
		}

        internal void HandleTabKey(System.Windows.Forms.KeyPressEventArgs e)
        {
            // The direction comes from the live ModifierKeys state and not from the event, so
            // Shift+Tab moves to the previous column.
            if ((System.Windows.Forms.Control.ModifierKeys & Keys.Shift) != 0)
            {
                MoveToPreviousColumn(e.KeyChar);
            }
            else
            {
                MoveToNextColumn();
            }
        }
		internal void HandleClipboardKey(char ch)
		{
			// Clipboard keys act only when no cell is being edited and at least one display column
			// exists. Copy uses the current cell's displayed value. Paste and cut start editing
			// first and then work on ActiveEditor.
			if(!IsEditing && DisplayColumns2.Count > 0)
			{
				C1DisplayColumn col = DisplayColumns2[CurrentColumn];
				switch((int)ch)
				{
					case '\x0003':	// Ctrl + C <<<<<<<<<
					{
						Clipboard.SetDataObject(GetDisplayedValue(CurrentRow, col).ToString());
						break;
					}
					case '\x0016':	// Ctrl + V <<<<<<<<<
					{
						if (!IsCurrentCellEditable())
							break;
						// HandleKeyPress with a null character begins editing, so ActiveEditor is
						// in use before its text is touched. If it declines, nothing is pasted.
						if(!HandleKeyPress('\x0000', false, true))
							break;

						// Disable pasting the datain CF_Text form the clipboard into a combobox col.
						if (HasCombo() && col.DropDownList == true)
							break;

						//Normal ctrl-v stuff... 
						IDataObject iData = Clipboard.GetDataObject();
						// Only text-format clipboard data is pasted; any other content is left on
						// the clipboard and ignored.
						if (!iData.GetDataPresent(DataFormats.Text))
							break;
						// The pasted text replaces the whole editor text; it is not inserted at
						// the caret.
						ActiveEditor.Text = iData.GetData(DataFormats.Text).ToString();
						break;
					}
					case '\x0018':	// Ctrl + X <<<<<<<<<<
					{
						if (!IsCurrentCellEditable())
							break;
						if(!HandleKeyPress('\x0000', false, true))
							break;

						// Cut copies the entire editor text, not just the selected part, and then
						// empties the editor.
						Clipboard.SetDataObject(ActiveEditor.Text);
						// need to delete, no exceptions
						ActiveEditor.Text = "";
						break;
					}
				}//end switch
			}
		}//end function

		/// <summary>
		/// Characters are routed in this order: clipboard control codes, Esc, Tab, Enter, then
		/// printable characters. Other control characters fall through without any action.
		/// </summary>
		internal virtual void HandleKeyPress2(System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '\x0003' ||		// Ctrl + C
				e.KeyChar == '\x0016' ||	// Ctrl + V
				e.KeyChar == '\x0018' )		// Ctrl + X
			{
				try
				{
					HandleClipboardKey(e.KeyChar);
				}
				catch(Exception ex)
				{
					// Exceptions from clipboard handling do not propagate; they are reported
					// through the Grid's error event.
					ErrorEventArgs myErr = new ErrorEventArgs(ex);
					Grid.RaiseError(myErr);
					if(!myErr.Handled)
					{
                        // invokes the Continue property getter
                        if (myErr.Continue)
                            ;
					}
				}
			}
			else
			{
				if(e.KeyChar == (char) 27)	// ESC
				{
					// An open drop-down takes priority, so the first Esc only closes it and a
					// second Esc cancels the cell edit.
					if (IsDropDownOpen)
					{
						CloseDropDown(false);
						return;
					}
					if(DisplayColumns2.Count > 0)
					{
						Grid.CancelCellEdit(DisplayColumns2[CurrentColumn].m_dataCol);
						return;
					}
				}
				else
				{
					if(e.KeyChar == (char) 9)
					{
						HandleTabKey(e);
						return;
					}
                    else if (e.KeyChar == (char)13)
                    {
                        // Enter is replayed as an arrow key through HandleKeyDown. For example,
                        // MoveRight sends Keys.Right, which moves to the previous column in
                        // right-to-left mode. Any direction not listed falls back to Down, and
                        // MoveNone leaves Enter without action here.
                        if (Grid.directionAfterEnter != DirectionAfterEnterEnum.MoveNone)
                        {
                            Keys keys = Keys.Down;
                            switch (Grid.directionAfterEnter)
                            {
                                case DirectionAfterEnterEnum.MoveLeft:
                                    keys = Keys.Left;
                                    break;
                                case DirectionAfterEnterEnum.MoveRight:
                                    keys = Keys.Right;
                                    break;
                                case DirectionAfterEnterEnum.MoveUp:
                                    keys = Keys.Up;
                                    break;
                                default:
                                    keys = Keys.Down;
                                    break;
                            }
                            KeyEventArgs arg = new KeyEventArgs(keys);
                            HandleKeyDown(arg);
                            return;
                        }
                    }
					else
						if(!Char.IsControl(e.KeyChar))
					{
                        if (IsCurrentCellEditable() && e.KeyChar == ' ')
                        {
                            // On an editable cell, Space is offered in turn to value-item cycling,
                            // the checkbox and the radio button. Short-circuit evaluation stops at
                            // the first handler that returns true.
                            if (TryCycleValueItem() || HandleCheckBoxClick(Point.Empty, true) || HandleRadioButtonClick(Point.Empty, true))
                            {
                                return;
                            }
                        }
                        // On editable toggleable cells, printable characters other than Space are
                        // swallowed so they never start text editing.
                        if (IsCurrentCellEditable() && IsCurrentCellToggleable() && e.KeyChar != ' ')
						{
							return;
						}
							
						// Typing never starts an edit on a ButtonText column. If looking up the
						// current column throws, the character is dropped.
						try
						{
							var col = DisplayColumns2[CurrentColumn];
							if(col.ButtonText)
								return;
						}
						catch
						{
							return;
						}
						if(IsEditModeAvailable)
						{
							// The first character starts editing through HandleKeyPress, which
							// receives that character. Later characters go straight to the editor
							// through SendChar.
							if(!IsEditing)
							{
								HandleKeyPress(e.KeyChar, false, true);
								return;
							}
							ActiveEditor.SendChar(e.KeyChar);
						}
					}
				}
			}//end if
		}
		internal bool IsBusy()
		{
			return Grid.HasBorderDrawn || IsDropDownOpen || IsEditing;
		}
		
		/// <summary>
		/// A negative CurrentColumn is clamped to 0 and then advanced to the next focusable column.
		/// The current value is kept when FindNextFocusableColumn returns -1. The floating-editor
		/// mode only repositions the editor; other modes recompute the current cell bounds.
		/// </summary>
		internal virtual void RefreshCurrentCell3() 
		{
			if(DisplayColumns2.Count != 0) 
			{
				if(CurrentColumn < 0) CurrentColumn = 0;
				int res = FindNextFocusableColumn(CurrentColumn);
				if(res != -1)
					CurrentColumn = res;
			}

			if(Marquee == MarqueeEnum.FloatingEditor)
			{
				//puts the floating editor at the right place after a layout
				UpdateFloatingEditor(false);
				return;
			}
			RefreshCurrentCellBounds();
		}
		internal virtual void MoveToCurrentCell() 
		{
			// Unlike TryEndEdit, this method goes on to close the drop-down and repaint whatever
			// ExitEdit returns.
			if(IsEditing) 
			{
				// in case we are about to go dirty
				// do the edit and update the datasource (commits rec)
				// or cancels editing if some invalid data
				ExitEdit();
			}

			if(IsDropDownOpen)
			{
				CloseDropDown(false);
			}

			if(ColumnCount != 0)
			{

				// With the dotted row border the whole row is repainted so its border is redrawn;
				// otherwise only the current cell is repainted.
				if(Marquee == MarqueeEnum.DottedRowBorder)
				{
					InvalidateRow2(CurrentRow);
					return;
				}
				InvalidateCell(CurrentRow, CurrentColumn);
			}
		}
		/// <summary>
		/// Returns false when ExitEdit fails, and then the drop-down and cell bounds are left as
		/// they are. It returns true when no edit is in progress.
		/// </summary>
		internal virtual bool TryEndEdit() 
		{
			bool retVal = true;
			if(IsEditing)
				retVal = ExitEdit();
			if(retVal)
			{
				if(IsDropDownOpen)
				{
					CloseDropDown(false);
				}

				if(ColumnCount != 0)
					RefreshCurrentCellBounds();
			}

			return retVal;
		}
		/// <summary>
		/// Cursors are stacked on the Grid: SetHostCursor and SetHostCursorFromObject push, and
		/// ResetHostLayout pops. Each push should be paired with one pop.
		/// </summary>
		internal void SetHostCursor(Cursor cur)
		{
			Grid.PushCursor(cur);
		}
		internal void SetHostCursorFromObject(object cur)
		{
			// Objects that are not a Cursor are ignored, and nothing is pushed.
			if(cur is Cursor)
				Grid.PushCursor((Cursor)cur);
		}
		internal void ResetHostLayout()
		{
			Grid.PopCursor();
		}
		/// <summary>
		/// These four helpers convert points and rectangles relative to the Grid control.
		/// </summary>
		internal System.Drawing.Point ToScreenPoint(System.Drawing.Point point) 
		{
			return Grid.PointToScreen(point);
		}
		internal System.Drawing.Point ToClientPoint(System.Drawing.Point point) 
		{
			return Grid.PointToClient(point);
		}
		internal Rectangle ToScreenRect(System.Drawing.Rectangle rect) 
		{
			return Grid.RectangleToScreen(rect);
		}
		internal Rectangle ToClientRect(System.Drawing.Rectangle rect) 
		{
			return Grid.RectangleToClient(rect);
		}
		/// <summary>
		/// Each invalidation helper does nothing when there is no Grid.
		/// </summary>
		internal void InvalidateHost()
		{
			if(Grid!=null)
				Grid.Invalidate();
		}
        internal void InvalidateClientBounds()
        {
            if (Grid != null)
                Grid.Invalidate(ClientBounds);
        }
        internal void InvalidateRect(System.Drawing.Rectangle region)
		{
			if(Grid!=null)
				Grid.Invalidate(region);
		}
        internal void InvalidateRegion(System.Drawing.Region region)
        {
            if (Grid != null)
                Grid.Invalidate(region);
        }
		/// <summary>
		/// Control.Update paints any regions already invalidated right away instead of waiting for
		/// the message loop.
		/// </summary>
		internal void Update()
		{
			if(Grid!=null)
				Grid.Update();
		}
		internal void RegisterView()
		{
			Grid.CaptureView(this);
		}
		internal void ResetHostState()
		{
			Grid.ReleaseCapture();
		}
		internal bool IsHostReady
		{
			get
			{
				return Grid.hadFocus;
			}
		}
		internal C1DataColumn GetColumnData(int pos)
		{
			return Grid.GetColumnAt(pos);
		}//eo GetColumnData
		/// <summary>
		/// A hit needs non-empty caption text, and the band is the top CaptionHeight3 pixels of
		/// ClientBounds. For example, with bounds at (0,0) and a height of 20, point (5,19) hits,
		/// while (5,20) misses because Rectangle.Contains excludes the bottom edge.
		/// </summary>
		internal bool IsHeaderPoint(System.Drawing.Point point)
		{
			if(Caption2.Length > 0)
			{
				Rectangle r = ClientBounds;
				r.Height = CaptionHeight3;
				if(r.Contains(point))
					return true;
			}
			return false;
		}
		/// <summary>
		/// The tests run in a fixed order: caption, split size boxes, row selector strip, column
		/// header, footer, then the data area. The first match wins, so regions that overlap
		/// resolve to the earliest test.
		/// </summary>
		internal virtual PointAtEnum HitTest(int x, int y)
		{
			System.Drawing.Point point = new System.Drawing.Point(x, y);
			//test child areas before main grid ==========================================

			// First test for Caption clicks
			if (IsHeaderPoint(point))
			{
				return PointAtEnum.AtSplitHeader;
			}

			if (HasVerticalSplit && VerticalBar.Visible)
			{
				if (CornerRectangle.Contains(point))
					return PointAtEnum.AtSplitSizeBox;
			}
			if (HasHorizontalSplit && HorizontalScrollBar.Visible)
			{
				if (HorizontalSplitBarBounds.Contains(point))
					return PointAtEnum.AtSplitSizeBox;
			}
			//RowSelector ====================
			if (SplitSizeBoxWidth != 0)
			{
				// The row selector strip is the leftmost SplitSizeBoxWidth pixels of ClientRect. A
				// current SizeNS cursor means row resizing rather than row selection.
				Rectangle rcx = ClientRect;
				rcx.Width = SplitSizeBoxWidth;
				if(rcx.Contains(point))
				{
					if(CurrentCursor == Cursors.SizeNS)
						return PointAtEnum.AtRowSize;
					else
						return PointAtEnum.AtRowSelect;
				}
			}
			//Column ==========================
			if(GetColumnAtPoint2(point) != -1)
			{
				// A current SizeWE cursor turns a header hit into a column-resize hit.
				if(CurrentCursor == Cursors.SizeWE)
					return PointAtEnum.AtColumnSize;
				else
					return PointAtEnum.AtColumnHeader;
			}

			//Column Footer ==========================
			if(GetPrintColumnAtPoint(point) != -1)
			{
				return PointAtEnum.AtColumnFooter;
			}

			//Now Determine where in the display area we are.

			//Check for only col (display or fixed) or only row hit.
			//********
			//row hit test
			int rowhit = 0, colhit = 0;

			// A value of -1 from these lookups means no row or no column lies under the point.
			TryGetRowAtPoint(point, out rowhit);
			HitTestColumn(point, out colhit);

			// The add-new row is reported only when both a row and a column are hit.
			if ((rowhit != -1) && (colhit != -1) && IsAddNewRow(rowhit))
			{
				return PointAtEnum.AtAddNewRow;
			}

			if ((rowhit != -1) && (colhit == -1))
			{
				return PointAtEnum.AtEmptyColumn;
			}

			if((rowhit == -1) && (colhit != -1))
			{
				// A column hit with no row hit, when both scroll bars are visible, counts as
				// AtEmptyRow only inside the corner square where the bars meet; elsewhere it is
				// NotInGrid. For example, with bounds 300×200 and both bars 17 pixels thick, the
				// square spans X 283–299 and Y 183–199.
				if(HorizontalScrollBar.Visible && VerticalBar.Visible)
				{
					Rectangle r = ClientBounds;
					r.Width = VerticalBar.Width;
					r.Height = HorizontalScrollBar.Height;
					r.Y = ClientBounds.Bottom - r.Height;
					r.X = ClientBounds.Right - r.Width;
					if (!r.Contains(point))
						return PointAtEnum.NotInGrid;
				}

				return PointAtEnum.AtEmptyRow;
			}

			return PointAtEnum.AtDataArea;
		}


		internal void OnAppearanceChanged(object sender, AttributeChangedEventArgs e)
		{
			// A font change re-measures both CellHeight and CaptionHeight3 from CaptionStyle3 and
			// lays out again. Every attribute change repaints the host.
			if(e.Attributes == C1.Win.GaldaTia.Styles.AttributeFlags.Font)
			{
				CellHeight = Grid.MeasureStyleHeight(CaptionStyle3);
				CaptionHeight3 = Grid.MeasureStyleHeight(CaptionStyle3);
				RecalculateLayout(false);
			}
			InvalidateHost();
		}
		/// <summary>
		/// Every display column gets the same height as the cell height and CaptionHeight3, all
		/// measured from CaptionStyle3.
		/// </summary>
		internal void ApplyRowHeight()
		{
			int newsz = Grid.MeasureStyleHeight(CaptionStyle3);
			CellHeight = newsz;
			CaptionHeight3 = newsz;
			foreach(C1DisplayColumn col in this.DisplayColumns2)
				col.Height = newsz;

			RecalculateLayout(false);
		}
		internal void ApplyCaptionHeight()
		{
			int newsz = Grid.MeasureStyleHeight(CaptionStyle2);
			CaptionHeight2 = newsz;
			RecalculateLayout(false);
		}
		internal void OnStyleChanged(object sender, AttributeChangedEventArgs e)
		{
			RecalculateLayout(false);
			InvalidateHost();
		}
		private void OnRepaintRequest(object sender, AttributeChangedEventArgs e)
		{
			InvalidateRect(ClientBounds);
		}
		private void OnSplitChanged(object sender, AttributeChangedEventArgs e)
		{
			// A split change only repaints the row lines, and only when row sizing is allowed.
			if(AllowRowSizing2) InvalidateRowLines();
		}
		/// <summary>
		/// this gets called when a ColumnDisplay prop is changed.
		/// 
		/// </summary>
		/// <param name="what">column property of ColPropChangeEnum</param>
		/// <param name="dc">display column object</param>
		protected internal virtual void OnDisplayColumnChanged(C1DisplayColumn.ColumnChangedEnum what, C1DisplayColumn dc)
		{
			// Columns that are not in DisplayColumns2 are ignored.
			int index = DisplayColumns2.IndexOf(dc);
			if(index < 0)
				return;

			switch (what)
			{
				case C1DisplayColumn.ColumnChangedEnum.CaptionStyle:
					InvalidateRow(index);
					break;
				case C1DisplayColumn.ColumnChangedEnum.All:
				case C1DisplayColumn.ColumnChangedEnum.ColumnStyle:
					InvalidateColumn(index);
					break;
				case C1DisplayColumn.ColumnChangedEnum.FooterStyle:
					InvalidateFooter(index);
					break;
				case C1DisplayColumn.ColumnChangedEnum.ColumnDivider:
					// A column divider change re-lays out and repaints only when the column lies
					// between the first and last visible columns.
					if(index >= GetFirstVisibleColumn(false) && index <= GetLastVisibleColumn(false))
					{
						LayoutColumns();
						InvalidateRect(ClientRect);
					}
					break;
				case C1DisplayColumn.ColumnChangedEnum.CaptionDivider:
					// A divider change repaints the column itself and also the next visible column
					// after it.
					InvalidateRow(index);
					index = FindFirstVisibleColumn(index + 1);
					InvalidateRow(index);
					break;
				case C1DisplayColumn.ColumnChangedEnum.FooterDivider:
					InvalidateFooter(index);
					index = FindFirstVisibleColumn(index + 1);
					InvalidateFooter(index);
					break;
                case C1DisplayColumn.ColumnChangedEnum.Frozen:
                    // Freezing changes only refresh the last-visible-column state; nothing is
                    // repainted here.
                    UpdateLastVisibleColumn();
                    break;
				default:
					InvalidateColumn(index);
					break;

			}//eo switch(what)
		}
		// return the column at the given scroll offset.
		internal virtual int FindColumnAtPosition(int offset, bool scrollable = false)
		{
			// The search starts at the first visible column, from index 0 when scrollable is true
			// and from FrozenColumnCount + 1 otherwise. It returns the first visible column whose
			// span [dx, dx + width) contains DataRect.Left, or the start column when that column
			// begins right of DataRect.Left or no column matches. For example, with DataRect.Left
			// 10, offset 50, CellX 40 and width 30, dx is 0, and 10 lies in [0, 30).
			int leftcol = 0;
			if (scrollable)
				leftcol = FindFirstVisibleColumn(0);
			else
				leftcol = FindFirstVisibleColumn(FrozenColumnCount + 1);

			int rcol = leftcol;
			for(int i = leftcol; i < ColumnCount; ++i)
			{
				C1DisplayColumn dc = DisplayColumns2[i];
				if(dc == null || !dc.Visible)
					continue;
				
				int cw = GetColumnWidth(i);
				int dx = dc.CellX - offset + DataRect.Left;
				int endPos = dx + cw;
				if((i == leftcol && dx > DataRect.Left) || (DataRect.Left >= dx && DataRect.Left < endPos))
				{
					rcol = i;
					break;
				}
			}//next i 
			return rcol;
		}//eo FindColumnAtPosition

		internal int GetFirstVisibleColumn(bool scrollable = false)
		{
			// The result is cached in AnchorRow and recomputed only while AnchorRow is -1. The
			// scrollable argument therefore matters only on a recompute.
			if(AnchorRow != -1)
				return AnchorRow;
			else
			{
				AnchorRow = FindColumnAtPosition(ColumnScrollOffset, scrollable);
				return AnchorRow;
			}
		}
		// Return the right-most Col
		internal virtual int GetLastVisibleColumn(bool scrollable = false)
		{
			// Cached in AnchorRowIndex when it is non-negative; -2 means no column qualifies. The
			// loop does not break, so the last visible column whose position, taken from CellX,
			// lies before DataRect.Right wins. In scrollable mode frozen columns are shifted by
			// FrozenOffset.
			if(AnchorRowIndex >= 0) return AnchorRowIndex;

			if(ColumnCount == 0) 
				AnchorRowIndex = -2;
			else 
				AnchorRowIndex = ColumnCount - 1;

			bool found = false;
			for(int i = FindColumnAtPosition(0, scrollable); i < ColumnCount; ++i)
			{
				C1DisplayColumn dc = DisplayColumns2[i];
				if (dc != null && dc.Visible)
				{
					int endpos = dc.CellX - ColumnScrollOffset + DataRect.Left;
					if (scrollable && dc.Frozen)
						endpos = endpos - FrozenOffset;

					if(endpos < DataRect.Right)
					{
						AnchorRowIndex = i;
						found = true;
					}
				}
			}//next
			if(!found)
             AnchorRowIndex = -2;
			return AnchorRowIndex;
		}//end method
		// Return the last column
		internal C1DisplayColumn GetLastColumn()
		{
			// Returns null when FindPrevVisibleColumn finds no visible column.
			int i = FindPrevVisibleColumn(ColumnCount - 1);
			if(i < 0) 
				return null;
			return DisplayColumns2[i];
		}
		// return the correct FirstRow for this display
		internal virtual int FindRowAtPosition(int low, int high, int top)
		{
			// A binary search over [low, high] that assumes row tops grow with the row index. When
			// the midpoint row's span contains DataRect.Top, that row is passed to
			// FindFirstVisibleRow. A top below DataRect.Top searches the lower half, and an empty
			// range falls back to FindFirstVisibleRow(0).
			if(low > high)
				return FindFirstVisibleRow(0);
			int v = (high + low)/2; // divide
			int acumheight = ComputeRowTop(v, top);
			if(DataRect.Top >= acumheight && DataRect.Top < acumheight + GetRowHeight(v))
				return FindFirstVisibleRow(v);
			if(acumheight > DataRect.Top)
				return FindRowAtPosition(low, v - 1, top);
			else
				return FindRowAtPosition(v + 1, high, top);
		}
		internal virtual int GetFirstVisibleRow()
		{
			// A value of -1 marks the cache as empty. An empty view returns -1 without caching.
			if(FirstRowCache != -1) return FirstRowCache;

			if(RowCount2 == 0) return -1;
			// binary search
			FirstRowCache = FindRowAtPosition(0, RowCount2 - 1, TopRow);
			return FirstRowCache;
		}
		internal virtual int GetLastVisibleRow()
		{
			int count = RowCount2;
			// The cached EditRowIndex is reused only while it is below the row count. Otherwise
			// the result is the first row from the top that touches or crosses DataRect.Bottom, or
			// the last row when none does. The i >= 0 check covers GetFirstVisibleRow returning
			// -1.
			if(EditRowIndex != -1 && EditRowIndex < count)
				return EditRowIndex;
			EditRowIndex = count - 1;
			for(int i = GetFirstVisibleRow(); i < count && i >= 0; i++)
			{
				int top = GetRowTop(i);
				if(top <= DataRect.Bottom && top + GetRowHeight(i) >= DataRect.Bottom)
				{
					EditRowIndex = i;
					break;
				}
			}
			return EditRowIndex;
		}
		internal int GetHeaderRowCount()
		{
			return HeaderRowCount;
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		protected internal virtual System.Drawing.Rectangle ClientRect
		{
			get
			{
				return ClientBounds;
			}
			set
			{
				// When dragging outside initialization, the column widths are spread between the
				// old and new bounds before ClientBounds is overwritten. DistributeColumnWidths
				// therefore still receives the old rectangle.
				if(!isInitializing && IsDragging)
					DistributeColumnWidths(ClientBounds, value);
				ClientBounds = value;
			}
		}
		internal virtual int[] RowHeights
		{
			get
			{
				return RowHeightCache;
			}
			set
			{
				RowHeightCache = value;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		protected internal virtual Border3DSide BorderSide
		{
			get
			{
				return borderSides;
			}
			set
			{
				borderSides = value;
			}
		}
		[DefaultValue(Border3DStyle.Flat)]
		[C1Description("View.BorderStyle", "Determines how the borders of a split is rendered.")]
		public Border3DStyle BorderStyle
		{
			get
			{
				return borderStyle;
			}
			set
			{
				// Repaints only when the style actually changes.
				if(borderStyle != value)
				{
					borderStyle = value;
					InvalidateHost();
				}
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal int TopVisibleRow
		{
			get
			{
				return GetFirstVisibleRow();
			}
			set
			{
				// Setting the top row scrolls it into view rather than storing it.
				ScrollRowIntoView2(value);
			}
		}
		internal int VisibleColumnCount2
		{
			get
			{
				// Counts the non-null visible display columns by scanning every column.
				int count = 0;
				for(int i = 0; i < ColumnCount; i++)
				{
					C1DisplayColumn col = DisplayColumns2[i];
					if(col != null && col.Visible)
					{
						count++;
					}
				}
				return count;
			}
		}
		internal int VisibleColumnSpan
		{
			get
			{
				// This is an index difference, so hidden columns between the first and last
				// visible ones still count. For example, first 2 and last 5 give 4 even when
				// column 3 is hidden.
				if(DisplayColumns2.Count == 0)
					return 0;
				else
					return GetLastVisibleColumn(false) - GetFirstVisibleColumn(false) + 1;
			}
		}
		internal int ScrollOffset
		{
			get
			{
				return ColumnOffset;
			}
			set
			{
				ColumnOffset = value;
			}
		}
		internal virtual int ColumnCount
		{
			get
			{
				if(DisplayColumns2 == null)
					return 0;
				return DisplayColumns2.Count;
			}
		}
		internal virtual int RowCount2
		{
			get
			{
				if(Grid == null) return 0;
				// Adds one row for the add-new row, so its index is RowCount2 - 1, which matches
				// IsAddNewRow. Without a Grid the count is 0.
				return Grid.CursorKind() + (HasAddNewRow ? 1 : 0);
			}
		}
		internal int SplitSizeBoxWidth
		{
			get
			{
				// A zero width, used when row sizing is off, turns off the row-selector hit test
				// in HitTest.
				if(AllowRowSizing2)
					return RightToLeftOffset;
				return 0;
			}
		}
		internal virtual int RowHeight
		{
			get
			{
				// The Grid's pixel row height plus the grid-line width.
				return Grid.rowHeightPx + GridLineStyle.LineWidth;
			}
		}
		internal virtual int ContentWidth
		{
			get
			{
				return DataRect.Width;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal int HorizontalScrollValue
		{
			// Reads and writes Grid.rowHeightPx. The setter also refreshes the layout through
			// viewManager and repaints.
			get
			{
				return Grid.rowHeightPx;
			}
			set
			{
				Grid.rowHeightPx = value;
				Grid.viewManager.RefreshLayoutChanged();
				InvalidateHost();
			}
		}
		internal Cursor CurrentCursor
		{
			get
			{
				return Grid.Cursor;
			}
		}
		internal int SplitDividerWidth
		{
			get
			{
				// Falls back to 1 when there is no Grid.
				if(Grid == null)
					return 1;
				return Grid.SplitDividerSize.Width;
			}
		}
		internal System.Drawing.Rectangle VisibleBoundsRect
		{
			get
			{
				return DataRect;
			}
		}
		internal bool HasVerticalSplitBar
		{
			get
			{
				return HasVerticalSplit && VerticalBar.Visible;
			}
		}
		internal virtual System.Drawing.Rectangle CornerRectangle
		{
			get
			{
				// A box VerticalBar.Width wide and SplitDividerWidth tall, placed at the top-right
				// corner of HeaderBounds.
				System.Drawing.Rectangle r = ClientBounds;
				r.Location = new System.Drawing.Point(HeaderBounds.Right - VerticalBar.Width, HeaderBounds.Top);
				r.Height = SplitDividerWidth;
				r.Width = VerticalBar.Width;
				return r;
			}
		}
		internal bool HasHorizontalSplitBar
		{
			get
			{
				return HasHorizontalSplit && HorizontalScrollBar.Visible;
			}
		}
		internal System.Drawing.Rectangle HorizontalSplitBarBounds
		{
			get
			{
				// A box SplitDividerWidth wide and as tall as the horizontal scroll bar, at the
				// bottom-left of ClientBounds.
				System.Drawing.Rectangle r = ClientBounds;
				r.Location = new System.Drawing.Point(ClientBounds.Left, ClientBounds.Bottom - HorizontalScrollBar.Height);
				r.Height = HorizontalScrollBar.Height;
				r.Width = SplitDividerWidth;
				return r;
			}
		}
		internal bool HasHorizontalSplit
		{
			get
			{
				return horizontalSplitFlag;
			}
			set
			{
				// Both split flags refresh the scroll bars only when their value changes.
				// HasVerticalSplit is stored in the isEditing field.
				if(horizontalSplitFlag != value)
				{
					horizontalSplitFlag = value;
					this.UpdateScrollBars();
				}
			}
		}
		internal bool HasVerticalSplit
		{
			get
			{
				return isEditing;
			}
			set
			{
				if(isEditing != value)
				{
					isEditing = value;
					this.UpdateScrollBars();
				}
			}
		}
		internal Util.GridLines GridLineStyle
		{
			get
			{
				return Grid.GetGridLines();
			}
		}
		private bool ScrollTrackEnabled
		{
			get
			{
				return Grid.ScrollTrack;
			}
		}
		internal virtual bool HasAddNewRow
		{
			get
			{
				return Grid.allowAddNew; 
			}
		}
		internal bool HasHost
		{
			get
			{
				// True only when a Grid exists and reports design mode.
				return Grid != null && Grid.IsInDesignMode();
			}
		}
		protected internal virtual bool OnAddNewRow()
		{
			return IsAddNewRow(CurrentRow);
		}
		internal bool IsAddNewRow(int Row)
		{
			// For example, with CursorKind() at 10 and add-new enabled, RowCount2 is 11 and row 10
			// is the add-new row.
			if(HasAddNewRow && Row == RowCount2 - 1)
				return true;
			return false;
		}
		internal virtual void AddOrRemoveRow(bool act)
		{
			bool reDraw = false;
			// Adding the first row to an empty view that has columns raises BeforeRowColChange
			// before the append and NotifyRowColChange(-1, -1) after it. Removing the last row
			// first moves the cursor up when the current row is that last row.
			if(act)
			{
				bool emptyView = Rows2.Count == 0;
				if(emptyView && DisplayColumns2.Count > 0)
					Grid.RaiseBeforeRowColChange(new CancelEventArgs());
				ViewRow vr = new ViewRow();
				Rows2.AddViewRow(vr);
				if(emptyView && DisplayColumns2.Count > 0)
					NotifyRowColChange(-1, -1);
			}
			else
			{
				int n = Rows2.Count;
				reDraw = CurrentRow == n - 1; 
				if(reDraw)
					MoveToRow(CurrentRow - 1, false);
				Rows2.RemoveAt(n - 1);
			}
			RecalculateLayout(false);
			// The view scrolls back to the current row when the current row was removed, or when
			// the last row is the last visible one.
			if(reDraw || Rows2.Count > 0 && Rows2.Count - 1 == GetLastVisibleRow())
			{
				ScrollToCurrentRow();
			}
		}
		internal virtual void CommitEdit(bool forced = true)
		{
			if(IsEditing) 
			{
				// The column comes from CursorPoint.X. Without an edit mask, an empty editor value
				// is replaced by the raw editor text. The old and new values are recorded in
				// Grid.selectionTracker, and when forced is true the cell's original value is
				// cached.
				C1DataColumn dataCol = DisplayColumns2[CursorPoint.X].m_dataCol;
                string oldValue = ActiveEditor.Text;
                string newValue = ActiveEditor.C1EditorGetValue().ToString();

                // 21606 - Fix issue where a value will not clear if masked
                if (String.IsNullOrEmpty(dataCol.EditMask))
                {
                    if (newValue.Length < 1)
                            newValue = oldValue; 
                }
				Grid.selectionTracker = new ColumnEditInfo(dataCol, oldValue, newValue);
                if (forced)
                    Grid.CacheCellOriginal(dataCol); 
			}
		}

      private string BuildSelectedText(object valSource, string sep, string repl)
      {
          // valSource must be a SelectableEntry[]. A selected entry 0 returns an empty string. The
          // keys of selected entries 1 and later are joined with sep, and any sep inside a key is
          // replaced by repl. For example, sep "," and repl ";" with "a" and "b,c" selected give
          // "a,b;c".
          SelectableEntry[] dataRows = (SelectableEntry[])valSource;
          if (dataRows[0].Selected)
              return "";

          string retVal = "";
          bool allSelected = true;
          bool first = false;

          for (int i = 1; i < dataRows.Length; i++)
          {
              if (dataRows[i].Selected)
              {
                  if ((retVal != "") || first)
                  {
                      retVal += sep;
                      first = false;
                  }
                  // A selected empty key adds nothing but sets first, so the next key still gets a
                  // separator. For example, a selected "" followed by a selected "x" gives ",x".
                  if (dataRows[i].Key != "")
                  {
                      retVal += dataRows[i].Key.Replace(sep, repl);
                  }
                  else
                      first = true;
              }
              else
                  allSelected = false;
          }

          // When every entry from index 1 on is selected and the editor is empty, the result is an
          // empty string.
          if (allSelected && ActiveEditor.Text == "")
              return "";

          return retVal;
      }

    private void CommitDropDownSelection()
    {
      // Non-editable cells only refocus the grid. The method also stops when there is no
      // drop-down, when nothing is selected outside SuppressRowChange mode, when a floating-editor
      // add-new record fails, or when ProcessEditKey refuses.
      if (!IsCurrentCellEditable())
      {
          Grid.Focus();
          return;
      }

      if (IsEditing)
      {
        ActiveEditor.FocusEditor();
      }

      C1TrueDBDropdown dd = getDropDown();
      if (dd == null || dd.GetCurrentSelIndex() == -1 && !dd.SuppressRowChange)
      {
        return;
      }

      if (Marquee == MarqueeEnum.FloatingEditor && this.OnAddNewRow() && !Grid.AddNewRec())
      {
          return;
      }

      if (!ProcessEditKey('\x0000'))
      {
        return;
      }

      string currentValue = ActiveEditor.Text;
      string sel_bookmarks = dd.GetSelectedValue();
      bool bHasBoundText = this.IsDropdownOpen();

      // IsEditLocked is held true while the editor value is rewritten, and IsComboReadOnly is
      // raised around the write itself.
      DisplayColumns2[CurrentColumn].DataColumn.IsEditLocked = true;

      // Because && binds tighter than ||, this reads as: SuppressRowChange, or a text that differs
      // from the selection, or a changed CurrentText when DisplayMember is set.
      if (dd.SuppressRowChange || (!dd.SuppressRowChange && currentValue != sel_bookmarks || CurrentText != dd.GetCurrentText() && !string.IsNullOrEmpty(dd.DisplayMember)))
      {
          IsComboReadOnly = true;
          if (bHasBoundText && dd.SuppressRowChange)
          {
              string sep = DisplayColumns2[CurrentColumn].DataColumn.FilterSeparator.ToString();
              string repl = DisplayColumns2[CurrentColumn].DataColumn.SeparatorReplacement;
              DisplayColumns2[CurrentColumn].DataColumn.MultiSelectKey = BuildSelectedText(dd.DataSource, sep, repl);
              ActiveEditor.C1EditorSetValue(DisplayColumns2[CurrentColumn].DataColumn.MultiSelectKey.Replace(repl, sep));
          }
          else
          {
              string sel_values = dd.GetSelectedValue();
              if (!DisplayColumns2[CurrentColumn].DataColumn.HasTranslatedValues)
                  ActiveEditor.C1EditorSetValue(sel_values);
              else
              {
                  // When IsDropdownOpen() is false, the empty-text placeholder is written to a
                  // translated-values column as an empty string.
                  if (!bHasBoundText && sel_values == GetEmptyText())
                      sel_values = string.Empty;
                  ActiveEditor.C1EditorSetValue(sel_values);
              }
          }
          IsComboReadOnly = false;

          if (currentValue == sel_bookmarks)
             	CommitEdit(true);

          // Marks the edit as dirty. IStateful.IsDirty, ProcessEditKey and the Esc path of
          // HandleEditKeyDown read this flag.
          LayoutSuspended = true;
          ActiveEditor.SelectAllText();
      }

      DisplayColumns2[CurrentColumn].DataColumn.IsEditLocked = false;
  
      // Once the drop-down is hidden, the view is marked closed and the popup is closed.
      // CurrentText is updated, and then ComboSelect and ComboSelected are raised in that order.
      if (!dd.Visible)
      {
        IsDropDownOpen = false;
        DropDownHidden = true;
        LastMouseLocation = Grid.PointToClient(System.Windows.Forms.Control.MousePosition);
        ClosePopup(false);
        
        CurrentText = dd.GetCurrentText();

        ColEventArgs dcol = new ColEventArgs(CurrentColumn, DisplayColumns2[CurrentColumn]);
        Grid.RaiseComboSelect(dcol);

        ComboEventArgs cmbeh = new ComboEventArgs(CurrentColumn, dd.GetCurrentSelIndex(), DisplayColumns2[CurrentColumn]);
        Grid.RaiseComboSelected(cmbeh);
      }
    }
    /// <summary>
    /// Reset commits the pending drop-down choice, Commit does nothing, and IsDirty reports
    /// LayoutSuspended.
    /// </summary>
    void IStateful.Reset()
    {
       this.CommitDropDownSelection();
    }
    void IStateful.Commit()
    {
    }
    bool IStateful.IsDirty()
    {
      return LayoutSuspended;
    }
		internal virtual void HandleEditKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			int y = 1;

			System.Windows.Forms.Keys keyvalue = e.KeyCode;

			if(keyvalue == Keys.Escape)
			{
				// The dirty flag is captured before FinishCellEdit runs, so AfterColEdit reflects
				// the state before the edit ended.
				bool efterBoxDirty = LayoutSuspended;

				FinishCellEdit();
				
				if (Marquee == MarqueeEnum.FloatingEditor & efterBoxDirty)
					Grid.RaiseAfterColEdit(new ColEventArgs(CurrentColumn, DisplayColumns2[CurrentColumn]));

				UpdateFloatingEditor(false);
			}
			else if(keyvalue == Keys.Return)
			{
                // Enter only closes an open drop-down here. Every key, including Esc and Enter, is
                // then passed to HandleKeyDown.
                if (IsDropDownOpen)
                {
                    CloseDropDown(false);
                }
			}
			
			if(y == 1)
				HandleKeyDown(e);
		}
		
		internal bool BeginEditWithChar(char ch)
		{
			// While a floating-editor edit is already started, the method returns true without
			// raising BeforeColEdit again. A cancelled BeforeColEdit returns false and leaves
			// EditStarted unchanged.
			if(Marquee == C1.Win.GaldaTia.MarqueeEnum.FloatingEditor)	// floating editors
				if(EditStarted)
					return true;

			C1DisplayColumn col = DisplayColumns2[CurrentColumn];
            BeforeColEditEventArgs args = new BeforeColEditEventArgs(CurrentColumn, ch, col);
			Grid.RaiseBeforeColEdit(args);
			if(args.Cancel)
				return false;
			EditStarted = true;
			return true;
		}

		private bool ProcessEditKey(char ch)
		{
			bool retVal = true;
			// Edit-start logic runs only in floating-editor mode, for keys other than Esc, and
			// while the edit is not dirty; in every other case the method returns true. Null,
			// backspace, printable characters, Ctrl+V and Ctrl+X start editing. Other control
			// characters, Ctrl+C among them, return true without starting.
			if(ch != 27 && (Marquee == C1.Win.GaldaTia.MarqueeEnum.FloatingEditor) && !LayoutSuspended)
			{
				switch(ch)
				{
					case '\0':
					case '\x0008':
						break;
					default:
						if(Char.IsControl(ch))
						{
							if(ch == 3)
								return retVal;
							switch(ch)
							{
								case '\x0016':
								case '\x0018':
									break;
								default:
									return retVal;
							}
						}
						break;
				}// eo switch ch
				retVal = BeginEditWithChar(ch);
				// After an edit starts with a real character, an AutoDropDown combo column opens
				// its drop-down unless the drop-down host is already visible.
				if(retVal && ch != 0)
				if (HasCombo() && DisplayColumns2[CurrentColumn].AutoDropDown)
				if (!Grid.DropDownHost.Visible)
						OpenDropDown(true);
			}
			return retVal;
		}
		// Appends the typed character to the type-ahead text unless the search timeout has elapsed
		private string BuildTypeAheadText(char m_char)
		{
			string m_retstr = m_char.ToString((System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture);

			// A maxRowCacheSize of 0 turns off accumulation, so only the single character is used.
			// Otherwise it is the timeout in milliseconds.
			if (Grid.maxRowCacheSize == 0)
				return m_retstr;

			System.DateTime m_CurrentTime = System.DateTime.Now;
			System.TimeSpan m_elapsed = m_CurrentTime - LastActivity;

			long m_dTmrTicksToMs = (long)m_elapsed.TotalMilliseconds;

			// Whitespace-only text also restarts the accumulation. For example, with a 1000 ms
			// timeout, "a" followed by "b" 400 ms later gives "ab", and "c" 1500 ms later restarts
			// with "c".
			if ((CurrentTip.Trim() == "" || m_dTmrTicksToMs > Grid.maxRowCacheSize))
				CurrentTip = m_retstr;
			else
				CurrentTip = CurrentTip + m_retstr;
			
			LastActivity = m_CurrentTime;
			return CurrentTip;
		}


		private bool SearchDropDown(string m_str)
		{
            // Returns whether a match was found. A zero timeout searches by row; otherwise it
            // searches by item.
            if (Grid.maxRowCacheSize == 0)
				return getDropDown().SelectRowByText(m_str, true);
			return getDropDown().SelectItemByText(m_str, true, false);
		}

		
		private void SetTypeAheadText(string m_str)
		{
			CurrentTip = m_str;

		}
		private void HandleTypeAhead(char m_char)
		{

			string m_tmrstr = string.Empty;

			// A null character only syncs the drop-down selection and CurrentText to the editor
			// text.
			if (m_char == (char)0)
			{
				m_tmrstr = ActiveEditor.Text;
				getDropDown().SelectItemByText(m_tmrstr, true, false);
				CurrentText = getDropDown().GetCurrentText();
				return;
			}

			m_tmrstr = BuildTypeAheadText(m_char);

			// If the accumulated text finds nothing, the single character is tried. A match resets
			// the accumulated text to that character, so "ab" failing while "b" matches leaves
			// "b".
			if (!SearchDropDown(m_tmrstr))
			{
				string m_result = System.Convert.ToString(m_char);
				if (SearchDropDown(m_result))
					SetTypeAheadText(m_result);
			}

			CurrentText = getDropDown().GetCurrentText();

		}
        internal virtual void HandleCharInput(char c)
        {
            C1DisplayColumn col = DisplayColumns2[CurrentColumn];

            // Auto-complete applies to AutoComplete columns that are not DropDownList when no
            // delete was just handled; otherwise type-ahead runs. With the drop-down closed, only
            // combo columns react, and an internal drop-down is created first.
            if (IsDropDownOpen)
            {
                if (col.AutoComplete && !DeleteHandled && !col.DropDownList)
                {
                    getDropDown().AutoCompleteText(ActiveEditor);
                    CommitEdit(true);
                }
                else
                    if (!IsDropDownRequestedAlt)
                    HandleTypeAhead(c);
            }
            else
            {
                if (HasCombo())
                {
                    if (col.AutoComplete && !DeleteHandled && !col.DropDownList)
                    {
                        CreateInternalDropdown();
                        getDropDown().AutoCompleteText(ActiveEditor);
                        CommitEdit(true);
                        CurrentText = getDropDown().GetCurrentText();
                    }
                    else
                        if (!IsDropDownRequestedAlt)
                        HandleTypeAhead(c);
                }
            }

            // Every call clears DeleteHandled and sets IsDropDownRequestedAlt. This method never
            // clears IsDropDownRequestedAlt, so its type-ahead branches run only when the flag is
            // false on entry.
            DeleteHandled = false;
            IsDropDownRequestedAlt = true;
        }
    }
}
#pragma warning restore 1591
