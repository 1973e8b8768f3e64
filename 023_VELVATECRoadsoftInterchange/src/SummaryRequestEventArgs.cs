/*
 * Event data carrying one ICN string, fixed at construction and exposed read-only.
 */
namespace VELVATEC.Roadsoft.Interchange
{
	using System;
	using System.Diagnostics;

	// Event Argument for summary request.
	internal class SummaryRequestEventArgs : EventArgs
	{
		private string _ICN;

		internal SummaryRequestEventArgs( string icn ) { _ICN = icn; }

		public string ICN { [DebuggerStepThrough] get { return _ICN; } }
	}
}
