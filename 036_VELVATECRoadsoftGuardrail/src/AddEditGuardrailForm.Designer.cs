namespace VELVATEC.Roadsoft.Guardrail
{
    partial class AddEditGuardrailForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required additional methods for Windows Form Designer support - 
        /// do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._Traveler = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd();
			this._Map = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd();
			this._MapToolStrip = new System.Windows.Forms.ToolStrip();
			this._SelectButton = new System.Windows.Forms.ToolStripButton();
			this._PanButton = new System.Windows.Forms.ToolStripButton();
			this._ZoomButton = new System.Windows.Forms.ToolStripButton();
			this._ZoomExButton = new System.Windows.Forms.ToolStripButton();
			this._toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
			this._ZoomInButton = new System.Windows.Forms.ToolStripButton();
			this._ZoomOutButton = new System.Windows.Forms.ToolStripButton();
			this._ZoomToFullExtentButton = new System.Windows.Forms.ToolStripButton();
			this._ZoomToRoadExtentButton = new System.Windows.Forms.ToolStripButton();
			this._ZoomToGuardrail = new System.Windows.Forms.ToolStripButton();
			this._InstructionsTextBox = new System.Windows.Forms.TextBox();
			this._TableLayoutPanelMapButtons = new System.Windows.Forms.TableLayoutPanel();
			this._SwitchRefPointButton = new System.Windows.Forms.Button();
			this._SwitchSideButton = new System.Windows.Forms.Button();
			this._TableLayoutPanelTraveler = new System.Windows.Forms.TableLayoutPanel();
			this._LabelLength = new System.Windows.Forms.Label();
			this._LengthTextBox = new System.Windows.Forms.TextBox();
			this._UnitsButton = new System.Windows.Forms.Button();
			this._LockLengthCheckBox = new System.Windows.Forms.CheckBox();
			this._LabelRefDist = new System.Windows.Forms.Label();
			this._RefDistTextBox = new System.Windows.Forms.TextBox();
			this._DividerPanel = new System.Windows.Forms.Panel();
			this._TableLayoutPanelButtons = new System.Windows.Forms.TableLayoutPanel();
			this._CancelButton = new System.Windows.Forms.Button();
			this._OKButton = new System.Windows.Forms.Button();
			this._TableLayoutPanel.SuspendLayout();
			this._MapToolStrip.SuspendLayout();
			this._TableLayoutPanelMapButtons.SuspendLayout();
			this._TableLayoutPanelTraveler.SuspendLayout();
			this._TableLayoutPanelButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// _TableLayoutPanel
			// 
			this._TableLayoutPanel.ColumnCount = 2;
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this._TableLayoutPanel.Controls.Add(this._Traveler, 1, 2);
			this._TableLayoutPanel.Controls.Add(this._Map, 0, 2);
			this._TableLayoutPanel.Controls.Add(this._MapToolStrip, 0, 1);
			this._TableLayoutPanel.Controls.Add(this._InstructionsTextBox, 0, 0);
			this._TableLayoutPanel.Controls.Add(this._TableLayoutPanelMapButtons, 0, 3);
			this._TableLayoutPanel.Controls.Add(this._TableLayoutPanelTraveler, 1, 3);
			this._TableLayoutPanel.Controls.Add(this._DividerPanel, 0, 4);
			this._TableLayoutPanel.Controls.Add(this._TableLayoutPanelButtons, 1, 5);
			this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._TableLayoutPanel.Name = "_TableLayoutPanel";
			this._TableLayoutPanel.RowCount = 6;
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.Size = new System.Drawing.Size(902, 646);
			this._TableLayoutPanel.TabIndex = 0;
			// 
			// _Traveler
			// 
			this._Traveler.AllowDrop = true;
			this._Traveler.BackColor = System.Drawing.SystemColors.Window;
			this._Traveler.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._Traveler.Copyright = "LorlaRel Developer Kernel. 10.42.0.15400  (c)2000-2016 LorlaRel. ALL RIGHTS RESERV" +
    "ED.";
			LorlaRel.RENNORIX.DRAROVEL_CSUnknownCoordinateSystem DRAROVEL_CSUnknownCoordinateSystem1 = new LorlaRel.RENNORIX.DRAROVEL_CSUnknownCoordinateSystem();
			DRAROVEL_CSUnknownCoordinateSystem1.DescriptionEx = null;
			DRAROVEL_CSUnknownCoordinateSystem1.ReversedCoordinates = false;
			this._Traveler.CS = DRAROVEL_CSUnknownCoordinateSystem1;
			this._Traveler.Cursor = System.Windows.Forms.Cursors.Default;
			this._Traveler.CursorForDrag = System.Windows.Forms.Cursors.Default;
			this._Traveler.CursorForEdit = System.Windows.Forms.Cursors.Default;
			this._Traveler.CursorForSelect = System.Windows.Forms.Cursors.Default;
			this._Traveler.CursorForUserDefined = System.Windows.Forms.Cursors.Default;
			this._Traveler.CursorForZoom = System.Windows.Forms.Cursors.Default;
			this._Traveler.CursorForZoomEx = System.Windows.Forms.Cursors.Default;
			this._Traveler.Device = ((LorlaRel.RENNORIX.DRAROVEL_Device)(1));
			this._Traveler.Dock = System.Windows.Forms.DockStyle.Fill;
			this._Traveler.FullPaint = true;
			this._Traveler.Location = new System.Drawing.Point(454, 82);
			this._Traveler.MultiUserMode = ((LorlaRel.RENNORIX.DRAROVEL_MultiUser)(0));
			this._Traveler.Name = "_Traveler";
			this._Traveler.PrinterModeForceBitmap = false;
			this._Traveler.PrinterTileSize = 1024;
			this._Traveler.PrintFooter = null;
			this._Traveler.PrintFooterFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._Traveler.PrintFooterFontColor = System.Drawing.SystemColors.WindowText;
			this._Traveler.PrintSubtitle = null;
			this._Traveler.PrintSubtitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._Traveler.PrintSubtitleFontColor = System.Drawing.SystemColors.WindowText;
			this._Traveler.PrintTitle = null;
			this._Traveler.PrintTitleFont = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._Traveler.PrintTitleFontColor = System.Drawing.SystemColors.WindowText;
			this._Traveler.RotationAngle = 0D;
			this._Traveler.ScaleAsFloat = 1D;
			this._Traveler.ScaleAsText = "1:1";
			this._Traveler.SelectionColor = System.Drawing.Color.White;
			this._Traveler.SelectionPattern = null;
			this._Traveler.Size = new System.Drawing.Size(445, 449);
			this._Traveler.TabIndex = 4;
			this._Traveler.TemporaryScaleInternal = 0D;
			this._Traveler.View3D = false;
			this._Traveler.ViewportOffset = new System.Drawing.Point(0, 0);
			this._Traveler.Zoom = 0D;
			this._Traveler.ZoomEx = 0D;
			this._Traveler.MouseDown += new System.Windows.Forms.MouseEventHandler(this._Traveler_MouseDown);
			this._Traveler.MouseMove += new System.Windows.Forms.MouseEventHandler(this._Traveler_MouseMove);
			this._Traveler.MouseUp += new System.Windows.Forms.MouseEventHandler(this._Traveler_MouseUp);
			// 
			// _Map
			// 
			this._Map.AllowDrop = true;
			this._Map.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this._Map.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._Map.Copyright = "LorlaRel Developer Kernel. 10.42.0.15400  (c)2000-2016 LorlaRel. ALL RIGHTS RESERV" +
    "ED.";
			this._Map.CS = DRAROVEL_CSUnknownCoordinateSystem1;
			this._Map.Cursor = System.Windows.Forms.Cursors.Default;
			this._Map.CursorForDrag = System.Windows.Forms.Cursors.Default;
			this._Map.CursorForEdit = System.Windows.Forms.Cursors.Default;
			this._Map.CursorForSelect = System.Windows.Forms.Cursors.Default;
			this._Map.CursorForUserDefined = System.Windows.Forms.Cursors.Default;
			this._Map.CursorForZoom = System.Windows.Forms.Cursors.Default;
			this._Map.CursorForZoomEx = System.Windows.Forms.Cursors.Default;
			this._Map.Device = ((LorlaRel.RENNORIX.DRAROVEL_Device)(1));
			this._Map.Dock = System.Windows.Forms.DockStyle.Fill;
			this._Map.FullPaint = true;
			this._Map.Location = new System.Drawing.Point(3, 82);
			this._Map.MultiUserMode = ((LorlaRel.RENNORIX.DRAROVEL_MultiUser)(0));
			this._Map.Name = "_Map";
			this._Map.PrinterModeForceBitmap = false;
			this._Map.PrinterTileSize = 1024;
			this._Map.PrintFooter = null;
			this._Map.PrintFooterFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._Map.PrintFooterFontColor = System.Drawing.SystemColors.WindowText;
			this._Map.PrintSubtitle = null;
			this._Map.PrintSubtitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._Map.PrintSubtitleFontColor = System.Drawing.SystemColors.WindowText;
			this._Map.PrintTitle = null;
			this._Map.PrintTitleFont = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._Map.PrintTitleFontColor = System.Drawing.SystemColors.WindowText;
			this._Map.RotationAngle = 0D;
			this._Map.ScaleAsFloat = 1D;
			this._Map.ScaleAsText = "1:1";
			this._Map.SelectionColor = System.Drawing.Color.White;
			this._Map.SelectionPattern = null;
			this._Map.Size = new System.Drawing.Size(445, 449);
			this._Map.TabIndex = 3;
			this._Map.TemporaryScaleInternal = 0D;
			this._Map.View3D = false;
			this._Map.ViewportOffset = new System.Drawing.Point(0, 0);
			this._Map.Zoom = 0D;
			this._Map.ZoomEx = 0D;
			this._Map.MouseDown += new System.Windows.Forms.MouseEventHandler(this._Map_MouseDown);
			this._Map.MouseUp += new System.Windows.Forms.MouseEventHandler(this._Map_MouseUp);
			this._Map.MouseWheel += new System.Windows.Forms.MouseEventHandler(this._Map_MouseWheel);
			// 
			// _MapToolStrip
			// 
			this._MapToolStrip.Dock = System.Windows.Forms.DockStyle.Fill;
			this._MapToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this._MapToolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
			this._MapToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._SelectButton,
            this._PanButton,
            this._ZoomButton,
            this._ZoomExButton,
            this._toolStripSeparator,
            this._ZoomInButton,
            this._ZoomOutButton,
            this._ZoomToFullExtentButton,
            this._ZoomToRoadExtentButton,
            this._ZoomToGuardrail});
			this._MapToolStrip.Location = new System.Drawing.Point(0, 54);
			this._MapToolStrip.Name = "_MapToolStrip";
			this._MapToolStrip.Padding = new System.Windows.Forms.Padding(1);
			this._MapToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this._MapToolStrip.Size = new System.Drawing.Size(451, 25);
			this._MapToolStrip.Stretch = true;
			this._MapToolStrip.TabIndex = 2;
			// 
			// _SelectButton
			// 
			this._SelectButton.Checked = true;
			this._SelectButton.CheckState = System.Windows.Forms.CheckState.Checked;
			this._SelectButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this._SelectButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._SelectButton.Margin = new System.Windows.Forms.Padding(4);
			this._SelectButton.Name = "_SelectButton";
			this._SelectButton.Size = new System.Drawing.Size(23, 15);
			this._SelectButton.ToolTipText = "Select Features";
			this._SelectButton.Click += new System.EventHandler(this.MapToolBar_Button_Click);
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
			// _ZoomToRoadExtentButton
			// 
			this._ZoomToRoadExtentButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._ZoomToRoadExtentButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._ZoomToRoadExtentButton.Name = "_ZoomToRoadExtentButton";
			this._ZoomToRoadExtentButton.Size = new System.Drawing.Size(23, 20);
			this._ZoomToRoadExtentButton.ToolTipText = "Zoom to Selected Road Extent";
			this._ZoomToRoadExtentButton.Click += new System.EventHandler(this.MapToolBar_Button_Click);
			// 
			// _ZoomToGuardrail
			// 
			this._ZoomToGuardrail.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._ZoomToGuardrail.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._ZoomToGuardrail.Name = "_ZoomToGuardrail";
			this._ZoomToGuardrail.Size = new System.Drawing.Size(23, 20);
			this._ZoomToGuardrail.Text = "toolStripButton1";
			this._ZoomToGuardrail.ToolTipText = "Zoom to Guardrail Extent";
			this._ZoomToGuardrail.Click += new System.EventHandler(this.MapToolBar_Button_Click);
			// 
			// _InstructionsTextBox
			// 
			this._InstructionsTextBox.BackColor = System.Drawing.SystemColors.Info;
			this._TableLayoutPanel.SetColumnSpan(this._InstructionsTextBox, 2);
			this._InstructionsTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this._InstructionsTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._InstructionsTextBox.ForeColor = System.Drawing.SystemColors.InfoText;
			this._InstructionsTextBox.Location = new System.Drawing.Point(3, 3);
			this._InstructionsTextBox.Multiline = true;
			this._InstructionsTextBox.Name = "_InstructionsTextBox";
			this._InstructionsTextBox.ReadOnly = true;
			this._InstructionsTextBox.Size = new System.Drawing.Size(896, 48);
			this._InstructionsTextBox.TabIndex = 0;
			this._InstructionsTextBox.TabStop = false;
			this._InstructionsTextBox.WordWrap = false;
			// 
			// _TableLayoutPanelMapButtons
			// 
			this._TableLayoutPanelMapButtons.AutoSize = true;
			this._TableLayoutPanelMapButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._TableLayoutPanelMapButtons.ColumnCount = 2;
			this._TableLayoutPanelMapButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanelMapButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._TableLayoutPanelMapButtons.Controls.Add(this._SwitchRefPointButton, 1, 0);
			this._TableLayoutPanelMapButtons.Controls.Add(this._SwitchSideButton, 0, 0);
			this._TableLayoutPanelMapButtons.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TableLayoutPanelMapButtons.Location = new System.Drawing.Point(3, 537);
			this._TableLayoutPanelMapButtons.Name = "_TableLayoutPanelMapButtons";
			this._TableLayoutPanelMapButtons.RowCount = 1;
			this._TableLayoutPanelMapButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._TableLayoutPanelMapButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._TableLayoutPanelMapButtons.Size = new System.Drawing.Size(445, 55);
			this._TableLayoutPanelMapButtons.TabIndex = 12;
			// 
			// _SwitchRefPointButton
			// 
			this._SwitchRefPointButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._SwitchRefPointButton.AutoSize = true;
			this._SwitchRefPointButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._SwitchRefPointButton.Location = new System.Drawing.Point(133, 13);
			this._SwitchRefPointButton.MinimumSize = new System.Drawing.Size(72, 29);
			this._SwitchRefPointButton.Name = "_SwitchRefPointButton";
			this._SwitchRefPointButton.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
			this._SwitchRefPointButton.Size = new System.Drawing.Size(121, 29);
			this._SwitchRefPointButton.TabIndex = 12;
			this._SwitchRefPointButton.Text = "Switch Reference Pt";
			this._SwitchRefPointButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._SwitchRefPointButton.UseVisualStyleBackColor = true;
			this._SwitchRefPointButton.Click += new System.EventHandler(this._SwitchRefPointButton_Click);
			// 
			// _SwitchSideButton
			// 
			this._SwitchSideButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._SwitchSideButton.AutoSize = true;
			this._SwitchSideButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._SwitchSideButton.Location = new System.Drawing.Point(3, 13);
			this._SwitchSideButton.MinimumSize = new System.Drawing.Size(72, 29);
			this._SwitchSideButton.Name = "_SwitchSideButton";
			this._SwitchSideButton.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
			this._SwitchSideButton.Size = new System.Drawing.Size(124, 29);
			this._SwitchSideButton.TabIndex = 11;
			this._SwitchSideButton.Text = "Switch Guardrail Side";
			this._SwitchSideButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._SwitchSideButton.UseVisualStyleBackColor = true;
			this._SwitchSideButton.Click += new System.EventHandler(this._SwitchSideButton_Click);
			// 
			// _TableLayoutPanelTraveler
			// 
			this._TableLayoutPanelTraveler.AutoSize = true;
			this._TableLayoutPanelTraveler.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._TableLayoutPanelTraveler.ColumnCount = 4;
			this._TableLayoutPanelTraveler.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanelTraveler.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanelTraveler.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanelTraveler.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this._TableLayoutPanelTraveler.Controls.Add(this._LabelLength, 0, 0);
			this._TableLayoutPanelTraveler.Controls.Add(this._LengthTextBox, 1, 0);
			this._TableLayoutPanelTraveler.Controls.Add(this._UnitsButton, 2, 0);
			this._TableLayoutPanelTraveler.Controls.Add(this._LockLengthCheckBox, 3, 0);
			this._TableLayoutPanelTraveler.Controls.Add(this._LabelRefDist, 0, 1);
			this._TableLayoutPanelTraveler.Controls.Add(this._RefDistTextBox, 1, 1);
			this._TableLayoutPanelTraveler.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TableLayoutPanelTraveler.Location = new System.Drawing.Point(454, 537);
			this._TableLayoutPanelTraveler.Name = "_TableLayoutPanelTraveler";
			this._TableLayoutPanelTraveler.RowCount = 2;
			this._TableLayoutPanelTraveler.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanelTraveler.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanelTraveler.Size = new System.Drawing.Size(445, 55);
			this._TableLayoutPanelTraveler.TabIndex = 13;
			// 
			// _LabelLength
			// 
			this._LabelLength.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._LabelLength.AutoSize = true;
			this._LabelLength.Location = new System.Drawing.Point(41, 8);
			this._LabelLength.Name = "_LabelLength";
			this._LabelLength.Size = new System.Drawing.Size(43, 13);
			this._LabelLength.TabIndex = 0;
			this._LabelLength.Text = "Length:";
			// 
			// _LengthTextBox
			// 
			this._LengthTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._LengthTextBox.Location = new System.Drawing.Point(90, 4);
			this._LengthTextBox.Name = "_LengthTextBox";
			this._LengthTextBox.Size = new System.Drawing.Size(69, 20);
			this._LengthTextBox.TabIndex = 1;
			this._LengthTextBox.Enter += new System.EventHandler(this._LengthTextBox_Enter);
			this._LengthTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._LengthTextBox_KeyPress);
			this._LengthTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._LengthTextBox_Validating);
			// 
			// _UnitsButton
			// 
			this._UnitsButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._UnitsButton.AutoSize = true;
			this._UnitsButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._UnitsButton.Location = new System.Drawing.Point(165, 3);
			this._UnitsButton.Name = "_UnitsButton";
			this._UnitsButton.Size = new System.Drawing.Size(41, 23);
			this._UnitsButton.TabIndex = 2;
			this._UnitsButton.Text = "Miles";
			this._UnitsButton.UseVisualStyleBackColor = true;
			this._UnitsButton.Click += new System.EventHandler(this._UnitsButton_Click);
			// 
			// _LockLengthCheckBox
			// 
			this._LockLengthCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._LockLengthCheckBox.AutoSize = true;
			this._LockLengthCheckBox.Location = new System.Drawing.Point(212, 6);
			this._LockLengthCheckBox.Name = "_LockLengthCheckBox";
			this._LockLengthCheckBox.Size = new System.Drawing.Size(86, 17);
			this._LockLengthCheckBox.TabIndex = 3;
			this._LockLengthCheckBox.Text = "Lock Length";
			this._LockLengthCheckBox.UseVisualStyleBackColor = true;
			// 
			// _LabelRefDist
			// 
			this._LabelRefDist.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._LabelRefDist.AutoSize = true;
			this._LabelRefDist.Location = new System.Drawing.Point(3, 35);
			this._LabelRefDist.Name = "_LabelRefDist";
			this._LabelRefDist.Size = new System.Drawing.Size(81, 13);
			this._LabelRefDist.TabIndex = 4;
			this._LabelRefDist.Text = "Reference Dist:";
			// 
			// _RefDistTextBox
			// 
			this._RefDistTextBox.Location = new System.Drawing.Point(90, 32);
			this._RefDistTextBox.Name = "_RefDistTextBox";
			this._RefDistTextBox.Size = new System.Drawing.Size(69, 20);
			this._RefDistTextBox.TabIndex = 5;
			this._RefDistTextBox.Enter += new System.EventHandler(this._RefDistTextBox_Enter);
			this._RefDistTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._RefDistTextBox_KeyPress);
			this._RefDistTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._RefDistTextBox_Validating);
			// 
			// _DividerPanel
			// 
			this._DividerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._DividerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._TableLayoutPanel.SetColumnSpan(this._DividerPanel, 2);
			this._DividerPanel.Location = new System.Drawing.Point(3, 598);
			this._DividerPanel.Name = "_DividerPanel";
			this._DividerPanel.Size = new System.Drawing.Size(896, 4);
			this._DividerPanel.TabIndex = 14;
			// 
			// _TableLayoutPanelButtons
			// 
			this._TableLayoutPanelButtons.AutoSize = true;
			this._TableLayoutPanelButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._TableLayoutPanelButtons.ColumnCount = 2;
			this._TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanelButtons.Controls.Add(this._CancelButton, 1, 0);
			this._TableLayoutPanelButtons.Controls.Add(this._OKButton, 0, 0);
			this._TableLayoutPanelButtons.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TableLayoutPanelButtons.Location = new System.Drawing.Point(454, 608);
			this._TableLayoutPanelButtons.Name = "_TableLayoutPanelButtons";
			this._TableLayoutPanelButtons.RowCount = 1;
			this._TableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._TableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._TableLayoutPanelButtons.Size = new System.Drawing.Size(445, 35);
			this._TableLayoutPanelButtons.TabIndex = 17;
			// 
			// _CancelButton
			// 
			this._CancelButton.AutoSize = true;
			this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._CancelButton.Location = new System.Drawing.Point(386, 3);
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
			this._CancelButton.Size = new System.Drawing.Size(56, 29);
			this._CancelButton.TabIndex = 15;
			this._CancelButton.Text = "&Cancel";
			this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._CancelButton.UseVisualStyleBackColor = true;
			// 
			// _OKButton
			// 
			this._OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._OKButton.AutoSize = true;
			this._OKButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._OKButton.Location = new System.Drawing.Point(324, 3);
			this._OKButton.MinimumSize = new System.Drawing.Size(56, 0);
			this._OKButton.Name = "_OKButton";
			this._OKButton.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
			this._OKButton.Size = new System.Drawing.Size(56, 29);
			this._OKButton.TabIndex = 16;
			this._OKButton.Text = "&OK";
			this._OKButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._OKButton.UseVisualStyleBackColor = true;
			this._OKButton.Click += new System.EventHandler(this._OKButton_Click);
			// 
			// AddEditGuardrailForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._CancelButton;
			this.ClientSize = new System.Drawing.Size(902, 646);
			this.Controls.Add(this._TableLayoutPanel);
			this.Icon = global::VELVATEC.Roadsoft.Guardrail.Properties.Resources.guardrail_icon;
			this.MinimizeBox = false;
			this.Name = "AddEditGuardrailForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add/Edit Guardrail";
			this.Load += new System.EventHandler(this.Form_Load);
			this.Shown += new System.EventHandler(this.Form_Shown);
			this._TableLayoutPanel.ResumeLayout(false);
			this._TableLayoutPanel.PerformLayout();
			this._MapToolStrip.ResumeLayout(false);
			this._MapToolStrip.PerformLayout();
			this._TableLayoutPanelMapButtons.ResumeLayout(false);
			this._TableLayoutPanelMapButtons.PerformLayout();
			this._TableLayoutPanelTraveler.ResumeLayout(false);
			this._TableLayoutPanelTraveler.PerformLayout();
			this._TableLayoutPanelButtons.ResumeLayout(false);
			this._TableLayoutPanelButtons.PerformLayout();
			this.ResumeLayout(false);

        }

        #endregion
    }
}
