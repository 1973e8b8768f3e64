namespace C1.Win.C1Chart3DBase
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.ComponentModel.Design.Serialization;
	using System.IO;
	using System.Drawing.Imaging;
	using System.Drawing.Drawing2D;
	using System.Drawing.Printing;
	using System.Runtime.InteropServices;
	using System.Reflection;
	using C1.Util.Styles;
	#region baseChart

	/// <summary>
	/// The baseChart class is a generic class that encompasses the common
	/// functionality and interface of all chart controls.
	/// </summary>
	[Docking(DockingBehavior.Ask), 
	DesignerSerializer(typeof(BaseChartCodeDomSerializer), typeof(CodeDomSerializer))] 
	public abstract class baseChart : UserControl, iChartRect, ISupportInitialize
	{
		#region class level fields
		protected internal baseChartStyle m_ctrlStyle;
		protected internal baseChartStyle m_headerStyle, m_footerStyle, m_legendStyle, m_areaStyle;
		protected internal baseChartTitle m_header, m_footer;
		internal baseChartLegend legend;
		protected internal baseChartArea m_chartarea;
		internal ChartPrinter printer;
		internal XmlSettingsBase serializer;
		internal bool isInitializing, isInitialized, useAntiAliasLegacy;

		protected internal bool m_isWeb;

		static bool m_isWebChart;

		internal string webEvalMessage;

		// inheriting classes can modify these as needed, default is not to use antialiasing
		internal bool antiAliasGraphics = false;
		internal bool antiAliasText = false;

		private Image m_bgImage;

		private bool m_inPaintBackground = false;

		protected bool m_useDoubleBuffer = false;
		protected Bitmap m_dblBuffer;

		protected bool m_useGrayScale = false;

		internal int updateDepth;

		static ImageAttributes g_attr = null;

		bool m_binchanging;

		internal bool isRaisingChartChanged = false;
		internal int chartChangeSuspendCount = 0;

		#endregion class level fields

		[DllImport("gdi32.dll",EntryPoint = "DeleteEnhMetaFile",   SetLastError=true, CharSet=System.Runtime.InteropServices.CharSet.Unicode)]
		private static extern uint DeleteEnhMetaFile(IntPtr hemf);

		#region Serialization
		/// <summary>
		/// Convert the entire control, its property sets and property 
		/// collections as a single string  
		/// </summary>
		/// <returns>String encoding of the object</returns>
		public abstract string SaveChartToString();

		/// <summary>
		/// Set all of the object properties by parsing a 
		/// string encoding of the object
		/// </summary>
		/// <param name="str">String encoding of the object</param>
		public abstract void LoadChartFromString(string str);		
		#endregion

		#region NotifyReset
		internal event EventHandler ResetNotified;

		protected void OnReset()
		{
			if (ResetNotified != null)
			{
				ResetNotified(this, EventArgs.Empty);
			}
		}
		#endregion

		internal bool IsDirty
		{
			get
			{
				return m_dirty;
			}
			set
			{
				m_dirty = value;
			}
		}

		internal static bool IsWebChart()
		{
			return m_isWebChart;
		}

		/// <summary>
		/// Marks the chart as running in web mode and keeps the first evaluation message passed in.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected void SetWebChartBehaviors(string evalMsg)
		{
			m_isWebChart = true;

			// only save first message
			if ((webEvalMessage == null) && (evalMsg != null))
				webEvalMessage = evalMsg;

			LocalizationLoader.IsWebMode = true;
		}

		/// <value>
		/// Sets or gets a value indicating whether to use double buffer when repainting the chart.
		/// </value>
		[DefaultValue(false)]
		[LocalizedDescription("Gets or sets a value indicating whether to use double buffer when repainting the chart.")]
		public bool UseDoubleBuffer
		{
			get
			{
				return m_useDoubleBuffer;
			}
			set
			{
				if (value != m_useDoubleBuffer)
				{
					m_useDoubleBuffer = value;

					if (!DesignMode)
						SetStyle(ControlStyles.DoubleBuffer, !value);
				}
			}
		}

		/// <summary>
		/// prevents calls to Invalidate() from repainting while updates are in progress
		/// </summary>
		internal void IncrementUpdateDepth()
		{
			updateDepth++;
		}

		/// <summary>
		/// decrements the counter and performs invalidation
		/// </summary>
		internal void EndUpdateInvalidate()
		{
			DecrementUpdate(true);
		}

		/// <summary>
		/// decrements the counter and optionally performs invalidation
		/// </summary>
		/// <param name="performInvalidateIfUnlocked">true to invalidate if there are no more locks</param>
		internal void DecrementUpdate(bool performInvalidateIfUnlocked)
		{
			// The count never goes below zero, so an extra EndUpdate is harmless.
			if (updateDepth > 0)
				updateDepth--;

			if (updateDepth == 0 && performInvalidateIfUnlocked)
			{
				Invalidate();
			}
		}

		/// <summary>
		/// Locks the control to prevent rapid-fire redraw from interfering with
		/// the current operation. Call <see cref="EndUpdate"/> when done.
		/// </summary>
		public void BeginUpdate()
		{
			this.IncrementUpdateDepth();
		}

		/// <summary>
		/// Resumes the normal drawing process (reverses effects of BeginUpdate())
		/// </summary>
		public void EndUpdate()
		{
			this.EndUpdateInvalidate();
		}

		internal bool IsInitializing
		{
			get { return isInitializing; }
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				// Clears the extended window style bit 0x10000, leaving the rest of the base
				// create params as they are.
				cp.ExStyle &= (~0x10000);
				return cp;
			}
		}

		protected override void WndProc(ref Message m)
		{
			// Message 0x0007 is handled here: OnGotFocus is raised directly and the message goes
			// to DefWndProc, so base.WndProc never sees it.
			if (m.Msg == 0x0007)
			{
				base.OnGotFocus(new EventArgs() );
				DefWndProc(ref m);
				return;
			}
			else
				base.WndProc (ref m);
		}

		#region basic setup
		private void setupBasic()
		{
			SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
			SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
			SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);

			printer = new ChartPrinter(this, new ChartPrinter.PrintRenderCallback(this.GrayScalePrint));
			setupLooks(); 
			m_header = createTitle(m_headerStyle, CompassEnum.North);
			// HitTest returns HitIndex values: 2 for the header, 3 for the footer, and 1 for the
			// control background.
			m_header.HitIndex = 2;
			m_footer = createTitle(m_footerStyle, CompassEnum.South);
			m_footer.HitIndex = 3;

			// The control colours and font are only assigned when they differ, so that the change
			// handlers do not fire for no reason.
			if (ForeColor != Style.ForeColor)
				ForeColor = Style.ForeColor;

			if (BackColor != Style.BackColor)
				BackColor = Style.BackColor;

			if (!Font.Equals(Style.Font))
				Font = Style.Font;

		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected virtual baseChartTitle createTitle(baseChartStyle style, CompassEnum compass)
		{
			return new baseChartTitle(style, this, compass);
		}

		#endregion basic setup

		internal StyleContext styles = new StyleContext();

		internal bool allowRepaint = true;

		protected bool m_dirty = true;

		// points to upper-left corner of drawing area, in local coords
		protected internal Point m_drawLocation = Point.Empty;

		internal SizeF drawFactor = SizeF.Empty;

		#region construction
		internal baseChart()
		{
			setupBasic();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected baseChart(string info)
		{
			setupBasic();
		}
		#endregion construction

		#region ISupportInitialize Members

		public virtual void BeginInit()
		{
			isInitializing = true;
		}

		public virtual void EndInit()
		{
			// Settings held in the serializer are reloaded before initialization is marked
			// finished.
			if (serializer != null)
				serializer.Reload();
			// The obsolete UseAntiAlias property may have been restored during init, so both
			// antialias flags are set again once loading ends.
			if (useAntiAliasLegacy)
			{
				antiAliasGraphics = antiAliasText = true;
			}

			isInitializing = false;
			isInitialized = true;
		}
		#endregion

		#region Component Methods
		public void Dispose()
		{
			if (m_header != null)
				m_header.Dispose();

			if (m_footer != null)
				m_footer.Dispose();

			if (m_dblBuffer != null)
				m_dblBuffer.Dispose();

			base.Dispose();
		}
		#endregion

		#region Control reset stuff
		public virtual void Reset()
		{
			BackgroundImage = null;

			styles.ClearStyles();

			// The title objects are dropped and rebuilt by setupBasic, together with the styles
			// that were cleared above.
			m_header = m_footer = null;
			antiAliasGraphics = antiAliasText = false;
			m_useGrayScale = false;
			setupBasic();
			BackColor = Color.Empty;
			ForeColor = Color.Empty;
			Font = null;

			if (DesignMode)
			{
				Visible = true;
				Enabled = true;
				IsDirty = true;
			}

			OnReset();
		}

		internal Style2 GetStyleEntry(string name)
		{
			return styles.CreateStyle(name);
		}

		internal Style2 GetStyleEntryByParent(string name, string parentName)
		{
			return styles.AddChildStyle(name, parentName);
		}

		internal Style2 CreateStyleEntry(string name, baseChartStyle ownerStyle)
		{
			return styles.AddStyle(name, ownerStyle.GetStyleNode());
		}

		internal baseChartStyle CreateChartStyle(string name)
		{
			return new baseChartStyle(CreateStyleEntry(name, m_ctrlStyle));
		}

		internal static string GetBaseStyleName()
		{
			return "Control";
		}

		public void Invalidate()
		{
			// While updateDepth is above zero, both repainting and the ChartChanged notification
			// are skipped. EndUpdate invalidates once the count returns to zero.
			if (updateDepth == 0)
			{
				if (allowRepaint)
					base.Invalidate();

				NotifyChartChanged();
			}
		}

		public void Invalidate(Rectangle r)
		{
			if (updateDepth == 0)
			{
				if (allowRepaint)
					base.Invalidate(r);

				NotifyChartChanged();
			}
		}

		public new Point Location
		{
			get { return base.Location; }
			set 
			{ 
				base.Location = value;
			}
		}

		public new Size Size
		{
			get { return base.Size; }
			set { 
				base.Size = value;
				// The style theme's default size follows the control size.
				styles.DefaultSize = value; 
			}
		}

		public override string Text
		{
			get { return base.Text; }
			set { 
				base.Text = value; 
			}
		}

		public new bool Visible
		{
			get { return base.Visible; }
			set { 
				base.Visible = value; 
			}
		}

		#endregion Control reset stuff

		#region style setup
		private void setupLooks()
		{
			Style2 su = styles.GetBaseStyle();

			// make centerized images the default
			su.SetAttribute(StyleAttributesEnum.AlignVert, AlignVertEnum.Center);
			su.SetAttribute(StyleAttributesEnum.AlignHorz, AlignHorzEnum.Center);
			su.SetAttribute(StyleAttributesEnum.AlignImage, AlignImageEnum.Center);

			m_ctrlStyle = new baseChartStyle(GetStyleEntry(GetBaseStyleName()));
			m_ctrlStyle.BackColor = Color.FromKnownColor(KnownColor.Control);
			m_ctrlStyle.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
			m_ctrlStyle.setAsDefaultStyle();
			m_ctrlStyle.ChartStyleChanged += new StyleChangedHandler(HandleStyleChanged);


			m_headerStyle		= CreateChartStyle("Header");
			m_footerStyle		= CreateChartStyle("Footer");
			m_legendStyle		= CreateChartStyle("Legend");
			
			m_legendStyle.TextVerticalAlignment = AlignVertEnum.Top;
			m_legendStyle.setAsDefaultStyle();

			m_areaStyle = CreateChartStyle("Area");
		}
		#endregion style setup

		#region helper methods
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);
			Invalidate();
		}
		#endregion helper methods

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// When the chart paints through its own bitmap, the background is painted into that
			// bitmap, so painting it here would only cause flicker.
			if (m_useDoubleBuffer || m_useGrayScale)
				return;

			try
			{
				// While this flag is set, BackgroundImage returns null so that base painting does
				// not draw the image; Draw draws it through the style instead.
				m_inPaintBackground = true;
				if ((m_ctrlStyle.Border.Thickness > 0) || !m_ctrlStyle.Opaque)
				{
					m_binchanging = true;
					Color bc = BackColor;
					BackColor = Color.Transparent;
					// needed so that the parent background shows through the transparent areas
					base.OnPaintBackground(e);

					BackColor = bc;

					m_binchanging = false;
					return;
				}
				else
					base.OnPaintBackground(e);
			}
			finally
			{
				m_inPaintBackground = false;
			}
		}

		/// <summary>
		/// Sets up grayscale attributes (for UseGrayscale property)
		/// </summary>
		public static void SetupGrayscaleAttributes()
		{
			if (g_attr == null)
			{
				g_attr = new ImageAttributes();
				// Each RGB column gets 0.3 R + 0.59 G + 0.11 B. Pure red (255,0,0), for example,
				// becomes about (77,77,77). Alpha passes through unchanged. The attributes are
				// built once and shared by every chart.
				ColorMatrix cm = new ColorMatrix(new float[][] { new float[] {(float)0.3,(float)0.3,(float)0.3,0,0},
																  new float[] {(float)0.59,(float)0.59,(float)0.59,0,0},
																  new float[] {(float)0.11,(float)0.11,(float)0.11,0,0},
																  new float [] {0,0,0,1,0,0}, 
																  new float [] {0,0,0,0,1,0}, 
																  new float [] {0, 0, 0, 0, 0, 1}});
				g_attr.SetColorMatrix(cm);
			}
		}

		#region painting

		protected override void OnPaint(PaintEventArgs eargs)
		{
			this.DoOnPaint(eargs, this.ClientRectangle);
		}

		/// <summary>
		/// Paints the chart, using the double buffer when requested, updating or rendering in grayscale.
		/// </summary>
		/// <param name="e">The paint arguments.</param>
		/// <param name="clientRectangle">The rectangle in which to paint the chart.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void DoOnPaint(PaintEventArgs e, Rectangle clientRectangle)
		{
			Graphics g = e.Graphics;
			Rectangle r = clientRectangle;
			SmoothingMode sm = g.SmoothingMode;
			System.Drawing.Text.TextRenderingHint trh = g.TextRenderingHint;

			// The bitmap path is used for double buffering and while updates are locked (outside
			// design mode), and always for grayscale. While locked, the last bitmap is shown again
			// instead of drawing a half-updated chart.
			if (((m_useDoubleBuffer || updateDepth > 0) && !DesignMode) || m_useGrayScale)
			{
				bool newBuffer = false;
				// The bitmap is rebuilt when it is missing, the client size has changed, or the
				// chart is dirty. A zero width or height leaves it null, and painting then falls
				// through to direct drawing.
				if (m_dblBuffer == null || m_dblBuffer.Width != clientRectangle.Width ||
					m_dblBuffer.Height != clientRectangle.Height || m_dirty)
				{
					if (m_dblBuffer != null)
						m_dblBuffer.Dispose();

					if (clientRectangle.Width == 0 || clientRectangle.Height == 0)
						m_dblBuffer = null;
					else
						m_dblBuffer = new Bitmap(clientRectangle.Width, clientRectangle.Height, g);

					newBuffer = true;
				}

				if (m_dblBuffer != null)
				{
					// A dirty chart is only redrawn into an existing bitmap once no updates are
					// pending, so a BeginUpdate block keeps showing the old image. In design mode
					// with grayscale it is redrawn on every paint.
					if (newBuffer || (m_dirty && updateDepth == 0) || (DesignMode && m_useGrayScale))
					{
						Graphics bg = Graphics.FromImage(m_dblBuffer);
						if (bg != null)
						{
							PaintEventArgs be = new PaintEventArgs(bg, e.ClipRectangle);
							// A border or a non-opaque style needs the parent background painted
							// with a transparent BackColor. m_binchanging stops the temporary
							// BackColor swap from reaching the style.
							if ((m_ctrlStyle.Border.Thickness > 0) || !m_ctrlStyle.Opaque)
							{
								m_binchanging = true;
								Color bc = BackColor;
								BackColor = Color.Transparent;
								base.OnPaintBackground(be);
								BackColor = bc;
								m_binchanging = false;
							}
							else
								base.OnPaintBackground(be);

							DrawGrayScale(bg, new Rectangle(0, 0, clientRectangle.Width, clientRectangle.Height));
							// Clearing m_dirty here means later paints reuse the bitmap until a
							// change sets IsDirty again.
							m_dirty = false;
							bg.Dispose();
						}
					}

					if (m_useGrayScale)
					{
						SetupGrayscaleAttributes();
						Rectangle rc = new Rectangle(0, 0, m_dblBuffer.Width, m_dblBuffer.Height);
						g.DrawImage(m_dblBuffer, rc, rc.X, rc.Y, rc.Width, rc.Height, GraphicsUnit.Pixel, g_attr);
						if (DesignMode)
						{
							base.OnPaint(e);
							return;
						}
					}
					else
						g.DrawImageUnscaled(m_dblBuffer, 0, 0);

					// Once the bitmap has been drawn, direct drawing is skipped; the bitmap
					// already holds the whole chart.
					return;
				}
			}

			if (antiAliasText)
				g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			if (antiAliasGraphics)
				g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			// Errors from Draw are swallowed so that a failing paint does not bring down the
			// message loop. The finally block puts back the caller's smoothing and text hints.
			try
			{
				Draw(g, r);
				base.OnPaint(e);
			}
			catch
			{
			}
			finally
			{
				if (g.SmoothingMode != sm)
					g.SmoothingMode = sm;
				if (g.TextRenderingHint != trh)
					g.TextRenderingHint = trh;
			}
		}

		#endregion painting

		#region style change handling

		internal event StyleChangedHandler StyleChanged;

		/// <summary>
		/// provides notification for any changes in the control style
		/// </summary>
		/// <param name="sender">the style object making the notification</param>
		/// <param name="e">the event arguments indicating the changed variable (based on the name)</param>
		internal virtual void HandleStyleChanged(object sender, StyleChangedEventArgs e)
		{
			// This is a re-entrancy guard. Copying the style colour or font onto the control
			// raises OnBackColorChanged and the like, which would otherwise write back into the
			// style and call this handler again.
			if (m_binchanging)
				return;

			m_binchanging = true;

			if (StyleChanged != null)
				StyleChanged(e.Style, e);

			OnStyleChanged(new EventArgs());

			// Only BackColor, ForeColor and Font are copied back onto the control. Other style
			// changes only repaint.
			if (e.Message == "BackColor")
				BackColor = m_ctrlStyle.BackColor;
			else if (e.Message == "ForeColor")
				ForeColor = m_ctrlStyle.ForeColor;
			else if (e.Message == "Font")
				Font = m_ctrlStyle.Font;

			m_binchanging = false;
			IsDirty = true;
			Invalidate();
		}

		protected override void OnBackColorChanged(EventArgs e)
		{
			// Skipped while the change came from the style itself, which prevents a
			// style-to-control-to-style loop.
			if (!m_binchanging)
			{
				m_binchanging = true;
				m_ctrlStyle.BackColor = this.BackColor;
				base.OnBackColorChanged(e);
				m_binchanging = false;
			}
		}

		protected override void OnForeColorChanged(EventArgs e)
		{
			if (!m_binchanging)
			{
				m_binchanging = true;
				m_ctrlStyle.ForeColor = this.ForeColor;
				base.OnForeColorChanged(e);
				m_binchanging = false;
			}
		}

		protected override void OnFontChanged(EventArgs e)
		{
			if (!m_binchanging)
			{
				m_binchanging = true;
				m_ctrlStyle.Font = this.Font;
				base.OnFontChanged(e);
				m_binchanging = false;
			}
		}

		#endregion style change handling

		#region Properties

		#region base WinForms property overrides

		/// <summary>
		/// Gets the control style
		/// </summary>
		[LocalizedCategory("Appearance"),
		LocalizedDescription("Gets or sets the control style"),
		RefreshProperties(RefreshProperties.Repaint)]
		public baseChartStyle Style
		{
			get
			{
				return m_ctrlStyle;
			}
		}


		/// <summary>
		/// Sets or gets the background color to be used when rendering the complete
		/// chart control. This is the Style.BackColor property.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		public override Color BackColor
		{
			get 
			{
				return base.BackColor;
			}
			set 
			{ 
				base.BackColor = value; 
			}
		}

		/// <summary>
		/// Sets or gets the foreground color to be used when rendering the chart control.
		/// This is the Style.ForeColor property.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		public override Color ForeColor
		{
			get 
			{ 
				return base.ForeColor;
			}
			set 
			{ 
				base.ForeColor = value;
			}
		}

		/// <summary>
		/// Sets or gets the background image to be used when rendering the chart control.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		public override System.Drawing.Image BackgroundImage
		{
			get 
			{ 
				// Returns null during background painting so that Windows Forms does not draw the
				// image itself.
				if (m_inPaintBackground)
					return null;
				return m_bgImage;
			}
			set 
			{
				m_bgImage = value;
				IsDirty = true;
				NotifyChartChanged();
				OnBackgroundImageChanged(new EventArgs());
			}
		}

		/// <summary>
		/// Sets or gets the font to be used when rendering the chart control.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		public override Font Font
		{
			get 
			{ 
				return base.Font;
			}
			set 
			{ 
				base.Font = value;
			}
		}
		#endregion base WinForms property overrides


		/// <summary>
		/// Gets the control header object
		/// </summary>
		[LocalizedCategory("Titles"),
		LocalizedDescription("Gets the control header object"),
		RefreshProperties(RefreshProperties.Repaint)]
		public baseChartTitle Header
		{
			get { return m_header; }
		}

		/// <summary>
		/// Gets the control footer object
		/// </summary>
		[LocalizedCategory("Titles"),
		LocalizedDescription("Gets the control footer object"),
		RefreshProperties(RefreshProperties.Repaint)]
		public baseChartTitle Footer
		{
			get { return m_footer; }
		}

		/// <summary>
		/// Gets the control legend object
		/// </summary>
		[LocalizedCategory("Titles"), LocalizedDescription("Gets the control legend object"), RefreshProperties(RefreshProperties.Repaint)]
		public baseChartLegend Legend
		{
			get { return legend; }
		}

		/// <summary>
		/// Gets the control chart area object
		/// </summary>
		[LocalizedCategory("Misc"), LocalizedDescription("Gets the control chart area object"), RefreshProperties(RefreshProperties.Repaint)]
		public baseChartArea ChartArea
		{
			get { return m_chartarea; }
		}

		#endregion Properties

		#region Serialization support
		/// <summary>
		/// This is a hidden property that is used to serialize the chart settings as a single string.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), Marker]
		public virtual string PropBag
		{
			get
			{
				if (serializer != null)
					return serializer.ToXml();
				return "";
			}
			set
			{
				if (serializer != null)
					serializer.XmlSource = value;
			}
		}
		#endregion Serialization support

		public SizeF DrawFactor
		{
			get
			{
				// An unset factor (SizeF.Empty) is reported as 1:1.
				if (!(drawFactor == SizeF.Empty))
					return drawFactor;
				else
					return new SizeF(1, 1);
			}
		}

		/// <summary>
		/// The printer supplies its own scale factor. drawFactor and the clip are swapped in only
		/// for this render and then restored.
		/// </summary>
		void GrayScalePrint(Graphics g, Rectangle r, SizeF sz)
		{
			Region drawregion = g.Clip;
			g.SetClip(r);
			SizeF sizef = drawFactor;
			drawFactor = sz;
			this.DrawGrayScale(g, r);
			drawFactor = sizef;
			g.Clip = drawregion;
		}

		void DrawGrayScale(Graphics g, Rectangle r)
		{
			SmoothingMode sm = g.SmoothingMode;
			System.Drawing.Text.TextRenderingHint trh = g.TextRenderingHint;
			if (antiAliasGraphics)
				g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			if (antiAliasText)
				g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			try
			{
				Draw(g, r);
				PaintEventArgs e = new PaintEventArgs(g, r);
				base.OnPaint(e);
			}
			catch
			{
			}
			finally
			{
				if (g.SmoothingMode != sm)
					g.SmoothingMode = sm;
				if (g.TextRenderingHint != trh)
					g.TextRenderingHint = trh;
			}
		}

		/// <summary>
		/// Returns the callback used to render the chart into exported images.
		/// </summary>
		ChartImageExporter.ImageRenderCallback GetPrintDelegate()
		{
			return new ChartImageExporter.ImageRenderCallback(DrawGrayScale);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public Image C1PrintableGetImage()
		{
			return GetImage();
		}

		private void SetupGrayscale(ChartImageExporter mobj)
		{
			if (m_useGrayScale)
			{
				SetupGrayscaleAttributes();
				mobj.ImageAttributes = g_attr;
			}
			else
			{
				mobj.ImageAttributes = null;
			}

		}

		private void SetupGrayscale(ChartPrinter mobj)
		{
			if (m_useGrayScale)
			{
				SetupGrayscaleAttributes();
				mobj.RenderAttributes = g_attr;
			}
			else
			{
				mobj.RenderAttributes = null;
			}
		}

		internal Image GetImage(Size sz) 
		{
			ChartImageExporter mobj =new ChartImageExporter(this,sz);
			SetupGrayscale(mobj);
			Image img = mobj.RenderImage(this.GetPrintDelegate());

			// An export at a size other than the control's may leave layout sized for the export,
			// so the control is repainted. base.Invalidate ignores update locks and sends no
			// ChartChanged.
			if (!sz.Equals(this.Size)) 
				base.Invalidate();

			return img;
		} 

		internal Image GetImage() 
		{
			return GetImage(this.Size);
		} 

		internal Image GetImage(ImageFormat imgfmt, Size sz) 
		{

			ChartImageExporter mobj =new ChartImageExporter(this,sz);
			SetupGrayscale(mobj);
			Image img = mobj.RenderImageAs(this.GetPrintDelegate(), imgfmt);

			if (!sz.Equals(this.Size)) 
				base.Invalidate();

			return img;
		} 

		internal Image GetImage(ImageFormat imgfmt) 
		{
			return GetImage(imgfmt,this.Size);
		} 

		#region exporting

		internal Metafile GetMetafile2(Size sz, EmfType emftype)
		{
			ChartImageExporter mobj = new ChartImageExporter(this, sz);

			mobj.MetafileType = emftype;
			SetupGrayscale(mobj);
			Image img = mobj.RenderImageAs(this.GetPrintDelegate(), ImageFormat.Emf);
			// repaint
			Invalidate();
			return (Metafile)(img);
		}

		internal void ValidateImageFormat(ImageFormat imgfmt)
		{
			// Exif, Icon and MemoryBmp are rejected before any rendering happens.
			if (imgfmt.Equals(ImageFormat.Exif) || imgfmt.Equals(ImageFormat.Icon) || imgfmt.Equals(ImageFormat.MemoryBmp))
				throw (new Exception(Localizer.GetString("ImageFormat not supported")));
		}

		internal void SaveImageStream(Stream imgstream, ImageFormat imgfmt, Size sz)
		{
			// make sure we're exporting a supported image only
			ValidateImageFormat(imgfmt);

			ChartImageExporter mobj;

			// An empty size means the current control size.
			if (Size.Empty.Equals(sz))
				sz = this.Size;
			mobj = new ChartImageExporter(this, sz);

			SetupGrayscale(mobj);
			mobj.SaveToStream(imgstream, imgfmt, this.GetPrintDelegate());
			Invalidate();

		}

		internal void SaveImageStreamAutoSize(Stream imgstream, ImageFormat imgfmt)
		{
			SaveImageStream(imgstream, imgfmt, this.Size);
		}

		internal void SaveImageFile(string imgpath, ImageFormat imgfmt, Size sz)
		{
			// make sure we're exporting a supported image only
			ValidateImageFormat(imgfmt);

			ChartImageExporter mobj;

			if (Size.Empty.Equals(sz))
				sz = this.Size;
			mobj = new ChartImageExporter(this, sz);
			SetupGrayscale(mobj);
			mobj.SaveToFile(imgpath, imgfmt, this.GetPrintDelegate());
			Invalidate();

		}

		internal void SaveImageFileAutoSize(string imgpath, ImageFormat imgfmt)
		{
			SaveImageFile(imgpath, imgfmt, this.Size);
		}

		internal void SaveImageBytes(ref byte[] bytes, ImageFormat imgfmt, Size sz)
		{
			// make sure we're exporting a supported image only
			ValidateImageFormat(imgfmt);

			ChartImageExporter mobj;

			Size szEmpty = Size.Empty;
			if (szEmpty.Equals(sz))
				sz = this.Size;

			mobj = new ChartImageExporter(this, sz);
			SetupGrayscale(mobj);
			mobj.SaveToBytes(ref bytes, imgfmt, this.GetPrintDelegate());
			Invalidate();

		}

		internal void ResourceStrings(ref byte[] bytes, ImageFormat imgfmt)
		{
			SaveImageBytes(ref bytes, imgfmt, this.Size);
		}

		internal void CopyImageToClipboard(ImageFormat f, Size sz)
		{
			// make sure we're exporting a supported image only
			ValidateImageFormat(f);

			Image img = null;

			Size szEmpty = Size.Empty;
			if (szEmpty.Equals(sz))
				sz = this.Size;

			img = null;
			// A WMF request is also rendered as EMF; any other format goes to the clipboard as a
			// bitmap.
			if (ImageFormat.Emf.Equals(f) || ImageFormat.Wmf.Equals(f))
				img = GetImage(ImageFormat.Emf, sz);
			else
				img = GetImage(ImageFormat.Bmp, sz);

			if (img != null)
			{
				if (ImageFormat.Emf.Equals(f) || ImageFormat.Wmf.Equals(f))
				{
					Metafile emf = (Metafile)(img);
					if (NativeClipboard.OpenClipboard(this.Handle))
					{
						// The clipboard is only emptied when this window does not already own it.
						if (NativeClipboard.GetClipboardOwner() != this.Handle)
							NativeClipboard.EmptyClipboard();
						// Format 14 is an enhanced metafile. The clipboard owns the handle once
						// SetClipboardData succeeds, so it is deleted here only when that call failed.
						IntPtr hemf = emf.GetHenhmetafile();
						IntPtr pmf = NativeClipboard.SetClipboardData(14, hemf);
						NativeClipboard.CloseClipboard();
						if (pmf == IntPtr.Zero)
							DeleteEnhMetaFile(hemf);
					}
				}
				else
				{
					Clipboard.SetDataObject(img);
				}
			}
		}


		internal void ChartGlobals(ImageFormat f)
		{
			CopyImageToClipboard(f, this.Size);
		}
		#endregion

		#region print funcs

		internal virtual void PrintChart(AnimationMode mode, Rectangle rcr, PageSettings PgS, bool printImage)
		{
			SetupGrayscale(printer);
			printer.Print(mode, rcr, PgS, printImage);
		}

		internal virtual void PrintChart(AnimationMode mode, Rectangle rcr, PageSettings PgS)
		{
			SetupGrayscale(printer);
			printer.Print(mode, rcr, PgS);
		}

		internal virtual void PrintChart(AnimationMode mode, Rectangle rcr)
		{
			SetupGrayscale(printer);
			printer.Print(mode, rcr);
		}

		internal virtual void PrintChart(AnimationMode mode)
		{
			SetupGrayscale(printer);
			printer.Print(mode);
		}

		/// <summary>
		/// Prints the current chart instance with interactive 
		/// user interface.
		/// </summary>
		public virtual void PrintChart()
		{
			SetupGrayscale(printer);
			printer.Print();
		}

		[LocalizedDescription("Gets or sets whether a print dialog is used when printing")]
		[DefaultValue(true)]
		public virtual bool PrintDialogUsage
		{
			get
			{
				return printer.PrintDialogEnabled;
			}
			set
			{
				printer.PrintDialogEnabled = value;
			}
		}
	
		/// <summary>
		/// Modifies the Page Setup used during printing through interactive user interface.
		/// </summary>
		public virtual void PageSetup()
		{
			printer.ShowPageSetupDialog();
		}
		
		/// <summary>
		/// Modifies which PrinterSettings are requested during printing through interactive user interface.
		/// </summary>
		public virtual void PrintSetup()
		{
			printer.ShowPrintDialog();		
		}

		#endregion print funcs

		#region Miscellaneous ...
		internal string GetFileVersion()
		{
			Assembly thisExe;
			thisExe = Assembly.GetExecutingAssembly();
			Type attType = typeof(AssemblyFileVersionAttribute);
			AssemblyFileVersionAttribute fileAttr;
			fileAttr = (AssemblyFileVersionAttribute)Attribute.GetCustomAttribute(thisExe, attType, false);
			if (fileAttr != null)
				return fileAttr.Version;
			else
				return GetAssemblyVersion();
		}

		internal string GetAssemblyVersion()
		{
			Assembly thisExe;
			thisExe = Assembly.GetExecutingAssembly();
			return thisExe.GetName().Version.ToString();
		}
		#endregion Miscellaneous ...

		#region hit testing

		internal int HitTest(int x, int y)
		{
			// The chart area is tested first, then legend, footer and header. Any hit inside the
			// control bounds that none of them claims returns 1, and a point outside returns 0.
			int ret = m_chartarea.HitTest(x, y);
			if (ret == 0)
			{
				ret = legend.HitTest(x, y);
				if (ret == 0)
				{
					ret = m_footer.HitTest(x, y);
					if (ret == 0)
					{
						ret = m_header.HitTest(x, y);
						if (ret == 0)
						{
							if (x >= 0 && x <= Width && y >= 0 && y <= Height)
								ret = 1;
						}
					}
				}
			}
			return ret;
		}

		#endregion

		#region notice text
		/// <summary>
		/// Draws the given text centered on a semi-transparent background.
		/// </summary>
		protected internal void drawNagText(System.Drawing.Graphics g, string text, System.Drawing.Size sz)
		{
			Font f = null;
			Brush stringBrush = null, backBrush = null;
			try
			{
				f = new Font("Arial", 10F);
				stringBrush = new SolidBrush(Color.FromArgb(128, Color.Black));
				backBrush = new SolidBrush(Color.FromArgb(128, Color.White));

				StringFormat forg = new StringFormat();
				forg.Alignment = StringAlignment.Center;
				forg.LineAlignment = StringAlignment.Center;

				SizeF siz = g.MeasureString(text, f, new PointF(sz.Width / 2, sz.Height / 2), forg);

				g.FillRectangle(backBrush, (sz.Width - siz.Width) / 2, (sz.Height - siz.Height) / 2, siz.Width, siz.Height);
				g.DrawString(text, f, stringBrush, new PointF(sz.Width / 2, sz.Height / 2), forg);
			}
			finally
			{
				if (stringBrush != null) stringBrush.Dispose();
				if (backBrush != null) backBrush.Dispose();
				if (f != null) f.Dispose();
			}
		}
		#endregion notice text

		#region Draw functions
		/// <summary>
		/// Draw the chart in the indicated clipping rectangle onto the indicated canvas
		/// </summary>
		/// <param name="g">The graphics canvas onto which to paint the control</param>
		/// <param name="r">The clipping rectangle in which to draw the control</param>
		public virtual void Draw(Graphics g, Rectangle r)
		{
			m_ctrlStyle.DrawNoBorder(g, r, null, m_bgImage);

			m_drawLocation = r.Location;

			Rectangle ir = m_ctrlStyle.GetInnermostRect(r);

			// Order matters. Header and footer each shrink ir before the next item is placed, and
			// a legend with a custom location takes its space before the chart area. A legend at
			// its default location is drawn after the area and overlays it without shrinking ir.
			if (m_header.Visible)
			{
				m_header.SetOverrideSize(r.Size);
				m_header.AutoPosition(g, ir);
				m_header.Draw(g, r);
				m_header.ClearOverrideSize();
				
				m_header.AdjustContainingRect(ref ir);
			}

			if (m_footer.Visible)
			{
				m_footer.SetOverrideSize(r.Size);
				m_footer.AutoPosition(g, ir);
				m_footer.Draw(g, r);
				m_footer.ClearOverrideSize();
				m_footer.AdjustContainingRect(ref ir);

			}

			if (legend != null && legend.Visible && !legend.HasDefaultLocation())
			{
				legend.SetOverrideSize(r.Size);
				legend.AutoPosition(g, ir);
				legend.Draw(g, r);
				legend.ClearOverrideSize();
				legend.AdjustContainingRect(ref ir);
			}


			if (m_chartarea != null && m_chartarea.Visible)
			{
				m_chartarea.SetOverrideSize(r.Size);
				m_chartarea.AutoPosition(g, ir);
				m_chartarea.Draw(g, r);
				m_chartarea.ClearOverrideSize();
			}

			if (legend != null && legend.Visible && legend.HasDefaultLocation())
			{
				legend.SetOverrideSize(r.Size);
				legend.AutoPosition(g, ir);
				legend.Draw(g, r);
				legend.ClearOverrideSize();
			}

			// The border is drawn last so that it stays on top of every inner element.
			m_ctrlStyle.DrawBorder(g, r);
		}
		#endregion Draw


		#region ChartChanged
		/// <summary>
		/// Occurs when any part of the control changes
		/// </summary>
		[LocalizedDescription("Occurs when the chart has changed.")]
		public event EventHandler ChartChanged;

		internal virtual void NotifyChartChanged()
		{
			// Nothing is raised while notifications are suspended or during initialization.
			// isRaisingChartChanged blocks recursion when a handler changes the chart.
			if (chartChangeSuspendCount > 0)
				return;

			if (isRaisingChartChanged || isInitializing)
				return;

			isRaisingChartChanged = true;
			if (ChartChanged != null)
				ChartChanged(this, new EventArgs());
			isRaisingChartChanged = false;
		}
		#endregion ChartChanged

		#region antialias props and friends

		/// <summary>
		/// Indicates whether to use 'smoothing' when the graphics is rendered.
		/// Setting this property true sets UseAntiAliasedText and UsedAntiAliasedGraphics properties to true also.
		/// </summary>
		[LocalizedDescription("Gets or sets a value indicating whether to use anti-aliasing when rendering the chart.")]
		[DefaultValue(false), Browsable(false)]
		[Obsolete("Instead, use UseAntiAliasedText and UseAntiAliasedGraphics to manage text and graphics antialiasing independently.")]
		public bool UseAntiAlias
		{
			get
			{
				return ((antiAliasGraphics) && (antiAliasText));
			}
			set
			{
				if (UseAntiAlias != value)
				{
					// The legacy flag is remembered so that EndInit can apply both flags again
					// after deserialization.
					useAntiAliasLegacy = value;
					antiAliasGraphics = value;
					antiAliasText = value;
					IsDirty = true;
					Invalidate();
				}
			}
		}


		/// <summary>
		/// Indicates whether to use 'smoothing' when textual elements are rendered.
		/// </summary>
		[LocalizedDescription("Gets or sets a value indicating whether to use anti-aliasing while rendering chart text (only).")]
		[DefaultValue(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool UseAntiAliasedText 
		{
			get
			{
				return antiAliasText;
			}
			set
			{
				if (antiAliasText != value)
				{
					antiAliasText = value;
					IsDirty = true;
					Invalidate();	// this can be set programmatically, so invalidate here
				}
			}
		}

		/// <summary>
		/// Indicates whether to use 'smoothing' when graphical elements are rendered.
		/// </summary>
		[LocalizedDescription("Gets or sets a value indicating whether to use anti-aliasing while rendering chart graphics (only).")]
		[DefaultValue(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool UseAntiAliasedGraphics 
		{
			get
			{
				return antiAliasGraphics;
			}
			set
			{
				if (antiAliasGraphics != value)
				{
					antiAliasGraphics = value;
					IsDirty = true;
					Invalidate();
				}
			}
		}
		#endregion antialias props and friends

		#region grayscale prop and friends
		/// <summary>
		/// Indicates whether the chart is rendered in grayscale instead of color.
		/// </summary>
		[LocalizedDescription("Gets or sets a value indicating whether to render the chart with grayscale instead of color.")]
		[DefaultValue(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool UseGrayscale 
		{
			get
			{
				return m_useGrayScale;
			}
			set
			{
				if (m_useGrayScale != value)
				{
					m_useGrayScale = value;
					IsDirty = true;
					Invalidate();
				}
			}
		}

		#endregion grayscale prop and friends

		#region Pre-layout event & support
		/// <summary>
		/// Occurs before the labels are rendered.
		/// </summary>
		[LocalizedDescription("Occurs before rendering the labels.")]
		public event EventHandler LayoutLabels;

		internal bool HasLayoutLabelsHandlers
		{
			get
			{
				return LayoutLabels != null;
			}
		}

		/// <summary>
		/// The LayoutLabels event.
		/// </summary>
		/// <param name="e"> An empty <see cref="System.EventArgs"/>used to invoke the event</param>
		protected virtual void OnLayoutLabels(EventArgs e)
		{
			// This lock stops label handlers that change the chart from repainting mid-layout.
			// updateDepth is decremented directly so that nothing is invalidated afterwards. A
			// call with no handlers attached throws a NullReferenceException;
			// HasLayoutLabelsHandlers lets callers check first.
			IncrementUpdateDepth();
			LayoutLabels(this, e);
			updateDepth--;
		}
		#endregion Pre-layout event & support

		#region UserControl overrides...
		protected override Size DefaultSize 
		{
			get 
			{
				return new Size(  200, 150 );
			}
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public override bool AutoSize
		{
			get
			{
				return base.AutoSize;
			}
			set
			{
				// ignore
			}
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public new AutoSizeMode AutoSizeMode 
		{
			get
			{
				return base.AutoSizeMode;
			}
			set
			{
				// ignore
			}
		}

		/// <summary>
		/// Gets or sets the layout of the background image.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(System.Windows.Forms.ImageLayout.Center)]
		public override System.Windows.Forms.ImageLayout BackgroundImageLayout 
		{
			get 
			{
				ImageLayout bil = ImageLayout.None;
				// Only Scale, Stretch, Tile and Center map to a layout. Any other style alignment
				// is reported as None.
				if (this.Style != null)
				{
					switch (this.Style.ImageAlignment)
					{
						case AlignImageEnum.Scale:
							bil = ImageLayout.Zoom;
							break;
						case AlignImageEnum.Stretch:
							bil = ImageLayout.Stretch;
							break;
						case AlignImageEnum.Tile:
							bil = ImageLayout.Tile;
							break;
						case AlignImageEnum.Center:
							bil = ImageLayout.Center;
							break;
					}
					return bil;
				}
				return base.BackgroundImageLayout;
			}
			set 
			{ 
				if (BackgroundImageLayout != value) 
				{
					IncrementUpdateDepth();
					switch (value)
					{
						case ImageLayout.None:
							// None is stored as left-aligned, so reading the property back gives
							// None again.
							Style.ImageAlignment = AlignImageEnum.Left;
							break;
						case ImageLayout.Center:
							Style.ImageAlignment = AlignImageEnum.Center;
							break;
						case ImageLayout.Tile:
							Style.ImageAlignment = AlignImageEnum.Tile;
							break;
						case ImageLayout.Stretch:
							Style.ImageAlignment = AlignImageEnum.Stretch;
							break;
						case ImageLayout.Zoom:
							Style.ImageAlignment = AlignImageEnum.Scale;
							break;
					}
					base.BackgroundImageLayout = value;

					// With an image, the lock is released without invalidating and the repaint
					// happens through Invalidate directly after. Without an image, DecrementUpdate
					// invalidates once the lock count reaches zero.
					if (BackgroundImage != null)
					{
						DecrementUpdate(false);
						Invalidate();
					}
					else
						DecrementUpdate(true);

					OnBackgroundImageLayoutChanged(new EventArgs());
				}
			}
		}

		#endregion UserControl overrides...

		#region accessibility implementation
		/// <summary>
		/// Provides accessibility information about a rectangular part of the chart.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public class baseChartRectAccessibleObject: AccessibleObject 
		{
			private baseChartRect m_innerChart;
			private baseChart m_outerObject;
			private AccessibleObject m_parent;

			/// <summary>
			/// Default Constructor. Creates a new baseChartRectAccessibleObject
			/// </summary>
			/// <param name="name">The name of the AccessibleObject to create.</param>
			/// <param name="bcrect">(baseChartRect sub-class) to use as the Chart Object</param>
			/// <param name="chart">The baseChart owning the baseChartRect.</param>
			public baseChartRectAccessibleObject(string name, baseChartRect bcrect, baseChart chart):this(name,bcrect,chart,null)
			{
			}

			private string m_chartObjectType = "";

			/// <summary>
			/// Alternative Constructor.  Creates a new baseChartRectAccessibleObject
			/// </summary>
			/// <param name="name">The name of the AccessibleObject to create.</param>
			/// <param name="bcrect">(baseChartRect sub-class) to use as the Chart Object</param>
			/// <param name="chart">The baseChart owning the baseChartRect.</param>
			/// <param name="parent">An accessible object to report as the parent, if any.</param>
			public baseChartRectAccessibleObject(string name, baseChartRect bcrect, baseChart chart,AccessibleObject parent)
			{
				m_chartObjectType = name;
				m_innerChart = bcrect;
				m_outerObject = chart;
				m_parent = parent;
			}

			/// <summary>
			/// Returns Chart for the chart and plot areas, StaticText otherwise.
			/// </summary>
			public override AccessibleRole Role
			{
				get
				{
					switch (this.m_chartObjectType)
					{
						case "ChartArea":
						case "PlotArea":
							return AccessibleRole.Chart;
						default:
							return AccessibleRole.StaticText;
					}
				}
			}

			/// <summary>
			/// Override.  Returns the given parent, or else the owning chart control, as the Parent.
			/// </summary>
			public override AccessibleObject Parent
			{
				get
				{
					if (this.m_parent != null)
						return this.m_parent;
					else if (this.m_outerObject != null)
						return this.m_outerObject.AccessibilityObject;
					else
						return base.Parent;
				}
			}

			/// <summary>
			/// Returns the screen bounds of the baseChartRect in question
			/// </summary>
			public override Rectangle Bounds
			{
				get
				{ 
					// A hidden or missing element reports empty bounds.
					if (this.m_innerChart != null && this.m_innerChart.Visible && this.m_outerObject != null) 
						return this.m_outerObject.RectangleToScreen(m_innerChart.Bounds);
					else 
						return Rectangle.Empty;
				}
			}

		
			/// <summary>
			/// Returns the "name" property for the baseChartRect in question, which is basically the type of the object.
			/// </summary>
			public override string Name 
			{
				get { return this.m_chartObjectType;}
				set { this.m_chartObjectType = value;}
			}

			/// <summary>
			/// Returns whether the baseChartRect is currently Visible.
			/// </summary>
			public override AccessibleStates State 
			{ 
				get 
				{
					if (this.m_innerChart != null && !this.m_innerChart.Visible)
						return base.State|System.Windows.Forms.AccessibleStates.Invisible;
					else
						return base.State;
				}
			}

		}

		/// <summary>
		/// Provides accessibility information about the chart control, such as the Name and Bounds.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public class baseChartAccessibleObject: Control.ControlAccessibleObject
		{
			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="chart">Chart object to use.</param>
			public baseChartAccessibleObject(baseChart chart)
				:base(chart)
			{
			}

			/// <summary>
			/// Returns the Chart role, indicating to client applications that this is a chart control.
			/// </summary>
			public override AccessibleRole Role 
			{
				get{ return System.Windows.Forms.AccessibleRole.Chart;}
			}

			/// <summary>
			/// Overrides Name by using the owner's Name property if nothing is there.
			/// </summary>
			public override string Name
			{
				get
				{
					string name = base.Name;
					// An empty accessible name falls back to the control's Name.
					if (name == null || name.Length == 0)
						if (Owner != null) 
							return Owner.Name;

					return name;
				}
				set{ base.Name = value;}
			}

		}

		#endregion accessibility implementation
	}
	#endregion baseChart
}
