/*
 * Holds barcode data and display settings and builds a renderer from them only when needed. Each
 * setter that changes a value marks the state dirty, and so does any change the options object
 * reports through INotify. The next call to EncodedValue, IsAlternate, Draw or CalculateSize then
 * runs EnsureRenderer. EnsureRenderer asks the subclass for a new renderer via CreateRenderer,
 * copies in the text, check-digit flag, ShowText and Scale, and prepares it. QuietZone does not
 * build a renderer and returns null until one exists.
 */
using System;
using C1.BarCode;
using C1.Win.Interop;
using C1.Win.BarCode.Localization;
using Color = System.Drawing.Color;

internal abstract class BarCodeBase : BarCodeComponent, INotify
{
	private string text = string.Empty;
	private bool withCheckDigit = true;
	private bool showText = true;

	/// <summary>
	/// Starts true so that the first access builds a renderer even though nothing has been set yet.
	/// </summary>
	private bool isDirty = true;
	private BarCodeRenderer renderer;
	protected BarCodeOptionsBase options;
	private GS1CompositeType compositeType;
	private double scale;

	void INotify.ChangeValue(object value)
	{
		Invalidate(this);
	}

	private void Invalidate(object sender)
	{
		isDirty = true;
	}

	private void EnsureRenderer()
	{
		if (renderer != null && !isDirty)
		{
			return;
		}

		renderer = CreateRenderer();
		renderer.ShowText = this.ShowText;
		renderer.ScaleFactor = this.Scale;
		renderer.Text = text;
		renderer.WithCheckDigit = withCheckDigit;
		renderer.EnsurePrepared();
		// Cleared only once the renderer is built and prepared: a build that throws is tried
		// again on the next call.
		isDirty = false;
	}

	protected abstract BarCodeRenderer CreateRenderer();

	public QuietZone QuietZone
	{
		get { return renderer?.QuietZone; }
	}

	public string EncodedValue
	{
		get
		{
			EnsureRenderer();
			return renderer.DisplayText;
		}
	}

	public bool IsAlternate
	{
		get
		{
			EnsureRenderer();
			return renderer.HasHumanText;
		}
	}

	public BarCodeOptionsBase Options
	{
		get { return options; }
	}

	public GS1CompositeType CompositeType
	{
		get { return compositeType; }
		set
		{
			if (compositeType == value)
			{
				return;
			}

			compositeType = value;
			Invalidate(this);
		}
	}

	public bool ShowText
	{
		get { return showText; }
		set
		{
			if (showText == value)
			{
				return;
			}

			showText = value;
			Invalidate(this);
		}
	}

	public double Scale
	{
		get { return scale; }
		set
		{
			// Any nonzero difference is at least double.Epsilon, so in effect only an identical
			// value returns early without invalidating.
			if (Math.Abs(scale - value) < double.Epsilon)
			{
				return;
			}

			scale = value;
			Invalidate(this);
		}
	}

	public void SetData(string value, bool checkDigit)
	{
		// Text and check-digit flag are replaced together, and the renderer is rebuilt if either
		// one differs.
		if (text == value && withCheckDigit == checkDigit)
		{
			return;
		}

		text = value;
		withCheckDigit = checkDigit;
		Invalidate(this);
	}

	public void Draw(IDrawingDevice device, Color color, Point origin)
	{
		EnsureRenderer();
		renderer.Render(device, color, new C1.Win.Interop.Point(origin.X, origin.Y));
	}

	public Size CalculateSize(Size requestedSize)
	{
		EnsureRenderer();
		// An empty request is sent as 0 by 0.
		renderer.RequestedSize = requestedSize.IsEmpty ? new Size(0, 0) : requestedSize;
		Size size = renderer.Measure();
		// A zero measured width falls back to the requested width. For example, a request of
		// 200x50 measured as 0x40 becomes 200x40; the height differs by 10, so 200x40 is returned.
		if (size.Width == 0)
		{
			size.Width = requestedSize.Width;
		}

		// return automatically calculated size if it differs from previous size (requestedSize)
		// by more than 0.005, otherwise return previous size requestedSize.
		// This is done to ignore rounding / floating point imprecision issues.
		if (requestedSize.IsEmpty || Math.Abs(requestedSize.Width - size.Width) > 0.005 || Math.Abs(requestedSize.Height - size.Height) > 0.005)
		{
			return size;
		}

		return requestedSize;
	}
}
