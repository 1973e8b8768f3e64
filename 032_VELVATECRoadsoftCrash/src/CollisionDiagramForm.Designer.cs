namespace VELVATEC.Roadsoft.Crash
{
    partial class CollisionDiagramForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent ()
        {
            components = new System.ComponentModel.Container();
            LorlaRel.RENNORIX.DRAROVEL_CSUnknownCoordinateSystem draroVel_CSUnknownCoordinateSystem1 = new LorlaRel.RENNORIX.DRAROVEL_CSUnknownCoordinateSystem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CollisionDiagramForm));
            _FlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            _CancelButton = new System.Windows.Forms.Button();
            _SummarizeAllButton = new System.Windows.Forms.Button();
            _ReportButton = new System.Windows.Forms.Button();
            _FilterTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            _AdvancedFilterButton = new System.Windows.Forms.Button();
            _ApplyButton = new System.Windows.Forms.Button();
            _CriteriaTextBox = new System.Windows.Forms.TextBox();
            _SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            label1 = new System.Windows.Forms.Label();
            _TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            _Viewer = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd();
            _MapToolStrip = new System.Windows.Forms.ToolStrip();
            _SelectButton = new System.Windows.Forms.ToolStripButton();
            _PanButton = new System.Windows.Forms.ToolStripButton();
            _ZoomButton = new System.Windows.Forms.ToolStripButton();
            _toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            _ZoomOutButton = new System.Windows.Forms.ToolStripButton();
            _ZoomToFullExtentButton = new System.Windows.Forms.ToolStripButton();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            _SymbolKeyButton = new System.Windows.Forms.ToolStripButton();
            toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            _ToggleFixedAndSummaryButton = new System.Windows.Forms.ToolStripButton();
            _UnknownButton = new System.Windows.Forms.ToolStripButton();
            ZoomToLegMenuButton = new System.Windows.Forms.ToolStripDropDownButton();
            toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            _PrintDiagramContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(components);
            _PrintAllLegsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            _PrintCurrentViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            clonableToolStripMenuItem1 = new DALRINOR.WinForms.Controls.ClonableToolStripMenuItem();
            _FlowLayoutPanel.SuspendLayout();
            _FilterTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_SmartPropertyGrid).BeginInit();
            _TableLayoutPanel.SuspendLayout();
            _MapToolStrip.SuspendLayout();
            _PrintDiagramContextMenuStrip.SuspendLayout();
            SuspendLayout();
            // 
            // _FlowLayoutPanel
            // 
            _FlowLayoutPanel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            _FlowLayoutPanel.AutoSize = true;
            _FlowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _TableLayoutPanel.SetColumnSpan(_FlowLayoutPanel, 4);
            _FlowLayoutPanel.Controls.Add(_CancelButton);
            _FlowLayoutPanel.Controls.Add(_SummarizeAllButton);
            _FlowLayoutPanel.Controls.Add(_ReportButton);
            _FlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            _FlowLayoutPanel.Location = new System.Drawing.Point(3, 967);
            _FlowLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            _FlowLayoutPanel.Name = "_FlowLayoutPanel";
            _FlowLayoutPanel.Size = new System.Drawing.Size(1155, 42);
            _FlowLayoutPanel.TabIndex = 29;
            _FlowLayoutPanel.WrapContents = false;
            // 
            // _CancelButton
            // 
            _CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            _CancelButton.Location = new System.Drawing.Point(1071, 4);
            _CancelButton.Margin = new System.Windows.Forms.Padding(1, 4, 1, 4);
            _CancelButton.Name = "_CancelButton";
            _CancelButton.Size = new System.Drawing.Size(83, 34);
            _CancelButton.TabIndex = 32;
            _CancelButton.Text = "&Close";
            _CancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            _CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            _CancelButton.UseVisualStyleBackColor = true;
            _CancelButton.Click += _CancelButton_Click;
            // 
            // _SummarizeAllButton
            // 
            _SummarizeAllButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            _SummarizeAllButton.AutoSize = true;
            _SummarizeAllButton.Location = new System.Drawing.Point(929, 4);
            _SummarizeAllButton.Margin = new System.Windows.Forms.Padding(1, 4, 1, 4);
            _SummarizeAllButton.Name = "_SummarizeAllButton";
            _SummarizeAllButton.Size = new System.Drawing.Size(140, 34);
            _SummarizeAllButton.TabIndex = 33;
            _SummarizeAllButton.Text = "&Summarize All";
            _SummarizeAllButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            _SummarizeAllButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            _SummarizeAllButton.UseVisualStyleBackColor = true;
            _SummarizeAllButton.Click += _SummarizeAllButton_Click;
            // 
            // _ReportButton
            // 
            _ReportButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            _ReportButton.AutoSize = true;
            _ReportButton.Location = new System.Drawing.Point(791, 4);
            _ReportButton.Margin = new System.Windows.Forms.Padding(1, 4, 1, 4);
            _ReportButton.Name = "_ReportButton";
            _ReportButton.Size = new System.Drawing.Size(136, 34);
            _ReportButton.TabIndex = 37;
            _ReportButton.Text = "&Print Diagram";
            _ReportButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            _ReportButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            _ReportButton.UseVisualStyleBackColor = true;
            _ReportButton.Click += _ReportButton_Click;
            // 
            // _FilterTableLayoutPanel
            // 
            _FilterTableLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
            _FilterTableLayoutPanel.ColumnCount = 2;
            _FilterTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            _FilterTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            _FilterTableLayoutPanel.Controls.Add(_AdvancedFilterButton, 0, 3);
            _FilterTableLayoutPanel.Controls.Add(_ApplyButton, 1, 0);
            _FilterTableLayoutPanel.Controls.Add(_CriteriaTextBox, 0, 4);
            _FilterTableLayoutPanel.Controls.Add(_SmartPropertyGrid, 0, 1);
            _FilterTableLayoutPanel.Controls.Add(label1, 0, 2);
            _FilterTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            _FilterTableLayoutPanel.Location = new System.Drawing.Point(3, 4);
            _FilterTableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            _FilterTableLayoutPanel.Name = "_FilterTableLayoutPanel";
            _FilterTableLayoutPanel.RowCount = 5;
            _TableLayoutPanel.SetRowSpan(_FilterTableLayoutPanel, 3);
            _FilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _FilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 22.5504F));
            _FilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _FilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _FilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66666F));
            _FilterTableLayoutPanel.Size = new System.Drawing.Size(284, 954);
            _FilterTableLayoutPanel.TabIndex = 1;
            // 
            // _AdvancedFilterButton
            // 
            _AdvancedFilterButton.AutoSize = true;
            _FilterTableLayoutPanel.SetColumnSpan(_AdvancedFilterButton, 2);
            _AdvancedFilterButton.Location = new System.Drawing.Point(1, 553);
            _AdvancedFilterButton.Margin = new System.Windows.Forms.Padding(1, 4, 1, 4);
            _AdvancedFilterButton.Name = "_AdvancedFilterButton";
            _AdvancedFilterButton.Size = new System.Drawing.Size(149, 34);
            _AdvancedFilterButton.TabIndex = 39;
            _AdvancedFilterButton.Text = "&Open Filter Builder";
            _AdvancedFilterButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            _AdvancedFilterButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            _AdvancedFilterButton.UseVisualStyleBackColor = true;
            _AdvancedFilterButton.Click += _AdvancedFilterButton_Click;
            // 
            // _ApplyButton
            // 
            _ApplyButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            _ApplyButton.AutoSize = true;
            _ApplyButton.Location = new System.Drawing.Point(200, 4);
            _ApplyButton.Margin = new System.Windows.Forms.Padding(1, 4, 1, 4);
            _ApplyButton.Name = "_ApplyButton";
            _ApplyButton.Size = new System.Drawing.Size(83, 31);
            _ApplyButton.TabIndex = 39;
            _ApplyButton.Text = "&Apply";
            _ApplyButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            _ApplyButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            _ApplyButton.UseVisualStyleBackColor = true;
            _ApplyButton.Click += _ApplyButton_Click;
            // 
            // _CriteriaTextBox
            // 
            _FilterTableLayoutPanel.SetColumnSpan(_CriteriaTextBox, 2);
            _CriteriaTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            _CriteriaTextBox.Location = new System.Drawing.Point(3, 595);
            _CriteriaTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            _CriteriaTextBox.Multiline = true;
            _CriteriaTextBox.Name = "_CriteriaTextBox";
            _CriteriaTextBox.ReadOnly = true;
            _CriteriaTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            _CriteriaTextBox.Size = new System.Drawing.Size(278, 355);
            _CriteriaTextBox.TabIndex = 38;
            // 
            // _SmartPropertyGrid
            // 
            _SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            _FilterTableLayoutPanel.SetColumnSpan(_SmartPropertyGrid, 2);
            _SmartPropertyGrid.CommentsHeight = 60;
            _SmartPropertyGrid.CommentsVisibility = true;
            _SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            _SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            _SmartPropertyGrid.DoubleClickCycleMode = VisualHint.SmartPropertyGrid.PropertyGrid.DoubleClickCycleModes.dccmPositiveOnly;
            _SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            _SmartPropertyGrid.LabelColumnWidthRatio = 0.33D;
            _SmartPropertyGrid.Location = new System.Drawing.Point(3, 43);
            _SmartPropertyGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            _SmartPropertyGrid.Name = "_SmartPropertyGrid";
            _SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.nkmCircular;
            _SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            _SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            _SmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            _SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            _SmartPropertyGrid.Size = new System.Drawing.Size(278, 483);
            _SmartPropertyGrid.TabIndex = 36;
            _SmartPropertyGrid.Text = "propertyGrid1";
            _SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.pttmLabelAndValue;
            _SmartPropertyGrid.PropertyChanged += _SmartPropertyGrid_PropertyChanged;

            // 
            // label1
            // 
            label1.AutoSize = true;
            _FilterTableLayoutPanel.SetColumnSpan(label1, 2);
            label1.Location = new System.Drawing.Point(3, 530);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(106, 19);
            label1.TabIndex = 40;
            label1.Text = "Advanced Filter:";
            // 
            // _TableLayoutPanel
            // 
            _TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _TableLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
            _TableLayoutPanel.ColumnCount = 4;
            _TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            _TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            _TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            _TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            _TableLayoutPanel.Controls.Add(_Viewer, 1, 1);
            _TableLayoutPanel.Controls.Add(_FlowLayoutPanel, 0, 3);
            _TableLayoutPanel.Controls.Add(_FilterTableLayoutPanel, 0, 0);
            _TableLayoutPanel.Controls.Add(_MapToolStrip, 1, 0);
            _TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            _TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            _TableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            _TableLayoutPanel.Name = "_TableLayoutPanel";
            _TableLayoutPanel.RowCount = 4;
            _TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 75F));
            _TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            _TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanel.Size = new System.Drawing.Size(1161, 1013);
            _TableLayoutPanel.TabIndex = 28;
            // 
            // _Viewer
            // 
            _Viewer.AllowDrop = true;
            _Viewer.BackColor = System.Drawing.SystemColors.Window;
            _Viewer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            _TableLayoutPanel.SetColumnSpan(_Viewer, 3);
            _Viewer.Copyright = "LorlaRel Developer Kernel. 10.42.0.15400  (c)2000-2016 LorlaRel. ALL RIGHTS RESERVED.";
            draroVel_CSUnknownCoordinateSystem1.DescriptionEx = null;
            draroVel_CSUnknownCoordinateSystem1.ReversedCoordinates = false;
            _Viewer.CS = draroVel_CSUnknownCoordinateSystem1;
            _Viewer.Cursor = System.Windows.Forms.Cursors.Default;
            _Viewer.CursorForDrag = System.Windows.Forms.Cursors.Default;
            _Viewer.CursorForEdit = System.Windows.Forms.Cursors.Default;
            _Viewer.CursorForSelect = System.Windows.Forms.Cursors.Default;
            _Viewer.CursorForUserDefined = System.Windows.Forms.Cursors.Default;
            _Viewer.CursorForZoom = System.Windows.Forms.Cursors.Default;
            _Viewer.CursorForZoomEx = System.Windows.Forms.Cursors.Default;
            _Viewer.Device = LorlaRel.RENNORIX.DRAROVEL_Device.DRAROVEL_Printer;
            _Viewer.Dock = System.Windows.Forms.DockStyle.Fill;
            _Viewer.FullPaint = true;
            _Viewer.Location = new System.Drawing.Point(293, 52);
            _Viewer.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            _Viewer.MultiUserMode = LorlaRel.RENNORIX.DRAROVEL_MultiUser.Default;
            _Viewer.Name = "_Viewer";
            _Viewer.PrinterModeForceBitmap = false;
            _Viewer.PrinterTileSize = 1024;
            _Viewer.PrintFooter = null;
            _Viewer.PrintFooterFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            _Viewer.PrintFooterFontColor = System.Drawing.SystemColors.WindowText;

            _Viewer.PrintSubtitle = null;
            _Viewer.PrintSubtitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            _Viewer.PrintSubtitleFontColor = System.Drawing.SystemColors.WindowText;
            _Viewer.PrintTitle = null;
            _Viewer.PrintTitleFont = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            _Viewer.PrintTitleFontColor = System.Drawing.SystemColors.WindowText;
            _Viewer.RotationAngle = 0;
            _TableLayoutPanel.SetRowSpan(_Viewer, 2);
            _Viewer.ScaleAsFloat = 1;
            _Viewer.ScaleAsText = "1:1";
            _Viewer.SelectionColor = System.Drawing.Color.White;
            _Viewer.SelectionPattern = null;

            _Viewer.Size = new System.Drawing.Size(865, 906);
            _Viewer.TabIndex = 27;
            _Viewer.TemporaryScaleInternal = 0;
            _Viewer.View3D = false;
            _Viewer.ViewportOffset = new System.Drawing.Point(0, 0);
            _Viewer.Zoom = 0;
            _Viewer.ZoomEx = 0;
            _Viewer.MouseDown += _Viewer_MouseDown;
            // 
            // _MapToolStrip
            // 

            _TableLayoutPanel.SetColumnSpan(_MapToolStrip, 3);
            _MapToolStrip.Dock = System.Windows.Forms.DockStyle.Fill;
            _MapToolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            _MapToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { _SelectButton, _PanButton, _ZoomButton, _toolStripSeparator, _ZoomOutButton, _ZoomToFullExtentButton, toolStripSeparator1, _SymbolKeyButton, toolStripSeparator3, _ToggleFixedAndSummaryButton, _UnknownButton, ZoomToLegMenuButton, toolStripButton1 });
            _MapToolStrip.Location = new System.Drawing.Point(290, 0);
            _MapToolStrip.Name = "_MapToolStrip";
            _MapToolStrip.Padding = new System.Windows.Forms.Padding(1);
            _MapToolStrip.Size = new System.Drawing.Size(871, 48);
            _MapToolStrip.Stretch = true;
            _MapToolStrip.TabIndex = 9;
            _MapToolStrip.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
            // 
            // _SelectButton
            // 
            _SelectButton.Checked = true;
            _SelectButton.CheckState = System.Windows.Forms.CheckState.Checked;
            _SelectButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            _SelectButton.Margin = new System.Windows.Forms.Padding(4);
            _SelectButton.Name = "_SelectButton";
            _SelectButton.Size = new System.Drawing.Size(36, 38);
            _SelectButton.ToolTipText = "Select Features";
            _SelectButton.Click += MapToolBar_Button_Click;
            // 
            // _PanButton
            // 
            _PanButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            _PanButton.Margin = new System.Windows.Forms.Padding(4);
            _PanButton.Name = "_PanButton";
            _PanButton.Size = new System.Drawing.Size(36, 38);
            _PanButton.ToolTipText = "Pan";
            _PanButton.Click += MapToolBar_Button_Click;
            // 
            // _ZoomButton
            // 
            _ZoomButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            _ZoomButton.Margin = new System.Windows.Forms.Padding(4);
            _ZoomButton.Name = "_ZoomButton";
            _ZoomButton.Size = new System.Drawing.Size(36, 38);
            _ZoomButton.ToolTipText = "Zoom to Target";
            _ZoomButton.Click += MapToolBar_Button_Click;
            // 
            // _toolStripSeparator
            // 
            _toolStripSeparator.Name = "_toolStripSeparator";
            _toolStripSeparator.Size = new System.Drawing.Size(6, 46);
            _toolStripSeparator.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
            // 
            // _ZoomOutButton
            // 
            _ZoomOutButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            _ZoomOutButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            _ZoomOutButton.Margin = new System.Windows.Forms.Padding(4);
            _ZoomOutButton.Name = "_ZoomOutButton";
            _ZoomOutButton.Size = new System.Drawing.Size(36, 38);
            _ZoomOutButton.ToolTipText = "Zoom Out";
            _ZoomOutButton.Click += MapToolBar_Button_Click;
            // 
            // _ZoomToFullExtentButton
            // 
            _ZoomToFullExtentButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            _ZoomToFullExtentButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            _ZoomToFullExtentButton.Margin = new System.Windows.Forms.Padding(4);
            _ZoomToFullExtentButton.Name = "_ZoomToFullExtentButton";
            _ZoomToFullExtentButton.Size = new System.Drawing.Size(36, 38);
            _ZoomToFullExtentButton.ToolTipText = "Zoom to Full Extent";
            _ZoomToFullExtentButton.Click += MapToolBar_Button_Click;
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(6, 46);
            toolStripSeparator1.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
            // 
            // _SymbolKeyButton
            // 
            _SymbolKeyButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            _SymbolKeyButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            _SymbolKeyButton.Margin = new System.Windows.Forms.Padding(4);
            _SymbolKeyButton.Name = "_SymbolKeyButton";
            _SymbolKeyButton.Size = new System.Drawing.Size(36, 38);
            _SymbolKeyButton.Text = "Symbol Key";
            _SymbolKeyButton.Click += _SymbolKeyButton_Click;
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new System.Drawing.Size(6, 46);
            toolStripSeparator3.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
            // 
            // _ToggleFixedAndSummaryButton
            // 
            _ToggleFixedAndSummaryButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            _ToggleFixedAndSummaryButton.Margin = new System.Windows.Forms.Padding(4);
            _ToggleFixedAndSummaryButton.Name = "_ToggleFixedAndSummaryButton";
            _ToggleFixedAndSummaryButton.Size = new System.Drawing.Size(132, 38);
            _ToggleFixedAndSummaryButton.Text = "Toggle Incoming";
            _ToggleFixedAndSummaryButton.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            _ToggleFixedAndSummaryButton.Click += MapToolBar_Button_Click;
            // 
            // _UnknownButton
            // 
            _UnknownButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            _UnknownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            _UnknownButton.Margin = new System.Windows.Forms.Padding(4);
            _UnknownButton.Name = "_UnknownButton";
            _UnknownButton.Size = new System.Drawing.Size(94, 38);
            _UnknownButton.Text = "Unknown";
            _UnknownButton.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            _UnknownButton.Click += _UnknownButton_Click;
            // 
            // ZoomToLegMenuButton
            // 
            ZoomToLegMenuButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            ZoomToLegMenuButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            ZoomToLegMenuButton.Name = "ZoomToLegMenuButton";
            ZoomToLegMenuButton.Size = new System.Drawing.Size(36, 43);
            ZoomToLegMenuButton.Text = "Zoom to Target";
            ZoomToLegMenuButton.ToolTipText = "Zoom to Target";
            // 
            // toolStripButton1
            // 
            toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButton1.Name = "toolStripButton1";
            toolStripButton1.Size = new System.Drawing.Size(36, 43);
            toolStripButton1.Text = "toolStripButton1";
            toolStripButton1.Visible = false;


            _PrintDiagramContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { _PrintAllLegsToolStripMenuItem, _PrintCurrentViewToolStripMenuItem });
            _PrintDiagramContextMenuStrip.Name = "_PrintDiagramContextMenuStrip";
            _PrintDiagramContextMenuStrip.Size = new System.Drawing.Size(171, 48);
            // 
            // _PrintAllLegsToolStripMenuItem
            // 
            _PrintAllLegsToolStripMenuItem.Name = "_PrintAllLegsToolStripMenuItem";
            _PrintAllLegsToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            _PrintAllLegsToolStripMenuItem.Text = "Print All Legs";
            _PrintAllLegsToolStripMenuItem.Click += _PrintAllLegsToolStripMenuItem_Click;
            // 
            // _PrintCurrentViewToolStripMenuItem
            // 
            _PrintCurrentViewToolStripMenuItem.Name = "_PrintCurrentViewToolStripMenuItem";
            _PrintCurrentViewToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            _PrintCurrentViewToolStripMenuItem.Text = "Print Current View";
            _PrintCurrentViewToolStripMenuItem.Click += _PrintCurrentViewToolStripMenuItem_Click;
            // 
            // clonableToolStripMenuItem1
            // 
            clonableToolStripMenuItem1.Name = "clonableToolStripMenuItem1";
            clonableToolStripMenuItem1.Size = new System.Drawing.Size(32, 19);
            // 
            // CollisionDiagramForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1161, 1013);
            Controls.Add(_TableLayoutPanel);
            Icon = Properties.Resources.Crash_32x32_icon;
            Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            Name = "CollisionDiagramForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Collision Diagram";
            FormClosing += CollisionDiagramForm_FormClosing;
            Shown += CollisionDiagramForm_Shown;
            _FlowLayoutPanel.ResumeLayout(false);
            _FlowLayoutPanel.PerformLayout();
            _FilterTableLayoutPanel.ResumeLayout(false);
            _FilterTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)_SmartPropertyGrid).EndInit();
            _TableLayoutPanel.ResumeLayout(false);
            _TableLayoutPanel.PerformLayout();
            _MapToolStrip.ResumeLayout(false);
            _MapToolStrip.PerformLayout();
            _PrintDiagramContextMenuStrip.ResumeLayout(false);
            ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.FlowLayoutPanel _FlowLayoutPanel;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Button _SummarizeAllButton;
        private System.Windows.Forms.TableLayoutPanel _FilterTableLayoutPanel;
        private System.Windows.Forms.Button _ApplyButton;
        private System.Windows.Forms.Button _AdvancedFilterButton;
        private System.Windows.Forms.TextBox _CriteriaTextBox;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.ToolStrip _MapToolStrip;
        private System.Windows.Forms.ToolStripButton _SelectButton;
        private System.Windows.Forms.ToolStripButton _PanButton;
        private System.Windows.Forms.ToolStripButton _ZoomButton;
        private System.Windows.Forms.ToolStripSeparator _toolStripSeparator;
        private System.Windows.Forms.ToolStripButton _ZoomOutButton;
        private System.Windows.Forms.ToolStripButton _ZoomToFullExtentButton;
        private LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd _Viewer;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton _ToggleFixedAndSummaryButton;
        private System.Windows.Forms.ToolStripButton _UnknownButton;
        private System.Windows.Forms.ToolStripButton _SymbolKeyButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.Button _ReportButton;
        private System.Windows.Forms.ContextMenuStrip _PrintDiagramContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _PrintAllLegsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _PrintCurrentViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton ZoomToLegMenuButton;
        private DALRINOR.WinForms.Controls.ClonableToolStripMenuItem clonableToolStripMenuItem1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.Label label1;
    }
}
