/*
 * Positions a chart area inside a given rectangle when it is placed automatically. AutoPosition
 * scales positive default sizes and locations by DrawFactor, and fills any negative default from
 * the bounds, inset by a computed margin.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using C1.Win.C1Chart3D;
using C1.Util.Styles;

namespace C1.Win.C1Chart3DBase
{
    [TypeConverter(typeof(c1ChartTypeConverter))]
    public abstract class baseChartArea : baseChartRect
    {
        /// <summary>
        /// Sets the style's vertical text alignment to top, anchors the area to the West and makes
        /// it visible. It also marks the chart style as the default style.
        /// </summary>
        internal baseChartArea(baseChartStyle a, iChartRect b) 
            : base(a, b)
        {
            if (this.Style2 != null)
                this.Style2.TextVerticalAlignment = C1.Util.Styles.AlignVertEnum.Top;
            
            m_compass = CompassEnum.West;
            m_visible = true;
            this.HitIndex = 5;
            if (m_ChartStyle != null)
                m_ChartStyle.setAsDefaultStyle();
        }
        
        /// <summary>
        /// Returns the style that AddStyle yields for the given name, from the context of this
        /// area's style node, with that node passed along.
        /// </summary>
        internal Style2 GetStyleEntry(string name)
        {
            return m_ChartStyle.GetStyleNode().GetContext().AddStyle(name, m_ChartStyle.GetStyleNode());
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override void AutoPosition(Graphics g, Rectangle r)
        {
            int w = this.SizeDefault.Width;
            int h = this.SizeDefault.Height;
            int l = this.LocationDefault.X;
            int t = this.LocationDefault.Y;

            // Only positive defaults are scaled; a zero stays zero and a negative value means
            // automatic and is resolved below.
            if (l > 0)
                l = (int)(l * this.DrawFactor.Width);
            
            if (w > 0)
                w = (int)(w * this.DrawFactor.Width);
            
            if (t > 0)
                t = (int)(t * this.DrawFactor.Height);
            
            if (h > 0)
                h = (int)(h * this.DrawFactor.Height);

            int m = this.ComputeMargin(r.Width, r.Height);
            
            // A negative size fills the bounds less a margin on each side. For example, with r =
            // (10, 20, 400, 300) and a margin of 5, the width becomes 390 and the height 290.
            if (w < 0 || h < 0)
            {
                if (w < 0)
                    w = r.Width - 2 * m;
                
                if (h < 0)
                    h = r.Height - 2 * m;
            }
            
            // A negative location sits one margin inside the bounds. With the same r, the left
            // becomes 15 and the top 25.
            if (l < 0 || t < 0)
            {
                if (l < 0)
                    l = r.Left + m;
                
                if (t < 0)
                    t = r.Top + m;
            }
            
            
            m_location.X = l;
            m_location.Y = t;
            
            m_size.Width = w;
            m_size.Height = h;            
        }
    }
}
