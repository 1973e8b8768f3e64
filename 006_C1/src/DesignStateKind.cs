/// <summary>
/// The part of the selected item (or status bar) that the ribbon designer is editing in place.
/// </summary>
internal enum DesignStateKind
{
	/// <summary>Nothing is edited in place.</summary>
	None,
	/// <summary>The item as a whole is selected (no part of it is edited).</summary>
	Item = None,
	/// <summary>The selected tab's caption.</summary>
	TabCaption,
	/// <summary>A group's caption.</summary>
	GroupCaption,
	/// <summary>A contextual tab group's caption.</summary>
	ContextTabCaption,
	/// <summary>An item's label.</summary>
	ItemLabel,
	/// <summary>An item's text.</summary>
	ItemText,
	/// <summary>An item's check box.</summary>
	CheckBox,
	/// <summary>The status bar's left pane area.</summary>
	StatusBarLeft,
	/// <summary>The status bar's right pane area.</summary>
	StatusBarRight
}
