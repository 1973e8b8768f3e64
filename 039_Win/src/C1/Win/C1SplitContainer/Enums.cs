namespace C1.Win.C1SplitContainer
{
	/// <summary>
	/// The side of the container that a panel docks to.
	/// </summary>
	public enum PanelDockStyle
	{
		Left = 0,
		Top = 1,
		Right = 2,
		Bottom = 3,
	}

	/// <summary>
	/// Alignment of a panel's header text.
	/// </summary>
	public enum PanelTextAlign
	{
		Left = 0,
		Center = 1,
		Right = 2,
	}

	/// <summary>
	/// The colour sets of the split container; Custom keeps the colours that are set.
	/// </summary>
	public enum VisualStyle
	{
		Custom = 0,
		System = 1,
		Office2007Blue = 2,
		Office2007Silver = 3,
		Office2007Black = 4,
		Office2010Blue = 5,
		Office2010Silver = 6,
		Office2010Black = 7,
		Windows7 = 8,
	}

	/// <summary>
	/// Which appearance property of a container changed, when nested containers are told of it.
	/// </summary>
	internal enum ChangeKind
	{
		Layout,
		VisualStyle,
		BackColor,
		ForeColor,
		Font,
		BorderColor,
		BoldHeaderFont,
		CloseButtonToolTip,
		CollapsedToolTip,
		CollapsingToolTip,
		CollapsingAreaColor,
		CollapsingCueColor,
		EnlargeCollapsingHandle,
		FixedLineColor,
		FixedLineWidth,
		HeaderBackColor,
		HeaderForeColor,
		HeaderHeight,
		HeaderLineWidth,
		HeaderTextOffset,
		LineBelowHeader,
		SplitterColor,
		SplitterMovingColor,
		SplitterMovingOpacity,
		SplitterWidth,
		ToolTipBackColor,
		ToolTipBorder,
		ToolTipBorderColor,
		ToolTipFont,
		ToolTipForeColor,
		ToolTipGradient,
		ToolTipRoundedCorners,
		ToolTipShadow,
		ToolTipUseFading,
		UseSizingCursor,
	}

	/// <summary>
	/// The default styles that SplitContainerTheme holds, one slot each, numbered from zero.
	/// </summary>
	internal enum ScStyles
	{
		CollapsingArea,
		CollapsingHandle,
		FixedLine,
		OuterPanel,
		PanelHeader,
		PanelHeaderText,
		PanelHost,
		PanelTextCell,
		CloseButtonCell,
		CloseButton,
		Splitter,
		ViewPanel,
	}

	/// <summary>
	/// The screen scaling step; its name is the suffix of the image resources built for it.
	/// </summary>
	internal enum DpiMode
	{
		Default,
		Dpi120,
		Dpi144,
		Dpi192,
		Dpi240,
		HighDpi,
	}
}
