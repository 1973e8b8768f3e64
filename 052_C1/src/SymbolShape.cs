/// <summary>
/// Shapes drawn by <see cref="Marker"/>; the first sixteen keep the numbers of the public
/// SymbolShapeEnum, which is cast to this type.
/// </summary>
internal enum SymbolShape
{
	None,
	FilledBox,
	FilledCircle,
	OpenCircle,
	FilledTriangle,
	FilledInvertedTriangle,
	OpenTriangle,
	OpenInvertedTriangle,
	OpenBox,
	Star,
	OpenDiamond,
	FilledDiamond,
	VerticalLine,
	HorizontalLine,
	Plus,
	Cross,
	Asterisk,
	Circle,
	Diamond,
	InvertedTriangle,
	OpenSquare,
	Square,
	Triangle,
	X
}
