/*
 * QR Code barcode whose options report changes through SetNotify. At build time, the model option
 * picks the renderer class, and that renderer receives the error level, version, mask, connection
 * settings and encoding.
 */
using C1.Win.BarCode.Localization;
using C1.BarCode;

class QrCodeBarCode : BarCodeBase
{
	public QrCodeBarCode()
	{
		C1.BarCode.QRCodeOptions options = new C1.BarCode.QRCodeOptions();
		options.SetNotify(this);
		this.options = options;
	}

	protected override BarCodeRenderer CreateRenderer()
	{
		C1.BarCode.QRCodeOptions options = (C1.BarCode.QRCodeOptions)Options;
		QrCodeRenderer result;
		// Model1 selects the Model 1 renderer and every other model selects Model 2; both receive
		// the same settings below.
		if (options.Model == C1.BarCode.QRCodeModel.Model1)
		{
			result = new QrCodeModel1Renderer();
		}
		else
		{
			result = new QrCodeModel2Renderer();
		}

		result.ErrorLevel = options.ErrorLevel;
		result.Version = options.Version;
		result.MaskPattern = options.Mask;
		result.Connection = options.Connection;
		result.ConnectionNumber = options.ConnectionNumber;
		result.Encoding = options.Encoding;

		return result;
	}
}
