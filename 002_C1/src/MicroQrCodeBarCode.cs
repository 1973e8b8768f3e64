/*
 * Micro QR barcode whose options report changes through SetNotify; each renderer receives the
 * error level, version, mask (as MaskPattern) and code page from the options.
 */
using C1.Win.BarCode.Localization;
using C1.BarCode;

class MicroQrCodeBarCode : BarCodeBase
{
	public MicroQrCodeBarCode()
	{
		C1.BarCode.MicroQRCodeOptions options = new C1.BarCode.MicroQRCodeOptions();
		options.SetNotify(this);
		this.options = options;
	}

	protected override BarCodeRenderer CreateRenderer()
	{
		C1.BarCode.MicroQRCodeOptions options = (C1.BarCode.MicroQRCodeOptions)Options;
		return new MicroQrBarCode
		{
			ErrorLevel = options.ErrorLevel,
			Version = options.Version,
			MaskPattern = options.Mask,

			CodePage = options.EncodingCodePage,
		};
	}
}
