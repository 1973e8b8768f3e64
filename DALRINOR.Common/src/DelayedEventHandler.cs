using System;
using System.Collections.Generic;
using System.Threading;

namespace DALRINOR.Common
{
	/// <summary>
	/// Runs an action once after a delay, keyed by its owner and a name: callers ask whether one is
	/// pending (and so coalesce repeated events into it), or schedule one. A pending event that is
	/// asked for with restart set waits its whole delay again (the last of a burst of events counts).
	/// </summary>
	public static partial class DelayedEventHandler
	{
		private sealed class Pending
		{
			public Timer Timer;
			public int Delay;
			public Action Action;
		}

		private static readonly Dictionary<Tuple<object, string>, Pending> _Pending = new Dictionary<Tuple<object, string>, Pending>();

		/// <summary>
		/// Whether an event of this owner and name is waiting to run.
		/// </summary>
		public static bool DelayedEvent(object owner, string name)
		{
			return DelayedEvent(owner, name, false);
		}

		/// <summary>
		/// Whether an event of this owner and name is waiting to run; with <paramref name="restart"/> a
		/// waiting event starts its delay again.
		/// </summary>
		public static bool DelayedEvent(object owner, string name, bool restart)
		{
			lock (_Pending)
			{
				Pending pending;
				if (!_Pending.TryGetValue(Tuple.Create(owner, name), out pending))
					return false;
				if (restart)
					pending.Timer.Change(pending.Delay, Timeout.Infinite);
				return true;
			}
		}

		/// <summary>
		/// Runs <paramref name="action"/> after <paramref name="delay"/> milliseconds, posted to
		/// <paramref name="context"/> (the caller's UI thread) when one is given. An event of the same owner
		/// and name that is still waiting is replaced.
		/// </summary>
		public static void DelayedEvent(object owner, string name, SynchronizationContext context, int delay, Action action, bool restartable = false)
		{
			var key = Tuple.Create(owner, name);
			lock (_Pending)
			{
				Pending old;
				if (_Pending.TryGetValue(key, out old))
					old.Timer.Dispose();
				var pending = new Pending { Delay = delay, Action = action };
				pending.Timer = new Timer(state => {
					lock (_Pending)
					{
						Pending current;
						if (!_Pending.TryGetValue(key, out current) || current != pending)
							return;
						_Pending.Remove(key);
						pending.Timer.Dispose();
					}
					if (context != null)
						context.Post(s => action(), null);
					else
						action();
				}, null, Timeout.Infinite, Timeout.Infinite);
				_Pending[key] = pending;
				pending.Timer.Change(delay, Timeout.Infinite);
			}
		}
	}
}
