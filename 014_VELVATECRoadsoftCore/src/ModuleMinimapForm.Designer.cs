namespace VELVATEC.Roadsoft.Core {

	partial class ModuleMinimapForm {

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelMiniMap;
		private VELVATEC.Tatuk.Controls.GisToolstrip _MiniMapToolStrip;
		private System.Windows.Forms.ToolStripButton _ToolbarZoomOutButton;
		private System.Windows.Forms.ToolStripButton _ToolbarZoomToSelectionButton;
		private System.Windows.Forms.ToolStripDropDownButton _SplitToolStripDropDownButton;
		private System.Windows.Forms.ToolStripMenuItem _SplitCurrentSegmentToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _AdjustCurrentSegmentToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _DeleteCurrentSegmentToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator _SplitToolStripSeparator;
		private System.Windows.Forms.ToolTip _MinimapTooltip;
		private LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd _MiniMapViewer;
		private System.Windows.Forms.ToolStripButton _ZoomInButton;

		/// <summary>
		/// Required method for Designer support
		/// </summary>
		private void InitializeComponent( ) {
			this.components = new System.ComponentModel.Container( );
			LorlaRel.RENNORIX.DRAROVEL_CSUnknownCoordinateSystem unknownCoordinateSystem = new LorlaRel.RENNORIX.DRAROVEL_CSUnknownCoordinateSystem( );
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( ModuleMinimapForm ) );
			this._TableLayoutPanelMiniMap = new System.Windows.Forms.TableLayoutPanel( );
			this._MiniMapViewer = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd( );
			this._MiniMapToolStrip = new VELVATEC.Tatuk.Controls.GisToolstrip( );
			this._ZoomInButton = new System.Windows.Forms.ToolStripButton( );
			this._ToolbarZoomOutButton = new System.Windows.Forms.ToolStripButton( );
			this._ToolbarZoomToSelectionButton = new System.Windows.Forms.ToolStripButton( );
			this._SplitToolStripSeparator = new System.Windows.Forms.ToolStripSeparator( );
			this._SplitToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton( );
			this._SplitCurrentSegmentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem( );
			this._AdjustCurrentSegmentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem( );
			this._DeleteCurrentSegmentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem( );
			this._MinimapTooltip = new System.Windows.Forms.ToolTip( this.components );
			this._TableLayoutPanelMiniMap.SuspendLayout( );
			this._MiniMapToolStrip.SuspendLayout( );
			this.SuspendLayout( );
			// 
			// _TableLayoutPanelMiniMap
			// 
			this._TableLayoutPanelMiniMap.ColumnCount = 1;
			this._TableLayoutPanelMiniMap.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
			this._TableLayoutPanelMiniMap.Controls.Add( this._MiniMapViewer, 0, 1 );
			this._TableLayoutPanelMiniMap.Controls.Add( this._MiniMapToolStrip, 0, 0 );
			this._TableLayoutPanelMiniMap.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TableLayoutPanelMiniMap.Location = new System.Drawing.Point( 0, 0 );
			this._TableLayoutPanelMiniMap.Name = "_TableLayoutPanelMiniMap";
			this._TableLayoutPanelMiniMap.RowCount = 2;
			this._TableLayoutPanelMiniMap.RowStyles.Add( new System.Windows.Forms.RowStyle( ) );
			this._TableLayoutPanelMiniMap.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Percent, 55.9639F ) );
			this._TableLayoutPanelMiniMap.Size = new System.Drawing.Size( 553, 458 );
			this._TableLayoutPanelMiniMap.TabIndex = 7;
			// 
			// _MiniMapViewer
			// 
			this._MiniMapViewer.BackColor = System.Drawing.SystemColors.Window;
			this._MiniMapViewer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._MiniMapViewer.Copyright = "LorlaRel Developer Kernel. 10.42.0.15400  (c)2000-2016 LorlaRel. ALL RIGHTS RESERVED.";
			unknownCoordinateSystem.DescriptionEx = null;
			unknownCoordinateSystem.ReversedCoordinates = false;
			this._MiniMapViewer.CS = unknownCoordinateSystem;
			this._MiniMapViewer.Cursor = System.Windows.Forms.Cursors.Default;
			this._MiniMapViewer.CursorForDrag = System.Windows.Forms.Cursors.Default;
			this._MiniMapViewer.CursorForEdit = System.Windows.Forms.Cursors.Default;
			this._MiniMapViewer.CursorForSelect = System.Windows.Forms.Cursors.Default;
			this._MiniMapViewer.CursorForUserDefined = System.Windows.Forms.Cursors.Default;
			this._MiniMapViewer.CursorForZoom = System.Windows.Forms.Cursors.Default;
			this._MiniMapViewer.CursorForZoomEx = System.Windows.Forms.Cursors.Default;
			this._MiniMapViewer.Device = LorlaRel.RENNORIX.DRAROVEL_Device.Window;
			this._MiniMapViewer.Dock = System.Windows.Forms.DockStyle.Fill;
			this._MiniMapViewer.FullPaint = true;
			this._MiniMapViewer.IncrementalPaint = false;
			this._MiniMapViewer.Location = new System.Drawing.Point( 3, 28 );
			this._MiniMapViewer.MultiUserMode = LorlaRel.RENNORIX.DRAROVEL_MultiUser.Default;
			this._MiniMapViewer.Name = "_MiniMapViewer";
			this._MiniMapViewer.PrinterModeForceBitmap = false;
			this._MiniMapViewer.PrinterTileSize = 2700;
			this._MiniMapViewer.PrintFooter = null;
			this._MiniMapViewer.PrintFooterFont = new System.Drawing.Font( "Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 0 ) ) );
			this._MiniMapViewer.PrintFooterFontColor = System.Drawing.SystemColors.WindowText;
			this._MiniMapViewer.PrintSubtitle = null;
			this._MiniMapViewer.PrintSubtitleFont = new System.Drawing.Font( "Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 0 ) ) );
			this._MiniMapViewer.PrintSubtitleFontColor = System.Drawing.SystemColors.WindowText;
			this._MiniMapViewer.PrintTitle = null;
			this._MiniMapViewer.PrintTitleFont = new System.Drawing.Font( "Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 0 ) ) );
			this._MiniMapViewer.PrintTitleFontColor = System.Drawing.SystemColors.WindowText;
			this._MiniMapViewer.RotationAngle = 0D;
			this._MiniMapViewer.ScaleAsFloat = 1D;
			this._MiniMapViewer.ScaleAsText = "1:1";
			this._MiniMapViewer.SelectionColor = System.Drawing.Color.White;
			this._MiniMapViewer.SelectionPattern = ( ( System.Drawing.Bitmap ) ( resources.GetObject( "_MiniMapViewer.SelectionPattern" ) ) );
			this._MiniMapViewer.Size = new System.Drawing.Size( 547, 427 );
			this._MiniMapViewer.TabIndex = 3;
			this._MiniMapViewer.TemporaryScaleInternal = 0D;
			this._MiniMapViewer.View3D = false;
			this._MiniMapViewer.ViewportOffset = new System.Drawing.Point( 0, 0 );
			this._MiniMapViewer.Zoom = 0D;
			this._MiniMapViewer.ZoomEx = 0D;
			// 
			// _MiniMapToolStrip
			// 
			this._MiniMapToolStrip.CurrentButton = VELVATEC.Tatuk.Controls.GisToolstripButtons.None;
			this._MiniMapToolStrip.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
			this._ZoomInButton,
			this._ToolbarZoomOutButton,
			this._ToolbarZoomToSelectionButton,
			this._SplitToolStripSeparator,
			this._SplitToolStripDropDownButton} );
			this._MiniMapToolStrip.Location = new System.Drawing.Point( 0, 0 );
			this._MiniMapToolStrip.Name = "_MiniMapToolStrip";
			this._MiniMapToolStrip.Size = new System.Drawing.Size( 553, 25 );
			this._MiniMapToolStrip.TabIndex = 2;
			this._MiniMapToolStrip.Text = "gisToolstrip1";
			this._MiniMapToolStrip.Viewer = null;
			// 
			// _ZoomInButton
			// 
			this._ZoomInButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._ZoomInButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._ZoomInButton.Name = "_ZoomInButton";
			this._ZoomInButton.Size = new System.Drawing.Size( 23, 22 );
			this._ZoomInButton.Text = "Zoom In";
			this._ZoomInButton.ToolTipText = "Zoom In";
			this._ZoomInButton.Click += new System.EventHandler( this._ToolbarZoomInButton_Click );
			// 
			// _ToolbarZoomOutButton
			// 
			this._ToolbarZoomOutButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._ToolbarZoomOutButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._ToolbarZoomOutButton.Name = "_ToolbarZoomOutButton";
			this._ToolbarZoomOutButton.Size = new System.Drawing.Size( 23, 22 );
			this._ToolbarZoomOutButton.Text = "Zoom Out";
			this._ToolbarZoomOutButton.Click += new System.EventHandler( this._ToolbarZoomOutButton_Click );
			// 
			// _ToolbarZoomToSelectionButton
			// 
			this._ToolbarZoomToSelectionButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._ToolbarZoomToSelectionButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._ToolbarZoomToSelectionButton.Name = "_ToolbarZoomToSelectionButton";
			this._ToolbarZoomToSelectionButton.Size = new System.Drawing.Size( 23, 22 );
			this._ToolbarZoomToSelectionButton.Text = "Zoom to Selection";
			this._ToolbarZoomToSelectionButton.Click += new System.EventHandler( this._ToolbarZoomToSelectionButton_Click );
			// 
			// _SplitToolStripSeparator
			// 
			this._SplitToolStripSeparator.Name = "_SplitToolStripSeparator";
			this._SplitToolStripSeparator.Size = new System.Drawing.Size( 6, 25 );
			// 
			// _SplitToolStripDropDownButton
			// 
			this._SplitToolStripDropDownButton.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
			this._SplitCurrentSegmentToolStripMenuItem,
			this._AdjustCurrentSegmentToolStripMenuItem,
			this._DeleteCurrentSegmentToolStripMenuItem} );
			this._SplitToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._SplitToolStripDropDownButton.Name = "_SplitToolStripDropDownButton";
			this._SplitToolStripDropDownButton.Size = new System.Drawing.Size( 98, 22 );
			this._SplitToolStripDropDownButton.Text = "Split/Adjust";
			this._SplitToolStripDropDownButton.ToolTipText = "Split/Adjust/Delete the current segment";
			// 
			// _SplitCurrentSegmentToolStripMenuItem
			// 
			this._SplitCurrentSegmentToolStripMenuItem.Image = ( ( System.Drawing.Image ) ( resources.GetObject( "_SplitCurrentSegmentToolStripMenuItem.Image" ) ) );
			this._SplitCurrentSegmentToolStripMenuItem.Name = "_SplitCurrentSegmentToolStripMenuItem";
			this._SplitCurrentSegmentToolStripMenuItem.Size = new System.Drawing.Size( 201, 22 );
			this._SplitCurrentSegmentToolStripMenuItem.Text = "Split Current Segment";
			this._SplitCurrentSegmentToolStripMenuItem.Click += new System.EventHandler( this._SplitCurrentSegmentToolStripMenuItem_Click );
			// 
			// _AdjustCurrentSegmentToolStripMenuItem
			// 
			this._AdjustCurrentSegmentToolStripMenuItem.Image = ( ( System.Drawing.Image ) ( resources.GetObject( "_AdjustCurrentSegmentToolStripMenuItem.Image" ) ) );
			this._AdjustCurrentSegmentToolStripMenuItem.Name = "_AdjustCurrentSegmentToolStripMenuItem";
			this._AdjustCurrentSegmentToolStripMenuItem.Size = new System.Drawing.Size( 201, 22 );
			this._AdjustCurrentSegmentToolStripMenuItem.Text = "Adjust Current Segment";
			this._AdjustCurrentSegmentToolStripMenuItem.Click += new System.EventHandler( this._AdjustCurrentSegmentToolStripMenuItem_Click );
			// 
			// _DeleteCurrentSegmentToolStripMenuItem
			// 
			this._DeleteCurrentSegmentToolStripMenuItem.Image = VELVATEC.Roadsoft.Core.Properties.Resources.deletered;
			this._DeleteCurrentSegmentToolStripMenuItem.Name = "_DeleteCurrentSegmentToolStripMenuItem";
			this._DeleteCurrentSegmentToolStripMenuItem.Size = new System.Drawing.Size( 201, 22 );
			this._DeleteCurrentSegmentToolStripMenuItem.Text = "Delete Current Segment";
			this._DeleteCurrentSegmentToolStripMenuItem.Click += new System.EventHandler( this._DeleteCurrentSegmentToolStripMenuItem_Click );
			// 
			// ModuleMinimapForm
			// 
			this.AutoHidePortion = 0.5D;
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 553, 458 );
			this.CloseButton = false;
			this.CloseButtonVisible = false;
			this.Controls.Add( this._TableLayoutPanelMiniMap );
			this.DockAreas = ( ( WeifenLuo.WinFormsUI.Docking.DockAreas ) ( ( ( WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft )
			| WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight ) ) );
			this.Icon = VELVATEC.Roadsoft.Core.Properties.Resources.line_icon;
			this.Name = "ModuleMinimapForm";
			this.TabText = "Mini-Map";
			this.Text = "Mini-Map";
			this._TableLayoutPanelMiniMap.ResumeLayout( false );
			this._TableLayoutPanelMiniMap.PerformLayout( );
			this._MiniMapToolStrip.ResumeLayout( false );
			this._MiniMapToolStrip.PerformLayout( );
			this.ResumeLayout( false );

		}
	}
}
