using System.ComponentModel;

namespace C1.Win.GaldaTia
{
	/// <summary>
	/// Arguments of the grid's cancelable events (row resize, scroll, selection change...).
	/// </summary>
	public class CancelEventArgs : System.ComponentModel.CancelEventArgs
	{
	}

	/// <summary>
	/// Passed to the Scroll event before a split scrolls; setting Cancel keeps the old position.
	/// </summary>
	public class CancelScrollEventArgs : CancelEventArgs
	{
		private readonly int oldValue;
		private readonly int newValue;

		internal CancelScrollEventArgs(int oldValue, int newValue)
		{
			this.oldValue = oldValue;
			this.newValue = newValue;
		}

		/// <summary>
		/// The scroll position before the scroll.
		/// </summary>
		public int OldValue
		{
			get { return oldValue; }
		}

		/// <summary>
		/// The scroll position the split is about to take.
		/// </summary>
		public int NewValue
		{
			get { return newValue; }
		}
	}
}
