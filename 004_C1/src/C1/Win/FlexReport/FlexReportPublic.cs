/*
 * Declares the public contracts a report uses to reach data and script names: an external
 * recordset source, a navigable recordset, a filterable recordset, a script name lookup, a group
 * node list, and an owner that exposes its C1FlexReport.
 */
#pragma warning disable 1591

namespace C1.Win.FlexReport
{
	using System;
	using System.ComponentModel;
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

	public interface IC1FlexReportExternalRecordset
	{
		void EditParams();
		/// <summary>
		/// Links the two recordset contracts, since an external source hands back an
		/// IC1FlexReportRecordset.
		/// </summary>
		IC1FlexReportRecordset GetRecordset();
		string Caption{ get; }
		string Params{ get; set; }
	}

	public interface IC1FlexReportRecordset
	{
		string[] GetFieldNames();
		System.Type[] GetFieldTypes();
		object GetFieldValue(int fieldIndex);
		bool BOF();
		bool EOF();
		void MoveFirst();
		void MoveLast();
		void MovePrevious();
		void MoveNext();
		int GetBookmark();
		void SetBookmark(int bkmk);
		int Count{ get; }
	}

	/// <summary>
	/// Implementers must supply every IC1FlexReportRecordset member as well as ApplyFilter, which
	/// returns a bool.
	/// </summary>
	public interface IC1FlexReportRecordsetFilter : IC1FlexReportRecordset
	{
		bool ApplyFilter(string filterExpression);
	}

	public interface IReportScriptContext
	{
		object GetObjectByName(string name);
		bool IsNameDefined(string name);
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public interface IGroupNodeList
	{
		int GetRecordCount();
		int GetFirstRecord();
		int GetLastRecord();
		GroupNode GetNode(int index);
		int Count{ get; }
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public interface IReportParameterValuesOwner
	{
		C1FlexReport Report{ get; }
	}

}

#pragma warning restore 1591
