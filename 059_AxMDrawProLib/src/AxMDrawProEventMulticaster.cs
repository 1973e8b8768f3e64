/*
 * Receives each callback of the MDrawProLib._DMDrawProEvents interface and forwards it to the
 * owning AxMDrawPro control. Each method packs its arguments into a matching event-argument
 * object, or a plain EventArgs when there are none. It then calls the parent's Raise method for
 * that event, passing the parent as sender. For callbacks with ref parameters, the value held in
 * the argument object is copied back after handlers run, so a handler can change what goes back to
 * the caller. The parent reference set by the constructor is the only state and is shared by every
 * callback.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
namespace AxMDrawProLib {
	public class AxMDrawProEventMulticaster : MDrawProLib._DMDrawProEvents {

		/// <summary>
		/// Every callback dereferences parent, so constructing with null makes each later callback
		/// throw NullReferenceException.
		/// </summary>
		public AxMDrawProEventMulticaster (AxMDrawPro parent)
		{
			this.parent = parent;
		}

		public virtual void MouseWheel (System.Int16 button, System.Int16 shift, System.Int16 delta, System.Int32 x, System.Int32 y)
		{
			_DMDrawProEvents_MouseWheelEvent e = new _DMDrawProEvents_MouseWheelEvent (button, shift, delta, x, y);
			parent.RaiseOnMouseWheelEvent(parent, e);			
		}

		public virtual void DropFile (System.Int32 x, System.Int32 y, System.String fName, ref System.Int16 fIndex)
		{
			_DMDrawProEvents_DropFileEvent e = new _DMDrawProEvents_DropFileEvent (x, y, fName, fIndex);
			parent.RaiseOnDropFile(parent, e);
			// Copies back whatever handlers left in e.fIndex; for example, a handler setting it to
			// 3 returns 3, while no change returns the original value.
			fIndex= e.fIndex;
		}

		public virtual void Export (System.Int32 objNum, ref System.Int16 state)
		{
			_DMDrawProEvents_ExportEvent e = new _DMDrawProEvents_ExportEvent (objNum, state);
			parent.RaiseOnExport(parent, e);
			// Same copy-back rule as DropFile: the caller receives e.state as handlers left it.
			state= e.state;
		}

		public virtual void OnHotSpot (System.Int32 x, System.Int32 y, ref System.Int16 state)
		{
			_DMDrawProEvents_OnHotSpotEvent e = new _DMDrawProEvents_OnHotSpotEvent (x, y, state);
			parent.RaiseOnOnHotSpot(parent, e);
			// Copy-back lets a hot-spot handler change state before it returns to the caller.
			state= e.state;
		}

		public virtual void HitObject (System.Int32 x, System.Int32 y)
		{
			_DMDrawProEvents_HitObjectEvent e = new _DMDrawProEvents_HitObjectEvent (x, y);
			parent.RaiseOnHitObject(parent, e);			
		}

		public virtual void Change (System.Int16 changeType)
		{
			_DMDrawProEvents_ChangeEvent e = new _DMDrawProEvents_ChangeEvent (changeType);
			parent.RaiseOnChange(parent, e);			
		}

		public virtual void Scroll ()
		{
			EventArgs e = new EventArgs ();
			parent.RaiseOnScroll(parent, e);			
		}

		public virtual void MouseUp (System.Int16 button, System.Int16 shift, System.Int32 x, System.Int32 y)
		{
			_DMDrawProEvents_MouseUpEvent e = new _DMDrawProEvents_MouseUpEvent (button, shift, x, y);
			parent.RaiseOnMouseUpEvent(parent, e);			
		}

		public virtual void MouseMove (System.Int16 button, System.Int16 shift, System.Int32 x, System.Int32 y)
		{
			_DMDrawProEvents_MouseMoveEvent e = new _DMDrawProEvents_MouseMoveEvent (button, shift, x, y);
			parent.RaiseOnMouseMoveEvent(parent, e);			
		}

		public virtual void MouseDown (System.Int16 button, System.Int16 shift, System.Int32 x, System.Int32 y)
		{
			_DMDrawProEvents_MouseDownEvent e = new _DMDrawProEvents_MouseDownEvent (button, shift, x, y);
			parent.RaiseOnMouseDownEvent(parent, e);			
		}

		public virtual void KeyUp (ref System.Int16 keyCode, System.Int16 shift)
		{
			_DMDrawProEvents_KeyUpEvent e = new _DMDrawProEvents_KeyUpEvent (keyCode, shift);
			parent.RaiseOnKeyUpEvent(parent, e);
			// A key-up handler may replace keyCode through e.keyCode; shift is not copied back.
			keyCode= e.keyCode;
		}

		public virtual void KeyPress (ref System.Int16 keyAscii)
		{
			_DMDrawProEvents_KeyPressEvent e = new _DMDrawProEvents_KeyPressEvent (keyAscii);
			parent.RaiseOnKeyPressEvent(parent, e);
			// The key-press value goes back to the caller as handlers left it in e.keyAscii.
			keyAscii= e.keyAscii;
		}

		public virtual void KeyDown (ref System.Int16 keyCode, System.Int16 shift)
		{
			_DMDrawProEvents_KeyDownEvent e = new _DMDrawProEvents_KeyDownEvent (keyCode, shift);
			parent.RaiseOnKeyDownEvent(parent, e);
			// Copy-back mirrors KeyUp: only keyCode returns to the caller.
			keyCode= e.keyCode;
		}

		public virtual void DblClick ()
		{
			EventArgs e = new EventArgs ();
			parent.RaiseOnDblClick(parent, e);			
		}

		public virtual void Click ()
		{
			EventArgs e = new EventArgs ();
			parent.RaiseOnClickEvent(parent, e);			
		}
		/// <summary>
		/// Set once in the constructor; every callback forwards through it.
		/// </summary>
		private AxMDrawPro parent;
	}
}
