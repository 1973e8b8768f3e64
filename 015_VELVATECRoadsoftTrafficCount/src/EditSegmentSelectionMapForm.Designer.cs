namespace VELVATEC.Roadsoft.TrafficCount
{
	internal partial class EditSegmentSelectionMapForm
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
			LorlaRel.RENNORIX.DRAROVEL_CSUnknownCoordinateSystem draroVel_CSUnknownCoordinateSystem1 = new LorlaRel.RENNORIX.DRAROVEL_CSUnknownCoordinateSystem();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( EditSegmentSelectionMapForm ) );
			this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._NetworkViewerWnd = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd();
			this._ToolStrip = new System.Windows.Forms.ToolStrip();
			this._ToolStripAddSegmentsButton = new System.Windows.Forms.ToolStripButton();
			this._ToolStripPanButton = new System.Windows.Forms.ToolStripButton();
			this._ToolStripZoomButton = new System.Windows.Forms.ToolStripButton();
			this._ToolStripZoomExButton = new System.Windows.Forms.ToolStripButton();
			this._ToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this._ToolStripZoomInButton = new System.Windows.Forms.ToolStripButton();
			this._ToolStripZoomOutButton = new System.Windows.Forms.ToolStripButton();
			this._ToolStripZoomSelectionButton = new System.Windows.Forms.ToolStripButton();
			this._SaveButton = new System.Windows.Forms.Button();
			this._TableLayoutPanel.SuspendLayout();
			this._ToolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// _TableLayoutPanel
			// 
			this._TableLayoutPanel.ColumnCount = 1;
			this._TableLayoutPanel.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
			this._TableLayoutPanel.Controls.Add( this._NetworkViewerWnd, 0, 1 );
			this._TableLayoutPanel.Controls.Add( this._ToolStrip, 0, 0 );
			this._TableLayoutPanel.Controls.Add( this._SaveButton, 0, 2 );
			this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TableLayoutPanel.Location = new System.Drawing.Point( 0, 0 );
			this._TableLayoutPanel.Name = "_TableLayoutPanel";
			this._TableLayoutPanel.RowCount = 3;
			this._TableLayoutPanel.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this._TableLayoutPanel.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
			this._TableLayoutPanel.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this._TableLayoutPanel.Size = new System.Drawing.Size( 510, 541 );
			this._TableLayoutPanel.TabIndex = 6;
			// 
			// _NetworkViewerWnd
			// 
			this._NetworkViewerWnd.BackColor = System.Drawing.Color.PapayaWhip;
			this._NetworkViewerWnd.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._NetworkViewerWnd.Copyright = "LorlaRel Developer Kernel. 10.42.0.15400  (c)2000-2016 LorlaRel. ALL RIGHTS RESERVED.";
			draroVel_CSUnknownCoordinateSystem1.DescriptionEx = null;
			draroVel_CSUnknownCoordinateSystem1.ReversedCoordinates = false;
			this._NetworkViewerWnd.CS = draroVel_CSUnknownCoordinateSystem1;
			this._NetworkViewerWnd.Cursor = System.Windows.Forms.Cursors.Default;
			this._NetworkViewerWnd.CursorForDrag = System.Windows.Forms.Cursors.Default;
			this._NetworkViewerWnd.CursorForEdit = System.Windows.Forms.Cursors.Default;
			this._NetworkViewerWnd.CursorForSelect = System.Windows.Forms.Cursors.Default;
			this._NetworkViewerWnd.CursorForUserDefined = System.Windows.Forms.Cursors.Default;
			this._NetworkViewerWnd.CursorForZoom = System.Windows.Forms.Cursors.Default;
			this._NetworkViewerWnd.CursorForZoomEx = System.Windows.Forms.Cursors.Default;
			this._NetworkViewerWnd.Device = LorlaRel.RENNORIX.DRAROVEL_Device.GdiPlus;
			this._NetworkViewerWnd.Dock = System.Windows.Forms.DockStyle.Fill;
			this._NetworkViewerWnd.FullPaint = true;
			this._NetworkViewerWnd.Location = new System.Drawing.Point( 3, 42 );
			this._NetworkViewerWnd.MultiUserMode = LorlaRel.RENNORIX.DRAROVEL_MultiUser.Default;
			this._NetworkViewerWnd.Name = "_NetworkViewerWnd";
			this._NetworkViewerWnd.PrinterModeForceBitmap = false;
			this._NetworkViewerWnd.PrinterTileSize = 2700;
			this._NetworkViewerWnd.PrintFooter = null;
			this._NetworkViewerWnd.PrintFooterFont = new System.Drawing.Font( "Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this._NetworkViewerWnd.PrintFooterFontColor = System.Drawing.SystemColors.WindowText;
			this._NetworkViewerWnd.PrintSubtitle = null;
			this._NetworkViewerWnd.PrintSubtitleFont = new System.Drawing.Font( "Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this._NetworkViewerWnd.PrintSubtitleFontColor = System.Drawing.SystemColors.WindowText;
			this._NetworkViewerWnd.PrintTitle = null;
			this._NetworkViewerWnd.PrintTitleFont = new System.Drawing.Font( "Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this._NetworkViewerWnd.PrintTitleFontColor = System.Drawing.SystemColors.WindowText;
			this._NetworkViewerWnd.RotationAngle = 0D;
			this._NetworkViewerWnd.ScaleAsFloat = 1D;
			this._NetworkViewerWnd.ScaleAsText = "1:1";
			this._NetworkViewerWnd.SelectionColor = System.Drawing.Color.Yellow;
			this._NetworkViewerWnd.SelectionPattern = ( (System.Drawing.Bitmap)( resources.GetObject( "_NetworkViewerWnd.SelectionPattern" ) ) );
			this._NetworkViewerWnd.Size = new System.Drawing.Size( 504, 454 );
			this._NetworkViewerWnd.TabIndex = 8;
			this._NetworkViewerWnd.TemporaryScaleInternal = 0D;
			this._NetworkViewerWnd.View3D = false;
			this._NetworkViewerWnd.ViewportOffset = new System.Drawing.Point( 0, 0 );
			this._NetworkViewerWnd.ZoomEx = 15.047123889803848D;
			this._NetworkViewerWnd.KeyDownEx += new System.Windows.Forms.KeyEventHandler( this._Invoker_KeyDown );
			this._NetworkViewerWnd.KeyUpEx += new System.Windows.Forms.KeyEventHandler( this._Invoker_KeyUp );
			// 
			// _ToolStrip
			// 
			this._ToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this._ToolStrip.ImageScalingSize = new System.Drawing.Size( 32, 32 );
			this._ToolStrip.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
			this._ToolStripAddSegmentsButton,
			this._ToolStripPanButton,
			this._ToolStripZoomButton,
			this._ToolStripZoomExButton,
			this._ToolStripSeparator1,
			this._ToolStripZoomInButton,
			this._ToolStripZoomOutButton,
			this._ToolStripZoomSelectionButton} );
			this._ToolStrip.Location = new System.Drawing.Point( 0, 0 );
			this._ToolStrip.Name = "_ToolStrip";
			this._ToolStrip.Size = new System.Drawing.Size( 510, 39 );
			this._ToolStrip.TabIndex = 6;
			this._ToolStrip.Text = "toolStrip1";
			// 
			// _ToolStripAddSegmentsButton
			// 
			this._ToolStripAddSegmentsButton.CheckOnClick = true;
			this._ToolStripAddSegmentsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._ToolStripAddSegmentsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._ToolStripAddSegmentsButton.Name = "_ToolStripAddSegmentsButton";
			this._ToolStripAddSegmentsButton.Size = new System.Drawing.Size( 36, 36 );
			this._ToolStripAddSegmentsButton.Text = "Add/Edit Road Segments";
			this._ToolStripAddSegmentsButton.Click += new System.EventHandler( this._ToolStripButton_Click );
			// 
			// _ToolStripPanButton
			// 
			this._ToolStripPanButton.CheckOnClick = true;
			this._ToolStripPanButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._ToolStripPanButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._ToolStripPanButton.Name = "_ToolStripPanButton";
			this._ToolStripPanButton.Size = new System.Drawing.Size( 36, 36 );
			this._ToolStripPanButton.Text = "Pan";
			this._ToolStripPanButton.Click += new System.EventHandler( this._ToolStripButton_Click );
			// 
			// _ToolStripZoomButton
			// 
			this._ToolStripZoomButton.CheckOnClick = true;
			this._ToolStripZoomButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._ToolStripZoomButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._ToolStripZoomButton.Name = "_ToolStripZoomButton";
			this._ToolStripZoomButton.Size = new System.Drawing.Size( 36, 36 );
			this._ToolStripZoomButton.Text = "Zoom to Target";
			this._ToolStripZoomButton.Click += new System.EventHandler( this._ToolStripButton_Click );
			// 
			// _ToolStripZoomExButton
			// 
			this._ToolStripZoomExButton.CheckOnClick = true;
			this._ToolStripZoomExButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._ToolStripZoomExButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._ToolStripZoomExButton.Name = "_ToolStripZoomExButton";
			this._ToolStripZoomExButton.Size = new System.Drawing.Size( 36, 36 );
			this._ToolStripZoomExButton.Text = "Drag to Zoom";
			this._ToolStripZoomExButton.Click += new System.EventHandler( this._ToolStripButton_Click );
			// 
			// _ToolStripSeparator1
			// 
			this._ToolStripSeparator1.Name = "_ToolStripSeparator1";
			this._ToolStripSeparator1.Size = new System.Drawing.Size( 6, 39 );
			// 
			// _ToolStripZoomInButton
			// 
			this._ToolStripZoomInButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._ToolStripZoomInButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._ToolStripZoomInButton.Name = "_ToolStripZoomInButton";
			this._ToolStripZoomInButton.Size = new System.Drawing.Size( 36, 36 );
			this._ToolStripZoomInButton.Text = "Zoom In";
			this._ToolStripZoomInButton.ToolTipText = "Zoom In";
			this._ToolStripZoomInButton.Click += new System.EventHandler( this._ToolStripButton_Click );
			// 
			// _ToolStripZoomOutButton
			// 
			this._ToolStripZoomOutButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._ToolStripZoomOutButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._ToolStripZoomOutButton.Name = "_ToolStripZoomOutButton";
			this._ToolStripZoomOutButton.Size = new System.Drawing.Size( 36, 36 );
			this._ToolStripZoomOutButton.Text = "toolStripButton1";
			this._ToolStripZoomOutButton.ToolTipText = "Zoom Out";
			this._ToolStripZoomOutButton.Click += new System.EventHandler( this._ToolStripButton_Click );
			// 
			// _ToolStripZoomSelectionButton
			// 
			this._ToolStripZoomSelectionButton.Name = "_ToolStripZoomSelectionButton";
			this._ToolStripZoomSelectionButton.Size = new System.Drawing.Size( 36, 36 );
			this._ToolStripZoomSelectionButton.Click += new System.EventHandler( this._ToolStripButton_Click );
			// 
			// _SaveButton
			// 
			this._SaveButton.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this._SaveButton.AutoSize = true;
			this._SaveButton.Location = new System.Drawing.Point( 380, 501 );
			this._SaveButton.Margin = new System.Windows.Forms.Padding( 3, 2, 3, 2 );
			this._SaveButton.Name = "_SaveButton";
			this._SaveButton.Size = new System.Drawing.Size( 127, 38 );
			this._SaveButton.TabIndex = 9;
			this._SaveButton.Text = "Save && Close";
			this._SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._SaveButton.UseVisualStyleBackColor = true;
			this._SaveButton.Click += new System.EventHandler( this._SaveButton_Click );
			// 
			// EditSegmentSelectionMapForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 510, 541 );
			this.Controls.Add( this._TableLayoutPanel );
			this.Icon = ( (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ) );
			this.Name = "EditSegmentSelectionMapForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Edit Traffic Count Road Segments";
			this.Shown += new System.EventHandler( this.EditSegmentSelectionMapForm_Shown );
			this.KeyDown += new System.Windows.Forms.KeyEventHandler( this._Invoker_KeyDown );
			this.KeyUp += new System.Windows.Forms.KeyEventHandler( this._Invoker_KeyUp );
			this._TableLayoutPanel.ResumeLayout( false );
			this._TableLayoutPanel.PerformLayout();
			this._ToolStrip.ResumeLayout( false );
			this._ToolStrip.PerformLayout();
			this.ResumeLayout( false );

		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
		private LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd _NetworkViewerWnd;
		private System.Windows.Forms.ToolStrip _ToolStrip;
		private System.Windows.Forms.ToolStripButton _ToolStripAddSegmentsButton;
		private System.Windows.Forms.ToolStripButton _ToolStripPanButton;
		private System.Windows.Forms.ToolStripButton _ToolStripZoomButton;
		private System.Windows.Forms.ToolStripButton _ToolStripZoomExButton;
		private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator1;
		private System.Windows.Forms.ToolStripButton _ToolStripZoomSelectionButton;
		private System.Windows.Forms.ToolStripButton _ToolStripZoomOutButton;
		private System.Windows.Forms.Button _SaveButton;
		private System.Windows.Forms.ToolStripButton _ToolStripZoomInButton;
	}
}
