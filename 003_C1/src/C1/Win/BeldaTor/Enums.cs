/*
 * Declares plain value enums for layout breaks, page layout kinds, page areas, search scope,
 * parameter types, line slant, log severity, output ranges, page scaling and splitting.
 */
using System;
using System.ComponentModel;

namespace C1.Win.BeldaTor
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum LayoutBreak
	{
		/// <summary>
		/// Flags: each page variant adds bit 0x0100 to the plain Before/After bits, so PageBefore
		/// is 0x101 and still tests true when masked with Before.
		/// </summary>
		None			= 0,
		Before			= 0x1,
		After			= 0x2,
		BeforeAndAfter	= Before | After,
		PageBefore		= 0x0100 | Before,
		PageAfter		= 0x0100 | After,
		PageBeforeAndAfter	= 0x0100 | Before | After
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum PageLayoutKindEnum  // __xamldoc
	{
		Default = 0,
		FirstPage = 1,
		LastPage = 2,
		EvenPages = 3,
		OddPages = 4
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum PageArea  // __xamldoc
	{
		None,
		MarginLeftTop,
		MarginTop,
		MarginRightTop,
		MarginRight,
		MarginRightBottom,
		MarginBottom,
		MarginLeftBottom,
		MarginLeft,
		PageBody
	}

	public enum SearchScope
	{
		FirstOccurrence = 1,
		SinglePage = 2,
		/// <summary>
		/// WholeDocument is 0, so a default-initialized SearchScope means a whole-document search.
		/// </summary>
		WholeDocument = 0
	}

	/// <summary>
	/// Specifies the data types that can be used for a parameter's value.
	/// </summary>
	public enum ParameterType
	{
		Boolean,
		DateTime,
		Time,
		Date,
		Integer,
		Float,
		String,
	}

	public enum LineSlantEnum
	{
		NoLine,
		NoSlant,
		Down,
		Up
	}

	public enum LogEntrySeverity
	{
		Info,
		Warning,
		Error,
		Critical,
		Cancelled
	}

	public enum OutputRangeType
	{
		All,
		PageList,
		PageRange
	}

	public enum PageScaling
	{
		FitToPaper,
		FitToPrintableArea
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum SplitBehaviorEnum
	{
		Never,
		SplitIfNeeded,
		KeepTogether
	}
}
