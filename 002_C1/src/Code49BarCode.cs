/*
 * Code 49 barcode whose options report changes back through SetNotify; each new renderer takes the
 * options' Grouping and Group values and ASCII encoding.
 */
using System.Text;
using C1.Win.BarCode.Localization;
using C1.BarCode;

class Code49BarCode : BarCodeBase
{
	public Code49BarCode()
	{
		C1.BarCode.Code49Options options = new C1.BarCode.Code49Options();
		options.SetNotify(this);
		this.options = options;
	}

	protected override BarCodeRenderer CreateRenderer()
	{
		Code49Renderer result = new Code49Renderer();
		C1.BarCode.Code49Options options = (C1.BarCode.Code49Options)Options;
		result.Grouping = options.Grouping;
		result.Group = options.Group;
		result.Encoding = Encoding.ASCII;

		return result;
	}
}
