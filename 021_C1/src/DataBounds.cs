/// <summary>
/// Minimum and maximum data values along the X, Y and Z axes.
/// </summary>
internal class DataBounds
{
	/// <summary>
	/// Min starts at MaxValue and max at MinValue so that the first value compared replaces both.
	/// </summary>
	internal double MinX = double.MaxValue;
	internal double MaxX = double.MinValue;
	internal double MinY = double.MaxValue;
	internal double MaxY = double.MinValue;
	internal double MinZ = double.MaxValue;
	internal double MaxZ = double.MinValue;
}
