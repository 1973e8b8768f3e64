/*
 * An editor panel for a SmartPainter2 and its named element presets, built on WinForms. Assigning
 * ElementSource wraps the painter in a SmartPainter that the property grid shows, fills the
 * checked list with a "Default" row followed by the sorted preset names, and syncs the hue,
 * saturation and brightness bars. Choosing a row loads that element's own value array into
 * dataParams. For a ".Text" name with no values, it loads the array of the name before ".Text".
 * The preview paint swaps dataParams into the painter only while it draws. The bars, the property
 * grid, the angle handle dragged in the preview and the preset thumbnails all write to the painter
 * and then repaint the preview, and several of these paths call NotifyChanges so the painter's
 * listeners see the edit.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace C1.Util.VisualEffects
{
	internal class SmartPainterEditorCtrl : UserControl
	{

		/// <summary>
		/// The object the property grid is editing, cast to SmartPainter; null when nothing is
		/// selected or the object is another type.
		/// </summary>
		internal SmartPainter SelectedPainter
		{
			get
			{
				return (propertyGrid1.SelectedObject as SmartPainter);
			}
		}

		/// <summary>
		/// Drag state of the angle handle in the preview: Idle by default, Dragging after a press
		/// inside the handle, and Idle again after any mouse release.
		/// </summary>
		SmartPainterEditorCtrl.DragState state;

		/// <summary>
		/// Preview surface created in the constructor rather than the designer; every paint of it
		/// goes through panel1_Paint.
		/// </summary>
		DoubleBufferedPanel pnlPreview;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.Label lblBrightness;
		private System.Windows.Forms.Label lblHueShift;
		private System.Windows.Forms.Label lblSaturation;
		private System.Windows.Forms.TabPage tabPage3;
		/// <summary>
		/// Wrapper around bodyPainter, created in the ElementSource setter; the track bars,
		/// property grid and drag handle all edit this object.
		/// </summary>
		private SmartPainter lightPainter;
		/// <summary>
		/// Value array of the selected element, loaded into bodyPainter only while the preview
		/// paints; null means the painter's own values are shown.
		/// </summary>
		private float[] dataParams;
		private PropertyGrid propertyGrid1;
		private TabPage tabPage5;
		private ListBox lbPresets;
		private Panel panel1;
		private ImageList imageList1;
		private Panel panel2;
		private TrackBar tbLightness;
		private Panel panel3;
		private TrackBar tbSaturation;
		private Panel panel4;
		private TrackBar tbHueShift;
		private CheckedListBox clbPresets;
		private Label label1;
		private Label label2;
		private CheckBox cbCustom;
		private C1.Util.Styles.StyleEventHandler SampleInfo;
		private EventHandler ElementInfo;

		/// <summary>
		/// Raised on each preview paint that shows the element view, with args.Text set to the
		/// selected row name, so a handler can supply Font and Color for the sample; with no
		/// handler or no Font, a rectangle is drawn instead of text.
		/// </summary>
		internal event C1.Util.Styles.StyleEventHandler SelectionChanged
		{
			add
			{
				SampleInfo += value;
			}
			remove
			{
				SampleInfo -= value;
			}
		}
		internal void RaiseSelectionChanged(object sender, StyleEventArgs args)
		{
			if (SampleInfo != null)
				SampleInfo(sender, args);
		}
		/// <summary>
		/// Raised after the selected row changes, with the row's name string passed as the sender
		/// rather than this control.
		/// </summary>
		internal event EventHandler SettingsChanged
		{
			add
			{
				ElementInfo += value;
			}
			remove
			{
				ElementInfo -= value;
			}
		}
		internal void RaiseSettingsChanged(object sender, EventArgs args)
		{
			if (ElementInfo != null)
				ElementInfo(sender, args);
		}
		/// <summary>
		/// The painter being edited; every preset and value array is read from and written back to
		/// it.
		/// </summary>
		SmartPainter2 bodyPainter;
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal SmartPainter2 ElementSource
		{
			get
			{
				return bodyPainter;
			}
			// Assigning the same painter does nothing, and assigning null only clears the field
			// while the controls keep showing the old painter. Setting the bar values here raises
			// no Scroll, so nothing is written back to the wrapper; its values must lie in the
			// bars' ranges (0 to 359 for hue, -100 to 100 otherwise) or TrackBar throws.
			set
			{
				if (bodyPainter != value)
				{
					bodyPainter = null;
					if (value != null)
					{
						bodyPainter = value;
						lightPainter = new SmartPainter(bodyPainter);
						// Each value change in the wrapper repaints the preview and notifies the
						// owning painter through OnDataChanged.
						lightPainter.ValueChanged += new EventHandler(this.OnDataChanged);
						propertyGrid1.SelectedObject = lightPainter;
						tbHueShift.Value = lightPainter.HueShift;
						tbLightness.Value = lightPainter.Brightness;
						tbSaturation.Value = lightPainter.Saturation;
						clbPresets.Items.Clear();
						clbPresets.Items.Add("Default");
						// Row 0 stands for the painter itself and its check box mirrors
						// ElementSource.Active. SetItemChecked raises ItemCheck, so
						// clbPresets_ItemCheck writes back the value just read.
						clbPresets.SetItemChecked(0, ElementSource.Active);
						string[] keys = bodyPainter.GetPresetNames();
						if (keys != null)
						{
							// Rows are sorted by name, and the handlers look presets up by the row
							// text, never by row index.
							Array.Sort(keys);
							for (int i = 0; i < keys.Length; i++)
							{
								int df = clbPresets.Items.Add(keys[i]);
								EffectPreset bi = bodyPainter.GetPreset(keys[i]);
								clbPresets.SetItemChecked(df, bi.Enabled);
							}
						}
						// Selecting row 0 raises clbPresets_SelectedIndexChanged, which resets
						// dataParams and the Custom box before the matching thumbnail is chosen.
						clbPresets.SelectedIndex = 0;
						RefreshPresetSelection();
						UpdateTracksInfo();
					}
				}
			}
		}

		/// <summary>
		/// Rewrites each caption as the localized name, a colon and the bar's current value, e.g.
		/// "Saturation: -20".
		/// </summary>
		void UpdateTracksInfo()
		{
			lblHueShift.Text = string.Format(Localizer.GetString("HueShift") + ": {0}", tbHueShift.Value);
			lblSaturation.Text = string.Format(Localizer.GetString("Saturation") + ": {0}", tbSaturation.Value);
			lblBrightness.Text = string.Format(Localizer.GetString("Brightness") + ": {0}", tbLightness.Value);
		}

		/// <summary>
		/// Handler for the wrapper's ValueChanged: repaints the preview and has ElementSource
		/// notify its listeners.
		/// </summary>
		void OnDataChanged(object sender, EventArgs e)
		{
			pnlPreview.Invalidate();
			ElementSource.NotifyChanges();
		}

		/// <summary>
		/// Bounds of the angle handle and the dial centre, recorded by DrawCustomFlavor and read by
		/// the mouse handlers; while the rectangle is still empty, no press can start a drag.
		/// </summary>
		RectangleF ellipseRect = RectangleF.Empty;
		PointF ellipseCenter = PointF.Empty;

		/// <summary>
		/// Default colours for the sample grid; GridColors replaces them.
		/// </summary>
		Color[] fillColors = new Color[4]
		{Color.Red, Color.Green, Color.Blue, Color.Gray};

		/// <summary>
		/// The thumbnail list items are the integers 0 to Presets.Length - 1, so an item's index is
		/// also its index into EffectPreset.Presets. The preview sits at (0, 148), just below the
		/// 144-pixel element panel, and fills the remaining 190 pixels of the control's 338-pixel
		/// height.
		/// </summary>
		public SmartPainterEditorCtrl()
		{
			InitializeComponent();

			for (int i = 0; i < EffectPreset.Presets.Length; i++)
				lbPresets.Items.Add(i);

			pnlPreview = new DoubleBufferedPanel();
			pnlPreview.Paint += new PaintEventHandler(this.panel1_Paint);
			pnlPreview.BackColor = SystemColors.Window;
			pnlPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			pnlPreview.Location = new System.Drawing.Point(0, 148);
			pnlPreview.Name = "pnlPreview";
			pnlPreview.Size = new System.Drawing.Size(190, 190);
			pnlPreview.TabIndex = 0;
			pnlPreview.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlPreview_MouseUp);
			pnlPreview.DoubleClick += new EventHandler(fillPanel1_DoubleClick);
			pnlPreview.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlPreview_MouseMove);
			pnlPreview.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlPreview_MouseDown);
			Controls.Add(pnlPreview);

			// Overrides the designer setting that hides the help pane.
			propertyGrid1.HelpVisible = true;
			// tabControl1_SelectedIndexChanged compares against this Presets caption to detect
			// that tab.
			tabPage2.Text = Localizer.GetString("Colors");
			tabPage5.Text = Localizer.GetString("Presets");
			tabPage3.Text = Localizer.GetString("Parameters");
			lblHueShift.Text = Localizer.GetString("HueShift");
			lblSaturation.Text = Localizer.GetString("Saturation");
			lblBrightness.Text = Localizer.GetString("Brightness");
			cbCustom.Text = Localizer.GetString("Custom settings");
			label2.Text = Localizer.GetString("Available elements:");
			label1.Text = Localizer.GetString("Default settings is used for data elements.");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the designer container is disposed here; pnlPreview, as a child control, is
			// disposed along with the control.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SmartPainterEditorCtrl));
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage5 = new System.Windows.Forms.TabPage();
			this.lbPresets = new System.Windows.Forms.ListBox();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.panel4 = new System.Windows.Forms.Panel();
			this.tbHueShift = new System.Windows.Forms.TrackBar();
			this.lblHueShift = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.tbSaturation = new System.Windows.Forms.TrackBar();
			this.lblSaturation = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.tbLightness = new System.Windows.Forms.TrackBar();
			this.lblBrightness = new System.Windows.Forms.Label();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.panel1 = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.cbCustom = new System.Windows.Forms.CheckBox();
			this.clbPresets = new System.Windows.Forms.CheckedListBox();
			this.tabControl1.SuspendLayout();
			this.tabPage5.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.panel4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tbHueShift)).BeginInit();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tbSaturation)).BeginInit();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tbLightness)).BeginInit();
			this.tabPage3.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.tabPage5,
																					  this.tabPage2,
																					  this.tabPage3});
			this.tabControl1.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
			this.tabControl1.ImageList = this.imageList1;
			this.tabControl1.Location = new System.Drawing.Point(192, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(240, 338);
			this.tabControl1.TabIndex = 2;
			this.tabControl1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabControl1_DrawItem1);
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// tabPage5
			// 
			this.tabPage5.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.lbPresets});
			this.tabPage5.ImageIndex = 0;
			this.tabPage5.Location = new System.Drawing.Point(4, 23);
			this.tabPage5.Name = "tabPage5";
			this.tabPage5.Size = new System.Drawing.Size(216, 311);
			this.tabPage5.TabIndex = 4;
			this.tabPage5.Text = "Presets";
			// 
			// lbPresets
			// 
			this.lbPresets.BackColor = System.Drawing.Color.FloralWhite;
			this.lbPresets.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lbPresets.ColumnWidth = 42;
			this.lbPresets.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbPresets.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.lbPresets.HorizontalScrollbar = true;
			this.lbPresets.IntegralHeight = false;
			this.lbPresets.ItemHeight = 42;
			this.lbPresets.MultiColumn = true;
			this.lbPresets.Name = "lbPresets";
			this.lbPresets.ScrollAlwaysVisible = true;
			this.lbPresets.Size = new System.Drawing.Size(216, 311);
			this.lbPresets.TabIndex = 0;
			this.lbPresets.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ListBox1_DrawItem);
			this.lbPresets.SelectedIndexChanged += new System.EventHandler(this.ListBox1_SelectedIndexChanged);
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.panel4,
																				   this.panel3,
																				   this.panel2});
			this.tabPage2.ImageIndex = 1;
			this.tabPage2.Location = new System.Drawing.Point(4, 23);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(216, 317);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Colors";
			// 
			// panel4
			// 
			this.panel4.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.tbHueShift,
																				 this.lblHueShift});
			this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel4.DockPadding.All = 5;
			this.panel4.Location = new System.Drawing.Point(0, 120);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(216, 60);
			this.panel4.TabIndex = 9;
			this.panel4.Paint += new System.Windows.Forms.PaintEventHandler(this.ShowTrackBack);
			// 
			// tbHueShift
			// 
			this.tbHueShift.AutoSize = false;
			this.tbHueShift.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbHueShift.Location = new System.Drawing.Point(5, 25);
			this.tbHueShift.Maximum = 359;
			this.tbHueShift.Name = "tbHueShift";
			this.tbHueShift.Size = new System.Drawing.Size(206, 30);
			this.tbHueShift.TabIndex = 7;
			this.tbHueShift.TickFrequency = 30;
			this.tbHueShift.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			this.tbHueShift.Scroll += new System.EventHandler(this.tbHueShift_Scroll);
			// 
			// lblHueShift
			// 
			this.lblHueShift.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblHueShift.Location = new System.Drawing.Point(5, 5);
			this.lblHueShift.Name = "lblHueShift";
			this.lblHueShift.Size = new System.Drawing.Size(206, 20);
			this.lblHueShift.TabIndex = 6;
			this.lblHueShift.Text = "HueShift";
			this.lblHueShift.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblHueShift.Paint += new System.Windows.Forms.PaintEventHandler(this.lblHueShift_Paint);
			// 
			// panel3
			// 
			this.panel3.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.tbSaturation,
																				 this.lblSaturation});
			this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel3.DockPadding.All = 5;
			this.panel3.Location = new System.Drawing.Point(0, 60);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(216, 60);
			this.panel3.TabIndex = 8;
			this.panel3.Paint += new System.Windows.Forms.PaintEventHandler(this.ShowTrackBack);
			// 
			// tbSaturation
			// 
			this.tbSaturation.AutoSize = false;
			this.tbSaturation.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbSaturation.Location = new System.Drawing.Point(5, 25);
			this.tbSaturation.Maximum = 100;
			this.tbSaturation.Minimum = -100;
			this.tbSaturation.Name = "tbSaturation";
			this.tbSaturation.Size = new System.Drawing.Size(206, 30);
			this.tbSaturation.TabIndex = 5;
			this.tbSaturation.TickFrequency = 20;
			this.tbSaturation.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			this.tbSaturation.Scroll += new System.EventHandler(this.tbSaturation_Scroll);
			// 
			// lblSaturation
			// 
			this.lblSaturation.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblSaturation.Location = new System.Drawing.Point(5, 5);
			this.lblSaturation.Name = "lblSaturation";
			this.lblSaturation.Size = new System.Drawing.Size(206, 20);
			this.lblSaturation.TabIndex = 4;
			this.lblSaturation.Text = "Saturation";
			this.lblSaturation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblSaturation.Paint += new System.Windows.Forms.PaintEventHandler(this.lblSaturation_Paint);
			// 
			// panel2
			// 
			this.panel2.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.tbLightness,
																				 this.lblBrightness});
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.DockPadding.All = 5;
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(216, 60);
			this.panel2.TabIndex = 7;
			this.panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.ShowTrackBack);
			// 
			// tbLightness
			// 
			this.tbLightness.AutoSize = false;
			this.tbLightness.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbLightness.Location = new System.Drawing.Point(5, 25);
			this.tbLightness.Maximum = 100;
			this.tbLightness.Minimum = -100;
			this.tbLightness.Name = "tbLightness";
			this.tbLightness.Size = new System.Drawing.Size(206, 30);
			this.tbLightness.TabIndex = 3;
			this.tbLightness.TickFrequency = 20;
			this.tbLightness.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			this.tbLightness.Scroll += new System.EventHandler(this.tbLightnessValueChange);
			// 
			// lblBrightness
			// 
			this.lblBrightness.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblBrightness.Location = new System.Drawing.Point(5, 5);
			this.lblBrightness.Name = "lblBrightness";
			this.lblBrightness.Size = new System.Drawing.Size(206, 20);
			this.lblBrightness.TabIndex = 2;
			this.lblBrightness.Text = "Brightness";
			this.lblBrightness.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblBrightness.Paint += new System.Windows.Forms.PaintEventHandler(this.lblBrightness_Paint);
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.propertyGrid1});
			this.tabPage3.ImageIndex = 2;
			this.tabPage3.Location = new System.Drawing.Point(4, 23);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(216, 317);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "Parameters";
			// 
			// propertyGrid1
			// 
			this.propertyGrid1.CommandsVisibleIfAvailable = true;
			this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyGrid1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
			this.propertyGrid1.HelpVisible = false;
			this.propertyGrid1.LargeButtons = false;
			this.propertyGrid1.LineColor = System.Drawing.Color.Bisque;
			this.propertyGrid1.Name = "propertyGrid1";
			this.propertyGrid1.Size = new System.Drawing.Size(216, 317);
			this.propertyGrid1.TabIndex = 4;
			this.propertyGrid1.Text = "propertyGrid1";
			this.propertyGrid1.ToolbarVisible = false;
			this.propertyGrid1.ViewBackColor = System.Drawing.Color.FloralWhite;
			this.propertyGrid1.ViewForeColor = System.Drawing.Color.Navy;
			this.propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.OnParameterChanged);
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.label2,
																				 this.label1,
																				 this.cbCustom,
																				 this.clbPresets});
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(190, 144);
			this.panel1.TabIndex = 5;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(160, 16);
			this.label2.TabIndex = 8;
			this.label2.Text = "Available elements:";
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.FloralWhite;
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label1.Location = new System.Drawing.Point(8, 104);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(172, 32);
			this.label1.TabIndex = 7;
			this.label1.Text = "Default settings is used for data elements.";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbCustom
			// 
			this.cbCustom.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbCustom.Location = new System.Drawing.Point(12, 88);
			this.cbCustom.Name = "cbCustom";
			this.cbCustom.Size = new System.Drawing.Size(176, 16);
			this.cbCustom.TabIndex = 6;
			this.cbCustom.Text = "Custom settings";
			this.cbCustom.CheckedChanged += new System.EventHandler(this.cbCustom_CheckedChanged);
			// 
			// clbPresets
			// 
			this.clbPresets.Location = new System.Drawing.Point(8, 24);
			this.clbPresets.Name = "clbPresets";
			this.clbPresets.Size = new System.Drawing.Size(172, 64);
			this.clbPresets.Sorted = false;
			this.clbPresets.TabIndex = 5;
			this.clbPresets.SelectedIndexChanged += new System.EventHandler(this.clbPresets_SelectedIndexChanged);
			this.clbPresets.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbPresets_ItemCheck);
			// 
			// SmartPainterEditorCtrl
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.panel1,
																		  this.tabControl1});
			this.Name = "SmartPainterEditorCtrl";
			this.Size = new System.Drawing.Size(432, 338);
			this.tabControl1.ResumeLayout(false);
			this.tabPage5.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tbHueShift)).EndInit();
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tbSaturation)).EndInit();
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tbLightness)).EndInit();
			this.tabPage3.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Colours drawn by DrawSampleToPanel; null or empty leaves the sample blank, and at most
		/// 16 are drawn.
		/// </summary>
		public Color[] GridColors
		{
			get
			{
				return fillColors;
			}
			set
			{
				fillColors = value;
			}
		}

		/// <summary>
		/// False only when a named element row is selected and the painter has a preset of that
		/// name; row 0, no selection or an unknown name all give true.
		/// </summary>
		bool IsCustom
		{
			get
			{
				if (clbPresets.SelectedIndex > 0)
				{
					if (bodyPainter.GetPreset((string)clbPresets.SelectedItem) != null)
						return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Saves the painter's values, loads dataParams, draws, then restores the saved set, so the
		/// selected element is shown without changing what the painter holds. GetAllValues has to
		/// run before SetAllValues, or the original values would be lost.
		/// </summary>
		private void panel1_Paint(object sender, PaintEventArgs e)
		{
			if (bodyPainter != null)
			{
				float[] dt = null;
				if (dataParams != null)
				{
					dt = bodyPainter.GetAllValues();
					bodyPainter.SetAllValues(dataParams);
				}
				// An element row always shows the dial view; otherwise the first two tabs show the
				// colour grid and the Parameters tab shows the dial.
				if (!IsCustom)
				{
					DrawCustomFlavor(e.Graphics);
				}
				else
				{
					switch (tabControl1.SelectedIndex)
					{
						case 0:
						case 1:
							DrawSampleToPanel(e.Graphics);
							break;
						default:
							DrawCustomFlavor(e.Graphics);
							break;
					}
				}

				if (dt != null)
					bodyPainter.SetAllValues(dt);
			}
		}

		/// <summary>
		/// Draws the light-angle dial: a circle inset 5 pixels, a yellow handle on it at
		/// lightPainter.Angle, a sample in the middle and an arrow toward the centre. For a
		/// 180-pixel square client area the circle is (5,5,170,170), w is 85 and the centre is
		/// (90,90); Angle 0 puts the handle at (5,90) on the left, and Angle 90 puts it at (90,5)
		/// at the top.
		/// </summary>
		void DrawCustomFlavor(Graphics gr)
		{
			gr.SmoothingMode = SmoothingMode.HighQuality;

			Rectangle rc = pnlPreview.ClientRectangle;
			rc.Inflate(-5, -5);
			gr.DrawEllipse(SystemPens.ControlText, rc);
			float w = rc.Width * 0.5f;
			float cx = rc.X + w;
			// The centre's y is taken from the width, so the layout assumes a square panel.
			float cy = rc.Y + w;
			ellipseCenter = new PointF(cx, cy);
			double ang = lightPainter.Angle * Math.PI / 180;
			float x = (float)(cx - w * Math.Cos(ang));
			float y = (float)(cy - w * Math.Sin(ang));
			ellipseRect = new RectangleF(x - 5, y - 5, 10, 10);
			gr.FillEllipse(Brushes.Yellow, ellipseRect);
			gr.DrawEllipse(SystemPens.ControlText, ellipseRect);

			RectangleF src = rc;
			src.Inflate(-30, -30);

			// The subscriber decides how the sample looks; Text carries the selected row name,
			// which is null when no row is selected.
			StyleEventArgs args = new StyleEventArgs();
			args.Text = (string)clbPresets.SelectedItem;
			RaiseSelectionChanged(this, args);
			// With a font, the word "text" is drawn across the dial area at a size of one fifth of
			// its height; otherwise a rectangle inset a further 30 pixels is drawn.
			if (args.Font != null)
				using (Font f = new Font(args.Font.FontFamily, 0.2f*(float)rc.Height, args.Font.Style))
					bodyPainter.DrawText(gr, "text", f, args.Color, rc);
			else
				bodyPainter.DrawRectangle(gr, args.Color, src);
			// The arrow runs from 0.7 of the sample width away, on the handle's side, to the
			// centre; with the 170-pixel circle above, the sample is 110 wide and the arrow 77
			// long.
			float r = src.Width * 0.7f;
			float dx = (float)(r * Math.Cos(ang));
			float dy = (float)(r * Math.Sin(ang));
			float x1 = cx - dx;
			float x2 = cx;
			float y1 = cy - dy;
			float y2 = cy;
			using (Pen p = new Pen(Color.Black, 2))
			{
				using (AdjustableArrowCap bigArrow = new AdjustableArrowCap(5, 5, false))
				{
					p.CustomEndCap = bigArrow;
					gr.DrawLine(p, x1, y1, x2, y2);
				}
			}
		}

		/// <summary>
		/// Lays the colours out in a square grid: 2 by 2 for up to four colours, 3 by 3 for five to
		/// nine, and 4 by 4 from ten, leaving cells past the count empty. Each cell is width/(w +
		/// 0.2) wide with 0.8 of it filled; for a 180-pixel panel and a 2 by 2 grid, a cell is
		/// about 81.8 wide and its swatch about 65.5 wide, starting 16.4 pixels in.
		/// </summary>
		void DrawSampleToPanel(Graphics gr)
		{
			if (fillColors == null || fillColors.Length == 0)
				return;

			int w = 2;
			int h = 2;
			if (fillColors.Length >= 5 && fillColors.Length <= 9)
			{
				w = 3;
				h = 3;
			}
			else
				if (fillColors.Length >= 10)
			{
				w = 4;
				h = 4;
			}
			RectangleF dest = pnlPreview.ClientRectangle;
			float gap = 0.1f;
			float sw = dest.Width/(w + 2*gap);
			float sh = dest.Height/(h + 2*gap);
			for (int row = 0; row < h; row++)
			{
				for (int col = 0; col < w; col++)
				{
					int n = row*w + col;
					if (n < fillColors.Length)
					{
						float x = dest.X + col*sw + 2*sw*gap;
						float y = dest.Y + row*sh + 2*sh*gap;
						RectangleF tmpr = new RectangleF(x, y, sw*(1 - 2*gap), sh*(1 - 2*gap));
						bodyPainter.DrawRectangleCore(gr, fillColors[n], tmpr, 3, 1, false);
					}
				}
			}
		}

		/// <summary>
		/// A drag starts only from Idle and only on a press inside the handle drawn by the last
		/// dial paint.
		/// </summary>
		private void pnlPreview_MouseDown(object sender, MouseEventArgs e)
		{
			if (state != DragState.Idle)
				return;

			if (ellipseRect.Contains(e.X, e.Y))
				state = SmartPainterEditorCtrl.DragState.Dragging;
		}

		private void pnlPreview_MouseMove(object sender, MouseEventArgs e)
		{
			if (state == SmartPainterEditorCtrl.DragState.Dragging)
			{
				// Atan2 of centre minus mouse mirrors the handle formula in DrawCustomFlavor, so
				// the handle lands under the cursor, with a result between -180 and 180 degrees. A
				// mouse left of the centre gives 0, and one straight above it gives 90.
				double angle = Math.Atan2((ellipseCenter.Y - (float)e.Y), (ellipseCenter.X - (float)e.X));
				angle *= 180/Math.PI;
				// Moves of less than one degree leave the angle unchanged.
				if (Math.Abs(angle - lightPainter.Angle) >= 1)
					lightPainter.Angle = (float)angle;
			}
		}

		/// <summary>
		/// Any release ends the drag and re-selects the thumbnail that matches the current values.
		/// </summary>
		private void pnlPreview_MouseUp(object sender, MouseEventArgs e)
		{
			state = SmartPainterEditorCtrl.DragState.Idle;
			RefreshPresetSelection();
		}

		/// <summary>
		/// Each invalidation of this control is passed on to the preview.
		/// </summary>
		protected override void OnInvalidated(InvalidateEventArgs e)
		{
			base.OnInvalidated(e);
			pnlPreview.Invalidate();
		}

		/// <summary>
		/// Copies the bar value into the wrapper when one exists and always refreshes the caption;
		/// the saturation and hue handlers below follow the same pattern.
		/// </summary>
		private void tbLightnessValueChange(object sender, EventArgs e)
		{
			if (lightPainter != null)
			{
				lightPainter.Brightness =  tbLightness.Value;
				pnlPreview.Invalidate();
			}
			lblBrightness.Text = string.Format(Localizer.GetString("Brightness") + ": {0}", tbLightness.Value);
		}

		/// <summary>
		/// Each tab change repaints, because the chosen tab decides between the sample grid and the
		/// dial.
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (pnlPreview != null)
				pnlPreview.Invalidate();

			if (((TabControl)sender).SelectedTab.Text == Localizer.GetString("Presets"))
				RefreshPresetSelection();
		}

		private void tbSaturation_Scroll(object sender, EventArgs e)
		{
			if (lightPainter != null)
			{
				lightPainter.Saturation = tbSaturation.Value;
				pnlPreview.Invalidate();
			}
			lblSaturation.Text = string.Format(Localizer.GetString("Saturation") + ": {0}", tbSaturation.Value);
		}

		private void tbHueShift_Scroll(object sender, EventArgs e)
		{
			if (lightPainter != null)
			{
				lightPainter.HueShift = tbHueShift.Value;
				pnlPreview.Invalidate();
			}
			lblHueShift.Text = string.Format(Localizer.GetString("HueShift") + ": {0}", tbHueShift.Value);
		}

		/// <summary>
		/// Property grid edits only repaint here; notifying the painter is left to OnDataChanged.
		/// </summary>
		private void OnParameterChanged(object s, PropertyValueChangedEventArgs e)
		{
			pnlPreview.Invalidate();
		}

		/// <summary>
		/// Copies the painter's base values as text to the clipboard, and they stay there after the
		/// program exits.
		/// </summary>
		private void fillPanel1_DoubleClick(object sender, EventArgs e)
		{
			Clipboard.SetDataObject(bodyPainter.GetBaseValuesString(), true);
		}

		/// <summary>
		/// Draws each thumbnail: saves all the painter's values, loads that preset's base values
		/// with shadow distance 0 and no scaling, draws a red rectangle, then restores the saved
		/// values. Notifications are switched off for the duration of the swap.
		/// </summary>
		private void ListBox1_DrawItem(object sender, DrawItemEventArgs e)
		{
			Graphics gr = e.Graphics;
			SmoothingMode sm = gr.SmoothingMode;
			gr.SmoothingMode = SmoothingMode.AntiAlias;

			RectangleF rc = e.Bounds;
			rc.Inflate(-3, -3);
			// The selected item gets a rounded 3-pixel frame in the back colour instead of a
			// filled background.
			if ((e.State & DrawItemState.Selected) > 0)
			{
				GraphicsPath path = GraphicsUtil.RoundRect(rc, 3F);
				Pen p = new Pen(e.BackColor, 3);
				gr.DrawPath(p, path);
				p.Dispose(); path.Dispose();
			}
			else
				e.DrawBackground();
			rc.Inflate(-3, -3);

			if (e.Index >= 0)
			{
				bodyPainter.notificationsEnabled = false;

				float[] dt = bodyPainter.GetAllValues();
				bodyPainter.SetBaseValues(EffectPreset.Presets[e.Index].Values);
				bodyPainter.ShadowDistance = 0;
				bodyPainter.ScaleToBounds = false;
				bodyPainter.DrawRectangleWithSize(e.Graphics, Color.Red, rc, 3);
				bodyPainter.SetAllValues(dt);

				bodyPainter.notificationsEnabled = true;
			}

			gr.SmoothingMode = sm;
		}

		/// <summary>
		/// Applies the chosen thumbnail's base values to the painter. If the selected element has
		/// its own value array, the preset is merged into that array: the painter's values are
		/// saved, the element's are loaded, the preset is applied, the result is copied into the
		/// element and dataParams, and the saved values are restored. A selection made by
		/// SelectMatchingPreset also runs this handler, while an index of -1 does nothing.
		/// </summary>
		private void ListBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (lbPresets.SelectedIndex >= 0)
			{
				EffectPreset tmpColorSetEntry = bodyPainter.GetPreset((string)clbPresets.SelectedItem);
				if (tmpColorSetEntry != null && tmpColorSetEntry.Values == null )
				{
					// An element with no values whose name contains ".Text" after the first
					// character uses the entry named by the part before it, so "Axis.Text" falls
					// back to "Axis", and the merged array is then written to that entry.
					if (tmpColorSetEntry.Name.IndexOf(".Text") > 0)
					{
						string str = tmpColorSetEntry.Name.Substring(0, tmpColorSetEntry.Name.IndexOf(".Text"));
						tmpColorSetEntry = bodyPainter.GetPreset(str);
					}
				}
				if (tmpColorSetEntry != null && tmpColorSetEntry.Values != null)
				{
					float[] referencesTable = bodyPainter.GetAllValues();
					bodyPainter.SetAllValues(tmpColorSetEntry.Values);
					bodyPainter.SetBaseValues(EffectPreset.Presets[lbPresets.SelectedIndex].Values);
					float[] tmpSettings = bodyPainter.GetAllValues();
					// Slot 9 of a value array carries the element's Enabled flag as 1 or 0.
					tmpSettings[9] = (tmpColorSetEntry.Enabled == true) ? 1 : 0;
					dataParams = tmpColorSetEntry.Values = tmpSettings;
					bodyPainter.SetAllValues(referencesTable);
				}
				else
					bodyPainter.SetBaseValues(EffectPreset.Presets[lbPresets.SelectedIndex].Values);

				pnlPreview.Invalidate();
				bodyPainter.NotifyChanges();
			}
		}

		/// <summary>
		/// Draws a grey swatch at the left end and a white one at the right end of the caption,
		/// each twice the caption height wide, less a 2-pixel inset.
		/// </summary>
		private void lblBrightness_Paint(object sender, PaintEventArgs e)
		{
			Graphics gr = e.Graphics;
			SmoothingMode sm = gr.SmoothingMode;
			gr.SmoothingMode = SmoothingMode.AntiAlias;

			Rectangle rc = lblBrightness.ClientRectangle;
			Rectangle r1 = new Rectangle(rc.Location, new Size(rc.Height * 2, rc.Height));
			r1.Inflate(-2, -2);
			GraphicsPath path = GraphicsUtil.RoundRect(r1, 3F);
			e.Graphics.FillPath(Brushes.Gray, path);
			e.Graphics.DrawPath(Pens.Black, path);
			path.Dispose();

			r1.X = rc.Right - 2 - r1.Width;
			path = GraphicsUtil.RoundRect(r1, 3F);
			e.Graphics.FillPath(Brushes.White, path);
			e.Graphics.DrawPath(Pens.Black, path);
			path.Dispose();

			gr.SmoothingMode = sm;
		}

		/// <summary>
		/// Shared Paint handler of the three bar panels: draws a rounded frame inset 2 pixels and
		/// ignores senders that are not panels.
		/// </summary>
		private void ShowTrackBack(object sender, PaintEventArgs e)
		{
			Panel pnl = sender as Panel;
			if (pnl == null) return;
			Rectangle rc = pnl.ClientRectangle;
			rc.Inflate(-2, -2);

			GraphicsPath path = GraphicsUtil.RoundRect(rc, 3F);
			e.Graphics.DrawPath(SystemPens.ControlDark, path);
			path.Dispose();
		}

		/// <summary>
		/// The doubled stops at .333 and .667 give three solid bands of red, green and blue rather
		/// than a blend. The left swatch passes each colour through SmartPainter2.AdjustColor with
		/// -75 as the second adjustment, and the right swatch uses the colours unchanged.
		/// </summary>
		private void lblSaturation_Paint(object sender, PaintEventArgs e)
		{
			Graphics gr = e.Graphics;
			SmoothingMode sm = gr.SmoothingMode;
			gr.SmoothingMode = SmoothingMode.AntiAlias;

			Rectangle rc = lblSaturation.ClientRectangle;
			Rectangle r1 = new Rectangle(rc.Location, new Size(rc.Height * 2, rc.Height));
			r1.Inflate(-2, -2);
			LinearGradientBrush b = new LinearGradientBrush(r1, Color.Red, Color.Blue, 0f);
			ColorBlend cb = new ColorBlend(6);
			cb.Colors = new Color[] {Color.Red, Color.Red, Color.LimeGreen, Color.LimeGreen, Color.Blue, Color.Blue};
			for (int i = 0; i < cb.Colors.Length; i++)
				cb.Colors[i] = SmartPainter2.AdjustColor(cb.Colors[i], 0, -75, 0);
			cb.Positions = new float[] {.0F, .333F, .333F, .667F, .667F, 1};
			b.InterpolationColors = cb;
			b.GammaCorrection = true;
			GraphicsPath path = GraphicsUtil.RoundRect(r1, 3F);
			e.Graphics.FillPath(b, path);
			e.Graphics.DrawPath(Pens.White, path);
			path.Dispose();
			b.Dispose();

			r1.X = rc.Right - 2 - r1.Width;
			b = new LinearGradientBrush(r1, Color.Red, Color.Blue, 0f);
			cb = new ColorBlend(6);
			cb.Colors = new Color[] {Color.Red, Color.Red, Color.LimeGreen, Color.LimeGreen, Color.Blue, Color.Blue};
			cb.Positions = new float[] {.0F, .333F, .333F, .667F, .667F, 1};
			b.InterpolationColors = cb;
			b.GammaCorrection = true;
			path = GraphicsUtil.RoundRect(r1, 3F);
			e.Graphics.FillPath(b, path);
			e.Graphics.DrawPath(Pens.White, path);
			path.Dispose();
			b.Dispose();

			gr.SmoothingMode = sm;
		}

		/// <summary>
		/// Draws one rainbow swatch, violet to red in seven evenly spaced stops, at the left of the
		/// hue caption.
		/// </summary>
		private void lblHueShift_Paint(object sender, PaintEventArgs e)
		{
			Graphics gr = e.Graphics;
			SmoothingMode sm = gr.SmoothingMode;
			gr.SmoothingMode = SmoothingMode.AntiAlias;
			
			Rectangle rc = lblHueShift.ClientRectangle;

			Rectangle r1 = new Rectangle(rc.Location, new Size(rc.Height*2, rc.Height));
			r1.Inflate(-2, -2);
			LinearGradientBrush b = new LinearGradientBrush(r1, Color.Violet, Color.Red, 0f);
			ColorBlend cb = new ColorBlend(7);
			cb.Colors = new Color[] {Color.Violet, Color.Blue, Color.LightBlue, Color.Green, 
									Color.Yellow, Color.Orange, Color.Red};
			cb.Positions = new float[] {.0F, .1667F, .3333F, .5f, .6667F, .8333F, 1};
			b.InterpolationColors = cb;
			b.GammaCorrection = true;
			GraphicsPath path = GraphicsUtil.RoundRect(r1, 3F);
			gr.FillPath(b, path);
			gr.DrawPath(Pens.White, path);
			path.Dispose();
			b.Dispose();
			gr.SmoothingMode = sm;
		}

		/// <summary>
		/// Owner-draws each tab: a square icon as tall as the inset bounds, then the caption
		/// centred in the rest, bold when the state equals Selected. Tab 2 gets a page icon with
		/// three lines; the other tabs get four corner squares 0.4 of the icon wide, in red shades
		/// for tab 0 and red, green, blue and grey for tab 1.
		/// </summary>
		private void tabControl1_DrawItem1(object sender, DrawItemEventArgs e)
		{
			Graphics gr = e.Graphics;
			SmoothingMode sm = gr.SmoothingMode;
			gr.SmoothingMode = SmoothingMode.AntiAlias;

			RectangleF rc = e.Bounds;
			rc.Inflate(-3, -3);
			
			RectangleF r1 = rc;
			rc.Width = rc.Height;
			r1.X = rc.Right;
			r1.Width -= rc.Width;
			StringFormat s = new StringFormat();
			s.Alignment = StringAlignment.Center;
			s.LineAlignment = StringAlignment.Center;
			using (Font font = new Font(e.Font, e.State == DrawItemState.Selected? FontStyle.Bold: FontStyle.Regular))
				gr.DrawString(tabControl1.TabPages[e.Index].Text, 
					font, SystemBrushes.ControlText, r1, s); 
			
			if (e.Index == 2)
			{
				rc.Inflate(-1, 0);
				GraphicsPath path = GraphicsUtil.RoundRect(rc, 3F);
				e.Graphics.FillPath(Brushes.FloralWhite, path);
				e.Graphics.DrawPath(Pens.Black, path);
				e.Graphics.DrawLine(Pens.DarkBlue, rc.X + 2, rc.Y + rc.Height*0.25f, rc.Right - 2, rc.Y + rc.Height*0.25f);
				e.Graphics.DrawLine(Pens.DarkBlue, rc.X + 2, rc.Y + rc.Height*0.50f, rc.Right - 2, rc.Y + rc.Height*0.50f);
				e.Graphics.DrawLine(Pens.DarkBlue, rc.X + 2, rc.Y + rc.Height*0.75f, rc.Right - 2, rc.Y + rc.Height*0.75f);
				path.Dispose();
			}
			else
			{
				float w = rc.Width*0.4f;
				Brush[] fillBrushes = new Brush[]{Brushes.Red, Brushes.Maroon, Brushes.MistyRose, Brushes.DarkRed};
				if (e.Index == 1)
					fillBrushes = new Brush[]{Brushes.Red, Brushes.Green, Brushes.Blue, Brushes.LightGray};
				GraphicsPath path = GraphicsUtil.RoundRect(new RectangleF(rc.X, rc.Y, w, w), 2f);
				e.Graphics.FillPath(fillBrushes[0], path);
				e.Graphics.DrawPath(Pens.Black, path);
				path.Dispose();

				path = GraphicsUtil.RoundRect(new RectangleF(rc.Right - w, rc.Y, w, w), 2f);
				e.Graphics.FillPath(fillBrushes[1], path);
				e.Graphics.DrawPath(Pens.Black, path);
				path.Dispose();

				path = GraphicsUtil.RoundRect(new RectangleF(rc.Left, rc.Bottom - w, w, w), 2f);
				e.Graphics.FillPath(fillBrushes[2], path);
				e.Graphics.DrawPath(Pens.Black, path);
				path.Dispose();

				path = GraphicsUtil.RoundRect(new RectangleF(rc.Right- w, rc.Bottom - w, w, w), 2f);
				e.Graphics.FillPath(fillBrushes[3], path);
				e.Graphics.DrawPath(Pens.Black, path);
				path.Dispose();
			}

			gr.SmoothingMode = sm;
		}

		/// <summary>
		/// ItemCheck fires before the box changes, so the new state comes from e.NewValue. Row 0
		/// sets ElementSource.Active; any other row sets Enabled on the preset of that name and
		/// notifies, and a name with no preset is ignored.
		/// </summary>
		private void clbPresets_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			if (e.Index > 0)
			{
				EffectPreset tmpColorSetEntry = bodyPainter.GetPreset((string)clbPresets.Items[e.Index]);
				if (tmpColorSetEntry != null)
				{
					tmpColorSetEntry.Enabled = (e.NewValue == CheckState.Checked);
					bodyPainter.NotifyChanges();	
				}
			}
			else if (e.Index == 0)
				ElementSource.Active = (e.NewValue == CheckState.Checked);
		}

		/// <summary>
		/// Resets to the painter's own values. For an element row it then loads the element's array
		/// into dataParams and ElementName, ticks Custom when an array exists, and shows the
		/// description. For row 0, Custom is ticked and disabled, which cbCustom_CheckedChanged
		/// ignores because it acts only on rows above 0. Finally the bars are resynced from the
		/// wrapper, the preview and grid are refreshed, and SettingsChanged is raised.
		/// </summary>
		private void clbPresets_SelectedIndexChanged(object sender, EventArgs e)
		{
			dataParams = null;
			SelectedPainter.ElementName = null;

			if (clbPresets.SelectedIndex > 0)
			{
				EffectPreset tmpColorSetEntry = bodyPainter.GetPreset((string)clbPresets.SelectedItem);
				if (tmpColorSetEntry != null)
				{
					dataParams = tmpColorSetEntry.Values;
					SelectedPainter.ElementName = tmpColorSetEntry.Name;
					// The flag keeps cbCustom_CheckedChanged from creating or discarding the
					// element's values while the box only reflects them.
					ignoreEvents = true;
					cbCustom.Checked = (tmpColorSetEntry.Values != null);
					ignoreEvents = false;
					cbCustom.Enabled = true;
					label1.Text = tmpColorSetEntry.Description;
					// A ".Text" entry without values shows the values of the entry named before
					// ".Text", and the wrapper is marked as loaded.
					if (tmpColorSetEntry.Values == null &&
						tmpColorSetEntry.Name.IndexOf(".Text") > 0)
					{
						string str = tmpColorSetEntry.Name.Substring(0, tmpColorSetEntry.Name.IndexOf(".Text"));
						tmpColorSetEntry = bodyPainter.GetPreset(str);
						if (tmpColorSetEntry != null && tmpColorSetEntry.Values != null)
						{
							dataParams = tmpColorSetEntry.Values;
							SelectedPainter.ElementName = tmpColorSetEntry.Name;
							SelectedPainter.IsLoaded = true;
						}
					}
				}
			}
			else if (clbPresets.SelectedIndex == 0)
			{
				cbCustom.Checked = true;
				cbCustom.Enabled = false;
				label1.Text = Localizer.GetString("Default settings are used for data elements.");
			}

			SelectMatchingPreset(dataParams);

			tbHueShift.Value = lightPainter.HueShift;
			tbLightness.Value = lightPainter.Brightness;
			tbSaturation.Value = lightPainter.Saturation;
			UpdateTracksInfo();

			pnlPreview.Invalidate();
			propertyGrid1.Refresh();

			RaiseSettingsChanged((string)clbPresets.SelectedItem, EventArgs.Empty);
		}

		/// <summary>
		/// Ticking Custom on an element with no values gives it a copy of the painter's current
		/// values, with slot 9 set from Enabled; values already present are kept. Unticking
		/// discards the element's values, and for a ".Text" entry the preview then uses the parent
		/// entry when that entry has values.
		/// </summary>
		private void cbCustom_CheckedChanged(object sender, EventArgs e)
		{
			if (ignoreEvents)
				return;
			if (clbPresets.SelectedIndex > 0)
			{
				EffectPreset tmpColorSetEntry = bodyPainter.GetPreset((string)clbPresets.SelectedItem);
				if (tmpColorSetEntry != null)
				{
					if (cbCustom.Checked)
					{
						if (tmpColorSetEntry.Values == null)
						{
							float[] tmpSettings = bodyPainter.GetAllValues();
							tmpSettings[9] = (tmpColorSetEntry.Enabled == true) ? 1 : 0;
							tmpColorSetEntry.Values = tmpSettings;
						}
					}
					else
					{
						tmpColorSetEntry.Values = null;
						if (tmpColorSetEntry.Name.IndexOf(".Text") > 0)
						{
							string str = tmpColorSetEntry.Name.Substring(0, tmpColorSetEntry.Name.IndexOf(".Text"));
							EffectPreset tmpColorSetEntry2 = bodyPainter.GetPreset(str);
							if (tmpColorSetEntry2 != null && tmpColorSetEntry2.Values != null)
								tmpColorSetEntry = tmpColorSetEntry2;
						}
					}

					SelectedPainter.ElementName = tmpColorSetEntry.Name;
					dataParams = tmpColorSetEntry.Values;
					SelectMatchingPreset(dataParams);
					pnlPreview.Invalidate();
					bodyPainter.NotifyChanges();	
				}
			}
		}
		
		/// <summary>
		/// True while the Custom box is being set from code.
		/// </summary>
		bool ignoreEvents;

		/// <summary>
		/// Selects the thumbnail that matches the given array. When the array is null, it falls
		/// back to the selected element's values and then to the painter's base values. A changed
		/// lbPresets.SelectedIndex raises ListBox1_SelectedIndexChanged, which applies that preset
		/// again.
		/// </summary>
		internal void SelectMatchingPreset(float[] startSetttings)
		{
			if (startSetttings == null)
			{
				EffectPreset tmpColorSetEntry = bodyPainter.GetPreset((string)clbPresets.SelectedItem);
				startSetttings = 
					(tmpColorSetEntry == null || tmpColorSetEntry.Values == null)?
					bodyPainter.GetBaseValues(): tmpColorSetEntry.Values;
			}
			lbPresets.SelectedIndex = EffectPreset.FindPreset(startSetttings);
		}

		internal void RefreshPresetSelection()
		{
			SelectMatchingPreset(null);
		}

		/// <summary>
		/// Rebuilds the bars and element list from the current painter, like the ElementSource
		/// setter but without a new wrapper. lightPainter must already exist, so ElementSource has
		/// to be set first.
		/// </summary>
		internal void ReloadElements()
		{
			tbHueShift.Value = lightPainter.HueShift;
			tbLightness.Value = lightPainter.Brightness;
			tbSaturation.Value = lightPainter.Saturation;
			UpdateTracksInfo();
			clbPresets.Items.Clear();
			clbPresets.Items.Add("Default");
			clbPresets.SetItemChecked(0, ElementSource.Active);
			string[] keys = bodyPainter.GetPresetNames();
			if (keys != null)
			{
				Array.Sort(keys);
				for (int i = 0; i < keys.Length; i++)
				{
					int df = clbPresets.Items.Add(keys[i]);
					EffectPreset bi = bodyPainter.GetPreset(keys[i]);
					clbPresets.SetItemChecked(df, bi.Enabled);
				}
			}
			clbPresets.SelectedIndex = 0;
			RefreshPresetSelection();
			propertyGrid1.Refresh();
			pnlPreview.Invalidate();
		}

		/// <summary>
		/// Drag states read and set by the preview mouse handlers; Idle is the default value.
		/// </summary>
		private enum DragState
		{
			Idle,
			Dragging,
			Pending
		}
	}
}
