/*
 * Wraps a horizontal scroll bar control for a list view owner and keeps the two in step. Scroll
 * events go to the owner's horizontal scroll handling, and the mouse entering the bar clears the
 * owner's hover state and cursor. Height changes refresh the owner's layout while the bar shows,
 * and style changes ask the owner to update its scroll bars. The range and step setters pass on
 * only positive values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Diagnostics.CodeAnalysis;

using C1.Win.CybeLor;
using C1.Win.CybeLor.Localization;

namespace C1.Win.CybeLor.Util
{
    /// <summary>
	/// Represents the scrollbar associated with a client area, likely to scroll automatically.
    /// </summary>
	[TypeConverter(typeof(C1.Win.CybeLor.GenericTypeConverter))]
	public class HBar : IDisposable
    {
		private ListBase.View _owner;
		private bool _visible;
		private bool disposed;
		private SuppressibleHScrollBar _hBar;
		private ScrollBarStyleEnum _Style = ScrollBarStyleEnum.Automatic;

		public HBar(ListBase.View owner)
		{
			_owner = owner;

			_hBar = new SuppressibleHScrollBar();
			// Both ends of the range start at 0 here, since the Minimum and Maximum setters below
			// ignore zero.
			_hBar.Minimum = _hBar.Maximum = 0;
			_hBar.Scroll += new ScrollEventHandler(OnScroll);
			_hBar.MouseEnter += new EventHandler(OnHBarMouseEnter);
		}

		void IDisposable.Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Unhooks both handlers and disposes the control only when disposing is true. The disposed
		/// flag turns any later call into a no-op.
		/// </summary>
		virtual public void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					_hBar.Scroll -= new ScrollEventHandler(OnScroll);
					_hBar.MouseEnter -= new EventHandler(OnHBarMouseEnter);
					_hBar.Dispose();
				}

				disposed = true;
			}
		}

		private void OnScroll(object sender, ScrollEventArgs e)
		{
			if(_owner != null )
				_owner.OnHorizontalScroll(e);
		}

		private void OnHBarMouseEnter(object sender, EventArgs e)
		{
			if(_owner != null )
			{
				_owner.ClearAllHover();
				_owner.ResetCursor();
			}
		}

		internal SuppressibleHScrollBar ScrollBar
		{
			get{return _hBar;}
		}

		internal void Refresh()
		{
			_owner.RecalculateLayout();
			_owner.InvalidateHost();
		}

		#region public properties

		public int Height
		{
			get { return _hBar.Height; }
			set
			{
				// Zero is accepted and only negative heights throw. The owner's layout is
				// refreshed only while the bar is visible.
				if (value < 0) throw new ArgumentOutOfRangeException(Strings.ValueGreaterZeroIsValid);
				_hBar.Height = value;
				if(Visible) Refresh();
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeHeight()
		{
			// The designer persists Height only when it differs from the system scroll bar height.
			// ResetHeight restores that height without refreshing the owner.
			return (_hBar.Height != SystemInformation.HorizontalScrollBarHeight);
		}

		public void ResetHeight()
		{
			_hBar.Height = SystemInformation.HorizontalScrollBarHeight;
		}

		internal int BarWidth
		{
			get { return _hBar.Width; }
			set { _hBar.Width = value; }
		}

		[DefaultValue(ScrollBarStyleEnum.Automatic)]
		public ScrollBarStyleEnum Style
		{
			get { return _Style; }
			set
			{
				// Assigning the current style again skips the owner's scroll bar update.
				if (value != Style)
				{
					_Style = value;
					_owner.UpdateScrollBars();
				}
			}
		}

		[Browsable(false)]
		public bool Visible
		{
			get { return _hBar.Visible; }
		}

		/// <summary>
		/// Sets the control's visibility and the stored flag together. VisibleFlag changes only the
		/// flag, and Visible reads only the control.
		/// </summary>
		internal void SetVisible(bool v)
		{
			_hBar.Visible = v;
			_visible = v;
		}

		internal bool VisibleFlag
		{
			get { return _visible; }
			set { _visible = value; }
		}

		internal Point Location
		{
			get { return _hBar.Location; }
			set { _hBar.Location = value; }
		}

		internal int Maximum
		{
			get { return _hBar.Maximum; }
			set
			{
				if (value > 0) _hBar.Maximum = value;
			}
		}

		internal int Minimum
		{
			get { return _hBar.Minimum; }
			set
			{
				if (value > 0) _hBar.Minimum = value;
			}
		}

		internal int LargeChange
		{
			get { return _hBar.LargeChange; }
			set
			{
				if (value > 0) _hBar.LargeChange = value;
			}
		}

		internal int SmallChange
		{
			get { return _hBar.SmallChange; }
			set
			{
				if (value > 0) _hBar.SmallChange = value;
			}
		}

		internal int Value
		{
			get { return _hBar.Value; }
			set
			{
				if (value >= 0) _hBar.Value = value;
			}
		}

		#endregion

		public override string ToString()
		{
			return "Horizontal ScrollBar";
		}


		internal class SuppressibleHScrollBar : HScrollBar
		{
			private const int WM_MOUSELEAVE = 0x02A3;

			private bool _suppress = false;
			internal bool Suppress
			{
				get { return _suppress; }
				set { _suppress = value; }
			}

			protected override void WndProc(ref Message m)
			{
				// While Suppress is set, mouse-leave messages are swallowed with a zero result and
				// never reach the scroll bar's default handling.
				if (m.Msg == WM_MOUSELEAVE && Suppress)
				{
					m.Result = IntPtr.Zero;
					return;
				}

				base.WndProc (ref m);
			}
		}
	}
}
