/*
 * Handles cell editing, keyboard navigation, row and column bookkeeping and layout for one split
 * of the grid. HandleKeyPress gets the cell's value, style and bounds, and StartCellEdit fills
 * EditorProperties and shows an editor host; TryExitEdit writes the value back through
 * CommitEditValue and hides the editor. A set LayoutSuspended marks the edit as modified:
 * CommitEditValue does nothing while it is false. Each public Move/Page method makes two passes: a
 * dry run records the destination in Grid.positionRecorder, then BeforeRowColChange is raised, and
 * a second pass moves only if the event was not cancelled. RecalculateLayout carves ClientBounds
 * into caption, frozen, header, scroll bar, footer and data rectangles, and its Layout* steps must
 * run in that order because each one shrinks DataRect further.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.GaldaTia.Util;

namespace C1.Win.GaldaTia.BaseGrid;

public partial class View : IDisposable, IStateful, IGridContext
{
	internal virtual void FinishCellEdit()
	{
		// Runs only while an editor is active. If a drop-down is open, a single call closes it and
		// returns, so a second call is needed to end the edit.
		if (IsEditing)
		{
			if (IsDropDownOpen)
			{
				CloseDropDown(false);
				return;
			}
			// Clearing the modified flag before ExitEdit makes CommitEditValue skip its write, so
			// the editor's text is dropped and the cell keeps its stored value.
			LayoutSuspended = false;
			C1DisplayColumn column = DisplayColumns2[CurrentColumn];
			Grid.CancelCellEdit(column.m_dataCol);
			if (column.DataColumn.Editor != null)
			{
				GetCellValue(CurrentRow, column);
			}
			else if (column.DataColumn.ColumnType == typeof(DateTime))
			{
				GetCellValue(CurrentRow, column);
			}
			else
			{
				GetDisplayedValue(CurrentRow, column);
			}
			LayoutSuspended = false;
			ExitEdit();
			// A selection tracker bound to this column belongs to the abandoned edit, so it is
			// cleared here and later edits do not inherit it.
			if (Grid.selectionTracker != null && Grid.selectionTracker.Column == column.m_dataCol)
			{
				Grid.selectionTracker = null;
			}
		}
	}

	internal virtual Rectangle GetDataBounds()
	{
		return DataRect;
	}

	internal virtual void RefreshCurrentCell()
	{
		// The floating-editor marquee paints its own current cell, so it is not repainted here.
		if (Marquee != MarqueeEnum.FloatingEditor)
		{
			MarqueeActive = false;
			// IsLayoutDirty stays set only while the invalidated cell is painted synchronously by
			// Update(). It is reset right afterwards.
			IsLayoutDirty = true;
			InvalidateCell(CurrentRow, CurrentColumn);
			Update();
			IsLayoutDirty = false;
		}
	}

	private void ConfigureEditorControl(EmbeddedEditorHost editor)
	{
		// Resets the text editor's grow and IME settings before C1EditorInitialize runs, because
		// the host may be reused from an earlier edit that changed them.
		if (editor.HostControl is GridTextEditor textEditor)
		{
			textEditor.AllowGrow = false;
			textEditor.ImeMode = ImeMode.Inherit;
		}
	}

	private void ApplyEditorProperties(EmbeddedEditorHost editor)
	{
		if (editor.HostControl is GridTextEditor textEditor)
		{
			// Word wrap is forced on whenever the editor is allowed to drop down, because a grown
			// editor must show its text over several lines.
			textEditor.WordWrap = (bool)EditorProperties["Dropdown"] || (bool)EditorProperties["WordWrap"];
			textEditor.AllowGrow = (bool)EditorProperties["Dropdown"];
			textEditor.DragEnabled = Grid.allowDrag;
			textEditor.TextBounds = DataRect;
		}
		// "Dropdown" is only a setting for this step. It is removed so the shared dictionary does
		// not carry it into the next use.
		EditorProperties.Remove("Dropdown");
	}

	internal void StartCellEdit(Style style, Rectangle bounds, object value, char firstChar, bool keyOption, string editMask, C1DisplayColumn column, bool readOnly)
	{
		// EditorProperties is cleared and refilled on each start. The entries set later in this
		// method override the earlier ones, so their order matters: combo settings override the
		// drop-down setting, for example.
		EditValue = value;
		EditorProperties.Clear();
		IsEditing = false;
		LayoutSuspended = false;
		// The current cell is repainted before the editor covers it, so the cell under the editor
		// shows its normal style.
		RefreshCurrentCell();
		style.ApplyOwnAttributes(column.EditorStyle, false);
		EditorProperties["BackColor"] = style.BackColor;
		EditorProperties["Font"] = style.Font.Clone();
		EditorProperties["ForeColor"] = style.ForeColor;
		EditorProperties["ContentAlignment"] = style.ContentAlignmentValue;
		EditorProperties["ReadOnly"] = false;
		EditorProperties["MaxLength"] = column.m_dataCol.DataWidth;
		EditorProperties["WordWrap"] = style.Wrap != TextWrapping.NoWrap;
		EditorProperties["Dropdown"] = false;
		EditorProperties["EditMask"] = editMask;
		EditorProperties["EndOnArrowsWhenAllSelected"] = Marquee == MarqueeEnum.FloatingEditor;
		EditorProperties["DataType"] = column.DataColumn.ColumnType;
		EditorProperties["AcceptReturn"] = false;
		EditorProperties["AcceptEscape"] = false;
		EditorProperties["ReadOnly"] = readOnly;
		EditorProperties["OnAddNewRow"] = Grid.isAddingNew;
		// The literal "FormatText Event" is skipped because it cannot be mapped to a format
		// string. Only other non-empty formats are translated through NumberFormat.MapFormat.
		if (column.DataColumn.NumberFormat.Length > 0 && !(column.DataColumn.NumberFormat == "FormatText Event"))
		{
			EditorProperties["Format"] = NumberFormat.MapFormat(column.DataColumn.NumberFormat);
		}
		EditorProperties["HighLightBackColor"] = CurrentCellStyle.BackColor;
		EditorProperties["HighLightForeColor"] = CurrentCellStyle.ForeColor;
		// With a floating editor the editor never grows into a drop-down area. Otherwise the
		// grid-wide editDropDown setting decides.
		if (Marquee == MarqueeEnum.FloatingEditor)
		{
			EditStarted = false;
		}
		else
		{
			EditorProperties["Dropdown"] = Grid.editDropDown;
		}
		// Combo columns show their own list, so the growing text drop-down is switched off. A
		// DropDownList column also takes the combo colours and becomes read-only, so only list
		// items can be picked.
		if (HasCombo())
		{
			if (column.DropDownList)
			{
				EditorProperties["BackColor"] = ComboStyle.BackColor;
				EditorProperties["ForeColor"] = ComboStyle.ForeColor;
				EditorProperties["ReadOnly"] = true;
			}
			EditorProperties["Dropdown"] = false;
		}
		bool multiSelectFilter = IsDropdownOpen() && column.DataColumn.FilterMultiSelect;
		// The default editor from GetEditor is used when the column has no custom editor, or when
		// a multi-select filter drop-down is open. Otherwise the column's own editorHost is used.
		ActiveEditor = ((column.DataColumn.Editor == null || multiSelectFilter) ? GetEditor(readOnly) : column.DataColumn.editorHost);
		ConfigureEditorControl(ActiveEditor);
		ActiveEditor.HideEditor();
		ActiveEditor.HostControl.Parent = Grid;
		ActiveEditor.C1EditorInitialize(value, EditorProperties);
		// CursorPoint records the edited cell. GetEditorBounds reads it later when
		// RecalculateLayout repositions the editor.
		CursorPoint.X = CurrentColumn;
		CursorPoint.Y = CurrentRow;
		AttachEditorEvents(ActiveEditor);
		ApplyEditorProperties(ActiveEditor);
		// IsEditing is set before the bounds are applied and the ColEdit event is raised, so
		// handlers and RepositionEditor already see the grid in edit mode.
		IsEditing = true;
		ActiveEditor.C1EditorUpdateBounds(bounds);
		Grid.RaiseColEdit(new ColEventArgs(CurrentColumn, column));
		ActiveEditor.ShowEditor();
		ActiveEditor.FocusEditor();
		ActiveEditor.SelectAllText();
		// A typed first character is sent after SelectAllText, so it replaces the selected text.
		// For example, pressing "7" on a cell holding "42" leaves "7".
		if (firstChar != 0)
		{
			IsKeyEditPending = true;
			ActiveEditor.SendChar(firstChar);
			// For an empty value in a DateTimePicker the text-changed handler is called by hand,
			// so the edit counts as started even though the picker's text may not change.
			if (Frame.IsEmptyValue(value) && ActiveEditor.HostControl is DateTimePicker)
			{
				OnEditorTextChanged(ActiveEditor, EventArgs.Empty);
			}
		}
		else
		{
			ActiveEditor.SelectAllText();
			if (Frame.IsEmptyValue(value) && ActiveEditor.HostControl is DateTimePicker)
			{
				OnEditorTextChanged(ActiveEditor, EventArgs.Empty);
			}
		}
		MarqueeActive = false;
	}

	internal void AutoOpenDropDown(C1DisplayColumn column, char originalChar, char keyChar)
	{
		// Opens the list only when this split has a combo, no drop-down is already open, and no
		// filter drop-down is open unless this column's filter drop-down is the active one. It
		// also needs either a typed key on an AutoDropDown column, or an AutoDropDown DropDownList
		// column while InEditorCheck is false.
		if (HasCombo() && !IsDropDownOpen && (!IsDropdownOpen() || column.DataColumn.IsFilterDropdownActive) && ((keyChar != 0 && column.AutoDropDown) || (column.DropDownList && column.AutoDropDown && !InEditorCheck)))
		{
			OpenDropDown(true);
			// For a DropDownList column opened by a typed character, the matching list selection
			// is committed straight away.
			if (column.DropDownList && originalChar != 0)
			{
				CommitDropDownSelection();
			}
		}
	}

	internal virtual void ScrollToNextRowPosition()
	{
		ScrollRowIntoView(GetLastVisibleRow() + 1);
	}

	internal virtual bool HandleKeyPress(char keyChar, bool keyOption, bool checkBeginEdit)
	{
		// Escape never starts an edit. Returning false tells the caller the key was not used.
		if (keyChar == '\u001b')
		{
			return false;
		}
		bool editable = IsCurrentCellEditable();
		// A floating-editor marquee shows an editor even on a cell that cannot be edited, as long
		// as the split has at least one visible column and one row. The editor is then opened
		// read-only.
		if (editable || (Marquee == MarqueeEnum.FloatingEditor && VisibleColumnCount2 > 0 && RowCount2 > 0))
		{
			char ch = keyChar;
			// Typing on the add-new row with no pending changes first creates a record through
			// AddNewRec. If that fails, no edit starts.
			if (editable && !Grid.HasPendingChanges() && IsAddNewRow(CurrentRow) && Marquee != MarqueeEnum.FloatingEditor)
			{
				if (!Grid.AddNewRec())
				{
					return false;
				}
				ScrollToNextRowPosition();
			}
			// In ScrollOnEdit mode, a partly hidden last visible column is scrolled to the left
			// edge so the editor is fully visible.
			if (CurrentColumn == GetLastVisibleColumn(false) && IsColumnOutOfView(CurrentColumn) && Grid.exposeCellMode == ExposeCellModeEnum.ScrollOnEdit)
			{
				ScrollColumnToLeft(GetLastVisibleColumn(false));
			}
			// BeginEditWithChar can refuse the edit. The check is skipped when checkBeginEdit is
			// false or a floating editor is in use.
			if (editable && !(Marquee == MarqueeEnum.FloatingEditor) && checkBeginEdit && !BeginEditWithChar(keyChar))
			{
				return false;
			}
			C1DisplayColumn column = DisplayColumns2[CurrentColumn];
			// Custom editors and DateTime columns receive the raw cell value. Other columns
			// receive the formatted display text, which is what the text editor shows.
			object data = ((column.DataColumn.Editor == null) ? ((column.DataColumn.ColumnType != typeof(DateTime)) ? GetDisplayedValue(CurrentRow, column) : GetCellValue(CurrentRow, column)) : GetCellValue(CurrentRow, column));
			Style style = ((column.DataColumn.ColumnType == typeof(DateTime)) ? ComputeCellStyle(CurrentRow, CurrentColumn, Convert.ToString(data), false, false, true, false, true) : ComputeCellStyle(CurrentRow, CurrentColumn, Convert.ToString(data), false, false, true, false, true));
			Rectangle bounds = GetEditorBounds(style);
			StartCellEdit(style, bounds, data, keyChar, keyOption, column.m_dataCol.EditMask, column, editable ? false : true);
			// AutoOpenDropDown receives both the saved key and keyChar. Its DropDownList commit
			// depends on the first being non-zero.
			IsEditPending = true;
			DeleteHandled = false;
			AutoOpenDropDown(column, ch, keyChar);
		}
		// Returns true even when the cell could not be edited. Only Escape, a failed AddNewRec or
		// a refused BeginEditWithChar return false.
		return true;
	}

	internal bool IsValidValueItem(C1DisplayColumn column, string text)
	{
		bool result = false;
		bool translate = column.m_dataCol.ValueItems.Translate;
		foreach (ValueItem item in column.m_dataCol.ValueItems.Values)
		{
			// With translation on, the text is compared with the item's display string, and with
			// the raw Value when there is no display value. For example, with translate on, an
			// item with Value "1" and DisplayValue "Yes" matches the text "Yes" but not "1".
			if (((translate && item.DisplayValue != null) ? item.DisplayValue.ToString() : item.Value) == text)
			{
				result = true;
				break;
			}
		}
		return result;
	}

	internal virtual bool CommitEditValue()
	{
		bool result = true;
		// Only a modified edit is written. IsCaptionVisible acts as a re-entry guard, because the
		// events raised below may call back into this method.
		if (LayoutSuspended)
		{
			if (IsCaptionVisible)
			{
				return true;
			}
			IsCaptionVisible = true;
			string text = ActiveEditor.Text;
			ActiveEditor.C1EditorGetValue().ToString();
			C1DisplayColumn column = DisplayColumns2[CurrentColumn];
			BeforeColUpdateEventArgs beforeColUpdateEventArgs = new BeforeColUpdateEventArgs(CurrentColumn, GetData(CurrentRow, column, -1), column);
			// Value-item validation runs only when Validate is set and the list is not empty. The
			// check is repeated after ValueItemError, so it sees any change a handler made to the
			// value list.
			if (column.m_dataCol.ValueItems.Validate && column.m_dataCol.ValueItems.Values.Count > 0 && !IsValidValueItem(column, text))
			{
				ColEventArgs e = new ColEventArgs(CurrentColumn, column);
				Grid.RaiseValueItemError(e);
				if (!IsValidValueItem(column, text))
				{
					beforeColUpdateEventArgs.Cancel = true;
					result = false;
				}
			}
			object oldValue = beforeColUpdateEventArgs.OldValue;
			if (!beforeColUpdateEventArgs.Cancel)
			{
				// From here result stays false unless SetCellValue succeeds, so a handler that
				// cancels BeforeColUpdate also leaves the editor open.
				result = false;
				Grid.RaiseBeforeColUpdate(beforeColUpdateEventArgs);
			}
			if (!beforeColUpdateEventArgs.Cancel)
			{
				// A handler that replaced OldValue decides the stored value. If it did not, and a
				// selection tracker is active on this column during editing, the editor's value is
				// taken instead. With EditMaskUpdate and a mask, the masked text is taken with
				// each "_" turned into a space, for example "12_4" becomes "12 4".
				if (oldValue != beforeColUpdateEventArgs.OldValue)
				{
					oldValue = beforeColUpdateEventArgs.OldValue;
				}
				else if (IsEditing && Grid.selectionTracker != null && Grid.selectionTracker.Column == column.m_dataCol)
				{
					oldValue = ((!(column.m_dataCol.EditMaskUpdate && column.m_dataCol.EditMask.Length > 0)) ? ActiveEditor.C1EditorGetValue() : ActiveEditor.Text.Replace("_", " "));
				}
				Grid.notifyChange = false;
				result = SetCellValue(CurrentRow, column, oldValue);
				LayoutSuspended = false;
				if (result)
				{
					Grid.selectionTracker = null;
					Grid.RaiseAfterColUpdate(new ColEventArgs(CurrentColumn, column));
				}
			}
			// On failure the editor is shown, focused and its text selected again, so the user can
			// correct the value.
			if (!result)
			{
				ActiveEditor.ShowEditor();
				ActiveEditor.FocusEditor();
				ActiveEditor.SelectAllText();
			}
			IsCaptionVisible = false;
		}
		return result;
	}

	/// <summary>
	/// Returns a bool telling it's ok to exit edit mode. Subclasses can override this method to do all kind of validations before the grid switches from edit mode to browse mode.
	/// </summary>
	protected internal virtual bool ShouldExit()
	{
		return true;
	}

	/// <summary>
	/// Forces edit mode to exit
	/// </summary>
	protected internal virtual bool ExitEdit()
	{
		return TryExitEdit(true);
	}

	/// <summary>
	/// Attempts to exit editing, returning false if the editor keeps the focus.
	/// </summary>
	internal bool TryExitEdit(bool restoreFocus, bool force = false)
	{
		// While HasFocus is set the method reports success without doing anything.
		if (HasFocus)
		{
			return true;
		}
		if (!ShouldExit() && !force)
		{
			return true;
		}
		bool result = true;
		bool wasEditing = IsEditing;
		bool wasModified = LayoutSuspended;
		if (IsEditing)
		{
			// For a modified edit, focus is moved back to the grid first. If the editor still
			// keeps focus after that (a validating handler can hold it), IsEditing is restored and
			// the exit is refused.
			if (wasModified)
			{
				if (restoreFocus && Grid.ContainsFocus)
				{
					Grid.Focus();
				}
				if (restoreFocus && ActiveEditor.Focused)
				{
					IsEditing = wasEditing;
					return false;
				}
			}
			if (result = CommitEditValue())
			{
				// With a floating editor AfterColEdit is raised only when the value was modified;
				// other marquee styles raise it on every successful exit. It is skipped while
				// IsCaptionVisible is set or a filter drop-down is open.
				if ((Marquee == MarqueeEnum.FloatingEditor && wasModified) || Marquee != MarqueeEnum.FloatingEditor)
				{
					if (!IsCaptionVisible && !IsDropdownOpen())
					{
						Grid.RaiseAfterColEdit(new ColEventArgs(CurrentColumn, DisplayColumns2[CurrentColumn]));
					}
				}
				IsEditing = false;
				if (Marquee != MarqueeEnum.FloatingEditor)
				{
					RefreshCurrentCell2();
				}
			}
		}
		if (IsDropDownOpen)
		{
			CloseDropDown(false);
		}
		// After a successful commit, focus is moved to the grid and the editor is hidden with its
		// events detached. If a non-floating editor still holds focus, editing resumes and false
		// is returned.
		if (result)
		{
			if (restoreFocus && Grid.ContainsFocus)
			{
				Grid.Focus();
			}
			if (ActiveEditor != null)
			{
				if (ActiveEditor.Focused && Marquee != MarqueeEnum.FloatingEditor)
				{
					IsEditing = wasEditing;
					return false;
				}
				ActiveEditor.HideEditor();
				DetachEditorEvents(ActiveEditor);
				// The current cell's cached style is dropped so the next paint recomputes it
				// without edit-mode colours.
				ClearRowStyle(CurrentRow, CurrentColumn);
			}
		}
		return result;
	}

	/// <summary>
	/// Repositions the active editor, if any. Subclasses should override this method to reposition their custom editor controls to fit exactly in the cell they're editing.
	/// </summary>
	protected internal virtual void RepositionEditor()
	{
		if (IsEditing)
		{
			Rectangle reservedBounds = GetEditorBounds();
			ActiveEditor.C1EditorUpdateBounds(reservedBounds);
		}
	}

	internal Rectangle GetEditorBounds()
	{
		Rectangle result = Rectangle.Empty;
		// The edited cell counts as visible when its column is frozen or lies between the first
		// and last scrolled columns, and its row lies between the first and last visible rows.
		if ((CursorPoint.X <= FrozenColumnCount || CursorPoint.X >= GetFirstVisibleColumn(false)) && CursorPoint.X <= GetLastVisibleColumn(false) && CursorPoint.Y >= GetFirstVisibleRow() && CursorPoint.Y <= GetLastVisibleRow())
		{
			result = GetActiveCellBounds();
		}
		else
		{
			// Off-screen cells get an empty rectangle with only the row height set, so the editor
			// gets no visible area but keeps a sensible height.
			result.Height = GetRowHeight(CurrentRow);
		}
		return result;
	}

	internal bool HandleShiftSelection(int row, int col)
	{
		Keys modifiers = Control.ModifierKeys;
		// Extended multi-select with Shift held grows the selection range. An empty navigator is
		// first seeded with the current cell, so that cell becomes the anchor of the range.
		if (Grid.multiSelectMode == MultiSelectEnum.Extended && (modifiers & Keys.Shift) != 0)
		{
			SaveSelectionState(false);
			if (Grid.rowNavigator.IsEmpty)
			{
				Grid.rowNavigator.UpdateSelection(this, CurrentRow, CurrentColumn);
			}
			Grid.rowNavigator.UpdateSelection(this, row, col);
			ApplySelection();
			return true;
		}
		// Returns false, meaning a plain move, so callers know the selection was not extended.
		RefreshSelectionState();
		return false;
	}

	internal virtual bool HandleDropDownKey(Keys key)
	{
		if (IsDropDownOpen)
		{
			// While a drop-down is open, navigation keys scroll its list instead of moving the
			// cell. The flags mark the key as consumed.
			DeleteHandled = IsDropDownRequestedAlt = true;
			getDropDown().HandleNavigationKey(key);
			return true;
		}
		return false;
	}

	internal virtual void MoveDown()
	{
		// The recorder is reset so the dry run below starts with no destination. If the dry run
		// finds no move, BeforeRowColChange is not raised.
		Grid.positionRecorder.Reset();
		if (MoveDown(refreshMoveFlag: true))
		{
			CancelEventArgs cancelEventArgs = new CancelEventArgs();
			Grid.RaiseBeforeRowColChange(cancelEventArgs);
			if (!cancelEventArgs.Cancel)
			{
				MoveDown(refreshMoveFlag: false);
			}
		}
	}

	internal virtual bool MoveDown(bool refreshMoveFlag)
	{
		// When the drop-down consumed the key, the method returns false so its caller raises no
		// row change event.
		if (HandleDropDownKey(Keys.Down))
		{
			return false;
		}
		if (CurrentRow >= RowCount2 - 1)
		{
			return false;
		}
		// Hidden rows are skipped. For example, from row 4 with row 5 hidden, the target is row 6.
		int targetRow = FindFirstVisibleRow(CurrentRow + 1);
		if (refreshMoveFlag)
		{
			Grid.positionRecorder.Record(Grid.splitCollection.IndexOf(this), targetRow, CurrentColumn);
		}
		else
		{
			// When the target is the last visible row and is cut off, or lies below the visible
			// rows, the view scrolls down by one row.
			if (targetRow == GetLastVisibleRow() && IsRowOutOfView(targetRow))
			{
				ScrollRowIntoView2(FindNextVisibleRow(GetFirstVisibleRow(), 1));
			}
			else if (targetRow > GetLastVisibleRow())
			{
				ScrollRowIntoView2(FindNextVisibleRow(GetFirstVisibleRow(), 1));
			}
			HandleShiftSelection(targetRow, CurrentColumn);
			MoveToRow(targetRow, false);
			// The grid's row position is synced only when MoveToRow actually reached the target,
			// for example when it was not stopped.
			if (CurrentRow == targetRow)
			{
				Grid.SetRowPosition(targetRow, false, false);
			}
		}
		return true;
	}

	internal virtual void MoveUp()
	{
		Grid.positionRecorder.Reset();
		if (MoveUp(refreshMoveFlag: true))
		{
			CancelEventArgs cancelEventArgs = new CancelEventArgs();
			Grid.RaiseBeforeRowColChange(cancelEventArgs);
			if (!cancelEventArgs.Cancel)
			{
				MoveUp(refreshMoveFlag: false);
			}
		}
	}

	internal virtual bool MoveUp(bool refreshMoveFlag)
	{
		if (HandleDropDownKey(Keys.Up))
		{
			return false;
		}
		// FindPrevVisibleRow returns a negative index when no visible row exists above the current
		// one, and then nothing moves.
		int targetRow = FindPrevVisibleRow(CurrentRow - 1);
		if (targetRow >= 0)
		{
			if (refreshMoveFlag)
			{
				Grid.positionRecorder.Record(Grid.splitCollection.IndexOf(this), targetRow, CurrentColumn);
			}
			else
			{
				HandleShiftSelection(targetRow, CurrentColumn);
				MoveToRow(targetRow, false);
				if (CurrentRow == targetRow)
				{
					Grid.SetRowPosition(targetRow, false, false);
				}
			}
			return true;
		}
		return false;
	}

	internal virtual void MoveToPreviousColumn(char keyChar)
	{
		Grid.positionRecorder.Reset();
		if (MoveToPreviousColumn(keyChar, refreshFlag: true))
		{
			CancelEventArgs cancelEventArgs = new CancelEventArgs();
			Grid.RaiseBeforeRowColChange(cancelEventArgs);
			if (!cancelEventArgs.Cancel)
			{
				MoveToPreviousColumn(keyChar, refreshFlag: false);
			}
		}
	}

	internal virtual void MoveToPreviousColumn()
	{
		MoveToPreviousColumn('\0');
	}

	internal virtual bool MoveToPreviousColumn(char keyChar, bool refreshFlag)
	{
		// A negative result means the current split has no focusable column to the left, so the
		// move continues into the previous navigable split, or wraps to the previous row.
		int column = FindPrevFocusableColumn(CurrentColumn - 1);
		if (column < 0)
		{
			if (refreshFlag)
			{
				Grid.positionRecorder.DestinationRow = CurrentRow;
			}
			View view = Grid.viewManager.FindPreviousNavigableView(this);
			if (!refreshFlag && view != null)
			{
				// When moving between splits, the row is aligned so one split is not left on the
				// add-new row while the other is on a data row.
				if (IsAddNewRow(CurrentRow))
				{
					view.MoveToRow(view.RowCount2 - 1, false);
				}
				else if (view.IsAddNewRow(view.CurrentRow))
				{
					view.MoveToRow(CurrentRow, false);
				}
			}
			// Without a previous split, moving on needs wrapCellPointer and a row above the
			// current one. On row 0 the move stops.
			if (view == null && (!Grid.wrapCellPointer || CurrentRow == 0))
			{
				return false;
			}
			int targetRow = -1;
			// When wrapping, the last navigable split takes the row above. For example, Shift+Tab
			// from the first column of row 3 lands on the last focusable column of row 2.
			if (view == null)
			{
				view = Grid.viewManager.GetLastNavigableView();
				if (view == null)
				{
					return false;
				}
				if (refreshFlag)
				{
					Grid.positionRecorder.DestinationRow = CurrentRow - 1;
				}
				else
				{
					targetRow = CurrentRow - 1;
				}
			}
			if (view != null)
			{
				if (refreshFlag)
				{
					Grid.positionRecorder.DestinationSplit = Grid.splitCollection.IndexOf(view);
					Grid.positionRecorder.DestinationCol = view.FindPrevFocusableColumn(view.ColumnCount - 1);
				}
				else
				{
					Grid.viewManager.TrySetActiveView(view);
					RefreshCurrentCell2();
					if (targetRow != -1)
					{
						view.SetCurrentCell(targetRow, view.FindPrevFocusableColumn(view.ColumnCount - 1));
					}
					else
					{
						int columnCount = view.ColumnCount;
						// Selecting the column the split already shows would not raise a change,
						// so NotifyRowColChange is called by hand when the column is the same.
						if (view.CurrentColumn == view.FindPrevFocusableColumn(columnCount - 1))
						{
							NotifyRowColChange(view.CurrentRow, view.CurrentColumn);
						}
						view.SelectColumn(view.FindPrevFocusableColumn(columnCount - 1), true);
					}
					view.RefreshCurrentCell2();
					view.UpdateFloatingEditor(false);
				}
				return true;
			}
		}
		if (column >= 0)
		{
			if (refreshFlag)
			{
				Grid.positionRecorder.Record(Grid.splitCollection.IndexOf(this), CurrentRow, column);
			}
			else
			{
				// Tab moves the cell without extending a Shift selection.
				if (keyChar != '\t')
				{
					HandleShiftSelection(CurrentRow, column);
				}
				SelectColumn(column, true);
			}
			return true;
		}
		return false;
	}

	internal virtual void MoveToNextColumn()
	{
		Grid.positionRecorder.Reset();
		if (MoveToNextColumn(refreshMoveFlag: true))
		{
			CancelEventArgs cancelEventArgs = new CancelEventArgs();
			Grid.RaiseBeforeRowColChange(cancelEventArgs);
			if (!cancelEventArgs.Cancel)
			{
				MoveToNextColumn(refreshMoveFlag: false);
			}
		}
	}

	internal virtual bool MoveToNextColumn(bool refreshMoveFlag)
	{
		int column = FindNextFocusableColumn(CurrentColumn + 1);
		// A target beyond the last visible column is scrolled into view. The method then goes on
		// to the column >= 0 branch, which selects it.
		if (column > GetLastVisibleColumn(false))
		{
			if (!refreshMoveFlag)
			{
				// When the last visible column is already the split's final column, that column is
				// scrolled to the left edge. Otherwise the view scrolls right by one column.
				if (GetLastVisibleColumn(false) == FindPrevVisibleColumn(ColumnCount - 1))
				{
					ScrollColumnToLeft(GetLastVisibleColumn(false));
				}
				else
				{
					ScrollColumnIntoView(FindFirstVisibleColumn(GetFirstVisibleColumn(false) + 1));
				}
			}
		}
		else if (column < 0)
		{
			if (refreshMoveFlag)
			{
				Grid.positionRecorder.DestinationRow = CurrentRow;
			}
			View view = Grid.viewManager.FindNextNavigableView(this);
			// Without a following split, wrapping needs wrapCellPointer and a row below. On the
			// last row the move stops.
			if (view == null && (!Grid.wrapCellPointer || CurrentRow == RowCount2 - 1))
			{
				return false;
			}
			if (!refreshMoveFlag && view != null)
			{
				if (IsAddNewRow(CurrentRow))
				{
					view.MoveToRow(view.RowCount2 - 1, false);
				}
				else if (view.IsAddNewRow(view.CurrentRow))
				{
					view.MoveToRow(CurrentRow, false);
				}
			}
			int targetRow = -1;
			if (view == null)
			{
				view = Grid.viewManager.GetFirstNavigableView();
				if (view == null)
				{
					return false;
				}
				if (refreshMoveFlag)
				{
					Grid.positionRecorder.DestinationRow = CurrentRow + 1;
				}
				else if (Grid != null && IsAddNewRow(CurrentRow + 1))
				{
					if (!ExitEdit())
					{
						return false;
					}
					Grid.viewManager.MoveToPreviousRow();
				}
				else
				{
					targetRow = CurrentRow + 1;
				}
			}
			if (view != null)
			{
				if (refreshMoveFlag)
				{
					Grid.positionRecorder.DestinationSplit = Grid.splitCollection.IndexOf(view);
					Grid.positionRecorder.DestinationCol = view.FindNextFocusableColumn(0);
				}
				else
				{
					if (!Grid.viewManager.TrySetActiveView(view))
					{
						return false;
					}
					RefreshCurrentCell2();
					if (targetRow != -1)
					{
						// A target row just below the visible area scrolls the view down by one
						// row first.
						if (targetRow == view.GetLastVisibleRow() + 1)
						{
							ScrollRowIntoView2(view.GetFirstVisibleRow() + 1);
						}
						HandleShiftSelection(targetRow, view.FindNextFocusableColumn(0));
						view.SetCurrentCell(targetRow, view.FindNextFocusableColumn(0));
					}
					else
					{
						if (view.CurrentColumn == view.FindNextFocusableColumn(0))
						{
							NotifyRowColChange(view.CurrentRow, view.CurrentColumn);
						}
						// Another split, or the add-new row, takes the first focusable column.
						// Within the same split, the edit ends and the current cell is set again.
						if (view.IsAddNewRow(view.CurrentRow) || view != this)
						{
							view.SelectColumn(view.FindNextFocusableColumn(0), true);
						}
						else
						{
							view.ExitEdit();
							HandleShiftSelection(targetRow, view.FindNextFocusableColumn(0));
							view.SetCurrentCell(view.CurrentRow, view.CurrentColumn);
						}
					}
					view.RefreshCurrentCell2();
					view.UpdateFloatingEditor(false);
				}
				return true;
			}
		}
		if (column >= 0)
		{
			if (refreshMoveFlag)
			{
				Grid.positionRecorder.Record(Grid.splitCollection.IndexOf(this), CurrentRow, column);
			}
			else
			{
				HandleShiftSelection(CurrentRow, column);
				SelectColumn(column, true);
			}
			return true;
		}
		return false;
	}

	internal virtual void PageDown()
	{
		Grid.positionRecorder.Reset();
		if (PageDown(refreshMoveFlag: true))
		{
			CancelEventArgs cancelEventArgs = new CancelEventArgs();
			Grid.RaiseBeforeRowColChange(cancelEventArgs);
			if (!cancelEventArgs.Cancel)
			{
				PageDown(refreshMoveFlag: false);
			}
		}
	}

	internal virtual bool PageDown(bool refreshMoveFlag)
	{
		if (HandleDropDownKey(Keys.Next))
		{
			return false;
		}
		if (CurrentRow >= RowCount2 - 1)
		{
			return false;
		}
		// Page Down goes to the last fully visible row. If the view is already on that row, the
		// view scrolls so it becomes the top row, and the new last fully visible row is the
		// target.
		int targetRow = GetLastVisibleRow();
		if (IsRowOutOfView(targetRow))
		{
			targetRow = FindNextVisibleRow(targetRow, -1);
		}
		if (CurrentRow == targetRow)
		{
			ScrollRowIntoView2(targetRow);
			targetRow = GetLastVisibleRow();
			if (IsRowOutOfView(targetRow))
			{
				targetRow = FindNextVisibleRow(targetRow, -1);
			}
		}
		if (refreshMoveFlag)
		{
			Grid.positionRecorder.Record(Grid.splitCollection.IndexOf(this), targetRow, CurrentColumn);
		}
		else
		{
			HandleShiftSelection(targetRow, CurrentColumn);
			MoveToRow(targetRow, false);
		}
		return true;
	}

	internal virtual void PageUp()
	{
		Grid.positionRecorder.Reset();
		if (PageUp(refreshMoveFlag: true))
		{
			CancelEventArgs cancelEventArgs = new CancelEventArgs();
			Grid.RaiseBeforeRowColChange(cancelEventArgs);
			if (!cancelEventArgs.Cancel)
			{
				PageUp(refreshMoveFlag: false);
			}
		}
	}

	internal virtual bool PageUp(bool refreshMoveFlag)
	{
		if (HandleDropDownKey(Keys.Prior))
		{
			return false;
		}
		if (CurrentRow <= 0)
		{
			return false;
		}
		// Page Up goes to the first visible row. If the view is already on it, the view scrolls so
		// that row becomes the bottom row, and the new first visible row is used.
		int targetRow = GetFirstVisibleRow();
		if (CurrentRow == targetRow)
		{
			ScrollRowIntoView(targetRow);
			targetRow = GetFirstVisibleRow();
			if (IsRowOutOfView(targetRow) && targetRow != 0)
			{
				EnsureRowVisible(targetRow, false);
			}
		}
		if (refreshMoveFlag)
		{
			Grid.positionRecorder.Record(Grid.splitCollection.IndexOf(this), targetRow, CurrentColumn);
		}
		else
		{
			HandleShiftSelection(targetRow, CurrentColumn);
			MoveToRow(targetRow, false);
		}
		return true;
	}

	internal virtual void MoveToFirstColumn()
	{
		Grid.positionRecorder.Reset();
		if (MoveToFirstColumn(refreshMoveFlag: true))
		{
			CancelEventArgs cancelEventArgs = new CancelEventArgs();
			Grid.RaiseBeforeRowColChange(cancelEventArgs);
			if (!cancelEventArgs.Cancel)
			{
				MoveToFirstColumn(refreshMoveFlag: false);
			}
		}
	}

	internal virtual bool MoveToFirstColumn(bool refreshMoveFlag)
	{
		int column = FindFirstVisibleColumn(0);
		// Returns false when the current column is already the first visible one, so no change
		// event is raised.
		if (column != CurrentColumn)
		{
			if (refreshMoveFlag)
			{
				Grid.positionRecorder.Record(Grid.splitCollection.IndexOf(this), CurrentRow, column);
			}
			else
			{
				SelectColumn(column, true);
			}
			return true;
		}
		return false;
	}

	internal virtual void MoveToLastColumn()
	{
		Grid.positionRecorder.Reset();
		if (MoveToLastColumn(refreshMoveFlag: true))
		{
			CancelEventArgs cancelEventArgs = new CancelEventArgs();
			Grid.RaiseBeforeRowColChange(cancelEventArgs);
			if (!cancelEventArgs.Cancel)
			{
				MoveToLastColumn(refreshMoveFlag: false);
			}
		}
	}

	internal virtual bool MoveToLastColumn(bool refreshMoveFlag)
	{
		// The last visible column is found by searching back from the final index, so trailing
		// hidden columns are skipped.
		int column = FindPrevVisibleColumn(ColumnCount - 1);
		if (column != CurrentColumn)
		{
			if (refreshMoveFlag)
			{
				Grid.positionRecorder.Record(Grid.splitCollection.IndexOf(this), CurrentRow, column);
			}
			else
			{
				SelectColumn(column, true);
			}
			return true;
		}
		return false;
	}

	internal virtual C1DisplayColumn CreateDisplayColumn(C1DataColumn dataColumn)
	{
		return new C1DisplayColumn(this, dataColumn);
	}

	internal virtual void RebuildColumns(C1DataColumnCollection columns)
	{
		// IsRebuilding makes RecalculateLayout return early, so it does not lay out an empty or
		// half-built column list.
		IsRebuilding = true;
		foreach (C1DisplayColumn item in DisplayColumns2)
		{
			item.Dispose();
		}
		DisplayColumns2.Clear();
		if (columns != null)
		{
			for (int i = 0; i < columns.Count; i++)
			{
				C1DataColumn dataColumn = columns[i];
				// Only level-0 data columns become display columns. Columns at other levels are
				// left out of this split.
				if (dataColumn.Level == 0)
				{
					C1DisplayColumn displayColumn = CreateDisplayColumn(dataColumn);
					// The column's saved visibility is used when one was set. Otherwise the column
					// starts visible.
					if (dataColumn.settings.hasVisible)
					{
						displayColumn.Visible = dataColumn.settings.Visible;
					}
					else
					{
						displayColumn.Visible = true;
					}
					DisplayColumns2.AddDisplayColumn(displayColumn);
				}
			}
		}
		// Scroll offset, anchor and current column are reset, because old indices may not match
		// the rebuilt list.
		ColumnScrollOffset = 0;
		AnchorRow = (AnchorRowIndex = -1);
		CurrentColumn = 0;
		UpdateImeMode();
		IsRebuilding = false;
	}

	internal void UpdateImeMode()
	{
		// The grid's IME mode follows the current column's data column, but only when that index
		// exists.
		if (DisplayColumns2.Count > CurrentColumn && DisplayColumns2[CurrentColumn].DataColumn != null)
		{
			Grid.ImeMode = DisplayColumns2[CurrentColumn].DataColumn.ImeMode;
		}
	}

	internal virtual void RemoveHiddenColumns()
	{
		IsHiddenColumnsUpdating = true;
		// The loop runs backwards so RemoveAt does not shift the columns that are still to be
		// checked.
		for (int index = DisplayColumns2.Count - 1; index >= 0; index--)
		{
			C1DisplayColumn displayColumn = DisplayColumns2[index];
			C1DataColumn dataColumn = displayColumn.DataColumn;
			if (dataColumn.Level != 0)
			{
				if (Grid.hiddenItems == null)
				{
					Grid.hiddenItems = new Hashtable();
				}
				// The key joins the field name and level, for example "Price" and 1 give "Price1".
				// A later column with the same key replaces the stored one.
				string key = dataColumn.DataField + dataColumn.Level;
				if (Grid.hiddenItems.ContainsKey(key))
				{
					Grid.hiddenItems[key] = displayColumn;
				}
				else
				{
					Grid.hiddenItems.Add(key, displayColumn);
				}
				DisplayColumns2.RemoveAt(index);
			}
		}
		// After removal the current column is reset to a visible column. If FindFirstVisibleColumn
		// finds none from the last index, the search runs backwards.
		CurrentColumn = FindFirstVisibleColumn(DisplayColumns2.Count - 1);
		if (CurrentColumn < 0)
		{
			CurrentColumn = FindPrevVisibleColumn(DisplayColumns2.Count - 1);
		}
		IsHiddenColumnsUpdating = false;
	}

	/// <summary>
	/// Handler for the event of making a ViewRow visible/invisible.
	/// </summary>
	protected internal virtual void RowVisibilityChanged(ViewRow vr)
	{
		// If the current row is hidden, the current cell moves to the next visible row below, or
		// to the nearest visible row above when there is none below.
		if (Rows2[CurrentRow] == vr && !vr.Visible)
		{
			int nextRow = FindFirstVisibleRow(CurrentRow + 1);
			if (nextRow < 0)
			{
				nextRow = FindPrevVisibleRow(CurrentRow - 1);
			}
			// Cached row positions are reset and the rows laid out before moving, so MoveToRow
			// works on the new positions.
			ResetTopBottomRow();
			LayoutRows();
			if (nextRow >= 0)
			{
				MoveToRow(nextRow, false);
			}
		}
		RecalculateLayout();
		InvalidateClientBounds();
	}

	protected internal virtual void AddRow(int newrow)
	{
		ViewRow item = new ViewRow();
		Rows2.InsertRow(newrow, item);
		RecalculateLayout();
		InvalidateHost();
	}

	protected internal virtual void DeleteRows()
	{
		bool deleted = false;
		// Rows are deleted from the highest index down, so each deletion does not shift the
		// indices still to be deleted. For example, selected rows {2, 5, 7} are deleted as 7, 5,
		// 2.
		foreach (int x in from x in Grid.selectedRows.Cast<int>()
			orderby x descending
			select x)
		{
			if (Grid.DeleteRows(new int[1] { x }, 0))
			{
				deleted = true;
			}
		}
		if (deleted && Marquee == MarqueeEnum.FloatingEditor)
		{
			UpdateFloatingEditor(false);
		}
	}

	internal virtual void RemoveRow(int row)
	{
		ForgetRowStyle(row);
		int count = Rows2.Count;
		// Indices past the end are ignored, but the layout is still recalculated.
		if (row < count)
		{
			Rows2.RemoveAt(row);
		}
		RecalculateLayout();
		// When the view is scrolled and now ends at the last row, it scrolls back to the current
		// row so no empty space is left below the data.
		if (GetFirstVisibleRow() != 0 && GetLastVisibleRow() == RowCount2 - 1)
		{
			ScrollToCurrentRow();
		}
		InvalidateHost();
	}

	protected internal virtual void MoveRow(int oldrow, int newrow)
	{
		ClearFetchedStyles();
		ViewRow item = Rows2[oldrow];
		Rows2.RemoveAt(oldrow);
		Rows2.InsertRow(newrow, item);
		RecalculateLayout();
		InvalidateHost();
	}

	internal virtual void ClearRowCache()
	{
		RowCache.Clear();
	}

	internal int CheckRowIndex(int row)
	{
		// Returns the row index only when the bound row source holds more than row items.
		// Otherwise, or with no source, it returns -1.
		if (Grid.boundRowSource != null && Grid.boundRowSource.Count > row)
		{
			return row;
		}
		return -1;
	}

	internal virtual void InitializeRows(int count)
	{
		ClearRowCache();
		if (DisplayColumns2 != null)
		{
			for (int i = 0; i < DisplayColumns2.Count; i++)
			{
				DisplayColumns2[i].extraData.Clear();
			}
		}
		if (Rows2 != null)
		{
			Rows2.Clear();
		}
		// With count 0 the existing list is only cleared, not replaced. An add-new row is appended
		// after the data rows when HasAddNewRow is set.
		if (count > 0)
		{
			Rows2 = new ViewRowList(this);
			for (int j = 0; j < count; j++)
			{
				ViewRow item = new ViewRow();
				Rows2.AddViewRow(item);
			}
		}
		if (HasAddNewRow)
		{
			ViewRow item2 = new ViewRow();
			Rows2.AddViewRow(item2);
		}
		// The view returns to the top: row 0 is current, cached top and bottom rows are reset, and
		// the vertical bar goes to its minimum.
		TopRow = 0;
		ResetTopBottomRow();
		CurrentRow = 0;
		if (VerticalBar != null)
		{
			VerticalBar.Value = VerticalBar.Minimum;
		}
	}

	internal void RemoveColumn(C1DataColumn column)
	{
		int index = DisplayColumns2.IndexOf(column);
		InvalidateRow(index);
		InvalidateColumn(index);
		for (int i = 0; i < Rows2.Count; i++)
		{
			ClearRowStyle(i, index);
		}
	}

	internal virtual void RefreshRow(int row)
	{
		InvalidateRow2(row);
	}

	internal void RefreshOrAddRow(int row)
	{
		// An index at or past the end is inserted as a new row. Otherwise the existing row is
		// repainted.
		if (row >= Rows2.Count)
		{
			AddRow(row);
		}
		else
		{
			InvalidateRow2(row);
		}
	}

	internal virtual void InvalidateRow2(int row)
	{
		// The row's cached style is dropped even when the row is off-screen, so its next paint
		// recomputes it.
		ForgetRowStyle(row);
		if (row >= GetFirstVisibleRow() && row <= GetLastVisibleRow())
		{
			// Frozen columns occupy indices 0 through FrozenColumnCount, and a value of -1 means
			// there are none. They are repainted apart from the scrolled range.
			if (FrozenColumnCount > -1)
			{
				for (int i = 0; i <= FrozenColumnCount; i++)
				{
					C1DisplayColumn displayColumn = DisplayColumns2[i];
					if (displayColumn != null && displayColumn.Visible)
					{
						Rectangle r = ComputeCellRect(row, i);
						InvalidateRect(r);
					}
				}
			}
			for (int j = GetFirstVisibleColumn(false); j <= GetLastVisibleColumn(false); j++)
			{
				C1DisplayColumn displayColumn2 = DisplayColumns2[j];
				if (displayColumn2 != null && displayColumn2.Visible)
				{
					Rectangle r2 = ComputeCellRect(row, j);
					InvalidateRect(r2);
				}
			}
			InvalidateRowIfVisible(row);
		}
	}

	internal virtual void InvalidateRowRegion(int row)
	{
		InvalidateRowIfVisible(row);
	}

	internal void InvalidateRowIfVisible(int row)
	{
		// The full row rectangle is repainted only when row sizing is allowed and the row is
		// visible.
		if (AllowRowSizing2 && row >= GetFirstVisibleRow() && row <= GetLastVisibleRow())
		{
			Rectangle r = GetRowBounds(row);
			InvalidateRect(r);
		}
	}

	internal void RefreshCurrentCellBounds()
	{
		InvalidateCell(CurrentRow, CurrentColumn);
	}

	internal void RefreshCurrentCellColumn(C1DataColumn column)
	{
		RefreshCell(CurrentRow, column);
	}

	internal void RefreshCell(int row, C1DataColumn column)
	{
		// Only a visible cell is repainted. The column's index must lie within the scrolled range
		// of visible columns.
		if (row >= GetFirstVisibleRow() && row <= GetLastVisibleRow())
		{
			int index = DisplayColumns2.IndexOf(column);
			if (index >= GetFirstVisibleColumn(false) && index <= GetLastVisibleColumn(false))
			{
				InvalidateCell(row, DisplayColumns2.IndexOf(column));
			}
		}
	}

	internal void ResetColumnWidths()
	{
		for (int i = 0; i < Rows2.Count; i++)
		{
			Rows2[i].RowSize.Width = -1;
		}
	}

	internal virtual void LayoutDataBounds()
	{
		// DataRect starts as the full client area and is narrowed step by step. The caption strip
		// at the top is removed first.
		DataRect = (HeaderBounds = ClientBounds);
		if (Caption2.Length != 0)
		{
			DataRect.Y += CaptionHeight3;
			DataRect.Height -= CaptionHeight3;
		}
		// Frozen columns sit after the split size box on the left, or against the right edge in
		// right-to-left mode. For example, with ClientBounds X=0, Width=500, a size box of 10 and
		// FrozenOffset 100, FrozenRect spans X=10 to 110 in left-to-right mode and X=390 to 490 in
		// right-to-left mode.
		if (FrozenColumnCount > -1)
		{
			FrozenRect = DataRect;
			if (!IsRightToLeft)
			{
				FrozenRect.X += SplitSizeBoxWidth;
			}
			else
			{
				FrozenRect.X = ClientBounds.Right - SplitSizeBoxWidth - FrozenOffset;
			}
			FrozenRect.Width = FrozenOffset;
		}
		// In left-to-right mode the data area starts after the frozen columns and the size box, so
		// in the example above it spans X=110 with Width=390. In right-to-left mode it starts
		// after a visible vertical bar and stops before the size box and frozen area.
		if (!IsRightToLeft)
		{
			DataRect.X += FrozenOffset;
		}
		if (!IsRightToLeft)
		{
			DataRect.X += SplitSizeBoxWidth;
			DataRect.Width -= SplitSizeBoxWidth + FrozenOffset;
		}
		else
		{
			DataRect.X += (VerticalBar.VisibleSet ? VerticalBar.Width : 0);
			DataRect.Width = ClientBounds.Right - SplitSizeBoxWidth - FrozenOffset - DataRect.X;
		}
	}

	internal virtual void LayoutSplitBar()
	{
		HeaderBounds = DataRect;
		// The header band of CellHeight is taken from the top of both the data and the frozen
		// rectangles, so header and cells line up.
		if (HasColumnHeaders)
		{
			if (FrozenColumnCount > -1)
			{
				FrozenBounds = FrozenRect;
				FrozenBounds.Height = CellHeight;
				FrozenBounds.Width = FrozenOffset;
				FrozenRect.Y += CellHeight;
				FrozenRect.Height -= CellHeight;
			}
			HeaderBounds.Height = CellHeight;
			DataRect.Y += CellHeight;
			DataRect.Height -= CellHeight;
		}
	}

	internal virtual void LayoutFooter()
	{
		FooterRect = DataRect;
		// The footer, CaptionHeight2 + 1 pixels high, is placed at the bottom and overlaps the
		// data area by one pixel. For example, with DataRect Y=0, Height=300 and
		// CaptionHeight2=20, the footer starts at Y=280 with Height 21, and DataRect shrinks to
		// 280.
		if (HasFooter)
		{
			if (FrozenColumnCount > -1)
			{
				FooterSelectorBounds = FrozenRect;
				FooterSelectorBounds.Height = CaptionHeight2 + 1;
				FooterSelectorBounds.Y = DataRect.Bottom - CaptionHeight2;
				FrozenRect.Height -= FooterSelectorBounds.Height - 1;
			}
			FooterRect.Height = CaptionHeight2 + 1;
			FooterRect.Y = DataRect.Bottom - CaptionHeight2;
			DataRect.Height -= FooterRect.Height - 1;
		}
	}

	internal virtual void LayoutScrollBars()
	{
		// In right-to-left mode the bar width is subtracted and added back, because
		// LayoutDataBounds has already moved DataRect.X past the bar.
		if (VerticalBar.VisibleSet)
		{
			DataRect.Width -= VerticalBar.Width;
			if (RightToLeftMode == RightToLeft.Yes)
			{
				DataRect.Width += VerticalBar.Width;
			}
		}
		if (HorizontalScrollBar.VisibleSet)
		{
			DataRect.Height -= HorizontalScrollBar.Height;
			if (FrozenColumnCount > -1)
			{
				FrozenRect.Height -= HorizontalScrollBar.Height;
			}
		}
	}

	internal virtual void UpdateHorizontalScroll()
	{
		// The top row stays at 0 unless a vertical scroll bar is needed. The result is applied
		// both as the top row and as the vertical scroll position.
		int nv = 0;
		if (NeedsVerticalScrollBar())
		{
			nv = GetTopRow();
		}
		SetTopRow(nv);
		SetVerticalScroll(nv);
	}

	internal virtual void UpdateVerticalScroll()
	{
		// The horizontal offset stays at 0 unless a horizontal scroll bar is needed. Otherwise the
		// current left offset is kept.
		int offset = 0;
		if (NeedsHorizontalScrollBar())
		{
			offset = GetLeftOffset();
		}
		SetLeftOffset(offset);
	}

	internal void RecalculateLayout(bool force = false)
	{
		// LayoutDepth counts nested calls. The finally block decrements it on every path,
		// including the early returns.
		LayoutDepth++;
		try
		{
			// With no grid or an empty client area, the scroll bars are hidden and no layout is
			// computed.
			if (Grid == null || ClientBounds.Height <= 0 || ClientBounds.Width <= 0)
			{
				if (Grid != null && HorizontalScrollBar != null)
				{
					HorizontalScrollBar.Visible = false;
				}
				if (Grid != null && VerticalBar != null)
				{
					VerticalBar.Visible = false;
				}
				return;
			}
			if (IsRebuilding)
			{
				return;
			}
			// The order matters: each step narrows DataRect, and the footer is laid out after the
			// scroll bars so it sits above the horizontal bar.
			ComputeFixedArea();
			LayoutDataBounds();
			LayoutSplitBar();
			LayoutScrollBars();
			LayoutFooter();
			LayoutColumns();
			LayoutRows();
			int columnCount = ColumnCount;
			// When scrolled horizontally and the anchored column is the last visible column and
			// fully in view, that column is scrolled to the left edge.
			if (ColumnScrollOffset != 0 && NeedsHorizontalScrollBar() && columnCount > 0 && AnchorRowIndex > 0 && AnchorRowIndex == FindPrevVisibleColumn(columnCount - 1) && !IsColumnOutOfView(AnchorRowIndex))
			{
				ScrollColumnToLeft(AnchorRowIndex);
			}
			UpdateVerticalScroll();
			// If the scroll base fell below the top row, the cached first row is scrolled back
			// into view. With no cache or no rows, the view returns to the top.
			if (ScrollBase < TopRow)
			{
				if (FirstRowCache != -1 && RowCount2 > 0)
				{
					ScrollRowIntoView2(FirstRowCache);
				}
				else
				{
					TopRow = 0;
				}
			}
			UpdateHorizontalScroll();
			// The horizontal value is saved so a shrink caused by UpdateScrollBars can be detected
			// below.
			int value = HorizontalScrollBar.Value;
			// Scroll bars are updated only in the first three nesting levels. This limits the
			// chain of layout calls that updating them can set off.
			if (LayoutDepth < 4)
			{
				UpdateScrollBars();
			}
			if (VerticalBar != null && VerticalBar.Visible && ScrollBase <= VerticalBar.Value + VerticalBar.LargeChange - 1)
			{
				ScrollToCurrentRow();
			}
			// If the horizontal range shrank below the old position, the last visible column is
			// scrolled to the left edge.
			if (HorizontalScrollBar != null && HorizontalScrollBar.Visible && value > HorizontalScrollBar.Value)
			{
				ScrollColumnToLeft(FindPrevVisibleColumn(ColumnCount - 1));
			}
			ResetTopBottomRow();
			AnchorRow = (AnchorRowIndex = -1);
			if (IsEditing)
			{
				RepositionEditor();
			}
		}
		finally
		{
			LayoutDepth--;
		}
	}

	/// <summary>
	///  Resets the cached values for top and bottom rows.
	/// </summary>
	protected internal void ResetTopBottomRow()
	{
		// With FirstRowCache at -1, the next RecalculateLayout falls back to TopRow 0 instead of
		// restoring a cached row.
		EditRowIndex = (FirstRowCache = -1);
	}

	internal virtual bool TryGetHitIndexes(Point point, out int row, out int column)
	{
		// Both indices start at -1, so a zone that sets only one of them leaves the other at -1.
		row = (column = -1);
		switch (HitTest(point.X, point.Y))
		{
		// The split size box is not a cell. Empty-column and empty-row zones set only the row or
		// only the column, and data and row-selector zones set both.
		case PointAtEnum.AtSplitSizeBox:
			return false;
		case PointAtEnum.AtEmptyColumn:
			TryGetRowAtPoint(point, out row);
			return true;
		case PointAtEnum.AtEmptyRow:
			HitTestColumn(point, out column);
			return true;
		case PointAtEnum.AtDataArea:
		case PointAtEnum.AtRowSelect:
			TryGetRowAtPoint(point, out row);
			HitTestColumn(point, out column);
			return true;
		default:
			return false;
		}
	}

	internal virtual bool TryGetCellIndexes(Point point, out int row, out int column)
	{
		row = (column = -1);
		// The row must be found first. If it is not, the column check is skipped and column stays
		// -1.
		return (TryGetRowAtPoint(point, out row) && HitTestColumn(point, out column)) ? true : false;
	}
}
