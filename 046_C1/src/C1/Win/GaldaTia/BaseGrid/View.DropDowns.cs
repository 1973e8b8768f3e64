/*
 * Handles key presses in the active cell editor and manages the grid's cell dropdowns, display
 * columns, frozen-column sizing and the IGridContext members that filter editors use.
 * HandleKeyPress sends Tab, Backspace and Enter to their own paths, and opens the dropdown for
 * DropDownList columns. OpenDropDown either builds the internal string list from combo value items
 * (CreateInternalDropdown, ConfigureDropDownColumns) or uses the column's DropDown, then calls
 * ShowDropDown, which places it with GetDropDownBounds. CloseDropDown and ClosePopup undo this and
 * clear IsDropDownOpen. SelectedRowIndex is the last frozen column index returned by
 * FrozenColumnCount. SearchText and SearchHint cache the null and empty display strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using C1.Framework;

namespace C1.Win.GaldaTia.BaseGrid
{
	public partial class View : IDisposable, IStateful, IGridContext
	{
		#region Virtual methods
		/// <summary>
		/// KeyHandling guards against re-entry: a nested call only marks the key handled. Every
		/// path that set the flag clears it again before returning.
		/// </summary>
		internal virtual void HandleKeyPress(KeyPressEventArgs keyPressEvent)
		{ 
			if (KeyHandling)
			{
				keyPressEvent.Handled = true;
				return;
			}
			KeyHandling = true;

			if (!keyPressEvent.Handled)
			{
				if (keyPressEvent.KeyChar == '\t')
				{
					// IsDropDownOpen is read before CloseDropDown resets it, so the selection is
					// committed only when a dropdown was actually open.
					bool combo = IsDropDownOpen;
					CloseDropDown(false);
					if (combo)
						CommitDropDownSelection();

					keyPressEvent.Handled = true;
					HandleTabKey(new KeyPressEventArgs(keyPressEvent.KeyChar));
					KeyHandling = false;
					return;
				}

				// Backspace (char 8). In floating-editor mode with layout not suspended,
				// ProcessEditKey decides; a false result marks the key handled and ends
				// processing.
				if (keyPressEvent.KeyChar == 8)
				{
					if (Marquee == MarqueeEnum.FloatingEditor && !LayoutSuspended)
						keyPressEvent.Handled = !ProcessEditKey(keyPressEvent.KeyChar);

					if (keyPressEvent.Handled)
					{
						KeyHandling = false;
						return;				
					}

					CurrentTip = string.Empty;
					DeleteHandled = true;
				}

				// Enter (char 13) closes an open dropdown and returns focus; otherwise it may
				// leave edit mode and then sends an arrow key chosen by directionAfterEnter.
				if (keyPressEvent.KeyChar == 13)
				{
					keyPressEvent.Handled = true;
					if (IsDropDownOpen)
					{
						CloseDropDown(true);
					}
					else
					{
						// Edit is exited here only when the row change can be skipped or no move
						// follows; if ExitEdit fails, the caret stays put.
						if (Grid.CanSkipRowChange() || Grid.directionAfterEnter == DirectionAfterEnterEnum.MoveNone)
						{
							if (!ExitEdit())
							{
								KeyHandling = false;
								return;
							}
						}

						if (Grid.directionAfterEnter != DirectionAfterEnterEnum.MoveNone)
						{
							// Keys.Down is the default, so MoveDown and any value not listed below
							// both move down.
							Keys key = Keys.Down;
							switch (Grid.directionAfterEnter)
							{
								case DirectionAfterEnterEnum.MoveLeft:
									key = Keys.Left;
									break;
								case DirectionAfterEnterEnum.MoveRight:
									key = Keys.Right;
									break;
								case DirectionAfterEnterEnum.MoveUp:
									key = Keys.Up;
									break;
							}

                            KeyEventArgs e = new KeyEventArgs(key);
                            HandleEditKeyDown(e);
						}

					}
					KeyHandling = false;
					return;
				}
				
				// An empty editor clears DeleteHandled, which the Backspace branch may just have
				// set.
				if (ActiveEditor.Text.Length == 0)
					DeleteHandled = false;

				// editText is the editor text with the selection cut out, e.g. Text "abcdef",
				// SelectionStart 2, SelectionLength 3 gives "abf"; with no selection it stays
				// empty.
				editText = string.Empty;
				if (ActiveEditor.SelectionLength > 0)
					editText = ActiveEditor.Text.Remove(ActiveEditor.SelectionStart, Math.Min(ActiveEditor.SelectionLength, ActiveEditor.Text.Length));

				IsEditPending = false;
			}

			//Handle drop-down
			C1DisplayColumn col = DisplayColumns2[CurrentColumn];
			// For DropDownList columns any key except Escape (27) opens the dropdown if needed,
			// feeds the character to HandleCharInput and commits the match. This runs even when
			// the key arrived already handled.
			if (col.DropDownList && keyPressEvent.KeyChar != (char)27)
			{
				if(!IsDropDownOpen) 
					OpenDropDown(col.AutoDropDown);

				IsDropDownRequestedAlt = false;
				HandleCharInput(keyPressEvent.KeyChar);
				CommitDropDownSelection();
			}

			// Typing on the add-new row in floating-editor mode first creates the record, with
			// HasFocus set true only for the AddNewRec call; if that fails the key is swallowed.
			if (Marquee == MarqueeEnum.FloatingEditor && OnAddNewRow() && keyPressEvent.KeyChar != (char)27)
			{
				HasFocus = true;

				bool ok = Grid.AddNewRec();

				HasFocus = false;

				if (!ok)
				{
					keyPressEvent.Handled = true;
					KeyHandling = false;
					return;
				}
				ActiveEditor.FocusEditor();
			}

			if (!keyPressEvent.Handled)
			{
				// ProcessEditKey returns true when the editor should still receive the key, so
				// Handled is its negation.
				keyPressEvent.Handled = !ProcessEditKey(keyPressEvent.KeyChar);
			}

			KeyHandling = false;
		}
		
		/// <summary>
		/// Checks if the cell has internal dropdown for combobox.
		/// </summary>
		protected internal virtual bool HasInternalCombo()
		{
			// ComboBox and SortedComboBox presentations use the column's filterDropdownControl
			// rather than its DropDown.
			C1DataColumn dataCol = DisplayColumns2[this.CurrentColumn].m_dataCol;
			return (dataCol.ValueItems.Presentation == PresentationEnum.ComboBox ||
				dataCol.ValueItems.Presentation == PresentationEnum.SortedComboBox);
		}

		/// <summary>
		/// Checks if the cell has combobox.
		/// </summary>
		protected internal virtual bool HasCombo()
		{
			C1DataColumn dataCol = DisplayColumns2[this.CurrentColumn].m_dataCol;
			// Broader than HasInternalCombo: an attached DropDown or any combo presentation
			// counts.
			return (dataCol.DropDown != null || dataCol.ValueItems.IsComboPresentation());
		}

		internal virtual Rectangle GetDropDownBounds()
		{
			// Starts from the current cell in screen coordinates and, when ButtonStretch is the
			// default, caps the height at the horizontal scroll bar height.
			Rectangle cellRect = GetCellArea(CurrentRow, CurrentColumn);
			Rectangle drawRect1 = ToScreenRect(cellRect);

			if (this.DisplayColumns2[this.CurrentColumn].m_dataCol.ButtonStretch == default(Stretch))
				drawRect1.Height = Math.Min(drawRect1.Height, 
					SystemInformation.HorizontalScrollBarHeight);

			Rectangle viewRect = this.DataRect;
			// Indexes 0 through FrozenColumnCount lie in the frozen area, so the cell is clipped
			// to FrozenRect instead of DataRect; no overlap yields an empty rectangle.
			if (IsValidColumnIndex(CurrentColumn))
				viewRect = this.FrozenRect;

			viewRect = ToScreenRect(viewRect);
			drawRect1 = Rectangle.Intersect(viewRect, drawRect1);
			return drawRect1;
		}
		#endregion Virtual methods

		#region Methods

		/// <summary>
		/// Gets the dropdown control hosted by the grid.
		/// </summary>
		protected internal virtual C1TrueDBDropdown getDropDown()
		{
			// May return null when the internal dropdown has not been created or the column has no
			// DropDown.
			C1DataColumn dataCol = DisplayColumns2[this.CurrentColumn].m_dataCol;
			if (HasInternalCombo())
				return dataCol.filterDropdownControl;

			return dataCol.DropDown;
		}

		/// <summary>
		/// Creates the internal dropdown when the grid renders a dropdown from the client value items.
		/// </summary>
		/// <returns>True if the internal dropdown is created.</returns>
		protected internal virtual bool CreateInternalDropdown()
		{
			// Returns false when the presentation is not a combo or there are no value items.
			// Otherwise it makes sure the dropdown exists, adds it to the grid's controls and
			// fills it with one string per value item.
			bool createInternalDropdown = false;
			C1DataColumn dataCol = DisplayColumns2[this.CurrentColumn].m_dataCol;
			if (dataCol.ValueItems.Presentation == PresentationEnum.ComboBox ||
				dataCol.ValueItems.Presentation == PresentationEnum.SortedComboBox)
			{
				if (dataCol.ValueItems.Values.Count < 1)
					return false;

				createInternalDropdown = true;

				if (dataCol.filterDropdownControl == null)
					dataCol.SetFilterDropdownVisible(true);

				C1TrueDBDropdown dd = dataCol.filterDropdownControl;

				this.Grid.Controls.Add(dataCol.filterDropdownControl);

				StringItemCollection ds = new StringItemCollection();
				string[] s =new string[dataCol.ValueItems.Values.Count];
				int i=0;
				bool hasImages = false;
				foreach (ValueItem vi in dataCol.ValueItems.Values)
				{
					string strValue=string.Empty;
					// With Translate on, image display values show the underlying Value and set
					// hasImages. Non-empty display text is used as is, and so is empty text when
					// IsDropdownOpen() is false; empty text while open is replaced by the
					// localized empty string.
					if( dataCol.ValueItems.Translate && (vi as ValueItem).DisplayValue != null)
					{
						// Skip pictures
						if ((vi as ValueItem).DisplayValue is System.Drawing.Image)
						{
							strValue = (vi as ValueItem).Value.ToString();
							hasImages = true;
						}
						else if((vi as ValueItem).DisplayValue.ToString()!=string.Empty || !this.IsDropdownOpen())
							strValue = (vi as ValueItem).DisplayValue.ToString();
						else
							strValue = this.GetEmptyText();
					}
					else
						strValue = (vi as ValueItem).Value.ToString();
					s[i++] = strValue;
				}

				// Add sorting
				if (dataCol.ValueItems.Presentation == PresentationEnum.SortedComboBox)
					Array.Sort(s);

				foreach(string str in s)
				{
					StringItem source = new StringItem(str);
					ds.AddItem(source);
				}

				dd.DataSource = ds;

				// When images are present, the dropdown's first column gets translation and copies
				// of every value item, so the shown Value strings map back to their images;
				// alignment follows the grid cell.
				if (hasImages)
				{
					C1DataColumn dc = dd.Columns[0];
					dc.ValueItems.Translate = true;
					dd.DisplayColumns[0].Style.HorizontalAlignment = 
						DisplayColumns2[this.CurrentColumn].Style.HorizontalAlignment;
					dd.DisplayColumns[0].Style.VerticalAlignment = 
						DisplayColumns2[this.CurrentColumn].Style.VerticalAlignment;

					foreach (ValueItem vi in dataCol.ValueItems.Values)
					{
						ValueItem newVi = new ValueItem(vi.Value, vi.DisplayValue);
						dc.ValueItems.Values.Add(newVi);
					}
				}

				// The visible row count starts from the item count, limited by
				// LimitToMaxComboItems.
				dd.requestedVisibleRows = dataCol.ValueItems.LimitToMaxComboItems(s.Length);
			}

			return createInternalDropdown;
		}

		internal virtual bool CanShowDropDown()
		{
			// The result is passed to the dropdown's ShowDropdown call.
			return true;
		}

		internal void ShowDropDown(C1TrueDBDropdown dd, bool insertAll)
		{
			string str;

			// When not editing, edit mode is entered first; if that fails nothing is shown. The
			// initial text is the underlying data for value-translated dropdowns and the displayed
			// value otherwise.
			if (!IsEditing)
			{
				if (!this.HandleKeyPress('\0', true, true))
					return;
				if (dd.ValueTranslate)
					str = GetData(CurrentRow, DisplayColumns2[CurrentColumn], -1).ToString();
				else
					str = GetDisplayedValue(CurrentRow, DisplayColumns2[CurrentColumn]).ToString();
			}
			else
			{
                // While editing, the editor text is used unless the dropdown translates values:
                // then it is the cell data, or, with layout suspended, the dropdown's current text
                // when that is not empty.
                str = this.ActiveEditor.Text;

				if (dd.ValueTranslate && !LayoutSuspended)
					str = GetData(CurrentRow, DisplayColumns2[CurrentColumn], -1).ToString();

				if (dd.ValueTranslate && LayoutSuspended)
				{
					string actual = dd.GetCurrentText();
					if (!string.IsNullOrEmpty(actual))
						str = actual;
				}
			}

			Style cellStyle=this.GetCellStyle(CurrentRow, DisplayColumns2[CurrentColumn],false, false);

			if (AllowEdit ||
				ActiveEditor == null ||
				(cellStyle.Locked || DisplayColumns2[CurrentColumn].Locked) && !IsDropdownOpen())
			{
				return;
			}

			// The DropDownOpening event can cancel before any state changes.
			CancelEventArgs e = new CancelEventArgs();
			dd.RaiseDropDownOpening(e);
			if (e.Cancel)
				return;		
		
			CurrentText = str;

			// ShowDropdown positions the list against the clipped cell bounds and returns the
			// point used for the popup; IsDropDownOpen is set only after this.
			Point point = dd.ShowDropdown(GetDropDownBounds(), str, this, CanShowDropDown());
			
			IsDropDownOpen = true;
			Form form = Grid.FindForm();

			// A Custom visual style is replaced by the grid's style.
			if (dd.VisualStyle == VisualStyle.Custom)
				dd.VisualStyle = Grid.VisualStyle;

			// The popup host is shown only when insertAll is true.
			if (insertAll)
				Grid.DropDownHost.ShowPopup(dd, form, point, this.IsDropdownOpen() && dd.SuppressRowChange);

			// Focus goes back to the editor for editable cells, otherwise to the grid.
			if (IsCurrentCellEditable())
				ActiveEditor.FocusEditor();
			else
				Grid.Focus();
		}

		/// <summary>
		/// Sets the widths and visibility of the dropdown list columns.
		/// </summary>
		private void ConfigureDropDownColumns(C1TrueDBDropdown ddTemp, bool fillDescr)
		{
			// If there is only 1 column, show it over the whole width
			if (ddTemp.splitCollection[0].DisplayColumns.Count == 1)
			{
				ddTemp.splitCollection[0].DisplayColumns[0].Visible = true;
				ddTemp.splitCollection[0].DisplayColumns[0].Width = ddTemp.Width;
				return;
			}

			// Multi-column lists need columns named "Selected", "Key" and "Value". With
			// multi-select, "Selected" is a frozen 16-pixel column without dividers; otherwise it
			// is hidden. "Key" is made 100 pixels wider than the dropdown, and "Value" is always
			// hidden.
			if (fillDescr)
			{
				ddTemp.splitCollection[0].DisplayColumns["Selected"].Style.HorizontalAlignment = AlignHorzEnum.Near;
				ddTemp.splitCollection[0].DisplayColumns["Selected"].Width = 16;
				ddTemp.splitCollection[0].DisplayColumns["Selected"].Frozen = true;
				ddTemp.splitCollection[0].DisplayColumns["Key"].Width = ddTemp.Width + 100;
				ddTemp.splitCollection[0].DisplayColumns["Selected"].ColumnDivider.Style = LineStyleEnum.None;
				ddTemp.splitCollection[0].DisplayColumns["Key"].ColumnDivider.Style = LineStyleEnum.None;
			}
			else
			{
				ddTemp.splitCollection[0].DisplayColumns["Selected"].Visible = false;
				ddTemp.splitCollection[0].DisplayColumns["Key"].Width = ddTemp.Width + 100;
			}

			ddTemp.splitCollection[0].DisplayColumns["Value"].Visible = false;
		}

		/// <summary>
		/// Sets up the columns widths and headers
		/// </summary>
		internal void OpenDropDown(bool insertAll = true)
		{
			// Nothing opens while the grid shows only headers.
			if (Grid.showHeadersOnly)
				return;

			this.DropDownHidden = false;

			C1DisplayColumn column = DisplayColumns2[this.CurrentColumn];
			C1DataColumn dcTemp = column.m_dataCol;

			// The internal combo path is tried first; the column's own DropDown is used only when
			// no internal list was built.
			if (CreateInternalDropdown())
			{
				C1TrueDBDropdown ddTemp = dcTemp.filterDropdownControl;
				GaldaTia grid = this.Grid as GaldaTia;
                ddTemp?.ThemeChanged(grid._theme);
				ddTemp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

				// Font and row height follow the grid column's style.
				ddTemp.viewManager.ActiveView.DisplayColumns2[0].Style.Font = column.Style.Font;
				ddTemp.RowHeight = Grid.MeasureStyleHeight(column.Style);

				// Reset size based on columns width/height
				if (column.ScaleDropDownHeight)
				{
					// Caps the list at half the grid height, e.g. Height 400 and RowHeight 20 give
					// 10 rows. With column styles and an active filter, their count is used, still
					// capped at that maximum.
					int iMaxPossible = Grid.Height/2/ddTemp.RowHeight;
					int iScaledRowsToShow = iMaxPossible;
					if (dcTemp.columnStyles != null && grid.FilterActive)
						iScaledRowsToShow = dcTemp.columnStyles.Length;
					ddTemp.requestedVisibleRows = Math.Min(iScaledRowsToShow, iMaxPossible);
				}

				if (dcTemp.ValueItems.Values.Count > 0)
					ddTemp.requestedVisibleRows = dcTemp.ValueItems.LimitToMaxComboItems(ddTemp.requestedVisibleRows);
		
				Rectangle drawRect = GetDropDownBounds();

				// Reset the view
				ddTemp.viewManager.ActiveView.AutoSizeColumn(ddTemp.viewManager.ActiveView.DisplayColumns2[0]);
				ddTemp.Width = Math.Max(drawRect.Width, ddTemp.viewManager.ActiveView.DisplayColumns2[0].Width);
				ddTemp.RowDivider.Style = LineStyleEnum.None;
				ddTemp.ColumnHeaders = false;
				ddTemp.Height = ddTemp.RowHeight * ddTemp.requestedVisibleRows;

				// Mouse-down blocking applies only when IsDropdownOpen() is true and the column
				// allows multi-select, whereas the column layout below uses FilterMultiSelect
				// alone.
				bool fillDescr = this.IsDropdownOpen() ? dcTemp.FilterMultiSelect : false;
				ddTemp.SetMouseDownBlocked(fillDescr);

				// Turn the horizontal scroll bar off
				ddTemp.splitCollection[0].HScrollBar.Style = ScrollBarStyleEnum.None;

				ConfigureDropDownColumns(ddTemp, dcTemp.FilterMultiSelect);

				ShowDropDown(ddTemp, insertAll);

				// When the selected row lies beyond the first visible page, the list is scrolled
				// to it, e.g. rowHeightPx 18 and selectedIndex 12 give a scroll value of 216.
				if (ddTemp.selectedIndex > 0 && ddTemp.splitCollection[0].Rows.Count > 0 &&
					ddTemp.selectedIndex >= ddTemp.requestedVisibleRows)
				{
					ddTemp.splitCollection[0].VScrollBar.Value = ddTemp.rowHeightPx * ddTemp.selectedIndex;
				}
			}
			else if (dcTemp.DropDown != null)
			{
				// An external DropDown takes the column font only once the column settings are
				// loaded.
				if (dcTemp.settings.IsLoaded)
					dcTemp.DropDown.Font = column.Style.Font;
				ShowDropDown(dcTemp.DropDown, insertAll);
			}
		}

		internal void ClosePopup(bool changeFocus = false)
		{
			// The host popup is closed only when visible; the dropdown is reparented to the form
			// in every case.
			if (this.Grid.DropDownHost.Visible)
			{
				Form formTemp = Grid.FindForm();
				this.Grid.DropDownHost.ClosePopup(formTemp, this.LayoutSuspended, changeFocus);
			}
			// Reset any existing DropDown
			C1TrueDBDropdown ddTemp = getDropDown();
			if (ddTemp != null)
				ddTemp.Parent = Grid.FindForm();
		}

		private void CloseDropDownIfUnfocused()
		{
			// Closes the dropdown without committing when the current cell cannot be edited.
			if (!IsCurrentCellEditable() && this.IsDropDownOpen)
				CloseDropDown(false);
		}

		internal void CloseDropDown(bool changeFocus = false)
		{
			// The dropdown is picked the same way as in getDropDown. The flags at the end are
			// reset even when nothing was open, so DropDownHidden ends true after any call.
			if (IsDropDownOpen)
			{
				C1TrueDBDropdown ddTemp = null;
				C1DataColumn dc = DisplayColumns2[CurrentColumn].m_dataCol;

				if (HasInternalCombo())
					ddTemp = dc.filterDropdownControl;
				else if (dc.DropDown != null)
					ddTemp = dc.DropDown;

				if (ddTemp != null)
				{
					ClosePopup(changeFocus);
					if (IsEditing)
						ActiveEditor.FocusEditor();

					if (!HasInternalCombo())
						ddTemp.Parent = (Grid.FindForm());
				}
			}
			IsDropDownOpen = false;
			DropDownHidden = true;
		}

		internal void RemoveDisplayColumn(C1DataColumn dc)
		{
			try
			{
				// Removing the current column when it is also the last one first selects the
				// previous visible column; Math.Max keeps the index at 0 or above.
				int indexTemp = DisplayColumns2.IndexOf(dc);

				// if the column exists then continue
				//
				if (indexTemp != -1)
				{
					int indexSave = -1;
					if (indexTemp == CurrentColumn && indexTemp == DisplayColumns2.Count - 1)
					{
						indexSave = FindPrevVisibleColumn(indexTemp - 1);
						SelectColumn(Math.Max(0, indexSave),true);
					}

					C1DisplayColumn dc1 = DisplayColumns2[indexTemp];
					DisplayColumns2.RemoveAt(indexTemp);

					// The removed display column is disposed, so callers must not keep using it.
					dc1.Dispose();

					// CurrentColumn is clamped again after removal, before layout, scrolling and a
					// full repaint.
					if (CurrentColumn > DisplayColumns2.Count - 1)
						SelectColumn(Math.Max(0, 
							FindPrevVisibleColumn(CurrentColumn - 1)), true);

					this.RecalculateLayout(false);
					this.ScrollColumnToLeft(GetLastVisibleColumn(false));
					this.InvalidateRect(ClientBounds);
				}
			}
			catch(Exception) {}
		}

		protected internal virtual void RemoveCol(C1DataColumn dc)
		{
			this.RemoveDisplayColumn(dc);
		}

		internal C1DisplayColumn AddDisplayColumn(C1DataColumn dc)
		{
			// The new display column is appended and made visible only when the view has a host.
			C1DisplayColumn dc1 = CreateDisplayColumn(dc);

			// Add this column to the collection now
			//
			DisplayColumns2.AddDisplayColumn(dc1);

			if (HasHost)
				dc1.SetVisibleState(true);

			return dc1;
		}

		protected internal virtual void AddCol(C1DataColumn dc)
		{
			this.AddDisplayColumn(dc);
		}

		/// <summary>
		/// Used by the Editor to determine is col or row move is allowed.
		/// </summary>
		/// <param name="row"></param>
		/// <param name="col"></param>
		/// <returns></returns>
		internal virtual bool CanMoveBetween(int row, int col)
		{
			return true;
		}

		/// <summary>
		/// Grouping and hierarchy hooks do nothing in this class.
		/// </summary>
		public virtual void ExpandGroupRow(int row, bool expandSubRows = false)
		{
		}

		public virtual void CollapseGroupRow(int row)
		{}

		public virtual void CollapseHierarchicalRow(int band, int row)
		{}

		public virtual void ExpandHierarchicalRow(int band, int row)
		{}

		protected internal virtual void UpdateGroupList(C1DisplayColumnCollection groupings)
		{}

		protected internal virtual void ClearGroupList()
		{ }

		protected internal virtual bool HasRowError(int row)
		{
			return (Grid.HasRowError(row));
		}

		protected internal virtual bool HasColError(int row, C1DataColumn dc)
		{
			return (Grid.HasCellError(row, dc));
		}

		internal bool UseSystemFlatMode
		{
			get 
			{
				// True only when the grid's flat mode is System and themed rendering is supported.
				return Grid.flatModeValue == FlatModeEnum.System && ThemedRenderer.IsSupported;
			}
		}

		internal RowDragImage Theme
		{
			get
			{
				return Grid.editorOverlay;
			}
		}

		#region fixed columns
		#region sizes
		protected internal virtual void ComputeFixedArea()
		{	
			// Add up the sizes of the frozen columns
			this.FrozenOffset = 0;
			// FrozenColumnCount is the last frozen index, so the loop is inclusive: widths 50 and
			// 60 with 1-pixel dividers give 112 plus the leading offset. At -1 the loop does not
			// run and the offset stays 0.
			for (int i = 0; i <= FrozenColumnCount; i++)
			{
				C1DisplayColumn c1 = this.DisplayColumns2[i];
				if (c1 != null && c1.Visible)
					FrozenOffset = FrozenOffset + c1.Width + c1.ColumnDivider.LineWidth;
			}

			if (this.FrozenOffset > 0)
				this.FrozenOffset = this.FrozenOffset + GetLeadingOffset();
		}
		#endregion sizes

		#region last visible col

		internal void UpdateLastVisibleColumn()
		{
			// SelectedRowIndex ends as the index of the last column that is both visible and
			// frozen, or -1 when there is none; FrozenColumnCount returns this value.
			SelectedRowIndex = -1;
			int num3 = 0;
			if (DisplayColumns2 != null)
			{	
				for (int index = DisplayColumns2.Count; num3 < index; num3++)
				{
                    if (DisplayColumns2[num3].Visible && DisplayColumns2[num3].FrozenState)
                        SelectedRowIndex = num3;
				}
			}

			this.RecalculateLayout(false);
			this.InvalidateHost();
		}
		#endregion // last visible col
		#endregion // fixed cols

		#region DataSourceValues
		/// <summary>
		/// GetCellValue reads the raw data, while the GetData overloads return display data.
		/// </summary>
		internal virtual object GetCellValue(int a, C1DisplayColumn b)
		{
            return Grid.GetData(a, b.DataColumn, -1);
		}

		internal virtual object GetDisplayedValue(int a, C1DisplayColumn b)
		{
			return GetData(a, b, -1);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual object GetData(int row, C1DisplayColumn dc, int originalRow = -1)
		{
			return Grid.GetDisplayData(row, dc.m_dataCol, originalRow);
		}

		internal virtual object GetData(int a, int[] b, C1DisplayColumn c)
		{
            return Grid.GetDisplayData(a, b, c.m_dataCol);
		}

		internal virtual bool SetCellValue(int a, C1DisplayColumn b, object c)
		{
            return Grid.SetCellValue(b.m_dataCol, c);
		}

		internal virtual bool SetCellValues(int[] a, C1DisplayColumn b, object c)
		{
            return Grid.SetCellValue(a, b.m_dataCol, c);
		}
		#endregion // DataSourceValues
		#endregion // methods

		/// <summary>
		/// Gets the editor to use for the current column.
		/// </summary>
		internal virtual EmbeddedEditorHost GetEditor(bool useDefault = false)
		{
			// useDefault always gives DefaultEditor; DateTime and nullable DateTime columns with
			// EnableDateTimeEditor get SecondaryEditor.
			C1DisplayColumn currentColumn = this.DisplayColumns2[CurrentColumn];
			if (useDefault)
				return this.DefaultEditor;
			if (currentColumn.DataColumn.ColumnType == typeof(DateTime) || currentColumn.DataColumn.ColumnType == typeof(DateTime?))
			{
				if (currentColumn.DataColumn.EnableDateTimeEditor)
					return this.SecondaryEditor;
			}
			return this.DefaultEditor;
		}

		private bool IsValidColumnIndex(int col)
		{
			// True for indexes inside the frozen area, 0 through FrozenColumnCount.
			if (col > -1 && col <= this.FrozenColumnCount)
				return true;
			else
				return false;
		}

		internal bool IsVisibleColumn(C1DisplayColumn col)
		{
			int colIndex = this.DisplayColumns2.IndexOf(col);
			if (colIndex > -1 && colIndex <= this.FrozenColumnCount)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Sets the grid with the flat mode configuration.
		/// </summary>
		/// <param name="mode"></param>
		protected internal virtual void SetFlatMode(FlatModeEnum mode)
		{
			// Flat and Popup use a flat border; every other mode uses a sunken one.
			switch (mode)
			{
				case FlatModeEnum.Flat:
				case FlatModeEnum.Popup:
					BorderStyle = Border3DStyle.Flat;
					break;
				default:
					BorderStyle = Border3DStyle.Sunken;
					break;
			}
		}

		#region System Properties
		internal virtual int FrozenColumnCount
		{
			get 
			{ 
				return SelectedRowIndex;
			}
		}
		#endregion System Properties

		#region Implemented interfaces
		void IGridContext.OnCustomizeFilterEditor(CustomizeFilterEditorEventArgs e)
		{
			Grid?.RaiseCustomizeFilterEditor(e);
		}

		int IGridContext.RowCount
		{
			// Reports the number of display columns.
			get { return DisplayColumns2.Count; }
		}

		IColumnInfo IGridContext.GetColumnByName(string column)
		{
			return DisplayColumns2[column];
		}

		IColumnInfo IGridContext.GetColumnByIndex(int column)
		{
			return DisplayColumns2[column];
		}

		RightToLeft IGridContext.RightToLeft
		{
			get { return Grid.RightToLeft; }
		}

		Font IGridContext.GridFont
		{
			get { return Grid.Font; }
		}

		Color IGridContext.GridColor
		{
			get 
			{ 
				// GaldaTia grids report their style's back color; other grids report the control's
				// BackColor.
				return (Grid is GaldaTia) 
					? ((GaldaTia)Grid).Style.BackColor
					: Grid.BackColor;
			}
		}

		Rectangle IGridContext.GetClientRectangle()
		{
			return Grid.Bounds;
		}

		Control IGridContext.ActiveControl
		{
			get { return Grid; }
		}

		void IGridContext.Invalidate()
		{
			// LayoutSuspended becomes true when the editor value, as a string, differs from
			// EditValue; edit mode is then left before the visible rows are reset.
			if (IsEditing)
			{
				LayoutSuspended = string.Compare(Convert.ToString(EditValue), Convert.ToString(ActiveEditor.C1EditorGetValue())) != 0;
				TryExitEdit(true, true);
			}
			ResetTopBottomRow2(true, false);
		}

		bool IGridContext.ContainsControl(Control ctrl)
		{
			// Returns true only when a theme reader exists and has been applied to the control
			// tree.
			if (Grid is GaldaTia)
			{
				GaldaTia grid = (GaldaTia)Grid;
				if (grid._themeReader != null)
				{
					grid._themeReader.ApplyThemeToControlTree(ctrl);
					return true;
				}
			}
			return false;
		}

		void IGridContext.RefreshLayout()
		{ 
			InvalidateHost();
		}

		System.Globalization.CultureInfo IGridContext.GetCulture()
		{
			C1.Win.GaldaTia.Util.Localization.Language language = C1.Win.GaldaTia.Util.Localization.Language.Default;
			if (Grid is GaldaTia)
			{
				language = ((GaldaTia)Grid).Language;
			}
			return LocalizationHelper.GetCulture(language); 
		}

		string IGridContext.FindFilterText(Predicate<string> containString)
		{
			// Spaces are prepended to the null text until the predicate rejects it; e.g. if "N"
			// and " N" are taken, the result is "  N". It is stored in SearchText, so GetNullText
			// returns it afterwards.
			string ret = this.GetNullText();
			while (containString(ret))
			{
                ret = " " + ret;
			}
			this.SearchText = ret;
			return ret;
		}

		int IGridContext.VisibleColumnCount
		{
			get 
			{ 
				// One past the last column with SelectedFlag set: flags at indexes 0 and 3 give 4,
				// and none gives 0.
				for (int i = DisplayColumns2.Count - 1; i >= 0; i--)
				{	
					if (DisplayColumns2[i].SelectedFlag)
						return i + 1;
				}
				return 0;
			}
		}

		Rectangle IGridContext.GetCellRectangle(int row, int col)
		{
			// The row is ignored; the header cell of the column is returned.
			return GetHeaderCellRect(col);
		}

		Rectangle IGridContext.ToGridRectangle(Rectangle rc)
		{ 
			return Grid.RectangleToScreen(rc);
		}

		CheckedItemSet IGridContext.GetFilterColumn(int col)
		{
			C1DataColumn dataColumn = DisplayColumns2[col].m_dataCol;

            // For translated columns whose value item count differs from the CursorKind() count,
            // every row's display value is passed through TranslateValue before the lists are
            // built.
            if (dataColumn.HasTranslatedValues)
            {
                int count = Grid.CursorKind();
                if (count != dataColumn.ValueItems.Values.Count)
                {
                    for (int i = 0; i < count; i++)
                    {
                        string dataSourceValueForThisCell = Grid.GetDisplayData(i, dataColumn, -1).ToString();
                        dataColumn.ValueItems.TranslateValue(dataSourceValueForThisCell);
                    }
                }
            }

			bool nullValuesExist = false;
			SortedList<object, string> items = new SortedList<object, string>(), activeItems = new SortedList<object, string>();

			this.FillFilterLists(dataColumn, items, activeItems, ref nullValuesExist);
			CheckedItemSet res = new CheckedItemSet();
			HashSet<string> activeItemKeys = activeItems!=null? SortedListExtensions.ToHashSetOfValues(activeItems):null;
			string nullKey = string.Empty;

            // These flags are reset before filling, and FillFilterLists may set NeedsMeasure and
            // NeedsRefresh again.
            dataColumn.IsSizeLocked = false;
            dataColumn.NeedsFooterUpdate = false;

			// Entries need a non-empty key and value and are checked when their value is active.
			// The entry with an empty key is kept aside as nullKey.
			for (int i = 0; i < items.Count; i++)
			{
				string value = items.Values[i];
				bool selected = (activeItems == null) || activeItemKeys.Contains(value);

				if (items.Keys[i].ToString() != string.Empty)
				{
					if (value != string.Empty && !res.Contains(value))
						res.SetChecked(value, selected);
				}
				else // this is the null value
					nullKey = value;
			}

			// When the value items included an empty value, a null entry is added: nullKey under
			// NeedsFilterUpdate if NeedsMeasure is set, otherwise null under NeedsResort.
			if (dataColumn.NeedsRefresh)
			{
				if (dataColumn.NeedsMeasure)
					res.SetChecked(nullKey, dataColumn.NeedsFilterUpdate);
				else
					res.SetChecked(null, dataColumn.NeedsResort);
			}

			// Cascading filters keep only checked entries.
			if (dataColumn.FilterCascade)
				res.RemoveUnchecked();

			// sort the dropdown list
			if (typeof(IComparable).IsAssignableFrom(dataColumn.ColumnType))
			{
				// Only IComparable column types are sorted: by comparer for translated columns or
				// non-DataType sorting, otherwise by the column type.
				if (dataColumn.FilterSortType != FilterSortType.DataType || dataColumn.HasTranslatedValues)
					res.SortByComparer();
				else
					res.SortByType(dataColumn.ColumnType);
			}

			return res;
		}

		/// <summary>
		/// Fills the lists of items and active items used by the filter editors.
		/// </summary>
		internal void FillFilterLists(C1DataColumn dataColumn, 
			SortedList<object, string> items, SortedList<object, string> activeItems, ref bool nullValuesExist)
		{    
			// Untranslated columns go to FillBasicFilterList, which is empty in this class.
			if (!dataColumn.HasTranslatedValues)
			{
				FillBasicFilterList(dataColumn, items, activeItems);
				return;
			}
			
			int vi_values = dataColumn.ValueItems.Values.Count;			
			List<string> displayedValues = new List<string>();
			// LoadFilterValues and AddFilterValues return false here, so NeedsRefresh and
			// NeedsResort stay false unless overridden.
			dataColumn.NeedsRefresh = this.LoadFilterValues(dataColumn, displayedValues);

			dataColumn.NeedsResort = AddFilterValues(activeItems, 
				dataColumn, false, true);

			bool found = false;
			string displayedValue = "";
			string valueString = "";
			dataColumn.IsFilterLocked = false;

			string emptyStringDisplayStr = this.GetEmptyText();

			// Each displayed value is matched to a value item's Value string; matches add the
			// display text, e.g. item 1→"One" with displayed "1" and "7" gives "One" and "7".
			// Empty display text sets IsFilterLocked and adds the localized empty string.
			for (int i = 0; i < displayedValues.Count; i++)
			{
				string displayedValuesItem = displayedValues[i];
				found = false;
				for (int j = 0; j < vi_values && !found; j++)
				{
					displayedValue = dataColumn.ValueItems.Values[j].DisplayValue.ToString();
					valueString = dataColumn.ValueItems.Values[j].Value.ToString();
	
					if (displayedValuesItem == valueString)
					{
						found = true;
						if (string.IsNullOrEmpty(valueString))
						{
							// A match on an empty Value only sets NeedsMeasure; the null entry is
							// added in the loop below.
							dataColumn.NeedsMeasure = true;
						}
						else
						{
							if (displayedValue != string.Empty && !items.ContainsKey(displayedValue))
							{
								items.Add(displayedValue, displayedValue);
							}
							// The empty string				
							if (displayedValue == string.Empty)
							{
								dataColumn.IsFilterLocked = true;						
								if (! items.ContainsKey(emptyStringDisplayStr))
								{									
									items.Add(emptyStringDisplayStr, emptyStringDisplayStr);
								}
							}
						}
					}
				}
				if (!found && !items.ContainsValue(displayedValuesItem))
					items.Add(displayedValuesItem, displayedValuesItem);
			}

			// The null entry is added only when NeedsRefresh is set, and only for the first value
			// item with an empty Value.
			if (!dataColumn.NeedsRefresh)
				return;

			found = false;
			displayedValue = "";
			for (int i = 0; i < vi_values && !found; i++)
			{
				displayedValue = dataColumn.ValueItems.Values[i].DisplayValue.ToString();
				valueString = dataColumn.ValueItems.Values[i].Value.ToString();
				if (string.IsNullOrEmpty(valueString))
				{
					found = true;
					items.Add(dataColumn.ValueItems.Values[i].Value, displayedValue);
					nullValuesExist = true;
				}
			}
		}

		/// <summary>
		/// Returns the string representation of null.
		/// </summary>
		internal string GetNullText()
		{
			// The localized null string is loaded on first use and cached in SearchText.
			if (string.IsNullOrEmpty(SearchText))
			{
                ((IGridContext)this).GetCulture();
				SearchText = C1.Win.GaldaTia.Localization.Strings.NullString;
			}
			return SearchText;
		}

		/// <summary>
		/// Returns the string representation of the empty string.
		/// </summary>
		internal string GetEmptyText()
		{
			// The localized empty string is loaded on first use and cached in SearchHint.
			if (string.IsNullOrEmpty(SearchHint))
			{
                ((IGridContext)this).GetCulture();
				SearchHint = C1.Win.GaldaTia.Localization.Strings.EmptyString;
			}
			return SearchHint;
		}

		internal virtual bool AllowColumnSizing
		{
			get { return false; }
		}

		internal virtual bool HasFilterValue(List<string> values, C1DataColumn dataColumn)
		{
			return false;
		}

		/// <summary>
		/// Adds the displayed values of the column to the provided list.
		/// </summary>
		internal virtual bool LoadFilterValues(C1DataColumn dataColumn, List<string> displayValues)
		{
			// Returns false in this class, so no displayed values are added and no null entry
			// follows.
			return false;
		}

		internal virtual bool AddFilterValues(SortedList<object, string> activeItems, 
			C1DataColumn dataColumn, bool selected = true, bool nonEmptyOnly= false)
		{
			return false;
		}

		internal virtual void FillBasicFilterList(C1DataColumn dataColumn, 
			SortedList<object, string> items, SortedList<object, string> activeItems)
		{
		}
		#endregion // implemented interfaces

		private delegate void AutoScrollHandler();
	}
}
