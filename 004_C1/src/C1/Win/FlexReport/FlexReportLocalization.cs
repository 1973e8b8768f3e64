/*
 * Declares the public enumerations for report data providers, field and picture alignment, page
 * breaks, grouping, sorting, sections, text direction and watermarks. Members without explicit
 * values count up from the previous one, so an uninitialized field holds whichever member is 0, as
 * traced below.
 */
#pragma warning disable 1591

namespace C1.Win.FlexReport
{
	using System;
	using System.ComponentModel;
	using System.Drawing.Design;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Resources;
	using System.IO;
	using System.Windows.Forms;
	using System.Data;
	using System.Data.OleDb;
	using System.Data.Odbc;
	using System.Data.SqlClient;
	using System.Xml.Serialization;
	using C1.Win;
	using C1.Win.FlexReport;
	using C1.Win.FlexReport.Chart;
	using C1.Win.FlexReport.ScriptEngine;

	public enum DataProvider
	{
		Auto,
		OLEDB,
		ODBC,
		SqlServerCe3_5,
		SqlServerCe4_0,
		XmlFile,
		ExternalObject,
		SQLite,
		DbProviderFactory,
	}

	public enum FieldAlignEnum
	{
		/// <summary>
		/// General is -1, so LeftTop is 0 and is the default; the count ends with JustMiddle at 11.
		/// </summary>
		General = -1,
		LeftTop,
		CenterTop,
		RightTop,
		LeftBottom,
		CenterBottom,
		RightBottom,
		LeftMiddle,
		CenterMiddle,
		RightMiddle,
		JustTop,
		JustBottom,
		JustMiddle,
	}

	public enum FilterExpressionSyntax
	{
		DataView,
		VBScript,
	}

	public enum FontEmbedType
	{
		None,
		Auto,
	}

	public enum ForcePageBreakEnum
	{
		None,
		Before,
		After,
		BeforeAndAfter,
		/// <summary>
		/// PageBefore starts at 257 and the next two continue from it, so PageAfter is 258 and
		/// PageBeforeAndAfter 259, while None through BeforeAndAfter stay at 0 to 3.
		/// </summary>
		PageBefore = 257,
		PageAfter,
		PageBeforeAndAfter,
	}

	public enum GrowShrinkModeEnum
	{
		C1Report,
		Access,
	}

	public enum HdrFtrEnum
	{
		AllPages,
		NotWithReportHdr,
		NotWithReportFtr,
		NotWithReportHdrFtr,
	}

	public enum KeepTogetherEnum
	{
		KeepNothing,
		KeepWholeGroup,
		KeepFirstDetail,
	}

	public enum OrientationEnum
	{
		Auto,
		Portrait,
		Landscape,
	}

	public enum ParameterPassingMode
	{
		Default,
		Literal,
	}

	/// <summary>
	/// Its nine members share names and values 0 to 8 with FieldAlignEnum; General has no
	/// counterpart here.
	/// </summary>
	public enum PictureAlignEnum
	{
		LeftTop,
		CenterTop,
		RightTop,
		LeftBottom,
		CenterBottom,
		RightBottom,
		LeftMiddle,
		CenterMiddle,
		RightMiddle,
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum PictureHolderType
	{
		Empty,
		Image,
		Expression,
		File,
		Url,
		UnparsedString,
	}

	public enum PictureScaleEnum
	{
		Clip,
		Stretch,
		Scale,
		Tile,
		Hide,
	}

	/// <summary>
	/// Obsolete makes the compiler warn wherever this enum is used.
	/// </summary>
	[Obsolete]
	public enum PictureShowEnum
	{
		NoPages,
		AllPages,
		FirstPage,
		AllButFirstPage,
	}

	public enum RecordSourceType
	{
		Auto,
		TableDirect,
		StoredProcedure,
		Text,
	}

	public enum RunningSumEnum
	{
		NoRunningSum,
		SumOverGroup,
		SumOverAll,
	}

	public enum SectionTypeEnum
	{
		/// <summary>
		/// Undefined is -1 and Detail 0; group sections alternate from 5, so GroupHeaderN is 3 + 2N
		/// and GroupFooterN is 4 + 2N, e.g. GroupHeader2 = 7 and GroupFooter4 = 12.
		/// </summary>
		Undefined = -1,
		Detail,
		Header,
		Footer,
		PageHeader,
		PageFooter,
		GroupHeader1,
		GroupFooter1,
		GroupHeader2,
		GroupFooter2,
		GroupHeader3,
		GroupFooter3,
		GroupHeader4,
		GroupFooter4,
	}

	public enum SortDirection
	{
		Ascending,
		Descending,
	}

	public enum SortEnum
	{
		NoSort,
		Ascending,
		Descending,
	}

	public enum SplitBehavior
	{
		Never,
		SplitIfNeeded,
		KeepTogether,
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum TextDirectionEnum
	{
		Normal,
		Up,
		Down,
	}

	public enum WatermarkVisibility
	{
		Hidden,
		AllPages,
		FirstPage,
		AllButFirstPage,
	}
}

#pragma warning restore 1591
