using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;

using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using WeifenLuo.WinFormsUI.Docking;

using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM;

namespace VELVATEC.Roadsoft.Road
{
    partial class ProjectSegmentMapForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DockPanel _DockPanel;
        private TableLayoutPanel _RootTableLayoutPanel;
        private DRAROVEL_ViewerWnd _Viewer;
        private TableLayoutPanel _TableLayoutPanelGrid;
        private DataGridView _SegmentDataGridView;
        private ToolStrip _ToolStrip;
        private ToolStripButton _PanToolStripButton;
        private ToolStripButton _ZoomExToolStripButton;
        private ToolStripButton _ZoomToolStripButton;
        private ToolStripSeparator _ToolStripSeparator1;
        private ToolStripButton _ToolStripZoomOutButton;
        private ToolStripButton _ZoomSelectionToolStripButton;
        private ToolStripButton _ResegmentToolStripButton;
        private ToolStripButton _ToolStripZoomInButton;

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                try
                {
                    this.RoadLayer = null;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to dispose of the Road layer copy: "
                        + ex.ToHumanReadableString(),
                        this.GetType().Name);
                }
                try
                {
                    this.ViewManager = null;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to unhooking from the ViewManager: "
                        + ex.ToHumanReadableString(),
                        this.GetType().Name);
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DRAROVEL_CSUnknownCoordinateSystem drarovel_cSUnknownCoordinateSystem1 = new DRAROVEL_CSUnknownCoordinateSystem();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ProjectSegmentMapForm));
            this._DockPanel = new DockPanel();
            this._RootTableLayoutPanel = new TableLayoutPanel();
            this._Viewer = new DRAROVEL_ViewerWnd();
            this._ToolStrip = new ToolStrip();
            this._PanToolStripButton = new ToolStripButton();
            this._ZoomExToolStripButton = new ToolStripButton();
            this._ZoomToolStripButton = new ToolStripButton();
            this._ToolStripSeparator1 = new ToolStripSeparator();
            this._ToolStripZoomOutButton = new ToolStripButton();
            this._ZoomSelectionToolStripButton = new ToolStripButton();
            this._ResegmentToolStripButton = new ToolStripButton();
            this._TableLayoutPanelGrid = new TableLayoutPanel();
            this._SegmentDataGridView = new DataGridView();
            this._ToolStripZoomInButton = new ToolStripButton();
            this._RootTableLayoutPanel.SuspendLayout();
            this._ToolStrip.SuspendLayout();
            this._TableLayoutPanelGrid.SuspendLayout();
            ((ISupportInitialize)(this._SegmentDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // _DockPanel
            // 
            this._DockPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._DockPanel.Dock = DockStyle.Fill;
            this._DockPanel.DockBackColor = SystemColors.Control;
            this._DockPanel.DockBottomPortion = 0.2D;
            this._DockPanel.DockRightPortion = 0.3D;
            this._DockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
            this._DockPanel.Location = new Point(0, 0);
            this._DockPanel.Margin = new Padding(3, 4, 3, 4);
            this._DockPanel.Name = "_DockPanel";
            this._DockPanel.Size = new Size(595, 732);
            this._DockPanel.TabIndex = 11;
            // 
            // _RootTableLayoutPanel
            // 
            this._RootTableLayoutPanel.ColumnCount = 1;
            this._RootTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this._RootTableLayoutPanel.Controls.Add(this._Viewer, 0, 1);
            this._RootTableLayoutPanel.Controls.Add(this._ToolStrip, 0, 0);
            this._RootTableLayoutPanel.Controls.Add(this._TableLayoutPanelGrid, 0, 2);
            this._RootTableLayoutPanel.Dock = DockStyle.Fill;
            this._RootTableLayoutPanel.Location = new Point(0, 0);
            this._RootTableLayoutPanel.Margin = new Padding(3, 4, 3, 4);
            this._RootTableLayoutPanel.Name = "_RootTableLayoutPanel";
            this._RootTableLayoutPanel.RowCount = 3;
            this._RootTableLayoutPanel.RowStyles.Add(new RowStyle());
            this._RootTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 67F));
            this._RootTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 33F));
            this._RootTableLayoutPanel.Size = new Size(595, 732);
            this._RootTableLayoutPanel.TabIndex = 12;
            // 
            // _Viewer
            // 
            this._Viewer.BackColor = Color.PapayaWhip;
            this._Viewer.BorderStyle = BorderStyle.Fixed3D;
            this._Viewer.Copyright = "LorlaRel Developer Kernel. 10.42.0.15400  (c)2000-2026 LorlaRel. ALL RIGHTS RESERVED.";
            drarovel_cSUnknownCoordinateSystem1.DescriptionEx = null;
            drarovel_cSUnknownCoordinateSystem1.ReversedCoordinates = false;
            this._Viewer.CS = drarovel_cSUnknownCoordinateSystem1;
            this._Viewer.Cursor = Cursors.Default;
            this._Viewer.CursorForDrag = Cursors.Default;
            this._Viewer.CursorForEdit = Cursors.Default;
            this._Viewer.CursorForSelect = Cursors.Default;
            this._Viewer.CursorForUserDefined = Cursors.Default;
            this._Viewer.CursorForZoom = Cursors.Default;
            this._Viewer.CursorForZoomEx = Cursors.Default;
            this._Viewer.Device = DRAROVEL_Device.FastGDI;
            this._Viewer.Dock = DockStyle.Fill;
            this._Viewer.FullPaint = true;
            this._Viewer.Location = new Point(3, 43);
            this._Viewer.Margin = new Padding(3, 4, 3, 4);
            this._Viewer.MultiUserMode = DRAROVEL_MultiUser.Default;
            this._Viewer.Name = "_Viewer";
            this._Viewer.PrinterModeForceBitmap = false;
            this._Viewer.PrinterTileSize = 2700;
            this._Viewer.PrintFooter = null;
            this._Viewer.PrintFooterFont = new Font("Arial", 10F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this._Viewer.PrintFooterFontColor = SystemColors.WindowText;
            this._Viewer.PrintSubtitle = null;
            this._Viewer.PrintSubtitleFont = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            this._Viewer.PrintSubtitleFontColor = SystemColors.WindowText;
            this._Viewer.PrintTitle = null;
            this._Viewer.PrintTitleFont = new Font("Arial", 18F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            this._Viewer.PrintTitleFontColor = SystemColors.WindowText;
            this._Viewer.RotationAngle = 0D;
            this._Viewer.ScaleAsFloat = 1D;
            this._Viewer.ScaleAsText = "1:1";
            this._Viewer.SelectionColor = Color.Yellow;
            this._Viewer.SelectionPattern = ((Bitmap)(resources.GetObject("_Viewer.SelectionPattern")));
            this._Viewer.Size = new Size(589, 456);
            this._Viewer.TabIndex = 8;
            this._Viewer.TemporaryScaleInternal = 0D;
            this._Viewer.View3D = false;
            this._Viewer.ViewportOffset = new Point(0, 0);
            this._Viewer.ZoomEx = 15.047123889803848D;
            this._Viewer.MouseUp += _Viewer_MouseUp;
            // 
            // _ToolStrip
            // 
            this._ToolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this._ToolStrip.ImageScalingSize = new Size(32, 32);
            this._ToolStrip.Items.AddRange(new ToolStripItem[] {
            this._PanToolStripButton,
            this._ZoomToolStripButton,
            this._ZoomExToolStripButton,
            this._ToolStripSeparator1,
            this._ToolStripZoomInButton,
            this._ToolStripZoomOutButton,
            this._ZoomSelectionToolStripButton,
            this._ResegmentToolStripButton});
            this._ToolStrip.Location = new Point(0, 0);
            this._ToolStrip.Name = "_ToolStrip";
            this._ToolStrip.Size = new Size(595, 39);
            this._ToolStrip.TabIndex = 6;
            this._ToolStrip.Text = "toolStrip1";
            // 
            // _PanToolStripButton
            // 
            this._PanToolStripButton.CheckOnClick = true;
            this._PanToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._PanToolStripButton.ImageTransparentColor = Color.Magenta;
            this._PanToolStripButton.Name = "_PanToolStripButton";
            this._PanToolStripButton.Size = new Size(36, 36);
            this._PanToolStripButton.Text = "Pan";
            this._PanToolStripButton.Click += _ToolStripButton_Click;
            // 
            // _ZoomExToolStripButton
            // 
            this._ZoomExToolStripButton.CheckOnClick = true;
            this._ZoomExToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._ZoomExToolStripButton.ImageTransparentColor = Color.Magenta;
            this._ZoomExToolStripButton.Name = "_ZoomExToolStripButton";
            this._ZoomExToolStripButton.Size = new Size(36, 36);
            this._ZoomExToolStripButton.Text = "Drag to Zoom";
            this._ZoomExToolStripButton.Click += _ToolStripButton_Click;
            // 
            // _ZoomToolStripButton
            // 
            this._ZoomToolStripButton.CheckOnClick = true;
            this._ZoomToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._ZoomToolStripButton.ImageTransparentColor = Color.Magenta;
            this._ZoomToolStripButton.Name = "_ZoomToolStripButton";
            this._ZoomToolStripButton.Size = new Size(36, 36);
            this._ZoomToolStripButton.Text = "Zoom to Target";
            this._ZoomToolStripButton.Click += _ToolStripButton_Click;
            // 
            // _ToolStripSeparator1
            // 
            this._ToolStripSeparator1.Name = "_ToolStripSeparator1";
            this._ToolStripSeparator1.Size = new Size(6, 39);
            // 
            // _ToolStripZoomOutButton
            // 
            this._ToolStripZoomOutButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._ToolStripZoomOutButton.ImageTransparentColor = Color.Magenta;
            this._ToolStripZoomOutButton.Name = "_ToolStripZoomOutButton";
            this._ToolStripZoomOutButton.Size = new Size(36, 36);
            this._ToolStripZoomOutButton.Text = "Zoom Out";
            this._ToolStripZoomOutButton.Click += _ToolStripButton_Click;
            // 
            // _ZoomSelectionToolStripButton
            // 
            this._ZoomSelectionToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._ZoomSelectionToolStripButton.ImageTransparentColor = Color.Magenta;
            this._ZoomSelectionToolStripButton.Name = "_ZoomSelectionToolStripButton";
            this._ZoomSelectionToolStripButton.Size = new Size(36, 36);
            this._ZoomSelectionToolStripButton.Text = "Zoom to Selection";
            this._ZoomSelectionToolStripButton.Click += _ToolStripButton_Click;
            // 
            // _ResegmentToolStripButton
            // 
            this._ResegmentToolStripButton.Alignment = ToolStripItemAlignment.Right;
            this._ResegmentToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            this._ResegmentToolStripButton.ImageTransparentColor = Color.Magenta;
            this._ResegmentToolStripButton.Name = "_SaveSegmentsToolStripButton1";
            this._ResegmentToolStripButton.Size = new Size(100, 36);
            this._ResegmentToolStripButton.Text = "Edit Segments";
            this._ResegmentToolStripButton.ToolTipText = "Edit segments for project";
            this._ResegmentToolStripButton.Click += Resegment_MenuItem_Click;
            // 
            // _TableLayoutPanelGrid
            // 
            this._TableLayoutPanelGrid.BackColor = SystemColors.Control;
            this._TableLayoutPanelGrid.ColumnCount = 1;
            this._TableLayoutPanelGrid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this._TableLayoutPanelGrid.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 23F));
            this._TableLayoutPanelGrid.Controls.Add(this._SegmentDataGridView, 0, 1);
            this._TableLayoutPanelGrid.Dock = DockStyle.Fill;
            this._TableLayoutPanelGrid.Location = new Point(3, 507);
            this._TableLayoutPanelGrid.Margin = new Padding(3, 4, 3, 4);
            this._TableLayoutPanelGrid.Name = "_TableLayoutPanelGrid";
            this._TableLayoutPanelGrid.RowCount = 2;
            this._TableLayoutPanelGrid.RowStyles.Add(new RowStyle());
            this._TableLayoutPanelGrid.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this._TableLayoutPanelGrid.Size = new Size(589, 221);
            this._TableLayoutPanelGrid.TabIndex = 9;
            // 
            // _SegmentDataGridView
            // 
            this._SegmentDataGridView.AllowUserToAddRows = false;
            this._SegmentDataGridView.AllowUserToDeleteRows = false;
            this._SegmentDataGridView.AllowUserToResizeRows = false;
            this._SegmentDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._SegmentDataGridView.Dock = DockStyle.Fill;
            this._SegmentDataGridView.EditMode = DataGridViewEditMode.EditProgrammatically;
            this._SegmentDataGridView.Location = new Point(3, 4);
            this._SegmentDataGridView.Margin = new Padding(3, 4, 3, 4);
            this._SegmentDataGridView.Name = "_SegmentDataGridView";
            this._SegmentDataGridView.ReadOnly = true;
            this._SegmentDataGridView.RowHeadersVisible = false;
            this._SegmentDataGridView.MultiSelect = false;
            this._SegmentDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this._SegmentDataGridView.Size = new Size(583, 213);
            this._SegmentDataGridView.TabIndex = 8;
            this._SegmentDataGridView.CellFormatting += _SegmentDataGridView_CellFormatting;
            this._SegmentDataGridView.SelectionChanged += _SegmentDataGridView_SelectionChanged;
            // 
            // _ToolStripZoomInButton
            // 
            this._ToolStripZoomInButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._ToolStripZoomInButton.ImageTransparentColor = Color.Magenta;
            this._ToolStripZoomInButton.Name = "_ToolStripZoomInButton";
            this._ToolStripZoomInButton.Size = new Size(36, 36);
            this._ToolStripZoomInButton.Text = "Zoom In";
            this._ToolStripZoomInButton.ToolTipText = "Zoom In";
            this._ToolStripZoomInButton.Click += _ToolStripButton_Click;
            // 
            // ProjectSegmentMapForm
            // 
            this.AutoScaleDimensions = new SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(595, 732);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this._RootTableLayoutPanel);
            this.Controls.Add(this._DockPanel);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "ProjectSegmentMapForm";
            this.Text = "Road Segments";
            this.Load += ProjectSegmentMapForm_Load;
            this.Shown += ProjectSegmentMapForm_Shown;
            this.KeyDown += _Form_KeyDown;
            this.KeyUp += _Form_KeyUp;
            this._RootTableLayoutPanel.ResumeLayout(false);
            this._RootTableLayoutPanel.PerformLayout();
            this._ToolStrip.ResumeLayout(false);
            this._ToolStrip.PerformLayout();
            this._TableLayoutPanelGrid.ResumeLayout(false);
            ((ISupportInitialize)(this._SegmentDataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
