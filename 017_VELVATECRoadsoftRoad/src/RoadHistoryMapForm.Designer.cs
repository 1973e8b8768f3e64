namespace VELVATEC.Roadsoft.Road
{
    partial class RoadHistoryMapForm
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            LorlaRel.RENNORIX.DRAROVEL_CSUnknownCoordinateSystem unknownCoordinateSystem = new LorlaRel.RENNORIX.DRAROVEL_CSUnknownCoordinateSystem();
            this._FlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._CancelButton = new System.Windows.Forms.Button();
            this._ReportButton = new System.Windows.Forms.Button();
            this._FilterTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._Viewer = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd();
            this._MapToolStrip = new System.Windows.Forms.ToolStrip();
            this._PanButton = new System.Windows.Forms.ToolStripButton();
            this._ZoomButton = new System.Windows.Forms.ToolStripButton();
            this._ZoomExButton = new System.Windows.Forms.ToolStripButton();
            this._toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this._ZoomInButton = new System.Windows.Forms.ToolStripButton();
            this._ZoomOutButton = new System.Windows.Forms.ToolStripButton();
            this._ZoomToFullExtentButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._ChangeMapBackgroundColorButton = new System.Windows.Forms.ToolStripButton();
            this._MapTooltip = new System.Windows.Forms.ToolTip(this.components);
            this.clonableToolStripMenuItem1 = new DALRINOR.WinForms.Controls.ClonableToolStripMenuItem();
            this._FlowLayoutPanel.SuspendLayout();
            this._FilterTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
            this._TableLayoutPanel.SuspendLayout();
            this._MapToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _FlowLayoutPanel
            // 
            this._FlowLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._FlowLayoutPanel.AutoSize = true;
            this._FlowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanel.SetColumnSpan(this._FlowLayoutPanel, 2);
            this._FlowLayoutPanel.Controls.Add(this._CancelButton);
            this._FlowLayoutPanel.Controls.Add(this._ReportButton);
            this._FlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._FlowLayoutPanel.Location = new System.Drawing.Point(1182, 831);
            this._FlowLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this._FlowLayoutPanel.Name = "_FlowLayoutPanel";
            this._FlowLayoutPanel.Size = new System.Drawing.Size(187, 31);
            this._FlowLayoutPanel.TabIndex = 29;
            this._FlowLayoutPanel.WrapContents = false;
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._CancelButton.AutoSize = true;
            this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._CancelButton.Image = VELVATEC.Roadsoft.Road.Properties.Resources.delete;
            this._CancelButton.Location = new System.Drawing.Point(118, 1);
            this._CancelButton.Margin = new System.Windows.Forms.Padding(1);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = new System.Drawing.Size(68, 29);
            this._CancelButton.TabIndex = 32;
            this._CancelButton.Text = "&Close";
            this._CancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _ReportButton
            // 
            this._ReportButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._ReportButton.AutoSize = true;
            this._ReportButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ReportButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.report;
            this._ReportButton.Location = new System.Drawing.Point(1, 1);
            this._ReportButton.Margin = new System.Windows.Forms.Padding(1);
            this._ReportButton.Name = "_ReportButton";
            this._ReportButton.Size = new System.Drawing.Size(115, 29);
            this._ReportButton.TabIndex = 37;
            this._ReportButton.Text = "&Print Preview";
            this._ReportButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._ReportButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ReportButton.UseVisualStyleBackColor = true;
            this._ReportButton.Click += new System.EventHandler(this._PrintButton_Click);
            // 
            // _FilterTableLayoutPanel
            // 
            this._FilterTableLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
            this._FilterTableLayoutPanel.ColumnCount = 2;
            this._FilterTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._FilterTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._FilterTableLayoutPanel.Controls.Add(this._SmartPropertyGrid, 0, 1);
            this._FilterTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._FilterTableLayoutPanel.Location = new System.Drawing.Point(3, 5);
            this._FilterTableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this._FilterTableLayoutPanel.Name = "_FilterTableLayoutPanel";
            this._FilterTableLayoutPanel.RowCount = 3;
            this._TableLayoutPanel.SetRowSpan(this._FilterTableLayoutPanel, 3);
            this._FilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._FilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 65F));
            this._FilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this._FilterTableLayoutPanel.Size = new System.Drawing.Size(342, 816);
            this._FilterTableLayoutPanel.TabIndex = 1;
            // 
            // _SmartPropertyGrid
            // 
            this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._FilterTableLayoutPanel.SetColumnSpan(this._SmartPropertyGrid, 2);
            this._SmartPropertyGrid.CommentsHeight = 60;
            this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SmartPropertyGrid.DoubleClickCycleMode = VisualHint.SmartPropertyGrid.PropertyGrid.DoubleClickCycleModes.None;
            this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.LabelColumnWidthRatio = 0.33D;
            this._SmartPropertyGrid.Location = new System.Drawing.Point(3, 5);
            this._SmartPropertyGrid.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
            this._SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.TabKey;
            this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this._FilterTableLayoutPanel.SetRowSpan(this._SmartPropertyGrid, 2);
            this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Size = new System.Drawing.Size(336, 806);
            this._SmartPropertyGrid.TabIndex = 36;
            this._SmartPropertyGrid.Text = "propertyGrid1";
            this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabelsAndValues;
            this._SmartPropertyGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(this._SmartPropertyGrid_PropertyChanged);
            this._SmartPropertyGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(this._SmartPropertyGrid_HyperLinkPropertyClicked);
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
            this._TableLayoutPanel.ColumnCount = 3;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._Viewer, 1, 1);
            this._TableLayoutPanel.Controls.Add(this._FilterTableLayoutPanel, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._FlowLayoutPanel, 1, 3);
            this._TableLayoutPanel.Controls.Add(this._MapToolStrip, 1, 0);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 4;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(1372, 867);
            this._TableLayoutPanel.TabIndex = 28;
            // 
            // _Viewer
            // 
            this._Viewer.AllowDrop = true;
            this._Viewer.BackColor = System.Drawing.SystemColors.Window;
            this._Viewer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._TableLayoutPanel.SetColumnSpan(this._Viewer, 2);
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
            this._Viewer.Device = LorlaRel.RENNORIX.DRAROVEL_Device.Window;
            this._Viewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this._Viewer.FullPaint = true;
            this._Viewer.Location = new System.Drawing.Point(351, 30);
            this._Viewer.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this._Viewer.MultiUserMode = LorlaRel.RENNORIX.DRAROVEL_MultiUser.Default;
            this._Viewer.Name = "_Viewer";
            this._Viewer.PrinterModeForceBitmap = false;
            this._Viewer.PrinterTileSize = 1024;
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
            this._TableLayoutPanel.SetRowSpan(this._Viewer, 2);
            this._Viewer.ScaleAsFloat = 1D;
            this._Viewer.ScaleAsText = "1:1";
            this._Viewer.SelectionColor = System.Drawing.Color.White;
            this._Viewer.SelectionPattern = null;
            this._Viewer.Size = new System.Drawing.Size(1018, 791);
            this._Viewer.TabIndex = 27;
            this._Viewer.TemporaryScaleInternal = 0D;
            this._MapTooltip.SetToolTip(this._Viewer, "Add or remove segments from the project plan.");
            this._Viewer.View3D = false;
            this._Viewer.ViewportOffset = new System.Drawing.Point(0, 0);
            this._Viewer.Zoom = 0D;
            this._Viewer.ZoomEx = 0D;
            this._Viewer.MouseMove += new System.Windows.Forms.MouseEventHandler(this._Viewer_MouseMove);
            // 
            // _MapToolStrip
            // 
            this._TableLayoutPanel.SetColumnSpan(this._MapToolStrip, 2);
            this._MapToolStrip.Dock = System.Windows.Forms.DockStyle.Fill;
            this._MapToolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this._MapToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._PanButton,
            this._ZoomButton,
            this._ZoomExButton,
            this._toolStripSeparator,
            this._ZoomInButton,
            this._ZoomOutButton,
            this._ZoomToFullExtentButton,
            this.toolStripSeparator1,
            this._ChangeMapBackgroundColorButton});
            this._MapToolStrip.Location = new System.Drawing.Point(348, 0);
            this._MapToolStrip.Name = "_MapToolStrip";
            this._MapToolStrip.Padding = new System.Windows.Forms.Padding(1);
            this._MapToolStrip.Size = new System.Drawing.Size(1024, 25);
            this._MapToolStrip.Stretch = true;
            this._MapToolStrip.TabIndex = 9;
            this._MapToolStrip.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
            // 
            // _PanButton
            // 
            this._PanButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._PanButton.Margin = new System.Windows.Forms.Padding(4);
            this._PanButton.Name = "_PanButton";
            this._PanButton.Size = new System.Drawing.Size(23, 15);
            this._PanButton.ToolTipText = "Pan";
            this._PanButton.Click += new System.EventHandler(this.MapToolBar_Button_Click);
            // 
            // _ZoomButton
            // 
            this._ZoomButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._ZoomButton.Margin = new System.Windows.Forms.Padding(4);
            this._ZoomButton.Name = "_ZoomButton";
            this._ZoomButton.Size = new System.Drawing.Size(23, 15);
            this._ZoomButton.ToolTipText = "Zoom to Target";
            this._ZoomButton.Click += new System.EventHandler(this.MapToolBar_Button_Click);
            // 
            // _ZoomExButton
            // 
            this._ZoomExButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._ZoomExButton.Margin = new System.Windows.Forms.Padding(4);
            this._ZoomExButton.Name = "_ZoomExButton";
            this._ZoomExButton.Size = new System.Drawing.Size(23, 15);
            this._ZoomExButton.ToolTipText = "Drag Zoom";
            this._ZoomExButton.Click += new System.EventHandler(this.MapToolBar_Button_Click);
            // 
            // _toolStripSeparator
            // 
            this._toolStripSeparator.Name = "_toolStripSeparator";
            this._toolStripSeparator.Size = new System.Drawing.Size(6, 23);
            this._toolStripSeparator.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
            // 
            // _ZoomInButton
            // 
            this._ZoomInButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ZoomInButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._ZoomInButton.Margin = new System.Windows.Forms.Padding(4);
            this._ZoomInButton.Name = "_ZoomInButton";
            this._ZoomInButton.Size = new System.Drawing.Size(23, 15);
            this._ZoomInButton.ToolTipText = "Zoom In";
            this._ZoomInButton.Click += new System.EventHandler(this.MapToolBar_Button_Click);
            // 
            // _ZoomOutButton
            // 
            this._ZoomOutButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ZoomOutButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._ZoomOutButton.Margin = new System.Windows.Forms.Padding(4);
            this._ZoomOutButton.Name = "_ZoomOutButton";
            this._ZoomOutButton.Size = new System.Drawing.Size(23, 15);
            this._ZoomOutButton.ToolTipText = "Zoom Out";
            this._ZoomOutButton.Click += new System.EventHandler(this.MapToolBar_Button_Click);
            // 
            // _ZoomToFullExtentButton
            // 
            this._ZoomToFullExtentButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ZoomToFullExtentButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._ZoomToFullExtentButton.Margin = new System.Windows.Forms.Padding(4);
            this._ZoomToFullExtentButton.Name = "_ZoomToFullExtentButton";
            this._ZoomToFullExtentButton.Size = new System.Drawing.Size(23, 15);
            this._ZoomToFullExtentButton.ToolTipText = "Zoom to Full Extent";
            this._ZoomToFullExtentButton.Click += new System.EventHandler(this.MapToolBar_Button_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 23);
            this.toolStripSeparator1.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
            // 
            // _ChangeMapBackgroundColorButton
            // 
            this._ChangeMapBackgroundColorButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ChangeMapBackgroundColorButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._ChangeMapBackgroundColorButton.Margin = new System.Windows.Forms.Padding(4);
            this._ChangeMapBackgroundColorButton.Name = "_ChangeMapBackgroundColorButton";
            this._ChangeMapBackgroundColorButton.Size = new System.Drawing.Size(23, 15);
            this._ChangeMapBackgroundColorButton.ToolTipText = "Change Map Background Color";
            this._ChangeMapBackgroundColorButton.Click += new System.EventHandler(this._ChangeMapBackgroundColorButton_Click);
            // 
            // _MapTooltip
            // 
            this._MapTooltip.AutoPopDelay = 10000;
            this._MapTooltip.InitialDelay = 500;
            this._MapTooltip.ReshowDelay = 100;
            // 
            // clonableToolStripMenuItem1
            // 
            this.clonableToolStripMenuItem1.Name = "clonableToolStripMenuItem1";
            this.clonableToolStripMenuItem1.Size = new System.Drawing.Size(32, 19);
            // 
            // RoadHistoryMapForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1372, 867);
            this.Controls.Add(this._TableLayoutPanel);
            this.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Icon = VELVATEC.Roadsoft.Road.Properties.Resources.roadhistory16_icon;
            this.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.Name = "RoadHistoryMapForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Road Rating History Map";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RoadMapRenderingForm_FormClosing);
            this._FlowLayoutPanel.ResumeLayout(false);
            this._FlowLayoutPanel.PerformLayout();
            this._FilterTableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this._MapToolStrip.ResumeLayout(false);
            this._MapToolStrip.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.ToolTip _MapTooltip;
        private System.Windows.Forms.FlowLayoutPanel _FlowLayoutPanel;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.TableLayoutPanel _FilterTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.ToolStrip _MapToolStrip;
        private System.Windows.Forms.ToolStripButton _PanButton;
        private System.Windows.Forms.ToolStripButton _ZoomButton;
        private System.Windows.Forms.ToolStripButton _ZoomExButton;
        private System.Windows.Forms.ToolStripSeparator _toolStripSeparator;
        private System.Windows.Forms.ToolStripButton _ZoomOutButton;
        private System.Windows.Forms.ToolStripButton _ZoomToFullExtentButton;
        private LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd _Viewer;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton _ChangeMapBackgroundColorButton;
        private System.Windows.Forms.ToolStripButton _ZoomInButton;
        private System.Windows.Forms.Button _ReportButton;
        private DALRINOR.WinForms.Controls.ClonableToolStripMenuItem clonableToolStripMenuItem1;
    }
}
