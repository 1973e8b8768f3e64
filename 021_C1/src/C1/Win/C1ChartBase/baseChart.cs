using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.ComponentModel.Design.Serialization;
using System.Runtime.InteropServices;
using System.Reflection;
using System.IO;
using System.Drawing.Imaging;
using System.Data;
using System.ComponentModel;

namespace C1.Win.C1ChartBase
{
	/// <summary>
	/// Summary description for baseChart.
	/// </summary>
	[DockingAttribute(DockingBehavior.Ask),
	DesignerSerializer(typeof(ChartCodeDomSerializer),typeof(CodeDomSerializer))]
	abstract public class baseChart : UserControl, iChartRect, System.ComponentModel.ISupportInitialize
	{
		private const int WM_SETFOCUS = 0x0007;
		private const int CF_ENHMETAFILE = 14;

		protected internal baseChartStyle m_ctrlStyle;
		protected internal baseChartStyle m_headerStyle;
		protected internal baseChartStyle m_footerStyle;
		protected internal baseChartStyle m_legendStyle;
		protected internal baseChartStyle m_areaStyle;
		protected internal baseChartTitle m_header;
		protected internal baseChartTitle m_footer;
		internal baseChartLegend LegendControl;
		protected internal baseChartArea m_chartarea;
		internal ControlPrinter PrintHelper;
		internal ChartSerializable PropertyBag;
		internal bool IsLoading;
		internal bool IsInitialized;
		internal bool AntiAliasSet;
		protected internal bool m_isWeb;
		private static bool s_isWeb;
		internal string WebEvalMessage;
		internal bool GraphicsAntiAlias;
		internal bool TextAntiAlias;
		private Image m_bkgImage;
		protected bool m_useDoubleBuffer;
		protected Bitmap m_dblBuffer;
		protected bool m_useGrayScale;
		internal int UpdateDepth;
		private static ImageAttributes m_grayscaleAttributes;
		private bool m_inStyleChanged;
		internal bool InChartChanged;
		internal int ChangeSuppressCount;

		[DllImport("gdi32.dll", EntryPoint = "DeleteEnhMetaFile", CharSet = CharSet.Unicode, SetLastError = true)]
		private static extern uint DeleteEnhMetaFile(IntPtr hemf);

		/// <summary>
		/// Contains the ToString conversion method returning the chart data
		/// as a multiline text string that can be saved to a file.
		/// </summary>
		public abstract string SaveChartToString();

		/// <summary>
		/// String contains he ToString conversion method returning the chart data
		/// as a multiline text string retreived from the original file.
		/// </summary>
		public abstract void LoadChartFromString( string str);

		#region ** Reset notification
		internal event EventHandler ResetRequested;
		protected void OnReset()
		{
			if(ResetRequested != null)
				ResetRequested(this, EventArgs.Empty);
		}
		#endregion

		#region ** public properties
		internal bool Dirty
		{
			get{return m_dirty;}
			set{m_dirty = value;}
		}

		internal static bool IsWebChart()
		{
			return s_isWeb;
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		protected void SetWebChartBehaviors(string evalMsg)
		{
			// The flag is static, so once one instance enables web behaviour, IsWebChart reports
			// true for every chart in the process.
			s_isWeb = true;
			// The first non-null message wins. Later calls never overwrite it.
			if (this.WebEvalMessage == null && evalMsg != null)
				this.WebEvalMessage = evalMsg;
			DispatchGate.Enabled = true;
		}
		#endregion

		#region ** UseDoubleBuffer
		/// <summary>
		/// Indicates whether the chart should use double buffer when painting on the screen,
		/// avoiding the flickering effect. 
		/// Please note the chart already uses double buffer, so normally it is not necessary
		/// to change this value.
		/// </summary>
		[DefaultValue(false),
		LocalizedDescription("Gets or sets a value indicating whether to use double buffer when repainting the chart.")]
		public bool UseDoubleBuffer
		{
			get{return m_useDoubleBuffer;}
			set
			{
				if(value != m_useDoubleBuffer)
				{
					m_useDoubleBuffer = value;
					// The control's own DoubleBuffer style is turned off when the chart keeps its
					// own back bitmap, so the image is not buffered twice. In design mode the
					// style is left as it is.
					if(!this.DesignMode)
						SetStyle(ControlStyles.DoubleBuffer, !value);
				}
			}
		}
		#endregion

		#region ** update management
		internal void IncrementUpdateDepth()
		{
			UpdateDepth++;
		}

		internal void DecrementUpdateAndInvalidate()
		{
			DecrementUpdateDepth(true);
		}

		/// <summary>
		/// The counter never goes below zero, so an extra EndUpdate is harmless. The invalidate
		/// happens only on the call that brings the depth back to 0.
		/// </summary>
		internal void DecrementUpdateDepth(bool invalidate)
		{
			if(UpdateDepth > 0)
				UpdateDepth--;
			if(UpdateDepth == 0 && invalidate)
				Invalidate();
		}

		/// <summary>
		/// Increases the "suspend" counter.  If this counter is above 0, the control will not be re-drawn.
		/// </summary>
		public void BeginUpdate()
		{
			IncrementUpdateDepth();
		}

		/// <summary>
		/// Decreases the suspend counter, which may re-allow the chart to be drawn if the value reaches 0.
		/// </summary>
		public void EndUpdate()
		{
			DecrementUpdateAndInvalidate();
		}

		internal bool Loading
		{
			get{return IsLoading;}
		}
		#endregion

		#region ** some overrides
		/// <summary>
		/// Overrides UserControl.CreateParams.
		/// </summary>
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				// Clearing WS_EX_CONTROLPARENT keeps the dialog manager from treating the chart as
				// a container of tabbable children, so Tab moves focus onto and away from the
				// chart itself.
				cp.ExStyle &= (~0x10000); // WS_EX_CONTROLPARENT
				return cp;
			}
		}

		/// <summary>
		/// Overrides UserControl.WndProc.
		/// </summary>
		protected override void WndProc(ref Message m) 
		{
			// WM_SETFOCUS raises OnGotFocus directly and then hands the message to DefWndProc,
			// bypassing the base WndProc handling for this one message.
			if(m.Msg == WM_SETFOCUS)
			{
				base.OnGotFocus(new EventArgs());
				DefWndProc(ref m);
			}
			else 
				base.WndProc(ref m);
		}

		#endregion

		#region ** private initialization methods

		private void Initialize()
		{
			// AllPaintingInWmPaint and UserPaint route all drawing through OnPaint and
			// OnPaintBackground, which the buffered and grayscale paths rely on.
			SetStyle(ControlStyles.DoubleBuffer, true);

			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			PrintHelper = new ControlPrinter(this, new ControlPrinter.PrintDrawCallback(DrawChartWithDrawFactor));

			// The styles must exist before the titles are created, because createTitle takes the
			// header and footer styles.
			CreateStyles();
			m_header = createTitle(m_headerStyle, CompassEnum.North);
			m_header.hitIndex = 2;
			m_footer = createTitle(m_footerStyle, CompassEnum.South);
			m_footer.hitIndex = 3;
			// Control colors and font are copied from the root style. Each copy is guarded by an
			// inequality check so that no needless change events are raised, which would write
			// back into the style.
			if(this.ForeColor != Style.ForeColor)
				this.ForeColor = Style.ForeColor;
			if(this.BackColor != Style.BackColor)
				this.BackColor = Style.BackColor;
			if (!this.Font.Equals(Style.Font))
				this.Font = Style.Font;

		}
		#endregion

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		protected virtual baseChartTitle createTitle(baseChartStyle style, CompassEnum compass)
		{
			return new baseChartTitle(style, this, compass);
		}

		#region ** property change notification and serialization support
		internal ControlStyleBase Styles = new ControlStyleBase();
		internal bool PaintEnabled = true;
		#endregion

		protected bool m_dirty = true;
		/// <summary>
		/// The upper-left corner of the control.
		/// </summary>
		protected internal Point m_drawLocation = Point.Empty;

		/// <summary>
		/// A factor by which to scale individual chart elements when drawing.
		/// </summary>
		internal SizeF DrawScale = SizeF.Empty;

		internal baseChart()
		{
			Initialize();
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		protected baseChart(string info)
		{
			Initialize();
		}

		#region ** ISupportInitialize interface
		/// <summary>
		/// Signals the object that initialization is starting. 
		/// </summary>
		public virtual void BeginInit()
		{
			IsLoading = true;
		}

		/// <summary>
		/// Signals the object that initialization is complete. 
		/// </summary>
		public virtual void EndInit()
		{
			// Serialized properties are applied only after all designer-set values have arrived.
			// Anti-aliasing from the obsolete UseAntiAlias is applied here for the same reason.
			if(PropertyBag != null)
				PropertyBag.ReloadFromSource();
			if(AntiAliasSet)
				GraphicsAntiAlias = TextAntiAlias = true;
			IsLoading = false;
			IsInitialized = true;
		}
		#endregion

		public new void Dispose()
		{
			//Dispose of the headers
			if(m_header != null) m_header.Dispose();
			if(m_footer != null) m_footer.Dispose();

			//Dispose the double buffer
			if(m_dblBuffer != null) m_dblBuffer.Dispose();
			base.Dispose();
		}

		public virtual void Reset()
		{
			// Reset drops all styles and titles and then runs Initialize again, which builds new
			// style objects. Any references callers held to the old Header, Footer or Style are no
			// longer used by the chart.
			this.BackgroundImage = null;
			Styles.ClearStyles();
			m_header = null;
			m_footer = null;

			GraphicsAntiAlias = false;
			TextAntiAlias = false;
			m_useGrayScale = false;
			this.Initialize();

			this.BackColor = System.Drawing.Color.Empty;
			this.ForeColor = System.Drawing.Color.Empty;
			this.Font = null;
			if(this.DesignMode)
			{
				this.Visible = true;
				this.Enabled = true;
				this.Dirty = true;
			}

			OnReset();
		}

		#region ** chart info
		internal Style2 FindStyle(string litm)
		{
			return Styles.CreateStyle(litm);
		}
		internal Style2 FindStyleIn(string litm, string hstyl)
		{
			return Styles.CreateStyle(litm,hstyl);
		}
		internal Style2 CreateStyleFrom(string litm, baseChartStyle style)
		{
			return Styles.CreateStyle(litm,style.GetStyleNode());
		}
		internal baseChartStyle CreateChartStyle(string litm)
		{
			return new baseChartStyle(CreateStyleFrom(litm, m_ctrlStyle));
		}
		internal static string GetBaseStyleName()
		{
			return "Control";
		}
		#endregion

		#region ** new Invalidate(..) methods
		/// <summary>
		/// Invalidates the entire surface of the control and causes the control to
		/// be redrawn.
		/// </summary>
		new public void Invalidate()
		{
			// While updates are suspended, neither the repaint nor the ChartChanged notification
			// happens. EndUpdate issues them once at depth 0.
			if(UpdateDepth == 0)
			{
				if(PaintEnabled)
					base.Invalidate();
				RaiseChartChanged();
			}
		}

		/// <summary>
		/// Invalidates the specified region of the control (adds it to the control's
		/// update region, which is the area that will be repainted at the next paint
		/// operation), and causes a paint message to be sent to the control.
		/// </summary>
		new public void Invalidate(Rectangle r)
		{
			if(UpdateDepth == 0)
			{
				if(PaintEnabled)
					base.Invalidate(r);
				RaiseChartChanged();
			}
		}
		#endregion

		#region ** Superceded properties
		/// <summary>
		/// Gets or sets the coordinates of the upper-left corner of the control relative
		/// to the upper-left corner of its container.
		/// </summary>
		new public Point Location
		{
			get{return base.Location;}
			set { base.Location = value; }
		}

		/// <summary>
		/// Gets or sets the height and width of the control.
		/// </summary>
		new public System.Drawing.Size Size
		{
			get{return base.Size;}
			set
			{
				base.Size = value;
				// The style system records the new size as its default size, kept in step with the
				// control.
				Styles.DefaultSize = (SizeF)value;
			}
		}

		/// <summary>
		/// Gets or sets the text associated with this control.
		/// </summary>
		public override string Text
		{
			get{return base.Text;}
			set { base.Text = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the control and all its child controls are displayed.
		/// </summary>
		new public bool Visible
		{
			get{return base.Visible;}
			set { base.Visible = value; }
		}

		#endregion

		#region ** private methods
		private void CreateStyles()
		{
			// Ctrl style defines the defaults for all other styles
			Style2 def = Styles.GetRootStyle();
			def.SetAttribute(C1.Util.Styles.StyleAttributesEnum.AlignVert, C1.Util.Styles.AlignVertEnum.Center);
			def.SetAttribute(C1.Util.Styles.StyleAttributesEnum.AlignHorz, C1.Util.Styles.AlignHorzEnum.Center);
			def.SetAttribute(C1.Util.Styles.StyleAttributesEnum.AlignImage, C1.Util.Styles.AlignImageEnum.Center);
			m_ctrlStyle = new baseChartStyle(FindStyle(baseChart.GetBaseStyleName()));
			m_ctrlStyle.BackColor = Color.FromKnownColor(KnownColor.Control);
			m_ctrlStyle.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
			m_ctrlStyle.setAsDefaultStyle();
			m_ctrlStyle.StyleChanged +=new StyleChangedHandler2(HandleStyleChanged);

			m_headerStyle = CreateChartStyle("Header");

			m_footerStyle = CreateChartStyle("Footer");

			m_legendStyle = CreateChartStyle("Legend");
			// The legend overrides vertical alignment to Top and becomes the default style for its
			// element group.
			m_legendStyle.TextVerticalAlignment = C1.Util.Styles.AlignVertEnum.Top;
			m_legendStyle.setAsDefaultStyle();

			m_areaStyle = CreateChartStyle("Area");
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);
			Invalidate();
		}
		#endregion
		private bool m_inOnPaintBackground;

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// When painting goes through the back buffer (double buffer or grayscale), the
			// background is drawn into the bitmap in DoOnPaint, so painting it here as well would
			// be redundant.
			if (m_useDoubleBuffer || m_useGrayScale)
				return;
			try
			{
				// While this flag is set, BackgroundImage returns null, so the base class does not
				// tile the image. The chart draws the image itself through
				// m_ctrlStyle.DrawNoBorder.
				m_inOnPaintBackground = true;
				if(m_ctrlStyle.Border.Thickness > 0 || !m_ctrlStyle.Opaque)
				{
					m_inStyleChanged = true;
					Color c = BackColor;
					base.BackColor = Color.Transparent;
					base.OnPaintBackground (e);
					base.BackColor = c;
					m_inStyleChanged = false;
				}
				else
					base.OnPaintBackground (e);
			}
			finally
			{
				m_inOnPaintBackground = false;
			}
		}

		#region ** helper methods for grayscaling
		/// <summary>
		/// The ImageAttributes object is static, built on first use and shared by every chart, the
		/// exporters and the printer.
		/// </summary>
		public static void SetupGrayscaleAttributes()
		{
			if(m_grayscaleAttributes == null)
			{
				m_grayscaleAttributes = new ImageAttributes();

				// How to perform conversion from Color space to Gray space:
				//                                                               +-           -+        +-   -+      255
				// [Gray] = [ 0.299  0.587  0.114  0  0 ] *                       | ColorR (R) |        |  R  |      0
				//                                          1/255 * 1/[Range] *  | ColorG (G)    +  B  * |  G  | + B / [Range]
				//                                                               | ColorB (B) |        |  B  |      0
				//                                                               +-          -+        + - -+      255
				//                                                                    1                    0
				// or
				// [Gray] = 0.299 * R + 0.587 * G + 0.114 * B
				//
				// ColorMatrix works on color space. Multipliers in color matrix differ from their prototypes above.

				ColorMatrix colorMatrix = new ColorMatrix(new float[][] {
																			new float[] {0.3f,0.3f,0.3f,0f,0f},
																			new float[] {0.59f,0.59f,0.59f,0f,0f},
																			new float[] {0.11f,0.11f,0.11f,0f,0f},
																			new float[] {0f,0f,0f,1f,0f,0f},
																			new float[] {0f,0f,0f,0f,1f,0f},
																			new float[] {0f,0f,0f,0f,0f,1f}});

				m_grayscaleAttributes.SetColorMatrix(colorMatrix);
			}
		}
		#endregion

		protected override void OnPaint(PaintEventArgs eargs)
		{
			DoOnPaint(eargs, this.ClientRectangle);
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		virtual public void DoOnPaint(PaintEventArgs e, Rectangle clientRectangle)
		{
			Rectangle rc = clientRectangle;
			Graphics g = e.Graphics;
			SmoothingMode oldSmoothing = g.SmoothingMode;
			System.Drawing.Text.TextRenderingHint oldTextHints = g.TextRenderingHint;

            // The back buffer path runs when double buffering is requested or updates are
            // suspended (not in the designer), and always when grayscale is on, because grayscale
            // needs a finished bitmap to pass through the color matrix.
            if ((((m_useDoubleBuffer || UpdateDepth > 0) && !DesignMode) || m_useGrayScale))
			{
				bool resized = false;
				// re/create backbuffer
				if (m_dblBuffer == null || m_dblBuffer.Width != clientRectangle.Width ||
					m_dblBuffer.Height != clientRectangle.Height || m_dirty)
				{
					if(m_dblBuffer != null)
						m_dblBuffer.Dispose();
					if (clientRectangle.Width == 0 || clientRectangle.Height == 0)
						m_dblBuffer = null;
					else
						m_dblBuffer = new Bitmap (clientRectangle.Width, clientRectangle.Height, g);
					resized = true;
				}
				// draw backbuffer
				if (m_dblBuffer != null)
				{
					// With updates suspended, a dirty buffer is not redrawn. The stale bitmap is
					// shown until UpdateDepth returns to 0, unless the buffer was just recreated.
					if (resized || (m_dirty && UpdateDepth == 0) || (DesignMode && m_useGrayScale))
					{
						Graphics gbuff = Graphics.FromImage(m_dblBuffer);
						if (gbuff != null)
						{
							PaintEventArgs eBuff = new PaintEventArgs(gbuff,e.ClipRectangle);
							// A border or a non-opaque style needs the background painted as
							// transparent. BackColor is swapped for the duration, and
							// m_inStyleChanged stops the temporary change from flowing back into
							// m_ctrlStyle through OnBackColorChanged.
							if(m_ctrlStyle.Border.Thickness > 0 || !m_ctrlStyle.Opaque)
							{
								m_inStyleChanged = true;
								Color c = BackColor;
								base.BackColor = Color.Transparent;
								base.OnPaintBackground (eBuff);
								base.BackColor = c;
								m_inStyleChanged = false;
							}
							else
								base.OnPaintBackground (eBuff);
							DrawChart(gbuff, new Rectangle(0,0,clientRectangle.Width, clientRectangle.Height));
							// Clearing the flag only after a full redraw lets later paints reuse
							// the bitmap until a property change sets Dirty again.
							m_dirty = false;
							gbuff.Dispose();
						}
					}
					if(m_useGrayScale)
					{
						// create shared image attributes for grayscaling when the first one is needed
						SetupGrayscaleAttributes();

						// Make the grayscale image using image attributes:
						Rectangle pointRectToDraw = new Rectangle(0, 0, m_dblBuffer.Width, m_dblBuffer.Height);
						g.DrawImage(m_dblBuffer, pointRectToDraw, pointRectToDraw.X, pointRectToDraw.Y, pointRectToDraw.Width, pointRectToDraw.Height, GraphicsUnit.Pixel, m_grayscaleAttributes);
						
						if(DesignMode)
							base.OnPaint (e);
					}
						// draw backbuffer
					else
						g.DrawImageUnscaled(m_dblBuffer, 0, 0);
					// The buffered image has been shown, so the direct drawing below must not run
					// as well.
					return;
				}
			}
			if(TextAntiAlias)
				g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			if(GraphicsAntiAlias)
				g.SmoothingMode = SmoothingMode.AntiAlias;
			try
			{
				Draw(g, rc);
				base.OnPaint (e);
			}
			catch{}
			finally
			{
				if (g.SmoothingMode != oldSmoothing)
					g.SmoothingMode = oldSmoothing;
				if (g.TextRenderingHint != oldTextHints)
					g.TextRenderingHint = oldTextHints;
			}
		}

		/// <summary>
		/// this event is fired when the chart style has changed
		/// </summary>
		internal new event StyleChangedHandler2 StyleChanged;

		#region ** ctrlStyle event handler
		internal virtual void HandleStyleChanged(object sender, ChartStyleEventArgs e)
		{
			// Re-entrancy guard. Copying a style color into BackColor raises OnBackColorChanged,
			// which would write back into the style and raise this handler again.
			if(m_inStyleChanged)
				return;
			m_inStyleChanged = true;
			if(StyleChanged != null)
				StyleChanged(e.ChartStyle, e);
			base.OnStyleChanged (new EventArgs());
			if(e.Message == "BackColor")
				this.BackColor = m_ctrlStyle.BackColor;
			else if(e.Message == "ForeColor")
				this.ForeColor = m_ctrlStyle.ForeColor;
			else if(e.Message == "Font")
				this.Font = m_ctrlStyle.Font;
			m_inStyleChanged = false;
            // Dirty is set after the guard is released so the next paint rebuilds the back buffer
            // with the new style.
            Dirty = true;
            Invalidate();
		}

		protected override void OnBackColorChanged(EventArgs e)
		{
			// Skipped while a style change is pushing values into the control. Otherwise the
			// control value is copied into the root style, keeping the two in sync in both
			// directions.
			if (!m_inStyleChanged)
			{
				m_inStyleChanged = true;
				m_ctrlStyle.BackColor = base.BackColor;
				base.OnBackColorChanged (e);
				m_inStyleChanged = false;
			}
		}

		protected override void OnForeColorChanged(EventArgs e)
		{
			if (!m_inStyleChanged)
			{
				m_inStyleChanged = true;
				m_ctrlStyle.ForeColor = base.ForeColor;
				base.OnForeColorChanged (e);
				m_inStyleChanged = false;
			}
		}
		
		protected override void OnFontChanged(EventArgs e)
		{
			if(!m_inStyleChanged)
			{
				m_inStyleChanged = true;
				m_ctrlStyle.Font = base.Font;
				base.OnFontChanged (e);
				m_inStyleChanged = false;
			}
		}
		#endregion

		#region ** public properties
		/// <summary>
		/// Gets the control style.
		/// </summary>
		[LocalizedCategory("Appearance"),
		LocalizedDescription("Gets or sets the control style"),
		RefreshProperties( System.ComponentModel.RefreshProperties.Repaint)]
		public baseChartStyle Style
		{
			get{return m_ctrlStyle;}
		}

		/// <summary>
		/// Gets or sets the background color for the control.
		/// </summary>
		[RefreshProperties( System.ComponentModel.RefreshProperties.Repaint)]
		public override Color BackColor
		{
			get{ return base.BackColor; }
			set { base.BackColor = value; }
		}

		/// <summary>
		/// Gets or sets the fore color for the control.
		/// </summary>
		[RefreshProperties( System.ComponentModel.RefreshProperties.Repaint)]
		public override Color ForeColor
		{
			get{ return base.ForeColor;}
			set { base.ForeColor = value;}
		}

		/// <summary>
		/// Gets or sets the background image for the control.
		/// </summary>
		[RefreshProperties( System.ComponentModel.RefreshProperties.Repaint)]
		public override Image BackgroundImage
		{
			get
			{
				if(m_inOnPaintBackground)
					return null;
				return m_bkgImage;
			}
			set
			{
				m_bkgImage = value;
				Dirty = true;
				RaiseChartChanged();
				OnBackgroundImageChanged(new EventArgs());
			}
		}

		/// <summary>
		/// Gets or sets the font for the control.
		/// </summary>
		[RefreshProperties( System.ComponentModel.RefreshProperties.Repaint)]
		public override Font Font
		{
			get{ return base.Font; }
			set { base.Font = value; }
		}

		/// <summary>
		/// Gets the control's vector graphics description which corresponds to the HEADER tag.
		/// </summary>
		[LocalizedCategory("Titles"),
		LocalizedDescription("Gets the control header object"),
		RefreshProperties( System.ComponentModel.RefreshProperties.Repaint)]
		public baseChartTitle Header
		{
			get{return m_header;}
		}

		/// <summary>
		/// Gets the control's vector graphics description which corresponds to the FOOTER tag.
		/// </summary>
		[LocalizedCategory("Titles"),
		LocalizedDescription("Gets the control footer object"),
		RefreshProperties( System.ComponentModel.RefreshProperties.Repaint)]
		public baseChartTitle Footer
		{
			get{return m_footer;}
		}

		/// <summary>
		/// Gets the control's vector graphics description which corresponds to the LEGEND tag.
		/// </summary>
		[LocalizedCategory("Titles"),
		LocalizedDescription("Gets the control legend object"),
		RefreshProperties( System.ComponentModel.RefreshProperties.Repaint)]
		public baseChartLegend Legend
		{
			get{return LegendControl;}
		}

		/// <summary>
		/// Gets the control's vector graphics description which corresponds to the AREA tag.
		/// </summary>
		[LocalizedCategory("Misc"),
		LocalizedDescription("Gets the control chart area object"),
		RefreshProperties( System.ComponentModel.RefreshProperties.Repaint)]
		public baseChartArea ChartArea
		{
			get{ return m_chartarea; }
		}

		[System.ComponentModel.Browsable(false),
		System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[ChartDesigner]
		public virtual string PropBag
		{
			get
			{
				return this.PropertyBag != null ? this.PropertyBag.ToXml() : "";
			}
			set
			{
				if(this.PropertyBag != null)
					this.PropertyBag.Source = value;
			}
		}
		#endregion

		/// <summary>
		/// A factor by which to scale individual chart elements when drawing.
		/// </summary>
		public SizeF DrawFactor
		{
			get
			{
				// An unset scale is reported as 1:1, so callers can always multiply by DrawFactor.
				if(DrawScale == SizeF.Empty)
					return new SizeF(1, 1);
				return DrawScale;
			}
		}

		/// <summary>
		/// The print callback temporarily installs the printer's scale factor and clip. Both are
		/// restored afterwards so that screen drawing keeps a factor of 1.
		/// </summary>
		void DrawChartWithDrawFactor(Graphics g, Rectangle r, SizeF drawFactor)
		{
			Region clip = g.Clip;
			g.SetClip(r);
			SizeF oldDrawFactor = DrawScale;
			DrawScale = drawFactor;
			DrawChart(g,r);
			DrawScale = oldDrawFactor;
			g.Clip = clip;
		}

		private void DrawChart(Graphics g, Rectangle r)
		{
			SmoothingMode oldSmoothing = g.SmoothingMode;
			System.Drawing.Text.TextRenderingHint oldTextHints = g.TextRenderingHint;

			if(GraphicsAntiAlias)
				g.SmoothingMode = SmoothingMode.AntiAlias;
			if(TextAntiAlias)
				g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

			try
			{
				Draw(g, r);
				System.Windows.Forms.PaintEventArgs e = new PaintEventArgs(g, r);
				base.OnPaint(e);
			}
			catch
			{
			}
			finally
			{
				if (g.SmoothingMode != oldSmoothing)
					g.SmoothingMode = oldSmoothing;
				if (g.TextRenderingHint != oldTextHints)
					g.TextRenderingHint = oldTextHints;
			}
		}

		ControlImageExporter.RenderCallback CreateRenderCallback()
		{
			return new ControlImageExporter.RenderCallback(DrawChart);
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public System.Drawing.Image C1PrintableGetImage()
		{
			return GetImage();
		}

		void SetBaseVectorGraphImageAttributes(ControlImageExporter vg)
		{
			if(m_useGrayScale)
			{
				// create shared image attributes for grayscaling when the first one is needed
				SetupGrayscaleAttributes();
				vg.Attributes = m_grayscaleAttributes;
				return;
			}
			vg.Attributes = null;
		}

		void SetBaseVectorGraphImageAttributes(ControlPrinter printer)
		{
			if(m_useGrayScale)
			{
				// create shared image attributes for grayscaling when the first one is needed
				SetupGrayscaleAttributes();
				printer.Attributes = m_grayscaleAttributes;
				return;
			}
			printer.Attributes = null;
		}

		internal Image GetImage(Size sz)
		{
			//go get an image thru printing via getimage
			ControlImageExporter vg = new ControlImageExporter(this, sz);
			SetBaseVectorGraphImageAttributes(vg);
			Image img = vg.RenderImage(CreateRenderCallback());
            // Rendering at a size other than the control's may leave layout state sized for the
            // export, so the control is repainted.
            if (!sz.Equals(Size))
                base.Invalidate();
            return img;
		}

		internal Image GetImage()
		{
			return GetImage(Size);
		}

		internal Image GetImage(ImageFormat imgfmt, Size sz)
		{
			//go get an image thru printing via getimage
			ControlImageExporter vg = new ControlImageExporter(this, sz);
			SetBaseVectorGraphImageAttributes(vg);
			Image img = vg.RenderImageAs(CreateRenderCallback(), imgfmt);
            if (!sz.Equals(Size))
                base.Invalidate();
            return img;
		}

		internal Image GetImage(ImageFormat imgfmt)
		{
			return GetImage(imgfmt, Size);
		}

		internal Metafile GetMetafile2(Size sz,EmfType mft)
		{
			//go get an image thru printing via getimage
			ControlImageExporter vg = new ControlImageExporter(this,sz);
			vg.MetafileType = mft;
			SetBaseVectorGraphImageAttributes(vg);
			Image img = vg.RenderImageAs(CreateRenderCallback(), ImageFormat.Emf);
			Invalidate();
            return (Metafile)img;
		}

		internal void ValidateImageFormat(ImageFormat imgfmt)
		{
			// Exif, Icon and MemoryBmp are rejected before any rendering takes place.
			if(imgfmt.Equals(ImageFormat.Exif) || imgfmt.Equals(ImageFormat.Icon) || imgfmt.Equals(ImageFormat.MemoryBmp))
				throw new Exception (Localizer.GetString("ImageFormat not supported"));
		}

		internal void SaveImageToStreamSized(Stream stream, ImageFormat imgfmt, Size sz)
		{
			ValidateImageFormat(imgfmt);
			ControlImageExporter vg;
			Size chartsz = Size.Empty;
			// Size.Empty as the requested size means "use the control's current size".
			if(chartsz.Equals(sz))
				sz = Size;
			vg = new ControlImageExporter(this, sz);
			SetBaseVectorGraphImageAttributes(vg);
			vg.SaveToStream(stream, imgfmt, CreateRenderCallback());
			Invalidate();
		}

		internal void SaveImageToStream(Stream stream, ImageFormat imgfmt)
		{
			SaveImageToStreamSized(stream, imgfmt, Size);
		}

		internal void SaveImageToFileSized(string filename, ImageFormat imgfmt, Size sz)
		{
			ValidateImageFormat(imgfmt);
			ControlImageExporter vg;
			Size chartsz = Size.Empty;
			if(chartsz.Equals(sz))
				sz = Size;
			vg = new ControlImageExporter(this, sz);
			SetBaseVectorGraphImageAttributes(vg);
			vg.SaveToFile(filename, imgfmt, CreateRenderCallback());
			Invalidate();
		}

		internal void SaveImageToFile(string filename, ImageFormat imgfmt)
		{
			SaveImageToFileSized(filename, imgfmt, Size);
		}

		internal void SaveImageToBytesSized(ref byte [] imageBytes, ImageFormat imgfmt, Size sz)
		{
			ValidateImageFormat(imgfmt);
			ControlImageExporter vg;
			Size chartsz = Size.Empty;
			if(chartsz.Equals(sz))
				sz = Size;
			vg = new ControlImageExporter(this, sz);
			SetBaseVectorGraphImageAttributes(vg);
			vg.SaveToBytes(ref imageBytes, imgfmt, CreateRenderCallback());
			Invalidate();
		}

		internal void SaveImageToBytes(ref byte [] imageBytes, ImageFormat imgfmt)
		{
			SaveImageToBytesSized(ref imageBytes, imgfmt, Size);
		}

		internal void CopyImageToClipboardSized(ImageFormat imgfmt, Size sz)
		{
			ValidateImageFormat(imgfmt);
			Image img;
			Size chartsz = Size.Empty;
			if(chartsz.Equals(sz))
				sz = Size;
			img = null;
			// Both EMF and WMF requests are rendered as EMF, because the clipboard path below
			// places an enhanced metafile. Any other format is placed as a bitmap.
			if(ImageFormat.Emf.Equals(imgfmt) || ImageFormat.Wmf.Equals(imgfmt))
				img = GetImage(ImageFormat.Emf, sz);
			else
				img = GetImage(ImageFormat.Bmp, sz);
			if(img != null) 
			{
				if(ImageFormat.Emf.Equals(imgfmt) || ImageFormat.Wmf.Equals(imgfmt))
				{
					Metafile mf = (Metafile)img;
					if(ClipboardMetafileHelper.OpenClipboard(this.Handle))
					{
						// The clipboard is emptied only when another window owns it, which makes
						// this window the owner before SetClipboardData.
						if(ClipboardMetafileHelper.GetClipboardOwner() != this.Handle)
							ClipboardMetafileHelper.EmptyClipboard();
						IntPtr hemf = mf.GetHenhmetafile();
						IntPtr mfe = ClipboardMetafileHelper.SetClipboardData(CF_ENHMETAFILE, hemf);
						ClipboardMetafileHelper.CloseClipboard();
						// The clipboard owns the handle once SetClipboardData succeeds, so it is deleted here only when that call failed.
						if(mfe == IntPtr.Zero)
							DeleteEnhMetaFile(hemf);
					}
				}
				else
					Clipboard.SetDataObject(img);
			}
		}

		internal void CopyImageToClipboard(ImageFormat imgfmt)
		{
			CopyImageToClipboardSized(imgfmt, Size);
		}

		internal virtual void PrintChart(PrintDestination pd,Rectangle sz, PageSettings ps , bool first)
		{
			SetBaseVectorGraphImageAttributes(PrintHelper);
			PrintHelper.Print(pd,sz,ps,first);
		}

		internal virtual void PrintChart(PrintDestination pd,Rectangle sz, PageSettings ps)
		{
			SetBaseVectorGraphImageAttributes(PrintHelper);
			PrintHelper.Print(pd,sz,ps);
		}

		internal virtual void PrintChart(PrintDestination pd,Rectangle sz)
		{
			SetBaseVectorGraphImageAttributes(PrintHelper);
			PrintHelper.Print(pd,sz);
		}

		internal virtual void PrintChart(PrintDestination pd)
		{
			SetBaseVectorGraphImageAttributes(PrintHelper);
			PrintHelper.Print(pd);
		}

		public virtual void PrintChart()
		{
			SetBaseVectorGraphImageAttributes(PrintHelper);
			PrintHelper.Print();
		}

		/// <summary>
		/// Determines whether a print dialog is used when printing
		/// </summary>
		[LocalizedDescription("Gets or sets whether a print dialog is used when printing"),
		DefaultValue(true)]
		virtual public bool PrintDialogUsage
		{
			get { return PrintHelper.ShowDialogs; }
			set { PrintHelper.ShowDialogs = value;}
		}

		public virtual void PageSetup()
		{
			PrintHelper.ShowPageSetup();
		}

		public virtual void PrintSetup()
		{
			PrintHelper.ShowPrintDialog();
		}

		internal string GetFileVersion()
		{
			Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
			Type attType = typeof(AssemblyFileVersionAttribute);
			AssemblyFileVersionAttribute ver
				= (AssemblyFileVersionAttribute)Attribute.GetCustomAttribute(asm,
					attType, false);
			if(ver == null)
				return GetAssemblyVersion();
			return ver.Version;
		}

		internal string GetAssemblyVersion()
		{
			return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}

		/// <summary>
		/// Hit testing checks elements from front to back: chart area, then legend, footer and
		/// header. A point inside the control that hits none of them returns 1. A point outside the
		/// control returns 0.
		/// </summary>
		internal int HitTest(int x, int y)
		{
			int hit = m_chartarea.HitTest(x,y);
			if(hit == 0)
			{
				hit = LegendControl.HitTest(x,y);
				if(hit == 0)
				{
					hit = m_footer.HitTest(x,y);
					if(hit == 0)
					{
						hit = m_header.HitTest(x,y);
						if(hit == 0 && x >= 0 && x <= Width && y >= 0 && y <= Height)
							hit = 1;
					}
				}
			}
			return hit;
		}

		protected internal void drawNagText(Graphics g, string text, Size sz)
		{
			Font font = null;
			Brush textBrush = null;
			Brush backBrush = null;
			try
			{
				font = new Font("Arial", 10f);
				textBrush = new SolidBrush(Color.FromArgb(128, Color.Black));
				backBrush = new SolidBrush(Color.FromArgb(128, Color.White));
				StringFormat sf = new StringFormat();
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;
				// The integer division truncates. For example, a width of 201 gives a center x of
				// 100.
				PointF center = new PointF((float)(sz.Width / 2), (float)(sz.Height / 2));
				SizeF textSize = g.MeasureString(text, font, center, sf);
				g.FillRectangle(backBrush, (sz.Width - textSize.Width) / 2f, (sz.Height - textSize.Height) / 2f, textSize.Width, textSize.Height);
				g.DrawString(text, font, textBrush, center, sf);
			}
			finally
			{
				if(textBrush != null)
					textBrush.Dispose();
				if(backBrush != null)
					backBrush.Dispose();
				if(font != null)
					font.Dispose();
			}
		}

		/// <summary>
		/// Layout order matters. The header and footer take their space from inner first. A legend
		/// without a valid location is then auto-placed and also shrinks inner. The chart area
		/// fills what remains. A legend with a valid location is drawn last, over the area, and
		/// does not shrink inner. The border is drawn last so that it stays on top.
		/// </summary>
		public virtual void Draw(Graphics g, Rectangle r)
		{
			m_ctrlStyle.DrawNoBorder(g, r, null, m_bkgImage);
			m_drawLocation = r.Location;
			Rectangle inner = m_ctrlStyle.GetInnermostRect(r);
			if(m_header.Visible)
			{
				m_header.SetSizeOverride(r.Size);
				m_header.AutoPosition(g, inner);
				m_header.Draw(g, r);
				m_header.ClearSizeOverride();
				// Each docked element removes its own band from inner, so later elements are
				// placed in the remaining space.
				m_header.AdjustContainingRect(ref inner);
			}
			if(m_footer.Visible)
			{
				m_footer.SetSizeOverride(r.Size);
				m_footer.AutoPosition(g, inner);
				m_footer.Draw(g, r);
				m_footer.ClearSizeOverride();
				m_footer.AdjustContainingRect(ref inner);
			}
			if(LegendControl != null && LegendControl.Visible && !LegendControl.HasValidLocation())
			{
				LegendControl.SetSizeOverride(r.Size);
				LegendControl.AutoPosition(g, inner);
				LegendControl.Draw(g, r);
				LegendControl.ClearSizeOverride();
				LegendControl.AdjustContainingRect(ref inner);
			}
			if(m_chartarea != null && m_chartarea.Visible)
			{
				m_chartarea.SetSizeOverride(r.Size);
				m_chartarea.AutoPosition(g, inner);
				m_chartarea.Draw(g, r);
				m_chartarea.ClearSizeOverride();
			}
			if(LegendControl != null && LegendControl.Visible && LegendControl.HasValidLocation())
			{
				LegendControl.SetSizeOverride(r.Size);
				LegendControl.AutoPosition(g, inner);
				LegendControl.Draw(g, r);
				LegendControl.ClearSizeOverride();
			}
			m_ctrlStyle.DrawBorder(g, r);
		}

		[DefaultValue(false), Obsolete("Instead, use UseAntiAliasedText and UseAntiAliasedGraphics to manage text and graphics antialiasing independently."),
		LocalizedDescription("Gets or sets a value indicating whether to use anti-aliasing when rendering the chart."),
		Browsable(false)]
		public bool UseAntiAlias
		{
			get{return GraphicsAntiAlias && TextAntiAlias;}
			set
			{
				if(UseAntiAlias != value)
				{
					AntiAliasSet = value;
					GraphicsAntiAlias = value;
					TextAntiAlias = value;
					Dirty = true;
					Invalidate();
				}
			}
		}

		[DefaultValue(false),
		DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden),
		LocalizedDescription("Gets or sets a value indicating whether to use anti-aliasing while rendering chart text (only).")]
		public bool UseAntiAliasedText
		{
			get{return TextAntiAlias;}
			set
			{
				if(TextAntiAlias != value)
				{
					TextAntiAlias = value;
					Dirty = true;
					Invalidate();
				}
			}
		}

		[DefaultValue(false),
		DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden),
		LocalizedDescription("Gets or sets a value indicating whether to use anti-aliasing while rendering chart graphics (only)."),
		]
		public bool UseAntiAliasedGraphics
		{
			get{return GraphicsAntiAlias;}
			set
			{
				if(GraphicsAntiAlias != value)
				{
					GraphicsAntiAlias = value;
					Dirty = true;
					Invalidate();
				}
			}
		}

		[DefaultValue(false),
		DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden),
		LocalizedDescription("Gets or sets a value indicating whether to render the chart with grayscale instead of color.")]
		public bool UseGrayscale
		{
			get{return m_useGrayScale;}
			set
			{
				if (m_useGrayScale != value)
				{
					m_useGrayScale = value;
					Dirty = true;
					Invalidate();
				}
			}
		}

		#region ** motor events

		#region ** property changed event

		/// <summary>
		/// Indicates that some chart property has been changed.
		/// </summary>
		[LocalizedDescription("Occurs when the chart has changed.")]
		public event EventHandler ChartChanged;
		#endregion

		#region ** LayoutLabels event

		/// <summary>
		/// Called before rendering the chart.
		/// </summary>
		[LocalizedDescription("Occurs before rendering the labels.")]
		public event EventHandler LayoutLabels;

		/// <summary>
		/// Determines whether the LayoutLabels event handler is set on this chart.
		/// </summary>
		internal bool HasLayoutLabelHandlers
		{
			get{return LayoutLabels != null;}
		}

		/// <summary>
		/// There allow to handle the LayoutLabels event in a derived class without attaching a delegate.
		/// </summary>
		protected virtual void OnLayoutLabels(EventArgs e)
		{
			// Raising the depth stops handlers that change properties from triggering repaints
			// during layout. The depth is lowered directly rather than through
			// DecrementUpdateDepth, so no invalidate follows.
			IncrementUpdateDepth();
			// This throws if no handler is attached. Callers can check HasLayoutLabelHandlers
			// first.
			LayoutLabels(this, e);
			UpdateDepth--;
		}
		#endregion

		#region ** raising the events
		internal virtual void RaiseChartChanged()
		{
			// Notifications are dropped while suppressed, while a ChartChanged handler is already
			// running, or while loading. They are not queued for later.
			if(ChangeSuppressCount > 0)
				return;
			if(InChartChanged || IsLoading)
				return;
			InChartChanged = true;
			if(ChartChanged != null)
				ChartChanged(this, new EventArgs());
			InChartChanged = false;
		}

		#endregion

		#endregion

		#region ** Hiding some stuff from VS.NET IDE
		protected override Size DefaultSize
		{
			get { return new Size(200, 150); }
		}
		[
		Browsable(false),
		EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)
		]
		public override bool AutoSize
		{
			get { return base.AutoSize; }
			// The setter ignores the value, so AutoSize stays at its base value.
			set { }
		}
		[
		Browsable(false),
		EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)
		]
		public new AutoSizeMode AutoSizeMode
		{
			get { return base.AutoSizeMode; }
			set { }
		}
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		DefaultValue(System.Windows.Forms.ImageLayout.Center)
		]
		public override System.Windows.Forms.ImageLayout BackgroundImageLayout
		{
			get 
			{
				// The layout is derived from the root style's AlignImage. Alignments with no
				// ImageLayout equivalent report None.
				ImageLayout layout = ImageLayout.None;
				if (Style != null)
				{
					switch (Style.AlignImage)
					{
						case C1.Util.Styles.AlignImageEnum.Scale:
							layout = ImageLayout.Zoom;
							break;
						case C1.Util.Styles.AlignImageEnum.Stretch:
							layout = ImageLayout.Stretch;
							break;
						case C1.Util.Styles.AlignImageEnum.Tile:
							layout = ImageLayout.Tile;
							break;
						case C1.Util.Styles.AlignImageEnum.Center:
							layout = ImageLayout.Center;
							break;
						default:
							break;
					}
					return layout;
				}
				return base.BackgroundImageLayout;
			}
			set
			{
				if (this.BackgroundImageLayout != value)
				{
					// Changing AlignImage raises style events. Suspending updates folds them into
					// a single invalidate at the end.
					this.IncrementUpdateDepth();
					switch( value )
					{
						case ImageLayout.None:
							// None maps to Left alignment, so the getter returns None again for
							// this value.
							Style.AlignImage = C1.Util.Styles.AlignImageEnum.Left;
							break;
						case ImageLayout.Center:
							Style.AlignImage = C1.Util.Styles.AlignImageEnum.Center;
							break;
						case ImageLayout.Tile:
							Style.AlignImage = C1.Util.Styles.AlignImageEnum.Tile;
							break;
						case ImageLayout.Stretch:
							Style.AlignImage = C1.Util.Styles.AlignImageEnum.Stretch;
							break;
						case ImageLayout.Zoom :
							Style.AlignImage = C1.Util.Styles.AlignImageEnum.Scale;
							break;
					}
 
					base.BackgroundImageLayout = value;
					// When an image is present, Invalidate is forced after the depth is lowered,
					// so the new layout is drawn even if the depth was already above 0.
					if(this.BackgroundImage != null)
					{
						this.DecrementUpdateDepth(false);
						Invalidate();
					}
					else
						this.DecrementUpdateDepth(true);
					this.OnBackgroundImageLayoutChanged(new EventArgs());
				}
			}
		}
		#endregion

		#region ** AccessibleObject
		/// <summary>
		/// Defines a System.Windows.Forms.AccessibleObject for C1ChartBase object
		/// </summary>
		[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public class baseChartRectAccessibleObject : AccessibleObject
		{		
			private baseChartRect m_baseChartRect;
			private baseChart m_owner;
			private AccessibleObject m_parent;
			private string m_name = "";

			/// <summary>
			/// Creates a new instance of the <B>baseChartRectAccessibleObject</B> class.
			/// </summary>
			/// <param name="bcrect">A <B>baseChartRect</B> object.</param>
			/// <param name="chart">A <B>baseChart</B> object.</param>
			/// <param name="name">The name of the <B>baseChartRect</B> object.</param>
			public baseChartRectAccessibleObject(string name, baseChartRect bcrect, baseChart chart):this(name, bcrect, chart, null)
			{}
			/// <summary>
			/// Creates a new instance of the <B>baseChartRectAccessibleObject</B> class.
			/// </summary>
			/// <param name="bcrect">A <B>baseChartRect</B> object.</param>
			/// <param name="chart">A <B>baseChart</B> object.</param>
			/// <param name="parent">The parent object.</param>
			/// <param name="name">The name of the <B>baseChartRect</B> object.</param>
			public baseChartRectAccessibleObject(string name, baseChartRect bcrect, baseChart chart, AccessibleObject parent)
			{
				m_name =  name;
				m_baseChartRect = bcrect;
				m_owner = chart;
				m_parent = parent;
			}

			/// <summary>
			/// Specifies the accessible object role.
			/// </summary>
			public override AccessibleRole Role
			{
				get 
				{
					switch(m_name)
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
			/// Gets the parent accessibility object.
			/// </summary>
			public override AccessibleObject Parent
			{
				get 
				{
					if(m_parent != null)
						return m_parent;
					if(m_owner != null)
						return m_owner.AccessibilityObject;
					return base.Parent;  
				}		
			}
      
			/// <summary>
			/// Gets the accessible object bounds.
			/// </summary>
			public override Rectangle Bounds 
			{
				get           
				{
					// Hidden elements report empty bounds. Visible ones convert their
					// client-relative rectangle to screen coordinates.
					if(m_baseChartRect != null && m_baseChartRect.Visible && m_owner != null)
						return m_owner.RectangleToScreen(m_baseChartRect.Bounds);
					return Rectangle.Empty;
				}
			}

			/// <summary>
			/// Gets or sets the value of the <B>baseChartRect</B> name.
			/// </summary>
			public override string Name 
			{
				get 
				{
					return m_name;	
				}

				set
				{
					m_name = value;
				}
			}

            /// <summary>
            /// Gets the accessible object state.
            /// </summary>
            public override AccessibleStates State
            {
                get
                {
                    AccessibleStates states = base.State;
                    if (m_baseChartRect != null)
                    {
                        if (!m_baseChartRect.Visible) states |= AccessibleStates.Invisible;
                    }
                    return states;
                }
            }
		}
		#endregion

		#region ** AccessibleObject
		/// <summary>
		/// Defines a System.Windows.Forms.AccessibleObject for C1Chart object
		/// </summary>
		[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public class baseChartAccessibleObject : System.Windows.Forms.Control.ControlAccessibleObject
		{		
			/// <summary>
			/// Creates a new instance of the <B>baseChartAccessibleObject</B> class.
			/// </summary>
			/// <param name="chart">A <B>C1Chart</B> object.</param>
			public baseChartAccessibleObject(baseChart chart):base(chart){}

			/// <summary>
			/// Specifies the accessible object role.
			/// </summary>
			public override AccessibleRole Role
			{
				get { return AccessibleRole.Chart; }		
			}

			/// <summary>
			/// Gets or sets the value of the name of the <B>C1Chart</B> control.
			/// </summary>
			public override string Name 
			{
				get 
				{
					string name = base.Name;
					// When no accessible name is set, the control's Name is used instead.
					if(name == null|| name.Length == 0)
					{
						if(Owner != null)
							return Owner.Name;
					}
					return name;
				}
				set
				{
					base.Name = value;
				}
			}
		}
		#endregion
	}
}
