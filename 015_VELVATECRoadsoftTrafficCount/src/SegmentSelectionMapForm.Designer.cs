namespace VELVATEC.Roadsoft.TrafficCount
{
    internal partial class SegmentSelectionMapForm
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            LorlaRel.RENNORIX.DRAROVEL_CSUnknownCoordinateSystem unknownCoordinateSystem = new LorlaRel.RENNORIX.DRAROVEL_CSUnknownCoordinateSystem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SegmentSelectionMapForm));
            this._DockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this._RootTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._Viewer = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd();
            this._ToolStrip = new System.Windows.Forms.ToolStrip();
            this._SelectToolStripButton = new System.Windows.Forms.ToolStripButton();
            this._PanToolStripButton = new System.Windows.Forms.ToolStripButton();
            this._ZoomExToolStripButton = new System.Windows.Forms.ToolStripButton();
            this._ZoomToolStripButton = new System.Windows.Forms.ToolStripButton();
            this._ToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._ToolStripZoomOutButton = new System.Windows.Forms.ToolStripButton();
            this._ZoomSelectionToolStripButton = new System.Windows.Forms.ToolStripButton();
            this._SaveSegmentsToolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this._SplitToolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this._TableLayoutPanelGrid = new System.Windows.Forms.TableLayoutPanel();
            this._SegmentDataGridView = new System.Windows.Forms.DataGridView();
            this._ToolStripZoomInButton = new System.Windows.Forms.ToolStripButton();
            this._RootTableLayoutPanel.SuspendLayout();
            this._ToolStrip.SuspendLayout();
            this._TableLayoutPanelGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SegmentDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // _DockPanel
            // 
            this._DockPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._DockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DockPanel.DockBackColor = System.Drawing.SystemColors.Control;
            this._DockPanel.DockBottomPortion = 0.2D;
            this._DockPanel.DockRightPortion = 0.3D;
            this._DockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
            this._DockPanel.Location = new System.Drawing.Point(0, 0);
            this._DockPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._DockPanel.Name = "_DockPanel";
            this._DockPanel.Size = new System.Drawing.Size(595, 732);
            this._DockPanel.TabIndex = 11;
            // 
            // _RootTableLayoutPanel
            // 
            this._RootTableLayoutPanel.ColumnCount = 1;
            this._RootTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._RootTableLayoutPanel.Controls.Add(this._Viewer, 0, 1);
            this._RootTableLayoutPanel.Controls.Add(this._ToolStrip, 0, 0);
            this._RootTableLayoutPanel.Controls.Add(this._TableLayoutPanelGrid, 0, 2);
            this._RootTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._RootTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._RootTableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._RootTableLayoutPanel.Name = "_RootTableLayoutPanel";
            this._RootTableLayoutPanel.RowCount = 3;
            this._RootTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._RootTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 67F));
            this._RootTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this._RootTableLayoutPanel.Size = new System.Drawing.Size(595, 732);
            this._RootTableLayoutPanel.TabIndex = 12;
            // 
            // _Viewer
            // 
            this._Viewer.BackColor = System.Drawing.SystemColors.Window;
            this._Viewer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._Viewer.Copyright = "LorlaRel Developer Kernel. 10.42.0.15400  (c)2000-2016 LorlaRel. ALL RIGHTS RESERVED.";
            unknownCoordinateSystem.DescriptionEx = null;
            unknownCoordinateSystem.ReversedCoordinates = false;
            this._Viewer.CS = unknownCoordinateSystem;
            this._Viewer.Cursor = System.Windows.Forms.Cursors.Default;
            this._Viewer.CursorForDrag = System.Windows.Forms.Cursors.Default;
            this._Viewer.CursorForEdit = System.Windows.Forms.Cursors.Default;
            this._Viewer.CursorForSelect = System.Windows.Forms.Cursors.Default;
            this._Viewer.CursorForUserDefined = System.Windows.Forms.Cursors.Default;
            this._Viewer.CursorForZoom = System.Windows.Forms.Cursors.Default;
            this._Viewer.CursorForZoomEx = System.Windows.Forms.Cursors.Default;
            this._Viewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this._Viewer.FullPaint = true;
            this._Viewer.Location = new System.Drawing.Point(3, 43);
            this._Viewer.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._Viewer.MultiUserMode = LorlaRel.RENNORIX.DRAROVEL_MultiUser.Default;
            this._Viewer.Name = "_Viewer";
            this._Viewer.PrinterModeForceBitmap = false;
            this._Viewer.PrinterTileSize = 2700;
            this._Viewer.PrintFooter = null;
            this._Viewer.PrintFooterFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._Viewer.PrintFooterFontColor = System.Drawing.SystemColors.WindowText;
            this._Viewer.PrintSubtitle = null;
            this._Viewer.PrintSubtitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._Viewer.PrintSubtitleFontColor = System.Drawing.SystemColors.WindowText;
            this._Viewer.PrintTitle = null;
            this._Viewer.PrintTitleFont = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._Viewer.PrintTitleFontColor = System.Drawing.SystemColors.WindowText;
            this._Viewer.RotationAngle = 0D;
            this._Viewer.ScaleAsFloat = 1D;
            this._Viewer.ScaleAsText = "1:1";
            this._Viewer.SelectionColor = System.Drawing.Color.Yellow;
            this._Viewer.SelectionPattern = ((System.Drawing.Bitmap)(resources.GetObject("_Viewer.SelectionPattern")));
            this._Viewer.Size = new System.Drawing.Size(589, 456);
            this._Viewer.TabIndex = 8;
            this._Viewer.TemporaryScaleInternal = 0D;
            this._Viewer.View3D = false;
            this._Viewer.ViewportOffset = new System.Drawing.Point(0, 0);
            this._Viewer.ZoomEx = 15.047123889803848D;
            this._Viewer.MouseUp += new System.Windows.Forms.MouseEventHandler(this._Viewer_MouseUp);
            // 
            // _ToolStrip
            // 
            this._ToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._ToolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this._ToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._SelectToolStripButton,
            this._PanToolStripButton,
            this._ZoomToolStripButton,
            this._ZoomExToolStripButton,
            this._ToolStripSeparator1,
            this._ToolStripZoomInButton,
            this._ToolStripZoomOutButton,
            this._ZoomSelectionToolStripButton,
            this._SaveSegmentsToolStripButton1,
            this._SplitToolStripButton1});
            this._ToolStrip.Location = new System.Drawing.Point(0, 0);
            this._ToolStrip.Name = "_ToolStrip";
            this._ToolStrip.Size = new System.Drawing.Size(595, 39);
            this._ToolStrip.TabIndex = 6;
            this._ToolStrip.Text = "toolStrip1";
            // 
            // _SelectToolStripButton
            // 
            this._SelectToolStripButton.CheckOnClick = true;
            this._SelectToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._SelectToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._SelectToolStripButton.Name = "_SelectToolStripButton";
            this._SelectToolStripButton.Size = new System.Drawing.Size(36, 36);
            this._SelectToolStripButton.Text = "Select Road Segments";
            this._SelectToolStripButton.Click += new System.EventHandler(this._ToolStripButton_Click);
            // 
            // _PanToolStripButton
            // 
            this._PanToolStripButton.CheckOnClick = true;
            this._PanToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._PanToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._PanToolStripButton.Name = "_PanToolStripButton";
            this._PanToolStripButton.Size = new System.Drawing.Size(36, 36);
            this._PanToolStripButton.Text = "Pan";
            this._PanToolStripButton.Click += new System.EventHandler(this._ToolStripButton_Click);
            // 
            // _ZoomExToolStripButton
            // 
            this._ZoomExToolStripButton.CheckOnClick = true;
            this._ZoomExToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ZoomExToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._ZoomExToolStripButton.Name = "_ZoomExToolStripButton";
            this._ZoomExToolStripButton.Size = new System.Drawing.Size(36, 36);
            this._ZoomExToolStripButton.Text = "Drag to Zoom";
            this._ZoomExToolStripButton.Click += new System.EventHandler(this._ToolStripButton_Click);
            // 
            // _ZoomToolStripButton
            // 
            this._ZoomToolStripButton.CheckOnClick = true;
            this._ZoomToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ZoomToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._ZoomToolStripButton.Name = "_ZoomToolStripButton";
            this._ZoomToolStripButton.Size = new System.Drawing.Size(36, 36);
            this._ZoomToolStripButton.Text = "Zoom to Target";
            this._ZoomToolStripButton.Click += new System.EventHandler(this._ToolStripButton_Click);
            // 
            // _ToolStripSeparator1
            // 
            this._ToolStripSeparator1.Name = "_ToolStripSeparator1";
            this._ToolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // _ToolStripZoomOutButton
            // 
            this._ToolStripZoomOutButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ToolStripZoomOutButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._ToolStripZoomOutButton.Name = "_ToolStripZoomOutButton";
            this._ToolStripZoomOutButton.Size = new System.Drawing.Size(36, 36);
            this._ToolStripZoomOutButton.Text = "Zoom Out";
            this._ToolStripZoomOutButton.Click += new System.EventHandler(this._ToolStripButton_Click);
            // 
            // _ZoomSelectionToolStripButton
            // 
            this._ZoomSelectionToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ZoomSelectionToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._ZoomSelectionToolStripButton.Name = "_ZoomSelectionToolStripButton";
            this._ZoomSelectionToolStripButton.Size = new System.Drawing.Size(36, 36);
            this._ZoomSelectionToolStripButton.Text = "Zoom to Selection";
            this._ZoomSelectionToolStripButton.Click += new System.EventHandler(this._ToolStripButton_Click);
            // 
            // _SaveSegmentsToolStripButton1
            // 
            this._SaveSegmentsToolStripButton1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._SaveSegmentsToolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._SaveSegmentsToolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._SaveSegmentsToolStripButton1.Name = "_SaveSegmentsToolStripButton1";
            this._SaveSegmentsToolStripButton1.Size = new System.Drawing.Size(36, 36);
            this._SaveSegmentsToolStripButton1.Text = "toolStripButton1";
            this._SaveSegmentsToolStripButton1.ToolTipText = "Edit segments for station network.";
            this._SaveSegmentsToolStripButton1.Click += new System.EventHandler(this.SaveSelection_MenuItem_Click);
            // 
            // _SplitToolStripButton1
            // 
            this._SplitToolStripButton1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._SplitToolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._SplitToolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._SplitToolStripButton1.Name = "_SplitToolStripButton1";
            this._SplitToolStripButton1.Size = new System.Drawing.Size(36, 36);
            this._SplitToolStripButton1.Text = "Split the selected segment";
            this._SplitToolStripButton1.ToolTipText = "Split the selected segment";
            this._SplitToolStripButton1.Click += new System.EventHandler(this._SplitMenuToolbarItem_Click);
            // 
            // _TableLayoutPanelGrid
            // 
            this._TableLayoutPanelGrid.BackColor = System.Drawing.SystemColors.Control;
            this._TableLayoutPanelGrid.ColumnCount = 1;
            this._TableLayoutPanelGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this._TableLayoutPanelGrid.Controls.Add(this._SegmentDataGridView, 0, 1);
            this._TableLayoutPanelGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelGrid.Location = new System.Drawing.Point(3, 507);
            this._TableLayoutPanelGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._TableLayoutPanelGrid.Name = "_TableLayoutPanelGrid";
            this._TableLayoutPanelGrid.RowCount = 2;
            this._TableLayoutPanelGrid.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanelGrid.Size = new System.Drawing.Size(589, 221);
            this._TableLayoutPanelGrid.TabIndex = 9;
            // 
            // _SegmentDataGridView
            // 
            this._SegmentDataGridView.AllowUserToAddRows = false;
            this._SegmentDataGridView.AllowUserToDeleteRows = false;
            this._SegmentDataGridView.AllowUserToResizeRows = false;
            this._SegmentDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._SegmentDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SegmentDataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._SegmentDataGridView.Location = new System.Drawing.Point(3, 4);
            this._SegmentDataGridView.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._SegmentDataGridView.Name = "_SegmentDataGridView";
            this._SegmentDataGridView.ReadOnly = true;
            this._SegmentDataGridView.RowHeadersVisible = false;
            this._SegmentDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._SegmentDataGridView.Size = new System.Drawing.Size(583, 213);
            this._SegmentDataGridView.TabIndex = 8;
            this._SegmentDataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._SegmentGrid_CellClick);
            this._SegmentDataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this._SegmentDataGridView_CellFormatting);
            // 
            // _ToolStripZoomInButton
            // 
            this._ToolStripZoomInButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ToolStripZoomInButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._ToolStripZoomInButton.Name = "_ToolStripZoomInButton";
            this._ToolStripZoomInButton.Size = new System.Drawing.Size(36, 36);
            this._ToolStripZoomInButton.Text = "Zoom In";
            this._ToolStripZoomInButton.ToolTipText = "Zoom In";
            this._ToolStripZoomInButton.Click += new System.EventHandler(this._ToolStripButton_Click);
            // 
            // SegmentSelectionMapForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(595, 732);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this._RootTableLayoutPanel);
            this.Controls.Add(this._DockPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "SegmentSelectionMapForm";
            this.Text = "Station Road Segments";
            this.Load += new System.EventHandler(this.SegmentSelectionMapForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this._Form_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this._Form_KeyUp);
            this._RootTableLayoutPanel.ResumeLayout(false);
            this._RootTableLayoutPanel.PerformLayout();
            this._ToolStrip.ResumeLayout(false);
            this._ToolStrip.PerformLayout();
            this._TableLayoutPanelGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._SegmentDataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        private WeifenLuo.WinFormsUI.Docking.DockPanel _DockPanel;
        private System.Windows.Forms.TableLayoutPanel _RootTableLayoutPanel;
        private LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd _Viewer;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelGrid;
        private System.Windows.Forms.DataGridView _SegmentDataGridView;
        private System.Windows.Forms.ToolStrip _ToolStrip;
        private System.Windows.Forms.ToolStripButton _SelectToolStripButton;
        private System.Windows.Forms.ToolStripButton _PanToolStripButton;
        private System.Windows.Forms.ToolStripButton _ZoomExToolStripButton;
        private System.Windows.Forms.ToolStripButton _ZoomToolStripButton;
        private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator1;
        private System.Windows.Forms.ToolStripButton _ToolStripZoomOutButton;
        private System.Windows.Forms.ToolStripButton _ZoomSelectionToolStripButton;
        private System.Windows.Forms.ToolStripButton _SaveSegmentsToolStripButton1;
        private System.Windows.Forms.ToolStripButton _SplitToolStripButton1;
        private System.Windows.Forms.ToolStripButton _ToolStripZoomInButton;
    }
}
