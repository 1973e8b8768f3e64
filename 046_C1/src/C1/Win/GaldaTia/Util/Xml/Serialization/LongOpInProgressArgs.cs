using System;

namespace C1.Win.GaldaTia.Util.Xml.Serialization
{
	/// <summary>
	///		Summary description for LongOpInProgressArgs.
	/// </summary>
	public class LongOpInProgressArgs : EventArgs
	{
		/// <summary>
		/// Set by a handler to ask that the running operation be cancelled, though the operation is
		/// not required to stop.
		/// </summary>
		public bool CancelIfPossible = false;
	} // LongOpInProgressArgs
} // namespace
