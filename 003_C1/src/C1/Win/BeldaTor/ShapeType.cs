/*
 * Lists nine shape kinds, from None through Polygon, in declaration order.
 */
namespace C1.Win.BeldaTor
{
	public enum ShapeType // __xamldoc
	{
		None,
		Line,
		IsoscelesTriangle,
		RightTriangle,
		Rectangle,
		Ellipse,
		Arc,
		Pie,
		Polygon
	}
}
