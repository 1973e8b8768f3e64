/*
 * PDF417 barcode whose options report changes through SetNotify; each renderer receives the error
 * level (as SecurityLevel), column and row counts, type and encoding from the options.
 */
using C1.BarCode;

class Pdf417BarCode : BarCodeBase
{
	public Pdf417BarCode()
	{
		C1.BarCode.PDF417Options options = new C1.BarCode.PDF417Options();
		options.SetNotify(this);
		this.options = options;
	}

	protected override BarCodeRenderer CreateRenderer()
	{
		Pdf417Encoder result = new Pdf417Encoder();
		C1.BarCode.PDF417Options options = (C1.BarCode.PDF417Options)Options;
		result.SecurityLevel = options.ErrorLevel;
		result.Columns = options.Column;
		result.Rows = options.Row;
		result.PdfType = options.Type;

		result.Encoding = options.EncodingValue;

		return result;
	}
}
