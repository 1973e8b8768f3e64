/*
 * Edits a ConditionPair through two operator lists, two value editors and an And/Or choice laid
 * out in a table. Initialize must run first: it binds the pair, builds both value editors and
 * loads the current conditions into the controls; ApplyChanges writes them back. Each value editor
 * is a control from the grid's CustomizeFilterEditor handler, or else a DateTimePicker for dates
 * or a TextBox. A list's selected index is cast straight to ConditionOperator, so the list items
 * must stay in the enum's order.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

using C1.Win.Localization;
using C1.Win.GaldaTia.Localization;

namespace C1.Win.GaldaTia
{
	internal class ConditionFilterEditor : UserControl, IFilterEditor
	{
		private ConditionPair _filter;
		private Type _type;
		private ConditionValueWrapper _filter1;
		private ConditionValueWrapper _filter2;

		private IContainer components;
		private RadioButton _btnOr;
		private RadioButton _btnAnd;
		private ComboBox _cmbOp2;
		private Label _label;
		private ErrorProvider _error;
		private TableLayoutPanel tableLayoutPanel1;
		private ComboBox _cmbOp1;
		
		public ConditionFilterEditor()
		{
			InitializeComponent();
		}

		/// <summary>
		/// A negative operator stands for a range: greater-or-equal first, less-or-equal second,
		/// joined by And. Any other operator goes to the first list, and the second is set to (Not
		/// Set).
		/// </summary>
		internal void ApplyOperator(ConditionOperator op)
		{
			if (op < 0) {
				_cmbOp1.SelectedIndex = 5; // Is Greater than or Equal to
				_cmbOp2.SelectedIndex = 6; // Is Less than or Equal to
				_btnAnd.Checked = true;
			} else {
				_cmbOp1.SelectedIndex = (int)op;
				_cmbOp2.SelectedIndex = 0;
			}
		}


		void IFilterEditor.Initialize(IGridContext grid, int columnIndex, IFilterContext filter)
		{
			grid.GetCulture();
			StringsManager.LocalizeControl(typeof(Strings), this, typeof(ConditionFilterEditor));
			C1.Win.GaldaTia.Localization.DesignStrings.FillListItems(_cmbOp1, Strings.CmbOpItems);
			IColumnInfo c = grid.GetColumnByIndex(columnIndex);
			_type = FilterManager.GetValueType(c);
			_filter = filter as ConditionPair;
			CustomizeFilterEditorEventArgs e;
			e = new CustomizeFilterEditorEventArgs(c.Name, columnIndex, _type);
			// Each editor raises the event with fresh arguments, so a handler can supply a
			// separate control per slot; if e.Control stays null a default editor is built.
			grid.OnCustomizeFilterEditor(e);
			_filter1 = InitFilterValue(e.Control, null, _type, 1);
			e = new CustomizeFilterEditorEventArgs(c.Name, columnIndex, _type);
			grid.OnCustomizeFilterEditor(e);
			_filter2 = InitFilterValue(e.Control, null, _type, 2);
			tableLayoutPanel1.Controls.Add(_filter1.EditorControl, 2, 1);
			tableLayoutPanel1.Controls.Add(_filter2.EditorControl, 2, 3);
			// Copied after localization, so both lists show the same translated items.
			foreach (object comboTextBoxEditorElement in _cmbOp1.Items)
			{
				_cmbOp2.Items.Add(comboTextBoxEditorElement);
			}

			// Setting the list index fires the selection handler, which enables the editor that
			// InitFilterValue created disabled.
			InitializeCondition(_filter.First, _cmbOp1, _filter1);
			InitializeCondition(_filter.Second, _cmbOp2, _filter2);
			_btnAnd.Checked = _filter.UseAnd;
			_btnOr.Checked = !_btnAnd.Checked;
		}

		void IFilterEditor.ApplyChanges()
		{
			ApplyCondition(_filter.First, _cmbOp1, _filter1);
			ApplyCondition(_filter.Second, _cmbOp2, _filter2);
			_filter.UseAnd = _btnAnd.Checked;
		}

		bool IFilterEditor.KeepFormOpen
		{
			// Keeps the host form open while either value editor shows a drop-down.
			get { return _filter1.IsDroppedDown || _filter2.IsDroppedDown; }
		}

		protected override void OnEnter(EventArgs e)
		{
			if (_cmbOp1.SelectedIndex == 0)
				_cmbOp1.Focus();
			else
				_filter1.EditorControl.Focus();
		}  

		private void _cmbOp_SelectedIndexChanged(object sender, EventArgs e)
		{
			ComboBox cb = sender as ComboBox;
			ConditionOperator op = (ConditionOperator)cb.SelectedIndex;
			Control filter = (cb == _cmbOp1) ? _filter1.EditorControl : _filter2.EditorControl;
			// (Not Set) disables the value editor; any other operator enables it and moves focus
			// to it.
			if (op == ConditionOperator.None)
				filter.Enabled = false;
			else
			{
				filter.Enabled = true;
				filter.Focus();
			}
		}

		/// <summary>
		/// Shows the parse error beside the editor and cancels the focus change while the text
		/// cannot be converted; empty text clears the error.
		/// </summary>
		private void _txtParm_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Control txt = sender as Control;

			var c = _filter1;
			if (c.EditorControl != txt)
				c = _filter2;

			string text = txt.Text;
			if (txt is IConditionValueEditor)
				text = c.GetValue() != null ? c.GetValue().ToString() : null;
				
			if (string.IsNullOrEmpty(text))
				_error.SetError(txt, null);
			else
			{
				try
				{
					c.GetValue();
				}
				catch (Exception ex)
				{
					e.Cancel = true;
					_error.SetError(txt, ex.Message);
				}
			}
		}

		private void _txtParm_Enter(object sender, EventArgs e)
		{
			TextBoxBase txt = sender as TextBoxBase;
			if (txt != null)
				txt.SelectAll();
		}

		private void InitializeCondition(Condition cond, ComboBox cmb, ConditionValueWrapper valueControl)
		{
			cmb.SelectedIndex = (int)cond.Operator;
			// A DateTime column with no parameter starts at the current date and time, so the
			// picker has a value to show.
			if (cond.Parameter == null && _type == typeof(DateTime))
			{
				valueControl.SetValue(DateTime.Now);
			}
			else
			{
				valueControl.SetValue(cond.Parameter);
			}
		}

		/// <summary>
		/// Wraps the supplied control, or builds a default one, and gives it the position, size,
		/// name and tab order of slot 1 or 2; tab indexes 2 and 6 place each editor right after its
		/// operator list.
		/// </summary>
		private ConditionValueWrapper InitFilterValue(Control control, string format, Type type, int index)
		{
			ConditionValueWrapper valueControl = null;
			if (control != null)
			{
				valueControl = new ConditionValueWrapper(control, type);
			}
			else if (type == typeof(DateTime))
			{
				var dt = new DateTimePicker 
				{
					MinDate = DateTime.MinValue,
					MaxDate = DateTime.MaxValue,
					Format = DateTimePickerFormat.Short,
				};
				if (!string.IsNullOrEmpty(format))
				{
					dt.Format = DateTimePickerFormat.Custom;
					dt.CustomFormat = DateTimeEditorPicker.ExpandFormatAlias(format);
					if (DateTimeEditorPicker.IsTimeOnlyFormat(format))
						dt.ShowUpDown = true;
				}
				valueControl = new ConditionValueWrapper(dt, type);
			}
			else
			{
				valueControl = new ConditionValueWrapper(new TextBox(), type);
			}

			var c = valueControl.EditorControl;
			c.Enabled = false;
			if (index == 1)
			{
				c.Location = new Point(235, 28);
			}
			else
			{
				c.Location = new Point(235, 89);
			}
			c.Margin = new Padding(4, 4, 25, 4);
			c.Size = new Size(131, 22);
			c.Name = string.Format("_filter{0}", index);
			if (index == 1)
			{
				c.TabIndex = 2;
			}
			else
			{
				c.TabIndex = 6;
			}
			c.Enter += new EventHandler(_txtParm_Enter);
			c.Validating += new System.ComponentModel.CancelEventHandler(_txtParm_Validating);
		  
			return valueControl;
		}

		private void ApplyCondition(Condition c, ComboBox cmb, ConditionValueWrapper valueControl)
		{
			// ParameterText keeps the raw text for the Like operators. If GetValue throws, for
			// example on "abc" in an int column, the raw text becomes the parameter instead.
			c.Operator = (ConditionOperator)cmb.SelectedIndex;
			if (c.Operator == ConditionOperator.None)
			{
				// Only Parameter is cleared; ParameterText keeps its old value.
				c.Parameter = null;
			}
			else
			{
				c.ParameterText = valueControl.EditorControl.Text;
				try
				{
					c.Parameter = valueControl.GetValue();
				}
				catch
				{
					c.Parameter = valueControl.EditorControl.Text;
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this._btnOr = new RadioButton();
			this._btnAnd = new RadioButton();
			this._cmbOp2 = new ComboBox();
			this._label = new Label();
			this._error = new ErrorProvider(this.components);
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this._cmbOp1 = new ComboBox();
			((ISupportInitialize)(this._error)).BeginInit();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();

			this._btnOr.AutoSize = true;
			this._btnOr.Dock = DockStyle.Fill;
			this._btnOr.Location = new Point(55, 47);
			this._btnOr.Margin = new Padding(2);
			this._btnOr.Name = "_btnOr";
			this._btnOr.Size = new Size(116, 17);
			this._btnOr.TabIndex = 4;
			this._btnOr.TabStop = true;
			this._btnOr.Text = "&Or";
			this._btnOr.UseVisualStyleBackColor = true;

			this._btnAnd.AutoSize = true;
			this._btnAnd.Dock = DockStyle.Fill;
			this._btnAnd.Location = new Point(2, 47);
			this._btnAnd.Margin = new Padding(2);
			this._btnAnd.Name = "_btnAnd";
			this._btnAnd.Size = new Size(49, 17);
			this._btnAnd.TabIndex = 3;
			this._btnAnd.TabStop = true;
			this._btnAnd.Text = "A&nd";
			this._btnAnd.UseVisualStyleBackColor = true;

			this.tableLayoutPanel1.SetColumnSpan(this._cmbOp2, 2);
			this._cmbOp2.Dock = DockStyle.Fill;
			this._cmbOp2.DropDownStyle = ComboBoxStyle.DropDownList;
			this._cmbOp2.FormattingEnabled = true;
			this._cmbOp2.Location = new Point(3, 69);
			this._cmbOp2.Name = "_cmbOp2";
			this._cmbOp2.Size = new Size(167, 21);
			this._cmbOp2.TabIndex = 5;
			this._cmbOp2.SelectedIndexChanged += new EventHandler(this._cmbOp_SelectedIndexChanged);

			this._label.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this._label, 3);
			this._label.Location = new Point(2, 5);
			this._label.Margin = new Padding(2, 5, 2, 0);
			this._label.Name = "_label";
			this._label.Size = new Size(138, 13);
			this._label.TabIndex = 0;
			this._label.Text = "Show rows where the value";

			this._error.BlinkStyle = ErrorBlinkStyle.NeverBlink;
			this._error.ContainerControl = this;

			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.ColumnCount = 3;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 105F));
			this.tableLayoutPanel1.Controls.Add(this._cmbOp1, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this._label, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this._cmbOp2, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this._btnAnd, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this._btnOr, 1, 2);
			this.tableLayoutPanel1.Dock = DockStyle.Fill;
			this.tableLayoutPanel1.Location = new Point(0, 0);
			this.tableLayoutPanel1.Margin = new Padding(2);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 5;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.Size = new Size(278, 93);
			this.tableLayoutPanel1.TabIndex = 6;

			this.tableLayoutPanel1.SetColumnSpan(this._cmbOp1, 2);
			this._cmbOp1.Dock = DockStyle.Fill;
			this._cmbOp1.DropDownStyle = ComboBoxStyle.DropDownList;
			this._cmbOp1.FormattingEnabled = true;
			this._cmbOp1.Items.AddRange(new object[] {
				"(Not Set)",
				"Equals",
				"Does Not Equal",
				"Is Greater than",
				"Is Less than",
				"Is Greater than or Equal to",
				"Is Less than or Equal to",
				"Contains",
				"Does Not Contain",
				"Begins with",
				"Ends with"});
			this._cmbOp1.Location = new Point(3, 21);
			this._cmbOp1.Name = "_cmbOp1";
			this._cmbOp1.Size = new Size(167, 21);
			this._cmbOp1.TabIndex = 1;
			this._cmbOp1.SelectedIndexChanged += new EventHandler(this._cmbOp_SelectedIndexChanged);

			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.BackColor = Color.Transparent;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Margin = new Padding(2);
			this.Name = "ConditionFilterEditor";
			this.Size = new Size(278, 93);
			((ISupportInitialize)(this._error)).EndInit();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
