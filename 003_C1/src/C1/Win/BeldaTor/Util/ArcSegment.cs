/*
 * Holds an arc's end point, size, rotation angle, sweep direction and small-or-large choice as
 * public fields.
 */
using System.ComponentModel;
using C1.Win.Interop;

namespace C1.Win.BeldaTor.Util
{
	[EditorBrowsable(EditorBrowsableState.Never)]  // __xamldoc
	public struct ArcSegment
	{
		public ArcSize ArcSize;
		public Point Point;
		public float RotationAngle;
		public Size Size;
		public SweepDirection SweepDirection;
	}
}
