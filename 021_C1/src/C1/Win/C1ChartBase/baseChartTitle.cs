/*
 * Holds a chart title whose text can be kept as an RTF string. The append methods grow that string
 * through a temporary rich text box, and while it is non-empty, sizing and drawing go through a
 * lazily created formatter instead of the base class's plain-text paths. Changing the string
 * through Rtf raises NotifyChanges, and Dispose releases the formatter.
 */
namespace C1.Win.C1ChartBase {
	/// <summary>
	/// Chart title.
	/// </summary>
	/// <seealso cref="C1Chart.ChartTitle">C1Chart.ChartTitle Property</seealso>
	[System.ComponentModel.TypeConverter(typeof(c1ChartTypeConverter))]
	public class baseChartTitle : baseChartRect, System.IDisposable
	{
		/// <summary>
		/// Creates a new instance of the <see cref="baseChartTitle"/> class.
		/// </summary>
		/// <param name="c1Style"></param>
		/// <param name="ctrl"></param>
		public baseChartTitle(baseChartStyle c1Style, iChartRect ctrl) : base(c1Style, ctrl)
		{
			// Without an explicit compass the title sits on the East side.
			this.m_compass = CompassEnum.East;
			this.m_visible = true;
		}

		/// <summary>
		/// Creates a new instance of the <see cref="baseChartTitle"/> class.
		/// </summary>
		/// <param name="c1Style"></param>
		/// <param name="ctrl"></param>
		/// <param name="compass"></param>
		public baseChartTitle(baseChartStyle c1Style, iChartRect ctrl, CompassEnum compass) : base(c1Style, ctrl)
		{
			m_compass = compass;
			m_visible = true;
		}

		/// <summary>
		/// Refreshes the properties according to the properties of the source title.
		/// </summary>
		/// <param name="source">The title to copy from.</param>
		internal void CopyFrom(baseChartTitle source) {
			base.CopyFrom(source);

			// Assigned to the field rather than through Rtf, so copying does not raise
			// NotifyChanges.
			this.rtfText = source.rtfText;
		}

		/// <summary>
		/// Created on first use by Formatter and released by Dispose; a later use creates a new
		/// one.
		/// </summary>
		private RichTextFormatter formatter = null;
		private RichTextFormatter Formatter {
			get {
				if (this.formatter == null) {
					this.formatter = new RichTextFormatter();
				}
				return this.formatter;
			}
		}
		private string rtfText = "";
		internal string Rtf {
			get {
				return this.rtfText;
			}
			set {
				if (this.rtfText != value) {
					this.rtfText = value;
					NotifyChanges();
				}
			}
		}

		internal void AppendText(string text, System.Drawing.Color color, System.Drawing.Font font) {
			System.Windows.Forms.RichTextBox rtb = new System.Windows.Forms.RichTextBox();
			// The current RTF is loaded and the caret moved to its end, so the new run gets its
			// own color and font; the whole document is then written back through Rtf.
			rtb.Rtf = this.rtfText;
			rtb.SelectionStart = rtb.TextLength;
			// Transparent text becomes black, and a partly transparent color is made opaque, e.g.
			// red with alpha 128 becomes red with alpha 255.
			if(color == System.Drawing.Color.Transparent)
				color = System.Drawing.Color.Black;
			else if(color.A != 255)
				color = System.Drawing.Color.FromArgb(255, color);
			rtb.SelectionColor = color;
			rtb.SelectionFont = font;
			rtb.AppendText(text);
			this.Rtf = rtb.Rtf;
		}
		internal void AppendAligned(string text, System.Drawing.Color color, System.Drawing.Font font, System.Windows.Forms.HorizontalAlignment hAlign) {
			System.Windows.Forms.RichTextBox rtb = new System.Windows.Forms.RichTextBox();
			rtb.Rtf = this.rtfText;
			rtb.SelectionStart = rtb.TextLength;
			if(color == System.Drawing.Color.Transparent)
				color = System.Drawing.Color.Black;
			else if(color.A != 255)
				color = System.Drawing.Color.FromArgb(255, color);
			rtb.SelectionColor = color;
			rtb.SelectionFont = font;
			// Same as AppendText, but also sets the paragraph alignment of the appended text.
			rtb.SelectionAlignment = hAlign;
			rtb.AppendText(text);
			this.Rtf = rtb.Rtf;
		}

		private bool HasRtf {
			get {
				return (this.rtfText != null && this.rtfText.Length > 0);
			}
		}

		/// <summary>
		/// Gets the title's size.
		/// </summary>
		protected override System.Drawing.Size GetContentSize(System.Drawing.Graphics g, System.Drawing.Size rsz, string txt) {
			if(this.HasRtf) {
				System.Drawing.Size size = this.SizeDefault;
				// A non-positive default width means automatic: North and South titles take the
				// full available width, the others half of it.
				if(size.Width <= 0) {
					if(this.Compass == CompassEnum.North || this.Compass == CompassEnum.South) {
						size.Width = rsz.Width;
					} else {
						size.Width = rsz.Width / 2;
					}
				}
				if(size.Height <= 0) {
					this.Formatter.EditorRtf = this.rtfText;
					// Height is the formatter's RTF height at that width plus the base measurement
					// with no text, capped at the available height, or a third of it for North and
					// South; e.g. North with 300 available and 90 + 20 = 110 measured gives 100.
					System.Drawing.SizeF txtsz = (System.Drawing.SizeF)base.GetContentSize(g, rsz, null);
					size.Height = this.Formatter.MeasureTextHeight(g, size.Width) + (int)txtsz.Height;
					int max_h = rsz.Height;
					if(this.Compass == CompassEnum.North || this.Compass == CompassEnum.South) {
						max_h = max_h / 3;
					}
					if(size.Height > max_h) {
						size.Height = max_h;
					}
				}
				return size;
			}
			return base.GetContentSize(g, rsz, txt);
		}

		/// <summary>
		/// Draw the title
		/// </summary>
		/// <param name="g"></param>
		/// <param name="r"></param>
		public override void Draw(System.Drawing.Graphics g, System.Drawing.Rectangle r) {
			if(this.HasRtf) {
				if(m_visible && m_ChartStyle != null) {
					System.Drawing.Rectangle rect = new System.Drawing.Rectangle(m_location, m_size);

					// Nothing is drawn unless the title's own rectangle overlaps the requested
					// area.
					if(rect.IntersectsWith(r)) {
						m_ChartStyle.Draw(g, rect, null, null);
						this.Formatter.EditorRtf = this.rtfText;
						this.Formatter.EditorBackColor = this.m_ChartStyle.BackColor;
						// The style paints the whole rectangle first, then the RTF is drawn as an
						// image into InnerBounds over the style's back color, and the formatter
						// cache is cleared afterwards.
						System.Drawing.Rectangle txt_r = InnerBounds;
						this.Formatter.DrawTextAsImage(g, txt_r.X, txt_r.Y, txt_r.Width, txt_r.Height);
						this.Formatter.ClearFormatCache();
					}
				}
			}
			else {
				base.Draw(g, r);
			}
		}

		/// <summary>
		/// Releases all the resources used by System.Windows.Forms.RichTextBox.
		/// </summary>
		public void Dispose() {
			if(this.formatter!=null){
				this.formatter.Dispose();
				this.formatter = null;
			}
		}
	}
}
