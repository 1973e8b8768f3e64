using System;

namespace C1.Win.CybeLor
{
	/// <summary>
	/// Provides data for the <see cref="C1.Win.CybeLor.C1Combo.Mismatch"/> event.
	/// </summary>
	public class MismatchEventArgs : EventArgs
	{
		/// <summary>
		/// The handler may rewrite the entry; the combo reads this field back once the event
		/// returns.
		/// </summary>
		private string _newEntry;
		private bool _reposition;

		/// <summary>
		/// Only the combo creates these; Reposition starts at whatever the caller decides.
		/// </summary>
		internal MismatchEventArgs(string newEntry, bool reposition)
		{
			_newEntry = newEntry;
			_reposition = reposition;
		}

		/// <summary>
		/// Gets or sets the suggested character(s) based on user interaction.
		/// </summary>
		public string NewEntry
		{
			get	{ return _newEntry; }
			set { _newEntry = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether <see cref="NewEntry"/> will highlight a SelectDataItem.
		/// </summary>
		public bool Reposition
		{
			get { return _reposition; }
			set { _reposition = value; }
		}
	}
}
