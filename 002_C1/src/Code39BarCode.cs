using System.Text;

class Code39BarCode : BarCodeBase
{
	/// <summary>The control's wide-to-narrow ratio.</summary>
	public double WideToNarrowRatio = 2;

	protected override BarCodeRenderer CreateRenderer()
	{
		return new Code39Renderer
		{
			WideToNarrowRatio = this.WideToNarrowRatio,
			Dpi = 96,
			ScreenDpi = 96,
			// Latin-1 keeps the bytes above 127, which the renderer reports, where ASCII would
			// turn them into '?'.
			Encoding = Encoding.GetEncoding(28591)
		};
	}
}
