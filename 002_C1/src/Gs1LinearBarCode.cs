/*
 * Supplies an Rss14Truncated renderer with the composite type and ASCII encoding; no options
 * object.
 */
using System.Text;
using C1.Win.BarCode.Localization;

class Gs1LinearBarCode : BarCodeBase
{
	protected override BarCodeRenderer CreateRenderer()
	{
		return new Rss14Truncated
		{
			CompositeType = this.CompositeType,
			Encoding = Encoding.ASCII
		};
	}
}
