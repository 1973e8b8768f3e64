using System.Text;

/// <summary>
/// Plain Code 128: one code set (A, B or C) or switching sets as the data asks, without the FNC1
/// of GS1-128.
/// </summary>
class Code128BarCode : BarCodeBase
{
	private readonly int codeSet;

	public Code128BarCode(int codeSet)
	{
		this.codeSet = codeSet;
	}

	protected override BarCodeRenderer CreateRenderer()
	{
		return new Ean128Renderer
		{
			CodeSet = codeSet,
			Gs1 = false,
			Dpi = 96,
			ScreenDpi = 96,
			// Latin-1 keeps the bytes above 127, which the renderer reports, where ASCII would
			// turn them into '?'.
			Encoding = Encoding.GetEncoding(28591)
		};
	}
}
