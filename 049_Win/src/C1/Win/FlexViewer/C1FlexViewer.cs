using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.BeldaTor;
using C1.Win.BeldaTor.Util;
using C1.Util.Licensing;

namespace C1.Win.FlexViewer
{
    /// <summary>
    /// Shows the pages of a document source one below the other, at 96 pixels an inch, in a
    /// scrolling area.
    /// </summary>
    [ToolboxItem(true)]
    [Designer(typeof(Design.FlexViewerDesigner))]
    public class C1FlexViewer : ScrollableControl, ISupportInitialize
    {
        internal const int PageGap = 10;

        private BeldaTorSource documentSource;

        public C1FlexViewer()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            AutoScroll = true;
            BackColor = SystemColors.AppWorkspace;
        }

        /// <summary>
        /// Gets or sets the document source whose pages are shown; a source with no pages yet is
        /// generated first.
        /// </summary>
        [DefaultValue(null)]
        public BeldaTorSource DocumentSource
        {
            get { return documentSource; }
            set
            {
                if (documentSource == value)
                    return;
                if (documentSource != null)
                    documentSource.PageCountChanged -= OnPageCountChanged;
                documentSource = value;
                if (documentSource != null)
                {
                    documentSource.PageCountChanged += OnPageCountChanged;
                    if (documentSource.PageCount == 0)
                        documentSource.Generate();
                }
                UpdateScrollSize();
            }
        }

        void ISupportInitialize.BeginInit()
        {
            SuspendLayout();
        }

        void ISupportInitialize.EndInit()
        {
            ResumeLayout();
        }

        // show actual about box on request
        internal void ShowAboutBox()
        {
            ProviderInfo.ShowAboutBox(this);
        }

        private void OnPageCountChanged(object sender, EventArgs e)
        {
            UpdateScrollSize();
        }

        private void UpdateScrollSize()
        {
            double width = 0, height = PageGap;
            int count = documentSource != null ? documentSource.PageCount : 0;
            for (int i = 0; i < count; i++)
            {
                C1Page page = documentSource.GetPage(i);
                width = Math.Max(width, page.PageWidth);
                height += page.PageHeight + PageGap;
            }
            AutoScrollMinSize = count == 0 ? Size.Empty : new Size((int)Math.Ceiling(width) + 2 * PageGap, (int)Math.Ceiling(height));
            Invalidate();
        }

        /// <summary>
        /// Draws each page that meets the clip rectangle on white, centred across the view.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (documentSource == null)
                return;
            var graphics = new C1Graphics(e.Graphics);
            double y = PageGap + AutoScrollPosition.Y;
            for (int i = 0; i < documentSource.PageCount; i++)
            {
                C1Page page = documentSource.GetPage(i);
                double x = Math.Max(PageGap, (ClientSize.Width - page.PageWidth) / 2) + AutoScrollPosition.X;
                if (y < e.ClipRectangle.Bottom && y + page.PageHeight > e.ClipRectangle.Top)
                {
                    // The page is drawn at the origin of a moved graphics: C1.Win.Interop.Point is
                    // both in C1.Win and C1.Win.BeldaTor here, so it can't be named.
                    var state = e.Graphics.Save();
                    e.Graphics.TranslateTransform((float)x, (float)y);
                    page.Draw(graphics, default, null, null, DrawAttrs.Whiten);
                    e.Graphics.Restore(state);
                }
                y += page.PageHeight + PageGap;
            }
        }
    }
}
