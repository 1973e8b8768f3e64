/*
 * Supplies a PlainRenderer with ASCII encoding; there is no options object.
 */
using System.Text;
using C1.Win.BarCode.Localization;

class PlainBarCode : BarCodeBase
{
	protected override BarCodeRenderer CreateRenderer()
	{
		return new PlainRenderer
		{
			Encoding = Encoding.ASCII
		};
	}
}
