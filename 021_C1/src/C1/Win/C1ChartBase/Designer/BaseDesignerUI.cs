/*
 * Supplies the base for an on-chart designer interface: it paints a status bar and toolbar tips
 * straight onto a chart, places dialogs beside the chart and answers hit tests. Every drawing and
 * coordinate helper goes through the Chart property, which prefers the control of the attached
 * ControlDesigner and falls back to m_basechart. The helpers are virtual, so a subclass can supply
 * other geometry. The nested ToolTipHelper runs its own timer: setting TipText restarts a 500 ms
 * wait, the tick draws the tip if the toolbar under the cursor still reports the same text, and a
 * later tick or text change erases it by invalidating the chart.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1ChartBase.Designer
{
    /// <summary>
    /// Provides methods to perform hit test in visual studio designer.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class BaseDesignerUI : System.IDisposable
    {
        protected const int PopupTime = 1000;

        internal class ToolTipHelper : System.IDisposable
        {
            private System.Windows.Forms.Timer m_timer;
            /// <summary>
            /// True while a tip is painted on the chart; the next tick or text change must erase it
            /// before doing anything else.
            /// </summary>
            private bool m_clientNotified = false;
            private BaseDesignerUI m_ui;
            private const int T1 = 500; // time to wait between states
            private const int T2 = 5000; // time to wait between states
            private baseChart m_basechart;
            public ToolTipHelper(BaseDesignerUI ui)
            {
                m_ui = ui;
                m_timer = new System.Windows.Forms.Timer();
                m_timer.Interval = BaseDesignerUI.ToolTipHelper.T1;
                m_timer.Tick += new EventHandler(timer_Tick);
            }
            private string m_text = "";
            public string TipText
            {
                get { return this.m_text; }
                set
                {
                    // Only a real change restarts the cycle, so assigning the same text leaves a
                    // shown tip and its 5000 ms countdown alone; a tip already shown is erased at
                    // once so stale text never stays on screen.
                    if (this.m_text != value)
                    {
                        m_timer.Stop();
                        this.m_text = value;
                        if (m_clientNotified)
                        {
                            m_clientNotified = false;
                            m_ui.InvalidateNotFireChanged();
                        }
                        m_timer.Interval = BaseDesignerUI.ToolTipHelper.T1;
                        m_timer.Start();
                    }
                }
            }
            /// <summary>
            /// Alternates two states. With no tip shown it polls every T1 ms, and keeps polling
            /// while the text under the cursor differs from TipText or is empty, because the timer
            /// is not stopped on that path. Once they match it draws the tip and waits T2 ms; the
            /// tick after that finds m_clientNotified set, repaints the chart to remove the tip and
            /// stops.
            /// </summary>
            private void timer_Tick(object sender, EventArgs e)
            {
                // The chart is looked up on each tick; with no chart the helper goes idle until
                // TipText changes again.
                m_basechart = m_ui.Chart;
                if (m_basechart == null)
                {
                    m_timer.Stop();
                    return;
                }
                if (m_clientNotified)
                {
                    m_ui.InvalidateNotFireChanged();
                    m_clientNotified = false;
                    m_timer.Stop();
                    return;
                }
                Point p = m_ui.GetCursorPosition();
                if (m_ui.GetToolTipText(p.X, p.Y) == this.m_text && this.m_text.Length > 0)
                {
                    m_clientNotified = true;

                    // The tip is drawn on a fresh graphics object rather than in a Paint handler,
                    // so it lasts only until the next repaint, and InvalidateNotFireChanged is
                    // what removes it.
                    Graphics gr = m_ui.CreateGraphics();
                    Font f = System.Windows.Forms.Control.DefaultFont;
                    // Puts the tip below the cursor position by three quarters of the cursor
                    // height; with a 32 px cursor it starts 24 px lower.
                    PointF offset = new PointF(p.X, p.Y + 3 * System.Windows.Forms.Cursor.Current.Size.Height / 4);

                    // draw client text in client coordinates
                    SizeF size = gr.MeasureString(this.m_text, f);

                    RectangleF rtt = new RectangleF(offset.X, offset.Y, size.Width, size.Height);
                    // Adds a 2 px margin on every side, so a 60 x 13 text gets a 64 x 17 box.
                    rtt.Inflate(2, 2);
                    // Without the web flag the chart's own Width and Height bound the tip; with it
                    // the virtual GetSize supplies the area. In both cases a box past the right
                    // edge moves left until its right side is 3 px inside (width 400 and Right 420
                    // give an offset of -23 and a Right of 397), and a box starting in the lower
                    // half moves up by six quarters of the cursor height, 48 px for a 32 px
                    // cursor.
                    if (!m_ui.m_isweb)
                    {
                        // if overlapping the client area, move left
                        if (rtt.Right + 1 > m_basechart.Width)
                            rtt.Offset(m_basechart.Width - rtt.Right - 3, 0);
                        // if overlapping the bottom part of the client area, move up
                        if (rtt.Top > m_basechart.Height / 2)
                            rtt.Offset(0, (-6 * System.Windows.Forms.Cursor.Current.Size.Height / 4));
                    }
                    else
                    {
                        Rectangle cc = new Rectangle(Point.Empty, m_ui.GetSize());
                        // if overlapping the client area, move left
                        if (rtt.Right + 1 > cc.Width)
                            rtt.Offset(cc.Width - rtt.Right - 3, 0);
                        // if overlapping the bottom part of the client area, move up
                        if (rtt.Top > cc.Height / 2)
                            rtt.Offset(0, (-6 * System.Windows.Forms.Cursor.Current.Size.Height / 4));
                    }

                    ChartMath.DrawRoundedRectangle(gr, System.Drawing.SystemBrushes.Info, System.Drawing.SystemPens.InfoText, rtt, 3);
                    StringFormat format = new StringFormat();
                    format.Alignment = StringAlignment.Center;
                    format.LineAlignment = StringAlignment.Center;
                    gr.DrawString(this.m_text, f,
                        System.Drawing.SystemBrushes.InfoText, rtt, format);

                    format.Dispose();
                    gr.Dispose();

                    // Switching to T2 makes the next tick, 5000 ms later, the one that erases the
                    // tip.
                    m_timer.Interval = BaseDesignerUI.ToolTipHelper.T2;
                    m_timer.Start();
                }
            }
            #region IDisposable Members

            public void Dispose()
            {
                if (m_timer != null)
                    m_timer.Dispose();
            }

            #endregion
        }
        internal ToolTipHelper toolTip;

        protected System.Windows.Forms.Design.ControlDesigner m_basedesigner;
        protected baseChart m_basechart;

        protected bool m_inUI;
        protected bool m_dragging;
        protected bool m_btn_visible;

        protected string m_statusText = "";

        /// <summary>
        /// Used as a one-shot timer: timer_Tick stops it first, so each Start gives a single tick.
        /// </summary>
        protected System.Windows.Forms.Timer m_timer = new System.Windows.Forms.Timer();

        internal Toolbar mainToolbar;
        internal Toolbar secondaryToolbar;
        protected bool m_runtime;
        protected bool m_editing_text = false;
        protected bool m_isweb;

        /// <summary>
        /// Can be null when the designer's control is not a baseChart and m_basechart is unset;
        /// ToolTipHelper and PlaceDialog check for that before using it.
        /// </summary>
        private baseChart Chart
        {
            get
            {
                if (m_basedesigner != null)
                    return(m_basedesigner.Control as baseChart);
                return m_basechart;
            }
        }

        protected baseChartRect m_selection;
        protected baseChartRect m_crect;
        protected baseChartRect m_rect;

        /// <summary>
        /// Screen location for dialogs; while it is empty, PlaceDialog uses the chart's top-right
        /// corner instead.
        /// </summary>
        private System.Drawing.Point m_popup = System.Drawing.Point.Empty;

        protected bool m_drawUI = true;
        protected bool m_updateGallery = true;

        protected baseChartRect Selection
        {
            get { return m_selection; }
        }

        protected string StatusText
        {
            get { return m_statusText; }
            set { m_statusText = value; }
        }

        public BaseDesignerUI()
        {
        }

        /// <summary>
        /// Releases all unmanaged resources.
        /// </summary>
        public virtual void Dispose()
        {
            m_timer.Dispose();
            // The tool tip is cleared after disposal so a second Dispose call skips it.
            if (toolTip != null)
            {
                toolTip.Dispose();
                toolTip = null;
            }
        }


        protected virtual Point GetCursorPosition()
        {
            // Converts the global mouse position into chart client coordinates, the space the
            // toolbar bounds and the tip text lookup use.
            Point pt = System.Windows.Forms.Control.MousePosition;
            return this.Chart.PointToClient(pt);
        }

        protected virtual Rectangle RectangleToScreen(Rectangle r)
        {
            return Chart.RectangleToScreen(r);
        }

        protected virtual Point PointToScreen(Point pt)
        {
            return Chart.PointToScreen(pt);
        }

        protected virtual Size GetSize()
        {
            return Chart.Size;
        }

        protected virtual Graphics CreateGraphics()
        {
            return Chart.CreateGraphics();
        }

        protected virtual void InvalidateNotFireChanged()
        {
            // Raises the chart's InChartChanged flag for the duration of the Invalidate call and
            // lowers it afterwards; any exception from Invalidate is swallowed, so the flag is
            // reset in every case.
            baseChart o = Chart;
            if(o != null)
            {
                o.InChartChanged = true;
                try
                {
                    o.Invalidate();
                }
                catch
                { }
                o.InChartChanged = false;
            }
        }

        protected virtual void timer_Tick(object sender, System.EventArgs e)
        {
            // Reveals the designer buttons when the timer fires, unless the pointer is inside the
            // designer interface; during a drag this happens only in web mode.
            m_timer.Stop();

            if (!m_inUI)
            {
                if (!m_dragging || m_isweb)
                {
                    m_btn_visible = true;
                    InvalidateNotFireChanged();
                }
            }
        }

        protected void ShowToolbar(bool show)
        {
            // Starts at index 1, so the first main toolbar item keeps its enabled state whatever
            // show is.
            for(int i=1; i < this.mainToolbar.Items.Count; i++)
            {
                this.mainToolbar.Items[i].Enabled = show;
            }
            InvalidateNotFireChanged();
        }

        protected void PaintStatusBar(System.Drawing.Graphics g)
        {
            // Draws nothing for empty status text. Otherwise the box hugs the bottom-left corner:
            // a 100 x 13 measured text becomes 102 x 15 and sits at x 2, y = height - 18, leaving
            // 3 px below it.
            if (m_statusText.Length > 0)
            {
                System.Drawing.Font f = System.Windows.Forms.Control.DefaultFont;

                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;

                SizeF size = g.MeasureString(m_statusText, f, PointF.Empty, format);
                size.Width += 2;
                size.Height += 2;
                Rectangle rt = new Rectangle(2,
                    this.GetSize().Height - (int)size.Height - 3,
                    (int)size.Width,
                    (int)size.Height);

                // Alpha 192 of 255 lets about a quarter of the chart show through the
                // window-coloured fill.
                SolidBrush br2 = new SolidBrush(
                    System.Drawing.Color.FromArgb(192, System.Drawing.SystemColors.Window));

                ChartMath.DrawRoundedRectangle(g, br2
                    , System.Drawing.SystemPens.Highlight
                    , rt, 2);

                br2.Dispose();

                g.DrawString(m_statusText, f,
                    System.Drawing.SystemBrushes.ControlText,
                    rt, format);

                format.Dispose();
            }
        }

        protected virtual string GetToolTipText(int x, int y)
        {
            string s = "";

            // The main toolbar wins where both toolbars contain the point; outside both the empty
            // string is returned, which ToolTipHelper treats as no tip.
            if (this.mainToolbar != null && this.mainToolbar.Bounds.Contains(x, y))
            {
                s = this.mainToolbar.GetToolTipText(x, y);
            }
            else if (this.secondaryToolbar != null && this.secondaryToolbar.Bounds.Contains(x, y))
            {
                s = this.secondaryToolbar.GetToolTipText(x, y);
            }

            return s;
        }

        protected void PlaceDialog(Form frm)
        {
            // Places the form manually at m_popup or, failing that, at the chart's top-right
            // corner converted to screen coordinates, then has ChartMath keep it inside the
            // working area; when no point is found the form's start position is left unchanged.
            Point p = this.m_popup;
            if (p.IsEmpty && Chart != null)
            {
                p = new Point(GetSize().Width, 0);
                p = PointToScreen(p);
            }

            if (!p.IsEmpty)
            {
                frm.StartPosition = FormStartPosition.Manual;
                frm.Location = p;
                ChartMath.KeepFormInWorkingArea(this.Chart, frm);
            }
        }

        /// <summary>
        /// Performs hit test.
        /// </summary>
        /// <param name="point">The hit test point.</param>
        /// <returns>True if hit test succeeded, false otherwise.</returns>
        public virtual bool GetHitTest(System.Drawing.Point point)
        {
            // The base interface reports no hits; a subclass can override this to report its own
            // areas.
            return false;
        }
    }
}
