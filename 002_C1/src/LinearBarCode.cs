using System;

/// <summary>
/// A linear symbology whose renderer needs no options object: the engine hands in how to make it.
/// </summary>
class LinearBarCode : BarCodeBase
{
	private readonly Func<BarCodeRenderer> create;

	public LinearBarCode(Func<BarCodeRenderer> create)
	{
		this.create = create;
	}

	protected override BarCodeRenderer CreateRenderer()
	{
		BarCodeRenderer result = create();
		result.Dpi = 96;
		result.ScreenDpi = 96;
		// Latin-1 keeps the bytes above 127, which the renderers report, where ASCII would turn
		// them into '?'.
		result.Encoding = System.Text.Encoding.GetEncoding(28591);
		return result;
	}
}
