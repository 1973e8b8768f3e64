namespace C1.Framework
{
	/// <summary>
	/// How an image or a button fills the space given to it (this assembly's own copy of the shared piece).
	/// </summary>
	internal enum Stretch
	{
		/// <summary>Keeps its own size.</summary>
		None,
		/// <summary>Fills the space, aspect ratio not kept.</summary>
		Fill,
		/// <summary>Scales to fit, aspect ratio kept.</summary>
		Uniform,
		/// <summary>Takes the size of the cell button.</summary>
		ToButton,
	}

	/// <summary>
	/// Where an image sits in the space given to it (this assembly's own copy of the shared piece).
	/// </summary>
	internal enum ImageAlignment
	{
		TopLeft,
		TopCenter,
		TopRight,
		MiddleLeft,
		Center,
		MiddleRight,
		BottomLeft,
		BottomCenter,
		BottomRight,
	}
}
