/*
 * Shows a borderless popup next to a grid cell that hosts the editor control supplied by a
 * column's filter context, with Cancel, Clear and Apply buttons on a bottom tool strip. Show
 * styles the form from the grid, asks the filter for its editor, sizes the form around that editor
 * and places it on screen. A short grace period after the form is shown, plus the IsInitializing
 * flag, blocks deactivation and closing. Early attempts re-activate the form instead. When the
 * form closes, the grid's FilterState is cleared and the grid layout is refreshed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.Localization;
using C1.Win.GaldaTia.Localization;

namespace C1.Win.GaldaTia
{
	// borderless form hosting the filter editor of a grid column
	//
	internal class FilterEditorForm : Form
	{
		/// <summary>
		/// True from the constructor until Show returns. While it is set, key handling is skipped
		/// and AllowToClose stays false.
		/// </summary>
		internal bool IsInitializing { get; set; }
		
		public FilterEditorForm()
		{
			IsInitializing = true;
			InitializeComponent();

			KeyPreview = true;
		}

		private IFilterContext _filter;
		private IFilterEditor _editor;
		private IGridContext _owner;
		private bool _closed;
		private int _columnIndex;
		private bool _hasTheme;

		public DialogResult Show(IGridContext owner, int columnIndex, Rectangle rc, IFilterContext filter)
		{
			// The wait cursor is used only when the current cursor is the default one, so a custom
			// grid cursor is neither replaced nor later reset to default.
			bool resetCursor = owner.ActiveControl.Cursor == Cursors.Default;
			if (resetCursor) owner.ActiveControl.Cursor = Cursors.WaitCursor;

			// Set Style
			this.Font = owner.GridFont;
			Color backColor = owner.GridColor;
			// Only a fully opaque grid color is copied. A translucent color leaves the form's own
			// back color in place.
			if (backColor.A == 255) this.BackColor = backColor;
			this.RightToLeft = owner.RightToLeft;

			// Localization
			StringsManager.LocalizeControl(typeof(Strings), this, typeof(FilterEditorForm));

			// Show Editor
			_columnIndex = columnIndex;
			_owner = owner;
			_filter = filter;
			_editor = filter.GetFilterItem();

			// Without an editor the form is never shown, so the grid's open flag is cleared and
			// its control re-enabled here, letting a later request open an editor again.
			if (_editor == null)
			{
				if (resetCursor) owner.ActiveControl.Cursor = Cursors.Default;
				IsInitializing = false;
				((BaseGrid.View)_owner).FilterState.IsEditorOpen = false;
				owner.ActiveControl.Enabled = true;
				return DialogResult.Cancel;
			}

			_toolStrip.Font = this.Font;
			
			_editor.Initialize(owner, columnIndex, filter);
			Control ctl = (Control)_editor;
			Controls.Add(ctl);

			// Width fits the editor plus MARGIN on each side but never drops below the designer
			// width. For example, an editor 183 high with a 25-high tool strip gives 183 + 25 + 4
			// = 212.
			Width = Math.Max(Width, ctl.Width + MARGIN * 2);
			Height = ctl.Height + _toolStrip.Height + MARGIN * 2;

			ctl.Location = new Point(MARGIN, MARGIN);

			Rectangle screen = Screen.FromControl(owner.ActiveControl).Bounds;

			// The left edge aligns with the cell unless the form is narrower than the cell. For
			// example, X=100, Right=300 and Width=420 give max(100, -120) = 100. The form goes
			// below the cell, or above it if it would pass the screen bottom.
			Point location = new Point(Math.Max(rc.X, rc.Right - this.Width), rc.Bottom);
			if (location.Y + this.Height > screen.Bottom) location.Y = rc.Y - this.Height;
			if (location.X + this.Width > screen.Right) location.X = screen.Right - this.Width;
			this.Location = location;

			ctl.Focus();
			// This calls Form.Show(IWin32Window), which makes the grid control the owner of this
			// modeless form.
			this.Show(owner.ActiveControl);

			if (resetCursor) owner.ActiveControl.Cursor = Cursors.Default;
			owner.ActiveControl.Enabled = true;

			IsInitializing = false;
			return DialogResult.OK;
		}


		/// <summary>
		/// Stays -1 until OnShown records the show time, so AllowToClose is false before the form
		/// is first shown.
		/// </summary>
		private long _closeTick = -1;
		
		/// <summary>
		/// DateTime ticks are 100 ns each, so 1,500,000 ticks equal 0.15 s.
		/// </summary>
		private const long _showFormInterval = 1500000; //0.15s
		
		public bool AllowToClose
		{
			get
			{
				if (IsInitializing)
					return false;

				if(_closeTick > 0)
				{
					// Closing is allowed only once more than 0.15 s has passed since OnShown,
					// which ignores the deactivation that can follow right after showing.
					return Math.Abs(DateTime.UtcNow.Ticks - _closeTick) > _showFormInterval;
				}

				return false;
			}
		}

		private const int MARGIN = 2;

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// When this check holds, the grid's color and font are reapplied and OnPaint skips
			// drawing its own background.
			_hasTheme = _owner.ContainsControl(this);

			if (_hasTheme)
			{
				BackColor = _owner.GridColor;
				Font = _owner.GridFont;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (!_hasTheme)
			{
				Rectangle rc = ClientRectangle;
				// The rectangle reaches 10 px past every client edge, so the drawn item covers the
				// whole client area and its rim is clipped.
				rc.Inflate(5 * 2, 5 * 2);
				ThemedPainter.DrawHeaderItem(e.Graphics, rc, SystemBrushes.Control, default(Border3DStyle), 1, false);
			}
			base.OnPaint(e);
		}

		protected override void OnFontChanged(EventArgs e)
		{
			_toolStrip.Font = this.Font;
			base.OnFontChanged(e);
		}

		protected override CreateParams CreateParams
		{
			get
			{
				var cp = base.CreateParams;
				cp.ClassStyle |= 0x20000; // shadow
				return cp;
			}
		}

		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);

			// While active, a failed validation keeps focus in the editor. Every close path sets
			// Disable first, so validation cannot block closing.
			AutoValidate = AutoValidate.EnablePreventFocusChange;

			((Control)_editor).Focus();

			// Re-arms the one-time grid invalidation that OnClosing performs on an OK close.
			_closed = false;
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			_closeTick = DateTime.UtcNow.Ticks;
		}

		protected override void OnDeactivate(EventArgs e)
		{
			// Deactivation inside the grace period, or during Show, re-activates the form instead
			// of closing it.
			if(AllowToClose)
			{
				base.OnDeactivate(e);

				// Editors that report KeepFormOpen survive losing focus. Otherwise, leaving the
				// form counts as Cancel.
				if (!_editor.KeepFormOpen)
				{
					AutoValidate = AutoValidate.Disable;
					DialogResult = DialogResult.Cancel;
					Close();
				}
			}
			else
			{
				Activate();
			}
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (AllowToClose)
			{
				base.OnClosing(e);

				// The grid is redrawn only for an OK result that no handler cancelled, and _closed
				// stops a repeat within the same activation.
				if (!e.Cancel && DialogResult == DialogResult.OK && !_closed)
				{
					_owner.Invalidate();
					_closed = true;
				}

				if (!e.Cancel)
				{
					((BaseGrid.View)_owner).FilterState.ActiveEditor = null;
					((BaseGrid.View)_owner).FilterState.IsEditorOpen = false;
				}

				_owner.RefreshLayout();
			}
			else
			{
				// A close request inside the grace period is refused and the popup regains focus.
				e.Cancel = true;
				Activate(); // activate again
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (IsInitializing)
				return;

			base.OnKeyDown(e);

			if (!e.Handled)
			{
				switch (e.KeyCode)
				{
					// Return goes through the same validate-and-apply path as the Apply button.
					// Escape closes without setting DialogResult.
					case Keys.Return:
						_btnApplyFilter_Click(this, EventArgs.Empty);
						break;
					case Keys.Escape:
						Close();
						break;
				}
			}
		}

		private void _btnApplyFilter_Click(object sender, EventArgs e)
		{
			// If validation fails, nothing is applied and the form stays open.
			if (this.Validate())
			{
				_editor.ApplyChanges();
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void _btnClearFilter_Click(object sender, EventArgs e)
		{
			// Validation is turned off so an invalid entry cannot block clearing. The OK result
			// makes OnClosing invalidate the grid.
			AutoValidate = AutoValidate.Disable;
			_filter.ClearFilter();
			_owner.GetColumnByIndex(_columnIndex).Refresh();
			DialogResult = DialogResult.OK;
			Close();
		}

		private void _btnCancel_Click(object sender, EventArgs e)
		{
			AutoValidate = AutoValidate.Disable;
			DialogResult = DialogResult.Cancel;
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterEditorForm));
            this._toolStrip = new System.Windows.Forms.ToolStrip();
            this._btnCancel = new System.Windows.Forms.ToolStripButton();
            this._btnClearFilter = new System.Windows.Forms.ToolStripButton();
            this._btnApplyFilter = new System.Windows.Forms.ToolStripButton();
            this._toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _toolStrip
            // 
            this._toolStrip.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._btnCancel,
            this._btnClearFilter,
            this._btnApplyFilter});
            this._toolStrip.Location = new System.Drawing.Point(0, 53);
            this._toolStrip.Name = "_toolStrip";
            this._toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this._toolStrip.Size = new System.Drawing.Size(420, 25);
            this._toolStrip.TabIndex = 2;
            this._toolStrip.Text = "toolStrip1";
            // 
            // _btnCancel
            // 
            this._btnCancel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("_btnCancel.Image")));
            this._btnCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(70, 22);
            this._btnCancel.Text = "&Cancel";
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _btnClearFilter
            // 
            this._btnClearFilter.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._btnClearFilter.AutoToolTip = false;
            this._btnClearFilter.Image = ((System.Drawing.Image)(resources.GetObject("_btnClearFilter.Image")));
            this._btnClearFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._btnClearFilter.Margin = new System.Windows.Forms.Padding(4, 1, 0, 2);
            this._btnClearFilter.Name = "_btnClearFilter";
            this._btnClearFilter.Size = new System.Drawing.Size(60, 22);
            this._btnClearFilter.Text = "C&lear";
            this._btnClearFilter.Click += new System.EventHandler(this._btnClearFilter_Click);
            // 
            // _btnApplyFilter
            // 
            this._btnApplyFilter.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._btnApplyFilter.AutoToolTip = false;
            this._btnApplyFilter.Image = ((System.Drawing.Image)(resources.GetObject("_btnApplyFilter.Image")));
            this._btnApplyFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._btnApplyFilter.Name = "_btnApplyFilter";
            this._btnApplyFilter.Size = new System.Drawing.Size(63, 22);
            this._btnApplyFilter.Text = "&Apply";
            this._btnApplyFilter.Click += new System.EventHandler(this._btnApplyFilter_Click);
            // 
            // FilterEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(420, 78);
            this.Controls.Add(this._toolStrip);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "FilterEditorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this._toolStrip.ResumeLayout(false);
            this._toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolStrip _toolStrip;
		private System.Windows.Forms.ToolStripButton _btnClearFilter;
		private System.Windows.Forms.ToolStripButton _btnApplyFilter;
		private System.Windows.Forms.ToolStripButton _btnCancel;
	}
}
