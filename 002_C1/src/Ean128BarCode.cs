/*
 * Builds the FNC1 variant of Code 128. The renderer uses the configured DPI, module size and bar
 * adjustment only when both DPI and module size are nonzero. Otherwise it reverts to 96 DPI,
 * automatic module size and no adjustment.
 */
using System.Text;
using C1.BarCode;

class Ean128BarCode : BarCodeBase
{
	public Ean128BarCode()
	{
		C1.BarCode.Ean128Fnc1Options options = new C1.BarCode.Ean128Fnc1Options();
		options.SetNotify(this);
		this.options = options;
	}

	protected override BarCodeRenderer CreateRenderer()
	{
		C1.BarCode.Ean128Fnc1Options o = (C1.BarCode.Ean128Fnc1Options)Options;
		Ean128Renderer result = new Ean128Renderer();
		// Both values must be nonzero. For example, Dpi 300 with ModuleSize 0 takes the default
		// branch, and BarAdjust is ignored.
		if (o.Dpi != 0 && o.ModuleSize != 0)
		{
			result.Dpi = result.ScreenDpi = o.Dpi;
			result.ModuleSize = o.ModuleSize;
			result.BarAdjustWidth = o.BarAdjust;
		}
		else
		{
			result.Dpi = result.ScreenDpi = 96; // default
			result.ModuleSize = -1; // default

			result.BarAdjustWidth = 0;
		}

		result.ModuleRatio = -1; // default
		result.Encoding = Encoding.ASCII;

		return result;
	}
}
