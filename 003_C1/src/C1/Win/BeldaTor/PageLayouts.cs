/*
 * Keeps one optional PageLayout per page-layout kind in an array indexed by the kind's integer
 * value; only the Default slot is filled at construction. The indexer is the single place that
 * changes a slot, and the named properties all go through it: it detaches the old layout's owner
 * and makes this object the owner of the new one. The whole set belongs to a RenderSection, which
 * supplies Document.
 */
using System;

namespace C1.Win.BeldaTor
{
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public class PageLayouts : OwnedObject, IDocumentObjectOwner
    {
        public PageLayouts()
        {
          this[PageLayoutKindEnum.Default] = new PageLayout();
        }

        public override object CreateSame()
        {
            return new PageLayouts();
        }

        public override void AssignFrom(object source)
        {
            PageLayouts pageLayouts = source as PageLayouts;
            if (pageLayouts != null)
            {
                // Walks the slots one by one: a null source slot detaches and clears this slot;
                // otherwise a missing layout is created here and the source's settings and columns
                // are copied into it.
                for (int i = 0; i < pageLayouts.m_layouts.Length; i++)
                {
                    PageLayout layout = pageLayouts.m_layouts[i];
                    if (layout == null)
                    {
                        if (m_layouts[i] != null)
                        {
                            m_layouts[i].Owner = null;
                            m_layouts[i] = null;
                        }
                    }
                    else
                    {
                        if (m_layouts[i] == null)
                            this[(PageLayoutKindEnum)i] = new PageLayout();
                        this[(PageLayoutKindEnum)i].AssignFrom(layout);
                    }
                }
            }
        }

        /// <summary>
        /// Searches for the RenderObject with given name. 
        /// </summary>
        public RenderObject FindRenderObject(string name)
        {
            // Slots are searched in integer order of their kind, so when two layouts match, the
            // one with the lower kind wins.
            for (int i = 0; i < m_layouts.Length; i++)
            {
                if (m_layouts[i] != null)
                {
                    RenderObject ret = m_layouts[i].FindRenderObject(name);
                    if (ret != null)
                        return ret;
                }
            }
            return null;

        }

        public BeldaTor Document
        {
            get
            {
                if (Owner != null)
                    return Owner.Document;
                return null;
            }
        }

        public RenderSection Owner
        {
            get { return (RenderSection)base.Owner; }
            internal set { base.Owner = value; }
        }
		
		#region Layouts
		
		public PageLayout this[PageLayoutKindEnum kind] 
		{
			get { return m_layouts[(int)kind]; }
			set { 
				// Reassigning the same layout returns early, so its owner is not cleared and set
				// again.
				if (m_layouts[(int)kind] == value)
					return;
				if (m_layouts[(int)kind] != null)
					m_layouts[(int)kind].Owner = null;
				m_layouts[(int)kind] = value;
				if (m_layouts[(int)kind] != null)
					m_layouts[(int)kind].Owner = this;
			}
		}
		
		public PageLayout FirstPage {
			get { return this[PageLayoutKindEnum.FirstPage]; }
			set { this[PageLayoutKindEnum.FirstPage] = value; }
		}
		
		public PageLayout LastPage {
			get { return this[PageLayoutKindEnum.LastPage]; }
			set { this[PageLayoutKindEnum.LastPage] = value; }
		}
		
		public PageLayout EvenPages {
			get { return this[PageLayoutKindEnum.EvenPages]; }
			set { this[PageLayoutKindEnum.EvenPages] = value; }
		}
		
		public PageLayout OddPages {
			get { return this[PageLayoutKindEnum.OddPages]; }
			set { this[PageLayoutKindEnum.OddPages] = value; }
		}
		
		public PageLayout Default
        {
			get { return this[PageLayoutKindEnum.Default]; }
            set { this[PageLayoutKindEnum.Default] = value; }
        }
		
		#endregion

        /// <summary>
        /// Sized to the number of enum values, so each kind's integer value must fall between zero
        /// and that count minus one.
        /// </summary>
        private PageLayout[] m_layouts = new PageLayout[Enum.GetValues(typeof(PageLayoutKindEnum)).Length];
    }
}
