using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.IO;
using System.Collections;
using System.ComponentModel.Design;
using C1.Win.C1Chart.Designer;
using System.Reflection;
using C1.Win.C1ChartBase;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// C1Chart (legacy) control.
	/// </summary>
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(C1Chart), "C1Chart.png")]
	[LicenseProvider]
	[LocalizedDescription("Represents a charting control that can render various types of 2D charts (Legacy, use FlexChart instead).")]
	[Designer(typeof(ChartDesigner))]
	public class C1Chart : baseChart, IChartHost
	{
		#region Fields

		private System.ComponentModel.Container components;
		private ChartLabels _chartlabels;
		private ChartGroups _chartgroups;
		private int _seq;
		private Style _style;
		private Title _headerWrapper;
		private Title _footerWrapper;
		private Area _chartareawrapper;
		private Legend _legendwrapper;
		internal LicenseValidator licenseHelper;
		internal Interaction interaction;
		internal object dataSource;
		internal ChartWizard wizard;
		/// <summary>
		/// The web chart that hosts this chart, if any.
		/// </summary>
		protected internal object m_webChart;
		internal bool isLoadingChart;
		internal bool isReloadingTemplate;
		internal C1.Win.C1Chart.Designer.IChartDesigner designer;
		internal bool isSavingTemplate;
		internal ChartToolTip toolTipHelper;
		internal Image[] images;
		internal string[] imageNames;
		/// <summary>
		/// True when the chart is in web design mode.
		/// </summary>
		protected internal bool m_webDesign;
		internal bool handlesArrowKeys;
		private ScrollBarThemeRenderer _mouseInputService;
		private ColorGeneration _colorGeneration;
		private SmartPainter2 _csd;
		private VisualEffects _vls;
		private Font _font;

		#endregion

		#region Constructors

		/// <summary>
		/// Rebuilds every chart element from scratch. The old area's axis scrollers are detached
		/// before a new area replaces it, so the discarded area's scrollers stay out of the new
		/// layout. Cached wrapper objects are set to null so their getters rebuild them around the
		/// new models.
		/// </summary>
		private void ResetElements()
		{
			_style = null;
			_headerWrapper = null;
			_footerWrapper = null;
			_chartareawrapper = null;
			_legendwrapper = null;
			_chartgroups = new ChartGroups(this);
			// m_chartarea is null on the first call from the constructor. After that it holds the
			// previous area, whose scrollbars are hidden so they unhook their mouse and key handlers.
			if (m_chartarea != null)
			{
				AxesChartArea area = m_chartarea as AxesChartArea;
				area.PrimaryXAxis.ScrollBar.Visible = false;
				area.PrimaryYAxis.ScrollBar.Visible = false;
				area.PrimaryY2Axis.ScrollBar.Visible = false;
			}
			m_chartarea = new AxesChartArea(m_areaStyle, this);
			// Web charts get no Interaction object. When one already exists it is pointed at the
			// new area instead of being replaced, so handlers attached to it are kept.
			if (!m_isWeb)
			{
				if (interaction == null)
				{
					interaction = new Interaction((AxesChartArea)m_chartarea);
				}
				else
				{
					interaction.Chart = (AxesChartArea)m_chartarea;
				}
			}
			LegendControl = new SeriesLegend(m_legendStyle, this);
			_chartlabels = new ChartLabels(this);
			PropertyBag = new Chart2DPropBag(this);
			// toolTipHelper is created in both constructors before this method runs, so it is
			// never null here.
			toolTipHelper.Chart = this;
		}

		/// <summary>
		/// Resets the chart to its default state.
		/// </summary>
		public override void Reset()
		{
			// The update depth is raised around the reset so repainting waits until every element
			// has been rebuilt. DecrementUpdateAndInvalidate at the end balances it.
			base.IncrementUpdateDepth();
			// Template and layout reloads set isReloadingTemplate so the data source and its
			// bindings survive the reset.
			if (!isReloadingTemplate)
			{
				DataSource = null;
			}
			base.Reset();
			ResetElements();
			// The palette sequence restarts, so series added after a reset take colors from the
			// start of the palette.
			_seq = 0;
			VisualEffectsData2.ResetAll();
			base.DecrementUpdateAndInvalidate();
		}

		/// <summary>
		/// Constructs an object.
		/// </summary>
		public C1Chart()
		{
			toolTipHelper = new ChartToolTip();
            _colorGeneration = ColorGeneration.Custom;
			// assembly check for hook into license manager
			if(!System.Reflection.Assembly.GetCallingAssembly().Equals(
				System.Reflection.Assembly.GetExecutingAssembly())) 
			{
				// our license hooks must be instantiated by any external assembly
				licenseHelper = new LicenseValidator();
				licenseHelper.Validate(typeof(C1Chart),this);
			} 
			else 
			{
				// our own assembly will set flag to false
				licenseHelper = new LicenseValidator(false);
			}
			Initialize();
			ResetElements();

			// Only this constructor subscribes to visual effect changes, which mark the chart
			// dirty and repaint it. The protected constructor does not subscribe.
			VisualEffectsData2.ValueChanged += new EventHandler(this.VisualEffectsChanged);
        }

		/// <summary>
		/// Constructor for internal tool usage only.  Do not use.
		/// </summary>
		/// <param name="info"></param>
		[
		EditorBrowsable(EditorBrowsableState.Never)
		]
		protected C1Chart(string info) : base(info)
		{
			toolTipHelper = new ChartToolTip();
            _colorGeneration = ColorGeneration.Custom;
			licenseHelper = new LicenseValidator(info);
			licenseHelper.ValidateWithAssembly(typeof(C1Chart),this,System.Reflection.Assembly.GetCallingAssembly());
			Initialize();
			ResetElements();
		}

		#endregion

		#region IServiceProvider & Singite Functions

		/// <summary>
		/// Returns the next palette sequence number.
		/// </summary>
		internal new int IncrementUpdateDepth()
		{
            // When neither group holds a series, the count restarts. The first series then always
            // gets sequence 0, whatever was added and removed before.
            if ((ChartGroups.Group0.ChartData.SeriesList.Count +
                ChartGroups.Group1.ChartData.SeriesList.Count) == 0)
            {
                _seq = 0;
            }

		    // Post-increment: with _seq at 2 this returns 2 and leaves _seq at 3.
		    int ret = _seq++;
			
			return ret;
		}
        
		/// <summary>
		/// Internal use only.
		/// </summary>
		internal AxesChartArea ChartAreaCore
		{
			get {return (AxesChartArea)base.ChartArea;}
		}
		#endregion


		#region Internal Properties
        internal virtual ControlStyleBase ControlStyle
		{
			get { return Styles; }
			// The StyleChanged handler is removed before it is added again, so setting this
			// property more than once never leaves two copies attached.
			set 
			{
				Styles = value;

                m_ctrlStyle.StyleChanged -= new StyleChangedHandler2(HandleStyleChanged);

				// The control style takes its values from the "Control" style of the new
				// collection. Area, titles, legend and labels then copy the result.
				m_ctrlStyle.SetStyleNode(Styles.GetStyle("Control"));

                m_ctrlStyle.StyleChanged += new StyleChangedHandler2(HandleStyleChanged);

				m_chartarea.ApplyStyleSettings(m_ctrlStyle);
				m_footer.ApplyStyleSettings(m_ctrlStyle);
                m_header.ApplyStyleSettings(m_ctrlStyle);
                LegendControl.ApplyStyleSettings(m_ctrlStyle);
				_chartlabels.CopyStyle(m_ctrlStyle);
			}
		}
		#endregion

		#region Protected Member Functions

		/// <summary>
		/// OnCreateControl
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl ();

			if (this.DesignMode)
			{
				_chartgroups.RefreshForeground();
			}
		}

		/// <summary>
		/// SetDefaultData
		/// </summary>
		protected void SetDefaultData()
		{
			_chartgroups.RefreshForeground();
		}

		/// <summary>
		/// AddSampleData
		/// </summary>
		protected void AddSampleData()
		{
			DecrementUpdateAndInvalidate();
		}

		/// <summary>
		/// internal AddSampleData
		/// </summary>
		internal new void DecrementUpdateAndInvalidate()
		{
            ChartData cd = _chartgroups.Group0.ChartData;
            cd.SampleDataLoaded = false;
            cd.SeriesList.Clear();
            cd.NotifyChanges();
        }

		#endregion

		#region Public Member Functions

		/// <summary>
		/// Draw
		/// </summary>
		/// <param name="g">The Graphics object for drawing.</param>
		/// <param name="r">The Rectangle where the chart will be drawn into.</param>
		public override void Draw(Graphics g, Rectangle r)
		{
			// While the wizard holds a preview image, that image is stretched into r in place of
			// the real chart.
			if (wizard != null && wizard.previewImage != null)
			{
				g.DrawImage(wizard.previewImage,r);
				return;
			}
			
			// Layout code below expects r to start at (0,0). A non-zero origin is moved into the
			// graphics transform, and the transform is undone at the end of the method.
			bool noorigin = (r.X != 0 || r.Y != 0);
			Point origin = Point.Empty;

			if (noorigin)
			{
				origin = r.Location;
				g.TranslateTransform(r.X,r.Y);
				r.X = r.Y = 0;
			}
			// Notifications are turned off so that setting Bounds during a paint does not raise
			// ValueChanged. That event would set Dirty and call Invalidate again.
			VisualEffectsData2.notificationsEnabled = false;
			VisualEffectsData2.Bounds = r;
			VisualEffectsData2.notificationsEnabled = true;

			ChartLabels chartlabels = ChartLabels;
			if (chartlabels != null)
			{
				// Label positions fixed in the previous paint are cleared so each paint lays the
				// labels out again.
				chartlabels.fixedItems.Clear();
				chartlabels.fixedRects.Clear();
			}

			_chartgroups.ClearAllPlots();
			base.Draw (g, r);
			RaisePaintAfterPlotArea(g);

			// With LayoutLabels handlers, labels are auto-positioned first, then handlers may move
			// them, then the final positions are applied. The order matters: handlers see the
			// computed positions.
			if (HasLayoutLabelHandlers)
			{
				_chartlabels.AutoPositionAll(g, r);
				OnLayoutLabels(EventArgs.Empty);
				_chartlabels.PositionLabels(g, r);
			} 
			else 
			{
				_chartlabels.DrawLabels(g, r);
			}

			string watermark = null;
			// A license text is chosen first. The web message is used only when no license text
			// was chosen.
			if (licenseHelper.IsRuntime && licenseHelper.IsLicensed)
			{
				watermark = Localizer.GetString("This image was generated\nby an evaluation version\nof VelteNor C1Chart");
			}
			if (watermark == null && WebEvalMessage != null) 
			{
				watermark = WebEvalMessage;
			};
			if(watermark != null)
			{
				this.drawNagText(g,watermark,r.Size);
			}

			// origin is still Empty when noorigin is false, so this reverses only a translation
			// made above.
			if (noorigin && !origin.IsEmpty)
			{
				g.TranslateTransform(-origin.X, -origin.Y);
			}
		}

		/// <summary>
		/// ChartRegionFromCoord
		/// </summary>
		/// <param name="XCoord"></param>
		/// <param name="YCoord"></param>
		/// <returns></returns>
		public ChartRegionEnum ChartRegionFromCoord(int XCoord, int YCoord)
		{
			// Labels lie on top of the other elements, so they are hit-tested first. A result of 0
			// falls back to the base element hit test.
			int re = _chartlabels.HitTestIndex(XCoord, YCoord);
			if (re == 0) re = HitTest(XCoord, YCoord);
			return (ChartRegionEnum)re;
		}

		/// <summary>
		/// Perform custom control dispose.
		/// </summary>
		public void Dispose()
		{
			// The license is released before the helper objects and the base control are disposed.
			licenseHelper.ReleaseLicense();

            if (_mouseInputService != null)
                _mouseInputService.Dispose();

			if (toolTipHelper != null)
				toolTipHelper.Dispose();

            if (components != null)
                components.Dispose();

			base.Dispose();
		}
		#endregion
	
		private void Initialize()
		{
		}


		#region Public Properties
		/// <summary>
		/// Determines whether the chart is being repainted.
		/// </summary>
		[
		LocalizedCategory("Behavior"),
		DefaultValue(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		LocalizedDescription("Gets or sets permission to allow the chart to redraw itself"),
		RefreshProperties(RefreshProperties.Repaint)
		]
		public bool Repaint
		{
			get
			{
				// Repaint maps directly onto the base PaintEnabled flag.
				return base.PaintEnabled;
			}
			set
			{
				base.PaintEnabled = value;
                // Turning painting back on also sets the update depth to 0, which discards any
                // unbalanced increments, and then requests a repaint.
                if (value)
                {
                    // In Windows Forms, this is accomplished 
                    // by calling Invalidate.
                    UpdateDepth = 0;
                    Invalidate(); 
                }
            }
		}
		
		/// <summary>
		/// Set or return a Style for the entire control.
		/// </summary>
		[
		LocalizedCategory("Appearance"),
		LocalizedDescription("Gets the chart style"),
		RefreshProperties(RefreshProperties.Repaint)
		]
		public Style Style
		{
			get
			{
				// The wrapper is created on first access. ResetElements sets it to null so that it
				// is rebuilt around the new style.
				if (_style == null)
				{
					_style = Style.FromBaseStyle(m_ctrlStyle);
				}

				return _style;
			}
		}
        
		/// <summary>
		/// Set or return the C1Chart's Header, which appears at the top of the chart.
		/// </summary>
		[
		LocalizedCategory("Titles"),
		LocalizedDescription("Gets the chart header"),
		RefreshProperties(RefreshProperties.Repaint)
		]
		public Title Header
		{
			get
			{
				if (_headerWrapper == null)
				{
					_headerWrapper = Title.FromBaseTitle(base.Header);
				}
				return _headerWrapper;
			}
		}

		/// <summary>
		/// Set or return the C1Chart's Footer, which appears at the bottom of the chart.
		/// </summary>
		[
		LocalizedCategory("Titles"),
		LocalizedDescription("Gets the chart footer"),
		RefreshProperties(RefreshProperties.Repaint)
		]
		public Title Footer
		{
			get
			{
				if (_footerWrapper == null)
				{
					_footerWrapper = Title.FromBaseTitle(base.Footer);
				}
				return _footerWrapper;
			}
		}

		/// <summary>
		/// Set or return the C1Chart's ChartArea, where the chart is drawn.
		/// </summary>
		[
		LocalizedCategory("Misc"),
		LocalizedDescription("Gets the ChartArea object."),
		RefreshProperties(RefreshProperties.Repaint)
		]
		public Area ChartArea
		{
			get
			{
				if (_chartareawrapper == null)
				{
					_chartareawrapper = Area.FromModel(ChartAreaCore);
				}
				return _chartareawrapper;
			}
		}
        
		/// <summary>
		/// Set or return the C1Chart's ChartLabels collection, which contains ChartLabel objects.
		/// </summary>
		[
		LocalizedCategory("Misc"),
		LocalizedDescription("Gets the ChartLabels object"),
		RefreshProperties(RefreshProperties.Repaint)
		]
		public ChartLabels ChartLabels
		{
			get
			{
				return _chartlabels;
			}
		}

		/// <summary>
		/// Set or return the C1Chart's ChartData object, which contains ChartDataSeries objects.
		/// </summary>
		[
		LocalizedCategory("Misc"),
		LocalizedDescription("Gets the ChartGroups object.  Each ChartGroup contains information related to data values and appearance"),
		RefreshProperties(RefreshProperties.Repaint)
		]
		public ChartGroups ChartGroups
		{
			get
			{
				return _chartgroups;
			}
		}
        
		/// <summary>
		/// Set or return the C1Chart's Legend, which displays a legend for the entire chart.
		/// </summary>
		[
		LocalizedCategory("Titles"),
		LocalizedDescription("Gets the chart legend"),
		RefreshProperties(RefreshProperties.Repaint)
		]
		public Legend Legend
		{
			get
			{
				// Return the "legend-container" wrapper object...
				if (_legendwrapper == null)
				{
					_legendwrapper = Legend.FromBaseLegend((SeriesLegend)base.Legend);
				}
				return _legendwrapper;
			}
		}

		#endregion

		#region GetImage

		/// <summary>
		/// Get an Image representing the chart.
		/// </summary>
		/// <param name="sz">The dimensions of the image to be created.</param>
		/// <returns>An Image object.</returns>
		public Image GetImage(Size sz) 
		{
			return base.GetImage(sz);
		}

		/// <summary>
		/// Get an Image representing the chart using the size of the chart as displayed.
		/// </summary>
		/// <returns>An Image object.</returns>
        public Image GetImage()
        {
            return base.GetImage();
        }


        /// <summary>
		/// Get an Image representing the chart.
		/// </summary>
		/// <returns>An image object.</returns>
		public Image GetImage(ImageFormat imgfmt, Size sz) 
		{
			return base.GetImage(imgfmt, sz);
		}

		/// <summary>
		/// GetImage
		/// </summary>
		/// <param name="imgfmt"></param>
		/// <returns></returns>
		public Image GetImage(ImageFormat imgfmt) 
		{
			return base.GetImage(imgfmt);
		}

		#endregion

		#region GetMetafile

		/// <summary>
		/// Get an Image representing the chart.
		/// </summary>
		/// <returns>An image object.</returns>
		public Metafile GetMetafile(Size sz, EmfType emfType) 
		{
			return GetMetafile2(sz, emfType);
		}

		/// <summary>
		/// GetMetafile
		/// </summary>
		public Metafile GetMetafile(Size sz) 
		{
			return GetMetafile2(sz, EmfType.EmfPlusDual);
		}

		/// <summary>
		/// GetMetafile
		/// </summary>
		/// <returns></returns>
		public Metafile GetMetafile() 
		{
			return GetMetafile2(this.Size, EmfType.EmfPlusDual);
		}

		#endregion

		#region Save charts and templates.
		/// <summary>
		/// Save an binary file representing the chart.
		/// </summary>
		/// <param name="Filename"></param>
		public void SaveChartToFile(string Filename)
		{
			base.PropertyBag.SaveFile(Filename);
		}

		/// <summary>
		/// create complete chart (in XML file)
		/// </summary>
		/// <param name="Filename"></param>
		public void SaveChartAndImagesToFile(string Filename)
		{
			string sChart =  SaveChartAndImagesToString(true);
			StreamWriter sw = File.CreateText(Filename);
			sw.Write(sChart);
			sw.Close();
		}

		/// <summary>
		/// Create a chart template in an XML file.
		/// </summary>
		/// <param name="Filename"></param>
		public void SaveChartTemplateToFile(string Filename)
		{
			// Serialization reads isSavingTemplate during the save. If the save throws, the flag
			// is not cleared.
			isSavingTemplate = true;
			SaveChartAndImagesToFile(Filename);
			isSavingTemplate = false;
		}

		/// <summary>
		/// Create a chart template in an XML String.
		/// </summary>
		/// <returns>A string containing the chart template in xml.</returns>
		public string SaveChartTemplateToString()
		{
			isSavingTemplate = true;
			string sChart = SaveChartAndImagesToString(false);
			isSavingTemplate = false;
			return sChart;
		}

		/// <summary>
		/// Create a chart template in an XML String.
		/// </summary>
		/// <param name="formatting">Include line-feeds and tabs in generated XML.</param>
		/// <returns>A string containing the chart template in xml.</returns>
		public string SaveChartTemplateToString(bool formatting)
		{
			isSavingTemplate = true;
			string sChart = SaveChartAndImagesToString(formatting);
			isSavingTemplate = false;
			return sChart;
		}
		/// <summary>
		/// Bindings are refreshed only when a data source is set. Loading a chart does not attach a
		/// data source.
		/// </summary>
		private void _refreshBindings()
		{
			if (dataSource != null)
			{
				this.UpdateDataBindings();
			}
		}
		/// <summary>
		/// Turning an enabled tooltip off and back on makes it attach again to the rebuilt chart
		/// elements.
		/// </summary>
		private void _repaintCorrection()
		{
			if(this.ToolTip.Enabled)
			{
				this.ToolTip.Enabled = false;
				this.ToolTip.Enabled = true;
			}
		}

		/// <summary>
		/// This method loads chart from the file.
		/// </summary>
		/// <param name="Filename"></param>
		public void LoadChartFromFile(string Filename)
		{
			// Load order: raise the update depth, reset while keeping the data source, load
			// properties, rebind, then lower the depth and repaint once.
			base.IncrementUpdateDepth();
			isReloadingTemplate = true;
			Reset();
			isReloadingTemplate = false;
			base.PropertyBag.LoadFile(Filename);
			
			_refreshBindings();
			_repaintCorrection();
			base.DecrementUpdateAndInvalidate();
		}

		/// <summary>
		/// This method loads chart template information from the file.
		/// </summary>
		/// <param name="Filename"></param>
		public void LoadChartTemplateFromFile(string Filename)
		{
			base.IncrementUpdateDepth();
			// A template carries only layout. The current series data is taken out before the
			// reset and put back after loading, so the values survive.
			object existingseries = _chartgroups.GetAllSeriesData();
			isReloadingTemplate = true;
			Reset();
			isReloadingTemplate = false;
			// isSavingTemplate is also set while loading, so the property bag treats the input as
			// template data.
			isSavingTemplate = true;
			LoadChartAndImagesFromFile(Filename);
			_chartgroups.SetAllSeriesData(existingseries);
			isSavingTemplate = false;
			
			_refreshBindings();
			_repaintCorrection();
			base.DecrementUpdateAndInvalidate();
		}

		/// <summary>
		/// This method loads chart template information from a string.
		/// </summary>
		/// <param name="str"></param>
		public void LoadChartTemplateFromString(string str)
		{
			base.IncrementUpdateDepth();
			object existingseries = _chartgroups.GetAllSeriesData();
			isReloadingTemplate = true;
			Reset();
			isReloadingTemplate = false;
			isSavingTemplate = true;
			LoadChartAndImagesFromString(str);
			_chartgroups.SetAllSeriesData(existingseries);
			isSavingTemplate = false;
			
			_refreshBindings();
			_repaintCorrection();
			base.DecrementUpdateAndInvalidate();
		}

		/// <summary>
		/// create entire chart from file (images and xml file)
		/// </summary>
		/// <param name="Filename"></param>
		public void LoadChartAndImagesFromFile(string Filename)
		{
			// The whole file is read as text and handled as one string. It may contain an images
			// section after the chart XML.
			StreamReader sr = File.OpenText(Filename);
			string result = sr.ReadToEnd();
			sr.Close();

			LoadChartAndImagesFromString(result);
		}

		/// <summary>
		/// Save an XML file representing the chart.
		/// </summary>
		/// <returns>A string containing xml.</returns>
		public override string SaveChartToString()
		{
			return base.PropertyBag.ToXml();
		}

		/// <summary>
		/// Save an XML file representing the chart.
		/// </summary>
		/// <param name="formatting">Include line-feeds and tabs in generated XML.</param>
		/// <returns>A string containing the chart in xml.</returns>
		public string SaveChartToString(bool formatting)
		{
			return base.PropertyBag.ToXml(formatting);
		}

		/// <summary>
		/// Save an XML file of the chart and images.
		/// </summary>
		/// <param name="formatting">Include line-feeds and tabs in generated XML.</param>
		/// <returns></returns>
		public string SaveChartAndImagesToString(bool formatting)
		{
			// The images section is written after the chart XML. With formatting, each part goes
			// on its own line. An empty images result is left out.
			string sChart =  base.PropertyBag.ToXml(formatting);
			string sImages = ImageXmlSerializer.SerializeImages(this.BackgroundImage, this.ImageNames, this.Images, formatting);
			
			//create string builder and append strings
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			if (formatting)
			{
				sb.AppendLine(sChart);
				sChart = null;
				if (sImages != null && sImages.Length > 0)
				{
					sb.AppendLine(sImages);
					sImages = null;
				}
			}
			else
			{
				sb.Append(sChart);
				sChart = null;
				if (sImages != null && sImages.Length > 0)
				{
					sb.Append(sImages);
					sImages = null;
				}
			}

			return sb.ToString();
		}
		/// <summary>
		/// This method loads C1Chart from xml string.
		/// </summary>
		/// <param name="str">The xml string.</param>
		public override void LoadChartFromString(string str)
		{
			base.IncrementUpdateDepth();
			isReloadingTemplate = true;
			Reset();
			isReloadingTemplate = false;
			base.PropertyBag.FromXml(str);
			
			_refreshBindings();
			_repaintCorrection();
			base.DecrementUpdateAndInvalidate();
		}

		/// <summary>
		/// This method loads C1Chart and Images from xml string.
		/// </summary>
		/// <param name="str">The xml string.</param>
		public void LoadChartAndImagesFromString(string str)
		{
            Image bgi = null;

			// Images are read out of the XML before LoadChartFromString resets the chart. The
			// background image is assigned after the load, so the reset cannot clear it.
			string sImages = ImageXmlSerializer.FindImageSection(str,"images");
			if (sImages != null && sImages.Length > 0)
			{
				ImageXmlSerializer.DeserializeImages(sImages, ref bgi, ref imageNames, ref images);
			}
			LoadChartFromString(str);
			this.BackgroundImage = bgi;
		}
		#endregion

		#region SaveImage
		/// <summary>
		/// create a bitmap or metafile of the chart (size sz) and save it to Filename
		/// </summary>
		/// <param name="Filename"></param>
		/// <param name="ImgFmt"></param>
		/// <param name="sz"></param>
		public void SaveImage(string Filename, ImageFormat ImgFmt, Size sz)
		{
			SaveImageToFileSized(Filename, ImgFmt, sz);
		}
		/// <summary>
		/// create bitmap or metafile of chart (size based on actual chart control size) and save it to Filename
		/// </summary>
		/// <param name="Filename"></param>
		/// <param name="ImgFmt"></param>
		public void SaveImage(string Filename, ImageFormat ImgFmt)
		{
			SaveImageToFile(Filename, ImgFmt);
		}
		/// <summary>
		/// write a bitmap or metafile to the specified stream
		/// </summary>
		/// <param name="stream"></param>
		/// <param name="ImgFmt"></param>
		/// <param name="sz"></param>
		public void SaveImage(Stream stream, ImageFormat ImgFmt, Size sz)
		{
			SaveImageToStreamSized(stream, ImgFmt, sz);
		}
		/// <summary>
		/// create bitmap or metafile and write it to the specified stream
		/// </summary>
		/// <param name="stream"></param>
		/// <param name="ImgFmt"></param>
		public void SaveImage(Stream stream, ImageFormat ImgFmt)
		{
			SaveImageToStream(stream, ImgFmt);
		}
		/// <summary>
		/// create a bitmap or metafile of the chart, and write it to the byte array.
		/// </summary>
		/// <param name="ByteArray"></param>
		/// <param name="ImgFmt"></param>
		/// <param name="sz"></param>
		public void SaveImage(ref byte[] ByteArray, ImageFormat ImgFmt, Size sz)
		{
			SaveImageToBytesSized(ref ByteArray, ImgFmt, sz);
		}
		/// <summary>
		/// create a bitmap or metafile of the chart, and write it to the byte array.
		/// </summary>
		/// <param name="ByteArray"></param>
		/// <param name="ImgFmt"></param>
        public void SaveImage(ref byte[] ByteArray, ImageFormat ImgFmt)
        {
            SaveImageToBytes(ref ByteArray, ImgFmt);
        }
        /// <summary>
        /// Create a bitmap or metafile of the given size to the clipboard.
        /// </summary>
        /// <param name="imgfmt"></param>
        /// <param name="sz"></param>
        public void SaveImage(ImageFormat imgfmt, Size sz)
        {
            CopyImageToClipboardSized(imgfmt, sz);
        }
        /// <summary>
        /// Create a bitmap or metafile to clipboard, size based on chart (actual size, on screen)
        /// </summary>
        /// <param name="ImgFmt"></param>
		public void SaveImage(ImageFormat ImgFmt)
		{
			CopyImageToClipboard(ImgFmt);
        }
        #endregion
    
        #region Print Chart Functions
		/// <summary>
		/// Prints the chart control.
		/// </summary>
		/// <param name="scaling">The type of scaling to use when printing the chart control.</param>
		/// <param name="r">The area to print the chart.</param>
		/// <param name="ps">The PageSettings to use when printing the chart.</param>
		public void PrintChart(PrintScaleEnum scaling, Rectangle r, PageSettings ps)
		{
			base.PrintChart(
				(PrintDestination)scaling, 
				r, ps);
		}

		/// <summary>
		/// Prints the chart control.
		/// </summary>
		/// <param name="scaling">The type of scaling to use when printing the chart control.</param>
		/// <param name="r">The area to print the chart.</param>
		/// <param name="ps">The PageSettings to use when printing the chart.</param>
		/// <param name="bitmap">True if you use bitmap to print.</param>
        public void PrintChart(PrintScaleEnum scaling, Rectangle r, 
            PageSettings ps, bool bitmap)
        {
            base.PrintChart(
                (PrintDestination)scaling,
                r, ps, bitmap);
        }

        /// <summary>
        /// PrintChart
        /// </summary>
        /// <param name="scaling"></param>
        /// <param name="r"></param>
        public void PrintChart(PrintScaleEnum scaling, Rectangle r)
		{
			base.PrintChart(
				(PrintDestination)scaling, 
				r);
		}

		/// <summary>
		/// PrintChart
		/// </summary>
		/// <param name="scaling"></param>
		public void PrintChart(PrintScaleEnum scaling)
		{
			base.PrintChart(
				(PrintDestination)scaling);
		}

		/// <summary>
		/// PrintChart
		/// </summary>
		public override void PrintChart()
		{
			base.PrintChart();
		}

		/// <summary>
		/// Specifies the printer configuration to use.
		/// </summary>
		[
		LocalizedDescription("Gets or sets whether a print dialog is used when printing"),
		DefaultValue(true)
		]
		public override bool PrintDialogUsage
		{
			get
			{
				return base.PrintDialogUsage;
			}
			set
			{
				base.PrintDialogUsage = value;
			}
        }

        /// <summary>
        /// PageSetup
        /// </summary>
        public override void PageSetup()
        {
            base.PageSetup();
        }

        /// <summary>
        /// PrintSetup
        /// </summary>
        public override void PrintSetup()
        {
            base.PrintSetup();
		}
		#endregion

        #region Dialog functions

        /// <summary>
        /// Opens up the first page of the wizard for editing.
        /// </summary>
        /// <returns>A DialogResult object, indicating whether the user
        /// clicked OK or CANCEL.</returns>
        public DialogResult ShowWizard()
        {
            return ChartWizard2Form.ShowWizard(this, null);
        }

        /// <summary>
        /// Opens up the Properties Dialogbox and lets the user edit this chart and
        /// see the dialog box in its default position\.
        /// Use this method in preference to the ShowWizard method.
        /// </summary>
        /// <returns>A DialogResult object, indicating whether the user
        /// clicked OK or CANCEL.</returns>
        public DialogResult ShowProperties()
		{
			Rectangle r = Rectangle.Empty;
            return ChartWizard2Form.ShowPropertiesDialog(this, null, ref r);
        }
		/// <summary>
		/// Opens up the Properties Dialogbox and lets the user edit this chart and
		/// see the dialog box in its last saved position.
		/// Use this method in preference to the ShowWizard method.
		/// </summary>
		/// <returns>A DialogResult object, indicating whether the user
		/// clicked OK or CANCEL.</returns>
		public DialogResult ShowProperties(ref Rectangle rect)
		{
			return ChartWizard2Form.ShowPropertiesDialog(this, null, ref rect);
		}

        /// <summary>
        /// Opens up the Properties Dialogbox and lets the user edit this chart and
        /// see the dialog box in its default position\.
        /// Use this method in preference to the ShowWizard method.
        /// </summary>
        /// <param name="parent">The parent that is passed to the parent property of the ChartWizard form.</param>
        /// <returns>A DialogResult object, indicating whether the user
        /// clicked OK or CANCEL.</returns>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public DialogResult ShowProperties(object parent)
        {
            return ChartWizard2Form.ShowPropertiesWithContext(this, null, parent);
        }
        /// <summary>
        /// Opens up the Properties Dialogbox and lets the user edit this chart and
        /// see the dialog box in its default position\.
        /// Use this method in preference to the ShowWizard method.
        /// </summary>
        /// <param name="datasources">The objects to be used to create a list of object choices.</param>
        /// <param name="parent">The parent that is passed to the parent property of the ChartWizard form.</param>
        /// <returns>A DialogResult object, indicating whether the user
        /// clicked OK or CANCEL.</returns>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public DialogResult ShowProperties(object[] datasources, object parent)
        {
            return ChartWizard2Form.ShowPropertiesWithContext(this, datasources, parent);
        }
        /// <summary>
        /// Opens up the first page of the wizard for editing.
        /// </summary>
        /// <param name="datasources">The objects to be used to create a list of object choices.</param>
        /// <param name="parent">The parent that is passed to the parent property of the ChartWizard form.</param>
        /// <returns>A DialogResult object, indicating whether the user
        /// clicked OK or CANCEL.</returns>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public DialogResult ShowWizard(object[] datasources, object parent)
        {
            return ChartWizard2Form.ShowWizardWithContext(this, datasources, parent);
        }

        /// <summary>
        /// Opens up the first page of the wizard for editing.
        /// </summary>
        /// <param name="parent">The parent that is passed to the parent property of the ChartWizard form.</param>
        /// <returns>A DialogResult object, indicating whether the user
        /// clicked OK or CANCEL.</returns>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public DialogResult ShowWizard(object parent)
        {
            return ChartWizard2Form.ShowWizardWithContext(this, null, parent);
        }

		/// <summary>
		/// Opens up the Properties Dialogbox and selected pages. Use this method in 
		/// preference to the ShowWizard method.
		/// </summary>
		/// <param name="ppf">flags of PropertyPageFlags which determine pages that will be showed in dialog.</param>
		/// <returns>A DialogResult object, indicating whether the user
		/// clicked OK or CANCEL.</returns>
        public DialogResult ShowProperties(PropertyPageFlags ppf)
		{
			Rectangle r = Rectangle.Empty;
			return ChartWizard2Form.ShowPropertiesPage(this, ppf, ref r);
        }

		/// <summary>
		///  Opens up the Properties Dialogbox and selected pages. Use this method in 
		///  preference to the ShowWizard method.
		/// </summary>
		/// <param name="ppf">flags of PropertyPageFlags which determine pages that will be showed in dialog.</param>
		/// <param name="rect">position and size of dialog.</param>
		/// <returns></returns>
		public DialogResult ShowProperties(PropertyPageFlags ppf, ref Rectangle rect)
		{
			return ChartWizard2Form.ShowPropertiesPage(this, ppf, ref rect);
		}

		/// <summary>
		/// Opens up a DialogBox with the Wizard or Properties.
		/// </summary>
		/// <param name="version">Determines witch dialog should be shown.</param>
		/// <returns>A DialogResult object, indicating whether the user clicked OK or CANCEL.</returns>
		public DialogResult ShowWizard(DesignerDialogEnum version)
		{
			// V1 opens the older ChartWizard. Every other value opens ChartWizard2Form.
			if(version == DesignerDialogEnum.V1)
			{
				return ChartWizard.ShowWizard(this);
			}
			return ChartWizard2Form.ShowWizard(this, null);
		}

		/// <summary>
		/// Opens up a DialogBox with the Properties.
		/// </summary>
		/// <param name="version">Determines witch dialog should be shown.</param>
		/// <returns>A DialogResult object, indicating whether the user clicked OK or CANCEL.</returns>
		public DialogResult ShowProperties(DesignerDialogEnum version)
		{
			if(version == DesignerDialogEnum.V1)
			{
				return ChartWizard.EditChart(this);
			}
			Rectangle r = Rectangle.Empty;
			return ChartWizard2Form.ShowPropertiesDialog(this, null, ref r);
		}
		#endregion

		#region VisualEffect functions
		/// <summary>
		/// Opens the Volumetric Effects Editor.
		/// </summary>
		/// <returns>A <see cref="DialogResult"/> that indicates the result of the dialog.</returns>
		public DialogResult ShowVisualEffectsEditor()
		{
			VisualEffectsDialog smd = new VisualEffectsDialog(this.VisualEffectsData2,this);
			return smd.ShowDialog();
		}

		/// <summary>
		/// Opens the Volumetric Effects Editor.
		/// </summary>
		/// <param name="rect">Position and size of the dialog.</param>
		/// <returns>A <see cref="DialogResult"/> that indicates the result of the dialog.</returns>
		public DialogResult ShowVisualEffectsEditor(ref Rectangle rect)
		{
			VisualEffectsDialog smd = new VisualEffectsDialog(VisualEffectsData2, this, ref rect);
			System.Windows.Forms.DialogResult dr = smd.ShowDialog();
			// The dialog's last position and size are returned through rect, so a caller can
			// reopen it in the same place.
			rect = new Rectangle(smd.Location, smd.Size);
			return dr;
		}
		#endregion

		#region Histogram function
		
		/// <summary>
		/// Method computes interval counts across the specified segments of data values.
		/// </summary>
		/// <param name="RawData">Array of raw data values from which the interval collection is generated.</param>
		/// <param name="Boundaries">Array of user specified boundary values for required intervals.</param>
		/// <param name="NormalizationWidth">Normalization width.</param>
		/// <param name="IntervalBounds">Array of create interval boundaries (length one more than IntervalCounts).</param>
		/// <param name="IntervalCounts">Array of create interval counts.</param>
		/// <param name="BoundaryIntervals">Array of specified interval counts (length two less than IntervalCounts).</param>
		/// <returns>Returns false if an error is encoutntered during processing.</returns>
		public static bool GenerateHistogramData(
					double[] RawData,
					double[] Boundaries,
					double NormalizationWidth,
					ref double[] IntervalBounds,
					ref double[] IntervalCounts,
					ref double[] BoundaryIntervals )
		{
			if( RawData == null )		// Raw data array.
				throw new System.ArgumentNullException("RawData");
			else if( RawData.Length < 2 )
				throw new System.ArgumentException("RawData",Localizer.GetString("Array is too short to be meaningful."));			
			// IntervalBounds must come in with at least two elements, one lower and one upper
			// bound, even though it is replaced by the result. The uniform overload does not check
			// it.
			if (IntervalBounds == null)					// Interval bounds array.
				throw new System.ArgumentNullException("IntervalBounds");
			else if (IntervalBounds.Length < 2 )		// must be a minimu of one interval (lower/upper bounds).
				throw new System.ArgumentException("IntervalBounds",Localizer.GetString("Array is too short to be meaningful."));

			// Result layout: data[0] holds the counts, data[1] the bounds, data[2] the boundary
			// intervals. A null result is reported as false, not thrown.
			double [][] data = Histogram2.ComputeFromEdges( RawData, Boundaries, NormalizationWidth);
			if( data == null )			// Something went wrong.
				return false;
			IntervalBounds = data[1];
			IntervalCounts = data[0];
			BoundaryIntervals = data[2];
			return true;
		}


		/// <summary>
		/// Method computes the interval counts for the specifed segments of data values.
		/// </summary>
		/// <param name="RawData">Array of raw data values from which the interval collection is generated.</param>
		/// <param name="Start">Beginning of the first interval.</param>
		/// <param name="IncrementalWidth">Increment for the interval sequence.</param>
		/// <param name="Count">Number of equal width intervals.</param>
		/// <param name="NormalizationWidth">Normalization width.</param>
		/// <param name="IntervalBounds">Array of create interval boundaries (length one more than IntervalCounts).</param>
		/// <param name="IntervalCounts">Array of create interval counts.</param>
		/// <param name="BoundaryIntervals">Array of specified interval counts (length two less than IntervalCounts).</param>
		/// <returns>Returns false if an error is encountered during processing.</returns>
		public static bool GenerateHistogramData(
					double[] RawData,
					double Start,
					double IncrementalWidth,
					int Count,
					double NormalizationWidth,
					ref double[] IntervalBounds,
					ref double[] IntervalCounts,
					ref double[] BoundaryIntervals )
		{
			if( RawData == null )		// Raw data array.
				throw new System.ArgumentNullException("RawData");
			else if( RawData.Length < 2 )
				throw new System.ArgumentException("RawData",Localizer.GetString("Array is too short to be meaningful."));
			
			double [][] data = Histogram2.ComputeUniform( RawData, Start, IncrementalWidth, Count, NormalizationWidth);
			if( data == null )
				return false;
			IntervalBounds = data[1];
			IntervalCounts = data[0];
			BoundaryIntervals = data[2];
			return true;
		}

		#endregion

		#region Version Information
		/// <summary>
		/// Gets the Assembly File Version of the Chart as a string
		/// </summary>
		[LocalizedCategory("Version Information"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		LocalizedDescription("Gets the Assembly File Version of the Chart as a string")]
		public string AssemblyFileVersionString
		{
			get
			{
				return GetFileVersion();
			}
		}

		/// <summary>
		/// Gets the fixed Assembly Version of the Chart as a string
		/// </summary>
		[LocalizedCategory("Version Information"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		LocalizedDescription("Gets the Assembly Version of the Chart as a string")]
		public string AssemblyVersionString
		{
			get
			{
				return GetAssemblyVersion();
			}
		}
		#endregion

		#region Interaction
		/// <summary>
		/// Gets the Interaction object.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		LocalizedDescription("Gets the Interaction object.")]
		public Interaction Interaction
		{
			get { return interaction; }
		}

		/// <summary>
		/// Occurs when chart is changing interactively.
		/// </summary>
		[LocalizedDescription("Occurs when chart is changing interactively.")]
		public event TransformEventHandler Transform;

        /// <summary>
        /// OnTransform
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected internal void OnTransform(object sender, TransformEventArgs e)
		{
			if (Transform != null)
				Transform(sender, e);

			if (!e.Cancel)
			{
				// Painting is held off while up to three axes change. Turning Repaint back on sets
				// the update depth to 0 and repaints once.
				Repaint = false;
				// An axis with a visible scrollbar is moved through its scrollbar. Otherwise its
				// limits are set directly from the event range.
				if (this.ChartArea.AxisX.ScrollBar.Visible)
                {
                    this.ChartArea.AxisX.ScrollBar.SyncFromTransform(e);
                }
                else
                {
					// update the scales
					this.ChartArea.model.PrimaryXAxis.SetRange(e.MinX, e.MaxX);
				}
                if (this.ChartArea.AxisY.ScrollBar.Visible)
                {
                    this.ChartArea.AxisY.ScrollBar.SyncFromTransform(e);
                }
                else
                {
					// update the scales
					this.ChartArea.model.PrimaryYAxis.SetRange(e.MinY, e.MaxY);
				}
                if (this.ChartArea.AxisY2.ScrollBar.Visible)
                {
                    this.ChartArea.AxisY2.ScrollBar.SyncFromTransform(e);
                }
                else
                {
					// update the scales
					this.ChartArea.model.PrimaryY2Axis.SetRange(e.MinY2, e.MaxY2);
				}
				Repaint = true;
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// Occurs when data series is drawing.
		/// </summary>
		[LocalizedCategory("Appearance"),
		LocalizedDescription("Occurs when data series is drawing.")]
		public event DrawDataSeriesEventHandler DrawDataSeries;

        /// <summary>
        /// OnDrawDataSeries
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected internal void OnDrawDataSeries(object sender, DrawDataSeriesEventArgs e)
		{
			if (DrawDataSeries != null)
				DrawDataSeries(sender, e);
		}

        internal bool HasDrawDataSeriesHandlers
		{
			get { return DrawDataSeries != null; }
		}

		/// <summary>
		/// Occurs when legend entry is drawing.
		/// </summary>
		[LocalizedCategory("Appearance"),
		LocalizedDescription("Occurs when legend entry is drawing.")]
		public event DrawLegendEntryEventHandler DrawLegendEntry;

        /// <summary>
        /// OnDrawLegendEntry
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected internal void OnDrawLegendEntry(object sender, DrawLegendEntryEventArgs e)
		{
			if (DrawLegendEntry != null)
				DrawLegendEntry(sender, e);
		}
        
        internal bool HasDrawLegendEntryHandlers
		{
			get { return DrawLegendEntry != null; }
		}

		/// <summary>
		/// Occurs when plot area is drawing.
		/// </summary>
		[LocalizedCategory("Appearance"),
		LocalizedDescription("Occurs when plot area is drawing.")]
		public event PaintEventHandler PaintPlotArea;

        internal void RaisePaintPlotArea(object sender, PaintEventArgs e)
		{
			if (PaintPlotArea != null)
				PaintPlotArea(sender, e);
		}
        
		internal bool HasPlotAreaHandlers
		{
			get { return PaintPlotArea != null; }
		}
        
		/// <summary>
		/// This internal event hides a base member. It is raised after the plot area is drawn, with
		/// the whole client rectangle.
		/// </summary>
		internal new event PaintEventHandler ResetRequested;

        internal void RaisePaintAfterPlotArea(Graphics a)
		{
			if (ResetRequested != null)
				ResetRequested(this, new PaintEventArgs(a, this.ClientRectangle));
		}

		internal bool HasAxisScrollHandlers
		{
			get { return AxisScroll != null; }
		}
		internal void RaiseAxisScroll(AxisScrollEventArgs e)
		{
			if (AxisScroll != null)
				AxisScroll(this, e);
		}

		/// <summary>
		/// Occurs whenever the scroll position of the axis scrollbar changes.
		/// </summary>
		[LocalizedDescription("Occurs whenever the scroll position of the axis scrollbar changes.")]
		public event AxisScrollEventHandler AxisScroll;
		#endregion

		#region Data binding

		/// <summary>
		///  Sets the data source that the chart is displaying data for.
		/// </summary>
		/// <value>A data source object.</value>
		[
		LocalizedCategory("Data"),
		DefaultValue(null),
		RefreshProperties(RefreshProperties.Repaint),
		TypeConverter("System.Windows.Forms.Design.DataSourceConverter,System.Design"),
		LocalizedDescription("The data source that is bound to the chart."),
		AttributeProvider(typeof(IListSource))
		]
		public object DataSource
		{
			get
			{ 
				return dataSource;
			}
			set
			{
				// Equal values do nothing. That keeps the Disposed handler from being added twice
				// and avoids extra rebinding.
				if (!Object.Equals(dataSource,value)) 
				{
					// The Disposed handler moves from the old source to the new one, so a disposed
					// source sets the property back to null.
					if( dataSource is IComponent )
						((IComponent)dataSource).Disposed -= new EventHandler(dataSource_Disposed);
					dataSource = value;
					if( value is IComponent )
						((IComponent)value).Disposed += new EventHandler(dataSource_Disposed);
					// While the chart is loading, field names and bindings are left alone. Outside
					// web charts, changing the source also clears every field name.
					if (!base.IsLoading)
					{
						if (m_webChart == null)
							ClearDataFields();

						UpdateDataBindings();
					}
					OnDataSourceChanged(EventArgs.Empty);
					
				}
			}
		}

		/// <summary>
		/// Occurs when the DataSource property has changed.
		/// </summary>
		[LocalizedDescription("Occurs when the DataSource property has changed.")]
		public event EventHandler DataSourceChanged;

		/// <summary>
		/// Gets the ChartTooltip object.
		/// </summary>
		/// <value>The tooltip object.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		LocalizedDescription("Gets the ChartTooltip object.")]
		public ChartToolTip ToolTip
		{
			get { return toolTipHelper; }
		}

		#region Events

		/// <summary>
		/// Occurs when tooltip is shown. 
		/// </summary>
		/// <value>The delegate.</value>
		[LocalizedDescription("Occurs when tooltip is shown.")]
		public event ShowTooltipEventHandler ShowTooltip;

		internal void RaiseShowTooltip(object sender, ShowTooltipEventArgs e)
		{
			if (ShowTooltip != null)
				ShowTooltip(sender, e);
		}

		/// <summary>
		/// Occurs when highlighted data element has been changed. 
		/// </summary>
		/// <value>The delegate.</value>
		[LocalizedDescription("Occurs when highlighted data element has been changed.")]
		public event HighlightChangedEventHandler HighlightChanged;

		internal void RaiseHighlightChanged(object sender, HighlightChangedEventArgs e)
		{
			if (HighlightChanged != null)
				HighlightChanged(sender, e);
		}
		#endregion
		#endregion

		#region UpdateFieldNames
		/// <summary>
		/// The images in an array of Images.
		/// </summary>
		/// <value></value>
		[
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		DefaultValue(null)
		]
		public Image[] Images
		{
			get 
			{
				// Order must match ImageNames: header, footer, then labels by index. A failure
				// while reading, or having no images, returns null.
				ArrayList images = new ArrayList();
				try
				{
					if (this.Header.Image != null)
						images.Add(this.Header.Image);
					if (this.Footer.Image != null)
						images.Add(this.Footer.Image);
					for (int i=0; i < this.ChartLabels.Count; i++)
					{
						if (this.ChartLabels[i].Image != null)
							images.Add(this.ChartLabels[i].Image);
					}
					if (images.Count > 0)
						return (Image[])images.ToArray(typeof(Image));
				}
				catch
				{
				}
				return null;
			}
			set
			{
                // The setter stores into the images field, which the getter never reads. The
                // getter always rebuilds from titles and labels.
                images = value;
			}
		}

		/// <summary>
		/// The names of the images.
		/// </summary>
		/// <value></value>
		[
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		DefaultValue(null)
		]
		public string[] ImageNames
		{
			get 
			{
				ArrayList ImageNames = new ArrayList();
				try
				{
					// The names here are built in the same order as the Images getter, so position
					// i names image i. Labels are named by their index, for example "Label2".
					if (base.Header.StyleReference.Image != null)
						ImageNames.Add("Header");
					if (base.Footer.StyleReference.Image != null)
						ImageNames.Add("Footer");
					for (int i=0; i < this.ChartLabels.Count; i++)
					{
						if (this.ChartLabels[i].Image != null)
							ImageNames.Add("Label" + i.ToString());
					}
					if (ImageNames.Count > 0)
						return (string[])ImageNames.ToArray(typeof(string));
				}
				catch
				{
				}
				return null;
			}
			set
			{
                imageNames = value;
			}
		}

		#endregion

		#region Pixies

		private void dataSource_Disposed(object sender, EventArgs e)
		{
			DataSource = null;
		}

		/// <summary>
		///  Raises the OnBindingContextChanged event.
		/// </summary>
		/// <param name="e">An EventArgs object that contains event data.</param>
		protected override void OnBindingContextChanged(EventArgs e)
		{
			base.OnBindingContextChanged (e);
			UpdateDataBindings();
		}

		/// <summary>
		///  Raises the DataSourceChanged event.
		/// </summary>
		/// <param name="e">An EventArgs object that contains event data.</param>
		protected virtual void OnDataSourceChanged(EventArgs e)
		{
			if (DataSourceChanged != null)
				DataSourceChanged(this, e);
		}

		/// <summary>
		/// UpdateDataBindings
		/// </summary>
		internal void UpdateDataBindings()
		{
			for (int i = 0; i < this.ChartGroups.Count; i++)
			{
				foreach (ChartDataSeries cds in this.ChartGroups[i].ChartData.SeriesList)
				{
					cds.X.RebindData();
					cds.Y.RebindData();
					cds.Y1.RebindData();
					cds.Y2.RebindData();
					cds.Y3.RebindData();
				}
			}
		}

		/// <summary>
		/// Clears DataMembers.
		/// </summary>
        internal void RefreshDataSeries()
        {
            for (int i = 0; i < this.ChartGroups.Count; i++)
            {
                foreach (ChartDataSeries cds in this.ChartGroups[i].ChartData.SeriesList)
                {
                    cds.X.Clear();
                    cds.Y.Clear();
                    cds.Y1.Clear();
                    cds.Y2.Clear();
                    cds.Y3.Clear();
                }
            }
        }

		/// <summary>
		/// ClearDataFields
		/// </summary>
        internal void ClearDataFields()
        {
            for (int i = 0; i < this.ChartGroups.Count; i++)
            {
                foreach (ChartDataSeries cds in this.ChartGroups[i].ChartData.SeriesList)
                {
                    cds.X.DataField = "";
                    cds.Y.DataField = "";
                    cds.Y1.DataField = "";
                    cds.Y2.DataField = "";
                    cds.Y3.DataField = "";
                }
            }
        }
        
        internal bool IsDesignMode
        {
            get { return this.DesignMode || m_webDesign; }
        }
		#endregion
		#region Mouse Processing
		/// <summary>
		/// Determines whether the arrow keys are input keys for the chart.
		/// </summary>
		/// <param name="keyData">The key to check.</param>
		/// <returns>True if the key is an input key.</returns>
		protected override bool IsInputKey(Keys keyData)
		{
			// Arrow keys count as input keys only while some axis is dirty, so the chart receives
			// them in that state.
			if (ChartAreaCore.AnyAxisDirty)
			{
				Keys key = keyData & Keys.KeyCode;
				if (key == Keys.Left || key == Keys.Right || key == Keys.Down || key == Keys.Up)
					return true;
			}
			return base.IsInputKey(keyData);
		}

		internal ScrollBarThemeRenderer EditorHelper
		{
			get 
			{
				// The renderer is created lazily and only when themes are enabled. Otherwise this
				// returns null, and callers must allow for that.
				if(_mouseInputService == null &&
					ScrollBarThemeRenderer.ThemeEnabled)
				{
					_mouseInputService = 
						new ScrollBarThemeRenderer(this);
				}
				
				return _mouseInputService;
			}
		}

		/// <summary>
		/// The WndProc method processes/intercepts windows messages
		/// from the operating system.  This is a standard part of 
		/// the .NET framework.
		/// </summary>
		/// <param name="m">Windows message.</param>
		protected override void WndProc(ref Message m)
		{
			// WM_THEMECHANGED
			if (m.Msg == 794)
			{
				// After a theme change, theme support is checked again and the cached theme
				// handles are released, so they are rebuilt on next use.
				ScrollBarThemeRenderer.DetectThemeSupport();
				if (this._mouseInputService!=null)
				{
					this._mouseInputService.ReleaseTheme();
				}
			}
			base.WndProc (ref m);
		}
		#endregion
        #region Binding, Butt

        /// <summary>
		/// ShowDataBindingDialog
		/// </summary>
        public DialogResult ShowDataBindingDialog()
        {
            return this.ShowDataBindingForm(null);
        }
        internal DialogResult ShowDataBindingForm(object[] datasources)
        {
            C1.Win.C1Chart.DataBinding.DataBindingForm dbf = new C1.Win.C1Chart.DataBinding.DataBindingForm(this, datasources);
            return dbf.ShowDialog();
        }
        internal void ApplyDefaultLook()
        {
            base.IncrementUpdateDepth();

            // Web charts get the window background on the control itself. Others get it on the
            // chart area.
            if (m_webChart != null)
            {
                this.BackColor = SystemColors.Window;
            }
            else
            {
                this.ChartArea.Style.BackColor = SystemColors.Window;
            }

            Color[] bgcolors = 
	{
		Color.LightPink, Color.LightBlue, Color.LightGreen, Color.Orchid
	};
            Color[] fgcolors = 
	{
		Color.DeepPink, Color.DarkBlue, Color.DarkGreen, Color.DarkOrchid
	};
            int cl = bgcolors.Length;
            ChartData cd = this.ChartGroups[0].ChartData;
            int scl = cd.SeriesList.Count;
            // Colors are assigned to at most four series. The test i <= scl also lets i equal the
            // series count, which reads cd[i] one past the last series.
            for (int i = 0; i < cl; i++)
            {
                if (i <= scl)
                {
                    ChartDataSeries cds = cd[i];
                    cds.LineStyle.Color = bgcolors[i];
                    cds.SymbolStyle.Color = bgcolors[i];
                    cds.SymbolStyle.OutlineColor = fgcolors[i];
                    cds.SymbolStyle.OutlineWidth = 1;
                }
            }

            this.Header.Visible = false;
            this.Footer.Visible = false;
            this.ChartArea.AxisX.Text = "Axis X";
            this.ChartArea.AxisX.ForeColor = SystemColors.ControlDarkDark;
            this.ChartArea.AxisX.GridMajor.Visible = true;
            this.ChartArea.AxisY.Text = "Axis Y";
            this.ChartArea.AxisY.ForeColor = SystemColors.ControlDarkDark;
            this.ChartArea.AxisY.GridMajor.Visible = true;
            this.ChartArea.AxisY2.Text = "Axis Y2";
            this.ChartArea.AxisY2.ForeColor = SystemColors.ControlDarkDark;
            this.ChartArea.Style.Border.BorderStyle = BorderStyleEnum.Solid;
            this.ChartArea.Style.Border.Color = SystemColors.ControlDark;
            this.ChartArea.Style.Border.Rounding.All = 10;

            this.Style.Border.BorderStyle = BorderStyleEnum.Solid;
            this.Style.Border.Thickness = 1;
            this.Style.Border.Color = SystemColors.ControlDark;

		    base.DecrementUpdateAndInvalidate();
        }
        #endregion
        #region ObsoleteFunctions
        /// <summary>
        /// Specifies whether or not to use anti-aliasing when rendering the chart.
        /// </summary>
        [Obsolete("Instead, use UseAntiAliasedText and UseAntiAliasedGraphics to manage text and graphics antialiasing independently.")]
        [LocalizedDescription("Gets or sets a value indicating whether to use anti-aliasing when rendering the chart."),
		DefaultValue(false),
		EditorBrowsable(EditorBrowsableState.Never),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)]
        public new bool UseAntiAlias
        {
            get { return base.UseAntiAlias; }
            set { base.UseAntiAlias = value; }
        }

        /// <summary>
        /// Specifies whether or not to use anti-aliasing when rendering chart text (only).
        /// </summary>
        [LocalizedDescription("Gets or sets a value indicating whether to use anti-aliasing while rendering chart text (only)."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool UseAntiAliasedText
        {
            get { return base.UseAntiAliasedText; }
            set { base.UseAntiAliasedText = value; }
        }

        /// <summary>
        /// Specifies whether or not to use anti-aliasing when rendering chart graphics (only).
        /// </summary>
        [LocalizedDescription("Gets or sets a value indicating whether to use anti-aliasing while rendering chart graphics (only)."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool UseAntiAliasedGraphics
        {
            get { return base.UseAntiAliasedGraphics; }
            set { base.UseAntiAliasedGraphics = value; }
        }

		/// <summary>
		/// Specifies whether or not to use grayscale when rendering the chart.
		/// </summary>
		[LocalizedDescription("Gets or sets a value indicating whether to render the chart with grayscale instead of color."),
        DefaultValue(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new bool UseGrayscale
		{
			get { return base.UseGrayscale; }
			set { base.UseGrayscale = value; }
		}
        /// <summary>
        /// Gets or sets theme related color generation
        /// </summary>
        [LocalizedCategory("Appearance"),
        DefaultValue(ColorGeneration.Custom),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        LocalizedDescription("Gets or sets a value specifying theme based automatic color generation."),
        Editor(typeof(ColorGenerationEditor), typeof(UITypeEditor))]
        public ColorGeneration ColorGeneration
		{
			get
			{
				return _colorGeneration;
			}
			set
			{
				// CopyCurrentToCustom is a one-time instruction, not a stored mode. It is stored
				// as Custom, and f tells both series lists to keep their current colors.
				if(value != _colorGeneration)
				{
					bool f = false;
					if(value == ColorGeneration.CopyCurrentToCustom)
					{
						f = true;
						value = ColorGeneration.Custom;
					}
					_colorGeneration = value;
					ChartPalette.ResetPalette(value);
					_chartgroups.Group0.ChartData.SeriesList.ApplyColorMode(f);
					_chartgroups.Group1.ChartData.SeriesList.ApplyColorMode(f);
				}
			}
        }
        /// <summary>
        /// Saves the localizations to a file.
        /// </summary>
        /// <param name="LocalizationFile"></param>
        /// <returns></returns>
        public bool SaveLocalizations(string LocalizationFile)
        {
            return Localizer.SaveToFile(LocalizationFile);
        }
        /// <summary>
        /// Saves the localizations to a stream.
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public bool SaveLocalizations(Stream stream)
        {
            return Localizer.SaveToStream(stream);
        }
        /// <summary>
        /// Saves the localizations to a byte array.
        /// </summary>
        /// <param name="byteArray"></param>
        /// <returns></returns>
        public bool SaveLocalizations(out byte[] byteArray)
        {
            return Localizer.SaveToBytes(out byteArray);
        }
        /// <summary>
        /// Loads the localizations from a file.
        /// </summary>
        /// <param name="LocalizationFile"></param>
        /// <returns></returns>
        public bool LoadLocalizations(string LocalizationFile)
        {
            return Localizer.LoadFromFile(LocalizationFile);
        }
        /// <summary>
        /// Loads the localizations from a stream.
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public bool LoadLocalizations(Stream stream)
        {
            return Localizer.LoadFromStream(stream);
        }
        /// <summary>
        /// Loads the localizations from a byte array.
        /// </summary>
        /// <param name="byteArray"></param>
        /// <returns></returns>
        public bool LoadLocalizations(byte[] byteArray)
        {
            return Localizer.LoadFromBytes(byteArray);
        }
        internal SmartPainter2 VisualEffectsData2
        {
            get
            {
                // On first use, default presets are created for both groups and for the header and
                // footer background and text. Presets that already exist are not replaced.
                if (_csd == null)
                {
                    _csd = new SmartPainter2();
                    // This reads the property recursively, but _csd is already set at this point,
                    // so the getter returns at once.
                    if (VisualEffectsData2.GetPreset("Group0") == null) 
                        VisualEffectsData2.UpsertPreset("Group0", 
                            new float[0],
                            Localizer.GetString("Settings for Group0 override"));
                    if (VisualEffectsData2.GetPreset("Group1") == null)
                        VisualEffectsData2.UpsertPreset("Group1", 
                            new float[0],
                            Localizer.GetString("Settings for Group1 override"));
                    if (VisualEffectsData2.GetPreset("Header") == null)
                        VisualEffectsData2.UpsertPreset("Header", null,
                            Localizer.GetString("Settings for header background"));
                    if (VisualEffectsData2.GetPreset("Header.Text") == null)
                        VisualEffectsData2.UpsertPreset("Header.Text", null,
                            Localizer.GetString("Settings for header text"));
                    if (VisualEffectsData2.GetPreset("Footer") == null)
                        VisualEffectsData2.UpsertPreset("Footer", null,
                            Localizer.GetString("Settings for footer background"));
                    if (VisualEffectsData2.GetPreset("Footer.Text") == null)
                        VisualEffectsData2.UpsertPreset("Footer.Text", null,
                            Localizer.GetString("Settings for footer text"));
                }
                return _csd;
            }
        }
		/// <summary>
		/// Gets the VisualEffects object.
		/// </summary>
		[Editor(typeof(SmartPainterEditor), typeof(UITypeEditor)),
		LocalizedDescription("Gets the VisualEffects object."),
		LocalizedCategory("Appearance")]
		public VisualEffects VisualEffects
		{
			get
			{
				if(_vls == null)
				{
					_vls = new VisualEffects(this.VisualEffectsData2,this);
				}
				return _vls;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal string VisualEffectsData
        {
            get
            {
			// A missing or default state serializes as an empty string, so nothing is written for
			// it.
			if(this._csd!=null)
			{
				if(this._csd.IsDefault())
				{
					return "";
				}
				return _csd.SerializeState();
			}
			return "";
            }
			set
			{
				this.VisualEffectsData2.DeserializeState(value);
			}
        }

		#region VisualEffectEvent

		void VisualEffectsChanged(object sender, EventArgs e)
		{
			this.Dirty = true;
			this.Invalidate();
		}

		/// <summary>
		/// Creates a title for the chart.
		/// </summary>
		/// <param name="style"></param>
		/// <param name="compass"></param>
		/// <returns></returns>
		protected override baseChartTitle createTitle(baseChartStyle style, C1.Win.C1ChartBase.CompassEnum compass)
		{
			return new HeaderFooterTitle(style, this, compass);
		}

		/// <summary>
		/// Creates the accessibility object for the chart.
		/// </summary>
		/// <returns>A new accessibility object.</returns>
		protected override AccessibleObject CreateAccessibilityInstance()
		{
			return new C1ChartAccessibleObject(this);
		}

		#endregion

		#region ThemeChanged
		/// <summary>
		/// Applies a theme to the chart.
		/// </summary>
		/// <param name="theme">The theme to apply.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ThemeChanged(object theme)
		{
			// A null theme changes nothing. Otherwise colors are reset before theme values are
			// applied, so keys missing from the theme fall back to the defaults.
			if (theme == null)
				return;

			Style.ResetBackColor();
			Style.ResetForeColor();
			Style.Border.Color = Color.Transparent;
			Style.ResetImageAlignment();

			foreach (Axis axis in ChartArea.Axes)
				axis.ResetForeColor();

			string key = null;
			ThemeReader reader = new ThemeReader(theme);

			key = "C1Chart\\Chart2D\\ColorGeneration";
			if (reader.HasValue(key)) ColorGeneration = reader.GetEnumProp<ColorGeneration>(key, ColorGeneration.Custom);

			ApplyStyleTheme(this, reader, Style, @"C1Chart\Chart2D\Styles\Chart\");
			ApplyStyleTheme(ChartArea, reader, ChartArea.Style, @"C1Chart\Chart2D\Styles\ChartArea\");
			ApplyStyleTheme(Header, reader, Header.Style, @"C1Chart\Chart2D\Styles\Header\");
			ApplyStyleTheme(Footer, reader, Footer.Style, @"C1Chart\Chart2D\Styles\Footer\");
			ApplyStyleTheme(Legend, reader, Legend.Style, @"C1Chart\Chart2D\Styles\Legend\");

			PlotArea plot = ChartArea.PlotArea;
			plot.ResetBackColor();
			plot.ResetForeColor();

			key = @"C1Chart\Chart2D\Styles\PlotArea\BackColor";
			if (reader.HasValue(key)) plot.BackColor = reader.GetColor(key);
			
			key = @"C1Chart\Chart2D\Styles\PlotArea\BackColor2";
			// BackColor2 is set even when the key is absent. It then becomes Color.Empty, so a
			// second color from an older theme is not kept.
			plot.BackColor2 = reader.GetColor(key, Color.Empty);

			key = @"C1Chart\Chart2D\Styles\PlotArea\GradientStyle";
			if (reader.HasValue(key)) plot.GradientStyle = reader.GetEnumProp<GradientStyleEnum>(key, GradientStyleEnum.None);

			key = @"C1Chart\Chart2D\Styles\PlotArea\HatchStyle";
			if (reader.HasValue(key)) plot.HatchStyle = reader.GetEnumProp<HatchStyleEnum>(key, HatchStyleEnum.None);

			key = @"C1Chart\Chart2D\Styles\PlotArea\Opaque";
			if (reader.HasValue(key)) plot.Opaque = reader.GetBool(key);

			key = @"C1Chart\Chart2D\Styles\PlotArea\ForeColor";
			if (reader.HasValue(key)) plot.ForeColor = reader.GetColor(key);

			foreach (Axis axis in ChartArea.Axes)
			{
				// Every axis reads the same keys, so all axes get the same theme colors.
				string xKey = @"C1Chart\Chart2D\Axes";

				key = xKey + @"\ForeColor";
				if (reader.HasValue(key)) axis.ForeColor = reader.GetColor(key);

				key = xKey + @"\MajorGridColor";
				if (reader.HasValue(key)) axis.GridMajor.Color = reader.GetColor(key);
				
				key = xKey + @"\MinorGridColor";
				if (reader.HasValue(key)) axis.GridMinor.Color = reader.GetColor(key);
			}

			key = @"C1Chart\Chart2D\Miscellaneous\UseAntiAliasedGraphics";
			if (reader.HasValue(key)) UseAntiAliasedGraphics = reader.GetBool(key);

			key = @"C1Chart\Chart2D\Miscellaneous\UseAntiAliasedText";
			if (reader.HasValue(key)) UseAntiAliasedText = reader.GetBool(key);
		}

		private void ApplyStyleTheme(object o, ThemeReader reader, Style style, string keyRoot)
		{
			// The chart's own style is reset by ThemeChanged itself, so only child styles are
			// reset here.
			if (o != this)
			{
				style.ResetBackColor();
				style.ResetFont();
				style.ResetForeColor();
				style.ResetImageAlignment();
			}

			style.Border.Color = Color.Transparent;

			string key = null;

			key = keyRoot + @"BackColor";
			if (reader.HasValue(key)) style.BackColor = reader.GetColor(key);

			key = keyRoot + @"BackColor2";
			style.BackColor2 = reader.GetColor(key, Color.Empty);

			key = keyRoot + @"GradientStyle";
			if (reader.HasValue(key)) style.GradientStyle = reader.GetEnumProp<GradientStyleEnum>(key, GradientStyleEnum.None);

			key = keyRoot + @"HatchStyle";
			if (reader.HasValue(key)) style.HatchStyle = reader.GetEnumProp<HatchStyleEnum>(key, HatchStyleEnum.None);

			key = keyRoot + @"Opaque";
			if (reader.HasValue(key)) style.Opaque = reader.GetBool(key);

			key = keyRoot + @"ForeColor";
			if (reader.HasValue(key)) style.ForeColor = reader.GetColor(key);

			key = keyRoot + @"Font";
			// _font remembers the last font the theme applied. A later theme without a font resets
			// only a style still using that font, and keeps fonts the user set.
			if (reader.HasValue(key)) 
				style.Font = _font = reader.GetFont(key);
			else if (style.Font.Equals(_font)) // reset style.Font
				style.ResetFont();

			key = keyRoot + @"HorizontalAlignment";
			if (reader.HasValue(key)) style.HorizontalAlignment = reader.GetEnumProp<AlignHorzEnum>(key, AlignHorzEnum.General);

			key = keyRoot + @"VerticalAlignment";
			if (reader.HasValue(key)) style.VerticalAlignment = reader.GetEnumProp<AlignVertEnum>(key, AlignVertEnum.Center);

			key = keyRoot + @"Rotation";
			if (reader.HasValue(key)) style.Rotation = reader.GetEnumProp<RotationEnum>(key, RotationEnum.Rotate0);

			key = keyRoot + @"Opaque";
			if (reader.HasValue(key)) style.Opaque = reader.GetBool(key);

			key = keyRoot + @"Autowrap";
			if (reader.HasValue(key)) style.Autowrap = reader.GetBool(key);

			key = keyRoot + @"VerticalText";
			if (reader.HasValue(key)) style.VerticalText = reader.GetBool(key);

			key = keyRoot + @"Border\BorderStyle";
			if (reader.HasValue(key)) style.Border.BorderStyle = reader.GetEnumProp<BorderStyleEnum>(key, BorderStyleEnum.None);

			key = keyRoot + @"Border\Color";
			if (reader.HasValue(key)) style.Border.Color = reader.GetColor(key);

			key = keyRoot + @"Border\Rounding";
			if (reader.HasValue(key)) style.Border.Rounding.All = reader.GetInt(key);

			key = keyRoot + @"Border\Thickness";
			if (reader.HasValue(key)) style.Border.Thickness = reader.GetInt(key);
		}
		#endregion
		#endregion

		#region Accessibility

		/// <summary>
		/// Provides information about the ChartArea element and its SubObjects.
		///	of the C1Chart that enable an accessibility aid to communicate
		///	with the user.
		///	</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]	
		public class ChartAreaAccessibleObject : baseChart.baseChartRectAccessibleObject
		{
			private Area _area;

			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="area"></param>
			public ChartAreaAccessibleObject(Area area) : base("ChartArea", area.Model, (baseChart)area.Model.OwnerChart)
			{
				_area = area;
			}

			/// <summary>
			/// Gets the number of children belonging to an accessible object.
			/// </summary>
			/// <returns>The number of children belonging to an accessible object.</returns>
			public override int GetChildCount()
			{
				// The chart area always lists four children: AxisX, AxisY, AxisY2, then PlotArea,
				// matching the indexes in GetChild.
				return _area != null ? 4 : base.GetChildCount();
			}

			/// <summary>
			/// Returns a child accessible object.
			/// </summary>
			/// <param name="index">Child index.</param>
			/// <returns>An AccessibleObject that represents the child accessible parentObject.</returns>
			public override AccessibleObject GetChild(int index)
			{
				if(index >= 0 && index < GetChildCount() && _area != null)
				{
					switch(index)
					{
						case 0:
							return new baseChart.baseChartRectAccessibleObject("AxisX", _area.AxisX.Core, (baseChart)_area.Model.OwnerChart, this);
						case 1:
							return new baseChart.baseChartRectAccessibleObject("AxisY", _area.AxisY.Core, (baseChart)_area.Model.OwnerChart, this);
						case 2:
							return new baseChart.baseChartRectAccessibleObject("AxisY2", _area.AxisY2.Core, (baseChart)_area.Model.OwnerChart, this);
						case 3:
							return new baseChart.baseChartRectAccessibleObject("PlotArea", _area.PlotArea.Model, (baseChart)_area.Model.OwnerChart, this);
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Provides information about the elements and UI functionality
		///	of the C1Chart that enable an accessibility aid to communicate
		///	with the user.
		///	</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]	
		public class C1ChartAccessibleObject : baseChart.baseChartAccessibleObject
		{
			private C1Chart _chart;

			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="chart"></param>
			public C1ChartAccessibleObject(C1Chart chart) : base(chart)
			{
				_chart = chart;
			}

			/// <summary>
			/// Gets the number of children belonging to an accessible object.
			/// </summary>
			/// <returns>The number of children belonging to an accessible object.</returns>
			public override int GetChildCount()
			{
				// Children are listed with the labels first, by index, then Header, Footer, Legend
				// and ChartArea. With 3 labels, index 5 is Footer.
				return _chart != null ? 4+_chart.ChartLabels.Count : base.GetChildCount();
			}

			/// <summary>
			/// Returns a child accessible object.
			/// </summary>
			/// <param name="index">Child index.</param>
			/// <returns>An AccessibleObject that represents the child accessible parentObject.</returns>
			public override AccessibleObject GetChild(int index)
			{
				if(index >= 0 && index < GetChildCount() && _chart != null)
				{
					int n;
					ChartLabels cl=_chart.ChartLabels;
					n=cl.Count;
					if(index < n)
					{
						Label l=cl[index];
						return new baseChart.baseChartRectAccessibleObject(l.Name, l.State, _chart);
					}
					switch(index-n)
					{
						case 0:
							return new baseChart.baseChartRectAccessibleObject("Header", ((baseChart)_chart).Header, _chart);
						case 1:
							return new baseChart.baseChartRectAccessibleObject("Footer", ((baseChart)_chart).Footer, _chart);
						case 2:
							return new baseChart.baseChartRectAccessibleObject("Legend", ((baseChart)_chart).Legend, _chart);
						case 3:
							return new ChartAreaAccessibleObject(_chart.ChartArea);
					}
				}
				return null;
			}
		}

		#endregion
	}
}
