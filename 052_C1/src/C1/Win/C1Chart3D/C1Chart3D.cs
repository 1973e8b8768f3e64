using System;
using System.Reflection;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Drawing.Imaging;
using System.Windows.Forms;
using C1.Win.C1Chart3DBase;

namespace C1.Win.C1Chart3D
{
	/// <summary>
	/// Represents a charting control that can render various types of 3D charts.
	/// </summary>
	[
		ToolboxItem(true),
		ToolboxBitmap(typeof(C1Chart3D), "C1Chart3D.png"),
		LicenseProvider(),
		LocalizedDescription("Represents a charting control that can render various types of 3D charts."),
		Designer(typeof(Chart3DDesigner)),
	]
	public class C1Chart3D : C1.Win.C1Chart3DBase.baseChart, IThemeListener
	{
		#region Fields (and corresponding Properties)

		// containers
		private IContainer components = null;

		// child components
		private Chart3DLabels	_labels;
		private Chart3DGroups	_groups;
		private Style _ctrlStyle;
		private Style _areaStyle;
		private Style _footerStyle;
		private Style _headerStyle;
		private Style _legendStyle;
		private Style _defLabelStyle;
		private Title _header,_footer;

		// private fields
		internal LicenseGuard licenseHelper;
		internal bool savingTemplate = false;
		private bool _busy = false;
		private Interaction _action;

		/// <summary>
		/// Setting the theme rebinds every style node to the matching entry of the new theme:
		/// Control, Area, Footer, Header, Legend and LabelStyleDefault.
		/// </summary>
		internal StyleContext CurrentTheme 
		{
			get 
			{
				return styles;
			}
			set 
			{
				styles = value;
				// refresh styles
				m_ctrlStyle.ChartStyleChanged -= new StyleChangedHandler(this.HandleStyleChanged);
				m_ctrlStyle.SetStyleNode(styles.GetStyle("Control"));
				// The public Style wrappers are repointed here as well. Without this they would
				// keep editing the style objects of the previous theme.
				this._ctrlStyle.ChartStyle = m_ctrlStyle;
				m_ctrlStyle.ChartStyleChanged += new StyleChangedHandler(this.HandleStyleChanged);
				m_areaStyle.SetStyleNode(styles.GetStyle("Area"));
				this._areaStyle.ChartStyle = m_areaStyle;
				ChartArea.AttachStyle(m_areaStyle);
				m_footerStyle.SetStyleNode(styles.GetStyle("Footer"));
				this._footerStyle.ChartStyle = m_footerStyle;
				m_footer.AttachStyle(m_footerStyle);
				m_headerStyle.SetStyleNode(styles.GetStyle("Header"));
				this._headerStyle.ChartStyle = m_headerStyle;
				m_header.AttachStyle(m_headerStyle);
				m_legendStyle.SetStyleNode(styles.GetStyle("Legend"));
				this._legendStyle.ChartStyle = m_legendStyle;
				Legend.AttachStyle(m_legendStyle);
				ChartLabels.AttachStyle(styles.GetStyle("LabelStyleDefault"));
				// The default label wrapper takes whatever LabelStyleBase the labels hold after
				// AttachStyle, so this line must stay after the AttachStyle call.
				this._defLabelStyle.ChartStyle = ChartLabels.LabelStyleBase;
			}
		}

		/// <summary>
		/// Builds the child objects and their style wrappers. Both constructors and Reset call it,
		/// so after a Reset every wrapper and title is a new instance bound to the new base styles.
		/// </summary>
		private void Chart3D()
		{
			// create internal components
			_groups = new Chart3DGroups(this);
			// The area and legend get their style nodes when they are created, so m_areaStyle and
			// m_legendStyle must already exist at this point.
			m_chartarea = new Chart3DArea(m_areaStyle, this);
			legend = new Chart3DLegend(m_legendStyle, this);
			_labels = new Chart3DLabels(this);
			// fields of the wrappers for style properties
			_ctrlStyle = new Style(m_ctrlStyle);
			_areaStyle = new Style(m_areaStyle);
			_headerStyle = new Style(m_headerStyle);
			_footerStyle = new Style(m_footerStyle);
			_legendStyle = new Style(m_legendStyle);
			// Unlike the other wrappers, this one wraps the label collection's own base style, so
			// _labels has to be created first.
			_defLabelStyle = new Style(_labels.LabelStyleBase);

			_header = new Title(base.Header);
			_footer = new Title(base.Footer);
			serializer = new ChartPersister(this);
			// The cached Interaction is dropped, and the Interaction getter builds a new one bound
			// to the new chart view.
			if (_action != null)
			{
				_action = null;
			}
		}

		/// <summary>
		/// Update depth is raised before the base reset and the rebuild, so the half-built chart is
		/// not drawn. EndUpdateInvalidate balances it and repaints once.
		/// </summary>
		public override void Reset()
		{
			base.IncrementUpdateDepth();
			base.Reset();
			Chart3D();
			// Right after a reset there may be no groups at all, so the refresh only runs when a
			// first group exists.
			if (this.ChartGroups!=null && this.ChartGroups.Group0!=null)
			  this.ChartGroups.Group0.RefreshChart();
			this.EndUpdateInvalidate();
		}
        #endregion

		#region Constructor/Destructor

		/// <summary>
		/// Initializes a new instance of the C1Chart3D class.
		/// </summary>
		public C1Chart3D()
		{
			// Licensing is only validated when the caller is another assembly. Instances created
			// inside this assembly use a guard that skips validation.
			if (!Assembly.GetCallingAssembly().Equals(Assembly.GetExecutingAssembly()))
			{
				licenseHelper = new LicenseGuard();
				// Check if the license is valid
				licenseHelper.Validate(typeof(C1Chart3D), this);
			}
			else
			{
				licenseHelper = new LicenseGuard(false);
			}

			// Initialize creation of the main chart components
			Chart3D();
		}

		/// <summary>
		/// Initializes a new instance of the C1Chart3D class.
		/// </summary>
		/// <param name="info">Serialization information.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected C1Chart3D(string info) : base(info)
		{
			// fields initializers:
			licenseHelper = new LicenseGuard (info);
			// The caller's assembly is passed on so validation is done against it rather than
			// against this assembly.
			licenseHelper.ValidateAgainst (typeof (C1Chart3D), this, Assembly.GetCallingAssembly());

			// Initialize creation of the main chart components
			Chart3D();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		public void Dispose()
		{
			// The license is released before the contained components and the base control are
			// disposed.
			licenseHelper.ReleaseLicense();
			if (components != null) components.Dispose();
			base.Dispose();
		}

		/// <summary>
		/// In the designer, an empty chart gets a default group and sample data so it has something
		/// to show. OnCreateControl repeats this check in case initialization never ran.
		/// </summary>
		public override void EndInit()
		{
			base.EndInit();
			if (this.DesignMode && _groups.ChartGroupsCollection.Count==0)
			{
				_groups.ChartGroupsCollection.EnsureDefaultGroup();
				_groups[0].ChartData.CreateDefaultGrid();
			}
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			if (this.DesignMode && _groups.ChartGroupsCollection.Count==0)
			{
				_groups.ChartGroupsCollection.EnsureDefaultGroup();
				_groups[0].ChartData.CreateDefaultGrid();
				// Passing false here avoids adding a second default group, since one was just
				// added above.
				SetDefaultChart(false);
			}
		}


		/// <summary>
		/// When initdata is true, a default group with sample data is added first. The rest always
		/// assumes ChartGroups[0] exists, so with false the caller must make sure a group is
		/// present.
		/// </summary>
		internal protected void SetDefaultChart(bool initdata)
		{
			base.IncrementUpdateDepth();
			if (initdata)
			{
				_groups.ChartGroupsCollection.EnsureDefaultGroup();
				_groups[0].ChartData.CreateDefaultGrid();
			}
			// In web rendering the control background is set. Otherwise only the chart area
			// background is set.
			if (m_isWeb)
				this.BackColor = SystemColors.Window;
			else
				ChartArea.Style.BackColor = SystemColors.Window;

			Header.Visible = false;
			Footer.Visible = false;
			ChartArea.Style.ForeColor = SystemColors.ControlDarkDark;
			ChartArea.Style.Border.BorderStyle = BorderStyleEnum.Solid; 
			ChartArea.Style.Border.Color = SystemColors.ControlDark;
			ChartArea.Style.Border.Rounding.All = 10;
			Style.Border.BorderStyle = BorderStyleEnum.Solid;
			Style.Border.Thickness = 1;
			Style.Border.Color = SystemColors.ControlDark;

			Chart3DElevation elev = ChartGroups[0].Elevation;
				elev.MeshBottomColor = Color.DarkBlue;
				elev.MeshTopColor = Color.DarkRed;
				elev.ShadedBottomColor = Color.LightBlue;
				elev.ShadedTopColor = Color.MistyRose;
			ChartGroups.ContourStyles.ColorSet = ColorSetEnum.RevRainbow;
			this.EndUpdateInvalidate();
		}
		
		#endregion

		#region opt: UseAntiAlias and descendants

		/// <summary>
		/// Gets or sets a value indicating whether to use anti-aliasing when rendering the chart.
		/// </summary>
		[DefaultValue(false), EditorBrowsable(EditorBrowsableState.Never), Browsable(false), 
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
		 LocalizedDescription("Gets or sets a value indicating whether to use anti-aliasing when rendering the chart.")]
		[Obsolete("Instead, use UseAntiAliasedText and UseAntiAliasedGraphics to manage text and graphics antialiasing independently.")]
		public new bool UseAntiAlias 
		{
			get 
			{
				return base.UseAntiAlias;
			}
			set 
			{
				base.UseAntiAlias = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to use anti-aliasing while rendering chart text (only).
		/// </summary>
		[LocalizedDescription("Gets or sets a value indicating whether to use anti-aliasing while rendering chart text (only).")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new bool UseAntiAliasedText 
		{
			get 
			{
				return base.UseAntiAliasedText;
			}
			set
			{
				base.UseAntiAliasedText = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to use anti-aliasing while rendering chart graphics (only).
		/// </summary>
		[LocalizedDescription("Gets or sets a value indicating whether to use anti-aliasing while rendering chart graphics (only).")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new bool UseAntiAliasedGraphics
		{
			get 
			{
				return base.UseAntiAliasedGraphics;
			}
			set
			{
				base.UseAntiAliasedGraphics = value;
			}
		}
		#endregion

		#region opt: DesignMode
		internal bool IsInDesignOrWizard
		{
			get { return this.DesignMode || _busy; }
		}
		#endregion

		#region opt: UseGrayscale
		/// <summary>
		/// Gets or sets a value indicating whether to render the chart with grayscale instead of color.
		/// </summary>
		[DefaultValue(false), 
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		 LocalizedDescription("Gets or sets a value indicating whether to render the chart with grayscale instead of color.")]
		public new bool UseGrayscale
		{
			get 
			{
				return base.UseGrayscale;
			}
			set
			{
				base.UseGrayscale = value;
			}
		}
		#endregion

		#region drawing code
		public override void Draw (Graphics g, Rectangle r)
		{
			Legend.GetEffectiveOrientation ();
			// For a nonzero origin, the drawing is shifted with a transform and r is rebased to
			// (0,0). For example, r=(10,20,300,200) draws at origin 0,0 with a +10,+20 transform.
			// The base and label code then always work in local coordinates.
			bool translated = r.X != 0 || r.Y != 0;
			PointF t = PointF.Empty;
			if (translated)
			 {
				t = r.Location;
				g.TranslateTransform (r.X, r.Y);
				r.X = 0;
				r.Y = 0;
			  }

			base.Draw (g, r);

			// Labels are skipped while an interaction is running a legend gesture, unless the view
			// is in full preview mode.
			if (ChartArea.View.Interaction != null && (!ChartArea.View.Interaction.IsDragging || 
				 ChartArea.View.PreviewMethod == PreviewMethodEnum.PreviewFull))
			{
				// Handlers may change label layout, so they run before the labels are drawn.
				if (HasLayoutLabelsHandlers)
					this.OnLayoutLabels (EventArgs.Empty);
				// always draw labels because it may deserve to interact
				_labels.DrawLabels (g, r);
			}

			string nagscreen = null;
			// The local starts as null, so only the web evaluation message can set the overlay
			// text.
			if (nagscreen == null && webEvalMessage != null)
				nagscreen = webEvalMessage;
			if (nagscreen != null)
				drawNagText (g, nagscreen, r.Size);

			// restore original translation if changed
			if (translated && !t.IsEmpty)
				g.TranslateTransform (-t.X, -t.Y);
		}
		#endregion

		#region other public members

		#region Repaint property
		/// <include file='CodeComments/Enums.xml' path='C1CodeComments/Behavior/Repaint/*'/>
		[LocalizedCategory("Behavior"), DefaultValue(true)]
		[LocalizedDescription("Gets or sets permission to allow the chart to redraw itself")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[RefreshProperties( RefreshProperties.Repaint )]
		public bool Repaint
		{
			get { return allowRepaint; }
			set 
			{ 
				allowRepaint = value;
				// Turning repaint back on forces the update depth to zero, so pending updates are
				// discarded instead of being balanced one by one.
				if (value) {
					updateDepth = 0;
					this.Invalidate();
				}
			}
		}
		#endregion

		#region Helper Object Accessors (ChartArea, ChartLabels, ChartGroups)

		/// <summary>
		/// Gets the control chart area object
		/// </summary>
		[
			LocalizedCategory("Misc"),
			LocalizedDescription("Gets the control chart area object"),
			RefreshProperties(RefreshProperties.Repaint),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public new Chart3DArea ChartArea
		{
			get { return (Chart3DArea) base.ChartArea; }
		}

		/// <summary>
		/// Gets the control legend object
		/// </summary>
		[
			LocalizedCategory("Titles"),
			LocalizedDescription("Gets the control legend object"),
			RefreshProperties( RefreshProperties.Repaint ),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public new Chart3DLegend Legend
		{
			get { return (Chart3DLegend) base.Legend; }
		}

		/// <summary>
		/// Gets the control chart labels object
		/// </summary>
		[
			LocalizedCategory("Misc"),
			LocalizedDescription("Gets the control chart labels object"),
			RefreshProperties(RefreshProperties.Repaint),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public Chart3DLabels ChartLabels
		{
			get { return _labels; }
		}

		/// <summary>
		/// Gets the control chart groups object
		/// </summary>
		[
			LocalizedCategory("Misc"),
			LocalizedDescription("Gets the control chart groups object"),
			RefreshProperties(RefreshProperties.Repaint),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public Chart3DGroups ChartGroups
		{
			get { return _groups; }
		}
		#endregion

		#region Styles properties
		[EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		[LocalizedCategory("Styles")]
		internal baseChartStyle ChartStyleBase { get { return base.Style; } }

		/// <summary>
		/// Gets the chart style
		/// </summary>
		[
			LocalizedCategory("Styles"),
			LocalizedDescription("Gets the chart style"),
			RefreshProperties(RefreshProperties.Repaint),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public new Style Style
		{
			get { return _ctrlStyle; }
		}


		/// <summary>
		/// Gets the legend style
		/// </summary>
		[
			LocalizedCategory("Styles"),
			LocalizedDescription("Gets the legend style"),
			RefreshProperties(RefreshProperties.Repaint),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public Style LegendStyle
		{
			get { return _legendStyle; }
		}

		/// <summary>
		/// Gets the footer style
		/// </summary>
		[
			LocalizedCategory("Styles"),
			LocalizedDescription("Gets the footer style"),
			RefreshProperties(RefreshProperties.Repaint),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public Style FooterStyle
		{
			get { return _footerStyle; }
		}

		/// <summary>
		/// Gets the header style
		/// </summary>
		[
			LocalizedCategory("Styles"),
			LocalizedDescription("Gets the header style"),
			RefreshProperties(RefreshProperties.Repaint),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		]
		public Style HeaderStyle
		{
			get { return _headerStyle; }
		}

		/// <summary>
		/// Gets the default label style
		/// </summary>
		[
			LocalizedCategory("Styles"),
			LocalizedDescription("Gets the default label style"),
			RefreshProperties(RefreshProperties.Repaint),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public Style DefaultLabelStyle
		{
			get { return _defLabelStyle; }
		}

		/// <summary>
		/// Gets the chart area style
		/// </summary>
		[
			LocalizedCategory("Styles"),
			LocalizedDescription("Gets the chart area style"),
			RefreshProperties(RefreshProperties.Repaint),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public Style AreaStyle
		{
			get { return _areaStyle; }
		}
		#endregion

		#region Titles
		/// <summary>
		/// Gets the control header object
		/// </summary>
		[
			LocalizedCategory("Titles"),
			LocalizedDescription("Gets the control header object"),
			RefreshProperties(RefreshProperties.Repaint),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public Title Header
		{
			get { return _header; }
		}

		/// <summary>
		/// Gets the control footer object
		/// </summary>
		[
			LocalizedCategory("Titles"),
			LocalizedDescription("Gets the control footer object"),
			RefreshProperties(RefreshProperties.Repaint),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public Title Footer
		{
			get { return _footer; }
		}
		#endregion

		#region Save, Load, Template chart & other locations

		public void SaveChartToFile(string filename)
		{
			serializer.SaveToFile(filename);
		}

		public override string SaveChartToString()
		{	
			return serializer.ToXml();
		}

		public string SaveChartToString(bool formatting)
		{	
			return serializer.ToXml(formatting);
		}

		public void LoadChartFromFile(string filename)
		{
			serializer.LoadFromFile(filename);
		}

		public override void LoadChartFromString(string s)
		{
			serializer.FromXml(s);
		}

		public void SaveChartTemplateToFile(string filename)
		{
			// The savingTemplate flag is only raised for the length of the call. If SaveToFile
			// throws, the flag stays true and later saves keep acting as template saves.
			savingTemplate = true;
			serializer.SaveToFile(filename);
			savingTemplate = false;
		}

		public string SaveChartTemplateToString()
		{
			return SaveChartTemplateToString(false);
		}

		public string SaveChartTemplateToString(bool formatting)
		{
			savingTemplate = true;
			string res = serializer.ToXml(formatting);
			savingTemplate = false;
			return res;
		}

		/// <summary>
		/// The data of the first group is taken out before loading and put back afterwards, so a
		/// template replaces appearance and keeps the current data. Group0 is read again after
		/// loading because the load may replace the group object.
		/// </summary>
		public void LoadChartTemplateFromFile(string filename)
		{
			Chart3DGroup group = _groups.Group0;
			Chart3DData data = group.ChartData;
			// Group0 must exist before the call, or this dereference fails.
			group.ChartData = null;
			// Actual loading of chart template
			savingTemplate = true;
			serializer.LoadFromFile(filename);
			savingTemplate = false;
			Chart3DGroup group1 = _groups.Group0;
			group1.ChartData = data;
			// The contour holds its own data reference, so it has to be pointed at the restored
			// data and notified before the chart is refreshed.
			group1.Contour.Data = data;
			group1.Contour.NotifyChanges();
			group1.RefreshChart();
		}

		public void LoadChartTemplateFromString(string s)
		{
			Chart3DGroup group = _groups.Group0;
			Chart3DData data = group.ChartData;
			group.ChartData = null;
			// Actual loading of chart template
			savingTemplate = true;
			serializer.FromXml(s);
			savingTemplate = false;
			Chart3DGroup group1 = _groups.Group0;
			group1.ChartData = data;
			group1.Contour.Data = data;
			group1.Contour.NotifyChanges();
			group1.RefreshChart();
		}
		#endregion

		#region images: GetImage, GetMetafile, SaveImage
		/// <summary>
		/// Creates an image representation of the chart.
		/// </summary>
		/// <returns>Resulting image.</returns>
		public Image GetImage()
		{
			return base.GetImage();
		}

		/// <summary>
		/// Creates an image representation of the chart, scaled to the specified size.
		/// </summary>
		/// <param name="sz"><see cref="System.Drawing.Size"/> to scale the image to.</param>
		/// <returns>Resulting image.</returns>
		public Image GetImage(Size sz)
		{
			return base.GetImage(sz);
		}

		/// <summary>
		/// Returns an image representation of the chart, scaled to the specified size.
		/// </summary>
		/// <param name="imgFmt"><see cref="System.Drawing.Imaging.ImageFormat"/> to use.</param>
		/// <param name="sz"><see cref="System.Drawing.Size"/> to scale the image to.</param>
		/// <returns>Resulting image.</returns>
		public Image GetImage(ImageFormat imgFmt, Size sz)
		{
			return base.GetImage(imgFmt, sz);
		}

		/// <summary>
		/// Returns an image representation of the chart in the specified format.
		/// </summary>
		/// <param name="imgFmt"><see cref="System.Drawing.Imaging.ImageFormat"/> to use.</param>
		/// <returns>Resulting image.</returns>
		public Image GetImage(ImageFormat imgFmt)
		{
			return base.GetImage(imgFmt);
		}

		/// <summary>
		/// Creates a metafile representation of the chart, scaled to the specified size.
		/// </summary>
		/// <param name="sz"><see cref="System.Drawing.Size"/> to scale the image to.</param>
		/// <param name="emfType">One of the <see cref="System.Drawing.Imaging.EmfType"/> values.</param>
		/// <returns>Resulting <see cref="System.Drawing.Image"/>.</returns>
		public Metafile GetMetafile(Size sz, EmfType emfType)
		{
			return GetMetafile2(sz, emfType);
		}

		/// <summary>
		/// Creates a <see cref="System.Drawing.Imaging.EmfType.EmfPlusDual"/>
		/// metafile representation of the chart, scaled to the specified size.
		/// </summary>
		/// <param name="sz"><see cref="System.Drawing.Size"/> to scale the image to.</param>
		/// <returns>Resulting image.</returns>
		public Metafile GetMetafile(Size sz)
		{
			return GetMetafile2(sz, EmfType.EmfPlusDual);
		}

		/// <summary>
		/// Creates a <see cref="System.Drawing.Imaging.EmfType.EmfPlusDual"/>
		/// metafile representation of the chart.
		/// </summary>
		/// <returns>Resulting image.</returns>
		public Metafile GetMetafile()
		{
			return GetMetafile2(Size, EmfType.EmfPlusDual);
		}

		/// <summary>
		/// Saves a scaled image representation of the chart to the specified stream.
		/// </summary>
		/// <param name="stream">Stream to save the image to.</param>
		/// <param name="imgFmt"><see cref="System.Drawing.Imaging.ImageFormat"/> to use.</param>
		/// <param name="sz"><see cref="System.Drawing.Size"/> to scale the image to.</param>
		public void SaveImage(Stream stream, ImageFormat imgFmt, Size sz)
		{
			SaveImageStream(stream, imgFmt, sz);
		}

		/// <summary>
        /// Saves an image representation of the chart to the specified stream.
		/// </summary>
		/// <param name="stream">Stream to save the image to.</param>
		/// <param name="imgFmt"><see cref="System.Drawing.Imaging.ImageFormat"/> to use.</param>
		public void SaveImage(Stream stream, ImageFormat imgFmt)
		{
			SaveImageStreamAutoSize(stream, imgFmt);
		}

		/// <summary>
		/// Creates and saves a scaled image representation of the chart to the specified byte array.
		/// </summary>
		/// <param name="byteArray">Byte array to store the image at.</param>
		/// <param name="imgFmt"><see cref="System.Drawing.Imaging.ImageFormat"/> to use.</param>
		/// <param name="sz"><see cref="System.Drawing.Size"/> to scale the image to.</param>
		public void SaveImage(ref byte[] byteArray, ImageFormat imgFmt, Size sz)
		{
			SaveImageBytes(ref byteArray, imgFmt, sz);
		}

		/// <summary>
		/// Saves an image representation of the chart to the specified byte array.
		/// </summary>
		/// <param name="byteArray">Byte array to store the image at.</param>
		/// <param name="imgFmt"><see cref="System.Drawing.Imaging.ImageFormat"/> to use.</param>
		public void SaveImage(ref byte[] byteArray, ImageFormat imgFmt)
		{
			ResourceStrings(ref byteArray, imgFmt);
		}

		/// <summary>
		/// Copies a scaled image representation of the chart to the clipboard.
		/// </summary>
		/// <param name="imgFmt"><see cref="System.Drawing.Imaging.ImageFormat"/> to use.</param>
		/// <param name="sz"><see cref="System.Drawing.Size"/> to scale the image to.</param>
		public void SaveImage(ImageFormat imgFmt, Size sz)
		{
			CopyImageToClipboard(imgFmt, sz);
		}

		/// <summary>
		/// Copies an image representation of the chart to the clipboard.
		/// </summary>
		/// <param name="imgFmt"><see cref="System.Drawing.Imaging.ImageFormat"/> to use.</param>
		public void SaveImage(ImageFormat imgFmt)
		{
			ChartGlobals(imgFmt);
		}

		/// <summary>
		/// Saves a scaled image representation of the chart to a file.
		/// </summary>
		/// <param name="filename">Name of the file to save.</param>
		/// <param name="imgFmt"><see cref="System.Drawing.Imaging.ImageFormat"/> to use.</param>
		/// <param name="sz"><see cref="System.Drawing.Size"/> to scale the image to.</param>
		public void SaveImage(string filename, ImageFormat imgFmt, Size sz)
		{
			SaveImageFile(filename, imgFmt, sz);
		}

		/// <summary>
		/// Saves an image representation of the chart to a file.
		/// </summary>
		/// <param name="filename">Name of the file to save.</param>
		/// <param name="imgFmt"><see cref="System.Drawing.Imaging.ImageFormat"/> to use.</param>
		public void SaveImage(string filename, ImageFormat imgFmt)
		{
			SaveImageFileAutoSize(filename, imgFmt);
		}
		#endregion

		#region printing code
		/// <summary>
		/// Prints the chart using the specified scaling options
		/// and with settings specified in <b>PrintSettings</b> properties.
		/// </summary>
		/// <param name="scaling"><see cref="PrintScaleEnum"/> to be applied.</param>
		/// <param name="r">Invalid in this version.</param>
		/// <param name="ps">Printer <see cref="System.Drawing.Printing.PageSettings"/> specifying printing parameters.</param>
		/// <param name="bitmap">Invalid in this version.</param>
		public void PrintChart(PrintScaleEnum scaling, Rectangle r, System.Drawing.Printing.PageSettings ps, bool bitmap)
		{
			// The print scaling value is cast to the base enum by its underlying number, so the
			// two enums must keep matching values.
			base.PrintChart ((AnimationMode)scaling, r, ps, bitmap);
		}

		/// <summary>
		/// Prints the chart using the specified scaling options
		/// and with settings specified in <b>PrintSettings</b> properties.
		/// </summary>
		/// <param name="scaling"><see cref="PrintScaleEnum"/> to be applied.</param>
		/// <param name="r">Invalid in this version.</param>
		/// <param name="ps">Printer <see cref="System.Drawing.Printing.PageSettings"/> specifying printing parameters.</param>
		public void PrintChart(PrintScaleEnum scaling, Rectangle r, System.Drawing.Printing.PageSettings ps)
		{
			base.PrintChart ((AnimationMode)scaling, r, ps);
		}
		
		/// <summary>
		/// Prints the chart using the specified scaling options
		/// and with settings specified in <b>PrintSettings</b> properties.
		/// </summary>
		/// <param name="scaling"><see cref="PrintScaleEnum"/> to be applied.</param>
		/// <param name="r">Invalid in this version.</param>
		public void PrintChart(PrintScaleEnum scaling, Rectangle r)
		{
			base.PrintChart ((AnimationMode)scaling, r);
		}

		/// <summary>
		/// Prints the chart using the specified scaling options
		/// and with settings specified in <b>PrintSettings</b> properties.
		/// </summary>
		/// <param name="scaling"><see cref="PrintScaleEnum"/> to be applied.</param>
		public void PrintChart(PrintScaleEnum scaling)
		{
			base.PrintChart ((AnimationMode)scaling);
		}

		/// <summary>
		/// Prints the chart using the specified scaling options
		/// and with settings specified in <b>PrintSettings</b> properties.
		/// </summary>
		public override void PrintChart()
		{
			base.PrintChart ();
		}

		/// <summary>
		/// Calls the Page Setup dialog box.
		/// </summary>
		public override void PageSetup()
		{
			base.PageSetup();
		}

		/// <summary>
		/// Calls the Print dialog box.
		/// </summary>
		public override void PrintSetup()
		{
			base.PrintSetup();
		}
		#endregion
		
		#region ShowWizard
		/// <summary>
		/// Shows the Chart Wizard dialog used to edit the chart.
		/// </summary>
		/// <returns>A <see cref="System.Windows.Forms.DialogResult"/> value.</returns>
		public DialogResult ShowWizard()
		{
			// While a dialog is open, _busy makes IsInDesignOrWizard return true. The finally
			// block clears it even when the dialog throws.
			_busy = true;
			try 
			{
				return Chart3DDesigner.ShowWizard (this);
			}
			finally
			{
				_busy = false;
			}
		}

		/// <summary>
		/// Shows the Chart Wizard dialog used to edit the chart with the specified designer.
		/// </summary>
		/// <param name="designer"><see cref="IDesigner"/> to work with.</param>
		/// <returns>A <see cref="DialogResult"/> value.</returns>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public DialogResult ShowWizard(IDesigner designer)
		{
			_busy = true;
			try {
				return Chart3DDesigner.RunWizard (this, designer);
			}
			finally {
				_busy = false;
			}
		}
        #endregion

		#region ShowProperties
		/// <summary>
		/// Shows the Properties Editor dialog used to edit the chart.
		/// </summary>
		/// <returns>A <see cref="DialogResult"/> value.</returns>
		public DialogResult ShowProperties()
		{
			_busy = true;
			try {
				// Passing an empty rectangle leaves the dialog position to the callee.
				Rectangle _rect = Rectangle.Empty;
				return Chart3DWizard.ShowProperties (this, ref _rect);
			}
			finally {
				_busy = false;
			}
		}

		/// <summary>
		/// Shows the Properties Editor dialog used to edit the chart,
		/// indicating the requested initial position of the dialog on the screen.
		/// </summary>
		/// <param name="rect">A <see cref="Rectangle"/> of the initial screen location.</param>
		/// <returns>A <see cref="System.Windows.Forms.DialogResult"/> value.</returns>
		public DialogResult ShowProperties(ref Rectangle rect)
		{
			_busy = true;
			try {
				return Chart3DWizard.ShowProperties (this, ref rect);
			}
			finally {
				_busy = false;
			}
		}

		/// <summary>
		/// Shows the Properties Editor dialog used to edit the chart with the specified designer.
		/// </summary>
		/// <param name="designer"><see cref="IDesigner"/> to work with.</param>
		/// <returns>A <see cref="DialogResult"/> value.</returns>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public DialogResult ShowProperties(IDesigner designer)
		{
			_busy = true;
			try {
				return Chart3DDesigner.RunPropertiesDialog (this, designer);
			}
			finally {
				_busy = false;
			}
		}
        #endregion

		#region Localization
		/// <summary>
		/// Stores the chart's localization strings to the specified file.
		/// </summary>
		/// <param name="LocalizationFile">File the localization strings should be stored in.</param>
		/// <returns>True, if operation succeeded.</returns>
		public bool SaveLocalizations(string LocalizationFile)
		{
			return Localizer.SaveLocalizationsToFile (LocalizationFile);
		}

		/// <summary>
		/// Stores the chart's localization strings in the specifed stream.
		/// </summary>
		/// <param name="stream">Stream the localization strings should be stored in.</param>
		/// <returns>True, if operation succeeded.</returns>
		public bool SaveLocalizations(System.IO.Stream stream)
		{
			return Localizer.WriteLocalizations (stream);
		}

		/// <summary>
		/// Stores the chart's localization strings in a byte array.
		/// </summary>
		/// <param name="byteArray">Byte array the localization strings should be stored in.</param>
		/// <returns>True, if operation succeeded.</returns>
		public bool SaveLocalizations(out byte[] byteArray)
		{
			return Localizer.SaveLocalizationsToBytes (out byteArray);
		}

		/// <summary>
		/// Loads the chart's localization strings from the specified file.
		/// </summary>
		/// <param name="LocalizationFile">File the localization strings should be loaded from.</param>
		/// <returns>True, if operation succeeded.</returns>
		public bool LoadLocalizations(string LocalizationFile)
		{
			return Localizer.LoadLocalizationsFromFile (LocalizationFile);
		}

		/// <summary>
		/// Loads the chart's localization strings from the specified stream.
		/// </summary>
		/// <param name="stream">Stream the localization strings should be loaded from.</param>
		/// <returns>True, if operation succeeded.</returns>
		public bool LoadLocalizations(System.IO.Stream stream)
		{
			return Localizer.ReadLocalizationsFromStream (stream);
		}

		/// <summary>
		/// Loads the chart's localization strings from a byte array.
		/// </summary>
		/// <param name="byteArray">Byte array the localization strings should be loaded from.</param>
		/// <returns>True, if operation succeeded.</returns>
		public bool LoadLocalizations(byte [] byteArray)
		{
			return Localizer.LoadLocalizationsFromBytes (byteArray);
		}
		#endregion

		#region AssemblyFileVersionString and AssemblyVersionString
		/// <include file='CodeComments/Overrides.xml' path='C1CodeComments/AssemblyFileVersionString/*'/>
		[
		LocalizedCategory("Version Information"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		LocalizedDescription("Gets the Assembly File Version of the Chart as a string")
		]
		public string AssemblyFileVersionString
		{
			get { return GetFileVersion(); }
		}

		/// <include file='CodeComments/Overrides.xml' path='C1CodeComments/AssemblyVersionString/*'/>
		[
		LocalizedCategory("Version Information"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		LocalizedDescription("Gets the Assembly Version of the Chart as a string")
		]
		public string AssemblyVersionString
		{
			get { return GetAssemblyVersion(); }
		}
		#endregion

		internal bool IsDesignTime { get { return this.DesignMode; } }

		/// <summary>
		/// Marks the view as being resized and raises the Resize event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(EventArgs e)
		{
			if (ChartArea != null && ChartArea.View != null)
				ChartArea.View.viewChanged = true;
			base.OnResize(e);
		}

		/// <summary>
		/// Creates a new accessibility object with the control.
		/// </summary>
		/// <returns>A new accessibility object for this control.</returns>
		protected override AccessibleObject CreateAccessibilityInstance()
		{
			return new C1Chart3DAccessibleObject(this);
		}

		#region Interaction
		/// <summary>
		/// Gets the Interaction object.
		/// </summary>
		[LocalizedDescription("Gets the Interaction object."), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Interaction Interaction
		{
			get
			{
				// Created lazily and only bound to the view if one exists at that moment. An
				// Interaction made before the view exists stays unbound.
				if (_action == null)
				{
					_action = new Interaction();
					if (ChartArea != null && ChartArea.View != null)
						_action.ChartView = ChartArea.View;
				}
				return _action;
			}
		}

		/// <summary>
		/// Gets or sets ToolBar string presentation with serialized Actions collection information.
		/// </summary>
		[Browsable(false)
		, EditorBrowsable(EditorBrowsableState.Never)
		, DefaultValue("")
		]
		public string InteractionData
		{
			// Reading or writing this property creates the Interaction object if it does not exist
			// yet.
			get { return Interaction.Actions.Serialize (); }
			set { Interaction.Actions.Deserialize (value); }
		}
		#endregion

		/// <summary>
		/// Refreshes the control when the theme has been changed.
		/// </summary>
		/// <param name="theme">New theme.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ThemeChanged(object theme)
		{
			// A null theme leaves the chart untouched.
			if (theme == null) {
				return;
			}

			// In the designer, the sample data is reset so the preview reflects the new theme.
			if (IsDesignTime)
			{
                ChartGroups.Group0.ChartData.CreateDefaultGrid();
			}

			// The control's own style is reset here, before ApplyThemeStyle, because
			// ApplyThemeStyle skips the reset when the target is the control itself.
			Style.ResetBackColor();
			Style.ResetFont();
			Style.ResetForeColor();
			Style.Border.Color = Color.Transparent;
			Style.ImageAlignment = AlignImageEnum.Center;
			if (BackgroundImage != null) {
				BackgroundImage = null;
			}

			// Reading properties
			string p = null;
			ThemeValues c = new ThemeValues(theme);

			// chart control
			ApplyThemeStyle(this, c, Style, "C1Chart\\Chart3D\\Styles\\Chart\\");

			// chart area
			ApplyThemeStyle(ChartArea, c, ChartArea.Style, "C1Chart\\Chart3D\\Styles\\ChartArea\\");

			// header
			ApplyThemeStyle(Header, c, Header.Style, "C1Chart\\Chart3D\\Styles\\Header\\");

			// footer
			ApplyThemeStyle(Footer, c, Footer.Style, "C1Chart\\Chart3D\\Styles\\Footer\\");

			// legend
			ApplyThemeStyle(Legend, c, Legend.Style, "C1Chart\\Chart3D\\Styles\\Legend\\");

			// view
			ChartArea.View.BackColor = Color.Transparent;
			// The view background stays transparent unless the theme supplies a color for it.
			p = "C1Chart\\Chart3D\\Styles\\View\\BackColor";
			if (c.HasValue(p)) {
				ChartArea.View.BackColor = c.GetColor(p);
			}
			
			// miscellaneous
			p = "C1Chart\\Chart3D\\Miscellaneous\\UseAntiAliasedGraphics";
			if (c.HasValue(p)) {
				UseAntiAliasedGraphics = c.GetBool(p);
			}
			p = "C1Chart\\Chart3D\\Miscellaneous\\UseAntiAliasedText";
			if (c.HasValue(p)) {
				UseAntiAliasedText = c.GetBool(p);
			}
		}

		/// <summary>
		/// Theme keys are the prefix followed by a property path, for example prefix +
		/// "Border\Color". A property whose key is missing keeps its current value, except
		/// BackColor2, which is always set.
		/// </summary>
		private void ApplyThemeStyle (object target, ThemeValues values, Style style, string prefix)
		{
			// if not the control itself, reset properties before applying the theme
			if (target != this) {
				style.ResetBackColor();
				style.ResetFont();
				style.ResetForeColor();
				style.ImageAlignment = AlignImageEnum.Center;
			}

			// transparent control
			style.Border.Color = Color.Transparent;

			// BackColor
			string p = prefix + "BackColor";
			if (values.HasValue(p)) {
				style.BackColor = values.GetColor(p);
			}
			
			// BackColor2
			p = prefix + "BackColor2";
			// BackColor2 is read without a HasValue check. A missing key gives Color.Empty, which
			// clears any earlier secondary color.
			style.BackColor2 = values.GetColor(p, Color.Empty);
			
			// GradientStyle
			p = prefix + "GradientStyle";
			if (values.HasValue(p)) {
				style.GradientStyle = values.GetEnum<GradientStyleEnum>(p, GradientStyleEnum.None);
			}
			
			// HatchStyle
			p = prefix + "HatchStyle";
			if (values.HasValue(p)) {
				style.HatchStyle = values.GetEnum<HatchStyleEnum>(p, HatchStyleEnum.None);
			}
			
			// Opaque
			p = prefix + "Opaque";
			if (values.HasValue(p)) {
				style.Opaque = values.GetBool(p);
			}
			
			// ForeColor
			p = prefix + "ForeColor";
			if (values.HasValue(p)) {
				style.ForeColor = values.GetColor(p);
			}
			
			// Font
			p = prefix + "Font";
			if (values.HasValue(p)) {
				style.Font = values.GetFont(p);
			}

			// HorizontalAlignment
			p = prefix + "HorizontalAlignment";
			if (values.HasValue(p)) {
				style.HorizontalAlignment = values.GetEnum<AlignHorzEnum>(p, AlignHorzEnum.General);
			}

			// VerticalAlignment
			p = prefix + "VerticalAlignment";
			if (values.HasValue(p)) {
				style.VerticalAlignment = values.GetEnum<AlignVertEnum>(p, AlignVertEnum.Center);
			}

			// Rotation
			p = prefix + "Rotation";
			if (values.HasValue(p)) {
				style.Rotation = values.GetEnum<RotationEnum>(p, RotationEnum.Rotate0);
			}

			// Opaque
			p = prefix + "Opaque";
			if (values.HasValue(p)) {
				style.Opaque = values.GetBool(p);
			}
			
			// Autowrap
			p = prefix + "Autowrap";
			if (values.HasValue(p)) {
				style.Autowrap = values.GetBool(p);
			}

			// VerticalText
			p = prefix + "VerticalText";
			if (values.HasValue(p)) {
				style.VerticalText = values.GetBool(p);
			}
			
			// Border.BorderStyle
			p = prefix + "Border\\BorderStyle";
			if (values.HasValue(p)) {
				style.Border.BorderStyle = values.GetEnum<BorderStyleEnum>(p, BorderStyleEnum.None);
			}
			
			// Border.Color
			p = prefix + "Border\\Color";
			if (values.HasValue(p)) {
				style.Border.Color = values.GetColor(p);
			}
			// Border.Rounding
			p = prefix + "Border\\Rounding";
			if (values.HasValue(p)) {
				style.Border.Rounding.All = values.GetInt(p);
			}
			
			// Border.Thickness
			p = prefix + "Border\\Thickness";
			if (values.HasValue(p)) {
				style.Border.Thickness = values.GetInt(p);
			}
		}

		#region C1Chart3DAccessibleObject
		/// <summary>
		/// Provides the control's accessibility information.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public class C1Chart3DAccessibleObject : baseChartAccessibleObject
		{
			private C1Chart3D _chart;

			/// <summary>
			/// Initializes a new instance of the <see cref="C1Chart3DAccessibleObject"/> class.
			/// </summary>
			/// <param name="chart"></param>
			public C1Chart3DAccessibleObject(C1Chart3D chart)
				: base(chart)
			{
				_chart = chart;
			}

			/// <summary>
			/// The children are all the labels plus four fixed elements: header, footer, legend and
			/// chart area. GetChild must use the same order.
			/// </summary>
			public override int GetChildCount()
			{
				if (_chart != null)
					return 4 + _chart.ChartLabels.LabelCount;
				return base.GetChildCount();
			}

			public override AccessibleObject GetChild(int index)
			{
				if (index >= 0 && index < GetChildCount())
				{
					if (_chart != null)
					{
						int labelCount = _chart.ChartLabels.LabelCount;
						// Labels take indexes 0 to LabelCount-1, and the fixed elements follow.
						// With 3 labels, index 3 is the header and index 6 is the chart area.
						if (index < labelCount)
						{
							Chart3DLabel label = _chart.ChartLabels[index];
							return new baseChartRectAccessibleObject(label.Name, label, _chart);
						}
						else
						{
							switch (index - labelCount)
							{
								case 0:
									return new baseChartRectAccessibleObject("Header", ((baseChart)_chart).Header, _chart);
								case 1:
									return new baseChartRectAccessibleObject("Footer", ((baseChart)_chart).Footer, _chart);
								case 2:
									return new baseChartRectAccessibleObject("Legend", _chart.Legend, _chart);
								case 3:
									return new baseChartRectAccessibleObject("ChartArea", _chart.ChartArea, _chart);
							}
						}
					}
				}
				// Returned for indexes outside the range, and when no chart is attached.
				return null;
			}
		}
		#endregion
	}
	#endregion
} // C1.Win.C1Chart3D
