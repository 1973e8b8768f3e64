using C1.BarCode;
using Color = System.Drawing.Color;

/// <summary>
/// The steps that Measure and Render run, each a hook that the symbologies fill in: linear codes
/// fit a module width and draw bars, matrix codes adjust a module size and draw modules, and symbols
/// with margins measure and draw the symbol inside them.
/// </summary>
abstract partial class BarCodeRenderer
{
	/// <summary>
	/// Called for a setting that the symbology cannot encode.
	/// </summary>
	protected virtual void Unsupported()
	{
	}

	protected virtual void FitModuleWidth()
	{
		FitModuleSize();
	}

	protected virtual void FitModuleSize()
	{
		AdjustModuleSize();
	}

	/// <summary>
	/// An unset module size starts at one unit.
	/// </summary>
	protected virtual void AdjustModuleSize()
	{
		if (ModuleSize <= 0)
		{
			ModuleSize = 1;
		}
	}

	protected virtual C1.Win.Interop.Size CalculateSize()
	{
		ApplyMargins();
		return GetContentSize();
	}

	protected virtual void ApplyMargins()
	{
	}

	protected virtual C1.Win.Interop.Size GetContentSize()
	{
		return MeasureSymbol();
	}

	protected virtual C1.Win.Interop.Size MeasureSymbol()
	{
		return MeasureSize();
	}

	protected virtual C1.Win.Interop.Size MeasureSize()
	{
		return new C1.Win.Interop.Size(0, 0);
	}

	protected virtual void DrawBars(IDrawingDevice device, Color color)
	{
		DrawModules(device, color);
	}

	protected virtual void DrawModules(IDrawingDevice device, Color color)
	{
		DrawSymbol(device, color);
	}

	protected virtual void DrawSymbol(IDrawingDevice device, Color color)
	{
	}
}
