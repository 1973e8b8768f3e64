/*
 * Holds the grid's public vocabulary. Enums cover alignment, borders, filtering, grouping,
 * selection, scrolling, presentation and hit-testing. Each grid event gets a delegate taking a
 * sender and an args object. One interface covers a value editor. Enums without explicit values
 * number their members from 0 in declaration order, so for each of them the first member is also
 * its default value.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;

namespace C1.Win.GaldaTia
{
	/// <summary>
	/// None is 0 and so the default; Custom is the last member, with value 10.
	/// </summary>
	public enum AggregateEnum
	{		
		None,
		Count,
		Sum,
		Average,
		Min,
		Max,
		Std,
		StdPop,
		Var,
		VarPop,
		Custom
	}

	/// <summary>
	/// Values are explicit, so reordering members would not change what a stored number means;
	/// General is 0 and thus the default.
	/// </summary>
	public enum AlignHorzEnum
	{
		General = 0,
		Near = 1,
		Center = 2,
		Far = 3,
		Justify = 4,
	}
			 
	public enum AlignVertEnum
	{
		Top = 0,
		Center = 1,
		Bottom = 2,
	}

	/// <summary>
	/// Default is 0 and None comes last with value 3, so a zero value does not mean filtering is
	/// off.
	/// </summary>
	public enum AllowFiltering
	{
		Default, 

		ByValue,

		ByCondition,

		None
	}
		
	/// <summary>
	/// Values skip 6 and are declared out of order; Center 5, Stretch 7, Tile 8 and Fill 9 equal
	/// the same-named members of AlignImageEnum, so a cast between the two maps each of these four
	/// to its namesake.
	/// </summary>
	[SuppressMessage("Microsoft.Usage", "CA2217:DoNotMarkEnumsWithFlags")]
	public enum BackgroundPictureDrawModeEnum
	{
		Center = 5,
		Tile = 8,
		Stretch = 7,
		Fill = 9
	}

	/// <summary>
	/// Like every delegate here, it takes the sender and an event-args object named after the
	/// event.
	/// </summary>
	public delegate void BandEventHandler(object sender, BandEventArgs e);

	public delegate void BeforeColEditEventHandler(object sender, BeforeColEditEventArgs e);

	public delegate void BeforeColUpdateEventHandler(object sender, BeforeColUpdateEventArgs e);
		
	public enum BorderTypeEnum 
	{
		None,
		Flat,
		Raised,
		Inset,
		Groove,
		Fillet,
		RaisedBevel,
		InsetBevel
	}

	/// <summary>
	/// Inside this namespace, this declaration and ErrorEventHandler below take precedence over
	/// types of the same name brought in by the using directives, such as
	/// System.ComponentModel.CancelEventHandler.
	/// </summary>
	public delegate void CancelEventHandler(object sender, CancelEventArgs e);
				 
	/// <summary>
	/// NormalCell is 0, so AllCells equals 0x0F, the OR of the four nonzero bits.
	/// Enum.HasFlag(NormalCell) is true for every value, so only equality with 0 identifies a plain
	/// cell.
	/// </summary>
	[SuppressMessage("Microsoft.Design", "CA1028:EnumStorageShouldBeInt32")]
	[Flags()]
	public enum CellStyleFlag
	{
		NormalCell = 0x00,
		CurrentCell =  0x01,
		MarqueeRow = 0x02,
		UpdatedCell = 0x04,
		SelectedRow = 0x08,
		AllCells = NormalCell | CurrentCell | MarqueeRow | UpdatedCell | SelectedRow
	}
		
	public enum CellTipEnum
	{
		NoCellTips,
		Anchored,
		Floating
	}

	public delegate void ColEventHandler(object sender, ColEventArgs e);

	public delegate void ColMoveEventHandler(object sender, ColMoveEventArgs e);

	public delegate void ColResizeEventHandler(object sender, ColResizeEventArgs e);
		
	/// <summary>
	/// The TypeConverter attribute makes TypeDescriptor, and with it the property grid, use
	/// ColumnMergeTypeConverter when converting this enum to and from other types.
	/// </summary>
	[TypeConverter(typeof(ColumnMergeTypeConverter))]
	public enum ColumnMergeEnum
	{
		None,
		Free,
		Restricted
	}

	public delegate void ComboEventHandler(object sender, ComboEventArgs e);

	/// <summary>
	/// None is 0, the default, and stands apart from the ten comparison operators that follow it.
	/// </summary>
	public enum ConditionOperator
	{
		None,
		Equals,
		NotEquals,
		GreaterThan,
		LessThan,
		GreaterThanOrEqualTo,
		LessThanOrEqualTo,
		Contains,
		DoesNotContain,
		BeginsWith,
		EndsWith
	}

	public delegate void CustomizeFilterEditorEventHandler(object sender, CustomizeFilterEditorEventArgs e);
		
	public enum DataViewEnum
	{
		Normal,
		Inverted,
		Form,
		GroupBy,
		MultipleLines,
		Hierarchical,
		MultipleLinesFixed
	}
	
	/// <summary>
	/// Explicit values run from 0 to 4; MoveNone is 0 and therefore the default.
	/// </summary>
	public enum DirectionAfterEnterEnum
	{
		MoveNone = 0,
		MoveRight = 1,
		MoveDown = 2,
		MoveLeft = 3,
		MoveUp = 4
	}
	
	public enum DropdownWidthEnum
	{
		Default,
		Column
	}

	public delegate void ErrorEventHandler(object sender, ErrorEventArgs e);

	public enum ExposeCellModeEnum
	{
		ScrollOnSelect,
		ScrollOnEdit,
		ScrollNever
	}

	public delegate void FetchCellStyleEventHandler(object sender, FetchCellStyleEventArgs e);

	public delegate void FetchCellTipsEventHandler(object sender, FetchCellTipsEventArgs e);

	public delegate void FetchRowStyleEventHandler(object sender, FetchRowStyleEventArgs e);

	public delegate void FetchScrollTipsEventHandler(object sender, FetchScrollTipsEventArgs e);

	public delegate void FilterEventHandler(object sender, FilterEventArgs e);

	public enum FilterSortType
	{
		Default,
		DataType
	}


	public enum FlatModeEnum
	{
		Standard,
		Flat,
		Popup,
		System
	}

	public enum ForeGroundPicturePositionEnum
	{
		Near,
		Far,
		LeftOfText,
		RightOfText,
		TopOfText,
		BottomOfText,
		PictureOnly,
		TextOnly
	}

	public delegate void FormatTextEventHandler(object sender, FormatTextEventArgs e);

	/// <summary>
	/// The blank lines only group related glyphs and do not affect values, which run from 0
	/// (ModifiedRow, the default) to 18.
	/// </summary>
	public enum GlyphType
	{
		ModifiedRow,
		AddNewRow,

		CurrentRow,
		StandardRow,

		HeaderRow,
		FooterRow,
		FilterBar,

		Collapsed,
		Expanded,

		ColInsertUp,
		ColInsertLeft,

		SortAscending,
		SortDescending,
		FilteredColumn,
		FilterEditor,
		ExpressionEditor,

		CheckBoxChecked,
		CheckBoxUnchecked,
		CheckBoxIndeterminate
	}

	public enum GradientModeEnum
	{
		None = 0,
		BackwardDiagonal = 1,
		ForwardDiagonal = 2,
		Horizontal = 3,
		Vertical = 4
	}

	public delegate void GroupColEventHandler(object sender, GroupColEventArgs e);

	public delegate void GroupColMoveEventHandler(object sender, GroupColMoveEventArgs e);
	
	public enum GroupIntervalEnum
	{
		Default,
		Date,
		Month,
		Year,
		Alphabetical,
		DateSpan,
		Custom
	}

	public delegate void GroupIntervalEventHandler(object sender, GroupIntervalEventArgs e);
		
	public enum GroupPositionEnum
	{
		Header,
		HeaderAndFooter,
		Footer
	}

	public delegate void GroupTextEventHandler(object sender, GroupTextEventArgs e);
	
	/// <summary>
	/// Gives the caller a value editor it can fill with SetValue, read back with GetValue, and ask
	/// through IsDroppedDown whether its drop-down part is open.
	/// </summary>
	public interface IConditionValueEditor 
	{
		void SetValue(object value);
		object GetValue();
		bool IsDroppedDown {get;}
	}

	/// <summary>
	/// Internal, unlike the rest of this file, so it stays out of the assembly's public surface.
	/// </summary>
	internal enum LayoutEnum
	{
		None,
		Modified
	}

	public enum LineStyleEnum
	{
		None,
		Single,
		Double,
		Raised,
		Inset
	}

	/// <summary>
	/// NoMarquee is 5, not 0, so the default value is DottedCellBorder; DottedRowBorder, declared
	/// last, is 7.
	/// </summary>
	public enum MarqueeEnum
	{
		DottedCellBorder,
		SolidCellBorder,
		HighlightCell,
		HighlightRow,
		HighlightRowRaiseCell,
		NoMarquee,
		FloatingEditor,
		DottedRowBorder,
	}

	public enum MultiSelectEnum
	{
		None,
		Simple,
		Extended
	}

	public enum OutlineModeEnum
	{
		StartCollapsed,
		StartExpanded
	}

	public delegate void OwnerDrawCellEventHandler(object sender, OwnerDrawCellEventArgs e);

	public delegate void OwnerDrawPageEventHandler(object sender, OwnerDrawPageEventArgs e);

	/// <summary>
	/// Zero is NotInGrid, so a default value reports a point outside the grid.
	/// </summary>
	public enum PointAtEnum
	{
		NotInGrid,
		AtCaption,
		AtSplitHeader,
		AtSplitSizeBox,
		AtRowSelect,
		AtRowSize,
		AtColumnHeader,
		AtColumnFooter,
		AtColumnSize,
		AtDataArea,
		AtGroupArea,
		AtGroupHeader,
		AtEmptyRow,
		AtAddNewRow,
		AtEmptyColumn,
		AtFilterBar
	}

	public enum PresentationEnum
	{
		Normal,
		RadioButton,
		ComboBox,
		SortedComboBox,
		CheckBox
	}

	public enum RelationState
	{
		None,
		Parent,
		Child
	}

	public delegate void RowColChangeEventHandler(object sender, RowColChangeEventArgs e);
		
	public enum RowSelectorEnum
	{
		AllRows,
		SelectedRows,
		CurrentRow
	}

	public enum RowSizingEnum
	{
		None,
		AllRows,
		IndividualRows
	}

	public enum RowTypeEnum
	{
		DataRow,
		CollapsedGroupRow,
		ExpandedGroupRow,
		FooterRow,
		ChildRow
	}

	/// <summary>
	/// Values are separate bits, 1 and 2; OR-ing both gives 3, which has no named member, so
	/// ToString returns "3".
	/// </summary>
	public enum ScrollBarEnum
	{
		Horizontal = 0x1,
		Vertical = 0x2
	}

	public enum ScrollBarStyleEnum
	{
		None,
		Always,
		Automatic
	}

	public enum SizeModeEnum
	{
		Scalable,
		Exact,
		NumberOfColumns
	}

	public enum SortDirEnum
	{
		None,
		Ascending,
		Descending
	}

	public delegate void SplitEventHandler(object sender, SplitEventArgs e);
		
	public enum TabActionEnum
	{
		ControlNavigation,
		ColumnNavigation,
		GridNavigation
	}

	public enum TextWrapping
	{
		NoWrap,
		Wrap,
		WrapWithOverflow
	}

	public delegate void UIStringsItemEventHandler(object sender, UIStringsItemEventArgs e);

	public delegate void UnboundColumnFetchEventHandler(object sender, UnboundColumnFetchEventArgs e);

	/// <summary>
	/// Custom is 0 and so the default value.
	/// </summary>
	public enum VisualStyle
	{
		Custom,
		System,
		Office2007Blue,
		Office2007Silver,
		Office2007Black,
		Office2010Blue,
		Office2010Silver,
		Office2010Black	
	}
}
