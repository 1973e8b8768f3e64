using System;
using System.Diagnostics.CodeAnalysis;

namespace C1.Win.CybeLor
{
	// Enumerations of the list controls; the ones the grid (C1.Win.GaldaTia) shares are declared as there.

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
	/// The numbers are set explicitly and do not follow declaration order (Stretch = 7 is declared
	/// after Tile = 8). Keep each number when editing, because code using the raw integer sees
	/// these values, not the position.
	/// </summary>
	[SuppressMessage("Microsoft.Usage", "CA2217:DoNotMarkEnumsWithFlags")]
	public enum BackgroundPictureDrawModeEnum
	{
		Center = 5,
		Tile = 8,
		Stretch = 7,
		Fill = 9
	}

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
	/// Each member except NormalCell is a single bit, so several states combine with bitwise OR.
	/// </summary>
	[SuppressMessage("Microsoft.Design", "CA1028:EnumStorageShouldBeInt32")]
	[Flags()]
	public enum CellStyleFlag
	{
		/// <summary>
		/// NormalCell is zero, so a (value &amp; NormalCell) test is always zero and
		/// HasFlag(NormalCell) is always true. Test for it by comparing the whole value with 0.
		/// </summary>
		NormalCell = 0x00,
		CurrentCell =  0x01,
		MarqueeRow = 0x02,
		UpdatedCell = 0x04,
		SelectedRow = 0x08,
		/// <summary>
		/// 0x00 | 0x01 | 0x02 | 0x04 | 0x08 = 0x0F, so AllCells is 15.
		/// </summary>
		AllCells = NormalCell | CurrentCell | MarqueeRow | UpdatedCell | SelectedRow
	}

	public enum CellTipEnum
	{
		NoCellTips,
		Anchored,
		Floating
	}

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

	public enum ExposeCellModeEnum
	{
		ScrollOnSelect,
		ScrollOnEdit,
		ScrollNever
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

	public enum GradientModeEnum
	{
		None = 0,
		BackwardDiagonal = 1,
		ForwardDiagonal = 2,
		Horizontal = 3,
		Vertical = 4
	}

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

	public enum ScrollBarEnum
	{
		/// <summary>
		/// The values are separate bits, so Horizontal | Vertical gives 3, a value with no named
		/// member.
		/// </summary>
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

	public enum TabActionEnum
	{
		ControlNavigation,
		ColumnNavigation,
		GridNavigation
	}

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

	/// <summary>How a search compares the text with the values of the list.</summary>
	public enum MatchCompareEnum
	{
		LessThan,
		LessThanOrEqual,
		Equal,
		GreaterThanOrEqual,
		GreaterThan,
		PartiallyEqual,
		IncludeEqual,
	}

	/// <summary>Which columns a search looks in.</summary>
	public enum MatchColEnum
	{
		DisplayMember,
		CurrentSelectedCol,
		CurrentMousePos,
		LeftVisibleCol,
		RightVisibleCol,
		AllCols,
	}

	/// <summary>How typing in the list selects an entry.</summary>
	public enum MatchEntryEnum
	{
		None,
		Standard,
		Extended,
	}

	/// <summary>Where the list takes its rows from.</summary>
	public enum DataModeEnum
	{
		Normal,
		AddItem,
	}

	/// <summary>Vertical alignment of text.</summary>
	public enum VerticalAlignEnum
	{
		Top,
		Middle,
		Bottom,
	}

	/// <summary>State of a drop-down button.</summary>
	public enum ButtonStateEnum
	{
		Normal,
		Hover,
		Pushed,
		Inactive,
	}

	/// <summary>Kind of condition of a cell style rule.</summary>
	internal enum CellConditionKind
	{
		Simple,
		StringBased,
		RegularExpression,
		NotRegex,
	}

	/// <summary>Parts of a cell to draw.</summary>
	[System.Flags]
	public enum DrawCellFlags
	{
		None = 0,
		Background = 1,
		Border = 2,
		Content = 4,
		All = Background | Border | Content,
	}
}

namespace C1.Win.CybeLor
{
	/// <summary>How a drag of list items starts.</summary>
	public enum DragModeEnum
	{
		Manual,
		Automatic,
	}

	/// <summary>How the list accepts items dropped on it.</summary>
	public enum DropModeEnum
	{
		None,
		Manual,
		Automatic,
	}

	/// <summary>Kind of combo: a text box with a drop-down, a text box with the list always shown, or a drop-down that only picks.</summary>
	public enum ComboStyleEnum
	{
		DropdownCombo,
		SimpleCombo,
		DropdownList,
	}

	/// <summary>Where the drop-down opens relative to the combo.</summary>
	public enum DropdownPositionEnum
	{
		DefaultPosition,
		LeftDown,
		LeftUp,
		RightDown,
		RightUp,
	}

	/// <summary>How many items the user can select.</summary>
	public enum SelectionModeEnum
	{
		None,
		One,
		MultiSimple,
		MultiExtended,
		CheckBox,
	}
}
