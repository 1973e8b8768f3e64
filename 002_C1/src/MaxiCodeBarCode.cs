/*
 * MaxiCode barcode that registers for change notices from its options; each renderer receives only
 * the options' Mode and keeps its default encoding.
 */
using C1.Win.BarCode.Localization;
using C1.BarCode;

class MaxiCodeBarCode : BarCodeBase
{
	public MaxiCodeBarCode()
	{
		C1.BarCode.MaxiCodeOptions options = new C1.BarCode.MaxiCodeOptions();
		options.SetNotify(this);
		this.options = options;
	}

	protected override BarCodeRenderer CreateRenderer()
	{
		C1.BarCode.MaxiCodeOptions options = (C1.BarCode.MaxiCodeOptions)Options;
		return new MaxiCodeRenderer
		{
			Mode = options.Mode
		};
	}
}
