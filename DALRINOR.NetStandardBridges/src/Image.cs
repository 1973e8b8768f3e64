namespace DALRINOR.NetStandardBridges
{
	/// <summary>
	/// An image that a portable library hands to the user interface, which draws the bitmap it
	/// holds.
	/// </summary>
	public sealed class Image
	{
		public Image(System.Drawing.Image bitmap)
		{
			Bitmap = bitmap;
		}

		public System.Drawing.Image Bitmap { get; }
	}
}
