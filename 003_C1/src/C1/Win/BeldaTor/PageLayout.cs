/*
 * Describes the layout of one kind of page: its page settings, an optional list of columns, and
 * three render objects used as page header, page footer and watermark. Setting any of the three
 * first validates the new object with CheckRenderObjectArg, then releases the old object's
 * ownership and takes ownership of the new one. The layout sits inside a PageLayouts owner,
 * through which Document is resolved, and AssignFrom copies only page settings and columns.
 */
using System;
using System.ComponentModel;

namespace C1.Win.BeldaTor
{
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public class PageLayout : OwnedObject, IRenderObjectOwner, IDocumentObjectOwner
    {
        public PageLayout()
        {
        }

        public PageLayout(C1PageSettings pageSettings)
        {
            PageSettings = pageSettings;
        }

        /// <summary>
        /// Rejects a new render object that already has an owner or already fills the header,
        /// footer or watermark slot; passing the value a slot already holds changes nothing. For
        /// example, setting the current header as the watermark throws ArgumentException.
        /// </summary>
        private void CheckRenderObjectArg(RenderObject oldValue, RenderObject newValue)
        {
            if ((object)oldValue == (object)newValue)
                return;
            if (newValue != null && newValue.Owner != null)
                throw new ArgumentException(Strings.ObjectAlreadyAddedToDocument);
            if (newValue != null)
            {
                if ((object)newValue == (object)this.pageHeader || (object)newValue == (object)this.pageFooter || (object)newValue == (object)this.watermark)
                    throw new ArgumentException(Strings.ObjectAlreadyAddedToDocument);
            }
        }

        /// <summary>
        /// Returns a new empty layout; state is copied separately through AssignFrom.
        /// </summary>
        public override object CreateSame()
        {
            var result = new PageLayout();
            return result;
        }

        /// <summary>
        /// Copies page settings and columns from another PageLayout; a source of any other type
        /// leaves this object unchanged, and header, footer and watermark are not copied.
        /// </summary>
        public override void AssignFrom(object source)
        {
            // get source
            var pageLayout = source as PageLayout;
            if (pageLayout != null)
            {
                // Existing settings are updated in place rather than replaced, so anyone holding
                // this layout's settings object keeps seeing it; when this layout has none, the
                // source's settings are cloned so the two layouts do not share one instance.
                if (pageLayout.m_pageSettings == null)
                    this.m_pageSettings = null;
                else if (this.m_pageSettings == null)
                    this.m_pageSettings = (C1PageSettings)pageLayout.m_pageSettings.Clone();
                else
                    this.m_pageSettings.AssignFrom(pageLayout.m_pageSettings);
                if (pageLayout.m_columns == null)
                    this.m_columns = null;
                else
                {
                    // Reading Columns creates the collection if needed, so an empty source list
                    // still yields an empty, non-null list here; the same PageColumn instances are
                    // added, and they expose no setters.
                    this.Columns.Clear();
                    foreach (var pageColumn in pageLayout.Columns)
                    {
                        this.Columns.Add(pageColumn);
                    }
                }
            }
        }

        private C1PageSettings m_pageSettings;
        private PageColumnCollection m_columns;

        /// <summary>
        /// Unlike Columns, reading this does not create the column list.
        /// </summary>
        public bool HasColumns
        {
            get { return m_columns != null && m_columns.Count > 0; }
        }

        /// <summary>
        /// Gets or sets page headers.
        /// </summary>
        public RenderObject PageHeader
        {
            get { return pageHeader; }
            set
            {
                // Validation runs before detaching, so a rejected value leaves the current header
                // and its owner untouched.
                CheckRenderObjectArg(this.pageHeader, value);
                if (this.pageHeader != null)
                {
                    this.pageHeader.Owner = null;
                }
                this.pageHeader = value;
                if (this.pageHeader != null)
                {
                    this.pageHeader.Owner = this;
                }
            }
        }
        /// <summary>
        /// Gets or sets page footers.
        /// </summary>
        public RenderObject PageFooter
        {
            get { return pageFooter; }
            set
            {
                CheckRenderObjectArg(this.pageFooter, value);
                if (this.pageFooter != null)
                {
                    this.pageFooter.Owner = null;
                }
                this.pageFooter = value;
                if (this.pageFooter != null)
                {
                    this.pageFooter.Owner = this;
                }
            }
        }
        /// <summary>
        /// Gets or sets watermark.
        /// </summary>
        public RenderObject Watermark
        {
            get { return watermark; }
            set
            {
                CheckRenderObjectArg(this.watermark, value);
                if (this.watermark != null)
                {
                    this.watermark.Owner = null;
                }
                this.watermark = value;
                if (this.watermark != null)
                {
                    this.watermark.Owner = this;
                }
            }

        }

        /// <summary>
        /// Searches the header, then the footer, then the watermark, checking each object's own
        /// name before its children; the first match is returned, or null if there is none.
        /// </summary>
        public RenderObject FindRenderObject(string name)
        {
            if (this.pageHeader != null)
            {
                if (this.pageHeader.Name == name)
                    return this.pageHeader as RenderObject;
                RenderObject rr = this.pageHeader.FindChildObject(name);
                if (rr != null)
                    return rr;
            }
            if (this.pageFooter != null)
            {
                if (this.pageFooter.Name == name)
                    return this.pageFooter as RenderObject;
                RenderObject rr = this.pageFooter.FindChildObject(name);
                if (rr != null)
                    return rr;
            }
            if (this.watermark != null)
            {
                if (this.watermark.Name == name)
                    return this.watermark as RenderObject;
                RenderObject rr = this.watermark.FindChildObject(name);
                if (rr != null)
                    return rr;
            }

            return null;

		}

        /// <summary>
        /// Resolved through the owner chain; null while the layout is not attached.
        /// </summary>
        public BeldaTor Document
        {
            get
            {
                if (Owner != null)
                    return Owner.Document;
                return null;
            }
        }

        public IDocumentObjectOwner Owner
        {
            // The stored owner is cast to PageLayouts, so an owner of any other type makes this
            // getter throw InvalidCastException.
            get { return (PageLayouts)base.Owner; }
            internal set { base.Owner = value; }
        }

		public C1PageSettings PageSettings
        {
            get { return m_pageSettings; }
            set { m_pageSettings = value; }
        }

        public PageColumnCollection Columns
        {
            get
            {
                // Created lazily on first access, so this getter always returns a non-null list.
                if (m_columns == null)
                {
                    m_columns = new PageColumnCollection();
                }
                return m_columns;
            }
        }

        private RenderObject pageHeader;
        private RenderObject pageFooter;
        private RenderObject watermark;


    }
}
