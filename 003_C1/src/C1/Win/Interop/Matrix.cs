namespace C1.Win.Interop
{
	/// <summary>
	/// A 3x2 affine transform: x' = x * M11 + y * M21 + OffsetX, y' = x * M12 + y * M22 + OffsetY.
	/// </summary>
	public struct Matrix
	{
		public Matrix(double m11, double m12, double m21, double m22, double offsetX, double offsetY)
		{
			M11 = m11;
			M12 = m12;
			M21 = m21;
			M22 = m22;
			OffsetX = offsetX;
			OffsetY = offsetY;
		}

		public double M11 { get; set; }
		public double M12 { get; set; }
		public double M21 { get; set; }
		public double M22 { get; set; }
		public double OffsetX { get; set; }
		public double OffsetY { get; set; }
	}
}
