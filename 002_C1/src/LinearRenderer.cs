using System;
using C1.BarCode;

/// <summary>
/// A linear symbol of a number of modules, with the quiet zone on either side: it is sized to the
/// requested width, and an unset bar height is a quarter of the width, and at least 15 modules.
/// </summary>
internal abstract class LinearRenderer : BarCodeRenderer
{
	/// <summary>Light modules on either side of the symbol.</summary>
	protected int QuietModules = 10;

	/// <summary>The symbol's width in modules, its quiet zones included.</summary>
	protected abstract double ModuleCount();

	/// <summary>The bar height where none is set.</summary>
	protected virtual double DefaultBarHeight()
	{
		return Math.Max(baseWidth / 4, ModuleSize * 15);
	}

	protected override void FitModuleWidth()
	{
		if (ModuleSize == -1)
		{
			ModuleSize = 250.0;
		}
		if (Dpi != -1)
		{
			ApplyResolution();
		}
		if (RequestedSize.Width > 0)
		{
			ModuleSize = Math.Max(ModuleSize, RequestedSize.Width / ModuleCount());
		}
	}

	protected override C1.Win.Interop.Size CalculateSize()
	{
		baseWidth = ModuleCount() * ModuleSize;
		if (ModuleRatio == -1.0)
		{
			ModuleRatio = DefaultBarHeight();
		}
		return new C1.Win.Interop.Size((int)baseWidth, (int)ModuleRatio);
	}
}
