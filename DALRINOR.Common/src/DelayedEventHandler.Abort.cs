using System;

namespace DALRINOR.Common
{
	public static partial class DelayedEventHandler
	{
		/// <summary>
		/// Cancels the waiting event of this owner and name, if any; with <paramref name="runPendingAction"/>
		/// its action runs at once on the caller's thread instead of after the delay.
		/// </summary>
		public static void AbortDelayedEvent(object owner, string name, bool runPendingAction)
		{
			Pending pending;
			lock (_Pending)
			{
				var key = Tuple.Create(owner, name);
				if (!_Pending.TryGetValue(key, out pending))
					return;
				_Pending.Remove(key);
				pending.Timer.Dispose();
			}
			if (runPendingAction)
				pending.Action();
		}
	}
}
