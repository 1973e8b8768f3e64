/*
 * Hosts a WinForms view of a grid model: a Panel holds a custom-drawn canvas, two scroll bars, a
 * text box editor and a combo box, and the model in oGrid calls back into this class to measure
 * text, draw cells and begin or end edits. Mouse, wheel, key and scroll events are turned into
 * model calls such as CellByLocation, ScrollTo and BeginEdit, followed by a canvas refresh. Most
 * conversions between the model's logical units and pixels multiply or divide by oContext.PPIFix.
 * Assigning a DataTable rebuilds the grid from it, and committed edits and boolean toggles are
 * written back with rows and columns shifted down by one. doCreate builds every child control, so
 * it has to run before any handler or drawing method.
 */
namespace Internal {
	using System;
	using System.Linq;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Data;
	using System.Runtime.CompilerServices;

	using LorlaRel.RENNORIX;
	using LorlaRel.RENNORIX.WinForms;
	using LorlaRel.RENNORIX.PVL;
	using LorlaRel.RTL;

	/// <summary>
	/// The native side of a grid. The IGIS_PvlGrid members are implemented explicitly and forward
	/// to protected internal methods of the same name.
	/// </summary>
	internal class PvlGridWinForms : DRAROVEL_PvlControlWinForms, IGIS_PvlGrid {
		public class MetaClass : DRAROVEL_PvlControlWinForms.MetaClass {
			/// <summary>
			/// Shared descriptor returned by GetMetaClass. It is created once, in the static
			/// constructor.
			/// </summary>
			public readonly static PvlGridWinForms.MetaClass Instance;
			protected internal MetaClass()
			  :base(){
				avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
				mbd.rbKt();
			}
			static MetaClass() {
				avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
				mbd.rbKt();
				Instance = new PvlGridWinForms.MetaClass();
			}
			public override System.Type ActualType() {
				return typeof(PvlGridWinForms);
			}
			public override object @new(DRAROVEL_PvlContext _context, IGIS_PvlBase _parent) {
				return new PvlGridWinForms(_context, _parent);
			}
		}
		/// <summary>
		/// Taken from oParent in doCreate. It is null when the parent is not a DRAROVEL_PvlGrid.
		/// </summary>
		DRAROVEL_PvlGrid oGrid;

		/// <summary>
		/// Bound to the canvas in doCreate. It is used only to draw check boxes in Boolean columns.
		/// </summary>
		DRAROVEL_StyleRendererWinForms oRenderer;

		/// <summary>
		/// Text editor for every column type except Enum, Color and Boolean. Its Font is also used
		/// to draw and measure all cell text.
		/// </summary>
		CenteredTextBox oEditor;

		/// <summary>
		/// Drop-down editor for Enum columns. BeginEdit refills its items from the active column's
		/// Enums.
		/// </summary>
		System.Windows.Forms.ComboBox oComboBox;

		/// <summary>
		/// Text restored into the editor when validation fails. It is reset when an edit starts and
		/// after each successful validation.
		/// </summary>
		string sLastValidText;

		GridControl oCanvas;

		BufferedHScrollBar oHScrollBar;

		BufferedVScrollBar oVScrollBar;

		/// <summary>
		/// True between a BeginEdit for an editable column type and the next EndEdit. DrawAll reads
		/// it to decide whether the editor or combo box is shown.
		/// </summary>
		bool bEditing;

		/// <summary>
		/// Set only by fset_DataSet. It stays null when the assigned data set is not a DataTable,
		/// and then no write-back happens.
		/// </summary>
		System.Data.DataTable oDataTable;

		/// <summary>
		/// The Panel is created first because every other control is parented to it. Both Resize
		/// and VisibleChanged go to doResize, so the layout is recomputed when the panel becomes
		/// visible as well as when its size changes.
		/// </summary>
		protected internal override void doCreate(DRAROVEL_PvlContext _context) {
			oGrid = oParent as DRAROVEL_PvlGrid;
			oControl = new System.Windows.Forms.Panel();
			((Panel)(oControl)).Parent = _context.NativeParent as Control;
			((Panel)(oControl)).Resize += new System.EventHandler(this.doResize);
			((Panel)(oControl)).VisibleChanged += new System.EventHandler(this.doResize);

			// The canvas gets the model reference so that it can paint the grid. Mouse clicks and
			// the wheel are handled here rather than on the panel.
			oCanvas = new GridControl();
			oCanvas.Parent = (Control)oControl;
			oCanvas.oGrid = oGrid;
			oCanvas.MouseUp += new System.Windows.Forms.MouseEventHandler(this.doMouseUp);
			oCanvas.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.doMouseWheel);

			oRenderer = new DRAROVEL_StyleRendererWinForms(oCanvas);

			// Both scroll bars start hidden and share doScroll. RealignControl later decides which
			// of them to show.
			oHScrollBar = new BufferedHScrollBar();
			oHScrollBar.Parent = (Control)oControl;
			oHScrollBar.Visible = false;
			oHScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.doScroll);

			oVScrollBar = new BufferedVScrollBar();
			oVScrollBar.Parent = (Control)oControl;
			oVScrollBar.Visible = false;
			oVScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.doScroll);

			oCanvas.KeyDown += new System.Windows.Forms.KeyEventHandler(this.doKeyDown);

			// The editor starts hidden. DrawAll shows it, and moves it over the active cell, while
			// bEditing is set.
			oEditor = new CenteredTextBox();
			oEditor.Parent = (Control)oControl;
			// Leave has two handlers, which run in the order they are added. Validation runs
			// first, so the commit in doEditorLeave sees either the new text or the restored last
			// valid text.
			oEditor.Leave += new System.EventHandler(this.doValidateEditor);
			oEditor.KeyUp += new System.Windows.Forms.KeyEventHandler(this.doEditorKeyUp);
			oEditor.Visible = false;
			oEditor.Leave += new System.EventHandler(this.doEditorLeave);

			oComboBox = new System.Windows.Forms.ComboBox();
			oComboBox.Parent = (Control)oControl;
			oComboBox.Visible = false;

		}

		/// <summary>
		/// Realigns first so that the canvas size and scroll bar ranges match the new panel size.
		/// It then re-syncs the model's scroll position from the scroll bar values, which
		/// RealignControl may have just set.
		/// </summary>
		internal void doResize(object _sender, EventArgs _e) {
			RealignControl();
			oGrid.ScrollTo((int)LorlaRel.RTL.__Global.RoundS(oHScrollBar.Value), (int)LorlaRel.RTL.__Global.RoundS(oVScrollBar.Value));
		}

		internal void doEditorLeave(object _sender, EventArgs _e) {
			oGrid.EndEdit(true);
		}

		/// <summary>
		/// Passes the rounded scroll bar values to the model unchanged, with no PPIFix scaling, and
		/// then repaints the canvas at once.
		/// </summary>
		internal void doScroll(object _sender, ScrollEventArgs _e) {
			oGrid.ScrollTo((int)LorlaRel.RTL.__Global.RoundS(oHScrollBar.Value), (int)LorlaRel.RTL.__Global.RoundS(oVScrollBar.Value));
			oCanvas.Refresh();
		}

		internal void doPaint(object _sender, Graphics _graphics, RectangleF _rect) {
			oGrid.DrawAll(_graphics);
		}

		/// <summary>
		/// Pixel coordinates are divided by PPIFix to get logical coordinates. For example, with
		/// PPIFix 1.5 a click at x=150 looks up x=100. A result of (-1,-1) means no cell was hit.
		/// Clicking the already active cell starts an edit unless that cell lies in the header row
		/// or column (index 0). Clicking any other cell only moves the selection.
		/// </summary>
		internal void doMouseUp(object _sender, MouseEventArgs _e) {
			Point cell;
			oCanvas.Focus();
			cell = oGrid.CellByLocation((int)LorlaRel.RTL.__Global.RoundS(_e.X / (double)(oContext.PPIFix)), (int)LorlaRel.RTL.__Global.RoundS(_e.Y / (double)(oContext.PPIFix)));
			if (cell.X == -1 && cell.Y == -1)
			  return;
			 else
			  if (cell == oGrid.ActiveCell) {
				if (cell.X > 0 && cell.Y > 0) {
					oGrid.BeginEdit("", '\0');
				}
			} else {
				oGrid.ActiveCell = cell;
				InvalidateControl();
			}
		}

		/// <summary>
		/// Wheel Delta is positive when the wheel turns away from the user. Negating it makes one
		/// such notch (Delta 120) call ScrollBy(0, -120).
		/// </summary>
		internal void doMouseWheel(object _sender, MouseEventArgs _e) {
			oGrid.ScrollBy(0, -(_e.Delta));
		}

		/// <summary>
		/// Branches are tested in order and the first match wins. Plain arrows, Home and End
		/// require Modifiers == None, so Ctrl combinations fall through to the later Control
		/// checks. Ctrl+Up and Ctrl+Down end up with the same calls as plain Up and Down.
		/// </summary>
		internal void doKeyDown(object _sender, KeyEventArgs _e) {
			if (_e.KeyCode == Keys.Up && _e.Modifiers == Keys.None)
			  oGrid.ScrollUp();
			 else
			  if (_e.KeyCode == Keys.Down && _e.Modifiers == Keys.None)
			  oGrid.ScrollDown();
			 else
			  if (_e.KeyCode == Keys.Prior && _e.Modifiers == Keys.None)
			  oGrid.ScrollPageUp();
			 else
			  if (_e.KeyCode == Keys.Next && _e.Modifiers == Keys.None)
			  oGrid.ScrollPageDown();
			 else
			  if (_e.KeyCode == Keys.Left && _e.Modifiers == Keys.None)
			  oGrid.ScrollLeft();
			 else
			  if (_e.KeyCode == Keys.Right && _e.Modifiers == Keys.None)
			  oGrid.ScrollRight();
			 else
			  if (_e.KeyCode == Keys.Home && _e.Modifiers == Keys.None)
			  oGrid.ScrollHome();
			 else
			  if (_e.KeyCode == Keys.End && _e.Modifiers == Keys.None)
			  oGrid.ScrollEnd();
			 else
			  if (_e.KeyCode == Keys.Home && _e.Control)
			  oGrid.ScrollTop();
			 else
			  if (_e.KeyCode == Keys.End && _e.Control)
			  oGrid.ScrollBottom();
			 else
			  if (_e.KeyCode == Keys.F2)
			  oGrid.BeginEdit("", '\0');
			 else
			  if (_e.KeyCode == Keys.Right && _e.Control)
			  oGrid.ScrollNext();
			 else
			  if (_e.KeyCode == Keys.Left && _e.Control)
			  oGrid.ScrollPrevious();
			 else
			  if (_e.KeyCode == Keys.Up && _e.Control)
			  oGrid.ScrollUp();
			 else
			  if (_e.KeyCode == Keys.Down && _e.Control)
			  oGrid.ScrollDown();
			 else
			  if (_e.KeyCode == Keys.Return) {
				// Enter starts an edit in non-Boolean columns. In a Boolean column it toggles the
				// value in place instead.
				if (!(oGrid[oGrid.ActiveCell.X].FieldType == DRAROVEL_PvlGridColumnType.Boolean)) {
					oGrid.BeginEdit("", '\0');
				} else {
					// The current value is turned into upper-case text. Text containing "TRUE"
					// becomes false, and anything else, including null or empty, becomes true.
					oGrid.get_Row(oGrid.ActiveCell.Y)[oGrid.ActiveCell.X] = !(LorlaRel.RTL.__Global.UpperCase(LorlaRel.RTL.__Global.VarToString(oGrid.get_Row(oGrid.ActiveCell.Y)[oGrid.ActiveCell.X])).Contains("TRUE"));
					// Writes the toggled value back to the table. Grid rows and columns start at 1
					// because index 0 holds the headers, so grid cell (3,2) maps to table row 1,
					// column 2.
					if (oDataTable != null) oDataTable.Rows[oGrid.ActiveCell.Y - 1][oGrid.ActiveCell.X - 1] = oGrid.get_Row(oGrid.ActiveCell.Y)[oGrid.ActiveCell.X];
					InvalidateControl();
				}
			} else
			  if (_e.KeyCode == Keys.Space && oGrid[oGrid.ActiveCell.X].FieldType == DRAROVEL_PvlGridColumnType.Boolean) {
				oGrid.get_Row(oGrid.ActiveCell.Y)[oGrid.ActiveCell.X] = !(LorlaRel.RTL.__Global.UpperCase(LorlaRel.RTL.__Global.VarToString(oGrid.get_Row(oGrid.ActiveCell.Y)[oGrid.ActiveCell.X])).Contains("TRUE"));
				if (oDataTable != null) oDataTable.Rows[oGrid.ActiveCell.Y - 1][oGrid.ActiveCell.X - 1] = oGrid.get_Row(oGrid.ActiveCell.Y)[oGrid.ActiveCell.X];
				InvalidateControl();
			} else
			  if (_e.KeyCode >= Keys.Space) {
				oGrid.BeginEdit("", (char)_e.KeyCode);
			}
		}

		/// <summary>
		/// The active column's Validate decides. On failure the editor falls back to the last
		/// accepted text, so an edit never leaves invalid text in the box.
		/// </summary>
		internal void doValidateEditor(object _sender, EventArgs _e) {
			if (!(oGrid[oGrid.ActiveCell.X].Validate(oEditor.Text))) {
				oEditor.Text = sLastValidText;
			} else {
				sLastValidText = oEditor.Text;
			}
		}

		/// <summary>
		/// Navigation keys commit the edit before moving. The Ctrl+arrow variants then reopen an
		/// edit on the newly active cell. The canvas is refreshed after every key, handled or not.
		/// </summary>
		internal void doEditorKeyUp(object _sender, KeyEventArgs _e) {
			if (_e.KeyCode == Keys.Up && _e.Modifiers == Keys.None) {
				oGrid.EndEdit(true);
				oGrid.ScrollUp();
			} else if (_e.KeyCode == Keys.Down && _e.Modifiers == Keys.None) {
				oGrid.EndEdit(true);
				oGrid.ScrollDown();
			} else if (_e.KeyCode == Keys.Prior && _e.Modifiers == Keys.None) {
				oGrid.EndEdit(true);
				oGrid.ScrollPageUp();
			} else if (_e.KeyCode == Keys.Next && _e.Modifiers == Keys.None) {
				oGrid.EndEdit(true);
				oGrid.ScrollPageDown();
			} else if (_e.KeyCode == Keys.Right && _e.Control) {
				oGrid.EndEdit(true);
				oGrid.ScrollNext();
				// Starts the edit with a one-character string that holds only NUL and a NUL key.
				oGrid.BeginEdit("" + '\x0', '\0');
			} else if (_e.KeyCode == Keys.Left && _e.Control) {
				oGrid.EndEdit(true);
				oGrid.ScrollPrevious();
				oGrid.BeginEdit("" + '\x0', '\0');
			} else if (_e.KeyCode == Keys.Up && _e.Control) {
				oGrid.EndEdit(true);
				oGrid.ScrollUp();
				oGrid.BeginEdit("" + '\x0', '\0');
			} else if (_e.KeyCode == Keys.Down && _e.Control) {
				oGrid.EndEdit(true);
				oGrid.ScrollDown();
				oGrid.BeginEdit("" + '\x0', '\0');
			} else if (_e.KeyCode == Keys.Return) {
				doValidateEditor(oEditor, EventArgs.Empty);
				oGrid.EndEdit(true);
			} else if (_e.KeyCode == Keys.Escape) {
				// Escape ends the edit with commit false, so the model cell and the table keep
				// their old values.
				oGrid.EndEdit(false);
			}
			InvalidateControl();
		}

		/// <summary>
		/// Canvas width in logical units, truncated. For example, 301 pixels at PPIFix 1.5 gives
		/// 200.67, which becomes 200.
		/// </summary>
		protected internal int fget_ClientWidth() {
			var result=(int)(LorlaRel.RTL.__Global.TruncS(oCanvas.Width / (double)(oContext.PPIFix)));
			return result;
		}

		int IGIS_PvlGrid.fget_ClientWidth() {
			return this.fget_ClientWidth();
		}

		/// <summary>
		/// Same conversion as fget_ClientWidth, applied to the canvas height.
		/// </summary>
		protected internal int fget_ClientHeight() {
			var result=(int)(LorlaRel.RTL.__Global.TruncS(oCanvas.Height / (double)(oContext.PPIFix)));
			return result;
		}

		int IGIS_PvlGrid.fget_ClientHeight() {
			return this.fget_ClientHeight();
		}

		/// <summary>
		/// Returns the assigned DataTable, or null when none is held.
		/// </summary>
		protected internal object fget_DataSet() {
			var result=oDataTable;
			return result;
		}

		object IGIS_PvlGrid.fget_DataSet() {
			return this.fget_DataSet();
		}

		/// <summary>
		/// Assigning the same reference again returns at once and does not rebuild the grid.
		/// Otherwise the grid is cleared with SetSize(0, 0) inside a BeginUpdate/EndUpdate pair.
		/// </summary>
		protected internal void fset_DataSet(object _value) {
			if (object.ReferenceEquals(_value, oDataTable))
			  return;
			oGrid.BeginUpdate();
			oDataTable = _value as DataTable;
			oGrid.SetSize(0, 0);
			// A null table or a non-table value leaves the grid empty. BeginUpdate is paired
			// with EndUpdate on this path too.
			if (oDataTable == null) { oGrid.EndUpdate(); return; }
			// Row headers come from the first grid column, which the row loop below leaves free.
			// Column headers are left to the model's Auto mode.
			oGrid.RowsHeader = DRAROVEL_PVlGridHeader.First;
			oGrid.ColumnsHeader = DRAROVEL_PVlGridHeader.Auto;
			// Maps each table column to a column type and alignment. Types not listed, such as
			// long, decimal or DateTime, keep whatever AddColumn sets by default.
			for (int col=0, colTo=oDataTable.Columns.Count-1; col<=colTo; col++) {
				DRAROVEL_PvlGridColumn column;
				column = oGrid.AddColumn();
				DataColumn dataColumn;
				dataColumn = oDataTable.Columns[col];
				column.Caption = dataColumn.Caption;
				System.Type dataType;
				dataType = dataColumn.DataType;
				if (dataType == typeof(bool)) {
					column.Align = DRAROVEL_PvlGridCellAlignment.Center;
					column.FieldType = DRAROVEL_PvlGridColumnType.Boolean;
				} else if (dataType == typeof(float) || dataType == typeof(double)) {
					column.Align = DRAROVEL_PvlGridCellAlignment.Right;
					column.FieldType = DRAROVEL_PvlGridColumnType.Float;
				} else if (dataType == typeof(string) || dataType == typeof(char)) {
					column.Align = DRAROVEL_PvlGridCellAlignment.Left;
					column.FieldType = DRAROVEL_PvlGridColumnType.String;
				} else if (dataType == typeof(object)) {
					column.Align = DRAROVEL_PvlGridCellAlignment.Left;
					column.FieldType = DRAROVEL_PvlGridColumnType.String;
				} else if (dataType == typeof(short) || dataType == typeof(int) || dataType == typeof(ushort) || dataType == typeof(uint) || dataType == typeof(sbyte) || dataType == typeof(byte)) {
					column.Align = DRAROVEL_PvlGridCellAlignment.Right;
					column.FieldType = DRAROVEL_PvlGridColumnType.Number;
				}
			}
			// Copies each table cell into the grid at column col + 1, because grid column 0 is the
			// row header. For example, table cell [0][2] lands in the first added row at grid
			// column 3.
			for (int row=0, rowTo=oDataTable.Rows.Count-1; row<=rowTo; row++) {
				DRAROVEL_PvlGridRow gridRow;
				gridRow = oGrid.AddRow();
				for (int col=0, colTo=oDataTable.Columns.Count-1; col<=colTo; col++) gridRow[col + 1] = oDataTable.Rows[row][col];
			}
			// Updating ends before scrolling to the top and auto-sizing, so both work on the
			// filled grid.
			oGrid.EndUpdate();
			oGrid.ScrollTop();
			oGrid.AutoSize();
		}

		void IGIS_PvlGrid.fset_DataSet(object _value) {
			this.fset_DataSet(_value);
		}

		/// <summary>
		/// DoEvents handles pending window messages so the focus change is processed before the
		/// method returns.
		/// </summary>
		public override void SetFocus() {
			oCanvas.Focus();
			System.Windows.Forms.Application.DoEvents();
		}

		/// <summary>
		/// Measures the text with the editor's font, adds 6 pixels of padding to each dimension,
		/// and converts the result to logical units. For example, text 94 pixels wide at PPIFix 1
		/// gives X = 100.
		/// </summary>
		public Point MeasureText(string _text) {
			Point size = new Point();
			size.X = (int)LorlaRel.RTL.__Global.RoundS((System.Windows.Forms.TextRenderer.MeasureText(_text, oEditor.Font).Width + 6) / (double)(oContext.PPIFix));
			size.Y = (int)LorlaRel.RTL.__Global.RoundS((System.Windows.Forms.TextRenderer.MeasureText(_text, oEditor.Font).Height + 6) / (double)(oContext.PPIFix));
			return size;
		}

		public void DrawCell(int _col, int _row, string _text, object _canvas) {
			Rectangle rCell;
			RectangleF rFrame;
			RectangleF rInner;
			// Cell bounds come from the model in logical units and are scaled by PPIFix here.
			rCell = oGrid.CellRect(_col, _row);
			// The frame is shifted by half a pixel so that one-pixel borders line up with whole
			// pixels. rInner is inset 3 logical units on each side and bounds the text or colour
			// swatch.
			rFrame = LorlaRel.RTL.__Global.RectF((float)(rCell.Left * oContext.PPIFix - 0.5), (float)(rCell.Top * oContext.PPIFix - 0.5), (float)(rCell.Right * oContext.PPIFix - 0.5), (float)(rCell.Bottom * oContext.PPIFix - 0.5));
			rInner = LorlaRel.RTL.__Global.RectF((rCell.Left + 3) * oContext.PPIFix, (rCell.Top + 3) * oContext.PPIFix, (rCell.Right - 3) * oContext.PPIFix, (rCell.Bottom - 3) * oContext.PPIFix);
			Graphics oGraphics;
			oGraphics = _canvas as Graphics;
			string sText;
			sText = _text;
			RectangleF rText;
			rText = rInner;
			Brush oBrush;
			Pen oPen;
			StringFormat oFormat;
			oFormat = new StringFormat();
			oFormat.FormatFlags = StringFormatFlags.NoWrap;
			oFormat.Alignment = StringAlignment.Center;
			// Row 0 is the column header: silver fill, grey border and centred text.
			if (_row == 0) {
				oBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Silver);
				oGraphics.FillRectangle(oBrush, rFrame);
				oPen = new Pen(Color.Gray);
				oGraphics.DrawRectangle(oPen, rFrame.Left, rFrame.Top, rFrame.Width, rFrame.Height);
				oBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
				oGraphics.DrawString(sText, oEditor.Font, oBrush, rText, oFormat);
			} else if (_col == 0) {
				oBrush = new System.Drawing.SolidBrush(System.Drawing.Color.LightGray);
				oGraphics.FillRectangle(oBrush, rFrame);
				oPen = new Pen(Color.Gray);
				oGraphics.DrawRectangle(oPen, rFrame.Left, rFrame.Top, rFrame.Width, rFrame.Height);
				switch (oGrid[_col].Align) {
					case DRAROVEL_PvlGridCellAlignment.Left: {
						oFormat.Alignment = StringAlignment.Near;
						break;
					}
					case DRAROVEL_PvlGridCellAlignment.Center: {
						oFormat.Alignment = StringAlignment.Center;
						break;
					}
					case DRAROVEL_PvlGridCellAlignment.Right: {
						oFormat.Alignment = StringAlignment.Far;
						break;
					}
				}
				oBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
				oGraphics.DrawString(sText, oEditor.Font, oBrush, rText, oFormat);
			} else {
				// A data cell is drawn as active only while the canvas or the editor has focus. It
				// also has to be the active column, or RowSelect has to be set, and it has to be
				// in the active row.
				if ((oCanvas.Focused || oEditor.Focused) && (oGrid.ActiveCell.X == _col || oGrid.RowSelect) && oGrid.ActiveCell.Y == _row) {
					// The cell being edited gets a white fill with a sky-blue border. The editor
					// control lies on top of it.
					if (bEditing && oGrid.ActiveCell.X == _col) {
						oBrush = new System.Drawing.SolidBrush(System.Drawing.Color.White);
						oGraphics.FillRectangle(oBrush, rFrame);
						oPen = new Pen(Color.SkyBlue);
						oPen.Width = 1f;

						oGraphics.DrawRectangle(oPen, rFrame.Left, rFrame.Top, rFrame.Width, rFrame.Height);
						switch (oGrid[_col].Align) {
							case DRAROVEL_PvlGridCellAlignment.Left: {
								oFormat.Alignment = StringAlignment.Near;
								break;
							}
							case DRAROVEL_PvlGridCellAlignment.Center: {
								oFormat.Alignment = StringAlignment.Center;
								break;
							}
							case DRAROVEL_PvlGridCellAlignment.Right: {
								oFormat.Alignment = StringAlignment.Far;
								break;
							}
						}
						oBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
						if (oGrid[_col].FieldType == DRAROVEL_PvlGridColumnType.Boolean) {
							oRenderer.CreateContext(oGraphics, false);
							Rectangle rCheck;
							// Centres a check box of GetActualCheckBoxSize in the cell. For
							// example, a cell 40 wide with a size of 14 gives an offset of 20 - 7
							// = 13, so the box spans from left+13 to left+27.
							rCheck = LorlaRel.RTL.__Global.Rect((int)(rCell.Left + LorlaRel.RTL.__Global.RoundS((rCell.Right - rCell.Left) / 2d - oRenderer.GetActualCheckBoxSize() / 2d)), (int)(rCell.Top + LorlaRel.RTL.__Global.RoundS((rCell.Bottom - rCell.Top) / 2d - oRenderer.GetActualCheckBoxSize() / 2d)), (int)(rCell.Left + LorlaRel.RTL.__Global.RoundS((rCell.Right - rCell.Left) / 2d - oRenderer.GetActualCheckBoxSize() / 2d) + oRenderer.GetActualCheckBoxSize()), (int)(rCell.Top + LorlaRel.RTL.__Global.RoundS((rCell.Bottom - rCell.Top) / 2d - oRenderer.GetActualCheckBoxSize() / 2d) + oRenderer.GetActualCheckBoxSize()));
							// The box is checked when the text equals "true" in any letter case.
							oRenderer.DrawCheckBox(LorlaRel.RTL.__Global.UpperCase(_text).Equals(LorlaRel.RTL.__Global.UpperCase("True")), rCheck);
						} else if (oGrid[_col].FieldType == DRAROVEL_PvlGridColumnType.Color) {
							// Empty text draws no swatch and leaves the method, keeping only the
							// frame that was already painted.
							if (LorlaRel.RTL.__Global.IsStringEmpty(sText)) return;
							ulong argb = 0;
							// The text is read as an unsigned integer ARGB value first. Otherwise
							// it goes through DRAROVEL_Color.FromString, and the result is cut to
							// 32 bits for FromARGB.
							if (!LorlaRel.RTL.__Global.TryStrToUInt64(sText, ref argb)) {
								argb = DRAROVEL_Color.FromString(sText).ToARGB();
							}
							oBrush = new System.Drawing.SolidBrush(LorlaRel.RTL.__Global.WinFormsColor(DRAROVEL_Color.FromARGB((uint)(argb))));
							oGraphics.FillRectangle(oBrush, rText.Left, rText.Top, rText.Width, rText.Height);
						} else {
							oGraphics.DrawString(sText, oEditor.Font, oBrush, rText, oFormat);
						}
					} else {
						// Other active cells get a sky-blue fill with a silver border.
						oBrush = new System.Drawing.SolidBrush(System.Drawing.Color.SkyBlue);
						oGraphics.FillRectangle(oBrush, rFrame);
						oPen = new Pen(Color.Silver);
						oPen.Width = 1f;

						oGraphics.DrawRectangle(oPen, rFrame.Left, rFrame.Top, rFrame.Width, rFrame.Height);
						switch (oGrid[_col].Align) {
							case DRAROVEL_PvlGridCellAlignment.Left: {
								oFormat.Alignment = StringAlignment.Near;
								break;
							}
							case DRAROVEL_PvlGridCellAlignment.Center: {
								oFormat.Alignment = StringAlignment.Center;
								break;
							}
							case DRAROVEL_PvlGridCellAlignment.Right: {
								oFormat.Alignment = StringAlignment.Far;
								break;
							}
						}
						oBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
						if (oGrid[_col].FieldType == DRAROVEL_PvlGridColumnType.Boolean) {
							oRenderer.CreateContext(oGraphics, false);
							Rectangle rCheck;
							rCheck = LorlaRel.RTL.__Global.Rect((int)(rCell.Left + LorlaRel.RTL.__Global.RoundS((rCell.Right - rCell.Left) / 2d - oRenderer.GetActualCheckBoxSize() / 2d)), (int)(rCell.Top + LorlaRel.RTL.__Global.RoundS((rCell.Bottom - rCell.Top) / 2d - oRenderer.GetActualCheckBoxSize() / 2d)), (int)(rCell.Left + LorlaRel.RTL.__Global.RoundS((rCell.Right - rCell.Left) / 2d - oRenderer.GetActualCheckBoxSize() / 2d) + oRenderer.GetActualCheckBoxSize()), (int)(rCell.Top + LorlaRel.RTL.__Global.RoundS((rCell.Bottom - rCell.Top) / 2d - oRenderer.GetActualCheckBoxSize() / 2d) + oRenderer.GetActualCheckBoxSize()));
							oRenderer.DrawCheckBox(LorlaRel.RTL.__Global.UpperCase(_text).Equals(LorlaRel.RTL.__Global.UpperCase("True")), rCheck);
						} else if (oGrid[_col].FieldType == DRAROVEL_PvlGridColumnType.Color) {
							if (LorlaRel.RTL.__Global.IsStringEmpty(sText)) return;
							ulong argb = 0;
							if (!LorlaRel.RTL.__Global.TryStrToUInt64(sText, ref argb)) {
								argb = DRAROVEL_Color.FromString(sText).ToARGB();
							}
							oBrush = new System.Drawing.SolidBrush(LorlaRel.RTL.__Global.WinFormsColor(DRAROVEL_Color.FromARGB((uint)(argb))));
							oGraphics.FillRectangle(oBrush, rText.Left, rText.Top, rText.Width, rText.Height);
						} else {
							oGraphics.DrawString(sText, oEditor.Font, oBrush, rText, oFormat);
						}
					}
				} else {
					// Inactive data cells get a white fill with a light grey border.
					oBrush = new System.Drawing.SolidBrush(System.Drawing.Color.White);
					oGraphics.FillRectangle(oBrush, rFrame);
					oPen = new Pen(Color.LightGray);
					oPen.Width = 1f;

					oGraphics.DrawRectangle(oPen, rFrame.Left, rFrame.Top, rFrame.Width, rFrame.Height);
					switch (oGrid[_col].Align) {
						case DRAROVEL_PvlGridCellAlignment.Left: {
							oFormat.Alignment = StringAlignment.Near;
							break;
						}
						case DRAROVEL_PvlGridCellAlignment.Center: {
							oFormat.Alignment = StringAlignment.Center;
							break;
						}
						case DRAROVEL_PvlGridCellAlignment.Right: {
							oFormat.Alignment = StringAlignment.Far;
							break;
						}
					}
					oBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
					if (oGrid[_col].FieldType == DRAROVEL_PvlGridColumnType.Boolean) {
						oRenderer.CreateContext(oGraphics, false);
						Rectangle rCheck;
						rCheck = LorlaRel.RTL.__Global.Rect((int)(rCell.Left + LorlaRel.RTL.__Global.RoundS((rCell.Right - rCell.Left) / 2d - oRenderer.GetActualCheckBoxSize() / 2d)), (int)(rCell.Top + LorlaRel.RTL.__Global.RoundS((rCell.Bottom - rCell.Top) / 2d - oRenderer.GetActualCheckBoxSize() / 2d)), (int)(rCell.Left + LorlaRel.RTL.__Global.RoundS((rCell.Right - rCell.Left) / 2d - oRenderer.GetActualCheckBoxSize() / 2d) + oRenderer.GetActualCheckBoxSize()), (int)(rCell.Top + LorlaRel.RTL.__Global.RoundS((rCell.Bottom - rCell.Top) / 2d - oRenderer.GetActualCheckBoxSize() / 2d) + oRenderer.GetActualCheckBoxSize()));
						oRenderer.DrawCheckBox(LorlaRel.RTL.__Global.UpperCase(_text).Equals(LorlaRel.RTL.__Global.UpperCase("True")), rCheck);
					} else if (oGrid[_col].FieldType == DRAROVEL_PvlGridColumnType.Color && (_row != 1 || oGrid.ColumnsHeader != DRAROVEL_PVlGridHeader.First)) {
						if (LorlaRel.RTL.__Global.IsStringEmpty(sText)) return;
						ulong argb = 0;
						if (!LorlaRel.RTL.__Global.TryStrToUInt64(sText, ref argb)) {
							argb = DRAROVEL_Color.FromString(sText).ToARGB();
						}
						oBrush = new System.Drawing.SolidBrush(LorlaRel.RTL.__Global.WinFormsColor(DRAROVEL_Color.FromARGB((uint)(argb))));
						oGraphics.FillRectangle(oBrush, rText.Left, rText.Top, rText.Width, rText.Height);
					} else {
						oGraphics.DrawString(sText, oEditor.Font, oBrush, rText, oFormat);
					}
				}
			}
		}

		/// <summary>
		/// Paints the whole control area with ButtonFace first, then returns when there are no
		/// columns. Otherwise it places the editor over the active cell.
		/// </summary>
		public void DrawAll(object _canvas) {
			Graphics oGraphics;
			oGraphics = _canvas as Graphics;
			Rectangle rEdit;
			Brush oBrush;
			oBrush = new System.Drawing.SolidBrush(System.Drawing.SystemColors.ButtonFace);
			oGraphics.FillRectangle(oBrush, 0f, 0f, fget_Width() * oGrid.Context.PPIFix, fget_Height() * oGrid.Context.PPIFix);
			if (oGrid.ColumnsCount < 1) return;
			if (oGrid.IsActiveCell) {
				// The column type chooses the editor: the combo box for Enum, nothing for Color
				// and Boolean, and the text box for all other types. Visibility follows bEditing,
				// and the editor is only brought to front and focused when it is shown.
				switch (oGrid[oGrid.ActiveCell.X].FieldType) {
					case DRAROVEL_PvlGridColumnType.Enum: {
						oComboBox.Visible = bEditing;
						if (oComboBox.Visible) {
							oComboBox.BringToFront();
							oComboBox.Focus();
						}
						rEdit = oGrid.CellEditRect();
						oComboBox.Left = LorlaRel.RTL.__Global.RoundS(rEdit.Left * oContext.PPIFix + oCanvas.Left);
						oComboBox.Top = LorlaRel.RTL.__Global.RoundS(rEdit.Top * oContext.PPIFix + oCanvas.Top);
						oComboBox.Width = LorlaRel.RTL.__Global.RoundS(rEdit.Width * oContext.PPIFix);
						break;
					}
					case DRAROVEL_PvlGridColumnType.Color:
					case DRAROVEL_PvlGridColumnType.Boolean: {
						break;
					}
					default: {
						oEditor.Visible = bEditing;
						if (oEditor.Visible) {
							oEditor.BringToFront();
							oEditor.Focus();
						}
						rEdit = oGrid.CellEditRect();
						// The text box is inset 1 logical unit on each side, which keeps the cell
						// border visible around it.
						oEditor.Left = LorlaRel.RTL.__Global.RoundS((rEdit.Left + 1) * oContext.PPIFix + oCanvas.Left);
						oEditor.Top = LorlaRel.RTL.__Global.RoundS((rEdit.Top + 1) * oContext.PPIFix + oCanvas.Top);
						oEditor.Width = LorlaRel.RTL.__Global.RoundS((rEdit.Width - 2) * oContext.PPIFix);
						oEditor.Height = LorlaRel.RTL.__Global.RoundS((rEdit.Height - 2) * oContext.PPIFix);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Refresh repaints at once rather than queuing an invalidation.
		/// </summary>
		public void InvalidateControl() {
			oCanvas.Refresh();
		}

		/// <summary>
		/// Loops until a full pass leaves the canvas size unchanged. Showing the vertical bar
		/// narrows the canvas, which may then need the horizontal bar, and that shortens the
		/// canvas, which may in turn need the vertical bar.
		/// </summary>
		public void RealignControl() {
			int border;
			border = 0;
			// With a border, the canvas is inset by the system border width on every side.
			if (((Panel)(oControl)).BorderStyle != BorderStyle.None) {
				border = SystemInformation.BorderSize.Width;
			}
			oCanvas.Left = border;
			oCanvas.Left = border;
			bool changed;
			do {
				changed = false;
				// The bar is needed only when the content is taller than the visible scroll area
				// and there are rows.
				oVScrollBar.Visible = oGrid.ScrollRect.Height < oGrid.ScrollMax.Y && oGrid.RowsCount > 0;
				if (oVScrollBar.Visible) {
					if (oCanvas.Width != ((Panel)(oControl)).Width - oVScrollBar.Width - 2 * border) {
						oCanvas.Width = ((Panel)(oControl)).Width - oVScrollBar.Width - 2 * border;
						changed = true;
					}
					oCanvas.Width = ((Panel)(oControl)).Width - oVScrollBar.Width - 2 * border;
					oVScrollBar.Value = oGrid.ScrollPos.Y;
					// The range runs up to the part that cannot be seen. For example, content 1000
					// tall with 300 visible gives Maximum 700.
					oVScrollBar.Maximum = oGrid.ScrollMax.Y - oGrid.ScrollRect.Height;
					oVScrollBar.SmallChange = oGrid.RowsHeight;
					oVScrollBar.Left = oCanvas.Left + oCanvas.Width;
					oVScrollBar.Top = oCanvas.Top;
					oVScrollBar.Height = oCanvas.Height;
				} else {
					oCanvas.Width = ((Panel)(oControl)).Width - 2 * border;
					oVScrollBar.Value = oGrid.ScrollPos.Y;
				}
				// Same test horizontally, with the horizontal SmallChange also taken from
				// RowsHeight.
				oHScrollBar.Visible = oGrid.ScrollRect.Width < oGrid.ScrollMax.X && oGrid.ColumnsCount > 0;
				if (oHScrollBar.Visible) {
					if (oCanvas.Height != ((Panel)(oControl)).Height - oHScrollBar.Height - 2 * border) {
						oCanvas.Height = ((Panel)(oControl)).Height - oHScrollBar.Height - 2 * border;
						changed = true;
					}
					oHScrollBar.Value = oGrid.ScrollPos.X;
					oHScrollBar.Maximum = oGrid.ScrollMax.X - oGrid.ScrollRect.Width;
					oHScrollBar.SmallChange = oGrid.RowsHeight;
					oHScrollBar.Left = oCanvas.Left;
					oHScrollBar.Top = oCanvas.Top + oCanvas.Height;
					oHScrollBar.Width = oCanvas.Width;
				} else {
					oCanvas.Height = ((Panel)(oControl)).Height - 2 * border;
					oHScrollBar.Value = oGrid.ScrollPos.X;
				}
			} while (changed);
		}

		/// <summary>
		/// For Color and Boolean columns nothing happens and bEditing stays false. Those cells are
		/// changed by toggling in doKeyDown instead.
		/// </summary>
		public void BeginEdit(string _text, char _key) {
			switch (oGrid[oGrid.ActiveCell.X].FieldType) {
				case DRAROVEL_PvlGridColumnType.Enum: {
					// Items are refilled each time an edit starts.
					oComboBox.Items.Clear();
					for (int i=0, iTo=oGrid[oGrid.ActiveCell.X].Enums.Count-1; i<=iTo; i++) oComboBox.Items.Add(oGrid[oGrid.ActiveCell.X].Enums[i]);
					// Selects the item that matches the given text, if one exists.
					oComboBox.SelectedItem = _text;
					bEditing = true;
					InvalidateControl();
					break;
				}
				case DRAROVEL_PvlGridColumnType.Color:
				case DRAROVEL_PvlGridColumnType.Boolean: {
					break;
				}
				default: {
					// Sets the starting text and records it as the baseline valid text for
					// doValidateEditor.
					oEditor.Text = _text;
					sLastValidText = oEditor.Text;
					bEditing = true;
					InvalidateControl();
					break;
				}
			}
		}

		/// <summary>
		/// Does nothing when no edit is active, so a second call, for example from Leave after
		/// Enter has committed, has no effect.
		/// </summary>
		public void EndEdit(bool _commit) {
			object value;
			value = null;
			if (!(bEditing)) return;
			if (_commit) {
				try {
					// Converts the editor text by column type. Color, Boolean and any type not
					// listed leave value as null.
					switch (oGrid[oGrid.ActiveCell.X].FieldType) {
						case DRAROVEL_PvlGridColumnType.String: {
							value = oEditor.Text;
							break;
						}
						case DRAROVEL_PvlGridColumnType.Float:
						case DRAROVEL_PvlGridColumnType.Number: {
							value = LorlaRel.RTL.__Global.DotStrToFloat(oEditor.Text);
							break;
						}
						case DRAROVEL_PvlGridColumnType.Enum: {
							value = oComboBox.Text;
							break;
						}
						case DRAROVEL_PvlGridColumnType.Color:
						case DRAROVEL_PvlGridColumnType.Boolean: {
							break;
						}
						case DRAROVEL_PvlGridColumnType.Time: {
							value = LorlaRel.RTL.__Global.VarToDateTime(oEditor.Text);
							break;
						}
					}
					// Any exception from the conversion or from storing into the model skips the
					// rest of the commit. bEditing is still cleared below.
					oGrid.get_Row(oGrid.ActiveCell.Y)[oGrid.ActiveCell.X] = value;
					if (oDataTable != null) {
						try {
							// Grid rows are 1-based, so the table row is the grid row less one, and the
							// column is shifted back by one. If the table cannot take the value,
							// the exception is swallowed, so the grid cell can keep a value the
							// table refused.
							oDataTable.Rows[oGrid.ActiveCell.Y - 1].SetField(oGrid.ActiveCell.X - 1, value);
						} catch (Exception) {
						}
					}
				} catch (Exception) {
				}
			}
			// Focus goes back to the canvas only when one of the editors held it, so the key
			// handlers receive input again.
			bEditing = false;
			if (oEditor.Focused || oComboBox.Focused) oCanvas.Focus();
			InvalidateControl();
		}

		public void First() {
		}

		public void MoveBy(int _count) {
		}

		/// <summary>
		/// Returns the shared MetaClass descriptor.
		/// </summary>
		public override DRAROVEL_PvlBase.MetaClass GetMetaClass() {
			return PvlGridWinForms.MetaClass.Instance;
		}

		/// <summary>
		/// Only passes context and parent to the base class. The child controls are built later in
		/// doCreate.
		/// </summary>
		public PvlGridWinForms(DRAROVEL_PvlContext _context, IGIS_PvlBase _parent)
			:base(_context, _parent){
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
			mbd.rbKt();
		}
	}
}
