/// <summary>
/// Dialog that edits a C1FlexViewerPane's zoom, page layout and rotation live: each control change
/// is written straight to the pane, and the button only sets an OK result and closes. SetupFor must
/// run first; it sets captions and combo items, stores the pane, sets the zoom range and copies the
/// pane's state into the controls. SyncFromViewer can be called again to refresh the controls, and
/// it raises the Updating flag so that the change events it triggers are not written back. Enabled
/// states follow the pane's paginated, facing, continuous and wide-page settings.
/// </summary>
class ZoomDialog : global::System.Windows.Forms.Form
{
    private global::C1.Win.FlexViewer.C1FlexViewerPane pane;
    /// <summary>
    /// True while UpdateZoomRange or SyncFromViewer is changing controls; the event handlers check
    /// it to skip writes to the pane, and both methods check it to skip nested refreshes.
    /// </summary>
    private bool updating;
    /// <summary>
    /// Stays null unless something assigns it; Dispose checks for null before disposing it.
    /// </summary>
    private global::System.ComponentModel.IContainer components = null;
    private global::System.Windows.Forms.NumericUpDown numZoom;
    private global::System.Windows.Forms.Label lblZoom;
    private global::System.Windows.Forms.RadioButton rbtActualSize;
    private global::System.Windows.Forms.RadioButton rbtPageWidth;
    private global::System.Windows.Forms.RadioButton rbtWholePage;
    private global::System.Windows.Forms.GroupBox grpAutoZoom;
    private global::System.Windows.Forms.NumericUpDown numRows;
    private global::System.Windows.Forms.Label lblRows;
    private global::System.Windows.Forms.Label lblColumns;
    private global::System.Windows.Forms.NumericUpDown numCols;
    private global::System.Windows.Forms.CheckBox chkContinuous;
    private global::System.Windows.Forms.CheckBox chkWide;
    private global::System.Windows.Forms.CheckBox chkFacing;
    private global::System.Windows.Forms.ComboBox cbRotateView;
    private global::System.Windows.Forms.Button btnOk;
    private global::System.Windows.Forms.RadioButton rbtCustom;

    /// <summary>
    /// Handlers are attached after InitializeComponent so the designer's value assignments, such as
    /// numRows.Value = 1, do not reach the pane, which is still null at that point.
    /// </summary>
    public ZoomDialog()
    {
        this.InitializeComponent();
        this.numZoom.ValueChanged += new global::System.EventHandler((global::System.Object s, global::System.EventArgs e) =>
        {
            if (!this.Updating)
            {
                // The box holds a percentage: 150 becomes a factor of 1.5.
                this.Pane.ZoomFactor = (float)this.numZoom.Value / 100f;
            }
        }
        );
        this.numCols.ValueChanged += new global::System.EventHandler((global::System.Object s, global::System.EventArgs e) =>
        {
            if (!this.Updating)
            {
                this.Pane.PageColumns = (int)this.numCols.Value;
            }
        }
        );
        this.numRows.ValueChanged += new global::System.EventHandler((global::System.Object s, global::System.EventArgs e) =>
        {
            if (!this.Updating)
            {
                this.Pane.PageRows = (int)this.numRows.Value;
            }
        }
        );
        this.chkWide.CheckedChanged += new global::System.EventHandler((global::System.Object s, global::System.EventArgs e) =>
        {
            if (!this.Updating)
            {
                this.Pane.WideLayout = this.chkWide.Checked;
            }
        }
        );
        this.chkFacing.CheckedChanged += new global::System.EventHandler((global::System.Object s, global::System.EventArgs e) =>
        {
            if (!this.Updating)
            {
                this.Pane.FacingPages = this.chkFacing.Checked;
            }
        }
        );
        this.chkContinuous.CheckedChanged += new global::System.EventHandler((global::System.Object s, global::System.EventArgs e) =>
        {
            if (!this.Updating)
            {
                this.Pane.Continuous = this.chkContinuous.Checked;
            }
        }
        );
        this.rbtActualSize.CheckedChanged += new global::System.EventHandler((global::System.Object s, global::System.EventArgs e) =>
        {
            // CheckedChanged also fires on the button that is being unchecked when another in the
            // group is chosen, so only the newly checked button sets ZoomMode.
            if (!this.Updating && this.rbtActualSize.Checked)
            {
                this.Pane.ZoomMode = global::C1.Win.FlexViewer.FlexViewerZoomMode.ActualSize;
            }
        }
        );
        this.rbtWholePage.CheckedChanged += new global::System.EventHandler((global::System.Object s, global::System.EventArgs e) =>
        {
            if (!this.Updating && this.rbtWholePage.Checked)
            {
                this.Pane.ZoomMode = global::C1.Win.FlexViewer.FlexViewerZoomMode.WholePage;
            }
        }
        );
        this.rbtPageWidth.CheckedChanged += new global::System.EventHandler((global::System.Object s, global::System.EventArgs e) =>
        {
            if (!this.Updating && this.rbtPageWidth.Checked)
            {
                this.Pane.ZoomMode = global::C1.Win.FlexViewer.FlexViewerZoomMode.PageWidth;
            }
        }
        );
        this.rbtCustom.CheckedChanged += new global::System.EventHandler((global::System.Object s, global::System.EventArgs e) =>
        {
            if (!this.Updating && this.rbtCustom.Checked)
            {
                this.Pane.ZoomMode = global::C1.Win.FlexViewer.FlexViewerZoomMode.Custom;
            }
        }
        );
        this.cbRotateView.SelectedIndexChanged += new global::System.EventHandler((global::System.Object s, global::System.EventArgs e) =>
        {
            if (!this.Updating)
            {
                // Index order matches the AddRange in SetupFor; an index of -1 (no selection) or
                // above 3 changes nothing.
                switch (this.cbRotateView.SelectedIndex)
                {
                    case 0:
                        this.Pane.RotateView = global::C1.Win.FlexViewer.FlexViewerRotateView.NoRotation;
                        break;
                    case 1:
                        this.Pane.RotateView = global::C1.Win.FlexViewer.FlexViewerRotateView.Rotation90Clockwise;
                        break;
                    case 2:
                        this.Pane.RotateView = global::C1.Win.FlexViewer.FlexViewerRotateView.Rotation90CounterClockwise;
                        break;
                    case 3:
                        this.Pane.RotateView = global::C1.Win.FlexViewer.FlexViewerRotateView.Rotation180;
                        break;
                }
            }
        }
        );
        this.btnOk.Click += new global::System.EventHandler((global::System.Object s, global::System.EventArgs e) =>
        {
            // The designer sets this button's DialogResult to Cancel; the click replaces it with
            // OK before closing.
            this.DialogResult = global::System.Windows.Forms.DialogResult.OK;
            this.Close();
        }
        );
    }

    /// <summary>
    /// Order matters here. Combo items are added before SyncFromViewer sets SelectedIndex.
    /// UpdateZoomRange runs before SyncFromViewer assigns numZoom.Value, because NumericUpDown
    /// throws ArgumentOutOfRangeException for a value outside Minimum to Maximum, and with the
    /// default 0 to 100 range a pane at 150% zoom would fail.
    /// </summary>
    internal void SetupFor(global::C1.Win.FlexViewer.C1FlexViewerPane viewer, global::C1.Win.FlexViewer.ZoomDialogStrings strings)
    {
        this.Text = strings.DialogCaption;
        this.lblZoom.Text = strings.ZoomLabel;
        this.rbtActualSize.Text = strings.ActualSizeOption;
        this.rbtPageWidth.Text = strings.PageWidthOption;
        this.rbtWholePage.Text = strings.WholePageOption;
        this.rbtCustom.Text = strings.CustomZoomOption;
        this.grpAutoZoom.Text = strings.AutoZoomGroupBox;
        this.lblRows.Text = strings.PageRowsLabel;
        this.lblColumns.Text = strings.PageColumnsLabel;
        this.chkContinuous.Text = strings.ContinuousCheck;
        this.chkWide.Text = strings.WideLayoutCheck;
        this.chkFacing.Text = strings.FacingPagesCheck;
        this.btnOk.Text = strings.CloseButton;
        this.cbRotateView.Items.AddRange(new object[]
        {
            strings.NoRotationItem,
            strings.Rotate90ClockwiseItem,
            strings.Rotate90CounterClockwiseItem,
            strings.Rotate180Item
        });
        // Assigned before the two calls below, which return at once while Pane is null.
        this.Pane = viewer;
        this.Font = viewer.Font;
        // Mirrors the layout only when the viewer's setting is Yes; other values leave the form's
        // own setting.
        if (viewer.RightToLeft == global::System.Windows.Forms.RightToLeft.Yes)
        {
            this.RightToLeftLayout = true;
            this.RightToLeft = global::System.Windows.Forms.RightToLeft.Yes;
        }

        this.UpdateZoomRange();
        this.SyncFromViewer();
    }

    private global::C1.Win.FlexViewer.C1FlexViewerPane Pane
    {
        get
        {
            return this.pane;
        }

        set
        {
            this.pane = value;
        }
    }

    private bool Updating
    {
        get
        {
            return this.updating;
        }

        set
        {
            this.updating = value;
        }
    }

    /// <summary>
    /// Converts the pane's factor limits to whole percentages by adding 0.5 and truncating: 0.254
    /// gives 25.4 + 0.5 = 25.9, then 25, while 0.255 gives 26. Setting Updating stops numZoom's
    /// ValueChanged, which can fire when a new limit clamps the current value, from writing a zoom
    /// back to the pane.
    /// </summary>
    private void UpdateZoomRange()
    {
        if (this.Pane == null || this.Updating)
        {
            return;
        }

        try
        {
            this.Updating = true;
            this.numZoom.Minimum = (decimal)(int)(this.Pane.MinZoomFactor * 100f + 0.5f);
            this.numZoom.Maximum = (decimal)(int)(this.Pane.MaxZoomFactor * 100f + 0.5f);
        }
        finally
        {
            this.Updating = false;
        }
    }

    internal void SyncFromViewer()
    {
        if (this.Pane == null || this.Updating)
        {
            return;
        }

        try
        {
            this.Updating = true;
            // Read once and reused for the radio buttons and numZoom's enabled state.
            global::C1.Win.FlexViewer.FlexViewerZoomMode zoomMode = this.Pane.ZoomMode;
            // Math.Round on a double rounds halves to even: a factor of 0.125 gives 12.5 and shows
            // 12, whereas UpdateZoomRange's add-and-truncate would give 13.
            this.numZoom.Value = (decimal)global::System.Math.Round((double)(this.Pane.ZoomFactor * 100f));
            this.numCols.Value = (decimal)this.Pane.PageColumns;
            this.numRows.Value = (decimal)this.Pane.PageRows;
            // Checked only when the pane also has wide pages, matching the enable rule below that
            // disables this box without them.
            this.chkWide.Checked = this.Pane.WideLayout && this.Pane.HasWidePages;
            this.chkFacing.Checked = this.Pane.FacingPages;
            this.chkContinuous.Checked = this.Pane.Continuous;
            this.rbtActualSize.Checked = zoomMode == global::C1.Win.FlexViewer.FlexViewerZoomMode.ActualSize;
            this.rbtPageWidth.Checked = zoomMode == global::C1.Win.FlexViewer.FlexViewerZoomMode.PageWidth;
            this.rbtWholePage.Checked = zoomMode == global::C1.Win.FlexViewer.FlexViewerZoomMode.WholePage;
            this.rbtCustom.Checked = zoomMode == global::C1.Win.FlexViewer.FlexViewerZoomMode.Custom;
            // A rotation value not listed here leaves the previous selection in place.
            switch (this.Pane.RotateView)
            {
                case global::C1.Win.FlexViewer.FlexViewerRotateView.NoRotation:
                    this.cbRotateView.SelectedIndex = 0;
                    break;
                case global::C1.Win.FlexViewer.FlexViewerRotateView.Rotation90Clockwise:
                    this.cbRotateView.SelectedIndex = 1;
                    break;
                case global::C1.Win.FlexViewer.FlexViewerRotateView.Rotation90CounterClockwise:
                    this.cbRotateView.SelectedIndex = 2;
                    break;
                case global::C1.Win.FlexViewer.FlexViewerRotateView.Rotation180:
                    this.cbRotateView.SelectedIndex = 3;
                    break;
            }

            bool paginated = this.Pane.Paginated;
            // The percentage box is editable only in Custom or ActualSize mode.
            this.numZoom.Enabled = zoomMode == global::C1.Win.FlexViewer.FlexViewerZoomMode.Custom || zoomMode == global::C1.Win.FlexViewer.FlexViewerZoomMode.ActualSize;
            this.cbRotateView.Enabled = paginated;
            // Columns lock while facing pages are on, and rows lock while continuous is on. All
            // paginated-only controls are disabled when the pane is not paginated, except the
            // wide-layout box, which depends only on HasWidePages.
            this.numCols.Enabled = paginated && !this.Pane.FacingPages;
            this.numRows.Enabled = paginated && !this.Pane.Continuous;
            this.chkWide.Enabled = this.Pane.HasWidePages;
            this.chkFacing.Enabled = paginated;
            this.chkContinuous.Enabled = paginated;
        }
        finally
        {
            // Cleared in finally so the handlers resume even if a control setter throws partway
            // through.
            this.Updating = false;
        }
    }

    protected override void Dispose(bool disposing)
    {
        // Releases the components container only when disposing from code; the base Form disposes
        // its child controls.
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. Rows and columns have a minimum and starting value of 1, so the dialog
    /// never writes fewer than one page row or column. numZoom steps by 5 and keeps NumericUpDown's
    /// default 0 to 100 range until UpdateZoomRange replaces it. The rotation combo is a
    /// DropDownList, so a rotation can only be chosen by SelectedIndex.
    /// </summary>
    private void InitializeComponent()
    {
        this.numZoom = new global::System.Windows.Forms.NumericUpDown();
        this.lblZoom = new global::System.Windows.Forms.Label();
        this.rbtActualSize = new global::System.Windows.Forms.RadioButton();
        this.rbtPageWidth = new global::System.Windows.Forms.RadioButton();
        this.rbtWholePage = new global::System.Windows.Forms.RadioButton();
        this.grpAutoZoom = new global::System.Windows.Forms.GroupBox();
        this.rbtCustom = new global::System.Windows.Forms.RadioButton();
        this.numRows = new global::System.Windows.Forms.NumericUpDown();
        this.lblRows = new global::System.Windows.Forms.Label();
        this.lblColumns = new global::System.Windows.Forms.Label();
        this.numCols = new global::System.Windows.Forms.NumericUpDown();
        this.chkContinuous = new global::System.Windows.Forms.CheckBox();
        this.chkWide = new global::System.Windows.Forms.CheckBox();
        this.chkFacing = new global::System.Windows.Forms.CheckBox();
        this.cbRotateView = new global::System.Windows.Forms.ComboBox();
        this.btnOk = new global::System.Windows.Forms.Button();
        ((global::System.ComponentModel.ISupportInitialize)this.numZoom).BeginInit();
        this.grpAutoZoom.SuspendLayout();
        ((global::System.ComponentModel.ISupportInitialize)this.numRows).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)this.numCols).BeginInit();
        this.SuspendLayout();
        this.numZoom.Increment = new decimal(new int[]
        {
            5,
            0,
            0,
            0
        });
        this.numZoom.Location = new global::System.Drawing.Point(104, 163);
        this.numZoom.Name = "numZoom";
        this.numZoom.Size = new global::System.Drawing.Size(52, 20);
        this.numZoom.TabIndex = 2;
        this.lblZoom.AutoSize = true;
        this.lblZoom.Location = new global::System.Drawing.Point(15, 165);
        this.lblZoom.Name = "label1";
        this.lblZoom.Size = new global::System.Drawing.Size(51, 13);
        this.lblZoom.TabIndex = 1;
        this.lblZoom.Text = "Zoom % :";
        this.rbtActualSize.AutoSize = true;
        this.rbtActualSize.Location = new global::System.Drawing.Point(6, 21);
        this.rbtActualSize.Name = "rbt100";
        this.rbtActualSize.Size = new global::System.Drawing.Size(78, 17);
        this.rbtActualSize.TabIndex = 0;
        this.rbtActualSize.TabStop = true;
        this.rbtActualSize.Text = "Actual Size";
        this.rbtActualSize.UseVisualStyleBackColor = true;
        this.rbtPageWidth.AutoSize = true;
        this.rbtPageWidth.Location = new global::System.Drawing.Point(6, 49);
        this.rbtPageWidth.Name = "rbtPageWidth";
        this.rbtPageWidth.Size = new global::System.Drawing.Size(81, 17);
        this.rbtPageWidth.TabIndex = 1;
        this.rbtPageWidth.TabStop = true;
        this.rbtPageWidth.Text = "Page Width";
        this.rbtPageWidth.UseVisualStyleBackColor = true;
        this.rbtWholePage.AutoSize = true;
        this.rbtWholePage.Location = new global::System.Drawing.Point(6, 77);
        this.rbtWholePage.Name = "rbtWholePage";
        this.rbtWholePage.Size = new global::System.Drawing.Size(84, 17);
        this.rbtWholePage.TabIndex = 2;
        this.rbtWholePage.TabStop = true;
        this.rbtWholePage.Text = "Whole Page";
        this.rbtWholePage.UseVisualStyleBackColor = true;
        this.grpAutoZoom.Controls.Add(this.rbtCustom);
        this.grpAutoZoom.Controls.Add(this.rbtWholePage);
        this.grpAutoZoom.Controls.Add(this.rbtPageWidth);
        this.grpAutoZoom.Controls.Add(this.rbtActualSize);
        this.grpAutoZoom.Location = new global::System.Drawing.Point(12, 13);
        this.grpAutoZoom.Name = "groupBox1";
        this.grpAutoZoom.Size = new global::System.Drawing.Size(144, 133);
        this.grpAutoZoom.TabIndex = 0;
        this.grpAutoZoom.TabStop = false;
        this.grpAutoZoom.Text = "Auto Zoom";
        this.rbtCustom.AutoSize = true;
        this.rbtCustom.Location = new global::System.Drawing.Point(6, 105);
        this.rbtCustom.Name = "rbtCustom";
        this.rbtCustom.Size = new global::System.Drawing.Size(60, 17);
        this.rbtCustom.TabIndex = 3;
        this.rbtCustom.TabStop = true;
        this.rbtCustom.Text = "Custom";
        this.rbtCustom.UseVisualStyleBackColor = true;
        this.numRows.Location = new global::System.Drawing.Point(364, 129);
        this.numRows.Minimum = new decimal(new int[]
        {
            1,
            0,
            0,
            0
        });
        this.numRows.Name = "numRows";
        this.numRows.Size = new global::System.Drawing.Size(50, 20);
        this.numRows.TabIndex = 10;
        this.numRows.Value = new decimal(new int[]
        {
            1,
            0,
            0,
            0
        });
        this.lblRows.AutoSize = true;
        this.lblRows.Location = new global::System.Drawing.Point(171, 131);
        this.lblRows.Name = "label2";
        this.lblRows.Size = new global::System.Drawing.Size(65, 13);
        this.lblRows.TabIndex = 9;
        this.lblRows.Text = "Page Rows:";
        this.lblColumns.AutoSize = true;
        this.lblColumns.Location = new global::System.Drawing.Point(171, 108);
        this.lblColumns.Name = "label3";
        this.lblColumns.Size = new global::System.Drawing.Size(78, 13);
        this.lblColumns.TabIndex = 7;
        this.lblColumns.Text = "Page Columns:";
        this.numCols.Location = new global::System.Drawing.Point(364, 106);
        this.numCols.Minimum = new decimal(new int[]
        {
            1,
            0,
            0,
            0
        });
        this.numCols.Name = "numCols";
        this.numCols.Size = new global::System.Drawing.Size(50, 20);
        this.numCols.TabIndex = 8;
        this.numCols.Value = new decimal(new int[]
        {
            1,
            0,
            0,
            0
        });
        this.chkContinuous.AutoSize = true;
        this.chkContinuous.Location = new global::System.Drawing.Point(174, 82);
        this.chkContinuous.Name = "chkContinuous";
        this.chkContinuous.Size = new global::System.Drawing.Size(79, 17);
        this.chkContinuous.TabIndex = 6;
        this.chkContinuous.Text = "Continuous";
        this.chkContinuous.UseVisualStyleBackColor = true;
        this.chkWide.AutoSize = true;
        this.chkWide.Location = new global::System.Drawing.Point(174, 39);
        this.chkWide.Name = "chkWide";
        this.chkWide.Size = new global::System.Drawing.Size(137, 17);
        this.chkWide.TabIndex = 4;
        this.chkWide.Text = "Wide Layout by Default";
        this.chkWide.UseVisualStyleBackColor = true;
        this.chkFacing.AutoSize = true;
        this.chkFacing.Location = new global::System.Drawing.Point(174, 61);
        this.chkFacing.Name = "chkFacing";
        this.chkFacing.Size = new global::System.Drawing.Size(168, 17);
        this.chkFacing.TabIndex = 5;
        this.chkFacing.Text = "Facing Pages, Cover on Right";
        this.chkFacing.UseVisualStyleBackColor = true;
        this.cbRotateView.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbRotateView.Location = new global::System.Drawing.Point(174, 11);
        this.cbRotateView.Name = "cbRotateView";
        this.cbRotateView.Size = new global::System.Drawing.Size(241, 21);
        this.cbRotateView.TabIndex = 3;
        this.btnOk.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right;
        this.btnOk.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
        this.btnOk.Location = new global::System.Drawing.Point(351, 162);
        this.btnOk.Name = "btnOk";
        this.btnOk.Size = new global::System.Drawing.Size(65, 23);
        this.btnOk.TabIndex = 11;
        this.btnOk.Text = "&Close";
        this.btnOk.UseVisualStyleBackColor = true;
        this.AcceptButton = this.btnOk;
        this.AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
        this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.btnOk;
        this.ClientSize = new global::System.Drawing.Size(429, 197);
        this.Controls.Add(this.btnOk);
        this.Controls.Add(this.cbRotateView);
        this.Controls.Add(this.chkWide);
        this.Controls.Add(this.chkFacing);
        this.Controls.Add(this.chkContinuous);
        this.Controls.Add(this.numCols);
        this.Controls.Add(this.numRows);
        this.Controls.Add(this.lblColumns);
        this.Controls.Add(this.grpAutoZoom);
        this.Controls.Add(this.lblRows);
        this.Controls.Add(this.lblZoom);
        this.Controls.Add(this.numZoom);
        this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedToolWindow;
        this.Name = "ZoomDialog";
        this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Zoom";
        ((global::System.ComponentModel.ISupportInitialize)this.numZoom).EndInit();
        this.grpAutoZoom.ResumeLayout(false);
        this.grpAutoZoom.PerformLayout();
        ((global::System.ComponentModel.ISupportInitialize)this.numRows).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)this.numCols).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
