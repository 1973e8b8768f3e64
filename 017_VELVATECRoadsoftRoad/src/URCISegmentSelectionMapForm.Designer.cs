using System.Diagnostics.CodeAnalysis;

namespace VELVATEC.Roadsoft.Road
{
    [SuppressMessage("ReSharper", "StringLiteralTypo")]
    internal partial class URCISegmentSelectionMapForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            LorlaRel.RENNORIX.DRAROVEL_CSUnknownCoordinateSystem _LorlaRelCoordinateSystem1 = new LorlaRel.RENNORIX.DRAROVEL_CSUnknownCoordinateSystem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(URCISegmentSelectionMapForm));
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._NetworkViewerWnd = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd();
            this._SelectionContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.saveSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._ToolStrip = new System.Windows.Forms.ToolStrip();
            this._ToolStripAddSegmentsButton = new System.Windows.Forms.ToolStripButton();
            this._ToolStripPanButton = new System.Windows.Forms.ToolStripButton();
            this._ToolStripZoomButton = new System.Windows.Forms.ToolStripButton();
            this._ToolStripZoomExButton = new System.Windows.Forms.ToolStripButton();
            this._ToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._ToolStripZoomSelectionButton = new System.Windows.Forms.ToolStripButton();
            this._ToolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this._ToolStripSaveSegButton = new System.Windows.Forms.ToolStripButton();
            this._ToolStripAddStationButton = new System.Windows.Forms.ToolStripButton();
            this._TableLayoutPanel.SuspendLayout();
            this._SelectionContextMenu.SuspendLayout();
            this._ToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 1;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.Controls.Add(this._NetworkViewerWnd, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._ToolStrip, 0, 0);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 3;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(510, 541);
            this._TableLayoutPanel.TabIndex = 6;
            // 
            // _NetworkViewerWnd
            // 
            this._NetworkViewerWnd.BackColor = System.Drawing.Color.PapayaWhip;
            this._NetworkViewerWnd.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._NetworkViewerWnd.ContextMenuStrip = this._SelectionContextMenu;
            this._NetworkViewerWnd.Copyright = "LorlaRel Developer Kernel. 10.4.0.10758  (c)1997-2000 Tatuk, 2000-2012 LorlaRel. " +
    "All Rights Reserved.";
            _LorlaRelCoordinateSystem1.DescriptionEx = null;
            _LorlaRelCoordinateSystem1.ReversedCoordinates = false;
            this._NetworkViewerWnd.CS = _LorlaRelCoordinateSystem1;
            this._NetworkViewerWnd.Cursor = System.Windows.Forms.Cursors.Default;
            this._NetworkViewerWnd.CursorForDrag = System.Windows.Forms.Cursors.Default;
            this._NetworkViewerWnd.CursorForEdit = System.Windows.Forms.Cursors.Default;
            this._NetworkViewerWnd.CursorForSelect = System.Windows.Forms.Cursors.Default;
            this._NetworkViewerWnd.CursorForUserDefined = System.Windows.Forms.Cursors.Default;
            this._NetworkViewerWnd.CursorForZoom = System.Windows.Forms.Cursors.Default;
            this._NetworkViewerWnd.CursorForZoomEx = System.Windows.Forms.Cursors.Default;
            this._NetworkViewerWnd.Device = LorlaRel.RENNORIX.DRAROVEL_Device.GDI;
            this._NetworkViewerWnd.Dock = System.Windows.Forms.DockStyle.Fill;
            this._NetworkViewerWnd.FullPaint = true;
            this._NetworkViewerWnd.Location = new System.Drawing.Point(3, 42);
            this._NetworkViewerWnd.MultiUserMode = LorlaRel.RENNORIX.DRAROVEL_MultiUser.Default;
            this._NetworkViewerWnd.Name = "_NetworkViewerWnd";
            this._NetworkViewerWnd.PrinterModeForceBitmap = false;
            this._NetworkViewerWnd.PrinterTileSize = 2700;
            this._NetworkViewerWnd.PrintFooter = null;
            this._NetworkViewerWnd.PrintFooterFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._NetworkViewerWnd.PrintFooterFontColor = System.Drawing.SystemColors.WindowText;
            this._NetworkViewerWnd.PrintSubtitle = null;
            this._NetworkViewerWnd.PrintSubtitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._NetworkViewerWnd.PrintSubtitleFontColor = System.Drawing.SystemColors.WindowText;
            this._NetworkViewerWnd.PrintTitle = null;
            this._NetworkViewerWnd.PrintTitleFont = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._NetworkViewerWnd.PrintTitleFontColor = System.Drawing.SystemColors.WindowText;
            this._NetworkViewerWnd.RotationAngle = 0D;
            this._NetworkViewerWnd.ScaleAsFloat = 1D;
            this._NetworkViewerWnd.ScaleAsText = "1:1";
            this._NetworkViewerWnd.SelectionColor = System.Drawing.Color.Yellow;
            this._NetworkViewerWnd.SelectionPattern = ((System.Drawing.Bitmap)(resources.GetObject("_NetworkViewerWnd.SelectionPattern")));
            this._NetworkViewerWnd.Size = new System.Drawing.Size(504, 496);
            this._NetworkViewerWnd.TabIndex = 8;
            this._NetworkViewerWnd.TemporaryScaleInternal = 0D;
            this._NetworkViewerWnd.View3D = false;
            this._NetworkViewerWnd.ViewportOffset = new System.Drawing.Point(0, 0);
            this._NetworkViewerWnd.ZoomEx = 15.047123889803848D;
            this._NetworkViewerWnd.KeyDownEx += new System.Windows.Forms.KeyEventHandler(this._Invoker_KeyDown);
            this._NetworkViewerWnd.KeyUpEx += new System.Windows.Forms.KeyEventHandler(this._Invoker_KeyUp);
            // 
            // _SelectionContextMenu
            // 
            this._SelectionContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveSelectionToolStripMenuItem});
            this._SelectionContextMenu.Name = "_SelectionContextMenu";
            this._SelectionContextMenu.Size = new System.Drawing.Size(271, 26);
            // 
            // saveSelectionToolStripMenuItem
            // 
            this.saveSelectionToolStripMenuItem.Name = "saveSelectionToolStripMenuItem";
            this.saveSelectionToolStripMenuItem.Size = new System.Drawing.Size(270, 22);
            this.saveSelectionToolStripMenuItem.Text = "Save Selection as Applies To Network";
            this.saveSelectionToolStripMenuItem.Click += new System.EventHandler(this.saveSelectionToolStripMenuItem_Click);
            // 
            // _ToolStrip
            // 
            this._ToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._ToolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this._ToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ToolStripAddSegmentsButton,
            this._ToolStripPanButton,
            this._ToolStripZoomButton,
            this._ToolStripZoomExButton,
            this._ToolStripSeparator1,
            this._ToolStripZoomSelectionButton,
            this._ToolStripSeparator2,
            this._ToolStripSaveSegButton,
            this._ToolStripAddStationButton});
            this._ToolStrip.Location = new System.Drawing.Point(0, 0);
            this._ToolStrip.Name = "_ToolStrip";
            this._ToolStrip.Size = new System.Drawing.Size(510, 39);
            this._ToolStrip.TabIndex = 6;
            this._ToolStrip.Text = "toolStrip1";
            // 
            // _ToolStripAddSegmentsButton
            // 
            this._ToolStripAddSegmentsButton.CheckOnClick = true;
            this._ToolStripAddSegmentsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ToolStripAddSegmentsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._ToolStripAddSegmentsButton.Name = "_ToolStripAddSegmentsButton";
            this._ToolStripAddSegmentsButton.Size = new System.Drawing.Size(36, 36);
            this._ToolStripAddSegmentsButton.Text = "Add/Edit Road Segments";
            this._ToolStripAddSegmentsButton.Click += new System.EventHandler(this._ToolStripButton_Click);
            // 
            // _ToolStripPanButton
            // 
            this._ToolStripPanButton.CheckOnClick = true;
            this._ToolStripPanButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ToolStripPanButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._ToolStripPanButton.Name = "_ToolStripPanButton";
            this._ToolStripPanButton.Size = new System.Drawing.Size(36, 36);
            this._ToolStripPanButton.Text = "Pan";
            this._ToolStripPanButton.Click += new System.EventHandler(this._ToolStripButton_Click);
            // 
            // _ToolStripZoomButton
            // 
            this._ToolStripZoomButton.CheckOnClick = true;
            this._ToolStripZoomButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ToolStripZoomButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._ToolStripZoomButton.Name = "_ToolStripZoomButton";
            this._ToolStripZoomButton.Size = new System.Drawing.Size(36, 36);
            this._ToolStripZoomButton.Text = "Zoom to Target";
            this._ToolStripZoomButton.Click += new System.EventHandler(this._ToolStripButton_Click);
            // 
            // _ToolStripZoomExButton
            // 
            this._ToolStripZoomExButton.CheckOnClick = true;
            this._ToolStripZoomExButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ToolStripZoomExButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._ToolStripZoomExButton.Name = "_ToolStripZoomExButton";
            this._ToolStripZoomExButton.Size = new System.Drawing.Size(36, 36);
            this._ToolStripZoomExButton.Text = "Zoom (extended)";
            this._ToolStripZoomExButton.Click += new System.EventHandler(this._ToolStripButton_Click);
            // 
            // _ToolStripSeparator1
            // 
            this._ToolStripSeparator1.Name = "_ToolStripSeparator1";
            this._ToolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // _ToolStripZoomSelectionButton
            // 
            this._ToolStripZoomSelectionButton.Name = "_ToolStripZoomSelectionButton";
            this._ToolStripZoomSelectionButton.Size = new System.Drawing.Size(36, 36);
            // 
            // _ToolStripSeparator2
            // 
            this._ToolStripSeparator2.Name = "_ToolStripSeparator2";
            this._ToolStripSeparator2.Size = new System.Drawing.Size(6, 39);
            // 
            // _ToolStripSaveSegButton
            // 
            this._ToolStripSaveSegButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ToolStripSaveSegButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._ToolStripSaveSegButton.Name = "_ToolStripSaveSegButton";
            this._ToolStripSaveSegButton.Size = new System.Drawing.Size(36, 36);
            this._ToolStripSaveSegButton.Text = "toolStripButton1";
            this._ToolStripSaveSegButton.ToolTipText = "Save selected segments as the Applies To Network.";
            this._ToolStripSaveSegButton.Click += new System.EventHandler(this.saveSelectionToolStripMenuItem_Click);
            // 
            // _ToolStripAddStationButton
            // 
            this._ToolStripAddStationButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ToolStripAddStationButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._ToolStripAddStationButton.Name = "_ToolStripAddStationButton";
            this._ToolStripAddStationButton.Size = new System.Drawing.Size(36, 36);
            this._ToolStripAddStationButton.Text = "Add New URCI Sample";
            this._ToolStripAddStationButton.Visible = false;
            this._ToolStripAddStationButton.Click += new System.EventHandler(this._ToolStripButton_Click);
            // 
            // URCISegmentSelectionMapForm
            // 
            this.AutoHidePortion = 0.99D;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(510, 541);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = global::VELVATEC.Roadsoft.Road.Properties.Resources.road_icon;
            this.Name = "URCISegmentSelectionMapForm";
            this.Text = "URCI Road Segments";
            this.Shown += new System.EventHandler(this.URCISegmentSelectionMapForm_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this._Invoker_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this._Invoker_KeyUp);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this._SelectionContextMenu.ResumeLayout(false);
            this._ToolStrip.ResumeLayout(false);
            this._ToolStrip.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// The _ table layout panel.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;

        /// <summary>
        /// The _ network viewer wnd.
        /// </summary>
        private LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd _NetworkViewerWnd;

        /// <summary>
        /// The _ tool strip.
        /// </summary>
        private System.Windows.Forms.ToolStrip _ToolStrip;

        /// <summary>
        /// The _ tool strip add segments button.
        /// </summary>
        private System.Windows.Forms.ToolStripButton _ToolStripAddSegmentsButton;

        /// <summary>
        /// The _ tool strip pan button.
        /// </summary>
        private System.Windows.Forms.ToolStripButton _ToolStripPanButton;

        /// <summary>
        /// The _ tool strip zoom button.
        /// </summary>
        private System.Windows.Forms.ToolStripButton _ToolStripZoomButton;

        /// <summary>
        /// The _ tool strip zoom ex button.
        /// </summary>
        private System.Windows.Forms.ToolStripButton _ToolStripZoomExButton;

        /// <summary>
        /// The _ tool strip separator 1.
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator1;

        /// <summary>
        /// The _ tool strip zoom selection button.
        /// </summary>
        private System.Windows.Forms.ToolStripButton _ToolStripZoomSelectionButton;

        /// <summary>
        /// the _ tool strip add sample button.
        /// </summary>
        private System.Windows.Forms.ToolStripButton _ToolStripAddStationButton;

        /// <summary>
        /// the _ tool strip separator 2.
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator2;

        /// <summary>
        /// the _ selection context menu.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip _SelectionContextMenu;

        /// <summary>
        /// change selection to applies to network
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem saveSelectionToolStripMenuItem;

        /// <summary>
        /// tool strip save urci segment.
        /// </summary>
        private System.Windows.Forms.ToolStripButton _ToolStripSaveSegButton;
    }
}
