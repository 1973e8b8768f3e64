using System;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    /// Pages control.
    /// </summary>
	public class DRAROVEL_PvlPages : DRAROVEL_PvlControl
	{
        /// <summary>
        /// MetaClass encapsulation.
        /// </summary>
        public new class MetaClass : DRAROVEL_PvlControl.MetaClass
        {
            /// <summary>
            /// Singleton.
            /// </summary>
            public static readonly DRAROVEL_PvlPages.MetaClass Instance = new DRAROVEL_PvlPages.MetaClass();
            protected internal MetaClass() { }
            /// <inheritdoc/>
            public override System.Type ActualType() { return typeof(DRAROVEL_PvlPages); }
        
            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="_context">
            /// parent context
            /// </param>
            public Object @new(DRAROVEL_PvlContext _context) {
                return new DRAROVEL_PvlPages(_context);
            }
        }
		#region Fields
        internal DRAROVEL_PvlPanel FPanel;
        internal Boolean FAborded;
        internal LorlaRel.RTL.TList<DRAROVEL_PvlPage> FPages;
        internal DRAROVEL_PvlPage FCurrent;
        internal DRAROVEL_PvlEvent FOnPageChange;
        internal DRAROVEL_PvlContext FContext;
		#endregion 
	    
        /// <summary>
        /// The pages sit on an internal panel. The panel's platform control becomes this control's
        /// peer, and the pages are built with the panel's context.
        /// </summary>
        protected internal override void doCreate(DRAROVEL_PvlContext _context){
            FPanel = new DRAROVEL_PvlPanel(_context);
            oPlatform = (IGIS_PvlBase)(FPanel.PlatformControl as IGIS_PvlBase);
            FPages = new LorlaRel.RTL.TList<DRAROVEL_PvlPage>();
            FAborded = false;
            FContext = FPanel.Context;
        }

        /// <summary> 
        /// <see cref="TObject"/> 
        /// </summary> 
        protected internal override void doDestroy()
        {
            if ( FPages != null ) {
                foreach (DRAROVEL_PvlPage _uControl in FPages)
                    LorlaRel.RTL.__Global.FreeObjectNotNil(_uControl);
            }
            Object _oTmp = FPages;
            LorlaRel.RTL.__Global.FreeObject(ref _oTmp);
            FPages = (LorlaRel.RTL.TList<DRAROVEL_PvlPage>)_oTmp;
            oPlatform = null;
            base.doDestroy();
        }

        /// <summary>
        /// Add a new page.
        /// </summary>
        /// <returns>
        /// New page.
        /// </returns>
		public DRAROVEL_PvlPage AddPage()
		{
			DRAROVEL_PvlPages self = this;
            // Context settings are refreshed before the new page is sized from this control.
            self.Context.Refresh();
            DRAROVEL_PvlPage page = new DRAROVEL_PvlPage(FContext);
			page.Width = self.Width;
			page.Height = self.Height;
			page.Top = 0;
			page.Left = 0;
			// A new page starts deactivated; only Activate shows a page.
			page.Deactivate(this);
            FPages.Add(page);

            // PageNumber is the page's position in FPages at the moment it is added.
            page.PageNumber = FPages.IndexOf(page);
            return page;
		}

        /// <summary>
        /// Jump to the next page.
        /// </summary>
        /// <param name="_sender">
        /// parent object
        /// </param>
		public void Next(Object _sender)
		{
			DRAROVEL_PvlPages self = this;
			// BeforeExit of the current page may call Abort. The move is then cancelled and the
			// current page stays active.
			self.exitPage(_sender);
            try
            {
                if (FAborded)
                    return;

                int _nIdx;
                // An explicit Next link overrides list order. Without one the following index is
                // used, for example index 2 goes to 3.
                if (FCurrent.Next == null)
                    _nIdx = FPages.IndexOf(FCurrent) + 1;
                else
                    _nIdx = FPages.IndexOf(FCurrent.Next);

                // FCurrent is cleared so that Activate does not run exitPage a second time.
                FCurrent = null;
                self.Activate(_nIdx, _sender);
            }
            finally
            {
                // The abort flag is reset on every path, including the early return, so the next
                // navigation starts clean.
                if (FAborded)
                    FAborded = !FAborded;
            }
		}

        /// <summary>
        /// Jump to the previous page.
        /// </summary>
        /// <param name="_sender">
        /// parent object
        /// </param>
		public void Previous(Object _sender)
		{
			DRAROVEL_PvlPages self = this;
            self.exitPage(_sender);
            if (FAborded)
            {
                FAborded = false;
                return;
            }
            int _nIdx;
            // An explicit Previous link overrides list order. Without one the preceding index is
            // used.
            if (FCurrent.Previous == null)
                _nIdx = FPages.IndexOf(FCurrent) - 1;
            else
                _nIdx = FPages.IndexOf(FCurrent.Previous);

            FCurrent = null;
            self.Activate(_nIdx, _sender);
            if (FAborded)
                FAborded = !FAborded;
		}

        /// <summary>
        /// Check if it is the last page.
        /// </summary>
        /// <returns>
        /// True if it is a last page.
        /// </returns>
		public Boolean IsLast() {
			int _nPos = FPages.IndexOf(FCurrent);
			bool result;
			if (FCurrent.Next == null)
			    result = (_nPos == (FPages.Count -1));
			else
                result = false;
			return result;
		}

        /// <summary>
        /// Check if it is the first page.
        /// </summary>
        /// <returns>
        /// True if it is the first page.
        /// </returns>
		public Boolean IsFirst()
		{
			int _nPos = FPages.IndexOf(FCurrent);
			bool result;
			if (FCurrent.Previous == null)
			    result = (_nPos == 0);
			else
                result = false;
			
			return result;
		}

        /// <summary>
        /// Activate page.
        /// </summary>
        /// <param name="_pageNr">
        /// page number
        /// </param>
        /// <param name="_sender">
        /// parent object
        /// </param>
        public void Activate(int _pageNr, Object _sender)
	    {	
	        DRAROVEL_PvlPages self = this;
	        if (FCurrent != null)
	            self.exitPage(_sender);

	        if(FAborded)
                return;

            // _pageNr must be a valid index into FPages.
            FCurrent = FPages[_pageNr];

            FCurrent.Activate(_sender);

	        if (FOnPageChange != null)
	            FOnPageChange(this);
	    }

        /// <summary>
        /// Set current on this control.
        /// </summary>
		public override void SetFocus(){}

        /// <summary>
        /// Abort current operation.
        /// </summary>
		public void Abort()
		{
			FAborded = true;
		}
	   
		/// <summary>
		/// Abort is signalled through FAborded, which BeforeExit sets by calling Abort.
		/// Deactivation is then skipped.
		/// </summary>
		internal void exitPage(Object _sender){
		if (FCurrent != null)
        {
		    if (FCurrent.BeforeExit != null)
		       FCurrent.BeforeExit.Invoke(_sender);
            if(FAborded)
               return;

            FCurrent.Deactivate(_sender);
        }
	}
	    #region Properties
        /// <summary>
        /// Event fired at page change
        /// </summary>
	    public DRAROVEL_PvlEvent OnPageChange
	    {
	        get { return FOnPageChange; }
	        set { FOnPageChange = value; }
	    }
		#endregion

        #region constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_context">
        /// parent context
        /// </param>
        public DRAROVEL_PvlPages(DRAROVEL_PvlContext _context)
            : base(_context)
        {
        }
        #endregion

        #region LorlaRel.RENNORIX.IGIS_PVLController
        /// <inheritdoc/>
        public override DRAROVEL_PvlControl.MetaClass GetMetaClass()
        {
            return DRAROVEL_PvlPages.MetaClass.Instance;
        }
        #endregion
	}
}
