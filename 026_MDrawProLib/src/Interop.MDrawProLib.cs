/*
 * Bridges the _DMDrawProEvents COM event source to .NET delegates. Each add_ call on
 * _DMDrawProEvents_EventProvider creates a new _DMDrawProEvents_SinkHelper that holds just that
 * one handler. It registers the sink with the container's connection point through Advise and
 * keeps the returned cookie on the sink, in a list shared by all events. A call to one of the
 * sink's methods reaches a handler only if that sink's delegate for the event is set. A remove_
 * call unadvises the first sink whose delegate for that event equals the handler, and releases the
 * connection point when that sink was the last one; Dispose or the finalizer unadvise whatever is
 * left. Every change to the list and the connection point happens under a lock on the provider
 * instance.
 */
namespace MDrawProLib {
	 
	// Event interface MDrawProLib._DMDrawProEvents
	public delegate void _DMDrawProEvents_MouseWheelEventHandler(short button, short shift, short delta, int x, int y);
	/// <summary>
	/// DropFile, Export and OnHotSpot carry a ref short cancel, so whatever value the handler
	/// leaves in it is what the sink method's caller reads back after the call returns.
	/// </summary>
	public delegate void _DMDrawProEvents_DropFileEventHandler(int x, int y, string fileName, ref short cancel);
	public delegate void _DMDrawProEvents_ExportEventHandler(int format, ref short cancel);
	public delegate void _DMDrawProEvents_OnHotSpotEventHandler(int objectHandle, int hotSpotId, ref short cancel);
	public delegate void _DMDrawProEvents_HitObjectEventHandler(int objectHandle, int part);
	public delegate void _DMDrawProEvents_ChangeEventHandler(short changeType);
	public delegate void _DMDrawProEvents_ScrollEventHandler();
	public delegate void _DMDrawProEvents_MouseUpEventHandler(short button, short shift, int x, int y);
	public delegate void _DMDrawProEvents_MouseMoveEventHandler(short button, short shift, int x, int y);
	public delegate void _DMDrawProEvents_MouseDownEventHandler(short button, short shift, int x, int y);
	/// <summary>
	/// KeyUp, KeyPress and KeyDown pass the key value by ref, so a handler may replace it and the
	/// caller of the sink method then sees the replaced value.
	/// </summary>
	public delegate void _DMDrawProEvents_KeyUpEventHandler(ref short keyCode, short shift);
	public delegate void _DMDrawProEvents_KeyPressEventHandler(ref short keyAscii);
	public delegate void _DMDrawProEvents_KeyDownEventHandler(ref short keyCode, short shift);
	/// <summary>
	/// DblClick, Click and Scroll carry no arguments; the handler learns only that the event
	/// happened.
	/// </summary>
	public delegate void _DMDrawProEvents_DblClickEventHandler();
	public delegate void _DMDrawProEvents_ClickEventHandler();

	// Event interface MDrawProLib._DMDrawProEvents
	[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public sealed class _DMDrawProEvents_SinkHelper : _DMDrawProEvents
	{
		/// <summary>
		/// Each sink is created by one add_ call in the provider, which sets exactly one of these
		/// delegate fields, the one for the subscribed event; the other fourteen stay null, so that
		/// sink ignores those events.
		/// </summary>
		public _DMDrawProEvents_MouseWheelEventHandler m_MouseWheelDelegate;
		public _DMDrawProEvents_DropFileEventHandler m_DropFileDelegate;
		public _DMDrawProEvents_ExportEventHandler m_ExportDelegate;
		public _DMDrawProEvents_OnHotSpotEventHandler m_OnHotSpotDelegate;
		public _DMDrawProEvents_HitObjectEventHandler m_HitObjectDelegate;
		public _DMDrawProEvents_ChangeEventHandler m_ChangeDelegate;
		public _DMDrawProEvents_ScrollEventHandler m_ScrollDelegate;
		public _DMDrawProEvents_MouseUpEventHandler m_MouseUpDelegate;
		public _DMDrawProEvents_MouseMoveEventHandler m_MouseMoveDelegate;
		public _DMDrawProEvents_MouseDownEventHandler m_MouseDownDelegate;
		public _DMDrawProEvents_KeyUpEventHandler m_KeyUpDelegate;
		public _DMDrawProEvents_KeyPressEventHandler m_KeyPressDelegate;
		public _DMDrawProEvents_KeyDownEventHandler m_KeyDownDelegate;
		public _DMDrawProEvents_DblClickEventHandler m_DblClickDelegate;
		public _DMDrawProEvents_ClickEventHandler m_ClickDelegate;
		/// <summary>
		/// Cookie that Advise returned for this sink; remove_ and Disconnect pass it to Unadvise,
		/// so it must keep the value Advise gave while the sink is registered.
		/// </summary>
		public int m_dwCookie;

		/// <summary>
		/// The null check makes this a no-op on sinks created for other events: with one MouseWheel
		/// and two Click subscriptions, only the MouseWheel sink runs a handler here.
		/// </summary>
		public void MouseWheel(short button, short shift, short delta, int x, int y)
		{
			if (m_MouseWheelDelegate != null)
				m_MouseWheelDelegate(button, shift, delta, x, y);
		}

		/// <summary>
		/// cancel passes by ref straight through to the handler; with no handler set, it keeps
		/// whatever value the caller passed in.
		/// </summary>
		public void DropFile(int x, int y, string fileName, ref short cancel)
		{
			if (m_DropFileDelegate != null)
				m_DropFileDelegate(x, y, fileName, ref cancel);
		}

		/// <summary>
		/// As with DropFile, a handler can write cancel, and that value flows back out through this
		/// method's own ref parameter.
		/// </summary>
		public void Export(int format, ref short cancel)
		{
			if (m_ExportDelegate != null)
				m_ExportDelegate(format, ref cancel);
		}

		/// <summary>
		/// Forwards the object handle, hot spot id and ref cancel unchanged; sinks without an
		/// OnHotSpot handler leave cancel untouched.
		/// </summary>
		public void OnHotSpot(int objectHandle, int hotSpotId, ref short cancel)
		{
			if (m_OnHotSpotDelegate != null)
				m_OnHotSpotDelegate(objectHandle, hotSpotId, ref cancel);
		}

		/// <summary>
		/// Forwards objectHandle and part as given; no checking of either value happens here.
		/// </summary>
		public void HitObject(int objectHandle, int part)
		{
			if (m_HitObjectDelegate != null)
				m_HitObjectDelegate(objectHandle, part);
		}

		/// <summary>
		/// changeType is passed through without interpretation; only a sink made by add_Change has
		/// a delegate here.
		/// </summary>
		public void Change(short changeType)
		{
			if (m_ChangeDelegate != null)
				m_ChangeDelegate(changeType);
		}

		public void Scroll()
		{
			if (m_ScrollDelegate != null)
				m_ScrollDelegate();
		}

		/// <summary>
		/// MouseUp, MouseMove and MouseDown share one argument shape but have separate delegate
		/// fields, so a handler added for one never fires for the others.
		/// </summary>
		public void MouseUp(short button, short shift, int x, int y)
		{
			if (m_MouseUpDelegate != null)
				m_MouseUpDelegate(button, shift, x, y);
		}

		public void MouseMove(short button, short shift, int x, int y)
		{
			if (m_MouseMoveDelegate != null)
				m_MouseMoveDelegate(button, shift, x, y);
		}

		public void MouseDown(short button, short shift, int x, int y)
		{
			if (m_MouseDownDelegate != null)
				m_MouseDownDelegate(button, shift, x, y);
		}

		/// <summary>
		/// keyCode is a ref, so a KeyUp handler that changes it hands the new value back to the
		/// caller of this method.
		/// </summary>
		public void KeyUp(ref short keyCode, short shift)
		{
			if (m_KeyUpDelegate != null)
				m_KeyUpDelegate(ref keyCode, shift);
		}

		/// <summary>
		/// keyAscii is a ref; if no KeyPress handler is set, the caller's value stays as it was.
		/// </summary>
		public void KeyPress(ref short keyAscii)
		{
			if (m_KeyPressDelegate != null)
				m_KeyPressDelegate(ref keyAscii);
		}

		/// <summary>
		/// Same pass-through as KeyUp; the two events have separate delegate fields and so separate
		/// sinks.
		/// </summary>
		public void KeyDown(ref short keyCode, short shift)
		{
			if (m_KeyDownDelegate != null)
				m_KeyDownDelegate(ref keyCode, shift);
		}

		/// <summary>
		/// DblClick and Click are separate events with separate fields; one handler added to both
		/// gets two sinks.
		/// </summary>
		public void DblClick()
		{
			if (m_DblClickDelegate != null)
				m_DblClickDelegate();
		}

		public void Click()
		{
			if (m_ClickDelegate != null)
				m_ClickDelegate();
		}

		/// <summary>
		/// Internal, so only code in this assembly, such as the provider's add_ methods, can create
		/// sinks; a fresh sink has cookie 0 and no handlers, so it ignores every event until one
		/// field is set.
		/// </summary>
		internal _DMDrawProEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_MouseWheelDelegate = null;
			m_DropFileDelegate = null;
			m_ExportDelegate = null;
			m_OnHotSpotDelegate = null;
			m_HitObjectDelegate = null;
			m_ChangeDelegate = null;
			m_ScrollDelegate = null;
			m_MouseUpDelegate = null;
			m_MouseMoveDelegate = null;
			m_MouseDownDelegate = null;
			m_KeyUpDelegate = null;
			m_KeyPressDelegate = null;
			m_KeyDownDelegate = null;
			m_DblClickDelegate = null;
			m_ClickDelegate = null;
		}
	}
}

namespace MDrawProLib {
	// Event interface MDrawProLib._DMDrawProEvents
	internal sealed class _DMDrawProEvents_EventProvider : _DMDrawProEvents_Event, System.IDisposable
	{
		/// <summary>
		/// Set once by the constructor; Init asks it for the connection point each time an add_
		/// finds that no point is held.
		/// </summary>
		private System.Runtime.InteropServices.UCOMIConnectionPointContainer m_ConnectionPointContainer;
		/// <summary>
		/// Every sink currently advised, in add order; it is null before the first add and again
		/// after the last remove or Disconnect, which is why the remove_ methods test it for null.
		/// </summary>
		private System.Collections.ArrayList m_aEventSinkHelpers;
		/// <summary>
		/// A null value means nothing is advised: add_ methods then run Init first, and Disconnect
		/// returns at once.
		/// </summary>
		private System.Runtime.InteropServices.UCOMIConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Obtains the connection point and starts a new empty sink list; it runs whenever an add_
		/// finds m_ConnectionPoint null, including after an earlier release, so the point and the
		/// list come into being together.
		/// </summary>
		private void Init()
		{
			System.Runtime.InteropServices.UCOMIConnectionPoint tmp;
			// FindConnectionPoint takes an interface identifier, so these bytes select whose
			// connection point is returned; the sinks later advised on it implement
			// _DMDrawProEvents.
			System.Guid g = new System.Guid(new byte[16]{
				0x02, 0x80, 0x30, 0x32, 0x4D, 0x64, 0x83, 0xA5, 0xAD, 0x61, 0x00, 0x40, 0x33, 0x33, 0xEC, 0x93});

			m_ConnectionPointContainer.FindConnectionPoint(ref g, out tmp);
			m_ConnectionPoint = (System.Runtime.InteropServices.UCOMIConnectionPoint)tmp;
			// The list is created here rather than in the constructor, so it exists only while a
			// connection point is held.
			m_aEventSinkHelpers = new System.Collections.ArrayList();
		}

		/// <summary>
		/// Each call advises a new sink, even for a handler already added, so adding the same
		/// handler twice makes two sinks and two calls per event, and each needs its own
		/// remove_MouseWheel.
		/// </summary>
		public void add_MouseWheel(_DMDrawProEvents_MouseWheelEventHandler eventHandler)
		{
			// The lock is on the provider itself; every add_, remove_ and Disconnect takes the
			// same lock, so Init, Advise and list changes never interleave across threads.
			System.Threading.Monitor.Enter(this);
			try
			{
				// Connects lazily on the first subscription, or on the first one after the last
				// remove_ or Disconnect released the point.
				if (m_ConnectionPoint == null)
					Init();

				_DMDrawProEvents_SinkHelper sinkHelper = new _DMDrawProEvents_SinkHelper();

				int dwCookie;
				// Advise runs while every delegate on the sink is still null, so an event arriving
				// before the next lines does nothing. If Advise throws, the sink never enters the
				// list and there is nothing to unadvise.
				m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
				sinkHelper.m_dwCookie = dwCookie;
				sinkHelper.m_MouseWheelDelegate = eventHandler;
				// Holding the sink in the list keeps it reachable and keeps its cookie for the
				// later Unadvise.
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes only the first sink, in add order, whose MouseWheel delegate equals the handler.
		/// Delegate equality compares target and method, so a new delegate built from the same
		/// method and object still matches. Removing a handler that was never added, or removing
		/// after Disconnect, finds nothing and changes nothing.
		/// </summary>
		public void remove_MouseWheel(_DMDrawProEvents_MouseWheelEventHandler eventHandler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				// nLen is read before any removal; a null list, meaning nothing is advised, gives
				// 0 and skips the loop.
				int nLen = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
				for (int i = 0; i < nLen; i++)
				{
					_DMDrawProEvents_SinkHelper sinkHelper = (_DMDrawProEvents_SinkHelper) m_aEventSinkHelpers[i];
					if (sinkHelper.m_MouseWheelDelegate != null && sinkHelper.m_MouseWheelDelegate.Equals(eventHandler))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						// nLen is the count before RemoveAt, so nLen <= 1 means this was the last
						// sink. With two sinks, removing one sees nLen 2 and the point stays;
						// removing the other then sees nLen 1 and releases the point and the list,
						// so the next add_ runs Init again.
						if (nLen <= 1)
						{
							System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						// Leaving the loop right after RemoveAt matters, because nLen no longer
						// matches the shortened list and a further pass could index past its end.
						break;
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Same steps as add_MouseWheel, but the handler goes into m_DropFileDelegate; it is the
		/// only delegate on this sink that receives a ref cancel for dropped files.
		/// </summary>
		public void add_DropFile(_DMDrawProEvents_DropFileEventHandler eventHandler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
					Init();

				_DMDrawProEvents_SinkHelper sinkHelper = new _DMDrawProEvents_SinkHelper();

				int dwCookie;
				m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
				sinkHelper.m_dwCookie = dwCookie;
				sinkHelper.m_DropFileDelegate = eventHandler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Only sinks whose m_DropFileDelegate is set are candidates; the null test skips sinks
		/// made by the other add_ methods before Equals is reached.
		/// </summary>
		public void remove_DropFile(_DMDrawProEvents_DropFileEventHandler eventHandler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				int nLen = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
				for (int i = 0; i < nLen; i++)
				{
					_DMDrawProEvents_SinkHelper sinkHelper = (_DMDrawProEvents_SinkHelper) m_aEventSinkHelpers[i];
					if (sinkHelper.m_DropFileDelegate != null && sinkHelper.m_DropFileDelegate.Equals(eventHandler))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						if (nLen <= 1)
						{
							System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Every Export subscriber gets its own sink and cookie, so two subscriptions mean two
		/// Advise registrations on the same connection point.
		/// </summary>
		public void add_Export(_DMDrawProEvents_ExportEventHandler eventHandler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
					Init();

				_DMDrawProEvents_SinkHelper sinkHelper = new _DMDrawProEvents_SinkHelper();

				int dwCookie;
				m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
				sinkHelper.m_dwCookie = dwCookie;
				sinkHelper.m_ExportDelegate = eventHandler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// The point is released when the removed sink was the last one of any kind, not just the
		/// last Export sink, because nLen counts sinks for all fifteen events.
		/// </summary>
		public void remove_Export(_DMDrawProEvents_ExportEventHandler eventHandler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				int nLen = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
				for (int i = 0; i < nLen; i++)
				{
					_DMDrawProEvents_SinkHelper sinkHelper = (_DMDrawProEvents_SinkHelper) m_aEventSinkHelpers[i];
					if (sinkHelper.m_ExportDelegate != null && sinkHelper.m_ExportDelegate.Equals(eventHandler))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						if (nLen <= 1)
						{
							System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Subscribing to OnHotSpot alone is enough to connect, since Init runs here when no point
		/// is held.
		/// </summary>
		public void add_OnHotSpot(_DMDrawProEvents_OnHotSpotEventHandler eventHandler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
					Init();

				_DMDrawProEvents_SinkHelper sinkHelper = new _DMDrawProEvents_SinkHelper();

				int dwCookie;
				m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
				sinkHelper.m_dwCookie = dwCookie;
				sinkHelper.m_OnHotSpotDelegate = eventHandler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unadvise uses the cookie that add_OnHotSpot stored. While the sink stays in the list the
		/// point is never released, so the point held now is the one that issued that cookie.
		/// </summary>
		public void remove_OnHotSpot(_DMDrawProEvents_OnHotSpotEventHandler eventHandler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				int nLen = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
				for (int i = 0; i < nLen; i++)
				{
					_DMDrawProEvents_SinkHelper sinkHelper = (_DMDrawProEvents_SinkHelper) m_aEventSinkHelpers[i];
					if (sinkHelper.m_OnHotSpotDelegate != null && sinkHelper.m_OnHotSpotDelegate.Equals(eventHandler))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						if (nLen <= 1)
						{
							System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// The handler is stored only after Advise has returned a cookie and that cookie has been
		/// saved on the sink.
		/// </summary>
		public void add_HitObject(_DMDrawProEvents_HitObjectEventHandler eventHandler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
					Init();

				_DMDrawProEvents_SinkHelper sinkHelper = new _DMDrawProEvents_SinkHelper();

				int dwCookie;
				m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
				sinkHelper.m_dwCookie = dwCookie;
				sinkHelper.m_HitObjectDelegate = eventHandler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Equals is called on the stored delegate with the given handler; a null handler matches
		/// nothing, so the loop runs to the end without changes.
		/// </summary>
		public void remove_HitObject(_DMDrawProEvents_HitObjectEventHandler eventHandler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				int nLen = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
				for (int i = 0; i < nLen; i++)
				{
					_DMDrawProEvents_SinkHelper sinkHelper = (_DMDrawProEvents_SinkHelper) m_aEventSinkHelpers[i];
					if (sinkHelper.m_HitObjectDelegate != null && sinkHelper.m_HitObjectDelegate.Equals(eventHandler))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						if (nLen <= 1)
						{
							System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Change handlers are added one sink at a time, like every other event, so their order in
		/// the list follows the order of the add_Change calls.
		/// </summary>
		public void add_Change(_DMDrawProEvents_ChangeEventHandler eventHandler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
					Init();

				_DMDrawProEvents_SinkHelper sinkHelper = new _DMDrawProEvents_SinkHelper();

				int dwCookie;
				m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
				sinkHelper.m_dwCookie = dwCookie;
				sinkHelper.m_ChangeDelegate = eventHandler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// After a match the loop stops, so if the same Change handler was added twice, one sink
		/// stays advised until a second remove_Change.
		/// </summary>
		public void remove_Change(_DMDrawProEvents_ChangeEventHandler eventHandler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				int nLen = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
				for (int i = 0; i < nLen; i++)
				{
					_DMDrawProEvents_SinkHelper sinkHelper = (_DMDrawProEvents_SinkHelper) m_aEventSinkHelpers[i];
					if (sinkHelper.m_ChangeDelegate != null && sinkHelper.m_ChangeDelegate.Equals(eventHandler))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						if (nLen <= 1)
						{
							System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// A Scroll handler takes no arguments; the sink is advised the same way as for events that
		/// carry data.
		/// </summary>
		public void add_Scroll(_DMDrawProEvents_ScrollEventHandler eventHandler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
					Init();

				_DMDrawProEvents_SinkHelper sinkHelper = new _DMDrawProEvents_SinkHelper();

				int dwCookie;
				m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
				sinkHelper.m_dwCookie = dwCookie;
				sinkHelper.m_ScrollDelegate = eventHandler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Clearing the list and the point together keeps the rule that a null point means no sinks
		/// are recorded.
		/// </summary>
		public void remove_Scroll(_DMDrawProEvents_ScrollEventHandler eventHandler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				int nLen = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
				for (int i = 0; i < nLen; i++)
				{
					_DMDrawProEvents_SinkHelper sinkHelper = (_DMDrawProEvents_SinkHelper) m_aEventSinkHelpers[i];
					if (sinkHelper.m_ScrollDelegate != null && sinkHelper.m_ScrollDelegate.Equals(eventHandler))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						if (nLen <= 1)
						{
							System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// MouseUp sinks share the single connection point and list with all other events; only the
		/// delegate field differs.
		/// </summary>
		public void add_MouseUp(_DMDrawProEvents_MouseUpEventHandler eventHandler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
					Init();

				_DMDrawProEvents_SinkHelper sinkHelper = new _DMDrawProEvents_SinkHelper();

				int dwCookie;
				m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
				sinkHelper.m_dwCookie = dwCookie;
				sinkHelper.m_MouseUpDelegate = eventHandler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unadvise happens after RemoveAt, inside the lock, so no other thread sees the sink in
		/// the list once it is being unadvised.
		/// </summary>
		public void remove_MouseUp(_DMDrawProEvents_MouseUpEventHandler eventHandler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				int nLen = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
				for (int i = 0; i < nLen; i++)
				{
					_DMDrawProEvents_SinkHelper sinkHelper = (_DMDrawProEvents_SinkHelper) m_aEventSinkHelpers[i];
					if (sinkHelper.m_MouseUpDelegate != null && sinkHelper.m_MouseUpDelegate.Equals(eventHandler))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						if (nLen <= 1)
						{
							System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Each MouseMove subscription creates a sink and an Advise registration, so heavy use of
		/// add and remove here repeats the full connect and disconnect cost.
		/// </summary>
		public void add_MouseMove(_DMDrawProEvents_MouseMoveEventHandler eventHandler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
					Init();

				_DMDrawProEvents_SinkHelper sinkHelper = new _DMDrawProEvents_SinkHelper();

				int dwCookie;
				m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
				sinkHelper.m_dwCookie = dwCookie;
				sinkHelper.m_MouseMoveDelegate = eventHandler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removing the last MouseMove sink releases the point only if no sink for any other event
		/// remains.
		/// </summary>
		public void remove_MouseMove(_DMDrawProEvents_MouseMoveEventHandler eventHandler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				int nLen = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
				for (int i = 0; i < nLen; i++)
				{
					_DMDrawProEvents_SinkHelper sinkHelper = (_DMDrawProEvents_SinkHelper) m_aEventSinkHelpers[i];
					if (sinkHelper.m_MouseMoveDelegate != null && sinkHelper.m_MouseMoveDelegate.Equals(eventHandler))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						if (nLen <= 1)
						{
							System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// The handler is stored after Advise, matching the order in every other add_ method.
		/// </summary>
		public void add_MouseDown(_DMDrawProEvents_MouseDownEventHandler eventHandler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
					Init();

				_DMDrawProEvents_SinkHelper sinkHelper = new _DMDrawProEvents_SinkHelper();

				int dwCookie;
				m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
				sinkHelper.m_dwCookie = dwCookie;
				sinkHelper.m_MouseDownDelegate = eventHandler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// A handler added through add_MouseUp is not matched here, because the test reads only
		/// m_MouseDownDelegate.
		/// </summary>
		public void remove_MouseDown(_DMDrawProEvents_MouseDownEventHandler eventHandler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				int nLen = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
				for (int i = 0; i < nLen; i++)
				{
					_DMDrawProEvents_SinkHelper sinkHelper = (_DMDrawProEvents_SinkHelper) m_aEventSinkHelpers[i];
					if (sinkHelper.m_MouseDownDelegate != null && sinkHelper.m_MouseDownDelegate.Equals(eventHandler))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						if (nLen <= 1)
						{
							System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// The KeyUp handler receives keyCode by ref through the sink, so it can change the key the
		/// caller sees.
		/// </summary>
		public void add_KeyUp(_DMDrawProEvents_KeyUpEventHandler eventHandler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
					Init();

				_DMDrawProEvents_SinkHelper sinkHelper = new _DMDrawProEvents_SinkHelper();

				int dwCookie;
				m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
				sinkHelper.m_dwCookie = dwCookie;
				sinkHelper.m_KeyUpDelegate = eventHandler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Matching is by delegate equality, not reference identity, so removing with a freshly
		/// created delegate for the same method and target works.
		/// </summary>
		public void remove_KeyUp(_DMDrawProEvents_KeyUpEventHandler eventHandler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				int nLen = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
				for (int i = 0; i < nLen; i++)
				{
					_DMDrawProEvents_SinkHelper sinkHelper = (_DMDrawProEvents_SinkHelper) m_aEventSinkHelpers[i];
					if (sinkHelper.m_KeyUpDelegate != null && sinkHelper.m_KeyUpDelegate.Equals(eventHandler))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						if (nLen <= 1)
						{
							System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Same connect-then-advise steps; the stored delegate receives keyAscii by ref.
		/// </summary>
		public void add_KeyPress(_DMDrawProEvents_KeyPressEventHandler eventHandler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
					Init();

				_DMDrawProEvents_SinkHelper sinkHelper = new _DMDrawProEvents_SinkHelper();

				int dwCookie;
				m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
				sinkHelper.m_dwCookie = dwCookie;
				sinkHelper.m_KeyPressDelegate = eventHandler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// When nothing is advised the list is null, nLen is 0, and the method just takes and
		/// releases the lock.
		/// </summary>
		public void remove_KeyPress(_DMDrawProEvents_KeyPressEventHandler eventHandler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				int nLen = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
				for (int i = 0; i < nLen; i++)
				{
					_DMDrawProEvents_SinkHelper sinkHelper = (_DMDrawProEvents_SinkHelper) m_aEventSinkHelpers[i];
					if (sinkHelper.m_KeyPressDelegate != null && sinkHelper.m_KeyPressDelegate.Equals(eventHandler))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						if (nLen <= 1)
						{
							System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// KeyDown and KeyUp subscriptions made with one handler object still produce two sinks,
		/// one per event.
		/// </summary>
		public void add_KeyDown(_DMDrawProEvents_KeyDownEventHandler eventHandler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
					Init();

				_DMDrawProEvents_SinkHelper sinkHelper = new _DMDrawProEvents_SinkHelper();

				int dwCookie;
				m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
				sinkHelper.m_dwCookie = dwCookie;
				sinkHelper.m_KeyDownDelegate = eventHandler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Only the first matching KeyDown sink is unadvised per call.
		/// </summary>
		public void remove_KeyDown(_DMDrawProEvents_KeyDownEventHandler eventHandler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				int nLen = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
				for (int i = 0; i < nLen; i++)
				{
					_DMDrawProEvents_SinkHelper sinkHelper = (_DMDrawProEvents_SinkHelper) m_aEventSinkHelpers[i];
					if (sinkHelper.m_KeyDownDelegate != null && sinkHelper.m_KeyDownDelegate.Equals(eventHandler))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						if (nLen <= 1)
						{
							System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Adding the same handler to DblClick and to Click creates two independent sinks with
		/// separate cookies.
		/// </summary>
		public void add_DblClick(_DMDrawProEvents_DblClickEventHandler eventHandler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
					Init();

				_DMDrawProEvents_SinkHelper sinkHelper = new _DMDrawProEvents_SinkHelper();

				int dwCookie;
				m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
				sinkHelper.m_dwCookie = dwCookie;
				sinkHelper.m_DblClickDelegate = eventHandler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// The release branch runs only when this sink was the sole entry in the list.
		/// </summary>
		public void remove_DblClick(_DMDrawProEvents_DblClickEventHandler eventHandler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				int nLen = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
				for (int i = 0; i < nLen; i++)
				{
					_DMDrawProEvents_SinkHelper sinkHelper = (_DMDrawProEvents_SinkHelper) m_aEventSinkHelpers[i];
					if (sinkHelper.m_DblClickDelegate != null && sinkHelper.m_DblClickDelegate.Equals(eventHandler))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						if (nLen <= 1)
						{
							System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Last of the add_ methods; like the others it holds the lock from Init through list
		/// insertion.
		/// </summary>
		public void add_Click(_DMDrawProEvents_ClickEventHandler eventHandler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
					Init();

				_DMDrawProEvents_SinkHelper sinkHelper = new _DMDrawProEvents_SinkHelper();

				int dwCookie;
				m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
				sinkHelper.m_dwCookie = dwCookie;
				sinkHelper.m_ClickDelegate = eventHandler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removing the final remaining sink here also drops the list, so a later remove_ call on
		/// any event sees nLen 0.
		/// </summary>
		public void remove_Click(_DMDrawProEvents_ClickEventHandler eventHandler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				int nLen = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
				for (int i = 0; i < nLen; i++)
				{
					_DMDrawProEvents_SinkHelper sinkHelper = (_DMDrawProEvents_SinkHelper) m_aEventSinkHelpers[i];
					if (sinkHelper.m_ClickDelegate != null && sinkHelper.m_ClickDelegate.Equals(eventHandler))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						if (nLen <= 1)
						{
							System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// The cast requires container to implement UCOMIConnectionPointContainer, otherwise an
		/// InvalidCastException is thrown here; no connection is made until the first add_.
		/// </summary>
		public _DMDrawProEvents_EventProvider(object container)
		{
			m_ConnectionPointContainer = (System.Runtime.InteropServices.UCOMIConnectionPointContainer) container;
		}

		/// <summary>
		/// Disconnect runs first, then the finalizer is suppressed because it would only repeat
		/// that work; a second Dispose is harmless, since Disconnect returns at once when the point
		/// is null.
		/// </summary>
		public void Dispose()
		{
			Disconnect();
			System.GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Runs Disconnect for a provider that was never disposed, so sinks still advised are
		/// unadvised and the point is released during finalization.
		/// </summary>
		~_DMDrawProEvents_EventProvider()
		{
			Disconnect();
		}

		/// <summary>
		/// Unadvises every sink still connected and releases the connection point.
		/// </summary>
		private void Disconnect()
		{
			// Takes the same lock as the add_ and remove_ methods, so no subscription can change
			// the list while it is being walked.
			System.Threading.Monitor.Enter(this);
			try
			{
				// A null point means nothing is advised, which also covers a second Dispose or a
				// finalizer that runs after Dispose.
				if (m_ConnectionPoint == null)
					return;
				// Each sink is unadvised by its own cookie; afterwards the list is dropped rather
				// than emptied.
				foreach (_DMDrawProEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
					m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
				// Any exception from Unadvise or from this release is caught below and ignored, so
				// Dispose and the finalizer return normally; if one is thrown, the remaining steps
				// are skipped and the fields keep their values.
				System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
				m_ConnectionPoint = null;
				m_aEventSinkHelpers = null;
			}
			catch (System.Exception)
			{
			}
			finally
			{
				// Exit in finally releases the lock even when the early return above is taken or
				// an exception was swallowed.
				System.Threading.Monitor.Exit(this);
			}
		}
	}
	
}
