using System;
using System.ComponentModel;
using System.Drawing;
using C1.Util.Styles;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using C1.Win.C1Chart3DBase;

namespace C1.Win.C1Chart3DBase
{
	/// <summary>
	/// Specifies the chart legend.
	/// </summary>
	[TypeConverter(typeof(c1ChartTypeConverter))] 
	public class baseChartLegend : baseChartRect
	{
		/// <summary>
		/// Pointers to the chart's source data.
		/// </summary>
		protected internal IChartSeriesInfo m_seriesInfo;

		/// <summary>
		/// The width of legend image.
		/// </summary>
		protected internal int m_imageWidth;
		/// <summary>
		/// Flow setting as the user chose it; layout reads it through GetEffectiveOrientation,
		/// which maps Top, Right and Center onto Left or Bottom.
		/// </summary>
		internal LabelPosition layoutOrientation = LabelPosition.Top;

		/// <summary>
		/// The width of column.
		/// </summary>
		protected internal int m_colw;

		/// <summary>
		/// The number of legend items in a column.
		/// </summary>
		protected internal int m_colser;

		/// <summary>
		/// The height to legend header items. 
		/// </summary>
		protected internal int m_hh;

		/// <summary>
		/// The height of row. 
		/// </summary>
		protected internal int m_rowh;

		/// <summary>
		/// The number of legend items in a row.
		/// </summary>
		protected internal int m_rowser;

		/// <summary>
		/// The difference between the legend content width and legend content height. 
		/// </summary>
		protected internal int m_dx;

		/// <summary>
		/// The number of columns into which the legend items broken up.
		/// </summary>
		protected internal int m_col = 1;
		/// <summary>
		/// Vertical text alignment applied to entries in the horizontal layout only; the vertical
		/// layout always centers.
		/// </summary>
		internal AlignVertEnum verticalAlign = AlignVertEnum.Center;

		/// <summary>
		/// The number of rows into which the legend items broken up.
		/// </summary>
		protected internal int m_row = 1;


		/// <summary>
		/// Initializes a new instance of the <see cref="baseChartLegend"/> class.
		/// </summary>
		/// <param name="c1Style">The <see cref="baseChartStyle"/> used at creation time.</param> 
		/// <param name="ctrl">The owner of the legend.</param> 
		public baseChartLegend(baseChartStyle c1Style, iChartRect ctrl)
			: base(c1Style, ctrl)
		{
			// Wrapping is switched off so each label measures as a single line, which keeps row
			// height and column width per entry stable.
			if (c1Style != null) m_ChartStyle.GetStyleNode().SetAttribute(StyleAttributesEnum.Wrap, false);
			m_compass = CompassEnum.East;
			HitIndex = 4;
			// this is a default style
			if (m_ChartStyle != null)
				m_ChartStyle.setAsDefaultStyle(true);
		}

		/// <summary>
		/// Releases all resources used by this <see cref="baseChartLegend"/> object.
		/// </summary>
		internal void ResetLegend()
		{
			// Only the cached series info is dropped; column, row and size fields keep their last
			// computed values.
			ClearSeriesInfo();
		}

		/// <summary>
		/// Releases resources related to source data that need to be recalculated.
		/// </summary>
		protected virtual void ClearSeriesInfo()
		{
			m_seriesInfo = null;
		}

		/// <summary>
		/// Returns a reference to the source data.
		/// </summary>
		/// <returns> An <see cref="IChartSeriesInfo"/> object that specifies the source data.</returns>
		protected virtual IChartSeriesInfo GetSeriesInfo()
		{
			return m_seriesInfo;
		}

		/// <summary>
		/// Returns the legend size <see cref="System.Drawing.Size"/> in the specified rectangle.
		/// </summary>
		/// <param name="g">The <see cref="System.Drawing.Graphics"/> to be changed.</param> 
		/// <param name="sz">The <see cref="System.Drawing.Size"/> used to display.</param> 
		/// <returns>The size of the legend content.</returns> 
		protected override Size GetContentSize(Graphics g, Size sz)
		{
			// The order of the two measurements matters because each fills fields the other reads:
			// in the horizontal layout the width pass sets m_colw and m_dx that the height pass
			// uses, and in the vertical layout the height pass sets m_hh and m_rowh that the width
			// pass uses.
			Size csz = new Size(-1, -1);
			if (this.GetEffectiveOrientation() == LabelPosition.Left)
			{
				csz.Height = GetContentHeight(g, sz.Width);
				csz.Width  = GetContentWidth(g, sz.Height);
			}
			else
			{
				csz.Width  = GetContentWidth(g, sz.Height);
				csz.Height = GetContentHeight(g, sz.Width);
			}
			return csz;
		}

		/// <summary>
		/// Returns the width of the content based on the available height.
		/// </summary>
		/// <param name="g">The <see cref="System.Drawing.Graphics"/> to be changed.</param> 
		/// <param name="height">Integer value that represents the available height.</param> 
		/// <returns>Integer value that represents the content width.</returns> 
		protected override int GetContentWidth(Graphics g, int height)
		{
			if (this.GetEffectiveOrientation() == LabelPosition.Left)
				return GetContentWidthHor(g, height);
			return GetContentWidthVert(g, height);
		}

		/// <summary>
		/// Computes the legend size based on the available height.
		/// </summary>
		/// <param name="g">The <see cref="System.Drawing.Graphics"/> to be changed.</param> 
		/// <param name="height">Integer value that represents the available height.</param> 
		/// <returns>Integer value that represents the required width.</returns> 
		protected int GetContentWidthVert(Graphics g, int height)
		{
			// Each measuring pass begins by dropping cached series info so GetSeriesInfo can
			// supply fresh data.
			ClearSeriesInfo();
			int sz = base.GetContentWidth(g, height);
			IChartSeriesInfo info = GetSeriesInfo();
			if (info!=null && info.Count>0)
			{
				int rh = 0;
				m_col = 1;
				// An unbounded height gives the height of one single column holding every entry,
				// and also sets m_hh and m_rowh.
				int rcw = GetContentHeightVert(g, 100000);
				if (m_compass==CompassEnum.North || m_compass==CompassEnum.South) 
					height = NumericHelpers.ShiftRightOne(height);
				string[] ds = info.GetLabels();
				int lw;

				// Center flow packs labels by their own heights: when the running total passes the
				// height a new column starts with the current label.
				if (this.layoutOrientation == LabelPosition.Center)
				{
					m_col = 1;
					m_rowh = 0;
					rcw = 0;
					for (int i=0; i<ds.Length; i++)
					{
						int rw = m_ChartStyle.GetContentHeight(g, 10000,  ds[i], null);
						rcw += rw;
						if (rcw > height)
						{
							m_col++;
							rcw = rw;
						}
						if (rcw > m_rowh) m_rowh = rcw;
					}
				}
				else
				{
					if (rcw > height)
					{
						// Columns needed for the entries below the header, rounded up by adding
						// one; for example 500 total, 40 header and 200 available give (460 / 160)
						// + 1 = 3.
						if (height > m_hh)
							m_col = NumericHelpers.Divide(rcw - m_hh, height - m_hh) + 1;
						else
							m_col = info.Count;
						if (m_rowh != 0)
						{
							// rh is how many rows fit in one column, never below one.
							rh = NumericHelpers.Divide(height - m_hh, m_rowh);
							if (rh < 1) rh = 1;
						}
					}
					m_colser = NumericHelpers.Divide(info.Count, m_col);
					if (rh == 0) rh = info.Count;
					// Raises entries per column up to the row limit rh, and adds columns once that
					// limit is reached, until columns times entries covers every item.
					while (true)
					{
						if (m_colser > rh) m_colser = rh;
						if (m_colser < 1) m_colser = 1;
						if (m_colser * m_col >= info.Count) break;
						if (m_colser < rh)
							m_colser++;
						else
						{
							m_col++;
							m_colser = NumericHelpers.Divide(info.Count, m_col);
						}
					}
					// Drops a trailing column that would stay empty.
					if (m_colser * (m_col - 1) >= info.Count)
						m_col--;
				}
				if (m_col > info.Count) m_col = info.Count;
				lw = GetLabelsWidth(g, height, ds);
				m_colw = lw;

				if (m_col > 1)
					lw *= m_col;
				Rectangle r = new Rectangle(0, 0, lw, height);
				r = m_ChartStyle.GetInnermostRect(r);
				// Adds the style's border and margin, the gap between the outer and innermost
				// rectangles, to the width.
				lw += lw - r.Width;

				if (lw > sz)
					sz = lw;
			}
			return sz;
		}

		/// <summary>
		/// Computes the legend width based on the available height.
		/// </summary>
		/// <param name="g">The <see cref="System.Drawing.Graphics"/> to be changed.</param> 
		/// <param name="height">Integer value that represents the available height.</param> 
		/// <returns>Integer value that represents the required width.</returns> 
		protected virtual int GetContentWidthHor(Graphics g, int height)
		{
			ClearSeriesInfo();
			int sz = base.GetContentWidth(g, height);
			IChartSeriesInfo info = GetSeriesInfo();
			if (info!=null && info.Count>0)
			{
				int lw;

				// Right flow reuses the column width that GetContentHeightHor computed per label
				// instead of measuring again.
				if (this.layoutOrientation == LabelPosition.Right)
					lw = m_colw;
				else
				{
					string[] ds = info.GetLabels();
					lw = GetLabelsWidth(g, height, ds);
					m_colw = lw;
					if (m_row > 1)
						lw *= m_rowser;
					else
						lw *= ds.Length;
				}
				Rectangle r = new Rectangle(0, 0, lw, height);
				r = m_ChartStyle.GetInnermostRect(r);
				// m_dx keeps the border and margin width so GetContentHeightHor can subtract it
				// from the width available for entries.
				m_dx = lw - r.Width;
				lw += lw-r.Width;
				if (lw > sz)
					sz = lw;
			}
			return sz;
		}

		/// <summary>
		/// Computes a size required to represent the content inside the rectangle.
		/// </summary>
		/// <param name="g">The <see cref="System.Drawing.Graphics"/> to be changed.</param> 
		/// <param name="width">Integer value that represents the available width.</param> 
		/// <returns>Integer value that represents the required content height.</returns> 
		protected override int GetContentHeight(Graphics g, int width)
		{
			if (GetEffectiveOrientation() == LabelPosition.Left)
				return GetContentHeightHor(g, width);
			return GetContentHeightVert(g, width);
		}

		/// <summary>
		/// Computes the legend height based on the available width.
		/// </summary>
		/// <param name="g">The <see cref="System.Drawing.Graphics"/> to be changed.</param> 
		/// <param name="width">Integer value that represents the available width.</param> 
		/// <returns>Integer value that represents the required height.</returns> 
		protected virtual int GetContentHeightVert(Graphics g, int width)
		{
			ClearSeriesInfo();
			int sz = base.GetContentHeight(g, width);
			IChartSeriesInfo info = GetSeriesInfo();
			// m_hh is the header height: the base content, plus one text line when Text is set;
			// the column fitting in GetContentWidthVert relies on it.
			m_hh = sz;
			if (info!=null && info.Count>0)
			{
				if (Text != null && Text.Length > 0) 
					sz += m_ChartStyle.GetContentHeight(g, width, "Ag", null);
				m_hh = sz;
				if (this.layoutOrientation == LabelPosition.Center)
					sz += m_rowh;
				else
				{
					string[] ds = info.GetLabels();
					m_rowh  = GetMaxLabelHeight(g, width, ds);
					m_rowh = AdjustRowHeight(m_rowh);
					// With several columns the height covers one column of m_colser entries;
					// otherwise it covers every label.
					if (m_col > 1)
						sz += m_rowh * m_colser;
					else
						sz += m_rowh * ds.Length;
				}
			}
			return sz;

		}

		/// <summary>
		/// Computes the legend height based on the available width.
		/// </summary>
		/// <param name="g">The <see cref="System.Drawing.Graphics"/> to be changed.</param> 
		/// <param name="width">Integer value that represents the available width.</param> 
		/// <returns>Integer value that represents the required height.</returns> 
		protected int GetContentHeightHor(Graphics g, int width)
		{
			ClearSeriesInfo();
			int sz = 0;
			m_row = 1;
			m_rowser = 0;
			// An unbounded width gives the width of one single row holding every entry, and sets
			// m_colw and m_dx.
			int rw = GetContentWidthHor(g, 100000);
			if (m_compass==CompassEnum.East || m_compass==CompassEnum.West)
				width = NumericHelpers.ShiftRightOne(width);
			int rh = base.GetContentHeight(g, width);
			IChartSeriesInfo info = GetSeriesInfo();
			if (info!=null && info.Count>0)
			{
				string[] ds = info.GetLabels();
				int lw;
				// Right flow lays labels out by their own widths, each plus the image width, and
				// starts a new row when the running width passes the available width.
				if (this.layoutOrientation == LabelPosition.Right)
				{
					m_row = 1;
					m_colw = lw = 0;
					rw = 0;
					m_imageWidth = GetImageWidth(g, 10000);
					for(int i=0; i<ds.Length; i++)
					{
						int rwr = m_ChartStyle.GetContentWidth(g, 10000, ds[i], null) + m_imageWidth;
						rw += rwr;
						if (rw > width)
						{
							m_row++;
							rw = rwr;
						}
						if (rw > m_colw) m_colw = rw;
					}
				}
				else
				{
					if (rw > width && width>0)
					{
						// Rows needed, rounded up by adding one; for example 900 total in 400
						// gives 900 / 400 + 1 = 3.
						m_row = NumericHelpers.Divide(rw, width) + 1;
						if (m_colw != 0)
						{
							// sz is reused here as the number of entries that fit in one row, not
							// as a size.
							sz = NumericHelpers.Divide(width - m_dx, m_colw);
							if (sz < 1) sz = 1;
						}
					}
					m_rowser = NumericHelpers.Divide(info.Count, m_row);
					if (sz == 0) sz = info.Count;
					// Same fitting as the vertical case: entries per row grow to the limit, then
					// rows are added, until all items are covered.
					while (true)
					{
						if (m_rowser > sz) m_rowser = sz;
						if (m_rowser < 1) m_rowser = 1;
						if (m_rowser * m_row >= info.Count) break;
						if (m_rowser < sz)
							m_rowser++;
						else
						{
							m_row++;
							m_rowser = NumericHelpers.Divide(info.Count, m_row);
						}
					}
				}
				if (m_row > info.Count) m_row = info.Count;
				// lw is reused here as one line of text height for the title.
				lw = m_ChartStyle.GetContentHeight(g, width, "Ag", null); 
				if (Text != null && Text.Length > 0) 
					rh += lw;
				m_rowh  = GetMaxLabelHeight(g, width, ds);
				// Derived legend types can adjust the row height, for example for larger images.
				m_rowh = AdjustRowHeight(m_rowh);
				rh += m_row * m_rowh;
			}
			return rh;
		}
		
		/// <summary>
		/// Takes into account legend type specific calculations.
		/// </summary>
		/// <param name="rh"> The height for number images.</param>
		/// <returns> The adjusted height.</returns>
		protected virtual int AdjustRowHeight(int rh)
		{
			return rh;
		}

		/// <summary>
		/// Computes the image width based on the available height.
		/// </summary>
		/// <param name="g"> The <see cref="Graphics"/> to be changed.</param> 
		/// <param name="height">Integer value that represents the available height.</param> 
		/// <returns>Integer value that represents the image width.</returns> 
		protected virtual int GetImageWidth(Graphics g, int height)
		{
			// The image slot is as wide as five digits in the current style.
			return m_ChartStyle.GetContentWidth(g, height, "00000", null);
		}

		/// <summary>
		/// Draws the legend image.
		/// </summary>
		/// <param name="g"> The <see cref="Graphics"/> to be changed.</param> 
		/// <param name="r"> The rectangle used for drawing.</param> 
		/// <param name="s"> The legend string.</param> 
		/// <param name="si"> The series index.</param> 
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)] 
		public virtual void DrawLegendImage(Graphics g, Rectangle r, string s, int si)
		{
		}

		/// <summary>
		/// Draws the chart legend, represented by the <see cref="baseChartLegend"/> class, in a specific rectangle.
		/// </summary>
		/// <param name="g">The <see cref="Graphics"/> to be changed.</param> 
		/// <param name="r">The <see cref="Rectangle"/> used to display.</param> 
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)] 
		public override void Draw(System.Drawing.Graphics g, System.Drawing.Rectangle r)
		{
			if (GetEffectiveOrientation() == LabelPosition.Left)
				DrawHor(g, r);
			else
				DrawVert(g, r);
		}

		/// <summary>
		/// Draws the vertical legend.
		/// </summary>
		/// <param name="g"> The <see cref="Graphics"/> to be changed.</param> 
		/// <param name="r"> The rectangle used for drawing.</param> 
		protected void DrawVert(System.Drawing.Graphics g, System.Drawing.Rectangle r)
		{

			ClearSeriesInfo();
			if (!m_visible)
				return;
			Rectangle rbnd = new Rectangle(m_location, m_size);
			if (!rbnd.IntersectsWith(r))
				return;
			m_ChartStyle.Draw(g, rbnd, m_text, m_ChartStyle.Image);
			IChartSeriesInfo info = GetSeriesInfo();
			if (info!=null && info.Count>0)
			{
				// Entry sizes fall back to a fresh measurement when no layout pass has set them.
				if (m_rowh == 0 || m_colw == 0)
				{
					string[] lbls = info.GetLabels();
					if (m_rowh == 0)
					{
						m_rowh = GetMaxLabelHeight(g, rbnd.Width, lbls);
						m_rowh = AdjustRowHeight(m_rowh);
					}
					if (m_colw == 0)
					{
						m_colw = GetLabelsWidth(g, rbnd.Height, lbls);
					}
				}
				rbnd = m_ChartStyle.GetInnermostRect(rbnd);
				Rectangle rx = rbnd;
				int dy = m_ChartStyle.GetContentHeight(g, rbnd.Width, m_text, null);
				if (Text != null && Text.Length > 0) 
					dy += m_ChartStyle.GetContentHeight(g, rbnd.Width, "Ag", null);
				rbnd.Y += dy;
				// With a default size set, entries per column come from the room left under the
				// header rather than from the earlier measurement.
				if (SizeDefault.Width > 0 && SizeDefault.Height > 0)
				{
					int h = rbnd.Height - dy;
					string[] lbls = info.GetLabels();
					m_rowh = GetMaxLabelHeight(g, rbnd.Width, lbls);
					m_rowh = AdjustRowHeight(m_rowh);
					m_colser = NumericHelpers.Divide(h, m_rowh);
					// Continuous legends hold one entry fewer per column.
					if (IsContinious) m_colser--;
					if (m_colser < 1) m_colser = 1;
					m_colw = GetLabelsWidth(g, rbnd.Height, lbls);
				}
				rbnd.Height = m_rowh;
				System.Drawing.Rectangle ri = rbnd;
				ri.Width = m_imageWidth;
				rbnd.X += m_imageWidth;
				rbnd.Width -= m_imageWidth;
				// Style changes during drawing are hidden from change notification, and the saved
				// flag and alignments are restored after the loop.
				bool flag = m_ignoreChanges;
				m_ignoreChanges = true;
				AlignHorzEnum rc = m_ChartStyle.TextHorizontalAlignment;
				m_ChartStyle.TextHorizontalAlignment = AlignHorzEnum.Near;
				AlignVertEnum ro = m_ChartStyle.TextVerticalAlignment;
				m_ChartStyle.TextVerticalAlignment = AlignVertEnum.Center;
				// Unique labels may carry extra data after a null character; only the part before
				// it is shown, while the whole string goes to DrawEntryLabel and DrawLegendImage.
				string[] su = info.GetLabelsUnique();
				Rectangle rrbnd = rbnd;
				int dn = 0;
				int indexSeries = 0;
				for (int i=0; i<su.Length; i++)
				{
					string str = su[i];
					string label = str;
					int pi = str.IndexOf('\0');
					if (pi >= 0)
						label = str.Substring(0, pi);
					if (this.layoutOrientation == LabelPosition.Center)
					{
						m_rowh = m_ChartStyle.GetContentHeight(g, m_size.Width, label, null);
						// In center flow a label that would pass the inner bottom starts a new
						// column at the top.
						if (rbnd.Top + m_rowh > rx.Bottom)
						{
							rrbnd.X += m_colw;
							rbnd = rrbnd;
							ri.X += m_colw;
							dn = 0;
						}
						rbnd.Height = m_rowh;
					}
					else
					{
						if (dn >= m_colser && m_colser != 0)
						{
							rrbnd.X += m_colw;
							rbnd = rrbnd;
							ri.X += m_colw;
							dn = 0;
						}
					}
					DrawEntryLabel(g, rbnd, label, str);
					dy = m_ChartStyle.GetContentHeight(g, rbnd.Width, label, null);
					ri.Y = rbnd.Y;
					ri.Height = m_rowh;
					DrawLegendImage(g, ri, str, indexSeries);
					rbnd.Y += m_rowh;
					// The hit rectangle of each entry is clipped at RightEdge.
					Rectangle si = new Rectangle(ri.X, ri.Y, m_colw, m_rowh);
					if (si.Right > RightEdge)
						si.Width -= si.Right - RightEdge;
					// Entry rectangles are stored in the series info so hit testing can find them.
					info.SetSeriesRect(indexSeries, si);
					indexSeries++;
					dn++;
				}

				m_ChartStyle.TextHorizontalAlignment = rc;
				m_ChartStyle.TextVerticalAlignment = ro;
				m_ignoreChanges = flag;
				// Info is kept after drawing so later calls reuse it until the next
				// ClearSeriesInfo.
				m_seriesInfo = info;
			}

		}
		/// <summary>
		/// Draws the horizontal legend.
		/// </summary>
		/// <param name="g"> The <see cref="Graphics"/> to be changed.</param> 
		/// <param name="r"> The rectangle used for drawing.</param> 
		protected void DrawHor(System.Drawing.Graphics g, System.Drawing.Rectangle r)
		{
			ClearSeriesInfo();
			if (!m_visible)
				return;
			Rectangle rbnd = new Rectangle(m_location, m_size);
			if (!rbnd.IntersectsWith(r))
				return;
			m_ChartStyle.Draw(g, rbnd, m_text, (Image)null);
			IChartSeriesInfo info = GetSeriesInfo();
			if (info!=null && info.Count>0)
			{
				if (m_rowh == 0 || m_colw == 0)
				{
					string[] lbls = info.GetLabels();
					if (m_rowh == 0)
					{
						m_rowh = GetMaxLabelHeight(g, rbnd.Width, lbls);
						m_rowh = AdjustRowHeight(m_rowh);
					}
					if (m_colw == 0)
					{
						m_colw = GetLabelsWidth(g, rbnd.Height, lbls);
					}
				}
				rbnd = m_ChartStyle.GetInnermostRect(rbnd);
				Rectangle rx = rbnd;
				int dy = m_ChartStyle.GetContentHeight(g, rbnd.Width, m_text, null);
				if (Text != null && Text.Length > 0) 
					dy += m_ChartStyle.GetContentHeight(g, rbnd.Width, "Ag", null);
				rbnd.Y += dy;
				if (SizeDefault.Width > 0 && SizeDefault.Height > 0)
				{
					string[] lbls = info.GetLabels();
					int w = rbnd.Width;
					m_colw = GetLabelsWidth(g, rbnd.Height, lbls);
					// With a default size set, entries per row come from the inner width divided
					// by the column width.
					m_rowser = NumericHelpers.Divide(w, m_colw);
					if (IsContinious)
						m_rowser--;
					if (m_rowser < 1) m_rowser = 1;
					m_rowh  = GetMaxLabelHeight(g, rbnd.Width, lbls);
					m_rowh = AdjustRowHeight(m_rowh);
				}
				rbnd.Height = m_rowh;
				System.Drawing.Rectangle ri = rbnd;
				ri.Width = m_imageWidth;
				rbnd.X += m_imageWidth;
				rbnd.Width -= m_imageWidth;
				bool flag = m_ignoreChanges;
				m_ignoreChanges = true;
				AlignHorzEnum rc = m_ChartStyle.TextHorizontalAlignment;
				m_ChartStyle.TextHorizontalAlignment = AlignHorzEnum.Near;
				AlignVertEnum ro = m_ChartStyle.TextVerticalAlignment;
				m_ChartStyle.TextVerticalAlignment = verticalAlign;
				string[] su = info.GetLabelsUnique();
				int indexSeries = 0;
				Rectangle rrbnd = rbnd;
				int dni = 0;
				for (int i=0; i<su.Length; i++)
				{
					string str = su[i];
					string label = str;
					int pi = str.IndexOf('\0');
					if (pi >= 0)
						label = str.Substring(0, pi);
					if (this.layoutOrientation == LabelPosition.Right)
					{
						m_colw = m_imageWidth + m_ChartStyle.GetContentWidth(g, m_size.Height, label, null);
						// In right flow an entry that would pass the inner right edge starts a new
						// row at the left.
						if (rbnd.Left + m_colw - m_imageWidth > rx.Right)
						{
							rrbnd.Y += m_rowh;
							rbnd = rrbnd;
							ri.Y += m_rowh;
							dni = 0;
						}
					}
					else
					{
						if (dni >= m_rowser && m_rowser != 0)
						{
							rrbnd.Y += m_rowh;
							rbnd = rrbnd;
							ri.Y += m_rowh;
							dni = 0;
						}
					}
					DrawEntryLabel(g, rbnd, label, str);
					dy = m_ChartStyle.GetContentHeight(g, rbnd.Width, label, null);
					ri.Y = rbnd.Y;
					// The image sits directly left of its label.
					ri.X = rbnd.X - ri.Width;
					ri.Height = m_rowh;
					DrawLegendImage(g, ri, str, indexSeries);
					rbnd.X += m_colw;
					rbnd.Width -= m_colw;
					info.SetSeriesRect(indexSeries, new Rectangle(ri.X, ri.Y, m_colw, dy));
					indexSeries++;
					dni++;
				}
				m_ChartStyle.TextHorizontalAlignment = rc;
				m_ChartStyle.TextVerticalAlignment = ro;
				m_ignoreChanges = flag;
				m_seriesInfo = info;
			}

		}

		/// <summary>
		/// Specifies flow of items in legend.
		/// </summary>
		[XmlAttribute]
		[DefaultValue(LabelPosition.Top)]
		internal LabelPosition Orientation
		{
			get { return layoutOrientation; }
			set { layoutOrientation = value; NotifyChanges(); }
		}

		internal LabelPosition GetEffectiveOrientation()
		{
			// Top flow depends on the side: entries stack in columns at east or west and run in
			// rows at north or south.
			if (layoutOrientation == LabelPosition.Top)
			{
				if (Compass == CompassEnum.East || Compass == CompassEnum.West)
					return LabelPosition.Bottom;
				else
					return LabelPosition.Left;
			}
			if (layoutOrientation == LabelPosition.Right)
				return LabelPosition.Left;

			if (layoutOrientation == LabelPosition.Center)
				return LabelPosition.Bottom;
			return layoutOrientation;
		}

		internal void CopyFrom(baseChartLegend source)
		{
			base.CopyFrom(source);
			this.layoutOrientation = source.layoutOrientation;
		}

		internal int GetMaxLabelHeight(Graphics g, int width, string[] labels)
		{
			int max = 0;
			foreach (string str in labels)
			{
				int h = this.m_ChartStyle.GetContentHeight(g, width, str, null);
				if (h > max)
					max = h;
			}
			return max;
		}

		internal int GetLabelsWidth(Graphics g, int height, string[] labels)
		{
			int max = 0;
			foreach (string str in labels)
			{
				int result = this.m_ChartStyle.GetContentWidth(g, height, str, null);
				if (result > max)
					max = result;
			}
			this.m_imageWidth = this.GetImageWidth(g, height);
			max = max + this.m_imageWidth;
			return max;
		}

		internal bool HasDefaultLocation()
		{
			// A negative coordinate in LocationDefault means no default location is set.
			return this.LocationDefault.X >= 0 && this.LocationDefault.Y >= 0;
		}

		/// <summary>
		/// Gets a value indicating whether the legend items will be drawn one after the other without spaces.
		/// </summary>
		virtual protected bool IsContinious
		{
			get { return false; }
		}

		/// <summary>
		/// Draws the entry label in the chart legend.
		/// </summary>
		/// <param name="g">The <see cref="Graphics"/> to be changed.</param> 
		/// <param name="r"> The rectangle used for drawing.</param> 
		/// <param name="s"> The legend string.</param> 
		/// <param name="su"> The resulting text.</param> 
		virtual protected void DrawEntryLabel(Graphics g, Rectangle r, string s, string su)
		{
			m_ChartStyle.DrawContent(g, r, s, null);
		}
	}

	#region baseChartRectEventArgs
	/// <summary>
	/// Provides data for events related to a <see cref="baseChartRect"/> object.
	/// </summary>
	public class baseChartRectEventArgs : System.EventArgs
	{
		/// <summary>
		/// The <see cref="baseChartRect"/> object that is specified in the <see cref="baseChartRectEventArgs"/> constructor.
		/// </summary>
		public readonly baseChartRect rect;

		/// <summary>
		/// Initializes a new instance of the <see cref="baseChartRectEventArgs"/> class.
		/// </summary>
		/// <param name="l">The <see cref="baseChartRect"/> object that represents the value used to initialize
		/// the <see cref="C1.Win.C1Chart3DBase.baseChartRect"/> object.</param>
		public baseChartRectEventArgs(baseChartRect l)
		{
			this.rect = l;
		}
	}
	#endregion
}
