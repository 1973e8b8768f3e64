/*
 * A chart title that shows either plain text through its base class or rich text kept as an RTF
 * string. AppendText and AppendAlignedText add formatted runs by round-tripping the RTF through a
 * temporary RichTextBox. When rich text is present, GetContentSize and Draw measure it and render
 * it with a lazily created RtfRenderer. Dispose releases that renderer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using C1.Util.Styles;

namespace C1.Win.C1Chart3DBase
{
    [TypeConverter(typeof(c1ChartTypeConverter))]
    public class baseChartTitle : baseChartRect, IDisposable
    {
        /// <summary>
        /// Created on first use through m_TextBox, and released and cleared by Dispose.
        /// </summary>
        private RtfRenderer m_LabelText;
        /// <summary>
        /// The title's RTF. When it is empty, sizing and drawing fall back to the base class's
        /// plain-text path.
        /// </summary>
        private string m_rt = "";

        public baseChartTitle(baseChartStyle c1Style, iChartRect ctrl)
            : base(c1Style, ctrl)
        {
            m_compass = CompassEnum.East;
            m_visible = true;
        }

        public baseChartTitle(baseChartStyle c1Style, iChartRect ctrl, CompassEnum compass)
            : base(c1Style, ctrl)
        {
            m_compass = compass;
            m_visible = true;
        }
                
        /// <summary>
        /// Assigns the field directly, so copying does not raise NotifyChanges as the Rtf setter
        /// would.
        /// </summary>
        internal void CopyFrom(baseChartTitle bct)
        {
            base.CopyFrom(bct);
            this.m_rt = bct.m_rt;
        } 
       
        private RtfRenderer m_TextBox
        {
            get
            {
                if (m_LabelText == null)
                {
                    m_LabelText = new RtfRenderer();
                }
                return m_LabelText;
            }
        }
        
        /// <summary>
        /// The setter notifies listeners only when the value actually changes.
        /// </summary>
        internal string Rtf 
        { 
            get
            {
                return this.m_rt;
            }
            set
            {
                if (this.m_rt != value)
                {
                    this.m_rt = value;
                    NotifyChanges();
                }
            }
        }
        
        /// <summary>
        /// Loads the current RTF into a scratch RichTextBox and puts the caret at the end. It
        /// appends the text there with the given colour and font, then stores the regenerated RTF
        /// through the Rtf setter.
        /// </summary>
        internal void AppendText(string s, Color c, Font fnt)
        {   
            RichTextBox rtb = new RichTextBox();
            rtb.Rtf = this.m_rt;
            rtb.SelectionStart = rtb.TextLength;

            // The RTF colour table has no alpha channel. Transparent becomes black, and any other
            // partly transparent colour is made fully opaque.
            if (c == Color.Transparent)
                c = Color.Black;
            else if (c.A != 255)
                c = Color.FromArgb(255, c);            
            
            rtb.SelectionColor = c;
            rtb.SelectionFont = fnt;
            rtb.AppendText(s);

            Rtf = rtb.Rtf;
        }

        /// <summary>
        /// Works the same as AppendText, and also applies the given paragraph alignment to the
        /// appended run.
        /// </summary>
        internal void AppendAlignedText(string s, Color c, Font fnt, HorizontalAlignment align)
        {   
            RichTextBox rtb = new RichTextBox();
            rtb.Rtf = this.m_rt;
            rtb.SelectionStart = rtb.TextLength;

            if (c == Color.Transparent)
                c = Color.Black;
            else if (c.A != 255)
                c = Color.FromArgb(255, c);            
            
            rtb.SelectionColor = c;
            rtb.SelectionFont = fnt;
            rtb.SelectionAlignment = align;
            rtb.AppendText(s);

            Rtf = rtb.Rtf;
        }
        
        private bool HasRichText
        {
            get
            {                
				return this.m_rt != null && this.m_rt.Length > 0;
            }
        }
        
        protected override Size GetContentSize(Graphics g, Size rsz, string txt)
        {
            if (HasRichText)
            {
                Size szDefault = this.SizeDefault;
                
                int w = szDefault.Width;
                // With no default width, North and South titles take the full available width, and
                // the others take half of it.
                if (w <= 0)
                {
                    if (this.Compass == C1.Win.C1Chart3DBase.CompassEnum.North || this.Compass == C1.Win.C1Chart3DBase.CompassEnum.South)
                        w = rsz.Width;
                    else
                        w = rsz.Width / 2;
                }
                
                int h = szDefault.Height;
                // With no default height, the height is the rich text's measured height at width
                // w, plus the height the base class returns for no text. North and South titles
                // are capped at a third of the available height, and the others at the full
                // height. For example, with rsz = 600×300 and North, a measured height of 120 plus
                // 10 gives 130, which is capped to 100.
                if (h <= 0)
                {
                    m_TextBox.RtfText = this.m_rt;
                    SizeF efsz = (SizeF)base.GetContentSize(g, rsz, null);
                    h = m_TextBox.MeasureHeight(g, w) + (int)efsz.Height;
                    int maxHeight = rsz.Height;
                    if (this.Compass == C1.Win.C1Chart3DBase.CompassEnum.North || this.Compass == C1.Win.C1Chart3DBase.CompassEnum.South)
                    {
                        maxHeight = maxHeight / 3;
                    }
                    
                    if (h > maxHeight)
                        h = maxHeight;
                }
                
                return new Size(w, h);
            }
            
            return base.GetContentSize(g, rsz, txt);
        } 
        
        /// <summary>
        /// Rich text is drawn only when the title is visible, has a style and overlaps the clip
        /// rectangle r. The style draws the frame and background with no text, and the renderer
        /// then fills InnerBounds using the style's back colour.
        /// </summary>
        public override void Draw(Graphics g, Rectangle r)
        {
            if (HasRichText)
            {
                if (m_visible && m_ChartStyle != null)
                {
                    Rectangle rc = new Rectangle(m_location, m_size);
                    
                    if (rc.IntersectsWith(r))
                    {
                        m_ChartStyle.Draw(g, rc, null, null);
                        m_TextBox.RtfText = this.m_rt;
                        m_TextBox.Background = m_ChartStyle.BackColor;
                        Rectangle ioRc = InnerBounds;
                        m_TextBox.RenderMetafile(g, ioRc.X, ioRc.Y, ioRc.Width, ioRc.Height);
                        // The renderer's cache is cleared after every draw, and its RTF is
                        // assigned again on each call.
                        m_TextBox.ClearCache();
                    }                    
                }                
            }
            else
                base.Draw(g, r);
        }
        #region IDisposable Members

        /// <summary>
        /// Setting the field to null means a later use of m_TextBox creates a fresh renderer.
        /// </summary>
        public void Dispose()
        {
            if (m_LabelText != null)
            {
                m_LabelText.Dispose();
                m_LabelText = null;
            }
        }

        #endregion

    }
}
