using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.ComponentModel;
using System.ComponentModel.Design;
using C1.Win.CybeLor.ListBase;
using C1.Win.CybeLor.Localization;
using C1.Win.CybeLor.Util;

namespace C1.Win.CybeLor.Util
{
	/// <summary>
	/// Represents a vertical scroll bar of the list.
	/// </summary>
	[TypeConverter(typeof(GenericTypeConverter))]
	[Serializable] 
	public class VBar : System.IDisposable
	{
		/// <summary>
		/// Scroll bar that can ignore mouse-leave notifications while IsScrollLocked is set.
		/// </summary>
		internal class ScrollBarControl : VScrollBar
		{
			private bool _isScrollLocked;

			internal bool IsScrollLocked
			{
				get { return _isScrollLocked; }
				set { _isScrollLocked = value; }
			}

			protected override void WndProc(ref Message m)
			{
				// 0x02A3 is WM_MOUSELEAVE. While locked it is consumed here and never reaches the
				// base VScrollBar.
				if (m.Msg == 0x02A3 && IsScrollLocked)	// WM_MOUSELEAVE
				{
					m.Result = (IntPtr)0; // swallow the message
				}
				else
					base.WndProc (ref m);
			}

		}

		// ===============================================================================

		#region Fields

		private C1.Win.CybeLor.ListBase.View _ownerView;
		private VBar.ScrollBarControl	 _scrollBar;
		private bool					_visibility;
		private ScrollBarStyleEnum		_style				= ScrollBarStyleEnum.Automatic;
		private bool _disposed;
		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the C1.Win.CybeLor.Util.VBar class  
		/// with the bound specified control.
		/// </summary>
		/// <param name="owner">The control to which the VBar should be bound to.</param>
		public VBar(C1.Win.CybeLor.ListBase.View owner)
		{
			_ownerView						= owner;
			_scrollBar						= new VBar.ScrollBarControl();
			// The range starts empty; the owner view sets the real range later.
			_scrollBar.Minimum				= _scrollBar.Maximum = 0;
			_scrollBar.Scroll				+= new ScrollEventHandler(OnScroll);
			_scrollBar.MouseEnter			+= new EventHandler(OnMouseEnter);
		}
		#endregion

		#region Dispose

		/// <summary>
		/// Explicit interface implementation, so the public surface exposes only Dispose(bool).
		/// </summary>
		void System.IDisposable.Dispose() 
		{   
			Dispose(true);
		}

		/// <summary>
		/// Releases the resources used by the scroll bar.
		/// </summary>
		public virtual void Dispose( bool disposing ) 
		{
			// A second call does nothing. The handlers are detached before the control is disposed
			// so no scroll events reach the view afterward.
			if ( !_disposed )
			{
				if( disposing ) 
				{
					_scrollBar.Scroll -= new ScrollEventHandler(OnScroll);
					_scrollBar.MouseEnter -= new EventHandler(OnMouseEnter);
					_scrollBar.Dispose();
				}
				_disposed = true;
			}
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// The view scrolls first, then the binder (when present) is told that the bound control
		/// moved.
		/// </summary>
		private void OnScroll(object sender, ScrollEventArgs e)
		{
			if(_ownerView != null)
			{
				_ownerView.OnVerticalScroll(e);
				if (_ownerView.Host != null && _ownerView.Host.DataSourceAdapter != null)
					_ownerView.Host.DataSourceAdapter.BoundControlScrolled();
			}
		}

		/// <summary>
		/// Entering the scroll bar clears hover state and the cursor the list may have left behind.
		/// </summary>
		private void OnMouseEnter(object sender, System.EventArgs e)
		{
			if(_ownerView != null)
			{
				_ownerView.ClearAllHover();
				_ownerView.ResetCursor();
			}
		}

		#endregion

		#region Internal
		internal VBar.ScrollBarControl ScrollBar 
		{
			get { return _scrollBar; }
		}
		internal void Refresh()
		{
			// Layout is recalculated before invalidating so the repaint uses the new width.
			_ownerView.RecalculateLayout();
			_ownerView.InvalidateHost();
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the width of C1.Win.CybeLor.Util.VBar.
		/// </summary>
		public int Width
		{
			get { return _scrollBar.Width; }
			set 
			{ 
				if (value < 0)
					throw new ArgumentOutOfRangeException(Strings.ValueGreaterZeroIsValid);
				_scrollBar.Width = value; 
				// Only a visible bar affects layout, so a hidden one skips the relayout.
				if (Visible)
					Refresh();
			}
		}

		/// <summary>
		/// Determines whether the width needs to be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeWidth()
		{
			// Width is saved only when it differs from the system scroll-bar width.
			return (_scrollBar.Width != SystemInformation.VerticalScrollBarWidth);
		}
		/// <summary>
		/// Resets the width.
		/// </summary>
		public void ResetWidth()
		{
			_scrollBar.Width = SystemInformation.VerticalScrollBarWidth;
		}

		/// <summary>
		/// Gets or sets the height of C1.Win.CybeLor.Util.VBar 
		/// </summary>
		internal int ScrollBarHeight
		{
			get {return _scrollBar.Height;}
			set {_scrollBar.Height = value;}
		}

		/// <summary>
		/// Gets or sets a value indicating whether these scroll bars are always
		/// visible or hidden when not needed. 
		/// </summary>
		[DefaultValue(ScrollBarStyleEnum.Automatic)]
		public ScrollBarStyleEnum Style
		{
			get { return _style; }
			// Assigning the current style does nothing; only a real change makes the view update
			// its scroll bars.
			set { if (value != this.Style) { _style =  value;
					this._ownerView.UpdateScrollBars();
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether the control is visible.
		/// </summary>
		[Browsable(false)]
		public bool Visible
		{
			get { return _scrollBar.Visible; }
		}

		internal void SetVisible(bool visible) 
		{
			_scrollBar.Visible = visible;
			// _visibility keeps the requested state separately from the control's Visible, which
			// reads false while the control or its parent is hidden.
			_visibility = visible;
		}

		internal bool VisibilityFlag
		{
			get { return _visibility; }
			set { _visibility = value; }
		}


		internal Point Location
		{	
			get { return _scrollBar.Location; }
			set { _scrollBar.Location = value; }
		}

		internal int Maximum
		{
			get { return _scrollBar.Maximum; }
			set { 
                // Negative values are silently ignored rather than rejected in this and the next
                // setters.
                if (value >= 0) { 
					_scrollBar.Maximum = value; 
				}
			}
		}

		internal int Minimum
		{
			get { return _scrollBar.Minimum; }
			set { 
                if (value >= 0) {  
                    _scrollBar.Minimum = value; 
				}
			}
		}

		internal int LargeChange
		{
			get { return _scrollBar.LargeChange; }
			set { 
                if (value >= 0) { 
					_scrollBar.LargeChange = value; 
				}
			}
		}

		internal int SmallChange
		{
			get { return _scrollBar.SmallChange; }
			set { 
                if (value >= 0) { 
					_scrollBar.SmallChange = value; 
				}
			}
		}

		internal int Value
		{
			get { return _scrollBar.Value; }
			set {
				if (value >= 0) {
					// VScrollBar throws ArgumentOutOfRangeException if value is above Maximum.
					// Unlike OnScroll, this assumes Host is non-null.
					_scrollBar.Value = value;
					if (_ownerView.Host.DataSourceAdapter != null)
						_ownerView.Host.DataSourceAdapter.BoundControlScrolled();
				}
			}
		}

		#endregion        
		
		#region Overridden Methods

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		public override string ToString()
		{
			return "Vertical ScrollBar";
		}

		#endregion

	}

}
