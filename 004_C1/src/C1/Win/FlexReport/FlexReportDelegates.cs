/*
 * Declares the handler signatures for report error, general report and script-object lookup
 * events; each takes the raising object and a matching event-args type, in the standard .NET event
 * pattern.
 */
#pragma warning disable 1591

namespace C1.Win.FlexReport
{
	using System.Drawing.Design;
	using System.Drawing.Imaging;
	using System.Resources;
	using System.Windows.Forms;
	using System.Data.OleDb;
	using System.Data.Odbc;
	using System.Data.SqlClient;
	using System.Xml.Serialization;
	using C1.Win;
	using C1.Win.FlexReport;
	using C1.Win.FlexReport.Chart;
	using C1.Win.FlexReport.ScriptEngine;

	public delegate void ReportErrorEventHandler(object sender, ReportErrorEventArgs e);
	public delegate void ReportEventHandler(object sender, ReportEventArgs e);

	public delegate void ReportGetScriptObjectEventHandler(object sender, ReportGetScriptObjectEventArgs e);

}

#pragma warning restore 1591
