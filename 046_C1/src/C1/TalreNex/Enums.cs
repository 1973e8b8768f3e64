namespace C1.TalreNex
{
	// Enumerations of the document model whose declarations were missing; members are the ones the model uses.

	public enum SplitBehaviorEnum
	{
		Never,
		SplitIfNeeded,
		SplitIfLarge,
		SplitNewPage,
	}

	// Same order as LengthBase.s_unitsNames ("def", "doc", "in", ...), which is indexed by these values.
	public enum UnitTypeEnum
	{
		/// <summary>
		/// The values are indices into that table. Inserting or moving a member makes every unit
		/// after it read the wrong name, so new units go at the end of both.
		/// </summary>
		Default,
		Document,
		Inch,
		Mm,
		Pica,
		Pixel,
		Point,
		Twip,
		InHs,
		Display,
		Cm,
		Em,
		Ex,
		LineSpacing,
	}

	public enum TableSizingModeEnum
	{
		Default,
		Auto,
		Fixed,
	}

	public enum StackingRulesEnum
	{
		BlockLeftToRight,
		BlockTopToBottom,
	}


	public enum AlignHorzEnum
	{
		Left,
		Center,
		Right,
		Justify,
	}

	public enum AlignVertEnum
	{
		Top,
		Center,
		Bottom,
		Justify,
	}

	public enum MeasurementDeviceEnum
	{
		Printer,
		Screen,
	}

	public enum BeldaTorFormatEnum
	{
		C1d,
		C1db,
		Xml,
		Binary,
	}

	/// <summary>
	/// None is 0, so an unset field is None, not Default.
	/// </summary>
	public enum PageLayoutKindEnum
	{
		None,
		Default,
		FirstPage,
		LastPage,
		OddPages,
		EvenPages,
	}

	public enum ImageAlignVertEnum
	{
		Top,
		Center,
		Bottom,
	}

	public enum ImageAlignHorzEnum
	{
		Left,
		Center,
		Right,
	}

	public enum DimensionEnum
	{
		Default,
		Left,
		Top,
		Right,
		Bottom,
		Width,
		Height,
	}

	public enum ReferenceEnum
	{
		Self,
		Parent,
		Prev,
		Next,
		Page,
		Column,
		PageIndex,
		Id,
		Name,
	}

	public enum TextPositionEnum
	{
		Normal,
	}

	public enum TabAlignmentEnum
	{
		Left,
	}

	public enum BreakEnum
	{
		None,
		Line,
		Column,
		Page,
	}

	public enum PageBreakBehaviorEnum
	{
		Default,
		MustBreak,
		PreferredBreak,
	}

	public enum DocumentCreationMode
	{
		Unknown,
	}

	public enum BusyStateEnum
	{
		Ready,
		Saving,
	}

	public enum DocumentOriginEnum
	{
		C1PrintDocument,
	}

	public enum EventCollectionChangeTypeEnum
	{
		DeleteItem,
		InsertItem,
		Reset,
		SetItem,
	}

	public enum PageDirectionEnum
	{
		Default,
	}

	public enum PageNumberingChangeModeEnum
	{
		Increment,
		Restart,
	}

	/// <summary>
	/// Collapse is 0, so an unset field is Collapse, not Visible.
	/// </summary>
	public enum VisibilityEnum
	{
		Collapse,
		Visible,
	}

	public enum BordersSplitMode
	{
		None,
		Square,
	}

	public enum StretchTableEnum
	{
		None,
		AllVectors,
		LastVectorOnPage,
	}

	public enum FlowAlignEnum
	{
		Default,
		Near,
	}

	public enum WordWrapMode
	{
		Normal,
	}

	public enum CellSplitBehaviorEnum
	{
		Copy,
		Split,
	}

	public enum ThreeStateEnum
	{
		/// <summary>
		/// Undefined is 0, so an unset field means "not given" rather than False.
		/// </summary>
		Undefined,
		False,
		True,
	}

	public enum StretchColumnEnum
	{
		Default,
	}

	public enum StretchRowEnum
	{
		Default,
	}

	public enum TableHeaderEnum
	{
		None,
		Column,
		Page,
	}

	public enum TableFooterEnum
	{
		None,
		Column,
		Page,
	}

	public enum TagListInputParamsTypeEnum
	{
		ComboBox,
	}

	public enum C1HyperlinkStateEnum
	{
		Normal,
	}

	public enum PageJumpTypeEnum
	{
		Absolute,
		First,
	}
}
