/*
 * Supplies an Rss14Omnidirectional renderer carrying the chosen composite type, with ASCII
 * encoding and no options object.
 */
using C1.Win.BarCode.Localization;
using C1.BarCode;
using C1.Win.Interop;

class Gs1CompositeBarCode : BarCodeBase
{
	protected override BarCodeRenderer CreateRenderer()
	{
		return new Rss14Omnidirectional
		{
			CompositeType = this.CompositeType,
			Encoding = System.Text.Encoding.ASCII
		};
	}
}
