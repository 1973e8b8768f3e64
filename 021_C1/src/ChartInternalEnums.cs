using System;

/// <summary>Part of an axis scroll bar under the mouse.</summary>
internal enum ScrollHitPart
{
	None, First, Decrement, PageDecrement, Thumb, PageIncrement, Increment, Last, Scale
}

/// <summary>State and part of a scroll bar button being drawn.</summary>
internal enum ScrollButtonStyle
{
	Normal, Hot, Pressed, btnLess, btnMore, btnFill
}

/// <summary>Where a printed drawing is placed on the page.</summary>
internal enum PrintDestination
{
	Fit, UpperLeft, Right, Bottom, BottomRight
}

/// <summary>Marker shapes; in the order of C1.Win.C1Chart.SymbolShapeEnum, which is cast to it.</summary>
internal enum SymbolShape
{
	None, Square, Circle, Triangle, Diamond, InvertedTriangle, Asterisk, VerticalLine, HorizontalLine, Plus, X,
	OpenCircle, OpenSquare, OpenTriangle, OpenDiamond, OpenInvertedTriangle
}

/// <summary>Colour schemes of the chart palette; the values match C1.Win.C1Chart.ColorGeneration.</summary>
internal enum ColorPaletteKind
{
	CurrentPlatform, Office, Grayscale, Apex, Aspect, Civic, Concourse, Equity, Flow, Foundry, Median, Metro, Module,
	Opulent, Oriel, Origin, Paper, Solstice, ColoredTechnic, Trek, Urban, Verve
}

/// <summary>Face of a 3D element being shaded.</summary>
internal enum ColorRole
{
	Front, Top, Lightened, Darkened
}

/// <summary>Shape of the light of a visual effect.</summary>
public enum LightShape
{
	Rectangle, Ellipse, Edge
}

/// <summary>Fall-off of the light of a visual effect.</summary>
public enum LightGradient
{
	Triangle, SigmeBell, Radial
}

/// <summary>Drawing options of a fill collection (flags).</summary>
[Flags]
internal enum ChartResources
{
	Default = 0, NoShadows = 1, AntiAlias = 2, Default3D = 4, DefaultShading = 8
}

/// <summary>Placements tried by the label arranger (flags).</summary>
[Flags]
internal enum ArrangementOptions
{
	Auto = 0, Left = 1, Right = 2, Top = 4, Bottom = 8, TopLeft = 16, TopRight = 32, BottomLeft = 64, Center = 256
}

/// <summary>Search used by the label arranger; the values match C1.Win.C1Chart.AutoLabelArrangementMethodEnum.</summary>
internal enum ArrangeMode
{
	Decimation, Greedy, Annealing
}

/// <summary>Position of a label around its point.</summary>
internal enum LabelPlacement
{
	Center2, Top2, Bottom2, Left2, Right2, TopLeft2, TopRight2, BottomLeft,
	CenterOuter, TopOuter, BottomOuter, LeftOuter, RightOuter, TopLeftOuter, TopRightOuter, BottomLeftOuter
}

/// <summary>Kind of a fill item.</summary>
internal enum ShapeKind
{
	Solid, Gradient, SpreadGradient, Path, OutlinePath, Rectangle, Pie, Donut, String
}

/// <summary>Asks the listeners which properties of a visual effect the property grid leaves out.</summary>
internal class GroupOptionsEventArgs : EventArgs
{
	/// <summary>Names of the properties to leave out; null leaves all in.</summary>
	internal string[] RemovedProperties;
}

internal delegate void GroupOptionsHandler(object sender, GroupOptionsEventArgs e);

/// <summary>Interaction started by a mouse action; None when no action matches.</summary>
internal enum ActionResult
{
	None, Translate, Scale, Zoom, Rotate
}

/// <summary>An element that the legend lists under its label (series, point style, trend line, function).</summary>
internal interface ChartElement2
{
	string Label { get; }
}
