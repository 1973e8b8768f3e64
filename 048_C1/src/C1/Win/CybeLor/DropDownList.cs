using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using C1.Win.CybeLor.Util;
using C1.Win.CybeLor.Design;
using C1.Util.Win;
using System.Runtime.Serialization.Formatters;
using System.Security;
using C1.Win.CybeLor;

namespace C1.Win.CybeLor
{
	/// <summary>
	/// Producs the popup drop down box
	/// associated with the combo box and</summary>
	/// <remarks> is never visible itself</remarks>. 
	[ToolboxItem(false)]
	public class DropDownList : CybeLor
	{
		// internal event handling for OnChange
		internal EventHandler changeHandler = null;
        /// <summary>
        /// Lets other code tell a click from the base mouse-down handling from other calls.
        /// </summary>
        internal bool inMouseDown; // set while the base mouse-down handling runs

		private C1Combo _combo;

		// c'tor
		public DropDownList(C1Combo owner) : base(owner)
		{
			_combo = owner;
			// default value for C1Combo - don't receive it from BaseList
			this.Font = _combo.Font;
			// Marks this list as a combo drop-down for the base list code.
			this.isDropDown = true;
		}

		internal override bool IsDesignTimeLayout()
		{
			if (_combo != null)
				return _combo.InDesignMode;
			
			return base.IsDesignTimeLayout();
		}
		
		internal override System.Windows.Forms.Control OwnerControl
		{
			get
			{
				return _combo;
			}
		}

		protected override object GetService(Type service)
		{
			if (_combo != null)
				return _combo.GetServiceInternal(service);

			return base.GetService(service);
		}

		internal override void NotifyDesignerChanged()
		{
			if (_combo != null)
			{
				_combo.NotifyComponentChanged();
				return;
			}

			base.NotifyDesignerChanged();
		}

		// Asks the combo to show the current item's text again.
		internal event EventHandler RefreshTextRequested;

		// C1Combo.AutoSelect.
		internal bool autoSelect;

		// Selects the row at the data source's current position.
		internal void SelectCurrentPosition()
		{
			if (this.ListBinding != null)
				this.OnCurrentRowChanged(this.CurrentRowIndex);
		}

		internal int GetDisplayedItemCount()
		{
			return this.Layout.GetTotalWidth();
		}

		internal void ForwardMouseWheel(MouseEventArgs e)
		{
			OnMouseWheel(e);
		}
		
		internal void ForwardKeyDownToList(KeyEventArgs e)
		{
			OnKeyDown(e);
		}
		
		internal void ForwardKeyPress(KeyPressEventArgs e)
		{
			OnKeyPress(e);
		}

		// notice changes to num rows, adjust drop down height
		protected override void OnListCountChanged()
		{
			base.OnListCountChanged();
			// Drop-down height is owned by the combo and reapplied whenever the row count changes.
			Height = _combo.DropDownHeight;
			// Rows added or removed can change the text of the item at the current index.
			if (RefreshTextRequested != null)
				RefreshTextRequested(this, EventArgs.Empty);
		}

		// fire OnChange envents to let combo boxes know
		// value changed.
		protected override void OnChange(EventArgs e)
		{
			// Only the combo's internal handler sees changes; the base OnChange is not called.
			if (changeHandler != null)
				changeHandler(this, e);
		}
		
		// capture mouse if clicked within one of the bars
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				Point pt = new Point(e.X, e.Y);
				pt = PointToScreen(pt);

				// A click over a scroll bar is sent to that bar as WM_LBUTTONDOWN and the list
				// takes capture, so the click scrolls instead of selecting a row.
				foreach (Split split in this.Splits)
				{
					if (split == null)
						continue;

					if (split.VerticalScrollBar.Visible)
					{
						Point leftPt = split.VerticalScrollBar.ScrollBar.PointToClient(pt);
						if (split.VerticalScrollBar.ScrollBar.ClientRectangle.Contains(leftPt))
						{
							IntPtr lParam = Win32.IntPtrFromPoint(leftPt);
							Win32.SendMessage(split.VerticalScrollBar.ScrollBar.Handle, (int)WindowMessage.WM_LBUTTONDOWN, IntPtr.Zero, lParam);
							Capture = true;
							return;
						}
					}

					if (split.HorizontalScrollBar.Visible)
					{
						Point rightPt = split.HorizontalScrollBar.ScrollBar.PointToClient(pt);
						if (split.HorizontalScrollBar.ScrollBar.ClientRectangle.Contains(rightPt))
						{
							IntPtr lParam = Win32.IntPtrFromPoint(rightPt);
							Win32.SendMessage(split.HorizontalScrollBar.ScrollBar.Handle, (int)WindowMessage.WM_LBUTTONDOWN, IntPtr.Zero, lParam);
							Capture = true;
							return;
						}
					}
				}
			}

			// Flag is set only around the base call; a click that the scroll bar code took returns
			// before this.
			inMouseDown = true;
			base.OnMouseDown(e);
			inMouseDown = false;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			Point pt = new Point(e.X, e.Y);
			pt = PointToScreen(pt);

			foreach (Split split in this.Splits)
			{
				if (split == null)
					continue;

				if (split.VerticalScrollBar.Visible)
				{
					// IsScrollLocked is reset each move so a bar the pointer has left gets a
					// WM_MOUSELEAVE and stops showing hover.
					bool wasMouseIn = split.VerticalScrollBar.ScrollBar.IsScrollLocked;
					split.VerticalScrollBar.ScrollBar.IsScrollLocked = false;

					Point leftPt = split.VerticalScrollBar.ScrollBar.PointToClient(pt);

					if (split.VerticalScrollBar.ScrollBar.ClientRectangle.Contains(leftPt))
					{
						IntPtr lParam = Win32.IntPtrFromPoint(leftPt);
						split.VerticalScrollBar.ScrollBar.IsScrollLocked = true;
						Win32.SendMessage(split.VerticalScrollBar.ScrollBar.Handle, (int)WindowMessage.WM_NCHITTEST, IntPtr.Zero, lParam);
						Win32.SendMessage(split.VerticalScrollBar.ScrollBar.Handle, (int)WindowMessage.WM_MOUSEMOVE, IntPtr.Zero, lParam);
						// Capture keeps moves flowing to the list so the forwarded hover follows
						// the pointer.
						Capture = true;
						return;
					}
					else if(wasMouseIn)
						Win32.SendMessage(split.VerticalScrollBar.ScrollBar.Handle, (int)WindowMessage.WM_MOUSELEAVE, IntPtr.Zero, IntPtr.Zero);
				}
				if (split.HorizontalScrollBar.Visible)
				{
					bool wasMouseIn = split.HorizontalScrollBar.ScrollBar.Suppress;
					split.HorizontalScrollBar.ScrollBar.Suppress = false;
					
					Point rightPt = split.HorizontalScrollBar.ScrollBar.PointToClient(pt);

					if (split.HorizontalScrollBar.ScrollBar.ClientRectangle.Contains(rightPt))
					{
						IntPtr lParam = Win32.IntPtrFromPoint(rightPt);
						split.HorizontalScrollBar.ScrollBar.Suppress = true;
						Win32.SendMessage(split.HorizontalScrollBar.ScrollBar.Handle, (int)WindowMessage.WM_MOUSEMOVE, IntPtr.Zero, lParam);
						Win32.SendMessage(split.HorizontalScrollBar.ScrollBar.Handle, (int)WindowMessage.WM_NCHITTEST, IntPtr.Zero, lParam);
						Capture = true;
						return;
					}
					else if(wasMouseIn)
						Win32.SendMessage(split.HorizontalScrollBar.ScrollBar.Handle, (int)WindowMessage.WM_MOUSELEAVE, IntPtr.Zero, IntPtr.Zero);
				}
			}
			base.OnMouseMove(e);
		}

		// notice combo boxes height changes to keep the three in synch
		public override void EndInit()
		{
			base.EndInit();
			// Reapplied after initialization so designer-set height does not override the combo's
			// drop-down height.
			Height = _combo.DropDownHeight;
		}
	}
}
