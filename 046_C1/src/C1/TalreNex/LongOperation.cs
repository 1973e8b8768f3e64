using System;

namespace C1.TalreNex
{
	/// <summary>
	/// Provides data for the LongOperation event of a document and its writers: how far the operation is
	/// and whether a handler may cancel it.
	/// </summary>
	public class LongOperationEventArgs : EventArgs
	{
		private readonly double _complete;
		private readonly bool _canCancel;
		private bool _cancel;

		public LongOperationEventArgs(double complete, bool canCancel)
		{
			_complete = complete;
			_canCancel = canCancel;
		}

		public LongOperationEventArgs(double complete)
			: this(complete, true)
		{
		}

		/// <summary>Part of the operation done, 0 to 1.</summary>
		public double Complete
		{
			get { return _complete; }
		}

		/// <summary>Whether setting <see cref="Cancel"/> stops the operation.</summary>
		public bool CanCancel
		{
			get { return _canCancel; }
		}

		/// <summary>Set by a handler to stop the operation (only where <see cref="CanCancel"/>).</summary>
		public bool Cancel
		{
			get { return _cancel; }
			set { if (_canCancel) _cancel = value; }
		}
	}

	public delegate void LongOperationEventHandler(object sender, LongOperationEventArgs e);

	internal delegate void EventCollectionChangeEventHandler(object sender, EventCollectionChangeEventArgs e);
}
