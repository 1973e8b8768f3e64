/// <summary>
/// Scaling of a printed chart. The public PrintScaleEnum is cast to it by number: None prints at
/// natural size, Fade fits the page, Slide fits the height, Custom fits the width and Zoom
/// stretches each axis.
/// </summary>
internal enum AnimationMode
{
	None,
	Fade,
	Slide,
	Custom,
	Zoom
}

/// <summary>
/// Kind of input an event map answers: Default for a mouse button going down, Compact for a mouse
/// move, Expanded for a mouse button going up and Custom for a key press.
/// </summary>
internal enum DisplayMode
{
	Default,
	Compact,
	Expanded,
	Custom
}

/// <summary>
/// Flow of the legend items. The public LegendOrientationEnum is cast to it by number: Top is the
/// automatic choice, Left lays items out horizontally and Bottom vertically.
/// </summary>
internal enum LabelPosition
{
	Top,
	Left,
	Bottom,
	Right,
	Center
}

/// <summary>
/// State of a component licence.
/// </summary>
internal enum ComponentLevel
{
	Invalid,
	Valid,
	Expired
}
