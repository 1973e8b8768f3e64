/*
 * Holds two chart style classes and an event-args class. baseChartFont keeps font attributes as
 * separate editable fields and rebuilds a Font only when it is next read after a change.
 * baseChartLegend measures and draws the legend: its layout arranges entries in vertical columns
 * or horizontal rows, and Auto picks between them from the compass side. The GetContentWidth and
 * GetContentHeight passes store counts and sizes in the m_col, m_row, m_colw, m_rowh and related
 * fields. Draw then reads those fields to place each entry's image and label and reports each
 * entry's rectangle through SetSeriesRect. Because the measuring methods call each other and share
 * these fields, their call order decides the values the drawing uses.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Permissions;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;

namespace C1.Win.C1ChartBase
{
#pragma warning disable 1591

    /// <summary>
    /// Each setter changes one field and clears m_font. The Font getter then rebuilds m_font from
    /// the fields on the next read.
    /// </summary>
    [TypeConverterAttribute(typeof(c1ChartTypeConverter))]
    public class baseChartFont
    {
        private Font m_font;
        private FontFamily m_name;
        private bool m_bold = false;
        private bool m_italic = false;
        private bool m_underline = false;
        private bool m_strikeout = false;
        private float m_size;
        private GraphicsUnit m_graphics;

        /// <summary>
        /// Copies every attribute out of f and keeps f itself as the cached Font, so reading Font
        /// straight away returns that same instance without a rebuild. A null f throws on the first
        /// member access.
        /// </summary>
        private void InitFontFamily(Font f)
        {
            m_bold = f.Bold;
            m_italic = f.Italic;
            m_underline = f.Underline;
            m_strikeout = f.Strikeout;
            m_size = f.Size;
            m_graphics = f.Unit;
            m_name = f.FontFamily;
            m_font = f;
        }
        private void SetDefault()
        {
            // The starting font is Control.DefaultFont.
            InitFontFamily(System.Windows.Forms.Control.DefaultFont);
        }
        public baseChartFont()
        {
            SetDefault();
        }
        public baseChartFont(Font font)
        {
            InitFontFamily(font);
        }
        /// <summary>
        /// ORs in one FontStyle flag for each set field; for example, Bold and Underline set give
        /// Bold | Underline. The new Font is built from family, size and style only.
        /// </summary>
        private void UpdateFont()
        {
            FontStyle fs = FontStyle.Regular;
            if (m_bold)
                fs = fs | FontStyle.Bold;
            if (m_italic)
                fs = fs | FontStyle.Italic;
            if (m_underline)
                fs = fs | FontStyle.Underline;
            if (m_strikeout)
                fs = fs | FontStyle.Strikeout;

            m_font = new Font(m_name, m_size, fs);
        }
        /// <summary>
        /// Rebuilds lazily, so several property changes in a row cost a single new Font.
        /// </summary>
        public Font Font
        {
            get
            {
                if (m_font == null)
                    UpdateFont();
                return m_font;
            }
            set { InitFontFamily(value); }
        }
        public string Name
        {
            get { return m_name.Name; }
            // A new FontFamily is created only when the name differs, but the cache is cleared
            // either way. A name the FontFamily constructor cannot resolve makes it throw
            // ArgumentException.
            set
            {
                if( m_name.Name != value )
                    m_name = new FontFamily( value );
                m_font = null;
            }
        }
        public bool Bold
        {
            get { return m_bold; }
            set { m_bold = value; m_font = null; }
        }
        public bool Italic
        {
            get { return m_italic; }
            set { m_italic = value; m_font = null; }
        }
        public bool Underline
        {
            get { return m_underline; }
            set { m_underline = value; m_font = null; }
        }
        public bool Strikeout
        {
            get { return m_strikeout; }
            set { m_strikeout = value; m_font = null; }
        }
        public float Size
        {
            get { return m_size; }
            // There is no range check here. A size the Font constructor rejects (zero or negative)
            // only fails the next time Font is read.
            set { m_size = value; m_font = null; }
        }
    }

    ////////////////////////////////////////////////////////////////////////////
    // Chart Legend ////////////////////////////////////////////////////////////
    ////////////////////////////////////////////////////////////////////////////

    [TypeConverterAttribute(typeof(c1ChartTypeConverter))]
    public class baseChartLegend : baseChartRect
    {

        /// <summary>
        /// Holds the series data the layout and drawing read through GetSeriesInfo. Each measuring
        /// and drawing pass clears it first, and the draw methods store back the object they used.
        /// </summary>
        protected internal IChartSeriesInfo m_seriesInfo = null;

        /// <summary>
        /// Used by DrawHor as the text vertical alignment; DrawVert always centres instead.
        /// </summary>
        internal C1.Util.Styles.AlignVertEnum verticalAlign = C1.Util.Styles.AlignVertEnum.Center;

        /// <summary>
        /// Number of columns in a vertical layout, starting at 1.
        /// </summary>
        protected internal int m_col = 1;
        /// <summary>
        /// Width of one entry, image included. In the HorizontalNonUniform measuring pass it holds
        /// the widest row's total width instead.
        /// </summary>
        protected internal int m_colw;
        /// <summary>
        /// Number of entries per column in a vertical layout.
        /// </summary>
        protected internal int m_colser;
        /// <summary>
        /// Height above the entries: the base content plus a title line when Text is set.
        /// </summary>
        protected internal int m_headerHeight;
        /// <summary>
        /// Number of rows in a horizontal layout, starting at 1.
        /// </summary>
        protected internal int m_row = 1;
        /// <summary>
        /// Height of one entry row. In the VerticalNonUniform measuring pass it holds the tallest
        /// column's total height instead.
        /// </summary>
        protected internal int m_rowh;
        /// <summary>
        /// Number of entries per row in a horizontal layout.
        /// </summary>
        protected internal int m_rowser;
        /// <summary>
        /// Width taken by the style's border and padding in the horizontal measure. It is
        /// subtracted from the available width when working out entries per row.
        /// </summary>
        protected internal int m_overflowDx;
        /// <summary>
        /// Width reserved for the image to the left of each label. It is set by MeasureMaxWidth and
        /// by the HorizontalNonUniform pass.
        /// </summary>
        protected internal int m_imageWidth;

        /// <summary>
        /// The layout as requested; GetLayout reduces it to Horizontal or Vertical for dispatch.
        /// </summary>
        internal LegendLayout layout;

        /// <summary>
        /// Turns off wrapping in the style node, places the legend at East and marks the style as
        /// the default one.
        /// </summary>
        public baseChartLegend( baseChartStyle c1Style, iChartRect ctrl )
            : base( c1Style, ctrl )
        {
            if( c1Style != null )
            {
                m_ChartStyle.GetStyleNode().SetAttribute(C1.Util.Styles.StyleAttributesEnum.Wrap, false);
            }
            m_compass = CompassEnum.East;
            hitIndex = 4;
            if( m_ChartStyle != null )
            {
                m_ChartStyle.setAsDefaultStyle( true );
            }
        }

        internal void ResetSeriesInfo()
        {
            ClearSeriesInfo();
        }
        /// <summary>
        /// In this class, clearing followed by GetSeriesInfo yields null. The content methods then
        /// add nothing beyond the base size, so an override must supply series data for any entries
        /// to appear.
        /// </summary>
        protected virtual void ClearSeriesInfo()
        {
            m_seriesInfo = null;
        }
        protected virtual IChartSeriesInfo GetSeriesInfo()
        {
            return m_seriesInfo;
        }

        /// <summary>
        /// For a horizontal layout, height is measured first because GetContentHeightHor sets m_row
        /// and m_rowser, which GetContentWidthHor then multiplies by. For a vertical layout, width
        /// comes first because GetContentWidthVert sets m_col and m_colser, which
        /// GetContentHeightVert uses.
        /// </summary>
        protected override System.Drawing.Size GetContentSize(System.Drawing.Graphics g, System.Drawing.Size sz)
        {
            Size contentSize = new Size( -1, -1 );

            if( GetLayout() == LegendLayout.Horizontal )
            {
                contentSize.Height = GetContentHeight( g, sz.Width );
                contentSize.Width = GetContentWidth( g, sz.Height );
            }
            else
            {
                contentSize.Width = GetContentWidth( g, sz.Height );
                contentSize.Height = GetContentHeight( g, sz.Width );
            }

            return contentSize;
        }
        protected override int GetContentWidth(Graphics g, int height)
        {
            if (GetLayout() == LegendLayout.Horizontal)
                return GetContentWidthHor(g, height);
            else
                return GetContentWidthVert(g, height);
        }
        /// <summary>
        /// Works out how many columns the entries need within height, and returns the width of that
        /// many columns or the base width, whichever is larger. Along the way it sets m_col,
        /// m_colser, m_colw and, in the non-uniform case, m_rowh.
        /// </summary>
        protected int GetContentWidthVert(Graphics g, int height)
        {
            ClearSeriesInfo();

			int outWidth = base.GetContentWidth( g, height );

            IChartSeriesInfo seriesInfo = GetSeriesInfo();

            if( seriesInfo != null && seriesInfo.Count > 0 )
            {
                int s = 0;
                m_col = 1;

                // A width of 100000 stands in for unlimited space, and m_col was just set to 1, so
                // this is the header plus every entry in one column. It also refreshes
                // m_headerHeight and m_rowh, which are used below.
                int outHeight = GetContentHeightVert(g, 100000);
                // A legend at North or South gets only half the height.
                if( m_compass == CompassEnum.North || m_compass == CompassEnum.South )
                {
                    height = ChartMath.Halve( height );
                }

                string[] labels = seriesInfo.GetLabels();
                int w;
                System.Drawing.Rectangle r2;

                // Stacks entries by their own heights and starts a new column when the running
                // total passes height. For heights 20, 20, 20 and height 50: 20, then 40, then 60
                // > 50 starts column 2 at 20, giving m_col = 2 and m_rowh = 40.
                if( layout == LegendLayout.VerticalNonUniform )
                {
                    m_col = 1;
                    m_rowh = 0;
                    outHeight = 0;
                    for (int i = 0; i < labels.Length; i++)
                    {
                        int itemHeight = m_ChartStyle.GetContentHeight(g, 10000, labels[i]);
                        outHeight += itemHeight;
                        if (outHeight > height)
                        {
                            m_col++;
                            outHeight = itemHeight;
                        }
                        if (outHeight > m_rowh)
                            m_rowh = outHeight;
                    }
                }
                else
                {
                    // When the single column is too tall, the column count comes from the height
                    // without the header, divided by the space per column. s is how many rows fit
                    // under the header at m_rowh each, with at least one.
                    if (outHeight > height)
                    {
						if( height > m_headerHeight)
						{
							m_col = ChartMath.IntegerDivide( outHeight - m_headerHeight, height - m_headerHeight ) + 1;
						}
						else
						{
							// If the header alone fills the height, one column per entry is
							// assumed.
							m_col = seriesInfo.Count;
						}
						
						if( m_rowh != 0 )
                        {
                            s = ChartMath.IntegerDivide( height - m_headerHeight, m_rowh );
                            if( s < 1 )
                            {
                                s = 1;
                            }
                        }
                    }

                    m_colser = ChartMath.IntegerDivide( seriesInfo.Count, m_col );

                    // An s of 0 means no per-column limit (everything fitted, or no row height is
                    // known), so all entries may share a column.
                    if( s == 0 )
                    {
                        s = seriesInfo.Count;
                    }
					
                    // Raises the entries per column up to s, then adds a column and recomputes,
                    // until m_col columns of m_colser entries hold every entry. Example with 7
                    // entries, s = 4, m_col = 2 and m_colser = 3: 3 × 2 < 7, so m_colser becomes
                    // 4, and 4 × 2 ≥ 7 ends the loop.
                    while( true )
                    {
                        if( m_colser > s )
                        {
                            m_colser = s;
                        }
                        if( m_colser < 1 )
                        {
                            m_colser = 1;
                        }
                        if( m_colser * m_col >= seriesInfo.Count )
                        {
                            break;
                        }

                        if( m_colser < s )
                        {
                            m_colser++;
                        }
                        else
                        {
                            m_col++;
                            m_colser = ChartMath.IntegerDivide( seriesInfo.Count, m_col );
                        }
                    }
                    // Drops a column that would be left empty. For example, 6 entries with
                    // m_colser 3 and m_col 3 give 3 × 2 = 6, which already covers all entries, so
                    // m_col becomes 2.
                    if( m_colser * ( m_col - 1 ) >= seriesInfo.Count )
                    {
                        m_col--;
                    }
                }

                if( m_col > seriesInfo.Count )
                {
                    m_col = seriesInfo.Count;
                }
                // The widest label plus the image width becomes the column width.
                w = MeasureMaxWidth( g, height, labels );
                m_colw = w;
                if( m_col > 1 )
                {
                    w *= m_col;
                }
                // The difference between the outer and inner rectangle is what the style's border
                // and padding take, and adding it grows w to an outer width. For example, w 120
                // with an inner width of 110 becomes 130.
                r2 = new Rectangle( 0, 0, w, height );
                r2 = m_ChartStyle.GetInnermostRect( r2 );
                w += w - r2.Width;

                if( w > outWidth )
                {
                    outWidth = w;
                }
            }

            return outWidth;
        }
        /// <summary>
        /// Returns m_colw times the entries per row: m_rowser when there are several rows,
        /// otherwise all labels. This relies on m_row and m_rowser from GetContentHeightHor. The
        /// non-uniform case reuses m_colw, which there already holds the widest row.
        /// </summary>
        protected virtual int GetContentWidthHor(Graphics g, int height)
        {
            ClearSeriesInfo();

            int outWidth = base.GetContentWidth( g, height );

            IChartSeriesInfo seriesInfo = GetSeriesInfo();

            if( seriesInfo != null && seriesInfo.Count > 0 )
            {
                int w;
                System.Drawing.Rectangle r2;

                if( layout == LegendLayout.HorizontalNonUniform )
                {
                    w = m_colw;
                }
                else
                {
                    string[] labels = seriesInfo.GetLabels();
                    w = MeasureMaxWidth( g, height, labels );
                    m_colw = w;
                    if( m_row > 1 )
                    {
                        w *= m_rowser;
                    }
                    else
                    {
                        w *= labels.Length;
                    }
                }

                r2 = new Rectangle( 0, 0, w, height );
                r2 = m_ChartStyle.GetInnermostRect( r2 );
                // Remembered so GetContentHeightHor can subtract the border width before dividing
                // the row space by m_colw.
                m_overflowDx = w - r2.Width;
                w += w - r2.Width;

                if( w > outWidth )
                {
                    outWidth = w;
                }
            }

            return outWidth;
        }
        protected override int GetContentHeight(Graphics g, int width)
        {
            if (GetLayout() == LegendLayout.Horizontal)
                return GetContentHeightHor(g, width);
            else
                return GetContentHeightVert(g, width);
        }
        /// <summary>
        /// Returns the header plus the entries. With uniform rows, that is m_rowh times the entries
        /// per column (m_colser when there are several columns, otherwise all labels). In the
        /// non-uniform case it is m_rowh alone, which there is the tallest column's total.
        /// </summary>
        protected virtual int GetContentHeightVert(Graphics g, int width)
        {
            ClearSeriesInfo();

            int outHeight = base.GetContentHeight(g, width);

            IChartSeriesInfo seriesInfo = GetSeriesInfo();

            m_headerHeight = outHeight;

            if( seriesInfo != null && seriesInfo.Count > 0 )
            {
                if (Text != null && Text.Length > 0)
                    outHeight += m_ChartStyle.GetContentHeight(g, width, "Ag");

                m_headerHeight = outHeight;

                if( layout == LegendLayout.VerticalNonUniform )
                {
                    outHeight += m_rowh;
                }
                else
                {
                    string[] labels = seriesInfo.GetLabels();
                    m_rowh = MeasureMaxHeight( g, width, labels );
                    if( m_col > 1 )
                    {
                        outHeight += m_rowh * m_colser;
                    }
                    else
                    {
                        outHeight += m_rowh * labels.Length;
                    }
                }
            }

            return outHeight;
        }
        /// <summary>
        /// Resets the row counts, then measures the single-row width with
        /// GetContentWidthHor(100000). With m_row = 1, that multiplies m_colw by every label and
        /// sets m_colw and m_overflowDx. From that width it picks the rows and entries per row in
        /// the same way as GetContentWidthVert. It returns the header plus m_row rows of m_rowh.
        /// </summary>
        protected int GetContentHeightHor(Graphics g, int width)
        {
            ClearSeriesInfo();

            int s = 0;
            m_row = 1;
            m_rowser = 0;

            int w = GetContentWidthHor(g, 100000);
            // A legend at East or West gets only half the width.
            if (m_compass == CompassEnum.East || m_compass == CompassEnum.West)
                width = ChartMath.Halve(width);

            int outHeight = base.GetContentHeight(g, width);

            IChartSeriesInfo seriesInfo = GetSeriesInfo();

            if( seriesInfo != null && seriesInfo.Count > 0 )
            {
                string[] labels = seriesInfo.GetLabels();

                // Wraps entries into rows by their own widths (label plus image). For widths 60,
                // 60, 60 and a width of 150: 60, then 120, then 180 > 150 starts row 2 at 60,
                // giving m_row = 2 and m_colw = 120.
                if( layout == LegendLayout.HorizontalNonUniform )
                {
                    m_row = 1;
                    m_colw = 0;
                    w = 0;
                    m_imageWidth = GetImageWidth(g, 10000);
                    for( int i = 0; i < labels.Length; i++ )
                    {
                        int sw = m_ChartStyle.GetContentWidth( g, 10000, labels[i], null ) + m_imageWidth;
                        w += sw;
                        if( w > width )
                        {
                            m_row++;
                            w = sw;
                        }
                        if( w > m_colw )
                        {
                            m_colw = w;
                        }
                    }
                }
                else
                {
                    // The width > 0 test keeps a zero width out of the division. s is how many
                    // entries fit in a row once m_overflowDx is taken off, with at least one.
                    if( w > width && width > 0)
                    {
                        m_row = ChartMath.IntegerDivide( w, width ) + 1;
                        if( m_colw != 0 )
                        {
                            s = ChartMath.IntegerDivide( width - m_overflowDx, m_colw );
                            if( s < 1 )
                            {
                                s = 1;
                            }
                        }
                    }

                    m_rowser = ChartMath.IntegerDivide( seriesInfo.Count, m_row );

                    if( s == 0 )
                    {
                        s = seriesInfo.Count;
                    }
                    // Same search as the vertical loop: entries per row grow up to s, then a row
                    // is added, until m_row × m_rowser covers every entry.
                    while( true )
                    {
                        if( m_rowser > s )
                        {
                            m_rowser = s;
                        }
                        if( m_rowser < 1 )
                        {
                            m_rowser = 1;
                        }
                        if( m_rowser * m_row >= seriesInfo.Count )
                        {
                            break;
                        }
                        if( m_rowser < s )
                        {
                            m_rowser++;
                        }
                        else
                        {
                            m_row++;
                            m_rowser = ChartMath.IntegerDivide( seriesInfo.Count, m_row );
                        }
                    }
                }

                if( m_row > seriesInfo.Count )
                {
                    m_row = seriesInfo.Count;
                }

                int lh = m_ChartStyle.GetContentHeight(g, width, "Ag");
                if( Text != null && Text.Length > 0 )
                    outHeight += lh;

                m_rowh = MeasureMaxHeight( g, width, labels );
                // The entry height passes through the AdjustRowHeight hook before the rows are
                // summed.
                m_rowh = AdjustRowHeight(m_rowh);

                outHeight += m_row * m_rowh;
            }

            return outHeight;
        }

        /// <summary>
        /// Hook for derived classes to change the measured entry height; here it is returned
        /// unchanged.
        /// </summary>
        protected virtual int AdjustRowHeight(int rh)
        {
            return rh;
        }

        /// <summary>
        /// The image cell is as wide as a five-digit sample string in the legend style.
        /// </summary>
        protected virtual int GetImageWidth(Graphics g, int height)
        {
            return m_ChartStyle.GetContentWidth(g, height, "00000");
        }
        /// <summary>
        /// Empty here. It is called once per entry with the image cell, the full label and the
        /// entry index.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void DrawLegendImage(Graphics g, Rectangle r, string s, int si)
        {
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override void Draw(Graphics g, Rectangle r)
        {
            if (GetLayout() == LegendLayout.Horizontal)
                DrawHor(g, r);
            else
                DrawVert(g, r);
        }

        /// <summary>
        /// Draws the style box and text, then the entries top to bottom in columns m_colw apart.
        /// Each entry is an image cell m_imageWidth wide with the label to its right, and its
        /// rectangle is stored through SetSeriesRect. It uses the sizes from the measuring pass and
        /// measures them here only when they are zero.
        /// </summary>
        protected void DrawVert(Graphics g, Rectangle r)
        {
            ClearSeriesInfo();

            if (m_visible)
            {
                Rectangle outerRect = new Rectangle(m_location, m_size);

                if (outerRect.IntersectsWith(r))
                {
                    m_ChartStyle.Draw( g, outerRect, m_text, m_ChartStyle.Image);

                    IChartSeriesInfo seriesInfo = GetSeriesInfo();
                    if( seriesInfo != null && seriesInfo.Count > 0 )
                    {
                        // This fallback covers a Draw that runs without a measuring pass before
                        // it.
                        if( m_rowh == 0 || m_colw == 0 )
                        {
                            string[] labels = seriesInfo.GetLabels();
                            if( m_rowh == 0 )
                            {
                                m_rowh = MeasureMaxHeight( g, outerRect.Width, labels );
                                m_rowh = AdjustRowHeight( m_rowh );
                            }
                            if( m_colw == 0 )
                            {
                                m_colw = MeasureMaxWidth( g, outerRect.Height, labels );
                            }
                        }

                        Rectangle r2;
                        // cr keeps the inner bounds for the non-uniform column-break test.
                        outerRect = m_ChartStyle.GetInnermostRect(outerRect);
                        Rectangle cr = outerRect;

                        // th is the height of the title block, which the entries start below.
                        int th = m_ChartStyle.GetContentHeight(g, outerRect.Width, m_text);
                        if (Text != null && Text.Length > 0)
                            th += m_ChartStyle.GetContentHeight(g, outerRect.Width, "Ag");

                        outerRect.Y += th;

                        // with a fixed size, recompute the layout for the available space.
                        if ((SizeDefault.Width > 0) && (SizeDefault.Height > 0))
                        {
                            // For a fixed legend size, m_colser becomes how many rows of m_rowh
                            // fit in gh. It is one fewer when IsContinious is true, and never
                            // below one.
                            int gh = outerRect.Height - th;
                            string[] labels = seriesInfo.GetLabels();
                            m_rowh = MeasureMaxHeight(g, outerRect.Width, labels);
                            m_rowh = AdjustRowHeight(m_rowh);
                            m_colser = ChartMath.IntegerDivide(gh, m_rowh);
                            if (IsContinious == true)
                                m_colser -= 1;
                            if( m_colser < 1 )
                            {
                                m_colser = 1;
                            }
                            m_colw = MeasureMaxWidth(g, outerRect.Height, labels);
                        }

                        // From here outerRect is the current label cell and r2 the image cell to
                        // its left.
                        outerRect.Height = m_rowh;
                        r2 = outerRect;
                        r2.Width = m_imageWidth;
                        outerRect.X += m_imageWidth;
                        outerRect.Width -= m_imageWidth;

                        // Raised for the loop and put back to its previous value afterwards,
                        // bracketing the temporary alignment changes below.
                        bool ignoreChanges = m_ignoreChanges;
                        m_ignoreChanges = true;

                        var oldHorz = m_ChartStyle.HorizontalAlignment;
                        m_ChartStyle.HorizontalAlignment = C1.Util.Styles.AlignHorzEnum.Near;
                        var oldVert = m_ChartStyle.TextVerticalAlignment;
                        m_ChartStyle.TextVerticalAlignment = C1.Util.Styles.AlignVertEnum.Center;

                        // A label may carry extra text after a '\0'. Only the part before it is
                        // drawn as text, but the whole string goes to DrawEntryLabel and
                        // DrawLegendImage.
                        string[] uniqueLabels = seriesInfo.GetLabelsUnique();
                        Rectangle start = outerRect;
                        int curRow = 0;
                        int series = 0;

                        foreach( string str in uniqueLabels )
                        {
                            string s2 = str;
                            int j = str.IndexOf( '\0' );
                            if( j >= 0 )
                            {
                                s2 = str.Substring(0, j);
                            }

                            if (layout == LegendLayout.VerticalNonUniform)
                            {
                                m_rowh = m_ChartStyle.GetContentHeight(g, m_size.Width, s2);

                                // A new column starts when this entry would pass the inner bottom
                                // edge.
                                if( outerRect.Top + m_rowh > cr.Bottom )
                                {
                                    start.X += m_colw;
                                    outerRect = start;
                                    r2.X += m_colw;
                                    curRow = 0;
                                }

                                outerRect.Height = m_rowh;
                            }
                            else
                            {
                                // A new column starts after m_colser entries. The m_colser != 0
                                // test stops an unset value from breaking after every entry.
                                if( ( curRow >= m_colser ) && ( m_colser != 0 ) )
                                {
                                    start.X += m_colw;
                                    outerRect = start;
                                    r2.X += m_colw;
                                    curRow = 0;
                                }
                            }

                            DrawEntryLabel(g, outerRect, s2, str);
                            th = m_ChartStyle.GetContentHeight(g, outerRect.Width, s2);

                            r2.Y = outerRect.Y;
                            r2.Height = m_rowh;
                            DrawLegendImage(g, r2, str, series);
                            outerRect.Y += m_rowh;
                            // The stored rectangle spans image and label (m_colw) and is trimmed
                            // so it ends at RightEdge.
                            Rectangle r3 = new Rectangle( r2.X, r2.Y, m_colw, m_rowh );
                            if (r3.Right > RightEdge)
                                r3.Width -= (r3.Right - RightEdge);

                            seriesInfo.SetSeriesRect(series, r3);
                            series++;
                            curRow++;
                        }

                        m_ChartStyle.HorizontalAlignment = oldHorz;
                        m_ChartStyle.TextVerticalAlignment = oldVert;

                        m_ignoreChanges = ignoreChanges;
                        // Stores back the series info cleared at the start, now holding the entry
                        // rectangles.
                        m_seriesInfo = seriesInfo;
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as DrawVert, but entries run left to right in rows m_rowh apart. The style box
        /// is drawn without an image, and label text uses verticalAlign.
        /// </summary>
        protected void DrawHor(Graphics g, Rectangle r)
        {
            ClearSeriesInfo();

            if (m_visible)
            {
                Rectangle outerRect = new Rectangle(m_location, m_size);

                if (outerRect.IntersectsWith(r))
                {
                    m_ChartStyle.Draw(g, outerRect, m_text, (Image)null);

                    IChartSeriesInfo seriesInfo = GetSeriesInfo();
                    if( seriesInfo != null && seriesInfo.Count > 0 )
                    {
                        if( m_rowh == 0 || m_colw == 0 )
                        {
                            string[] labels = seriesInfo.GetLabels();
                            if( m_rowh == 0 )
                            {
                                m_rowh = MeasureMaxHeight( g, outerRect.Width, labels );
                                m_rowh = AdjustRowHeight( m_rowh );
                            }
                            if( m_colw == 0 )
                            {
                                m_colw = MeasureMaxWidth( g, outerRect.Height, labels );
                            }
                        }

                        Rectangle r2;
                        outerRect = m_ChartStyle.GetInnermostRect(outerRect);
                        Rectangle cr = outerRect;

                        int th = m_ChartStyle.GetContentHeight(g, outerRect.Width, m_text);
                        if (Text != null && Text.Length > 0)
                            th += m_ChartStyle.GetContentHeight(g, outerRect.Width, "Ag");

                        outerRect.Y += th;

                        // with a fixed size, recompute the layout for the available space.
                        if ((SizeDefault.Width > 0) && (SizeDefault.Height > 0))
                        {
                            string[] labels = seriesInfo.GetLabels();
                            int gw = outerRect.Width;
                            m_colw = MeasureMaxWidth(g, outerRect.Height, labels);
                            // For a fixed legend size, entries per row come from the inner width
                            // divided by the column width, one fewer when IsContinious is true,
                            // and at least one.
                            m_rowser = ChartMath.IntegerDivide(gw, m_colw);
                            if (IsContinious == true)
                                m_rowser -= 1;
                            if (m_rowser < 1)
                            {
                                m_rowser = 1;
                            }
                            m_rowh = MeasureMaxHeight(g, outerRect.Width, labels);
                            m_rowh = AdjustRowHeight(m_rowh);
                        }

                        outerRect.Height = m_rowh;
                        r2 = outerRect;
                        r2.Width = m_imageWidth;
                        outerRect.X += m_imageWidth;
                        outerRect.Width -= m_imageWidth;

                        bool ignoreChanges = m_ignoreChanges;
                        m_ignoreChanges = true;

                        var oldHorz = m_ChartStyle.HorizontalAlignment;
                        m_ChartStyle.HorizontalAlignment = C1.Util.Styles.AlignHorzEnum.Near;
                        var oldVert = m_ChartStyle.TextVerticalAlignment;
                        m_ChartStyle.TextVerticalAlignment = verticalAlign;

                        string[] uniqueLabels = seriesInfo.GetLabelsUnique();
                        int currentX = 0;
                        Rectangle r1 = outerRect;
                        int curRow = 0;

                        foreach( string str in uniqueLabels )
                        {
                            string s = str;
                            int j = str.IndexOf( '\0' );
                            if( j >= 0 )
                            {
                                s = str.Substring(0, j);
                            }

                            if (layout == LegendLayout.HorizontalNonUniform)
                            {
                                // In the non-uniform case each entry gets its own width, image
                                // included.
                                m_colw = m_imageWidth + m_ChartStyle.GetContentWidth(g, m_size.Height, s);
                                // The entry wraps to a new row when its label would pass the inner
                                // right edge.
                                if( outerRect.Left + m_colw - m_imageWidth > cr.Right )
                                {
                                    r1.Y += m_rowh;
                                    outerRect = r1;
                                    r2.Y += m_rowh;
                                    curRow = 0;
                                }
                            }
                            else
                            {
                                // A new row starts after m_rowser entries; the zero test plays the
                                // same role as in DrawVert.
                                if( ( curRow >= m_rowser ) && ( m_rowser != 0 ) )
                                {
                                    r1.Y += m_rowh;
                                    outerRect = r1;
                                    r2.Y += m_rowh;
                                    curRow = 0;
                                }
                            }

                            DrawEntryLabel(g, outerRect, s, str);
                            th = m_ChartStyle.GetContentHeight(g, outerRect.Width, s);

                            r2.Y = outerRect.Y;
                            // The image cell is placed directly left of the label.
                            r2.X = outerRect.X - r2.Width;
                            r2.Height = m_rowh;
                            DrawLegendImage(g, r2, str, currentX);

                            outerRect.X += m_colw;
                            outerRect.Width -= m_colw;
                            // Unlike DrawVert, the stored height is the label's measured height
                            // rather than m_rowh, and it is not trimmed at RightEdge.
                            seriesInfo.SetSeriesRect(currentX, new Rectangle(r2.X, r2.Y, m_colw, th));
                            currentX++;
                            curRow++;
                        }

                        m_ChartStyle.HorizontalAlignment = oldHorz;
                        m_ChartStyle.TextVerticalAlignment = oldVert;

                        m_ignoreChanges = ignoreChanges;
                        m_seriesInfo = seriesInfo;
                    }
                }
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        [DefaultValue(LegendLayout.Auto)]
        internal LegendLayout Orientation
        {
            get
            {
                return layout;
            }
            set
            {
                layout = value;
                NotifyChanges();
            }
        }
        /// <summary>
        /// Reduces the stored layout to Horizontal or Vertical for dispatch. Auto picks Vertical
        /// for East or West and Horizontal otherwise, so the constructor's East default gives
        /// Vertical.
        /// </summary>
        internal LegendLayout GetLayout()
        {
            if (layout == LegendLayout.Auto)
            {
                if( Compass == CompassEnum.East || Compass == CompassEnum.West )
                    return LegendLayout.Vertical;
                else
                    return LegendLayout.Horizontal;
            }
            if (layout == LegendLayout.HorizontalNonUniform)
                return LegendLayout.Horizontal;
            if (layout == LegendLayout.VerticalNonUniform)
                return LegendLayout.Vertical;
            return layout;
        }
        /// <summary>
        /// Copies the base rectangle settings, then the requested layout.
        /// </summary>
        internal void CopyFrom( baseChartLegend baseChartLegend1 )
        {
            CopyFrom( (baseChartRect)baseChartLegend1 );
            layout = baseChartLegend1.layout;
        }

        /// <summary>
        /// Returns the tallest label at the given width, or 0 for an empty array.
        /// </summary>
        internal int MeasureMaxHeight( Graphics g, int width, string[] labels )
        {
            int h = 0;
            foreach (string s in labels)
            {
                int gs = m_ChartStyle.GetContentHeight(g, width, s);
                if (gs > h)
                    h = gs;
            }
            return h;
        }

        /// <summary>
        /// Returns the widest label plus the image width. As a side effect it sets m_imageWidth,
        /// which the draw methods use for the image cell.
        /// </summary>
        internal int MeasureMaxWidth( Graphics g, int width, string[] labels )
        {
            int w = 0;
            foreach (string s in labels)
            {
                int gs = m_ChartStyle.GetContentWidth(g, width, s);
                if (gs > w)
                    w = gs;
            }
            m_imageWidth = GetImageWidth( g, width );
            return w + m_imageWidth;
        }
        /// <summary>
        /// Returns false when either coordinate of LocationDefault is negative.
        /// </summary>
        internal bool HasValidLocation()
        {
            if( LocationDefault.X < 0 )
            {
                return false;
            }
            else if( LocationDefault.Y < 0 )
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// When true, the fixed-size layouts keep one fewer entry per column or row.
        /// </summary>
        protected virtual bool IsContinious
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// s is the display text drawn here. su is the full label, passed on for overrides.
        /// </summary>
        protected virtual void DrawEntryLabel(Graphics g, Rectangle r, String s, String su)
        {
            m_ChartStyle.DrawContent( g, r, s );
        }
    }

    ////////////////////////////////////////////////////////////////////////////
    // baseChartRectEventArgs //////////////////////////////////////////////////
    ////////////////////////////////////////////////////////////////////////////

    public class baseChartRectEventArgs : EventArgs
    {
        public readonly baseChartRect rect;
        public baseChartRectEventArgs( baseChartRect l )
        {
            rect = l;
        }
    }
}
#pragma warning restore 1591
