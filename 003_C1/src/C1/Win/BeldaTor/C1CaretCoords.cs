using C1.Win.Interop;

namespace C1.Win.BeldaTor
{
	/// <summary>
	/// A caret: the line from its top point (Min) to its bottom point (Max).
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public struct C1CaretCoords
	{
		public C1CaretCoords(Point min, Point max)
		{
			Min = min;
			Max = max;
		}

		public Point Min;
		public Point Max;
	}
}
