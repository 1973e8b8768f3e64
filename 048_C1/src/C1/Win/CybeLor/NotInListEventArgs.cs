using System;

namespace C1.Win.CybeLor
{
	/// <summary>
	/// Provides data for the <see cref="C1.Win.CybeLor.C1Combo.NotInList"/> event.
	/// </summary>
	public class NotInListEventArgs : EventArgs
	{
		/// <summary>
		/// Holds the typed text; the handler may replace it, so the caller reads it back after the
		/// event rather than trusting its own copy.
		/// </summary>
		private string _newEntry;
		private bool _retry;

		/// <summary>
		/// Internal so only the combo raises the event; both values are the starting state a
		/// handler may overwrite.
		/// </summary>
		internal NotInListEventArgs(string newEntry, bool retry)
		{
			_newEntry = newEntry;
			_retry = retry;
		}

		/// <summary>
		/// Gets or sets the new text to display in the C1Combo control.
		/// </summary>
		public string NewEntry
		{
			get { return _newEntry; }
			set { _newEntry = value; }
		}

		/// <summary>
		/// Determines whether SelectedValue will be set if the handler changes <see cref="NewEntry"/>.
		/// This property has no effect unless <see cref="NewEntry"/> is set.
		/// </summary>
		/// <remarks>The property has effect only when <see cref="C1.Win.CybeLor.C1Combo.LimitToList"/> is set to false.
		/// In this case, there may not be a SelectDataItem for a new entry which is added by the user.
		/// However, because the <see cref="NotInList"/> event fires an opportunity exists to add a new SelectDataItem.</remarks>
		public bool Retry
		{
			// Read after the handlers return; only meaningful together with a changed NewEntry.
			get { return _retry; }
			set { _retry = value; }
		}
	}
}
