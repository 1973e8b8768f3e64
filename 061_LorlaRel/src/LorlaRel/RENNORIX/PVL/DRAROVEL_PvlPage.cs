using System;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX.PVL {
	/// <summary>
	/// A wizard page that owns one panel and links to its neighbours through Next and Previous;
	/// size, position and context all read through to that panel.
	/// </summary>
	public class DRAROVEL_PvlPage {
		internal DRAROVEL_PvlEvent onEnter;
		internal DRAROVEL_PvlEvent onExit;
		internal DRAROVEL_PvlEvent beforeExit;
		internal DRAROVEL_PvlPanel panel;
		internal int pageNumber;
		internal DRAROVEL_PvlPage next;
		internal DRAROVEL_PvlPage previous;
		public DRAROVEL_PvlPage( DRAROVEL_PvlContext _context ) {
		// The panel is built in the constructor, so Page is non-null unless a caller later sets it
		// to null, after which every size and position member throws.
		panel = new DRAROVEL_PvlPanel(_context);
		}

		/// <summary>
		/// This method is intended for internal use.
		/// </summary>
		public void Activate( object _sender ) {
            // The panel is shown before OnEnter runs, so the handler can measure or focus controls
            // on it.
            panel.Visible = true;
            if (onEnter != null) onEnter(_sender);
		}

		/// <summary>
		/// This method is intended for internal use.
		/// </summary>
		public void Deactivate( object _sender ) {
			// The panel is hidden before OnExit runs; BeforeExit is stored here but never raised
			// by this class.
			panel.Visible = false;
			if ( onExit != null ) onExit( _sender );
		}

		/// <summary>
		/// Page number.
		/// </summary>
		public int PageNumber {
			get { return pageNumber; }
			set { pageNumber = value; }
		}

		/// <summary>
		/// Page panel.
		/// </summary>
		public DRAROVEL_PvlPanel Page {
			get { return panel; }
			set { panel = value; }
		}

		/// <summary>
		/// Native height.
		/// </summary>
		public int Height {
			get { return panel.Height; }
			set { panel.Height = value; }
		}

		/// <summary>
		/// Panel width.
		/// </summary>
        public int Width
        {
			get { return panel.Width; }
			set { panel.Width = value; }
		}

		/// <summary>
		/// Returns application's context.
		/// </summary>
		public DRAROVEL_PvlContext Context {
			get { return panel.Context; }
		}

		/// <summary>
		/// Native vertical position of the panel.
		/// </summary>
		public int Top {
			get { return panel.Top; }
			set { panel.Top = value; }
		}

		/// <summary>
		/// Native horizontal position of the panel.
		/// </summary>
		public int Left {
			get { return panel.Left; }
			set { panel.Left = value; }
		}

		/// <summary>
		/// Next page.
		/// </summary>
		public DRAROVEL_PvlPage Next {
			// Next and Previous are plain links; setting one does not update the other page, so
			// callers keep the chain consistent.
			get { return next; }
			set { next = value; }
		}

		/// <summary>
		/// Previous page.
		/// </summary>
		public DRAROVEL_PvlPage Previous {
			get { return previous; }
			set { previous = value; }
		}

        /// <summary>
        /// Action to be performed when entered page.
        /// </summary>
        public DRAROVEL_PvlEvent OnEnter
        {
			get { return onEnter; }
			set { onEnter = value; }
		}

		/// <summary>
		/// Action to be performed when leaved page.
		/// </summary>
		public DRAROVEL_PvlEvent OnExit {
			get { return onExit; }
			set { onExit = value; }
		}

        /// <summary>
        /// Action to be executed before exiting from page.
        /// </summary>
        public DRAROVEL_PvlEvent BeforeExit
        {
            // Raised by whoever drives page changes, not by Deactivate.
            get { return beforeExit; }
            set { beforeExit = value; }
        }
	}
}
