/*
 * Supplies an Rss14Stacked renderer with the composite type and ASCII encoding; there is no
 * options object.
 */
using C1.Win.BarCode.Localization;
using C1.Win.Interop;
using System.Text;

class Gs1StackedBarCode : BarCodeBase
{
	protected override BarCodeRenderer CreateRenderer()
	{
		return new Rss14Stacked
		{
			CompositeType = this.CompositeType,
			Encoding = Encoding.ASCII
		};
	}
}
