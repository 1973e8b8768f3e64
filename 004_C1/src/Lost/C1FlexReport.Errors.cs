using System;

namespace C1.Win.FlexReport
{
	public partial class C1FlexReport
	{
		/// <summary>
		/// Occurs when making the report meets an error; a handler that sets
		/// <see cref="ReportErrorEventArgs.Handled"/> lets the report go on without the failing part.
		/// </summary>
		public event ReportErrorEventHandler ReportError;

		/// <summary>
		/// Raises <see cref="ReportError"/>; returns whether a handler took the error.
		/// </summary>
		protected virtual bool OnReportError(Exception exception)
		{
			var handler = ReportError;
			if (handler == null)
				return false;
			var e = new ReportErrorEventArgs(exception);
			handler(this, e);
			return e.Handled;
		}

		/// <summary>
		/// Empties the report: its groups, the fields of its sections and its rows.
		/// </summary>
		public void Clear()
		{
			Groups.Clear();
			foreach (Section s in Sections)
				s.Fields.Clear();
			DataSource.Recordset = null;
			DataSource.RecordSource = null;
		}
	}
}
